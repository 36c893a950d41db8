/*
 * Runs a scrollable in-game shop. On Awake it lays out category buttons in a two-column grid
 * inside ProductContainer and switches the current room into store mode. Each frame it reads
 * touches, and a tap counts only if the finger has not dragged and, for categories, lands on the
 * same category it started on. Taps open a product sub-list, or hand off to a separate inventory
 * prefab and close the store. goBuy charges "coin" stock through MyStore for whichever item was
 * last passed to the matching setXType method, and shows an in-app store, rewarded-ad or no-money
 * popup when funds are short. _actualState records which list is on screen, so goBack and goBuy
 * know where to go.
 */
using UnityEngine;
using System;

using Market;

using BxLib.BxAds;

/// <summary>
/// Implements IBXListener so that BxAds can reach the onAd* callbacks at the bottom; registration
/// happens in Start and is undone in OnDestroy.
/// </summary>
public class GeneralStore : MonoBehaviour, IBXListener
{
	/// <summary>
	/// Matched against 2D raycast hits from the camera named "Main Camera". It closes the store
	/// only if canClose is still set when the touch ends.
	/// </summary>
	[SerializeField]
	private GameObject btn_close;

	[SerializeField]
	private GameObject btn_back;

	/// <summary>
	/// Prefabs cloned once per product in the sub-lists. Each needs the matching BuyButton
	/// component, because the list builders fetch it with GetComponent right after Instantiate.
	/// </summary>
	[SerializeField]
	private GameObject BuyButtonsSoap;
	[SerializeField]
	private GameObject BuyButtonsShower;
	[SerializeField]
	private GameObject BuyButtonsLamp;
	[SerializeField]
	private GameObject BuyButtonsBall;
	[SerializeField]
	private GameObject BuyButtonsBackground;
	[SerializeField]
	private GameObject BuyButtonsPlants;

	/// <summary>
	/// Deactivated whenever a popup opens and reactivated when a popup closes or a purchase
	/// succeeds.
	/// </summary>
	[SerializeField]
	private Drag _drag;

	[SerializeField]
	private GameObject _popupShowRewardedAds;
	[SerializeField]
	private GameObject btn_yesRewarded;
	[SerializeField]
	private GameObject btn_noRewarded;

	/// <summary>
	/// Parent of every generated button. Each list rebuild moves it back to the origin and clears
	/// its children; it must carry a Drag component, which every builder fetches to set scroll
	/// bounds.
	/// </summary>
	[SerializeField]
	private Transform ProductContainer;

	/// <summary>
	/// Both title meshes always receive the same localized text; Start decides which one is
	/// visible.
	/// </summary>
	[SerializeField]
	private TextMesh tx_title;
	[SerializeField]
	private TextMesh tx_titleRU;

	private VirtualPetGame _game;

	private PrefabsList _prefabs;

	/// <summary>
	/// Counts completed two-button rows in the last layout. Every builder except
	/// createStoreBackground resets it to zero.
	/// </summary>
	private int _filas;

	/// <summary>
	/// Screen y of the touch that started the current gesture; OnPointerMoved measures drag
	/// distance from it.
	/// </summary>
	private float _posY;

	private float _movY , _maxMovY , _maxMovYNeg;

	/// <summary>
	/// Enables the drag-distance check in OnPointerMoved. Set on touch begin, cleared at touch end
	/// after a Store Camera hit, and forced to the popup state by the openPopup*, openRewordAds and
	/// openNoMoney methods.
	/// </summary>
	private bool _move;

	[SerializeField]
	private GameObject _popupLevelRequest;

	[SerializeField]
	private GameObject _cancelBuyLevelRequest;
	[SerializeField]
	private GameObject _BuyLevelRequest;

	/// <summary>
	/// Price set by openPopupLevelRequest. The buy methods charge it instead of the product's own
	/// price while the level-request popup is active.
	/// </summary>
	private int _priceLevelRequest;

	/// <summary>
	/// Item selected for purchase in each category; goBuy reads only the one matching _actualState.
	/// </summary>
	private eShowers _showerType;
	private eSoaps _soapType;
	private eLamps _lampType;
	private eBalls _ballsType;
	private ePlant _plantType;
	private eBackground _backgroundType;

	[SerializeField]
	private GameObject _popupOpenStore;

	[SerializeField]
	private GameObject btn_yesStore;
	[SerializeField]
	private GameObject btn_noStore;

	[SerializeField]
	private GameObject _popupNoMoney;
	[SerializeField]
	private GameObject btn_AcceptNoMoney;

	/// <summary>
	/// Tap flags. A press on a control arms them in OnPointerBegan, a drag of more than 0.2 scaled
	/// units disarms them, and OnPointerEnded acts on close and category taps only while they are
	/// still set.
	/// </summary>
	private bool canClose;
	private bool canCategory;

	/// <summary>
	/// Category under the finger when the touch began. At touch end it must match the category hit
	/// then, or nothing opens.
	/// </summary>
	private eStoreCategory cat;

	/// <summary>
	/// When true, any Back press ends with closeStore, whatever list is showing.
	/// </summary>
	private bool _openPlant;

	/// <summary>
	/// Set while the Facebook login popup is up; goBack treats it like an open popup.
	/// </summary>
	private bool _openPopupLoginFacebook;

	/// <summary>
	/// Which grid is on screen. goBack uses it to pick the parent list and goBuy uses it to pick
	/// the buy routine.
	/// </summary>
	private StoreState _actualState;

	/// <summary>
	/// Awake runs before Start, so the category grid exists before any touch is read. If no
	/// VirtualPetGame is in the scene, _game is null and the next line throws.
	/// </summary>
	private void Awake()
	{
		_movY = 0;

		_game = GameObject.FindObjectOfType<VirtualPetGame>();

		// _prefabs must be assigned before createStore, which reads the category button prefabs
		// from it.
		_prefabs = _game.getPrefablist();

		eScene scene = Configuration.Instance.getScene();

		createStore();

		// Tells the room for the current scene that the store is open. A scene value outside these
		// six cases leaves every room untouched, and a missing room component makes the call
		// throw.
		switch (scene)
		{
			case eScene.kitchen:
				{
					GameObject.FindObjectOfType<Kitchen>().setInStore();
					break;
				}
			case eScene.bathroom:
				{
					GameObject.FindObjectOfType<Bathroom>().setInStore();
					break;
				}
			case eScene.hall:
				{
					GameObject.FindObjectOfType<Hall>().setInStore();
					break;
				}
			case eScene.lab:
				{
					GameObject.FindObjectOfType<Lab>().setInStore();
					break;
				}
			case eScene.playroom:
				{
					GameObject.FindObjectOfType<Playroom>().setInStore();
					break;
				}
			case eScene.bedroom:
				{
					GameObject.FindObjectOfType<Bedroom>().setInStore();
					break;
				}
				
		}
	}

	/// <summary>
	/// Registers for ad callbacks, then chooses the title mesh from the language code's first two
	/// characters.
	/// </summary>
	private void Start()
	{
		BxAds.GetInstance().AddListener(this);

        String Language = BxAds.GetInstance().GetApplicationLanguage();

        // A code shorter than two characters falls back to "en". For example, "ru-RU" becomes "ru"
        // and shows tx_titleRU, while "e" becomes "en" and shows tx_title.
        if (Language.Length < 2)
        {
            Language = "en";
        }
        else
        {
            Language = Language.Substring(0, 2);
        }

        if (Language != "ru")
        {
            tx_title.gameObject.SetActive(true);
            tx_titleRU.gameObject.SetActive(false);
        }
        else
        {
            tx_title.gameObject.SetActive(false);
            tx_titleRU.gameObject.SetActive(true);
        }

	}

	/// <summary>
	/// Setting this to true makes goBack close the whole store instead of stepping back one level.
	/// </summary>
	public void setOpenPlants(bool pValue)
	{
		_openPlant = pValue;
	}

	/// <summary>
	/// Builds the top-level category grid. Prefabs fill two columns at x = -1.5 and x = 1.5, with
	/// rows 3 units apart starting at y = 4. Four prefabs land at (-1.5,4), (1.5,4), (-1.5,1) and
	/// (1.5,1). The loop stops at the first null entry, so entries after a gap are never shown.
	/// </summary>
	private void createStore()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("GeneralStore");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("GeneralStore");

		// Categorys is the only state in which goBack closes the store.
		_actualState = StoreState.Categorys;


		//inicializamos las variables
		ProductContainer.position = new Vector3(0, 0, 0);

		// Clears the previous grid before laying out the new one. Only the child named
		// "PonterDrag" survives.
		destroyContenedorChilds();

		_posY = 0;
		_movY = 0;

		int subFilas = 0;

		_filas = 0;


		GameObject[] buttonCategoryStore = _prefabs.getButtonsCategoryStore();
		
		Vector3 PositionItem = new Vector3(-1.5f, 4f, -14.1f);
		
		for (int i = 0; i < buttonCategoryStore.Length; i++)
		{
			if (buttonCategoryStore[i] != null)
			{
				GameObject go = (GameObject)Instantiate(buttonCategoryStore[i]);
				go.transform.parent = ProductContainer;
				go.transform.position = PositionItem;
				
				subFilas++;
				// The second button of a row resets x to the left column and drops y by one row.
				// The first button of a row moves x to the right column.
				if (subFilas == 2)
				{
					_filas++;
					subFilas = 0;
					PositionItem.x = -1.5f;
					PositionItem.y -= 3f;
				}
				else
				{
					PositionItem.x = 1.5f;
				}
			}
			else
			{
				break;
			}
			
			
		}

			// Scroll limits for this grid are passed to Drag; the sub-lists pass their own values
			// after each rebuild.
			Drag posob = ProductContainer.GetComponent<Drag>();
			posob.setUpPosition(-0.3f);
			posob.setDownPosition(1.5f);
	}
	
	/// <summary>
	/// Pins the store's x to 0 every frame before input is processed.
	/// </summary>
	private void Update()
	{	
		transform.position = new Vector3(0, transform.position.y, transform.position.z);
		leerTouch();
	}

	/// <summary>
	/// Escape, which is the Android back key, goes through the same path as the on-screen back
	/// button.
	/// </summary>
	private void leerTouch()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			goBack();
		}

		// Each active touch is dispatched by phase. Stationary is treated like Moved, so a still
		// finger still runs the drag-distance check.
		foreach (Touch touch in Input.touches)
		{
			// Only the screen x and y are used; z stays 0 for ScreenPointToRay.
			Vector3 position = Vector3.zero;
			position.x = touch.position.x;
			position.y = touch.position.y;
			if (touch.phase == TouchPhase.Began)
				OnPointerBegan(position);
			
			if (touch.phase == TouchPhase.Ended)
				OnPointerEnded(position);	
			
			
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				OnPointerMoved(position);
		}
	}

	/// <summary>
	/// Arms taps on touch start. Every camera is visited. "Main Camera" handles the close and back
	/// buttons, and any other camera starts a drag. "Store Camera" also arms category and popup
	/// buttons. Hits use a 2D raycast limited to 20 units from the camera's screen ray.
	/// </summary>
	void OnPointerBegan(Vector3 position)
	{
		foreach (var cam in Camera.allCameras)
		{
			if (cam.name == "Main Camera")
			{	
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit;
				
				hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
				
				if (hit)
				{
					GameObject selectGo = hit.transform.gameObject;


					if (selectGo == btn_close)
					{	
						_game.playClickSound();
						canClose = true;

					}

					if (selectGo == btn_back)
					{	
						_game.playClickSound();
						canClose = true;
						
					}


					// For the main camera a drag starts only when something is hit, unlike the
					// branch below, which starts one unconditionally.
					_move = true;
					
					_posY = position.y;
					

				}
			}
			else
			{
					_move = true;
					
					_posY = position.y;

				if (cam.name == "Store Camera")
				{
					Ray ray = cam.ScreenPointToRay(position);
					RaycastHit2D hit;
					
					hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
					
					if (hit)
					{
						GameObject selectGo = hit.transform.gameObject;

						if (selectGo.gameObject.tag == "CategoryButton")
						{
							_game.playClickSound();
							
							canCategory = true;
							// Records the category under the finger so OnPointerEnded can require
							// the same category at release.
							cat = selectGo.gameObject.GetComponent<BtnGeneralStore>().getCategory();
						}

						if (selectGo == btn_noRewarded)
						{	
							_game.playClickSound();
							canClose = true;
							
						}
						
						if (selectGo == btn_yesRewarded)
						{	
							_game.playClickSound();
							
							canClose = true;
						}

						if (selectGo == btn_AcceptNoMoney)
						{	
							_game.playClickSound();
							
							canClose = true;
						}
					}
				}
			}
		}
		// Turns off the global drag flag for the whole touch; closeStore turns it back on.
		Configuration.Instance.setCanDrag(false);
		
	}
	
	/// <summary>
	/// Disarms taps once the finger travels far enough. Screen pixels are scaled by 0.011, so the
	/// 0.2 limit is about 18 pixels. A touch starting at y = 500 and moving to 520 gives 0.22 and
	/// cancels the tap, while moving to 515 gives 0.165 and keeps it armed.
	/// </summary>
	void OnPointerMoved(Vector3 position)
	{
		if (_move)
		{
			float y1 = (position.y - _posY) * 0.011f;
			if (y1 > 0.2f || y1 < -0.2f)
			{
				canClose = false;
				canCategory = false;
			}
		}
	}
	
	/// <summary>
	/// Acts on release. It repeats the raycasts from OnPointerBegan and triggers the button under
	/// the finger. Close and category taps also need their armed flags; the other buttons act on
	/// any hit.
	/// </summary>
	void OnPointerEnded(Vector3 position)
	{
		
		foreach (var cam in Camera.allCameras)
		{
			if (cam.name == "Main Camera")
			{	
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit;
				
				hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
				
				if (hit)
				{
					GameObject selectGo = hit.transform.gameObject;
					
					// Close needs canClose still set, so a drag that ends on the close button does
					// nothing.
					if (selectGo == btn_close && canClose)
					{	
						closeStore();
					}

					// Back does not check canClose; goBack does its own popup checks.
					if (selectGo == btn_back)
					{	
						goBack();
						
					}
				}
				
			}
			else if (cam.name == "Store Camera")
			{
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit;
				
				hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
				
				if (hit)

				{
					GameObject selectGo = hit.transform.gameObject;

					// Both the flag and the category match are needed, so sliding from one
					// category button onto another opens neither.
					if (selectGo.gameObject.tag == "CategoryButton" && canCategory)
					{
						eStoreCategory _class = selectGo.gameObject.GetComponent<BtnGeneralStore>().getCategory();
						
						if (_class == cat)
						{
							createStoreWhithClass(_class);
						}
					}

					if (selectGo == _BuyLevelRequest)
					{
						// goBuy must run before the popup is hidden, because each buy routine
						// checks _popupLevelRequest.activeSelf to decide whether to charge the
						// level-request price.
						goBuy();
						_popupLevelRequest.SetActive(false);
					}
				
					if (selectGo == _cancelBuyLevelRequest)
					{
						_popupLevelRequest.SetActive(false);
						_drag.gameObject.SetActive(true);
					}

					if (selectGo == btn_noStore)
					{
						openPopupStore(false);						
					}
					
					// Closes the prompt and spawns the in-app store as a child of this object at z
					// = -30. setCanExit(false) is passed to that store.
					if (selectGo == btn_yesStore)
					{	
						openPopupStore(false);
						
						GameObject ipa = (GameObject)GameObject.Instantiate(_game.getPrefablist().getInventoryStoreIAp(), new Vector3(0f, 0.4f, -30), Quaternion.identity);
						
						ipa.transform.parent = transform;
						ipa.GetComponent<StoreIap>().setCanExit(false);

					}

					if (selectGo == btn_noRewarded)
					{	
						openRewordAds(false);						
					}
					if (selectGo == btn_yesRewarded)
					{	
						// Only sets the reward amount and starts the ad. Coins are added later in
						// RewardedAd, when BxAds reports that the rewarded ad closed.
						BxAds.GetInstance().SetAdReward(Common.CoinsRewarded); //show rewarded por 500 de la moneda 0
						BxAds.GetInstance().ShowRewardedAd();	
					}
					if (selectGo == btn_AcceptNoMoney)
					{	
						openNoMoney(false);						
					}
					
					// Drag mode ends only when the release ray hits something.
					_move = false;
				}

				// Tap flags are cleared after every Store Camera release, hit or not, so each tap
				// must be armed again.
				canClose = false;
				canCategory = false;
			}
		}
	}
	
	/// <summary>
	/// Steps back one level when no popup is open. Categorys closes the store. Store, Lamps, Balls,
	/// Plants and Backgrounds return to the category grid, and Shower and Soaps return to the
	/// bathroom grid.
	/// </summary>
	void goBack()
	{
		if (!_popupLevelRequest.activeSelf &&
			! _popupOpenStore.activeSelf &&
			!_popupShowRewardedAds.activeSelf &&
			!_openPopupLoginFacebook &&
			!_popupNoMoney.activeSelf)
		{
			switch (_actualState)
			{
				case StoreState.Categorys:
				{
					closeStore();
					break;
				}
				case StoreState.Store:
				{
					createStore();
					break;
				}
				case StoreState.Lamps:
				{
					createStore();
					break;
				}
				case StoreState.Bathroom:
				{
					createStoreBathroom();
					break;
				}
				case StoreState.Shower:
				{
					createStoreBathroom();
					break;
				}
				case StoreState.Soaps:
				{
					createStoreBathroom();
					break;
				}
				case StoreState.Balls:
				{
					createStore();
					break;
				}
				case StoreState.Plants:
				{
					createStore();
					break;
				}
				case StoreState.Backgrounds:
				{
					createStore();
					break;
				}
			}
		}
		else
		{
			// With a popup open, Back only hides the open-store and level-request popups and
			// re-enables Drag. The rewarded-ad and no-money popups stay visible.
			openPopupStore(false);
		}

		// Runs after the navigation above, so with _openPlant set every Back press ends the store.
		if (_openPlant)
		{
			closeStore();
		}
	}
	
	/// <summary>
	/// Switches the current room back to scene mode and restores global dragging, then destroys
	/// this object with its buttons and any children spawned under it. Unity applies Destroy at the
	/// end of the frame.
	/// </summary>
	private void closeStore()
	{
		eScene scene = Configuration.Instance.getScene();

		switch (scene)
		{
		case eScene.kitchen:
		{
			GameObject.FindObjectOfType<Kitchen>().setInScene();
			break;
		}
		case eScene.bathroom:
		{
			GameObject.FindObjectOfType<Bathroom>().setInScene();
			break;
		}
		case eScene.hall:
		{
			GameObject.FindObjectOfType<Hall>().setInScene();
			break;
		}
		case eScene.lab:
		{
			GameObject.FindObjectOfType<Lab>().setInScene();
			break;
		}
		case eScene.playroom:
		{
			GameObject.FindObjectOfType<Playroom>().setInScene();
			break;
		}
		case eScene.bedroom:
		{
			GameObject.FindObjectOfType<Bedroom>().setInScene();
			break;
		}
		}
		Configuration.Instance.setCanDrag(true);
		Destroy(this.gameObject);

	}

	/// <summary>
	/// Maps a category to its builder. Clothes, Food and Pots open separate inventory prefabs and
	/// close the store; the rest rebuild the list in place.
	/// </summary>
	private void createStoreWhithClass(eStoreCategory pClass)
	{
		switch (pClass)
		{
			case eStoreCategory.Soaps: { createStoreSoaps(); break; }
			case eStoreCategory.Shower: { createStoreShower(); break; }
			case eStoreCategory.Lamps: { createStoreLamps(); break; }
			case eStoreCategory.Clothes: { createStoreClothes(); break; }
			case eStoreCategory.Food: { createStoreFood(); break; }
			case eStoreCategory.Pots: { createStorePots(); break; }
			case eStoreCategory.Bathroom: { createStoreBathroom(); break; }
			case eStoreCategory.Ball: { createStoreBall(); break; }
			case eStoreCategory.Plants: { createStorePlant(); break; }
			case eStoreCategory.Backgrounds: { createStoreBackground(); break; }
		}
	}

	/// <summary>
	/// Builds the bathroom sub-grid with the same two-column, 3-unit layout as createStore. State
	/// becomes Store, so Back from here returns to the top-level categories.
	/// </summary>
	private void createStoreBathroom()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Bathroom");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Bathroom");

		_actualState = StoreState.Store;

		ProductContainer.position = new Vector3(0, 0, 0);

		destroyContenedorChilds();

		_posY = 0;
		_movY = 0;

		int subFilas = 0;
		
		_filas = 0;
		
		GameObject[] buttonCategoryStore = _prefabs.getBtnsBathroomCategorys();
		
		Vector3 PositionItem = new Vector3(-1.5f, 4f, -14.1f);
		
		for (int i = 0; i < buttonCategoryStore.Length; i++)
		{
			if (buttonCategoryStore[i] != null)
			{
				GameObject go = (GameObject)Instantiate(buttonCategoryStore[i]);
				go.transform.parent = ProductContainer;
				go.transform.position = PositionItem;
				
				subFilas++;
				if (subFilas == 2)
				{
					_filas++;
					subFilas = 0;
					PositionItem.x = -1.5f;
					PositionItem.y -= 3f;
				}
				else
				{
					PositionItem.x = 1.5f;
				}
			}
			else
			{
				break;
			}
		}

		// Equal up and down bounds give Drag a single position for this grid.
		Drag posob = ProductContainer.GetComponent<Drag>();
		posob.setUpPosition(-0.2f);
		posob.setDownPosition(-0.2f);
	}
	
	/// <summary>
	/// Spawns the clothes inventory at (0, 0.4, -14) under this store's parent, so it is not a
	/// child of the store that closeStore then destroys.
	/// </summary>
	private void createStoreClothes()
	{
		GameObject go = (GameObject)GameObject.Instantiate(_game.getPrefablist().getInventoryClothes(), new Vector3(0f, 0.4f, -14f), Quaternion.identity);
		
		go.GetComponent<InventoryClothes>().isGeneralStore(true);
		
		go.transform.parent = transform.parent;

		closeStore();
	}
	
	private void createStoreFood()
	{
		// Closes first and spawns second. This still works because Destroy is deferred, so
		// transform.parent is valid on the next line.
		closeStore();
		
		GameObject go = (GameObject)GameObject.Instantiate(_game.getPrefablist().getInventoryFood(), new Vector3(0f, 0.4f, -14f), Quaternion.identity);
		go.GetComponent<InventoryFood>().isGeneralStore(true);
		go.transform.parent = transform.parent;
	}
	
	private void createStorePots()
	{
		GameObject go = (GameObject)GameObject.Instantiate(_game.getPrefablist().getInventoryPots(), new Vector3(0f, 0.4f, -14f), Quaternion.identity);

		go.GetComponent<InventoryPots>().isGeneralStore(true);

		go.transform.parent = transform.parent;

		closeStore();
	}
	
	/// <summary>
	/// Lists every soap from MyStore, two per row with rows 5 units apart starting at y = 3. Five
	/// soaps fill (-1.5,3), (1.5,3), (-1.5,-2), (1.5,-2) and (-1.5,-7). Each button gets the item
	/// prefab for its soap type and the price cast to int. The loop stops at the first null entry.
	/// </summary>
	public void createStoreSoaps()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Sponge");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Sponge");

		_actualState = StoreState.Soaps;

		//inicializamos las variables
		ProductContainer.position = new Vector3(0, 0, 0);
		
		
		destroyContenedorChilds();
		
		_posY = 0;
		_movY = 0;
		
		_filas = 0;
		
		
		Vector3 PositionItem = new Vector3(-1.5f, 3f, -14.1f);
		
		MyStore.ProductSoaps[] soap = MyStore.Instance.getSoaps();
		
		int subFilas = 0;
		
		for (int i = 0; i < soap.Length; i++)
		{
			if (soap[i] != null)
			{
				GameObject go = (GameObject)Instantiate(BuyButtonsSoap);
				go.transform.parent = ProductContainer;
				go.transform.position = PositionItem;

				GameObject soapprefab = _game.getPrefablist().getSoaps(soap[i]._soapType);

				go.GetComponent<BuyButtonSoaps>().setObject(soapprefab);


				// The cast drops any fraction: a Price of 99.9 is shown as 99.
				go.GetComponent<BuyButtonSoaps>().setPrice((int)soap[i].Price);
				
				subFilas++;
				
				if (subFilas == 2)
				{
					_filas++;
					subFilas = 0;
					PositionItem.x = -1.5f;
					PositionItem.y -= 5f;
				}
				else
				{
					PositionItem.x = 1.5f;
				}
			}
			else
			{
				break;
			}
			
			
		}

		Drag posob = ProductContainer.GetComponent<Drag>();
		posob.setUpPosition(-0.2f);
		posob.setDownPosition(4f);
	}
	
	/// <summary>
	/// Same layout and stop rule as createStoreSoaps, using shower products and the BuyButtonShower
	/// component.
	/// </summary>
	public void createStoreShower()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Shower");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Shower");

		_actualState = StoreState.Shower;


		//inicializamos las variables
		ProductContainer.position = new Vector3(0, 0, 0);
		
		
		destroyContenedorChilds();
		
		_posY = 0;
		_movY = 0;
		
		_filas = 0;
		
		
		Vector3 PositionItem = new Vector3(-1.5f, 3f, -14.1f);
		
		MyStore.ProductShowers[] soap = MyStore.Instance.getShowers();
		
		int subFilas = 0;
		
		for (int i = 0; i < soap.Length; i++)
		{
			if (soap[i] != null)
			{
				GameObject go = (GameObject)Instantiate(BuyButtonsShower);
				go.transform.parent = ProductContainer;
				go.transform.position = PositionItem;
				
				GameObject soapprefab = _game.getPrefablist().getShowers(soap[i]._showerType);
				
				go.GetComponent<BuyButtonShower>().setObject(soapprefab);
				
				
				go.GetComponent<BuyButtonShower>().setPrice((int)soap[i].Price);
				
				subFilas++;
				
				if (subFilas == 2)
				{
					_filas++;
					subFilas = 0;
					PositionItem.x = -1.5f;
					PositionItem.y -= 5f;
				}
				else
				{
					PositionItem.x = 1.5f;
				}
			}
			else
			{
				break;
			}
			
			
		}

		Drag posob = ProductContainer.GetComponent<Drag>();
		posob.setUpPosition(-0.2f);
		posob.setDownPosition(4f);
	}
	
	/// <summary>
	/// Same layout and stop rule as createStoreSoaps, using lamp products; state Lamps makes Back
	/// return to the category grid.
	/// </summary>
	public void createStoreLamps()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Lamps");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Lamps");
	
		_actualState = StoreState.Lamps;

		//inicializamos las variables
		ProductContainer.position = new Vector3(0, 0, 0);
		
		
		destroyContenedorChilds();
		
		_posY = 0;
		_movY = 0;
		
		_filas = 0;
		
		
		Vector3 PositionItem = new Vector3(-1.5f, 3f, -14.1f);
		
		MyStore.ProductLamps[] soap = MyStore.Instance.getLamps();
		
		int subFilas = 0;
		
		for (int i = 0; i < soap.Length; i++)
		{
			if (soap[i] != null)
			{
				GameObject go = (GameObject)Instantiate(BuyButtonsLamp);
				go.transform.parent = ProductContainer;
				go.transform.position = PositionItem;
				
				GameObject soapprefab = _game.getPrefablist().getLamp(soap[i]._lampType);
				
				go.GetComponent<BuyButtonLamps>().setObject(soapprefab);
				
				
				go.GetComponent<BuyButtonLamps>().setPrice((int)soap[i].Price);
				
				subFilas++;
				
				if (subFilas == 2)
				{
					_filas++;
					subFilas = 0;
					PositionItem.x = -1.5f;
					PositionItem.y -= 5f;
				}
				else
				{
					PositionItem.x = 1.5f;
				}
			}
			else
			{
				break;
			}
		}

		Drag posob = ProductContainer.GetComponent<Drag>();
		posob.setUpPosition(-0.2f);
		posob.setDownPosition(4f);
	}
	
	/// <summary>
	/// Same layout as createStoreSoaps, with rows 5 units apart starting at y = 3. The down bound
	/// of 9 allows a longer scroll than the soap list.
	/// </summary>
	public void createStoreBall()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Ball");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Ball");
		
		_actualState = StoreState.Balls;

		//inicializamos las variables
		ProductContainer.position = new Vector3(0, 0, 0);
		
		
		destroyContenedorChilds();
		
		_posY = 0;
		_movY = 0;
		
		_filas = 0;
		
		
		Vector3 PositionItem = new Vector3(-1.5f, 3f, -14.1f);
		
		MyStore.ProductBalls[] soap = MyStore.Instance.getBalls();
		
		int subFilas = 0;
		
		for (int i = 0; i < soap.Length; i++)
		{
			// The loop breaks at the first null or Facebook-flagged ball, so no entry after it is
			// listed.
			if (soap[i] != null && !soap[i].IsFacebookProduct)
			{
				GameObject go = (GameObject)Instantiate(BuyButtonsBall);
				go.transform.parent = ProductContainer;
				go.transform.position = PositionItem;
				
				GameObject soapprefab = _game.getPrefablist().getBall(soap[i]._ballsType);
				
				go.GetComponent<BuyButtonBalls>().setObject(soapprefab);
				
				
				go.GetComponent<BuyButtonBalls>().setPrice((int)soap[i].Price);
				
				subFilas++;
				
				if (subFilas == 2)
				{
					_filas++;
					subFilas = 0;
					PositionItem.x = -1.5f;
					PositionItem.y -= 5f;
				}
				else
				{
					PositionItem.x = 1.5f;
				}
			}
			else
			{
				break;
			}
		}

		Drag posob = ProductContainer.GetComponent<Drag>();
		posob.setUpPosition(-0.2f);
		posob.setDownPosition(9f);
	}
	
	/// <summary>
	/// Same layout as the ball list, with the same stop at the first null or Facebook-flagged
	/// plant.
	/// </summary>
	public void createStorePlant()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Plants");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Plants");

		_actualState = StoreState.Plants;


		//inicializamos las variables
		ProductContainer.position = new Vector3(0, 0, 0);

		destroyContenedorChilds();
		
		_posY = 0;
		_movY = 0;
		
		_filas = 0;
		
		
		Vector3 PositionItem = new Vector3(-1.5f, 3f, -14.1f);
		
		MyStore.ProductPlant[] soap = MyStore.Instance.getPlants();
		
		int subFilas = 0;
		
		for (int i = 0; i < soap.Length; i++)
		{
			if (soap[i] != null && !soap[i].IsFacebookProduct)
			{
				GameObject go = (GameObject)Instantiate(BuyButtonsPlants);
				go.transform.parent = ProductContainer;
				go.transform.position = PositionItem;
				
				GameObject soapprefab = _game.getPrefablist().getPlant(soap[i]._plantType);
				
				go.GetComponent<BuyButtonPlants>().setObject(soapprefab);
				
				
				go.GetComponent<BuyButtonPlants>().setPrice((int)soap[i].Price);
				
				subFilas++;
				
				if (subFilas == 2)
				{
					_filas++;
					subFilas = 0;
					PositionItem.x = -1.5f;
					PositionItem.y -= 5f;
				}
				else
				{
					PositionItem.x = 1.5f;
				}
			}
			else
			{
				break;
			}
			
			
		}

		Drag posob = ProductContainer.GetComponent<Drag>();
		posob.setUpPosition(-0.2f);
		posob.setDownPosition(4.08f);
	}
	
	/// <summary>
	/// Same layout as the other product lists with a 24-unit down bound. It does not reset _posY,
	/// _movY or _filas, and it sets _actualState only after the buttons are placed.
	/// </summary>
	public void createStoreBackground()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Backgrounds");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Backgrounds");
	
		//inicializamos las variables
		ProductContainer.position = new Vector3(0, 0, 0);
		
		
		destroyContenedorChilds();
		
		Vector3 PositionItem = new Vector3(-1.5f, 3f, -14.1f);
		
		MyStore.ProductBackground[] soap = MyStore.Instance.getBackground();
		
		int subFilas = 0;
		
		for (int i = 0; i < soap.Length; i++)
		{
			if (soap[i] != null)
			{
				GameObject go = (GameObject)Instantiate(BuyButtonsBackground);
				go.transform.parent = ProductContainer;
				go.transform.position = PositionItem;
				
				GameObject soapprefab = _game.getPrefablist().getBackground(soap[i]._BackgroundType);
				
				go.GetComponent<BuyButtonBackground>().setObject(soapprefab);


				go.GetComponent<BuyButtonBackground>().setPrice((int)soap[i].Price);
				
				subFilas++;
				
				if (subFilas == 2)
				{
					_filas++;
					subFilas = 0;
					PositionItem.x = -1.5f;
					PositionItem.y -= 5f;
				}
				else
				{
					PositionItem.x = 1.5f;
				}
			}
			else
			{
				break;
			}
		}
		_actualState = StoreState.Backgrounds;
		
		Drag posob = ProductContainer.GetComponent<Drag>();
		posob.setUpPosition(-0.2f);
		posob.setDownPosition(24f);
	}
	
	/// <summary>
	/// Destroys every child except the one named "PonterDrag". The child count is read once, and
	/// because Destroy is deferred, GetChild(i) stays valid for the whole loop.
	/// </summary>
	private void destroyContenedorChilds()
	{
		int childs = ProductContainer.childCount;
		
		for (int i = 0; i < childs; i++)
		{
			GameObject go = ProductContainer.GetChild(i).gameObject;
			if (go.name != "PonterDrag")
			{
				Destroy(go);
			}
		}
	}
	
	/// <summary>
	/// Buys the selected item of the list on screen. In the Categorys, Store and Bathroom states it
	/// does nothing.
	/// </summary>
	public void goBuy() {
		switch (_actualState) {
		case StoreState.Shower: {
			buyShower ();
			break;
		}
		case StoreState.Soaps: {
			buySoaps();
			break;
		}
		case StoreState.Lamps: {
			buyLamp();
			break;
		}
		case StoreState.Balls: {
			buyBall();
			break;
		}
		case StoreState.Plants: {
			buyPlant();
			break;
		}
		case StoreState.Backgrounds: {
			buyBackground();
			break;
		}
		}
	}

	/// <summary>
	/// Records the item goBuy will purchase; it must be called before goBuy for the list on screen.
	/// </summary>
	public void setShowerType(eShowers pValue)
	{
		_showerType = pValue;
	}
	public void setSoapType(eSoaps pValue)
	{
		_soapType = pValue;
	}
	public void setLampType(eLamps pValue)
	{
		_lampType = pValue;
	}
	public void setBallType(eBalls pValue)
	{
		_ballsType = pValue;
	}
	public void setPlantType(ePlant pValue)
	{
		_plantType = pValue;
	}
	public void setBackgroundType(eBackground pValue)
	{
		_backgroundType = pValue;
	}
	
	/// <summary>
	/// Affordability is Price &lt;= coin Stock. With enough coins it buys one unit, then equips the
	/// soap and refreshes the soap buttons if Quantity is positive. Otherwise it tries, in order,
	/// the in-app store popup, the rewarded-ad popup when ads are enabled and one is ready, and the
	/// no-money popup. For example, a price of 300 with 250 coins goes to the fallbacks.
	/// </summary>
	private void buySoaps()
	{
		if (!_popupLevelRequest.activeSelf)
		{
			MyStore.ProductSoaps sop = MyStore.Instance.getSoap(_soapType);
			
			if (sop.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(sop.Price, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				// Positive Quantity after Buy is what marks success. If it stays at zero, nothing
				// is equipped and Drag stays in its current state.
				if (sop.Quantity > 0)
				{			
					MyStore.Instance.equipSoap(_soapType);
					
					RefreshButtonsSoaps();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);

					// Rebuilds the bathroom inventory only when the bathroom is the active scene,
					// so the new soap shows at once.
					if (Configuration.Instance.getScene() == eScene.bathroom)
					{
						GameObject.FindObjectOfType<Bathroom>().resetInventory();
					}
				}
			}
			else if (Configuration.Instance.getStoreInap())
			{ 
				openPopupStore(true); 
				_drag.gameObject.SetActive(false);
				
			}
			else if (Configuration.Instance.getShowRewardedAds())
			{ 
				if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
				{
					openRewordAds(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					openNoMoney(true);
					_drag.gameObject.SetActive(false);
				}
				
			} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
			else
			{
				_drag.gameObject.SetActive(true);
			}
		}
		else
		{
			// The level-request path charges _priceLevelRequest instead of the product price.
			// Opening the popup for a price of 500 charges 2499 here.
			MyStore.ProductSoaps sop = MyStore.Instance.getSoap(_soapType);
			
			if (_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(_priceLevelRequest, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{			
					MyStore.Instance.equipSoap(_soapType);
					
					RefreshButtonsSoaps();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
					
					if (Configuration.Instance.getScene() == eScene.bathroom)
					{
						GameObject.FindObjectOfType<Bathroom>().resetInventory();
					}
				}
			}
			else
			{
				// Hides the level-request popup before the fallback popup opens, so only one
				// prompt is visible.
				_popupLevelRequest.SetActive(false);
				
				if (Configuration.Instance.getStoreInap())
				{ 
					openPopupStore(true); 
					_drag.gameObject.SetActive(false);
					
				}
				else if (Configuration.Instance.getShowRewardedAds())
				{ 
					if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
					{
						openRewordAds(true);
						_drag.gameObject.SetActive(false);
					}
					else
					{
						openNoMoney(true);
						_drag.gameObject.SetActive(false);
					}
					
				} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
				else
				{
					_drag.gameObject.SetActive(true);
				} 
			}
		}
	}
	
	/// <summary>
	/// Asks every soap button in the container to rebuild itself after a purchase; non-soap
	/// children are skipped.
	/// </summary>
	public void RefreshButtonsSoaps()
	{
		int childs = ProductContainer.childCount;
		
		for (int i = 0; i < childs; i++)
		{
			GameObject go = ProductContainer.GetChild(i).gameObject;
			
			if (go.GetComponent<BuyButtonSoaps>())
			{
				go.GetComponent<BuyButtonSoaps>().createButton();
			}
		}
	}
	
	/// <summary>
	/// Same two-price flow as buySoaps for showers, refreshing the bathroom inventory when the
	/// bathroom is the active scene.
	/// </summary>
	private void buyShower()
	{
		if (!_popupLevelRequest.activeSelf)
		{
			MyStore.ProductShowers sop = MyStore.Instance.getShower(_showerType);
			
			if (sop.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(sop.Price, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{			
					MyStore.Instance.equipShower(_showerType);
					
					RefreshButtonShower();
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
					
					if (Configuration.Instance.getScene() == eScene.bathroom)
					{
						GameObject.FindObjectOfType<Bathroom>().resetInventory();
					}
				}
			}
			else if (Configuration.Instance.getStoreInap())
			{ 
				openPopupStore(true); 
				_drag.gameObject.SetActive(false);
				
			}
			else if (Configuration.Instance.getShowRewardedAds())
			{ 
				if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
				{
					openRewordAds(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					openNoMoney(true);
					_drag.gameObject.SetActive(false);
				}
				
			} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
			else
			{
				_drag.gameObject.SetActive(true);
			}
		}
		else
		{
			MyStore.ProductShowers sop = MyStore.Instance.getShower(_showerType);
			
			if (_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(_priceLevelRequest, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{			
					MyStore.Instance.equipShower(_showerType);
					
					RefreshButtonShower();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
					
					if (Configuration.Instance.getScene() == eScene.bathroom)
					{
						GameObject.FindObjectOfType<Bathroom>().resetInventory();
					}
				}
			}
			else
			{
				_popupLevelRequest.SetActive(false);
				
				if (Configuration.Instance.getStoreInap())
				{ 
					openPopupStore(true); 
					_drag.gameObject.SetActive(false);
					
				}
				else if (Configuration.Instance.getShowRewardedAds())
				{ 
					if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
					{
						openRewordAds(true);
						_drag.gameObject.SetActive(false);
					}
					else
					{
						openNoMoney(true);
						_drag.gameObject.SetActive(false);
					}
					
				} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
				else
				{
					_drag.gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void RefreshButtonShower()
	{
		int childs = ProductContainer.childCount;
		
		for (int i = 0; i < childs; i++)
		{
			GameObject go = ProductContainer.GetChild(i).gameObject;
			
			if (go.GetComponent<BuyButtonShower>())
			{
				go.GetComponent<BuyButtonShower>().createButton();
			}
		}
	}
	
	/// <summary>
	/// Same two-price flow as buySoaps for lamps. The bedroom lamp is reset when the bedroom is the
	/// active scene.
	/// </summary>
	private void buyLamp()
	{
		if (!_popupLevelRequest.activeSelf)
		{
			MyStore.ProductLamps sop = MyStore.Instance.getLamp(_lampType);
			
			if (sop.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(sop.Price, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{			
					MyStore.Instance.equipLamp(_lampType);
					
					RefreshButtonsLamp();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);

					// This achievement call is made only in the normal-price branch, not after a
					// level-request purchase.
					BxAds.GetInstance().GPUnlockAchievement("");
					if (Configuration.Instance.getScene() == eScene.bedroom)
					{
						GameObject.FindObjectOfType<Bedroom>().resetLamp();
					}
				}
			}
			else if (Configuration.Instance.getStoreInap())
			{ 
				openPopupStore(true); 
				_drag.gameObject.SetActive(false);
				
			}
			else if (Configuration.Instance.getShowRewardedAds())
			{ 
				if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
				{
					openRewordAds(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					openNoMoney(true);
					_drag.gameObject.SetActive(false);
				}
				
			} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
			else
			{
				_drag.gameObject.SetActive(true);
			}
		}
		else
		{
			MyStore.ProductLamps sop = MyStore.Instance.getLamp(_lampType);
			
			if (_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(_priceLevelRequest, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{			
					MyStore.Instance.equipLamp(_lampType);
					
					RefreshButtonsLamp();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
					
					if (Configuration.Instance.getScene() == eScene.bedroom)
					{
						GameObject.FindObjectOfType<Bedroom>().resetLamp();
					}
				}
			}
			else
			{
				_popupLevelRequest.SetActive(false);
				
				if (Configuration.Instance.getStoreInap())
				{ 
					openPopupStore(true); 
					_drag.gameObject.SetActive(false);
					
				}
				else if (Configuration.Instance.getShowRewardedAds())
				{ 
					if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
					{
						openRewordAds(true);
						_drag.gameObject.SetActive(false);
					}
					else
					{
						openNoMoney(true);
						_drag.gameObject.SetActive(false);
					}
					
				} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
				else
				{
					_drag.gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void RefreshButtonsLamp()
	{
		int childs = ProductContainer.childCount;
		
		for (int i = 0; i < childs; i++)
		{
			GameObject go = ProductContainer.GetChild(i).gameObject;
			
			if (go.GetComponent<BuyButtonLamps>())
			{
				go.GetComponent<BuyButtonLamps>().createButton();
			}
		}
	}
	
	/// <summary>
	/// Same two-price flow as buySoaps for balls, resetting the playroom ball when the playroom is
	/// the active scene.
	/// </summary>
	private void buyBall()
	{
		if (!_popupLevelRequest.activeSelf) {
			MyStore.ProductBalls sop = MyStore.Instance.getBalls (_ballsType);
			
			if (sop.Price <= MyStore.Instance.FindCurrency ("coin").Stock) {
				TransactionVirtual trans = new TransactionVirtual (sop.Price, 1, sop, MyStore.Instance.FindCurrency ("coin"), true);
				MyStore.Instance.Buy (trans);
				
				if (sop.Quantity > 0) {			
					MyStore.Instance.equipBall (_ballsType);
					
					RefreshButtonsBalls ();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
					
					if (Configuration.Instance.getScene () == eScene.playroom) {
						GameObject.FindObjectOfType<Playroom> ().resetBall ();
					}
				}
			} else if (Configuration.Instance.getStoreInap ()) { 
				openPopupStore (true); 
				_drag.gameObject.SetActive(false);
				
			}
			else if (Configuration.Instance.getShowRewardedAds())
			{ 
				if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
				{
					openRewordAds(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					openNoMoney(true);
					_drag.gameObject.SetActive(false);
				}
				
			} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
			else
			{
				_drag.gameObject.SetActive(true);
			}
		}
		else
		{
			MyStore.ProductBalls sop = MyStore.Instance.getBalls (_ballsType);
			
			if (_priceLevelRequest <= MyStore.Instance.FindCurrency ("coin").Stock) {
				TransactionVirtual trans = new TransactionVirtual (_priceLevelRequest, 1, sop, MyStore.Instance.FindCurrency ("coin"), true);
				MyStore.Instance.Buy (trans);
				
				if (sop.Quantity > 0) {			
					MyStore.Instance.equipBall (_ballsType);
					
					RefreshButtonsBalls ();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
					
					if (Configuration.Instance.getScene () == eScene.playroom) {
						GameObject.FindObjectOfType<Playroom> ().resetBall ();
					}
				}
			}
			else
			{
				_popupLevelRequest.SetActive(false);
				
				if (Configuration.Instance.getStoreInap())
				{ 
					openPopupStore(true); 
					_drag.gameObject.SetActive(false);
					
				}
				else if (Configuration.Instance.getShowRewardedAds())
				{ 
					if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
					{
						openRewordAds(true);
						_drag.gameObject.SetActive(false);
					}
					else
					{
						openNoMoney(true);
						_drag.gameObject.SetActive(false);
					}
					
				} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
				else
				{
					_drag.gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void RefreshButtonsBalls()
	{
		int childs = ProductContainer.childCount;
		
		for (int i = 0; i < childs; i++)
		{
			GameObject go = ProductContainer.GetChild(i).gameObject;
			
			if (go.GetComponent<BuyButtonBalls>())
			{
				go.GetComponent<BuyButtonBalls>().createButton();
			}
		}
	}
	
	/// <summary>
	/// Same two-price flow as buySoaps for plants, resetting the hall plant when the hall is the
	/// active scene.
	/// </summary>
	private void buyPlant()
	{
		if (!_popupLevelRequest.activeSelf)
		{
			MyStore.ProductPlant sop = MyStore.Instance.getPlants(_plantType);
			
			if (sop.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(sop.Price, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{			
					MyStore.Instance.equipPlant(_plantType);
					
					RefreshButtonsPlants();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
					
					if (Configuration.Instance.getScene() == eScene.hall)
					{
						GameObject.FindObjectOfType<Hall>().resetPlant();
					}
				}
			}
			else if (Configuration.Instance.getStoreInap())
			{ 
				openPopupStore(true); 
				_drag.gameObject.SetActive(false);
				
			}
			else if (Configuration.Instance.getShowRewardedAds())
			{ 
				if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
				{
					openRewordAds(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					openNoMoney(true);
					_drag.gameObject.SetActive(false);
				}
				
			} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
			else
			{
				_drag.gameObject.SetActive(true);
			}
		}
		else
		{
			MyStore.ProductPlant sop = MyStore.Instance.getPlants(_plantType);
			
			if (_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(_priceLevelRequest, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{			
					MyStore.Instance.equipPlant(_plantType);
					
					RefreshButtonsPlants();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
					
					if (Configuration.Instance.getScene() == eScene.hall)
					{
						GameObject.FindObjectOfType<Hall>().resetPlant();
					}
				}
			}
			else
			{
				_popupLevelRequest.SetActive(false);
				
				if (Configuration.Instance.getStoreInap())
				{ 
					openPopupStore(true); 
					_drag.gameObject.SetActive(false);
					
				}
				else if (Configuration.Instance.getShowRewardedAds())
				{ 
					if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
					{
						openRewordAds(true);
						_drag.gameObject.SetActive(false);
					}
					else
					{
						openNoMoney(true);
						_drag.gameObject.SetActive(false);
					}
					
				} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
				else
				{
					_drag.gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void RefreshButtonsPlants()
	{
		int childs = ProductContainer.childCount;
		
		for (int i = 0; i < childs; i++)
		{
			GameObject go = ProductContainer.GetChild(i).gameObject;
			
			if (go.GetComponent<BuyButtonPlants>())
			{
				go.GetComponent<BuyButtonPlants>().createButton();
			}
		}
	}
	
	/// <summary>
	/// Same two-price flow as buySoaps, but nothing is equipped. The background is applied straight
	/// to the current room, which is fetched through the first GuiHud found, and then the
	/// background buttons are refreshed.
	/// </summary>
	private void buyBackground()
	{
		if (!_popupLevelRequest.activeSelf)
		{
			MyStore.ProductBackground sop = MyStore.Instance.getBackground(_backgroundType);
			
			if (sop.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(sop.Price, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{			
					// Indexing [0] throws if no GuiHud is in the scene.
					GuiHud gui = GameObject.FindObjectsOfType<GuiHud>()[0];
					
					GameObject Room = gui.getHandlerScene().getActualRoom();
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);

					switch (Configuration.Instance.getScene())
					{
					case eScene.bathroom:
						{
							Room.GetComponentInChildren<Bathroom>().changeBackground(_backgroundType);
							break;
						}
					case eScene.bedroom:
						{
							Room.GetComponentInChildren<Bedroom>().changeBackground(_backgroundType);
							break;
						}
					case eScene.hall:
						{
							// The hall looks for its component on the room object itself; the
							// other rooms search the room's children.
							Room.GetComponent<Hall>().changeBackground(_backgroundType);
							break;
						}
					case eScene.kitchen:
						{
							Room.GetComponentInChildren<Kitchen>().changeBackground(_backgroundType);
							break;
						}
					case eScene.lab:
						{
							Room.GetComponentInChildren<Lab>().changeBackground(_backgroundType);
							break;
						}
					case eScene.playroom:
						{
							Room.GetComponentInChildren<Playroom>().changeBackground(_backgroundType);
							break;
						}
					}


					RefreshButtonsBackground();
				}
			}
			else if (Configuration.Instance.getStoreInap())
			{ 
				openPopupStore(true); 
				_drag.gameObject.SetActive(false);
				
			}
			else if (Configuration.Instance.getShowRewardedAds())
			{ 
				if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
				{
					openRewordAds(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					openNoMoney(true);
					_drag.gameObject.SetActive(false);
				}
				
			} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
			else
			{
				_drag.gameObject.SetActive(true);
			}
		}
		else
		{
			MyStore.ProductBackground sop = MyStore.Instance.getBackground(_backgroundType);
			
			if (_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				TransactionVirtual trans = new TransactionVirtual(_priceLevelRequest, 1, sop, MyStore.Instance.FindCurrency("coin"), true);
				MyStore.Instance.Buy(trans);
				
				if (sop.Quantity > 0)
				{
					GuiHud gui = GameObject.FindObjectsOfType<GuiHud>()[0];
					
					GameObject Room = gui.getHandlerScene().getActualRoom();

					switch (Configuration.Instance.getScene())
					{
					case eScene.bathroom:
						{
							Room.GetComponentInChildren<Bathroom>().changeBackground(_backgroundType);
							break;
						}
					case eScene.bedroom:
						{
							Room.GetComponentInChildren<Bedroom>().changeBackground(_backgroundType);
							break;
						}
					case eScene.hall:
						{
							Room.GetComponent<Hall>().changeBackground(_backgroundType);
							break;
						}
					case eScene.kitchen:
						{
							Room.GetComponentInChildren<Kitchen>().changeBackground(_backgroundType);
							break;
						}
					case eScene.lab:
						{
							Room.GetComponentInChildren<Lab>().changeBackground(_backgroundType);
							break;
						}
					case eScene.playroom:
						{
							Room.GetComponentInChildren<Playroom>().changeBackground(_backgroundType);
							break;
						}
					}

					// In this branch the buttons are refreshed and the sound plays after the
					// background change; the normal-price branch plays the sound first.
					RefreshButtonsBackground();
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				_popupLevelRequest.SetActive(false);
				
				if (Configuration.Instance.getStoreInap())
				{ 
					openPopupStore(true); 
					_drag.gameObject.SetActive(false);
					
				}
				else if (Configuration.Instance.getShowRewardedAds())
				{ 
					if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
					{
						openRewordAds(true);
						_drag.gameObject.SetActive(false);
					}
					else
					{
						openNoMoney(true);
						_drag.gameObject.SetActive(false);
					}
					
				} // Abre el show Reward si esta habilitado y si no hay advs le muestra un pop up 
				else
				{
					_drag.gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void RefreshButtonsBackground()
	{
		int childs = ProductContainer.childCount;
		
		for (int i = 0; i < childs; i++)
		{
			GameObject go = ProductContainer.GetChild(i).gameObject;
			
			if (go.GetComponent<BuyButtonBackground>())
			{
				go.GetComponent<BuyButtonBackground>().createButton();
			}
		}
	}

	/// <summary>
	/// Adds 1999 to the given price and shows it on the popup, so a price of 500 becomes 2499. Drag
	/// is disabled while the popup is up.
	/// </summary>
	public void openPopupLevelRequest(int price)
	{
		_priceLevelRequest = price + 1999;
		
		_popupLevelRequest.SetActive(true);

		_popupLevelRequest.GetComponent<LevelRequestPopup>().setPrice(_priceLevelRequest);

		_drag.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows or hides the in-app store prompt, sets _move to the same value and Drag to the
	/// opposite. It hides the level-request popup in both cases.
	/// </summary>
	public void openPopupStore(bool pValue)
	{
		_move = pValue;

		_popupOpenStore.SetActive(pValue);

		_drag.gameObject.SetActive(!pValue);

		_popupLevelRequest.SetActive(false);
	}

	/// <summary>
	/// Spawns the Facebook login popup at z = -46 under this store. It saves the current local time
	/// as a string under "DatePopupFacebook" and blocks goBack until
	/// setActiveOpenPopupLoginFacebook(false) is called.
	/// </summary>
	public void openPopupLoginFacebook()
	{
		GameObject popup = (GameObject)Instantiate(_game.getPrefablist().getPopupLoginFacebook(), new Vector3(0f, 0f, -46f), Quaternion.identity);
				
		DateTime myVal = System.DateTime.Now;
		// DateTime.ToString uses the current culture's format, so whatever reads this key must
		// parse it with the same format.
		PlayerPrefs.SetString("DatePopupFacebook", myVal.ToString());

		popup.transform.parent = transform;
		
		setActiveOpenPopupLoginFacebook(true);

		popup.GetComponent<PopupLoginFacebook>().setSGeneralStore();
	}

	/// <summary>
	/// Also toggles Drag to the opposite of the flag, so closing the Facebook popup through this
	/// method restores scrolling.
	/// </summary>
	public void setActiveOpenPopupLoginFacebook(bool pValue)
	{
		_openPopupLoginFacebook = pValue;
		
		_drag.gameObject.SetActive(!pValue);
	}

	/// <summary>
	/// Shows or hides the rewarded-ad prompt. When it shows, the level-request popup is hidden and
	/// the prompt displays Common.CoinsRewarded through its LevelRequestPopup component.
	/// </summary>
	public void openRewordAds(bool pValue)
	{
		_move = pValue;

		_popupShowRewardedAds.SetActive(pValue);

		_drag.gameObject.SetActive(!pValue);

		if (pValue)
		{
			_popupLevelRequest.SetActive(false);
			_popupShowRewardedAds.GetComponent<LevelRequestPopup>().setPrice(Common.CoinsRewarded);
		}
	}
	
	/// <summary>
	/// Shows or hides the no-money popup. canClose is cleared first so that a pending close tap
	/// cannot fire while the popup toggles.
	/// </summary>
	public void openNoMoney(bool pValue)
	{
		canClose = false;

		_move = pValue;
		
		_popupNoMoney.SetActive(pValue);
		
		_drag.gameObject.SetActive(!pValue);
		
		if (pValue)
		{
			_popupLevelRequest.SetActive(false);
		}
	}

	//*************************** BXLIB ***************************


	private enum StoreState {Categorys, Store, Bathroom, Lamps, Soaps, Shower, Balls, Plants, Backgrounds};

	/// <summary>
	/// Unregisters from BxAds so no callback reaches this component after it is destroyed.
	/// </summary>
	void OnDestroy()
	{
		BxAds.GetInstance().RemoveListener(this);
	}

	/// <summary>
	/// Only the rewarded-ad close callback has an effect in the store; these four ignore their
	/// events.
	/// </summary>
	public void onAdLoadClosed() { }
	public void onAdWinClosed() { }
	public void onAdLoseClosed() { }
	public void onAdExitClosed() { }

	public void onAdRewardedClosed() { RewardedAd(); }

	/// <summary>
	/// Hides the rewarded prompt and adds Common.CoinsRewarded straight to the coin stock, without
	/// going through a TransactionVirtual.
	/// </summary>
	void RewardedAd ()
	{
		openRewordAds(false);

		MyStore.Instance.FindCurrency("coin").Stock += Common.CoinsRewarded;
	}
}
