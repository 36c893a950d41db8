/*
 * Plain pair of x and y floats; as a struct it is copied on assignment.
 */
using UnityEngine;

public struct sAxis {
	public float x;
	public float y;
}
