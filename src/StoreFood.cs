/*
 * An empty component; Start and Update do nothing.
 */
using UnityEngine;

public class StoreFood : MonoBehaviour
{
	public StoreFood () {}
	private void Start ()
	{
		}
	private void Update ()
	{
	}
}
