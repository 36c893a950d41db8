/*
 * Eight food kinds numbered from zero; the trailing max equals 8, the count.
 */
using UnityEngine;

public enum eFoodsClass {
	Bombones = 0,
	Fruta,
	Carne,
	Pizza,
	Sushi,
	Postre,
	Verdura,
	Bebida,
	max
}
