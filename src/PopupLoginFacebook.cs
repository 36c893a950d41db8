/*
 * A popup asking the player to log in, shown over a room scene. Start hides the camera named
 * "Store Camera" and puts the current room, read from Configuration, into store mode. Each frame
 * Update reads Escape and touches, and casts a 2D ray from the camera named "Main Camera" at each
 * touch. A release acts only if some touch first began on the login or close button. Closing puts
 * the room back or tells the parent store, then destroys the popup, and OnDestroy shows the store
 * camera again.
 */
using UnityEngine;
using BxLib.BxAds;

public class PopupLoginFacebook : MonoBehaviour
{
	/// <summary>
	/// Buttons are matched by reference against the object the raycast hits, so these must be the
	/// objects that carry the 2D colliders.
	/// </summary>
	[SerializeField]
	private GameObject btn_loginFacebook;

	/// <summary>
	/// Shown while a login runs; while it is active, Escape does not close the popup.
	/// </summary>
	[SerializeField]
	private GameObject colliderBloquer;

	[SerializeField]
	private GameObject btn_close;

	private VirtualPetGame _game;

	/// <summary>
	/// Set when a touch begins on either button and cleared after every ended touch. It does not
	/// record which button was pressed, so a press on login and a release on close still closes.
	/// </summary>
	private bool _canPressButton;

	/// <summary>
	/// Set by whoever opens the popup. If either store flag is set, closeInventory leaves the room
	/// in store mode and tells that parent store instead; if both are set, clothes wins.
	/// </summary>
	private bool _storeClothes;

	private bool _generalStore;

	/// <summary>
	/// Kept so OnDestroy can turn this camera back on, because an inactive camera is no longer
	/// listed in Camera.allCameras.
	/// </summary>
	private Camera _storeCamera;

	private void Start ()
	{
		_game = FindObjectOfType<VirtualPetGame> ();
		eScene scene = Configuration.Instance.getScene ();
		foreach(Camera cam in Camera.allCameras)
		{	
			// Cameras are found by name; if several share the name, the last one listed is kept
			// and every one of them is turned off.
			if(cam.name == "Store Camera") {
				_storeCamera = cam;
				cam.gameObject.SetActive (false);
			}
		}
		// A scene value with no case here leaves every room as it is.
		switch(scene)
		{
		case eScene.kitchen:
			FindObjectOfType<Kitchen> ().setInStore ();
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom> ().setInStore ();
			break;
		case eScene.hall:
			FindObjectOfType<Hall> ().setInStore ();
			break;
		case eScene.lab:
			FindObjectOfType<Lab> ().setInStore ();
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom> ().setInStore ();
			break;
		case eScene.bedroom:
			FindObjectOfType<Bedroom> ().setInStore ();
			break;

		}
	}

	public void setStoreClothes()
	{
		_storeClothes = true;
	}

	public void setSGeneralStore()
	{
		_generalStore = true;
	}

	void Update ()
	{
		leerTouch ();
	}

	void leerTouch ()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !colliderBloquer.activeSelf) {
			closeInventory();
		}
		// Each touch is handled in order within the same frame. The z value of the position stays
		// 0.
		foreach (Touch tmpTouch in Input.touches) {
			Vector3 pos = new Vector3 ();
			pos.x = tmpTouch.position.x;
			pos.y = tmpTouch.position.y;
			if (tmpTouch.phase == TouchPhase.Began) {
				OnPointerBegan (pos);
				
			}
			if (tmpTouch.phase == TouchPhase.Ended) {
				OnPointerEnded (pos);
			}

		}
	}

	void OnPointerBegan (Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {

			if (cam.name == "Main Camera") {
				Ray ray = cam.ScreenPointToRay (position);
				// The ray is cast through the 2D physics scene for a distance of 20 along the
				// camera ray, and only the first collider it hits is tested.
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
				if (hit) {
					GameObject hitInfo = hit.transform.gameObject;
					if (hitInfo == btn_loginFacebook) {
						_canPressButton = true;
					}

					if (hitInfo == btn_close) {
						_canPressButton = true;
					}
				} 
			} 
		}
				
	}

	void OnPointerEnded (Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {

			if (cam.name == "Main Camera") {
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
				if (hit && _canPressButton) {
					GameObject hitInfo = hit.transform.gameObject;
					//cerrar inventario					
					if (hitInfo == btn_close) {
						closeInventory();
						
					}
					if (hitInfo == btn_loginFacebook) {
						_game.playClickSound();
						colliderBloquer.SetActive(true);
						// If the player is already logged in, the blocker is hidden again at once
						// and the popup stays open. Otherwise the login callback hides the blocker
						// and closes the popup, whatever the result.
						if(FB.IsLoggedIn)
							colliderBloquer.SetActive(false);
						else
							FacebookManager.instance.Login(delegate(bool result) {
								if(result)	{
									colliderBloquer.SetActive(false);
									closeInventory();
								}else{
									colliderBloquer.SetActive(false);
									closeInventory();
								}
							});
						
					}

				} 
						
			} 
		}
		// Cleared even when the release hit nothing, so the next release needs a new press on a
		// button.
		_canPressButton = false;
	}

	private void closeInventory()
	{
		eScene scene = Configuration.Instance.getScene ( );
		Configuration.Instance.setCanDrag (true);
		// The room is returned to scene mode only when the popup was not opened from a store.
		if(!_generalStore && !_storeClothes) {
			switch (scene) {
			case eScene.kitchen:
				FindObjectOfType<Kitchen> ().setInScene ();
				break;
			case eScene.bathroom:
				FindObjectOfType<Bathroom> ().setInScene ();
				break;
			case eScene.hall:
				FindObjectOfType<Hall> ().setInScene ();
				break;
			case eScene.lab:
				FindObjectOfType<Lab> ().setInScene ();
				break;
			case eScene.playroom:
				FindObjectOfType<Playroom> ().setInScene ();
				break;
			case eScene.bedroom:
				FindObjectOfType<Bedroom> ().setInScene ();
				break;
			}
		}
		if(_storeClothes){
			GetComponentInParent<InventoryClothes>().setActiveOpenPopupLoginFacebook(false);
		}else if(_generalStore) {
			GetComponentInParent<GeneralStore>().setActiveOpenPopupLoginFacebook(false);
		}

		// Destroy takes effect at the end of the frame, and OnDestroy then shows the store camera
		// again.
		Destroy (this.gameObject);
	}

	void OnDestroy ()
	{
			_storeCamera.gameObject.SetActive (true);
	}
}
