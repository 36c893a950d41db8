/*
 * Spawns an obstacle each time this object's x reaches the next spawn mark, advances the mark by
 * _distanceToSpawn and hands each obstacle to SWObstacleDestroyer for removal. Each height is
 * drawn near the previous one and clamped to the _minY to _maxY band.
 */
using UnityEngine;

public class SWObstacleSpawner : MonoBehaviour {
	
	[SerializeField]
	private float _distanceToSpawn = 8.0f;
	[SerializeField]
	private float _maxY = 5.0f;
	[SerializeField]
	private float _minY = -5.0f;
	[SerializeField]
	private float _maxYDistanceBetweenObstacles = 1.0f;
	[SerializeField]
	private float _minYDistanceBetweenObstacles = 1.0f;
	
	[SerializeField]
	private GameObject _obstaclePrefab;
	[SerializeField]
	private SWObstacleDestroyer _obstacleKiller;
	
	private float _lastSpawnY;
	
	private float _nextSpawnX = 8.0f;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (this.gameObject.transform.position.x >= _nextSpawnX)
		{
			GameObject obstacle = spawnObstacle(_nextSpawnX);
			
			_obstacleKiller.addObstacle(obstacle);
			
			// The stored height, which starts at 0, centers the next draw.
			_lastSpawnY = obstacle.transform.position.y;
			
			_nextSpawnX += _distanceToSpawn;
		}
	
	}
	
	private GameObject spawnObstacle(float x)
	{
		// Example with last height 0 and both distances 1: the draw range is -1 to 1, and a draw
		// of 0.3 is pushed one unit away from the last height to 1.3, then clamped to the band.
		float upperBoundY = (_lastSpawnY + _maxYDistanceBetweenObstacles < _maxY ? _lastSpawnY + _maxYDistanceBetweenObstacles : _maxY);
		float lowerBoundY = (_lastSpawnY - _maxYDistanceBetweenObstacles > _minY ? _lastSpawnY - _maxYDistanceBetweenObstacles : _minY);
		float obstacleY = Random.Range(lowerBoundY, upperBoundY);
		
		obstacleY += (Mathf.Sign(obstacleY - _lastSpawnY) * _minYDistanceBetweenObstacles);
		
		if (obstacleY > _maxY)
		{
			obstacleY = _maxY;
		}
		else if (obstacleY < _minY)
		{
			obstacleY = _minY;
		}

		GameObject obstacle = (GameObject)Instantiate(_obstaclePrefab, new Vector3(x, obstacleY, this.transform.position.z), _obstaclePrefab.transform.rotation);

		
		return obstacle;
	}
}
