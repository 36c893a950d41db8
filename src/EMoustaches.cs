/*
 * Fourteen serializable moustache choices numbered from zero; the trailing max equals 14, the
 * count.
 */
using UnityEngine;

[System.Serializable]
public enum eMoustaches
{
	Moustache1 = 0,
	Moustache2,
	Moustache3,
	Moustache4,
	Moustache5,
	Moustache6,
	Moustache7,
	Moustache8,
	Moustache9,
	Moustache10,
	Moustache11,
	Moustache12,
	Moustache13,
	Moustache14,
	max
}
