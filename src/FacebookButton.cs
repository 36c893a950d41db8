/*
 * Shows one Facebook gift entry: the sender's photo and name, plus the user id and gift id that
 * the owner stores in it. Each frame it reads touches through the camera named "Facebook Camera".
 * A touch that both starts and ends on the accept button claims the gift, unless it drifted too
 * far vertically in between. Claiming reports the gift id to FacebookManager, draws a random store
 * product and passes both to the PopupGiftsButtons above it.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour {

    [SerializeField] private SpriteRenderer _photo;
    [SerializeField] private TextMesh _fullName;
    [SerializeField] private GameObject btn_accept;
    private int giftId;
    /// <summary>
    /// Set when a touch begins on the accept button; cleared by a large vertical drag or when any
    /// touch ends. Accepting needs it still set at release.
    /// </summary>
    private bool _onPress;
	/// <summary>
	/// _canCheckMove limits the drag test to touches that began on the button, and _move stops it
	/// repeating once the press is cancelled.
	/// </summary>
	private bool _canCheckMove;
	private bool _move;
	private float _posY;
    private string userID = string.Empty;

	// Use this for initialization
	void Start () {
	}

    public void setUserId(string pId){
        userID = pId;
    }
    public string getUserId(){
        return userID;
    }
    public void setGiftId(int pId) {
        giftId = pId;
    }
    public int getGiftId() {
        return giftId;
    }

    public void setName(string pFullName) {
        _fullName.text = pFullName;
    }

    public void setSprite(Sprite pPhoto) {
        _photo.sprite = pPhoto;
    }

    // Update is called once per frame
	void Update () {
		leerTouch();       
	}
    private void leerTouch() {
		foreach(Touch touch in Input.touches){
			Vector3 position = Vector3.zero;
			position.x = touch.position.x;
			position.y = touch.position.y;
			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan(position);
			} else if (touch.phase == TouchPhase.Ended) {
				OnPointerEnded(position);
			}else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				OnPointerMoved(position);
			}
		}
	}
    
    private void OnPointerBegan(Vector3 position)
    {
        foreach (Camera c in Camera.allCameras)
        {
            if (c.name == "Facebook Camera")
            {
                Ray ray = c.ScreenPointToRay(position);

                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);

                if (hit)
                {
                    GameObject o = hit.transform.gameObject;
                    if (o == btn_accept)
                    {
						_onPress = true;
						_canCheckMove = true;
						// The starting height is kept so OnPointerMoved can measure vertical drift
						// from it.
						_posY = position.y;
                    }
                }
            }
        }
    }
	private void OnPointerMoved(Vector3 position)
	{
		if (!_move && _canCheckMove) {
			// Drift beyond 160 pixels either way cancels the press. From y 500, a touch at 330 has
			// moved 170 and is cancelled, while one at 400 has moved 100 and still counts.
			if (_posY - position.y > 160 || _posY - position.y < -160) {
				_onPress = false;
				_move = true;
			}		
		}
	}
    private void OnPointerEnded(Vector3 position)
    {
        foreach (Camera c in Camera.allCameras)
        {
            if (c.name == "Facebook Camera")
            {
                Ray ray = c.ScreenPointToRay(position);

                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);

                if (hit)
                {
                    GameObject o = hit.transform.gameObject;
                    if (o == btn_accept && _onPress)
                    {
                        acceptObject();
                    }
                }
            }
        }
		// All flags reset on every ended touch, whether or not it hit the button.
		_move = false;
		_canCheckMove = false;
        _onPress = false;
    }
    private void acceptObject(){
        // The gift id is reported first, then a random product is drawn and given, with the same
        // id, to the nearest PopupGiftsButtons among the parents.
        FacebookManager.instance.ReceiveGift(giftId);
        sGiftSprite spr = MyStore.Instance.getRandomProduct();
        GetComponentInParent<PopupGiftsButtons>().acceptGift(spr, giftId); 
    }
}
