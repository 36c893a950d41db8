/*
 * While PouFall is not paused, moves a cloud upward at half the obstacle spawner's speed and wraps
 * it from above y 6 back to y -6.
 */
using UnityEngine;

public class CloudController : MonoBehaviour {
    [SerializeField] private float _velocity;
    private float velocity;
    [SerializeField] private PouFall _PouFall;
    private ObstacleSpownerPouFall _obstacleSpawner;

	// Use this for initialization
	void Start () {
        velocity = _velocity;

        _PouFall = FindObjectOfType<PouFall>();
        _obstacleSpawner = FindObjectOfType<ObstacleSpownerPouFall>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!_PouFall.getPaused())
        {

            // Half the spawner's speed differs from that speed again, so it is re-read every
            // frame. A spawner speed of 4 gives 0.016 units per frame.
            if (velocity != _obstacleSpawner.GetVelocity())
            {
                velocity = _obstacleSpawner.GetVelocity() * 0.5f;
            }

            transform.position = new Vector3(transform.position.x, transform.position.y + velocity * 0.008f, transform.position.z);

            if (transform.position.y > 6)
            {
                float posx = Random.Range(-2.1f, 2.1f);
                transform.position = new Vector3(transform.position.x, -6f, transform.position.z);
            }
        }
	}

    public void ResetSpeed(){
        velocity = _velocity;
    }
}
