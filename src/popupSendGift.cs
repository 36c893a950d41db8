/*
 * Popup that sends a Facebook gift, logging in first if needed, and then returns the player to the
 * room or to the store that opened it. Start hides the camera named "Store Camera" and puts the
 * current room into store mode; OnDestroy re-enables that camera. While a login or gift request is
 * running, colliderBloquer is shown and dragging is off, which also makes the back key do nothing.
 * On success the time is stored under "DateGift" and a success popup is spawned; on failure a
 * failure popup is spawned, and both paths close this popup.
 */
using UnityEngine;
using Facebook.Unity;
using System;

public class popupSendGift : MonoBehaviour {
	[SerializeField] GameObject btn_loginFacebook;
	[SerializeField] GameObject colliderBloquer;
	[SerializeField] GameObject btn_close;
	VirtualPetGame _game;
	bool _canPressButton;
	/// <summary>
	/// Set by setStoreClothes or setSGeneralStore; while either is set, closing skips switching the
	/// room back to scene mode and tells that parent store instead.
	/// </summary>
	bool _storeClothes = false;
	bool _generalStore = false;
	/// <summary>
	/// Camera hidden in Start and re-enabled in OnDestroy.
	/// </summary>
	Camera _storeCamera;

	// Use this for initialization
	void Start () {
		_game = FindObjectOfType<VirtualPetGame>();
		eScene scene = Configuration.Instance.getScene ();
		// Every enabled camera named "Store Camera" is hidden, but only the last one found is kept
		// for re-enabling.
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Store Camera"){
				_storeCamera = cam;
				cam.gameObject.SetActive (false);
			}
		}
		// The room enters store mode whatever the store flags say; the flags only change what
		// closeInventory does.
		switch (scene) {
		case eScene.kitchen:	FindObjectOfType<Kitchen>().setInStore ();		break;
		case eScene.bathroom:	FindObjectOfType<Bathroom>().setInStore ();		break;
		case eScene.hall:		FindObjectOfType<Hall>().setInStore ();			break;
		case eScene.lab:		FindObjectOfType<Lab>().setInStore ();			break;
		case eScene.playroom:	FindObjectOfType<Playroom>().setInStore ();		break;
		case eScene.bedroom:	FindObjectOfType<Bedroom>().setInStore ();		break;
		}
	}

	public void setStoreClothes(){
		_storeClothes = true;
	}
	
	public void setSGeneralStore(){
		_generalStore = true;
	}

	// Update is called once per frame
	void Update () {
		leerTouch ();
	}
	
	void leerTouch()
	{
		// Android back button click support
		if (Input.GetKeyDown(KeyCode.Escape) && !colliderBloquer.activeSelf)
		{
			closeInventory();
		}

		// Unlike the other popups, this one handles only the Began and Ended touch phases.
		foreach (Touch touch in Input.touches)
		{
			Vector3 touchPosition = Vector3.zero;
			touchPosition.x = touch.position.x;
			touchPosition.y = touch.position.y;
			
			if (touch.phase == TouchPhase.Began)
			{
				OnPointerBegan(touchPosition);
			}
			if (touch.phase == TouchPhase.Ended)
			{
				OnPointerEnded(touchPosition);
			}
		}
	}
	
	void OnPointerBegan(Vector3 position)
	{
		foreach (Camera camera in Camera.allCameras)
		{
			if(camera.name == "Main Camera"){
				Ray ray = camera.ScreenPointToRay(position);
				RaycastHit2D hit2d = Physics2D.Raycast(ray.origin,ray.direction,20);
				if (hit2d){
					GameObject go = hit2d.transform.gameObject;			
					if (go == btn_loginFacebook){
						_canPressButton = true;
					}
					if (go == btn_close){
						_canPressButton = true;
					}
				}
			}
		}
	}
	
	
	void OnPointerEnded(Vector3 position)
	{
		foreach (Camera camera in Camera.allCameras)
		{
			if(camera.name == "Main Camera"){
				Ray ray = camera.ScreenPointToRay(position);
				RaycastHit2D hit2d = Physics2D.Raycast(ray.origin,ray.direction,20);
				if (hit2d && _canPressButton){
					GameObject go = hit2d.transform.gameObject;
					if(go == btn_close){
						closeInventory();
					}
					if(go == btn_loginFacebook){
						// The blocker and the drag lock go on before the asynchronous login or
						// gift call, and its callback clears them; while the blocker is active,
						// the back key is ignored.
						colliderBloquer.SetActive(true);
						Configuration.Instance.setCanDrag (false);
						if (FB.IsLoggedIn) {
							sendGift();
						}else{
							// The login callback receives a bool; if it is false, the blocker and
							// the drag lock are undone and the popup stays open for another try.
							FacebookManager.instance.Login(result => {
								if (result) {
									sendGift();                       
								}else{
									colliderBloquer.SetActive(false);
									Configuration.Instance.setCanDrag (true);
								}
							});
						}
					}
				}
			}
		}
		// Cleared after every release, so each tap needs its own press on a button.
		_canPressButton = false;
	}

	void sendGift(){
		FacebookManager.instance.SendGift(success => {
			if (success) {
				colliderBloquer.SetActive(false);
				DateTime time = System.DateTime.Now;
				// Saved as the text of DateTime.Now.ToString(), whose format depends on the device
				// culture.
				PlayerPrefs.SetString("DateGift",time.ToString());
				closeInventory();
				// closeInventory has already run; the result popup is not parented to this one, so
				// it survives the Destroy and sits at world position (0,0,-20).
				GameObject popUp = (GameObject)Instantiate(_game.getPrefablist ().getPopupSendGiftSuccess ());
				popUp.transform.position = new Vector3(0,0,-20);
			}else{
				colliderBloquer.SetActive(false);
				closeInventory();
				GameObject popUp = (GameObject)Instantiate(_game.getPrefablist ().getPopupSendGiftFailed ());
				popUp.transform.position = new Vector3(0,0,-20);
			}
		});
	}

	void closeInventory()
	{
		eScene scene = Configuration.Instance.getScene ();
		// Dragging is re-enabled on every close path, including the gift-failure one, because the
		// drag lock set before the request is undone here.
		Configuration.Instance.setCanDrag (true);
		if (!_generalStore && !_storeClothes) {
			switch (scene) {
			case eScene.kitchen:		FindObjectOfType<Kitchen>().setInScene ();		break;
			case eScene.bathroom:		FindObjectOfType<Bathroom>().setInScene ();		break;
			case eScene.hall:			FindObjectOfType<Hall>().setInScene ();			break;
			case eScene.lab:			FindObjectOfType<Lab>().setInScene ();			break;
			case eScene.playroom:		FindObjectOfType<Playroom>().setInScene ();		break;
			case eScene.bedroom:		FindObjectOfType<Bedroom>().setInScene ();		break;
			}
		}
		if (_storeClothes) {
			// Found with GetComponentInParent, so this popup must sit under the InventoryClothes
			// or GeneralStore object that set the flag.
			GetComponentInParent<InventoryClothes>().setActiveOpenPopupLoginFacebook(false);
		} else if (_generalStore) {
			GetComponentInParent<GeneralStore>().setActiveOpenPopupLoginFacebook(false);
		}
		Destroy(gameObject);
	}

	void OnDestroy(){
		// Restores the store camera hidden in Start, whichever path destroyed the popup.
		_storeCamera.gameObject.SetActive (true);
	}
}
