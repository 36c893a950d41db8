/*
 * Sixteen serializable eyelash choices numbered from zero; the trailing max member equals 16, the
 * count.
 */
using UnityEngine;

[System.Serializable]
public enum eEyelash
{
	Eyelash1 = 0,
	Eyelash2,
	Eyelash3,
	Eyelash4,
	Eyelash5,
	Eyelash6,
	Eyelash7,
	Eyelash8,
	Eyelash9,
	Eyelash10,
	Eyelash11,
	Eyelash12,
	Eyelash13,
	Eyelash14,
	Eyelash15,
	Eyelash16,
	max
}
