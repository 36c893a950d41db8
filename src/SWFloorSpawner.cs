/*
 * Lays floor segments ahead as this object moves right. Whenever its x reaches _nextSpawnX, a
 * floor prefab is placed at that x and at height _floorY, and the mark advances by
 * _distanceToSpawn. Every floor goes to SWFloorDestroyer for later removal.
 */
using UnityEngine;

public class SWFloorSpawner : MonoBehaviour {

    [SerializeField]
    private GameObject _floorPrefab;

	[SerializeField]
	private SWFloorDestroyer _floorKiller;

    [SerializeField]
    private float _distanceToSpawn = 10.4f;
    [SerializeField]
    private float _floorY= -7.6f;
    private float _nextSpawnX;
    
	void Start () {
        // _nextSpawnX starts at 0, so the first floor is placed at x 0.
        GameObject floor = spawnFloor(_nextSpawnX);

		_floorKiller.addFloor(floor);

	}
	
	void Update () {
        if (gameObject.transform.position.x >= _nextSpawnX)
        {
            GameObject floor = spawnFloor(_nextSpawnX);
			
			_floorKiller.addFloor(floor);

            // With the default spacing of 10.4 the marks run 0, 10.4, 20.8, and at most one floor
            // spawns per frame.
            _nextSpawnX += _distanceToSpawn;
        }
    }

    private GameObject spawnFloor(float x) {
        GameObject floor = (GameObject)Instantiate(_floorPrefab, new Vector3(x, _floorY, transform.position.z),_floorPrefab.transform.rotation);
        return floor;
    }
}
