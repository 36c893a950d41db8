/*
 * Numbered food items in consecutive runs per kind, listed in the eFoodsClass order, ending with a
 * count member.
 */
using UnityEngine;

public enum eFoods {
	/// <summary>
	/// Values run Bombon 0-7, Fruta 8-19, Carne 20-25, Pizza 26-33, Sushi 34-42, Postre 43-56,
	/// Verdura 57-64 and Bebida 65-70, so inserting an item shifts every later value.
	/// </summary>
	Bombon1	= 0,Bombon2,Bombon3,Bombon4,Bombon5,Bombon6,Bombon7,Bombon8,
	Fruta1, Fruta2, Fruta3, Fruta4, Fruta5,Fruta6, Fruta7, Fruta8, Fruta9,Fruta10,Fruta11, Fruta12,
	Carne1,	Carne2,	Carne3,	Carne4,	Carne5,	Carne6,		
	Pizza1,	Pizza2,	Pizza3,	Pizza4,	Pizza5,	Pizza6,	Pizza7,	Pizza8,
	Sushi1, Sushi2,	Sushi3,	Sushi4, Sushi5,	Sushi6,	Sushi7,	Sushi8,	Sushi9,
	Postre1, Postre2,Postre3,Postre4,Postre5, Postre6,Postre7, Postre8,Postre9,Postre10, Postre11,Postre12, Postre13, Postre14,
	Verdura1, Verdura2,Verdura3,Verdura4,Verdura5,Verdura6,Verdura7, Verdura8,
	Bebida1, Bebida2,Bebida3,Bebida4,Bebida5, Bebida6,
	/// <summary>
	/// max is 71, the total item count.
	/// </summary>
	max
};
