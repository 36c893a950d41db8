/*
 * Five serializable ePotas kinds from zero; the trailing max equals 5, the count.
 */
using UnityEngine;

[System.Serializable]
public enum ePotas
{
	Smallhealth = 0,
	BigHealth,
	Energy,
	MaxPot,
	HungryPot,
	max
}
