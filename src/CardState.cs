/*
 * Declares two three-value state enums, CardState and CharacterState, each starting at zero.
 */
using UnityEngine;

public enum CardState{
	Up = 0,
	Middle,
	Down
}


public enum CharacterState{
	Unknown = 0,
	Flying,
	Died
}
