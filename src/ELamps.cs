/*
 * Six serializable lamp choices from zero; the trailing max equals 6, the count.
 */
using UnityEngine;

[System.Serializable]
public enum eLamps
{
	Lamp1 = 0,
	Lamp2,
	Lamp3,
	Lamp4,
	Lamp5,
	Lamp6,
	max
}
