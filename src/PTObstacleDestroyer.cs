/*
 * Keeps a list of obstacles registered through addObstacle, and each frame destroys and unlists
 * any obstacle at or above this object's height. Other methods destroy every listed obstacle at
 * once, or hide and show them all without removing them from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PTObstacleDestroyer : MonoBehaviour {

	private List<GameObject> _obstacles = new List<GameObject>();
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// The loop runs backwards so that RemoveAt does not shift the indexes still to be visited.
		for(int i = _obstacles.Count - 1; i >= 0; i--)
		{
			GameObject _obstacle = _obstacles[i];
			
		
			
			
			// An obstacle is removed once its y is equal to or greater than this object's y.
			if(transform.position.y <= _obstacle.transform.position.y)
			{
				_obstacles.RemoveAt(i);
				
				Destroy(_obstacle.gameObject);
			}
		}
	}
	
	public void addObstacle(GameObject obstacle)
	{
		_obstacles.Add(obstacle);
	}

	public void DestroyObstacles()
	{
			for(int i = _obstacles.Count - 1; i >= 0; i--)
			{
				GameObject _obstacle = _obstacles[i];
				
				_obstacles.RemoveAt(i);
				
				Destroy(_obstacle.gameObject);
			}
	}
	
	/// <summary>
	/// Hidden obstacles stay in the list, so Update can still destroy them.
	/// </summary>
	public void HideObstacles()
	{
		for(int i = _obstacles.Count - 1; i >= 0; i--)
		{
			GameObject _obstacle = _obstacles[i];
			
			_obstacle.SetActive(false);
			
		}
	}
	
	public void ShowObstacles()
	{
		for(int i = _obstacles.Count - 1; i >= 0; i--)
		{
			GameObject _obstacle = _obstacles[i];
			
			_obstacle.SetActive(true);
			
		}
	}
	
}
