using UnityEngine;

/// <summary>
/// Why a FoodDrop round ended; NatureCollided (1) is too much food missed.
/// </summary>
public enum eGOReason{
	NatureCollided = 1
}
