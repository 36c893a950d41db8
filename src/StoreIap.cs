/*
 * An in-app purchase store popup. Start turns off dragging, hides the camera named "Store Camera"
 * and puts the current room into store mode. Each Update reads input, then hides the unlock-all
 * and remove-ads buttons once MyStore reports they are owned. A touch that begins on any store
 * button plays a click and sets canTouch. A release over a button, tested with a Main Camera
 * raycast, then closes the store or starts a MyStore purchase, whose success handlers refresh
 * GuiHud. Closing restores the room only while canExit is true.
 */
using UnityEngine;
using BxLib.BxAds;

public class StoreIap : MonoBehaviour
{

	[SerializeField]
	private GameObject btn_close;
	
	[SerializeField]
	private GameObject btn_back;

	[SerializeField]
	private GameObject btn_packOne;

	[SerializeField]
	private GameObject btn_packTwo;

	[SerializeField]
	private GameObject btn_packThree;

	[SerializeField]
	private GameObject btn_packFour;

	[SerializeField]
	private GameObject btn_unlockall;

	[SerializeField]
	private GameObject btn_removeads;

	[SerializeField]
	private GameObject text_removeads;

	private Camera _storeCamera;

	/// <summary>
	/// Set when a touch begins on any store button and cleared after every ended touch, so a
	/// release acts only after such a press, whichever button was pressed.
	/// </summary>
	private bool canTouch;

	private VirtualPetGame _game;

	/// <summary>
	/// With this set to false, closing skips restoring drag and the room, but it still shows the
	/// store camera and destroys the popup.
	/// </summary>
	private bool canExit = true;

    public StoreIap () {}
	private void Start ()
	{
		Configuration.Instance.setCanDrag (false);
		_game = FindObjectOfType<VirtualPetGame> ();

		foreach(Camera cam in Camera.allCameras)
		{	
			if(cam.name == "Store Camera") {
								_storeCamera = cam;
								cam.gameObject.SetActive (false);
						}
				}
		eScene scene = Configuration.Instance.getScene ();
		switch (scene) {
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

	//settear si puede salir
	public void setCanExit(bool pValue) {
		canExit = pValue;
	}

	/// <summary>
	/// Runs every frame and only hides buttons, never shows them again. Owning remove-ads hides
	/// both its button and its label.
	/// </summary>
	private void setVisibleUnloackAll() {
			bool isActiveUnlockAll = MyStore.Instance.getHaveAll ();
				if(isActiveUnlockAll)
				{
						Debug.Log("haveall");
						btn_unlockall.SetActive(false);
				}

				bool isActiveRemoveAd = MyStore.Instance.haveRemoveAds ();
				if(isActiveRemoveAd) {
						btn_removeads.SetActive(false);
						text_removeads.SetActive(false);
                
				}
		}

	private void Update ()
	{
		leerTouch ();
		setVisibleUnloackAll ();
	}



	private void leerTouch ()
	{
		// Escape closes whatever canTouch is, and it still honours canExit.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			closeInventory();
		}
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
			if (tmpTouch.phase == TouchPhase.Moved || tmpTouch.phase == TouchPhase.Stationary) {
				OnPointerMoved (pos);
			}
		}
	}
	
	private void OnPointerBegan (Vector3 position)
	{
		// The click sound plays on the press here, not on the release.
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {
				Ray ray = cam.ScreenPointToRay (position);
									RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
									if (hit) {
										GameObject hitInfo = hit.transform.gameObject;
										if (hitInfo == btn_close) {
											_game.playClickSound();
											canTouch = true;
										}
										if (hitInfo == btn_back) {
											_game.playClickSound();
											
											canTouch = true;
										}
					
										if (hitInfo == btn_unlockall) {
											_game.playClickSound();
											
											canTouch = true;
										}
					
										if (hitInfo == btn_removeads) {
											_game.playClickSound();
					
											canTouch = true;
					
										}

										if (hitInfo == btn_packOne) {
											_game.playClickSound();
											canTouch = true;
										}
										
										if (hitInfo == btn_packTwo) {
											_game.playClickSound();
											
											canTouch = true;
										}
										
										if (hitInfo == btn_packThree) {
											_game.playClickSound();
											
											canTouch = true;
										}
										
										if (hitInfo == btn_packFour) {
											_game.playClickSound();
											
											canTouch = true;
										}
									}
					}
		}
	}
		
		void OnPointerMoved (Vector3 position)
	{
	}

	void OnPointerEnded (Vector3 position) {

		foreach (Camera cam in Camera.allCameras) {	
			if (cam.name == "Store Camera") {
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
				if (hit) { 
					GameObject hitInfo = hit.transform.gameObject;
					if (hitInfo.tag == "CategoryButton") {
					}
				} 
			} 

			// Checked for each camera inside the loop and cleared after the loop, so only a camera
			// named "Main Camera" can trigger an action.
			if (canTouch) {
				if (cam.name == "Main Camera") {
										Ray ray = cam.ScreenPointToRay (position);
										RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
										if (hit) {
												GameObject hitInfo = hit.transform.gameObject;
												if (hitInfo == btn_close) {
														closeInventory ();
						
												}
												if (hitInfo == btn_back) {
														closeInventory ();
												}
					
												if (hitInfo == btn_unlockall) {
														// Each purchase is handed to MyStore with a handler.
														// This component only reacts through the handlers
														// below, and the button is hidden by
														// setVisibleUnloackAll on a later Update.
														MyStore.Instance.buyUnlockAll (new Market.TransactionHandler (buyUnlockAllSuccess));
					                
												}
					
												if (hitInfo == btn_removeads) {
														MyStore.Instance.buyRemoveAds (new Market.TransactionHandler (buyRemoveAdsSuccess));
												}
					                
												if (hitInfo == btn_packOne) {
						
														// Each pack passes its id and coin amount to
														// buyCoins: pack1 gives 2000, pack2 6000, pack3
														// 15000 and pack4 50000.
														buycoins ("pack1", 2000);
						
												}
					
												if (hitInfo == btn_packTwo) {
						
														buycoins ("pack2", 6000);
						
												}
					
												if (hitInfo == btn_packThree) {
						
														buycoins ("pack3", 15000);
						
												}
					
												if (hitInfo == btn_packFour) {
						
														buycoins ("pack4", 50000);
												}
										}
                
								}
						}
						canTouch = false;
				}

		
	}

	/// <summary>
	/// Wraps buyCoinsSuccess as the handler MyStore is given for this purchase.
	/// </summary>
	private void buycoins(string idTicket, int pCant) {
		Debug.Log("buy coins");
		MyStore.Instance.buyCoins (idTicket,pCant, new Market.TransactionHandler (buyCoinsSuccess));
	}

	/// <summary>
	/// The success handlers only refresh GuiHud positions; none of them changes coins or buttons
	/// here.
	/// </summary>
	private void buyCoinsSuccess(Market.ITransaction transaction) {
		Debug.Log("buyCoins success");
		FindObjectOfType<GuiHud> ().refreshPositions ();
	}

	private void buyUnlockAllSuccess(Market.ITransaction transaction) {
		Debug.Log("UnlockAll success");
		FindObjectOfType<GuiHud> ().refreshPositions ();
	}

	private void buyRemoveAdsSuccess(Market.ITransaction transaction) {
		Debug.Log("RemoveAds success");
		FindObjectOfType<GuiHud> ().refreshPositions ();
	}

	/// <summary>
	/// The room switch mirrors the one in Start, and a scene with no case is left unchanged.
	/// </summary>
	private void closeInventory ()
	{
		if (canExit) {
			Configuration.Instance.setCanDrag (true);
			eScene scene = Configuration.Instance.getScene ();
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
		// The camera is shown here and again in OnDestroy, so it comes back even if the popup is
		// destroyed some other way.
		_storeCamera.gameObject.SetActive (true);
		FindObjectOfType<GuiHud> ().refreshPositions();
		Destroy (this.gameObject);
	}

	void OnDestroy ()
	{
		
			_storeCamera.gameObject.SetActive (true);
	
	}
}
