/*
 * Seven serializable custom choices from zero; the trailing max equals 7, the count.
 */
using UnityEngine;

[System.Serializable]
public enum eCustom
{
	Custom1 = 0,
	Custom2,
	Custom3,
	Custom4,
	Custom5,
	Custom6,
	Custom7,
	max
}
