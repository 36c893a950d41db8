/*
 * Runs one round of a left/right sorting game. Each card is judged against the last correctly
 * sorted card. A card whose ID matches lastID must go to the same side as before, and a card with
 * a different ID must go to the other side, which then becomes the new side. A correct swipe sends
 * the card off, deals a new card, and adds time and score through the game manager. A wrong swipe
 * costs two seconds.
 */
using UnityEngine;
using System;

public class PSBoardManager : MonoBehaviour 
{
    [SerializeField]
    private PSGameManager _manager;
    [SerializeField]
    private PSCard card;
    private PSCard actualcard;
    private PSCard firstcard;
    [SerializeField]
    private int sameCardProbability=50;

    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    /// <summary>
    /// The direction of the last correct card: 1 for a leftward swipe and 2 for a rightward one, as
    /// PSCard reports them.
    /// </summary>
    private int side=1;
    private bool start;
    private int lastID;

    public AudioClip audioclip;
	// Use this for initialization
	void Start () 
    {
        start = false;
        _manager = FindObjectOfType<PSGameManager>();
        _manager.startTimer();
        firstcard =(PSCard) Instantiate(card);
        firstcard.transform.parent = transform;
        int id = ChangeCard();
        firstcard.SetID(id);
        lastID = id;
        firstcard.collider2D.enabled = false;
        // Range(0, 2) on ints returns 0 or 1, so the starting side is 1 or 2 at random.
        side = UnityEngine.Random.Range(0, 2)+1;


        // Two cards are dealt half a second apart to fill the stack. Then, at 1.5 s, the first
        // card (its collider is off, so it can't be pressed) is sorted automatically to side. Its
        // ID is lastID and the direction equals side, so that swipe always counts as correct.
        Invoke("NextCard", 0.5f);

        Invoke("NextCard", 1.0f);
        Invoke("FirstCard", 1.5f);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Swipe(PSCard card,int direction)
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            audio.PlayOneShot(audioclip);
        }
        // Example: side 1 and lastID 3. A card with ID 3 is correct only when swiped left (1). A
        // card with ID 4 is correct only when swiped right (2), after which side becomes 2 and
        // lastID becomes 4.
        if (lastID == card.GetID())
        {
            if(side == direction)
            {
                if (direction == 1     && !card.GetDestroy())
                {
                    card.MoveLeft();
                    
                }
                if (direction == 2      && !card.GetDestroy())
                {
                    card.MoveRight();
                }
                NextCard();
                _manager.addTime(0.2f);
                _manager.addScore();
            }
            else
            {
                card.Wrong();
                _manager.addTime(-2);
            }
        }
        else
        {
            if(side != direction)
            {
                if (direction == 1    && !card.GetDestroy())
                {
                    card.MoveLeft();
                }
                if (direction == 2     && !card.GetDestroy())
                {
                    card.MoveRight();
                }
                side = direction;
                // Set before NextCard so that the new card's repeat chance uses this card's ID.
                lastID = card.GetID();
                NextCard();
                _manager.addTime(0.2f);
                _manager.addScore();
            }
            else
            {
                card.Wrong();
                _manager.addTime(-2);
            }
        }


    }

    private void NextCard()
    {
        // Every card is stepped down one slot before the new card is added on top.
        PSCard[] gameobjects = FindObjectsOfType<PSCard>();
        foreach (PSCard go in gameobjects)
        {
            go.MoveDown();
        }


        actualcard = (PSCard)Instantiate(card);
        actualcard.transform.parent = transform;
        // Range(0, 100) gives 0 to 99, so with 50 the new card copies lastID half the time.
        // Otherwise ChangeCard draws 0 to 5, which may still equal lastID.
        int sameCard = UnityEngine.Random.Range(0, 100);
        if (sameCard < sameCardProbability)
        {
            actualcard.SetID(lastID);
        }
        else
        {
            int id = ChangeCard();
            actualcard.SetID(id);
        }


    }

    private int ChangeCard()
    {
        int id=UnityEngine.Random.Range(0,6);
        return id;
    }

    private void FirstCard()
    {
        Swipe(firstcard, side);
    }

    public bool Started()
    {
        return start;
    }

    public void TouchStart()
    {
        start = true;
    }


}
