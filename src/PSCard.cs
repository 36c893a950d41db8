/*
 * A single sortable card. It remembers a press that starts on itself, and when that touch ends far
 * enough away it reports a left or right swipe to the board manager. The board then drives it
 * through MoveLeft, MoveRight, MoveDown and Wrong, and reads its ID, which also selects its
 * sprite. Touch input is ignored until the board reports that it has started.
 */
using UnityEngine;

public class PSCard : MonoBehaviour 
{
    private PSGameManager _manager;
    private PSBoardManager _boardManager;
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;
    /// <summary>
    /// Measured in screen pixels, because touch positions are screen coordinates.
    /// </summary>
    public float minSwipeLength = 30f;

    private bool canTouch;
    [SerializeField]
    private PSCardSprite cardSprite;

    /// <summary>
    /// Set once the card is sent off sideways, so the board does not animate it again.
    /// </summary>
    private bool destroy;
    private int ID=5;
    
    protected CardState m_state;
    public CardState State
    {
        get
        {
            return m_state;
        }
    }

	// Use this for initialization
    void Awake()
    {

        m_state = CardState.Up;

    }

	void Start () 
    {
	    _manager=FindObjectOfType<PSGameManager>();
        _boardManager=FindObjectOfType<PSBoardManager>();

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (_boardManager.Started())
        {
            readTouch();
        }
	}

    private void readTouch()
    {
        // Every card reads every touch. Only the card hit by the press sets canTouch, so only that
        // card reacts when the touch ends.
        foreach (Touch touch in Input.touches)
        {
            Vector3 touchPos = Vector3.zero;
            touchPos.x = touch.position.x;
            touchPos.y = touch.position.y;
            if (touch.phase == TouchPhase.Began)
            {
                OnPointerBegan(touchPos);
            }

            if (touch.phase == TouchPhase.Ended)
            {
                if (canTouch)
                {
                    OnPointerEnded(touchPos);
                }

            }

        }
    }

    private void OnPointerBegan(Vector3 position)
    {
        foreach (Camera cam in Camera.allCameras)
        {


            if (cam.name == "Main Camera")
            {
                Ray screenRay = cam.ScreenPointToRay(position);
                // Casts 20 units along the camera ray and accepts the press only if the collider
                // hit belongs to this card. This is why cards that are leaving disable their
                // collider.
                RaycastHit2D hit = Physics2D.Raycast(screenRay.origin, screenRay.direction, 20f);

                if (hit)
                {

                    GameObject obj = hit.transform.gameObject;
                    if (obj == transform.gameObject)
                    {
                        firstPressPos = position;
                        canTouch = true;
                    }

                }

            }
        }

    }

    private void OnPointerEnded(Vector3 position)
    {
        canTouch = false;
        secondPressPos = position;
        currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
        // Example: a press at (100, 200) and a release at (60, 210) give (-40, 10), about 41 long.
        // That passes the 30 minimum, and x < 0 reports direction 1. A purely vertical swipe has x
        // = 0 and reports nothing.
        if (currentSwipe.magnitude < minSwipeLength)
        {
            canTouch = false;
            return;
        }

        if (currentSwipe.x < 0)
        {
            _boardManager.Swipe(this, 1);

        }
        else if (currentSwipe.x>0)
        {
            _boardManager.Swipe(this, 2);

        }

    }

    public void MoveLeft()
    {
        collider2D.enabled = false;
        destroy = true;
        gameObject.GetComponent<Animator>().Play("moveleft");
    }

    public void MoveRight()
    {
        collider2D.enabled = false;
        destroy = true;
        gameObject.GetComponent<Animator>().Play("moveright");
    }

    /// <summary>
    /// Up goes to Middle and Middle goes to Down. A card that is already Down stays where it is, so
    /// each card moves down at most twice.
    /// </summary>
    public void MoveDown()
    {
        if(m_state==CardState.Up )
        {
            gameObject.GetComponent<Animator>().SetTrigger("fall");
            m_state = CardState.Middle;
        }
        else if (m_state == CardState.Middle)
        {
            gameObject.GetComponent<Animator>().SetTrigger("fall2");
            m_state = CardState.Down;
        }

    }

    public void Wrong()
    {
        gameObject.GetComponent<Animator>().Play("Wrong");
        // Re-enabling the collider lets the player press this card again after a wrong swipe.
        collider2D.enabled = true;
        canTouch = false;
    }

    private void DestroyCard()
    {
        // The first card destroyed switches on touch input for every card.
        if(!_boardManager.Started())
        {
            _boardManager.TouchStart();
        }
        Destroy(gameObject);
    }

    public bool GetDestroy()
    {
        return destroy;
    }
    public int GetID()
    {
        return ID;
    }

    /// <summary>
    /// The ID is used directly as an index into the sprite array, so it must be valid there. The
    /// board produces IDs 0 to 5.
    /// </summary>
    public void SetID(int id)
    {
        ID = id;
        cardSprite.setSprite(id);
    }


}
