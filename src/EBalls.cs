/*
 * Nine serializable ball choices from zero; the trailing max equals 9, the count.
 */
using UnityEngine;

[System.Serializable]
public enum eBalls
{
	Ball1 = 0,
	Ball2,
	Ball3,
	Ball4,
	Ball5,
	Ball6,
	Ball7,
	Ball8,
	Ball9,
	max
}
