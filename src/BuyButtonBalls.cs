/*
 * Drives one store entry for a ball. It uses the same press, drift-cancel and release flow as the
 * background entries, but with a smaller drift limit and an extra Facebook login button.
 * createButton reads the owned and equipped state straight from MyStore's ball product. Equipping
 * goes through MyStore.equipBall, then refreshes every ball entry, and in the playroom it also
 * resets the ball in play.
 */
using UnityEngine;

public class BuyButtonBalls : MonoBehaviour
{

	[SerializeField]
	private SpriteRenderer _itemImage;
	[SerializeField]
	private TextMesh _price;
	[SerializeField]
	private GameObject coinIcon;
	[SerializeField]
	private GameObject btn_buy;
	[SerializeField]
	private GameObject tick_equip;
	[SerializeField]
	private GameObject btn_equip;
	[SerializeField]
	private GameObject btn_loginFacebook;
	[SerializeField]
	private GameObject Text_haveIt;
	[SerializeField]
	private GameObject btn_lock;
	[SerializeField]
	private TextMesh Text_levelRequest;
	private bool canPressButton;
	private eBalls _ballType;
	private VirtualPetGame _game;
	private float _posY;

	// Use this for initialization
	void Start ()
	{
		_game = FindObjectOfType<VirtualPetGame> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		leerTouch ();	
	}

	void leerTouch ()
	{
		foreach (Touch touch in Input.touches) {
			var vTouch = Vector3.zero;
			vTouch.x = touch.position.x;
			vTouch.y = touch.position.y;
			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan (vTouch);
			} 
		
			if (touch.phase == TouchPhase.Ended) {
				OnPointerEnded (vTouch);
			}
		
			if (touch.phase == TouchPhase.Moved) {
				OnPointerMoved (vTouch);
			}
			if (touch.phase == TouchPhase.Stationary) {
				OnPointerMoved (vTouch);
			} 
		}
	}

	void OnPointerBegan (Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Store Camera") {
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit = Physics2D.Raycast (new Vector2 (ray.origin.x, ray.origin.y), new Vector2 (ray.direction.x, ray.direction.y), 20);
				if (hit) {
					GameObject _hitgame = hit.transform.gameObject;
					// The login button also counts as a target that a press can start on.
					if (_hitgame == btn_buy || _hitgame == btn_equip || _hitgame == tick_equip || _hitgame == btn_lock || _hitgame == btn_loginFacebook) {
						canPressButton = true;
						_game.playClickSound ();
						_posY = position.y;
					}
				}
			}
		}
	}

	void OnPointerMoved (Vector3 position)
	{
		float yPos = (position.y - _posY) * 0.011f;
		// The limit is 0.2 scaled units, about 18 pixels of vertical drift, before the press is
		// cancelled.
		if (yPos > 0.2f || yPos < -0.2f) {
			canPressButton = false;
		}
	}

	void OnPointerEnded (Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Store Camera") {
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit = Physics2D.Raycast (new Vector2 (ray.origin.x, ray.origin.y), new Vector2 (ray.direction.x, ray.direction.y), 20);
				if (hit && canPressButton) {
					GameObject _hitgame = hit.transform.gameObject;
					if (_hitgame == btn_buy) {
						buyObject ();
					}
					if (_hitgame == btn_equip) {
						equipObject ();
					}
					if (_hitgame == tick_equip) {
						unequipObject ();
					}
					if (_hitgame == btn_lock) {
						buyObjectLocked ();
					}
					// A login press is handed to the GeneralStore popup instead of being handled
					// here.
					if(_hitgame == btn_loginFacebook){
						GetComponentInParent<GeneralStore> ().openPopupLoginFacebook ();
					}
				}
			}
		}
		canPressButton = false;
		_posY = 0;
	}

	void buyObject ()
	{
		GetComponentInParent<GeneralStore> ().setBallType (_ballType);
		GetComponentInParent<GeneralStore> ().goBuy ();
	}

	void buyObjectLocked ()
	{
		GetComponentInParent<GeneralStore> ().setBallType (_ballType);
		// Same unlock cost as for backgrounds: the price plus 100 for each missing level; for
		// example, price 80, request 6 and level 4 give 80 + 200 = 280.
		GetComponentInParent<GeneralStore> ().openPopupLevelRequest ((int)MyStore.Instance.getBalls (_ballType).Price + 100 * (MyStore.Instance.getBalls (_ballType).LevelRequest - PlayerPrefs.GetInt ("level")));
	}

	void equipObject ()
	{
		MyStore.Instance.equipBall (_ballType);
		GetComponentInParent<GeneralStore> ().RefreshButtonsBalls ();
		// Only the playroom has a ball in play to swap, so other scenes just update the store.
		if (Configuration.Instance.getScene () == eScene.playroom) {
			FindObjectOfType<Playroom> ().resetBall ();
		}
	}

	void unequipObject ()
	{
	}

	public void setObject (GameObject pObject)
	{
		_itemImage.sprite = pObject.GetComponent<Ball> ().getSpriteRenderer ().sprite;
		_itemImage.color = pObject.GetComponent<Ball> ().getSpriteRenderer ().color;
		_ballType = pObject.GetComponent<Ball> ().getBallType ();
		createButton ();
	}

	public void createButton ()
	{
		MyStore.ProductBalls _product = MyStore.Instance.getBalls (_ballType);
		if (_product.Quantity > 0) {
			Text_haveIt.SetActive (true);
			// The same text object shows either the owned label or, for Facebook items, the login
			// title, so its id string is set each time.
			Text_haveIt.GetComponent<Text>().changeIdString("HaveIt");
			_price.gameObject.SetActive (false);
			coinIcon.SetActive (false);
			btn_loginFacebook.SetActive(false);
			if (_product.Equipped) {
				btn_buy.SetActive (false);
				btn_equip.SetActive (false);
				tick_equip.SetActive (true);
			} else {
				btn_buy.SetActive (false);
				btn_equip.SetActive (true);
				tick_equip.SetActive (false);
			}
		} else {
			// For Facebook products not yet owned, the login button replaces the buy button and
			// the price; the price text is still set below, even though it is hidden.
			if(!_product.IsFacebookProduct){
				coinIcon.SetActive (true);
				_price.gameObject.SetActive (true);
				Text_haveIt.SetActive (false);
				btn_buy.SetActive (true);
				btn_equip.SetActive (false);
				tick_equip.SetActive (false);
				btn_loginFacebook.SetActive(false);
			}else{
				Text_haveIt.SetActive (true);
				Text_haveIt.GetComponent<Text>().changeIdString("ButtonFacebookTitle");
				coinIcon.SetActive (false);
				_price.gameObject.SetActive (false);
				btn_buy.SetActive (false);
				btn_equip.SetActive (false);
				tick_equip.SetActive (false);
				btn_loginFacebook.SetActive(true);
			}
			setPrice ((int)_product.Price);
		}
		// An owned ball is never locked; otherwise the lock shows when the required level is above
		// the stored player level.
		bool unlocked = _product.LevelRequest <= PlayerPrefs.GetInt ("level");
		if (_product.Quantity > 0) {
			unlocked = true;
		}
		setLock (!unlocked, _product.LevelRequest);
	}

	public void setPrice (int pPrice)
	{
		_price.text = pPrice.ToString ();
	}

	public void setLock (bool pValue, int pLevel)
	{
		btn_lock.SetActive (pValue);
		if (pValue) {
			Text_levelRequest.text = pLevel.ToString ("n0");
		} else {
			Text_levelRequest.text = string.Empty;
		}
	}
}
