/*
 * Lets the player drag a soap over the pet, raising cleanliness through bubbles. Mouse and touch
 * input both feed the same handlers: a press on a Soap-tagged object starts the drag, and each
 * move puts the soap under the pointer. A move also spawns a bubble when the ray crosses a Pet
 * collider, and release snaps the soap back. Bubbles live in a ring of 80 slots under a runtime
 * BubbleGod object and spawn only after the timer that Update advances passes 0.04 s. When
 * cleanliness is already 1 or more, coins are paid once on the first bubble and once more after
 * every bubble is gone.
 */
using UnityEngine;

public class Soap : MonoBehaviour
{
    [SerializeField]
    private eSoaps _soapType;
    [SerializeField]
    private GameObject _Bubble;
    [SerializeField]
    private SpriteRenderer _sprite;

    /// <summary>
    /// Ring index into _Bubbles; it is raised before each use and wraps from 80 to 1, so slot 0
    /// stays empty.
    /// </summary>
    private int _bubbleCount;
    private GameObject[] _Bubbles;
    private GameObject _bubbleGod;
    private float BubbleSpawnerTime;
    private bool _moveSoap;
    private bool _firstHitPet;
    /// <summary>
    /// Becomes true on the first wrap; from then on each new bubble first destroys the one still in
    /// its slot, which caps tracked bubbles at 79.
    /// </summary>
    private bool CanDestroy = false;
    private Vector3 _startPosition;
    private bool addCoin;
    private VirtualPetGame _game;
    private VirtualPet _pet;
    private bool bubbleCoin;
    private bool noMore = false;
    private AudioSource _aud;

    void Start()
	{
        _aud = GetComponent<AudioSource>();
        _game = FindObjectOfType<VirtualPetGame>();
        _pet = _game.getPet();
        _Bubbles = new GameObject[80];
        // Bubbles are parented here, so coinController can count them and OnDestroy removes all of
        // them along with it.
        _bubbleGod = new GameObject();
        _bubbleGod.name = "BubbleGod";
        _bubbleGod.transform.position = new Vector3(0, 0, 2f);
        BubbleSpawnerTime = 0;
        _startPosition = transform.localPosition;
    }
	
	void Update ()
	{
        leertouch();
        // At 60 fps deltaTime is about 0.0167, so the timer passes 0.04 on the third frame (0.05),
        // and bubbles spawn about 20 times a second.
        BubbleSpawnerTime += Time.deltaTime;

        if (addCoin) coinController();
    }
    void coinController()
    {
        // Runs only after createBubble has set addCoin; noMore is never cleared, so this 5-coin
        // payout happens at most once per soap.
        if (_bubbleGod.transform.childCount < 1 && !noMore)
        {
            _pet.setCoinAnimation();
            MyStore.Instance.FindCurrency("coin").Stock += 5;
            addCoin = false;
            noMore = true;
        }
    }
    void leertouch()
    {
        //PC - Mouse events
        if (Input.GetMouseButtonDown(0) && !_moveSoap)
        {
            Vector3 pVector = Input.mousePosition;
            OnPointerBegan(pVector);
        }
        // A held button moves the soap only during a drag; release always ends one, even when no
        // drag is active.
        if (Input.GetMouseButton(0) && _moveSoap)
        {
            Vector3 pVector = Input.mousePosition;
            OnPointerMoved(pVector);
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 pVector = Input.mousePosition;
            OnPointerEnded(pVector);
        }

        //Touches
        foreach (var touch in Input.touches)
        { 
            Vector3 position = Vector3.zero;
            position.x = touch.position.x;
            position.y = touch.position.y;

            if (touch.phase == TouchPhase.Began)
            {  
                OnPointerBegan(position);

            }
            if (touch.phase == TouchPhase.Moved)
            {
                if(_moveSoap) OnPointerMoved(position);
            }
            if (touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(position);
            }
        }
    }
    private void OnPointerBegan(Vector3 position)
    {
        Camera[] camArray = Camera.allCameras;
        foreach (Camera cam in camArray)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);

                if (hit)
                {
                    GameObject hitObject = hit.transform.gameObject;
                    if(hitObject.tag == "Soap")
                    {
                        _moveSoap = true;
                        OnPointerMoved(position);
                        Configuration.Instance.setCanDrag(false);
                    }
                }
            }
        }
    }
    private void OnPointerMoved(Vector3 pPosition)
    {
        bool hitOnce = false;
        Camera[] camArray = Camera.allCameras;
        foreach (Camera cam in camArray)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(pPosition);
                // Places the soap at the ray origin on the camera's near plane, plus 0.01 in z.
                Vector3 localPosition = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + 0.01f);
                transform.position = localPosition;

                if (!hitOnce)
                {
                    // The cast starts 50 units further along z and runs 20 units; every Pet hit
                    // calls createBubble, which its own timer limits.
                    RaycastHit2D[] hits = Physics2D.RaycastAll(ray.origin + new Vector3(0, 0, 50), ray.direction, 20);
                    foreach (RaycastHit2D hit in hits)
                    {
                        if (hit.collider.tag == "Pet")
                        {
                            hitOnce = true;
                            _firstHitPet = true;

                            createBubble(ray.origin);

                            if (!_aud.isPlaying && PlayerPrefs.GetInt("Sound", 1) != 0) _aud.Play();
                        }
                    }

                }
                if(!hitOnce)
                {
                    if(_aud.isPlaying && PlayerPrefs.GetInt("Sound", 1) != 0) _aud.Stop();
                }
            }
        }
    }
    private void createBubble(Vector3 position)
    {
        float clean = Configuration.Instance.getClean();
        
        // Below 0.19 each bubble adds 0.002, so going from 0.1 to 0.19 takes 45 bubbles, about
        // 2.25 s at 20 per second. From 0.19 on each bubble adds 0.65, e.g. 0.2 becomes 0.85 and
        // the next bubble adds 0.65 again.
        if (clean < 1)
        {
            if (clean < 0.19f)
            {
                if (BubbleSpawnerTime > 0.04f)
                {
                    BubbleSpawnerTime = 0;
                    _bubbleCount++;
                    // Example: the 80th increment makes the index 80, which wraps to 1, and the
                    // bubble in slot 1 is destroyed before the slot is reused.
                    if (_bubbleCount > 79)
                    {
                        _bubbleCount = 1;
                        CanDestroy = true;
                    }
                    if (CanDestroy)
                    {
                        Destroy(_Bubbles[_bubbleCount]);
                    }
                    _Bubbles[_bubbleCount] = Instantiate(_Bubble, position + new Vector3(0, 0, 40), Quaternion.identity);
                    _Bubbles[_bubbleCount].transform.parent = _bubbleGod.transform;
                    // Both arguments are ints, so Range returns 0 to 69 and the scale lies between
                    // 0.55 and 1.24; e.g. 30 gives 0.85.
                    float scale = UnityEngine.Random.Range(0, 70);
                    scale = scale * 0.01f + 0.55f;
                    _Bubbles[_bubbleCount].transform.localScale = new Vector3(scale, scale, scale);
                    Configuration.Instance.addClean(0.002f);
                }

            }
            else
            {
                if (BubbleSpawnerTime > 0.04f)
                {
                    BubbleSpawnerTime = 0;
                    _bubbleCount++;
                    if (_bubbleCount > 79)
                    {
                        _bubbleCount = 1;
                        CanDestroy = true;
                    }
                    if (CanDestroy)
                    {
                        Destroy(_Bubbles[_bubbleCount]);
                    }
                    _Bubbles[_bubbleCount] = Instantiate(_Bubble, position + new Vector3(0, 0, 40), Quaternion.identity);
                    _Bubbles[_bubbleCount].transform.parent = _bubbleGod.transform;
                    float scale = UnityEngine.Random.Range(0, 70);
                    scale = scale * 0.01f + 0.55f;
                    _Bubbles[_bubbleCount].transform.localScale = new Vector3(scale, scale, scale);
                    Configuration.Instance.addClean(0.65f);
                }
            }
            // Cleared whenever cleanliness is below 1, so the reward for 1 or more can be paid
            // again after it drops.
            bubbleCoin = false;
        }
        else
        {
            // With cleanliness at 1 or more, the first bubble pays 5 coins and an achievement
            // step; later bubbles add no cleanliness.
            if (!bubbleCoin)
            {
                bubbleCoin = true;
                _pet.setCoinAnimation();
                MyStore.Instance.FindCurrency("coin").Stock += 5;
                BxLib.BxAds.BxAds.GetInstance().GPUnlockIncrementalAchievement(BxLib.BxAds.BxAds.GetInstance().strCardAchievement1, 1);
            }

            if (BubbleSpawnerTime > 0.04f)
            {
                BubbleSpawnerTime = 0;
                _bubbleCount++;
                if (_bubbleCount > 79)
                {
                    _bubbleCount = 1;
                    CanDestroy = true;
                }
                if (CanDestroy)
                {
                    Destroy(_Bubbles[_bubbleCount]);
                }
                _Bubbles[_bubbleCount] = Instantiate(_Bubble);
                _Bubbles[_bubbleCount].transform.parent = _bubbleGod.transform;
                _Bubbles[_bubbleCount].transform.position = position + new Vector3(0, 0, 40);
                float scale = UnityEngine.Random.Range(0, 70);
                scale = scale * 0.01f + 0.55f;
                _Bubbles[_bubbleCount].transform.localScale = new Vector3(scale, scale, scale);
            }
            // Any existing bubble arms coinController, which pays 5 more coins once all of them
            // are gone.
            if (_bubbleGod.transform.childCount > 0) addCoin = true;
        }
    }
    private void OnPointerEnded(Vector3 pPosition)
    {
        // Dragging is re-enabled only if this soap disabled it, so a release without a drag leaves
        // Configuration's drag flag as it is.
        if (_moveSoap) Configuration.Instance.setCanDrag(true);
        _moveSoap = false;
        _firstHitPet = false;
        transform.localPosition = _startPosition;
        if (PlayerPrefs.GetInt("Sound", 1) != 0) _aud.Stop();
    }

    public eSoaps getSoapType()
    {
        return _soapType;
    }
    public SpriteRenderer getSpriteRenderer()
    {
        return _sprite;
    }

    private void OnDestroy()
    {
        Destroy(_bubbleGod);
    }

}
