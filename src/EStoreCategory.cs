/*
 * Sixteen store categories, with Soaps at zero, and no trailing max member.
 */
using UnityEngine;

public enum eStoreCategory {
	Soaps = 0,
	Shower,
	Lamps,
	Hair,
	Glasses,
	Clothes,
	Moustaches,
	Food,
	Pots,
	Bathroom,
	Hat,
	Ball,
	Costumes,
	Eyelashes,
	Plants,
	Backgrounds
}
