/*
 * Five serializable soap choices from zero; the trailing max equals 5, the count.
 */
using UnityEngine;

[System.Serializable]
public enum eSoaps
{
	Soap1 = 0,
	Soap2,
	Soap3,
	Soap4,
	Soap5,
	max
}
