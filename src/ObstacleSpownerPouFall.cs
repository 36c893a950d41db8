using UnityEngine;

/// <summary>
/// Spawns a random obstacle prefab under ObstaclesGod at Start and then every _interval seconds.
/// Each spawn raises the shared speed by _SumaVelocity while it is below 13 and pushes the new
/// speed to every child, each of which must carry ObstaclePouFall.
/// </summary>
public class ObstacleSpownerPouFall : MonoBehaviour {

	[SerializeField] private GameObject[] _obstacles;
    [SerializeField] private GameObject ObstaclesGod;
	private float _dtInterval;
    [SerializeField] private float _velocity = 0.01f;
    [SerializeField] private float _MaxVelocity = 0.15f;
	
    [SerializeField] private float _interval = 1.5f;
    [SerializeField] private float _DiscountInterval = 0.01f;
	
	[SerializeField] private float _SumaVelocity = 0.01f;

	// Use this for initialization
	void Start () {

	
        GameObject obs = (GameObject)Instantiate(_obstacles[Random.Range(0, _obstacles.Length)]);
        obs.transform.parent = ObstaclesGod.transform;
        obs.transform.position = new Vector3(obs.transform.position.x, 0, 0);
        obs.GetComponent<ObstaclePouFall>().setVelocity(_velocity);
        _dtInterval = 0;


    }

    public void restart(){
    }
	
	// Update is called once per frame
	void Update () {
        _dtInterval += Time.deltaTime;
        if (_dtInterval > _interval)
        {
            _dtInterval = 0;


            // Above 2.5 s, the interval shrinks by _DiscountInterval per spawn. At or below 2.5 s,
            // speed thresholds set it, and later ifs override earlier ones, so speed 7 ends at 1.0
            // s. The default 1.5 s stays until the speed passes 4, then becomes 2.0 s.
            if (_interval > 2.5f)
            {
                _interval -= _DiscountInterval;
            }
            else
            {
                if (_velocity > 4) { _interval = 2.0f; }
                if (_velocity > 5) { _interval = 1.5f; }
                if (_velocity > 6) { _interval = 1.0f; }
                if (_velocity > 8) { _interval = 0.75f; }
            }

            if(_velocity < 13){
                _velocity += _SumaVelocity;
            }
            
            GameObject obs = (GameObject)Instantiate(_obstacles[Random.Range(0, _obstacles.Length)]);
            obs.transform.parent = ObstaclesGod.transform;
            obs.transform.position = new Vector3(obs.transform.position.x, 0, 0);
            obs.GetComponent<ObstaclePouFall>().setVelocity(_velocity);



            int children = ObstaclesGod.transform.childCount;

            for (int i = 0; i < children; ++i) 
            {
                ObstaclesGod.transform.GetChild(i).GetComponent<ObstaclePouFall>().setVelocity(_velocity);
            }
        }
	}

    public float GetVelocity()
    { 
        return _velocity;
    }
}
