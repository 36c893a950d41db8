/*
 * A popup that offers sharing a picture or closing. On Start it hides the camera named "Store
 * Camera" and puts the current room into store mode. Each frame it reads Escape and touches,
 * raycasting from the "Main Camera" into 2D colliders. Sharing blocks input, makes sure of a login
 * through FacebookManager, then hands off to the HUD's TakePhoto object. closeInventory restores
 * the room unless a store flag was set through setStoreClothes or setSGeneralStore, tells the
 * parent store, and destroys the popup, whose OnDestroy shows the store camera again.
 */
using UnityEngine;

public class PopupSharePhoto : MonoBehaviour 
{
	[SerializeField]
	private GameObject btn_SharePicture;

	[SerializeField]
	private GameObject colliderBloquer;

	[SerializeField]
	private GameObject btn_close;
	
	private VirtualPetGame _game;
	/// <summary>
	/// Set when a touch begins on the share or close button. OnPointerEnded acts only while it is
	/// set and clears it after every release, so a press that starts elsewhere and ends on a button
	/// does nothing.
	/// </summary>
	private bool _canPressButton;
	/// <summary>
	/// _storeClothes and _generalStore mark which store opened the popup. When either is set,
	/// closeInventory leaves the room in store mode and notifies that parent store instead.
	/// </summary>
	private bool _storeClothes;
	private bool _generalStore;

	private Camera _storeCamera;
	
	private void Start()
	{
		_game = FindObjectOfType<VirtualPetGame>();

		eScene scene = Configuration.Instance.getScene();

		// Every camera named "Store Camera" is hidden, and the last one found is kept so that
		// OnDestroy can show it again.
		foreach(Camera cam in Camera.allCameras)
		{
			if(cam.name == "Store Camera")
			{
				_storeCamera = cam;
				cam.gameObject.SetActive(false);
			}
		}

		switch(scene)
		{
		case eScene.kitchen:
			
			FindObjectOfType<Kitchen>().setInStore();
			
			break;
		case eScene.bathroom:
			
			FindObjectOfType<Bathroom>().setInStore();
			
			break;
		case eScene.hall:
			
			FindObjectOfType<Hall>().setInStore();
			
			break;
		case eScene.lab:
			FindObjectOfType<Lab>().setInStore();
			
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom>().setInStore();
			
			break;
		case eScene.bedroom:
			FindObjectOfType<Bedroom>().setInStore();
			
			break;
		default:
			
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
	
	private void Update()
	{
		leerTouch();
	}

	private void leerTouch()
	{
		// Escape is ignored while colliderBloquer is active, which is while a share is waiting on
		// the login.
		if(Input.GetKeyDown(KeyCode.Escape) && !colliderBloquer.activeSelf)
		{
			closeInventory();
		}
		
		foreach(Touch touch in Input.touches)
		{
			Vector3 pos = Vector3.zero;
			pos.x = touch.position.x;
			pos.y = touch.position.y;
			
			if(touch.phase == TouchPhase.Began)
			{
				OnPointerBegan(pos);
			}
			
			if(touch.phase == TouchPhase.Ended)
			{
				OnPointerEnded(pos);
			}
		}
	}
	
	private void OnPointerBegan(Vector3 position)
	{
		foreach(Camera cam in Camera.allCameras)
		{
			if(cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction,20f);
				if (hit2D) 
				{
					GameObject obj = hit2D.transform.gameObject;
					
					if(obj == btn_SharePicture)
					{
						_canPressButton = true;
					}
					
					if(obj == btn_close)
					{
						_canPressButton = true;
					}
				}
			}
		}
	}
	
	private void OnPointerEnded(Vector3 position)
	{
		foreach(Camera cam in Camera.allCameras)
		{
			if(cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction,20f);
				if (hit2D && _canPressButton) 
				{
					GameObject obj = hit2D.transform.gameObject;
					
					if(obj == btn_close)
					{
						closeInventory();
					}
					
					if(obj == btn_SharePicture)
					{
						colliderBloquer.SetActive(true);
						Configuration.Instance.setCanDrag(false);

						// colliderBloquer stays on and dragging stays off until the login
						// finishes. A failed login undoes both, and a successful one lets
						// takePhoto undo them.
						if(FB.IsLoggedIn)
						{
							takePhoto();
						}
						else
						{
							FacebookManager.instance.Login(delegate(bool result)
								{
									if(result)
									{
										takePhoto();
									}
									else
									{
										colliderBloquer.SetActive(false);
										Configuration.Instance.setCanDrag(true);
									}
									
								});
						}
					}
				}
			}	
		}
		
		_canPressButton = false;
	}

	private void takePhoto()
	{
		colliderBloquer.SetActive(false);
		Configuration.Instance.setCanDrag(true);
		
		// Takes the first GuiHud found. The HUD's buttons are swapped for the photo button, whose
		// TakePhoto is reset and told to stop eye movement before this popup is destroyed.
		GuiHud hud =  GameObject.FindObjectsOfType<GuiHud>()[0];
		GameObject buttonHud = hud.getGuiButtons();
		
		GameObject buttonTakePhoto = hud.getGuiTakePhoto();
		
		buttonHud.SetActive(false);
		buttonTakePhoto.SetActive(true);
		buttonTakePhoto.GetComponent<TakePhoto>().startButton();
		buttonTakePhoto.GetComponent<TakePhoto>().setNoMoveEyes();

		closeInventory ();
	}
	
	private void closeInventory()
	{
		eScene actualScene = Configuration.Instance.getScene();
		Configuration.Instance.setCanDrag(true);

		if(!_generalStore && !_storeClothes)
		{
			switch(actualScene)
			{
				case eScene.kitchen:
					FindObjectOfType<Kitchen>().setInScene();

					break;
				case eScene.bathroom:
					FindObjectOfType<Bathroom>().setInScene();

					break;
				case eScene.hall:
					FindObjectOfType<Hall>().setInScene();

					break;
				case eScene.lab:
					FindObjectOfType<Lab>().setInScene();

					break;
				case eScene.playroom:
					FindObjectOfType<Playroom>().setInScene();

					break;
				case eScene.bedroom:
					FindObjectOfType<Bedroom>().setInScene();

					break;
				default:

					break;
			}
		}

		if(_storeClothes)
		{
			GetComponentInParent<InventoryClothes>().setActiveOpenPopupLoginFacebook(false);
		}
		else if(_generalStore)
		{
			GetComponentInParent<GeneralStore>().setActiveOpenPopupLoginFacebook(false);
		}
		
		Destroy(this.gameObject);
	}

	private void OnDestroy()
	{
		_storeCamera.gameObject.SetActive(true);
	}
}
