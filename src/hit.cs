/*
 * A short-lived effect: random scale, drift in any direction at up to 2 units per second on each
 * axis, removed after half a second.
 */
using UnityEngine;

public class hit : MonoBehaviour {

	private float speedX;
	private float speedY;
	[SerializeField]
	private float scalemin=0.4f;
	[SerializeField]
	private float scalemax=0.8f;
	// Use this for initialization
	void Start () {
		speedX = Random.Range (-2f, 2f);
		speedY = Random.Range (-2f, 2f);
		
		float Scale = Random.Range (scalemin, scalemax);
		
		transform.localScale	=	new Vector3(Scale,Scale,Scale);
		// Invoke calls the parameterless Destroy method below by name.
		Invoke ("Destroy", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (new Vector3 (speedX, speedY, 0) * Time.deltaTime);
	}

	void Destroy(){
		Destroy (gameObject);
	}
}
