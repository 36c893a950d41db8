/*
 * Eight pet states with Idle at zero, the enum's default value.
 */
using UnityEngine;

public enum ePetState
{
	Idle = 0,
	Happy,
	Sad,
	Sleep,
	Eat,
	Sick,
	Hungry,
	Tired
}
