/*
 * Seven minigame identifiers from zero; the trailing max equals 7, their count.
 */
using UnityEngine;

public enum eGames
{
	FoodDrop = 0,
	Memotest,
	PetFall,
	Simonpet,
	PetSort,
	PetSwim,
	PetTumble,
	max
}
