/*
 * Holds a reference to the pet. Its Start, Update and End methods do nothing.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour
{
	[SerializeField]
	private VirtualPet _pet;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void End()
	{
	}
}
