/*
 * Scrolls a background cloud upward while the game is unpaused and wraps it from above y 6 back to
 * y -6, keeping its x.
 */
using UnityEngine;

public class PTCloudController : MonoBehaviour {

    [SerializeField]
    private float _velocity;

    private float velocity;

    [SerializeField]
    private GameManagerPT _Manager;

    private ObstacleSpawnerPT _obstacleSpawner;

	// Use this for initialization
	void Start () {
        velocity = _velocity;
        _Manager = GameObject.FindObjectOfType (typeof(GameManagerPT)) as GameManagerPT;
        _obstacleSpawner = GameObject.FindObjectOfType (typeof(ObstacleSpawnerPT)) as ObstacleSpawnerPT;

    }

    // Update is called once per frame
    void Update()
    {
        if (!_Manager.getPaused())
        {
            // The step is velocity times 0.008 per frame: a velocity of 5 moves 0.04 units a
            // frame, or about 300 frames for the 12-unit trip.
            transform.position = new Vector3(transform.position.x, transform.position.y + velocity * 0.008f, transform.position.z);
            if (transform.position.y > 6)
            {
                float val = Random.Range(-2.1f, 2.1f);
                transform.position = new Vector3(transform.position.x, -6, transform.position.z);
            }
        }
    }
}
