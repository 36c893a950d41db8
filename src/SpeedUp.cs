/*
 * Keeps a reference to the scene's obstacle spawner, looking it up when this object becomes
 * visible and again each frame while it is missing.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour {

	[SerializeField]
	private ObstacleSpawnerPT _obstacle;
	[SerializeField]
	private PetPT _pet;

	void OnBecameVisible() {
		_obstacle = FindObjectOfType<ObstacleSpawnerPT>();
	}
	// Update is called once per frame
	void Update () {
		if (_obstacle == null) {
			_obstacle = FindObjectOfType<ObstacleSpawnerPT>();		
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Pet") {
		}
	}

}
