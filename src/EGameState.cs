/*
 * Four game phases with implicit values, so play is zero and the default.
 */
using UnityEngine;

public enum eGameState{
	play,
	end,
	pause,
	begin
}
