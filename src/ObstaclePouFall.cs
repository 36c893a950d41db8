/*
 * Moves one obstacle upward each unpaused frame and reports its outcome to PouFall. Start picks
 * its local x and decides whether its coin shows. Rising past y 8.6 untouched scores once. A first
 * trigger contact instead counts a hit, plays a sound and starts a fade. A scored or hit obstacle
 * is destroyed above y 11.5.
 */
using UnityEngine;

public class ObstaclePouFall : MonoBehaviour {
	[SerializeField] private float minPosx;
	[SerializeField] private float maxPosx;
    [SerializeField] private SpriteRenderer _Sprite;
    [SerializeField] private GameObject _coin;
    [SerializeField] private float PosXCoin;
    [SerializeField] private PouFall _PouFall;
	private float _Velocity;
    private bool ReductAlpha;
    private bool canAddScore = true;

    public AudioClip audioclip;

    // Use this for initialization
    void Start () {

        _PouFall = FindObjectOfType<PouFall>();
        int Probability = _PouFall.CoinProbability();
        float _PosXcoin;

        if (minPosx != maxPosx)
        {
	    _PosXcoin = Random.Range (minPosx, maxPosx);
        }
        else
        {
	    _PosXcoin = minPosx;
        }

	    transform.localPosition = new Vector3(_PosXcoin, 0, transform.localPosition.z);

        // Random.Range on ints gives 0 to 99, and the coin stays when the roll is at most
        // Probability. Probability 30 keeps it on 31 rolls of 100; 99 or more always keeps it, and
        // a negative value never does.
        int _Chance = Random.Range(0, 100);

        if (_Chance > Probability)
        {
            _coin.SetActive(false);
        }else
        {
            if (minPosx != maxPosx)
            {
            // The coin's offset is mirrored against the obstacle's side, so an obstacle right of 0
            // gets -PosXCoin.
            if (transform.localPosition.x>0)
            {
                _coin.transform.localPosition = new Vector3(-PosXCoin, 0, 0);
            }else{
                _coin.transform.localPosition = new Vector3(PosXCoin, 0, 0);
            }
            }else{
            _coin.transform.localPosition = new Vector3(PosXCoin, 0, 0);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {

         

        if (!_PouFall.getPaused())
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + _Velocity, 0);

            if(ReductAlpha){
                Color _Color = new Color(1, 1, 1, _Sprite.color.a - 0.02f);
                _Sprite.color = _Color;
            }

            if (canAddScore)
            {
                if(transform.localPosition.y > 8.6f)
                {
                    canAddScore = false; _PouFall.addScore();
                }

            }else
            {
                if (transform.localPosition.y > 11.5f)
                { 
                    DestroyObstacle(); 
                }
            }

        }
	}

	public void setVelocity(float pVelocity)
	{
        // The spawner's speed is scaled into units per frame: 5 becomes 0.05.
        _Velocity = pVelocity * 0.01f; 
	}

    void OnTriggerEnter2D(Collider2D col)
    {


        if (!ReductAlpha)
        {
            if (PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                audio.PlayOneShot(audioclip);
            }

            _PouFall.addHit();
            canAddScore = false;
        }
        ReductAlpha = true; 
    }


    void DestroyObstacle(){
        // Destroy takes effect only at the end of the frame, so detaching first removes the
        // obstacle from its parent's children at once, and the spawner's loop over ObstaclesGod no
        // longer reaches it.
        transform.parent = null;
        Destroy(this.gameObject);
    }

}
