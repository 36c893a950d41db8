/*
 * Looks up the scene's ObstacleSpawnerPT when it becomes visible, and again each frame while the
 * reference is still null.
 */
using UnityEngine;

public class SpeedDown : MonoBehaviour {

	[SerializeField] ObstacleSpawnerPT _obstacle;
	[SerializeField] private PetPT _pet;


	void OnBecameVisible()
	{
		_obstacle = GameObject.FindObjectOfType<ObstacleSpawnerPT>();
	}

	void Update(){

		if(_obstacle == null){
			_obstacle = GameObject.FindObjectOfType<ObstacleSpawnerPT>();

		}
		
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Pet")
		{

		}
	}

}
