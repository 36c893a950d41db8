/*
 * Six serializable plant choices from zero; the trailing max equals 6, the count.
 */
using UnityEngine;

[System.Serializable]
public enum ePlant
{
	Plant1 = 0,
	Plant2,
	Plant3,
	Plant4,
	Plant5,
	Plant6,
	max
}
