using UnityEngine;

public class ShowerRain : MonoBehaviour {

	[SerializeField]
	private float _downPositionY = 0;

	// Use this for initialization
	void Start () {

		// Every drop removes itself after 2 s, even if it never hits a bubble.
		Invoke ("setDestroy",2.0f);

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D collider)
	{

		if ( collider.CompareTag ("Bubble" ) )
		{
			collider.gameObject.GetComponent<Bubble>().goPop ();
			// After popping a bubble, the drop lingers for 0.2 s. The earlier 2 s Invoke is still
			// pending.
			Invoke ("setDestroy",0.2f);
		}

	}
	void setDestroy()
	{
		Destroy (gameObject);
	}
}
