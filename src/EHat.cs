/*
 * Fourteen serializable hat choices from zero; the trailing max equals 14, the count.
 */
using UnityEngine;

[System.Serializable]
public enum eHat
{
	Hat1 = 0,
	Hat2,
	Hat3,
	Hat4,
	Hat5,
	Hat6,
	Hat7,
	Hat8,
	Hat9,
	Hat10,
	Hat11,
	Hat12,
	Hat13,
	Hat14,
	max
}
