/*
 * Two input modes; gestures is zero and therefore the enum's default value.
 */
using UnityEngine;

public enum eInputMode{
	gestures,
	buttons
}
