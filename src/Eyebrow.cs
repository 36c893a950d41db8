/*
 * Keeps references to the left and right eye objects. Its Start and Update methods do nothing.
 */
using UnityEngine;

public class Eyebrow : MonoBehaviour
{
	[SerializeField]
	private GameObject _eyeLeft;

	[SerializeField]
	private GameObject _eyeRight;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
