/*
 * Holds spawned obstacles and destroys each one once this object's x reaches or passes the
 * obstacle's x; DestroyObstacles removes them all at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SWObstacleDestroyer : MonoBehaviour
{
	private List<GameObject> _obstacles = new List<GameObject>();

	void Start ()
	{
	}
	
	void Update ()
	{
		// Walking backwards keeps the remaining indices valid while RemoveAt shifts later entries.
		for (int i = _obstacles.Count - 1; i >= 0; i--)
		{
			GameObject obstacle = _obstacles[i];
			
			if (this.gameObject.transform.position.x >= obstacle.transform.position.x)
			{
				_obstacles.RemoveAt(i);
				
				Destroy(obstacle.gameObject);
			}
		}
	}

	public void addObstacle(GameObject obstacle)
	{
		_obstacles.Add(obstacle);
	}

	public void DestroyObstacles()
	{
		for (int i = _obstacles.Count - 1; i >= 0; i--) 
		{
			GameObject obstacle = _obstacles[i];
				
			_obstacles.RemoveAt(i);
				
			Destroy(obstacle.gameObject);
		}
	}
}
