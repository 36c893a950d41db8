/*
 * Drives one store entry for a room background. setObject copies the item's sprite and type, and
 * createButton picks which of buy, equip, the equipped tick, the owned text and the level lock to
 * show, using MyStore's product data and the background the current room has equipped. Touches are
 * read each frame through the camera named "Store Camera". A press starts on one of the buttons
 * and is cancelled if the finger drifts up or down too far; the action fires on release only if
 * the release ray still hits a button. Buy requests and locked-purchase requests go to the
 * GeneralStore found among the parents.
 */
using UnityEngine;

public class BuyButtonBackground : MonoBehaviour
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
	private GameObject Text_haveIt;
	[SerializeField]
	private GameObject btn_lock;
	[SerializeField]
	private TextMesh Text_levelRequest;
	/// <summary>
	/// True only between a press that began on one of this entry's buttons and its release, unless
	/// the drift check has cleared it.
	/// </summary>
	private bool canPressButton;
	private eBackground _backgroundType;
	private VirtualPetGame _game;
	/// <summary>
	/// Screen y of the point where the press started, used as the reference for the drift check.
	/// </summary>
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
		
			// Moved and Stationary touches both run the drift check against the point where the
			// press started.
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
					if (_hitgame == btn_buy || _hitgame == btn_equip || _hitgame == tick_equip || _hitgame == btn_lock) {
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
		// A drift of more than about 23 pixels (0.25 / 0.011) in either direction cancels the
		// press, so scrolling the list does not trigger a button.
		if (yPos > 0.25f || yPos < -0.25f) {
			canPressButton = false;
		}
	}

	void OnPointerEnded (Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Store Camera") {
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit = Physics2D.Raycast (new Vector2 (ray.origin.x, ray.origin.y), new Vector2 (ray.direction.x, ray.direction.y), 20);
				// The release must hit something and follow a valid press; each button is checked
				// separately, and the code acts on whichever one the ray hit.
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
				}
			}
		}
		// Reset on every release, including releases that hit nothing, so the next touch has to
		// begin on a button again.
		canPressButton = false;
		_posY = 0;
	}

	void buyObject ()
	{
		GetComponentInParent<GeneralStore> ().setBackgroundType (_backgroundType);
		GetComponentInParent<GeneralStore> ().goBuy ();
	}

	void buyObjectLocked ()
	{
		GetComponentInParent<GeneralStore> ().setBackgroundType (_backgroundType);
		// The unlock cost is the price plus 100 for each missing level; for example, price 50,
		// level request 5 and player level 3 give 50 + 200 = 250.
		GetComponentInParent<GeneralStore> ().openPopupLevelRequest ((int)MyStore.Instance.getBackground (_backgroundType).Price + 100 * (MyStore.Instance.getBackground (_backgroundType).LevelRequest - PlayerPrefs.GetInt ("level")));
	}

	void equipObject ()
	{
		// Uses the first GuiHud found to reach the room that is shown now; the scene from
		// Configuration picks which room component gets the new background.
		GuiHud _guiHud = FindObjectsOfType<GuiHud> () [0];
		GameObject _room = _guiHud.getHandlerScene ().getActualRoom ();
		switch (Configuration.Instance.getScene ()) {
		case eScene.bathroom:
			_room.GetComponentInChildren<Bathroom> ().changeBackground (_backgroundType);
			break;
		case eScene.bedroom:
			_room.GetComponentInChildren<Bedroom> ().changeBackground (_backgroundType);
			break;
		case eScene.hall:
			// The hall component is looked up on the room object itself, while the other rooms are
			// searched for among the room's children.
			_room.GetComponent<Hall> ().changeBackground (_backgroundType);
			break;
		case eScene.kitchen:
			_room.GetComponentInChildren<Kitchen> ().changeBackground (_backgroundType);
			break;
		case eScene.lab:
			_room.GetComponentInChildren<Lab> ().changeBackground (_backgroundType);
			break;
		case eScene.playroom:
			_room.GetComponentInChildren<Playroom> ().changeBackground (_backgroundType);
			break;
		}
		// Rebuilds all background entries so the equipped tick moves to this one.
		GetComponentInParent<GeneralStore> ().RefreshButtonsBackground ();
	}
	void unequipObject ()
	{
	}

	public void setObject (GameObject pObject)
	{
		_itemImage.sprite = pObject.GetComponent<Background> ().getSprite ().sprite;
		_itemImage.color = pObject.GetComponent<Background> ().getSprite ().color;
		_backgroundType = pObject.GetComponent<Background> ().getBackgroundType ();
		createButton ();
	}

	public void createButton ()
	{
		// Owned products (Quantity above zero) show equip or the equipped tick; products not yet
		// owned show the price and the buy button.
		MyStore.ProductBackground _product = MyStore.Instance.getBackground (_backgroundType);
		if (_product.Quantity > 0) {
			Text_haveIt.SetActive (true);
			_price.gameObject.SetActive (false);
			coinIcon.SetActive (false);

			GuiHud _guiHud = FindObjectsOfType<GuiHud> () [0];
			GameObject _room = _guiHud.getHandlerScene ().getActualRoom ();
			// This default is kept when the scene matches none of the cases below.
			eBackground _background = eBackground.Background1;
			switch (Configuration.Instance.getScene ()) {
			case eScene.bathroom:
				_background = _room.GetComponentInChildren<Bathroom> ().getBackgroundEquipped ();
				break;
			case eScene.bedroom:
				_background = _room.GetComponentInChildren<Bedroom> ().getBackgroundEquipped ();
				break;
			case eScene.hall:
				_background = _room.GetComponentInChildren<Hall> ().getBackgroundEquipped ();
				break;
			case eScene.kitchen:
				_background = _room.GetComponentInChildren<Kitchen> ().getBackgroundEquipped ();
				break;
			case eScene.lab:
				_background = _room.GetComponentInChildren<Lab> ().getBackgroundEquipped ();
				break;
			case eScene.playroom:
				_background = _room.GetComponentInChildren<Playroom> ().getBackgroundEquipped ();
				break;
			}
				
			if (_background == _backgroundType) {
				btn_buy.SetActive (false);
				btn_equip.SetActive (false);
				tick_equip.SetActive (true);
			} else {
				btn_buy.SetActive (false);
				btn_equip.SetActive (true);
				tick_equip.SetActive (false);
			}
		} else {
			coinIcon.SetActive (true);
			_price.gameObject.SetActive (true);
			Text_haveIt.SetActive (false);
			btn_buy.SetActive (true);
			btn_equip.SetActive (false);
			tick_equip.SetActive (false);
			setPrice ((int)_product.Price);
		}
		// The entry is locked when the required level is above the stored player level, but an
		// owned item is never shown as locked.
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
			// "n0" formats the number with group separators and no decimals.
			Text_levelRequest.text = pLevel.ToString ("n0");
		} else {
			Text_levelRequest.text = string.Empty;
		}
	}
}
