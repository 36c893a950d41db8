/*
 * Places obstacles at a fixed vertical spacing downward from the StartSpawn object: four at start,
 * then one more whenever this object's y falls to the next spawn height. Each new x stays within a
 * window around the previous one and inside the min/max limits, and every obstacle is handed to
 * the destroyer. The chances of stones and of sideways motion rise with each obstacle spawned.
 */
using UnityEngine;

public class ObstacleSpawnerPT : MonoBehaviour {

    [SerializeField]
    private GameObject _obstaclePrefab;
    [SerializeField]
    private PTObstacleDestroyer _obstacleKiller;

    [SerializeField]
    private float _distanceToSpawn = 8;

    [SerializeField]
    private float _maxX = 5;
    [SerializeField]
    private float _minX = -5;

    [SerializeField]
    private float _maxXDistanceBetweenObstacles = 1;
    [SerializeField]
    private float _minXDistanceBetweenObstacles = 1;

    [SerializeField]
    private Transform restartspaw;

    private float _lastSpawnX;
    private float _nextSpawnY;

    private int stoneProb;
    private int movingProb;

	// Use this for initialization
	void Start () {
        restartspaw = GameObject.Find("StartSpawn").transform;
        _nextSpawnY = restartspaw.position.y;
        stoneProb = 0;
        movingProb = 0;
        FirstObstacles();

	}

    private void FirstObstacles()
    {
        // Each obstacle lowers _nextSpawnY by _distanceToSpawn, so with the default of 8 the four
        // sit at the start height and 8, 16 and 24 below it.
        int initialObstacles = 4;
        for (int i = 0; i < initialObstacles; i++)
        {
            GameObject go = spawnObstacle(_nextSpawnY);
            _obstacleKiller.addObstacle(go);
            _lastSpawnX = go.transform.position.x;
            _nextSpawnY -= _distanceToSpawn;
        }

    }
	
	// Update is called once per frame
	void Update ()
    {

        // At most one obstacle spawns per frame, and _lastSpawnX is updated so the next x is
        // chosen relative to this one.
        if (this.gameObject.transform.position.y <= _nextSpawnY)
        {
                GameObject go = spawnObstacle(_nextSpawnY);
                _obstacleKiller.addObstacle(go);
                _lastSpawnX = go.transform.position.x;
                _nextSpawnY -= _distanceToSpawn;
        }
    }

    GameObject spawnObstacle(float y)
    {
        // The window is the last x plus or minus _maxXDistanceBetweenObstacles, clipped to the
        // limits. The pick is then pushed a further _minXDistanceBetweenObstacles away from the
        // last x and clamped. With a last x of 4, both distances 1 and limits of ±5, a pick of 3.5
        // becomes 2.5 and a pick of 4.6 becomes 5.
        float maxXDis = _lastSpawnX + _maxXDistanceBetweenObstacles < _maxX ? _lastSpawnX + _maxXDistanceBetweenObstacles : _maxX;
        float minXDis = _lastSpawnX - _maxXDistanceBetweenObstacles > _minX ? _lastSpawnX - _maxXDistanceBetweenObstacles : _minX;

        float actualX = Random.Range(minXDis, maxXDis);
        actualX += Mathf.Sign(actualX - _lastSpawnX) * _minXDistanceBetweenObstacles;

        if (actualX > _maxX)
        {
            actualX = _maxX;
        }
        else if (actualX < _minX)
        {
            actualX = _minX;
        }

        GameObject go = (GameObject)Instantiate(_obstaclePrefab, new Vector3(actualX, y, this.transform.position.z), _obstaclePrefab.transform.rotation);
        int val;
        // Random.Range(0, 100) yields 0 to 99 and the test is inclusive, so the nth obstacle,
        // counting from 0, gets stones with chance (n+1)/100. That is 1 in 100 for the first and
        // certain from the hundredth on, and sideways movement follows the same ramp.
        val= Random.Range(0, 100);
        if (val <= stoneProb)
        {
            go.GetComponent<ObstaclePT>().setStoneOn(go.transform.position.x);
        }

        if (stoneProb < 100)
        {
            stoneProb++;
        }

        val = Random.Range(0, 100);
        if (val <= movingProb)
        {
            go.GetComponent<ObstaclePT>().setXMovement();
        }

        if (movingProb < 100)
        {
            movingProb++;
        }

        return go;
    }

    public float GetMinPos ()
    {
        return _minX;
    }

    public float GetMaxPos()
    {
        return _maxX;
    }
}
