/*
 * Thirteen background choices numbered from zero; the trailing max equals 13, the count.
 */
using UnityEngine;

public enum eBackground{
	Background1 = 0,
	Background2,
	Background3,
	Background4,
	Background5,
	Background6,
	Background7,
	Background8,
	Background9,
	Background10,
	Background11,
	Background12,
	Background13,
	max
}
