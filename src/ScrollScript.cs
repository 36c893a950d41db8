/*
 * Scrolls each background's texture offset in FixedUpdate while movement is on, scaled by the
 * pet's x velocity.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour {

	[SerializeField]
	private GameObject[] BackGrounds;
	[SerializeField]
	private float[] BacksSpeeds;
	[SerializeField]
	private CharacterController pet;
	private bool move;

	void Start () {
		move = false;
	}

	public void SetMove() {
		move = true;
	}
	public void DontMove() {
		move = false;
	}
	// Update is called once per frame
	void FixedUpdate () 
	{
		if (move) {
						int index = 0;
						float speedX = pet.GetXVelocity ();
						//petSpeed
						foreach (GameObject back in BackGrounds) {
								Vector2 offset = back.renderer.material.mainTextureOffset;
								// BacksSpeeds is matched to BackGrounds by index; for example,
								// factor 2 at velocity 5 moves the offset by 0.01 per step.
								offset.x += BacksSpeeds [index] * speedX * 0.001f;
								back.renderer.material.mainTextureOffset = offset;
								index++;
						}
				}
	}
}
