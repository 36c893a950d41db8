/*
 * Five serializable shower choices from zero; the trailing max equals 5, the count.
 */
using UnityEngine;

[System.Serializable]
public enum eShowers
{
	Shower1 = 0,
	Shower2,
	Shower3,
	Shower4,
	Shower5,
	max
}
