/*
 * Thirteen serializable glasses choices from zero; the trailing max equals 13, the count.
 */
using UnityEngine;

[System.Serializable]
public enum eGlasses
{
	Glass1 = 0,
	Glass2,
	Glass3,
	Glass4,
	Glass5,
	Glass6,
	Glass7,
	Glass8,
	Glass9,
	Glass10,
	Glass11,
	Glass12,
	Glass13,
	max
}
