/*
 * Twenty-one serializable clothing choices numbered from zero; the trailing max member equals 21,
 * their count.
 */
using UnityEngine;

[System.Serializable]
public enum eClothes
{
	Clothe1 = 0,
	Clothe2,
	Clothe3,
	Clothe4,
	Clothe5,
	Clothe6,
	Clothe7,
	Clothe8,
	Clothe9,
	Clothe10,
	Clothe11,
	Clothe12,
	Clothe13,
	Clothe14,
	Clothe15,
	Clothe16,
	Clothe17,
	Clothe18,
	Clothe19,
	Clothe20,
	Clothe21,
	max
}
