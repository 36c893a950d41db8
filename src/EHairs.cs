/*
 * Sixteen serializable hair choices from zero; the trailing max equals 16, the count.
 */
using UnityEngine;

[System.Serializable]
public enum eHairs
{
	Hair1 = 0,
	Hair2,
	Hair3,
	Hair4,
	Hair5,
	Hair6,
	Hair7,
	Hair8,
	Hair9,
	Hair10,
	Hair11,
	Hair12,
	Hair13,
	Hair14,
	Hair15,
	Hair16,
	max
}
