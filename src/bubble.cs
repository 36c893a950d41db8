/*
 * Gives a bubble a random drift speed and scale at start, moves it each frame, and destroys it
 * once it rises to destroyPointY.
 */
using UnityEngine;

public class bubble : MonoBehaviour {

	private float speedX;
	private float speedY;
	[SerializeField]
	private float destroyPointY = 6f;
	[SerializeField]
	private float scalemin=0.4f;
	[SerializeField]
	private float scalemax=0.8f;
	
	// Use this for initialization
	void Start () {
		// speedY is always 4 to 8, so every bubble rises; speedX, from -1 to 5, leans right.
		speedX = Random.Range (-1f, 5f);
		speedY = Random.Range (4f, 8f);
		
		float Scale = Random.Range (scalemin, scalemax);
		
		transform.localScale	=	new Vector3(Scale,Scale,Scale);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (new Vector3 (speedX, speedY, 0) * Time.deltaTime);
		if (transform.position.y >= destroyPointY) {
			Destroy (gameObject);
		}

	}
}
