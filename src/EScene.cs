/*
 * Six scenes, with kitchen at zero; the trailing max equals 6, the count.
 */
using UnityEngine;

public enum eScene{
	kitchen = 0,
	bathroom,
	lab,
	playroom,
	bedroom,
	hall,
	max
}
