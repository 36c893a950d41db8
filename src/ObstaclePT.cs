/*
 * Drives one spawned obstacle. Each unpaused frame it moves sideways by XSpeed, bouncing between
 * the spawner's min and max x, and it can fade its sprite. The spawner may call setStoneOn and
 * setXMovement right after creating it, and the first pet to touch its trigger scores one point
 * through the manager.
 */
using UnityEngine;

public class ObstaclePT : MonoBehaviour {
    [SerializeField]
    private SpriteRenderer _Sprite;

    private float _Velocity;

    private bool ReductAlpha = false;

    [SerializeField]
    private GameObject[] leftStones, rigthStones;

    [SerializeField]
    private float minStonePosX = -1.5f;

    [SerializeField]
    private float maxStonePosX = 1.5f;

    [SerializeField]
    private GameObject _coin;

    [SerializeField]
    private float PosXCoin;

    [SerializeField]
    private GameManagerPT _Manager;

    [SerializeField]
    private ObstacleSpawnerPT _spawner;

    [SerializeField]
    private float minXSpeed, maxXSpeed;
    private bool moving= false;

    private float posX;

    private float XSpeed;

    private bool canAddScore = true;

    private bool goingRight = true;

    public AudioClip audioclip;

	// Use this for initialization
	void Start () {

        // Both references are looked up by type, so each obstacle binds to the first manager and
        // spawner found in the scene.
        _Manager = GameObject.FindObjectOfType(typeof(GameManagerPT)) as GameManagerPT;
        _spawner = GameObject.FindObjectOfType(typeof(ObstacleSpawnerPT)) as ObstacleSpawnerPT;
	}

    // Update is called once per frame
    void Update()
    {
        if (!_Manager.getPaused())
        {
            // goingRight stops a repeat flip: once the obstacle is past the max edge heading
            // right, the speed turns negative and the flag clears, so the next frame, still past
            // the edge, does not flip it back.
            if (transform.position.x > _spawner.GetMaxPos() && goingRight)
            {
                XSpeed = -XSpeed;
                goingRight = !goingRight;
            }
            else if(transform.position.x < _spawner.GetMinPos() && !goingRight)
            {
                XSpeed = -XSpeed;
                goingRight = !goingRight;
            }
            // Movement is a fixed step per frame, not scaled by time; without a setXMovement call
            // XSpeed stays 0 and the obstacle does not slide sideways.
            transform.position = new Vector3(transform.position.x + XSpeed, transform.position.y + _Velocity, transform.position.z);

            if (ReductAlpha)
            {
                // Each frame drops alpha by 0.02, so a fully opaque sprite fades out in 50 frames,
                // and its colour is reset to white.
                Color C = new Color(1,1,1,_Sprite.color.a - 0.02f);
                _Sprite.color = C;
            }
        }
    }

    public void setXMovement (){
        float val = Random.Range(minXSpeed, maxXSpeed);
        XSpeed = val;
        // A speed of exactly zero leaves goingRight at its prior value.
        if (XSpeed < 0)
        {
            goingRight = false;
        } else if (XSpeed > 0) {
            goingRight = true;
        }
    }

    public void setStoneOn(float pos)
    {
        posX = pos;
        // At or beyond the left limit only a right stone is shown, and at or beyond the right
        // limit only a left one. In between, Random.Range(0, 2) returns 0 or 1 for an even pick.
        // With the default limits, x -2 shows a right stone.
        if (posX <= minStonePosX)
        {
            int i = Random.Range(0, rigthStones.Length);
            rigthStones[i].SetActive(true);
        }
        else if(posX >= maxStonePosX)
        {
            int i = Random.Range(0, leftStones.Length);
            leftStones[i].SetActive(true);
        }else
        {
            int val = Random.Range(0, 2);
            if (val == 0)
            {
                int i = Random.Range(0, leftStones.Length);
                leftStones[i].SetActive(true);
            }else
            {
                int i = Random.Range(0, rigthStones.Length);
                rigthStones[i].SetActive(true);
            }

        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // canAddScore clears on the first pet contact, so each obstacle scores at most once.
        if (canAddScore)
        {
            if (col.tag == "Pet")
            {
                canAddScore = false;
                _Manager.addScore();
            }
        }
    }

}
