/*
 * Runs the pet's wardrobe screen: a grid of categories, a grid of products for each category, a
 * preview of one item on the pet, and the purchase flow with its popups. Start registers for ad
 * callbacks, locks room dragging, switches the current room into its store state and builds the
 * category grid. Each frame, touches are raycast from the main and store cameras. A press arms an
 * action, and the release runs it unless the finger has moved too far. _actualState records which
 * screen is showing and decides what back and buy do. The item-type fields carry the previewed or
 * selected item into the buy methods, and leaving destroys this object, which unregisters the ad
 * listener.
 */
using System;
using UnityEngine;
using BxLib.BxAds;

public class InventoryClothes : MonoBehaviour, BxLib.BxAds.IBXListener
{
	/// <summary>
	/// Parent of every generated category and product button. Each grid builder resets its position
	/// to the origin and sets the bounds on its Drag component, so the container scrolls between
	/// fixed limits for each grid.
	/// </summary>
	[SerializeField]
	private Transform ProductContainer;

	[SerializeField]
	private GameObject btn_close;

	[SerializeField]
	private GameObject btn_back;

	[SerializeField]
	private GameObject btn_inventory;

	/// <summary>
	/// Prefabs cloned once for each listed product, one prefab per category. Each clone is expected
	/// to carry the BuyButton component of its category, because the grid builders call setObject
	/// and setLock on it straight away.
	/// </summary>
	[SerializeField]
	private GameObject btn_storeHair;
	
	[SerializeField]
	private GameObject btn_storeHat;
	
	[SerializeField]
	private GameObject btn_storeGlasses;
	
	[SerializeField]
	private GameObject btn_storeClothes;

	[SerializeField]
	private GameObject btn_storeCustom;

	[SerializeField]
	private GameObject btn_storeMoustaches;

	[SerializeField]
	private GameObject btn_storeEyelashes;
	
	/// <summary>
	/// The pet body, the buy-buttons container and the buy and cancel buttons are shown only during
	/// a preview; setActivePreviews switches all of them with a single flag.
	/// </summary>
	[SerializeField]
	private GameObject _bodyPet;
	
	[SerializeField]
	private GameObject _BuyButtonsContainer;
	
	[SerializeField]
	private GameObject _cancelBuy;
	
	[SerializeField]
	private GameObject _Buy;
	
	/// <summary>
	/// Overlay renderers on the preview pet, one per category. A preview sets the sprite and colour
	/// of exactly one of them, and setActivePreviews(false) clears the sprites of all seven.
	/// </summary>
	[SerializeField]
	private SpriteRenderer _bodyPetHair;
	
	[SerializeField]
	private SpriteRenderer _bodyPetHat;

	[SerializeField]
	private SpriteRenderer _bodyPetCustom;

	[SerializeField]
	private SpriteRenderer _bodyPetMoustache;
	
	[SerializeField]
	private SpriteRenderer _bodyPetGlass;

	[SerializeField]
	private SpriteRenderer _bodyPetEyelashes;
	
	[SerializeField]
	private SpriteRenderer _bodyPetClothes;

	//Popup Level Request
	[SerializeField]
	private GameObject _popupLevelRequest;
	
	/// <summary>
	/// The level-request popup's buy and cancel buttons act on release alone. Buy charges
	/// _priceLevelRequest through goBuyLevelRequest, and cancel only hides the popup and turns
	/// scrolling back on.
	/// </summary>
	[SerializeField]
	private GameObject _cancelBuyLevelRequest;
	
	[SerializeField]
	private GameObject _BuyLevelRequest;
	
	/// <summary>
	/// Shown when coins run short and the in-app store option is on. Its yes button opens the store
	/// screen and its no button only closes the popup; both act on release without checking
	/// canClose.
	/// </summary>
	[SerializeField]
	private GameObject _popupOpenStore;

	[SerializeField]
	private GameObject btn_yesStore;
	
	[SerializeField]
	private GameObject btn_noStore;
	
	/// <summary>
	/// Price charged for a level-locked item. openPopupLevelRequest sets it, and the buy methods
	/// use it in place of the product price for as long as the level-request popup is active.
	/// </summary>
	int _priceLevelRequest;

	/// <summary>
	/// Only one of the two titles is ever active, chosen by language in Start, but every grid and
	/// preview writes the same localized text into both, so a later language switch needs no
	/// further text updates.
	/// </summary>
	[SerializeField]
	private TextMesh tx_title;

	[SerializeField]
	private TextMesh tx_titleRU;

	//Popup Rewarded Ads

	[SerializeField]
	private GameObject _popupShowRewardedAds;
	
	/// <summary>
	/// Yes sets the reward amount and shows a rewarded ad; no closes the popup through
	/// openRewordAds(false), which also turns scrolling back on.
	/// </summary>
	[SerializeField]
	private GameObject btn_yesRewarded;
	
	[SerializeField]
	private GameObject btn_noRewarded;

	/// <summary>
	/// Notice shown when coins run short, the in-app store option is off, rewarded ads are on and
	/// none is loaded. Its accept button closes it only if canClose was armed by the press.
	/// </summary>
	[SerializeField]
	private GameObject _popupNoMoney;
	
	[SerializeField]
	private GameObject btn_AcceptNoMoney;
	
	/// <summary>
	/// Found once in Start. It supplies the prefab list, the pet and the click and buy sounds, so
	/// createInventory and every handler that plays a sound depend on Start having run first.
	/// </summary>
	private VirtualPetGame _game;
	/// <summary>
	/// Count of completed two-button rows in the current grid. Every grid builder resets it to zero
	/// before laying out buttons.
	/// </summary>
	private int _filas;
	/// <summary>
	/// Both are zeroed when a grid opens or a category is tapped; _posY also takes the screen y of
	/// every main-camera hit on a press.
	/// </summary>
	private float _posY;
	private float _movY;
	/// <summary>
	/// Both are zeroed by every preview method.
	/// </summary>
	private float _maxMovY;
	private float _maxMovYNeg;
	/// <summary>
	/// Set on a press that starts a scroll, cleared on any store-camera release that hits
	/// something, and set by the popup openers to their own open flag.
	/// </summary>
	private bool _move;

	/// <summary>
	/// Item types read by the buy methods. The preview methods and the set...Type methods write
	/// them, so a purchase always uses whichever type of that category was stored last, even one
	/// stored on an earlier screen.
	/// </summary>
	private eHairs _hairType;
	private eHat _hatType;
	private eMoustaches _moustacheType;
	private eGlasses _glassType;
	private eClothes _clotheType;
	private eCustom _customType;
	private eEyelash _eyelashType;
	/// <summary>
	/// Set through isGeneralStore. When it is true, back from the category list spawns the general
	/// store again, and closeInventory leaves the room in its store state.
	/// </summary>
	private bool generalStore;
	/// <summary>
	/// Armed by a press on one of the tracked buttons. The main-camera release and the no-money
	/// accept require it. A move past the threshold clears it, every release clears it, and so does
	/// openNoMoney.
	/// </summary>
	private bool canClose;
	private float _moveY;
	/// <summary>
	/// Screen y of the current press, the reference for the move threshold in OnPointerMoved. It is
	/// reset to zero after every release and when a category opens.
	/// </summary>
	private float _positionY;
	/// <summary>
	/// True while the login popup is open. It is written only through
	/// setActiveOpenPopupLoginFacebook and read by goBack to block leaving the screen.
	/// </summary>
	private bool _openPopupLoginFacebook;

	/// <summary>
	/// Armed by a press on a CategoryButton and needed by the release to open that category. It is
	/// cleared by a move past the threshold and after every release.
	/// </summary>
	private bool canOpenCategory;
	
	/// <summary>
	/// Drag object that is switched off while a popup is open, so the grid cannot scroll underneath
	/// it, and switched back on when that popup closes or a purchase succeeds.
	/// </summary>
	[SerializeField]
	private Drag _drag;
	
	/// <summary>
	/// Each category has a grid state and a preview state, and Categorys is the top-level list.
	/// goBack, goBuy, goBuyLevelRequest, createAccesoriesCategorys and unequipObject all switch on
	/// these values.
	/// </summary>
	private enum StoreState
	{
		Categorys,
		StoreHair,
		StoreClothe,
		StoreGlasses,
		StoreMoustaches,
		StoreHairPreview,
		StoreMoustachePreview,
		StoreGlassPreview,
		StoreClothesPreview,
		StoreHat,
		StoreHatPreview,
		StoreCustom,
		StoreCustomPreview,
		StoreEyelash,
		StoreEyelashPreview
	};
	
	/// <summary>
	/// Set by createInventory, every grid builder and every preview method; it is the only record
	/// of which screen is showing.
	/// </summary>
	private StoreState _actualState;
	
	/// <summary>
	/// Must be called before the player goes back from the category list or closes the screen,
	/// because goBack and closeInventory read the flag only at that point.
	/// </summary>
	public void isGeneralStore(bool pValue)
	{
		generalStore = pValue;
	}
	
	/// <summary>
	/// The ad listener is added first so that it pairs with the removal in OnDestroy. The previews
	/// are hidden and room dragging is locked before the grid is built. createInventory reads
	/// _game, so FindObjectOfType has to run before it.
	/// </summary>
	private void Start()
	{
		BxAds.GetInstance().AddListener(this);

		setActivePreviews(false);
		Configuration.Instance.setCanDrag(false);

		_game = FindObjectOfType<VirtualPetGame>();

		createInventory();

		// The room matching the current scene is switched into its store state, and closeInventory
		// or close undo this later with setInScene. A scene with no case here is left unchanged.
		eScene tScene = Configuration.Instance.getScene();
		switch(tScene)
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
		}

		// Only the first two letters of the language code are compared; a code shorter than two
		// characters falls back to "en", so only "ru" shows the Russian title.
		string tLanguage = BxAds.GetInstance().GetApplicationLanguage();
		if(tLanguage.Length < 2)
		{
			tLanguage = "en";
		}
		else
		{
			tLanguage = tLanguage.Substring(0,2);
		}
		if(tLanguage.Equals("ru") == false)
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
	/// Rebuilds the top-level category list. It resets the title, state and scroll position, clears
	/// the old buttons and places one button for each category prefab. Back from any product grid
	/// returns here.
	/// </summary>
	private void createInventory()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Closet");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Closet");
		
		_actualState = StoreState.Categorys;
		
		// Moving the container back to the origin undoes any scroll left over from the previous
		// grid, so the list always opens at its top.
		ProductContainer.position = new Vector3(0f,0f,0f);
		destroyContenedorChilds();
		
		_posY = 0f;
		_movY = 0f;
		
		int tCount = 0;
		_filas = 0;
		
		// OnPointerEnded expects a tapped category button to carry the CategoryButton tag and a
		// BtnGeneralStore component that names its category.
		GameObject[] tCategorys = _game.getPrefablist().getBtnsClosetCategorys();
		
		// Category buttons are placed in world space from (-1.5, 3) with z -14.1, while product
		// buttons use local positions with z -15.1.
		Vector3 tPosicionBtnProducto = new Vector3(-1.5f, _posY + 3f, -14.1f);
		// Category buttons stop at the first null prefab, so a gap in the list hides every
		// category after it.
		for(int i = 0; i < tCategorys.Length; i ++)
		{
			if(tCategorys[i]!= null)
			{
				GameObject tCategory;
				tCategory = (GameObject)Instantiate(tCategorys[i]);
				// The world position is set after parenting, so the button lands at these
				// coordinates, and the container has just been moved back to the origin.
				tCategory.transform.parent = ProductContainer;
				tCategory.transform.position = tPosicionBtnProducto;
				tCount ++;
				// Buttons fill a two-column grid at x -1.5 and 1.5; every second button starts a
				// new row 4 units lower. With five categories the rows sit at y 3, -1 and -5, and
				// _filas ends at 2.
				if(tCount == 2)
				{
					_filas ++;
					tCount = 0;
					tPosicionBtnProducto.x = -1.5f;
					tPosicionBtnProducto.y -= 4f;
				}
				else
				{
					tPosicionBtnProducto.x = 1.5f;
				}
			}
			else
			{
				break;
			}
		}
		
		// These bounds limit how far the container can be dragged; each category grid sets its own
		// lower limit to match the length of its list.
		Drag tDRag = ProductContainer.GetComponent<Drag>();
		tDRag.setUpPosition(-0.1f);
		tDRag.setDownPosition(5.5f);
	}

	/// <summary>
	/// Clears the current grid or preview before the next one is built. Every grid builder and
	/// preview method calls it, so buttons never pile up between screens.
	/// </summary>
	private void destroyContenedorChilds()
	{
		int tCount = ProductContainer.childCount;
		// Indexing by the count taken before the loop works because Destroy only takes effect at
		// the end of the frame, so the child indices do not shift while iterating.
		for(int i = 0; i < tCount; i ++)
		{
			GameObject tGo = ProductContainer.GetChild(i).gameObject;
			// The child named "PonterDrag" is kept on every rebuild; only product and category
			// buttons are removed.
			if(tGo.name != "PonterDrag")
			{
				
				Destroy(tGo);
			}
		}
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// X is pinned to zero every frame, so dragging can move the screen only vertically.
		transform.position = new Vector3(0F, transform.position.y, transform.position.z);
		
		// Touches are handled every frame in the order Unity lists them, so two fingers in the
		// same frame can arm and fire actions one after the other.
		leerTouch();
	}
	
	/// <summary>
	/// Reads Escape and touches only. Mouse clicks produce no entries in Input.touches, so on a
	/// desktop only Escape reaches this handler.
	/// </summary>
	private void leerTouch()
	{
		// The Escape key goes through the same back navigation as the on-screen back button.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			goBack();
		}
		
		// A Canceled touch matches none of the phases below, so an action armed by its press stays
		// armed until the next release clears it.
		foreach (Touch tTouch in Input.touches)							// Me recorre todos los touch activos
		{
			Vector3 _tPoint = Vector3.zero;
			_tPoint.x = tTouch.position.x;
			_tPoint.y = tTouch.position.y;
			
			if(tTouch.phase == TouchPhase.Began)
			{
				OnPointerBegan(_tPoint);
			}
			
			if(tTouch.phase == TouchPhase.Ended)
			{
				OnPointerEnded(_tPoint);
			}
			
			if(tTouch.phase == TouchPhase.Moved || tTouch.phase == TouchPhase.Stationary)
			{
				OnPointerMoved(_tPoint);
			}
		}
	}
	
	/// <summary>
	/// A press only arms an action (canClose or canOpenCategory); the action itself runs on release
	/// in OnPointerEnded, and OnPointerMoved can cancel it in between.
	/// </summary>
	void OnPointerBegan(Vector3 position)
	{
		// Both cameras are checked on every press, so one touch can hit an object under the main
		// camera and another under the store camera. Cameras are matched by name, and any camera
		// with another name is ignored.
		foreach(Camera camera in Camera.allCameras)
		{
			if(camera.name == "Main Camera")
			{
				Ray mRay = camera.ScreenPointToRay(position);
				// Physics2D.Raycast from the ray origin along its direction finds only 2D
				// colliders within 20 units, and the first collider hit decides the action.
				RaycastHit2D hit = Physics2D.Raycast (mRay.origin, mRay.direction, 20f);
				if (hit)
				{
					_posY =  position.y;
					
					GameObject tGo;
					tGo = hit.transform.gameObject;
					
					if(tGo.tag == "Container")
					{
						_moveY = 0f;
						_positionY = position.y;
						_move = true;
					}
					// The four main buttons only play the click sound, arm canClose and store the
					// press y; the action itself waits for the release under the main camera.
					if(tGo == btn_close)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}
					if(tGo == btn_back)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}
					if(tGo == _cancelBuy)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}
					if(tGo == _Buy)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}

					// A press on anything except the four main buttons counts as the start of a
					// scroll.
					if(tGo != btn_back && tGo != btn_close && tGo != _Buy && tGo != _cancelBuy)
					{
						_moveY = 0f;
						_positionY = position.y;
						_move = true;
					}
				}
			}
			
			if(camera.name == "Store Camera")
			{
				Ray mRay = camera.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast (mRay.origin, mRay.direction, 20f);
				if (hit)
				{
					GameObject tGo;
					tGo = hit.transform.gameObject;
					
					// A category press arms canOpenCategory and zeroes _moveY, the value the
					// release compares against 25.
					if(tGo.gameObject.tag == "CategoryButton")
					{
						_moveY = 0f;
						_game.playClickSound();
						_positionY = position.y;
						canOpenCategory = true;
					}

					// The store, rewarded-ad and no-money popup buttons arm canClose the same way,
					// though on release only the no-money accept checks it.
					if(tGo == btn_yesStore)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}
					
					if(tGo == btn_noStore)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}

					if(tGo == btn_noRewarded)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}
					
					if(tGo == btn_yesRewarded)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}
					
					if(tGo == btn_AcceptNoMoney)
					{
						_game.playClickSound();
						_positionY = position.y;
						canClose = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only vertical travel is measured, and the sign is ignored. A press at y 400 moved to y 420
	/// gives 0.22 and cancels the pending action; a move to y 415 gives 0.165 and keeps the tap.
	/// </summary>
	void OnPointerMoved(Vector3 position)
	{
		// Finger travel is scaled by 0.011, so a movement of more than about 18 pixels from the
		// press point turns the tap into a drag and cancels any pending button or category action.
		float resultado = (position.y - _positionY)* 0.011f;
		if(resultado > 0.2f || resultado < -0.2f)
		{
			canClose = false;
			canOpenCategory = false;
		}

	}
	
	/// <summary>
	/// Release handling. The store camera serves category buttons and popup buttons, and the main
	/// camera serves close, back, cancel and buy. Store-camera popup buttons, apart from the
	/// no-money accept, act on release without checking canClose, while main-camera buttons need
	/// the armed flag from their press.
	/// </summary>
	private void OnPointerEnded(Vector3 position)
	{
		foreach(Camera camera in Camera.allCameras)
		{
			if(camera.name == "Store Camera")
			{
				Ray mRay = camera.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast (mRay.origin, mRay.direction, 20f);
				if (hit)
				{
					GameObject tGo;
					tGo = hit.transform.gameObject;
					
					if(tGo.gameObject.tag == "CategoryButton" && canOpenCategory == true)
					{
						// _moveY is reset to zero on every press and never grows in this class, so
						// this check always passes here.
						if(_moveY < 25f)
						{
							// The category comes from the tapped button. The scroll values are
							// zeroed and the container returned to the origin before the grid is
							// built, so the new grid opens at its top.
							eStoreCategory tCategory = tGo.gameObject.GetComponent<BtnGeneralStore>().getCategory();
							_moveY = 0f;
							_positionY = 0f;
							_posY = 0f;
							_movY = 0f;
							
							ProductContainer.position = new Vector3(0f,0f,0f);
							createStoreWhithClass(tCategory);
						}
					}

					if(tGo == _BuyLevelRequest)
					{
						// The popup is still active while goBuyLevelRequest runs, so the buy
						// methods take their level-request branch and charge _priceLevelRequest.
						// If the popup were hidden first, the product's normal Price would be
						// charged instead.
						goBuyLevelRequest();

						_popupLevelRequest.SetActive(false);
					}
					
					if(tGo == _cancelBuyLevelRequest)
					{
						// Cancelling turns scrolling back on after openPopupLevelRequest turned it
						// off.
						_popupLevelRequest.SetActive(false);
						_drag.gameObject.SetActive(true);
					}

					if(tGo == btn_yesStore)
					{
						openStoreIap();
					}
					
					if(tGo == btn_noStore)
					{
						openPopupStore(false);
					}

					if(tGo == btn_noRewarded)
					{
						openRewordAds(false);
					}
					
					if(tGo == btn_yesRewarded)
					{
						// The reward size is set before the ad is shown; the coins themselves are
						// added only when the ad-closed callback arrives in RewardedAd.
						BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
						BxAds.GetInstance().ShowRewardedAd();
					}
					
					if(tGo == btn_AcceptNoMoney)
					{
						if(canClose == true)
						{
							openNoMoney(false);
						}
					}
					
					// _move is cleared only when the store camera hits something, so a release
					// over empty space leaves it as it was.
					_move = false;
				}
			}
			
			if(camera.name == "Main Camera")
			{
				Ray mRay = camera.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast (mRay.origin, mRay.direction, 20f);
				if (hit)
				{
					GameObject tGo;
					tGo = hit.transform.gameObject;

					// Main-camera buttons act only if their own press armed canClose and no later
					// move beyond the threshold cleared it.
					if(canClose == true)
					{
						if(tGo == btn_close)
						{
							// Close always restores the room, while back from the category list
							// goes through closeInventory, which respects generalStore.
							close();
						}
						if(tGo == btn_back)
						{
							goBack();
						}
						if(tGo == _cancelBuy)
						{
							goBack();
						}
						if(tGo == _Buy)
						{
							goBuy();
						}
					}
					
					
				}
			}
		}
		// Pending actions and the press position are cleared after every release, so a later
		// release cannot act on an earlier press.
		canOpenCategory = false;
		_positionY = 0f;
		canClose = false;
	}
	
	/// <summary>
	/// Back navigation driven by _actualState. From the category list it leaves the screen, from a
	/// product grid it returns to the categories, and from a preview it returns to that category's
	/// grid. The back button, the cancel button and the Escape key all call it.
	/// </summary>
	private void goBack()
	{
		// While any popup is open, back only closes the level-request and store popups instead of
		// leaving the current screen.
		if(_popupLevelRequest.activeSelf == false && _popupOpenStore.activeSelf == false && _openPopupLoginFacebook == false && _popupNoMoney.activeSelf == false)
		{
			switch(_actualState)
			{
			case StoreState.Categorys:
				// When the wardrobe was opened from the general store, going back from the
				// category list first rebuilds that store under the same parent and then closes
				// this screen.
				if(generalStore == false)
				{
					closeInventory();
				}
				else
				{
					GameObject tGeneralStore;
					// The general store is spawned at (0, 0.4, -14) and parented to this screen's
					// parent before this screen is destroyed, so it takes this screen's place in
					// the hierarchy.
					tGeneralStore = (GameObject)Instantiate(_game.getPrefablist().getGeneralStore(),new Vector3(0f, 0.4f,-14f),Quaternion.identity);
					tGeneralStore.transform.parent = transform.parent;
					closeInventory();
				}
				break;
				
				
			// From any product grid, back returns to the category list; from a preview, it returns
			// to the grid of that category.
			case StoreState.StoreHair:
				createInventory();
				break;
				
			case StoreState.StoreHat:
				createInventory();
				break;
				
			case StoreState.StoreGlasses:
				createInventory();
				break;
				
			case StoreState.StoreClothe:
				createInventory();
				break;
				
			case StoreState.StoreCustom:
				createInventory();
				break;
				
			case StoreState.StoreEyelash:
				createInventory();
				break;
				
			case StoreState.StoreMoustaches:
				createInventory();
				break;
				
				
			case StoreState.StoreHairPreview:
				createStoreHair();
				break;

			case StoreState.StoreHatPreview:
				createStoreHat();
				break;
				
			case StoreState.StoreMoustachePreview:
				createStoreMoustaches();
				break;
				
			case StoreState.StoreGlassPreview:
				createStoreGlasses();
				break;
				
			case StoreState.StoreClothesPreview:
				createStoreClothes();
				break;

			case StoreState.StoreCustomPreview:
				createStoreCustom();
				break;

			case StoreState.StoreEyelashPreview:
				createStoreEyelash();
				break;
			}
		}
		else
		{
			// This branch hides the level-request and store popups only. openPopupStore(false)
			// also turns scrolling back on, even when the popup that blocked back was the no-money
			// notice or the login popup.
			_popupLevelRequest.SetActive(false);
			openPopupStore(false);
		}
	}

	/// <summary>
	/// Buying from a preview screen uses the item type that the preview stored; grid states fall
	/// through without a purchase.
	/// </summary>
	private void goBuy()
	{
		switch(_actualState)
		{
		case StoreState.StoreHairPreview:
			buyHair();
			break;
			
		case StoreState.StoreHatPreview:
			buyHat();
			break;
			
		case StoreState.StoreMoustachePreview:
			buyMoustache();
			break;
			
		case StoreState.StoreGlassPreview:
			buyGlass();
			break;
			
		case StoreState.StoreClothesPreview:
			buyClothes();
			break;

		case StoreState.StoreCustomPreview:
			buyCustom();
			break;

		case StoreState.StoreEyelashPreview:
			buyEyelashes();
			break;
		}
	}
	
	/// <summary>
	/// Buying from the level-request popup happens while the product grid is still showing, so this
	/// switch uses the grid states instead of the preview states.
	/// </summary>
	private void goBuyLevelRequest()
	{
		// The category list and the preview states match no case, so no purchase is made, and
		// OnPointerEnded still hides the popup afterwards.
		switch(_actualState)
		{
		case StoreState.StoreHair:
			buyHair();
			break;
			
		case StoreState.StoreHat:
			buyHat();
			break;
			
		case StoreState.StoreMoustaches:
			buyMoustache();
			break;
			
		case StoreState.StoreGlasses:
			buyGlass();
			break;
			
		case StoreState.StoreClothe:
			buyClothes();
			break;

		case StoreState.StoreCustom:
			buyCustom();
			break;

		case StoreState.StoreEyelash:
			buyEyelashes();
			break;

		}
	}

	/// <summary>
	/// The hat category has no case here, so a call from the hat grid does nothing.
	/// </summary>
	private void createAccesoriesCategorys()
	{
		// Rebuilds the grid of the current category. The category list and the preview states also
		// match no case and change nothing.
		switch(_actualState)
		{
		case StoreState.StoreHair:
			createStoreHair();
			break;
			
		case StoreState.StoreGlasses:
			createStoreGlasses();
			break;

		case StoreState.StoreClothe:
			createStoreClothes();
			break;
			
		case StoreState.StoreMoustaches:
			createStoreMoustaches();
			break;

		case StoreState.StoreCustom:
			createStoreCustom();
			break;

		case StoreState.StoreEyelash:
			createStoreEyelash();
			break;

		}
	}
	
	private void createStoreWhithClass(eStoreCategory pCategory)
	{
		// Maps the category read from a tapped button to its grid builder. A value with no case
		// leaves the category buttons showing, though the container has already been moved back to
		// the origin.
		switch(pCategory)
		{
		case eStoreCategory.Hair:
			createStoreHair();
			break;
			
		case eStoreCategory.Glasses:
			createStoreGlasses();
			break;
			
		case eStoreCategory.Clothes:
			createStoreClothes();
			break;
			
		case eStoreCategory.Moustaches:
			createStoreMoustaches();
			break;

		case eStoreCategory.Hat:
			createStoreHat();
			break;

		case eStoreCategory.Costumes:
			createStoreCustom();
			break;

		case eStoreCategory.Eyelashes:
			createStoreEyelash();
			break;
		}
	}
	
	/// <summary>
	/// Every grid builder follows the same steps: set the title, hide the preview, clear the
	/// buttons, lay out product buttons from the store list, set the state and drag bounds, then
	/// have the pet rebuild that category's layer. Only the prefab, the component, the store getter
	/// and the drag bounds differ between categories.
	/// </summary>
	public void createStoreHair()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Hair");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Hair");

		_bodyPet.SetActive(false);
		setActivePreviews(false);
		
		destroyContenedorChilds();
		
		_filas = 0;
		int tCount = 0;
		
		// Product buttons start at local (-1.5, 3) with z -15.1, one unit lower on z than the
		// category buttons.
		Vector3 tPosicionBtnProducto = new Vector3(-1.5f, 3f, -15.1f);
		
		MyStore.ProductHair[] tHairs;
		// The order of the hair catalogue in MyStore sets the order of the grid.
		tHairs = MyStore.Instance.getHair();
		
		// The catalogue is read in order and stops at the first null entry or the first Facebook
		// product, so any item placed after either of them is never listed.
		for(int i = 0; i <tHairs.Length; i ++)
		{
			if(tHairs[i] != null)
			{
				if(tHairs[i].IsFacebookProduct == false)
				{
					GameObject tGo;
					tGo = (GameObject)Instantiate(btn_storeHair);
					tGo.transform.parent = ProductContainer;
					tGo.transform.localPosition = tPosicionBtnProducto;
					
					GameObject tHair;
					tHair = _game.getPrefablist().getHair(tHairs[i]._hairType);
					tGo.GetComponent<BuyButtonHair>().setObject(tHair);
					
					bool tIslock;
					// An item counts as unlocked when the saved "level" reaches its LevelRequest,
					// or when it is already owned (Quantity above zero); owned items are never
					// shown as locked regardless of level.
					tIslock = tHairs[i].LevelRequest <= PlayerPrefs.GetInt("level");
					if(tHairs[i].Quantity > 0)
					{
						tIslock = true;
					}
					// setLock receives true for a locked item, together with the required level.
					// For example, LevelRequest 5, saved level 3 and Quantity 0 give tIslock false
					// and setLock(true, 5). With no saved "level", PlayerPrefs.GetInt returns 0,
					// so only items with LevelRequest 0 or below start unlocked.
					tGo.GetComponent<BuyButtonHair>().setLock(!tIslock,tHairs[i].LevelRequest);

					tCount ++;
					// Two products per row, each row 5 units lower: the third item lands at (-1.5,
					// -2), the fifth at (-1.5, -7).
					if(tCount == 2)
					{
						_filas ++;
						tCount = 0;
						tPosicionBtnProducto.x = -1.5f;
						tPosicionBtnProducto.y -= 5f;
					}
					else
					{
						tPosicionBtnProducto.x = 1.5f;
					}
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		
		_actualState = StoreState.StoreHair;
		// The drag bounds are constants for each grid: the lower bound is 29 for hair and
		// eyelashes, 19 for hats, glasses and moustaches, 34 for clothes and 4 for costumes. They
		// are not derived from _filas, so a catalogue that changes length needs its value changed
		// by hand.
		Drag tDRag = ProductContainer.GetComponent<Drag>();
		tDRag.setUpPosition(-0.3f);
		tDRag.setDownPosition(29f);
		// The pet rebuilds its hair layer every time this grid is built, and that includes the
		// rebuild that follows each hair purchase.
		_game.getPet().createHair();
	}

	/// <summary>
	/// Same layout as the hair grid, using hat buttons and the BuyButtonHat component. The pet
	/// refresh at the end uses createHair, the same call as the hair grid.
	/// </summary>
	public void createStoreHat()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Hats");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Hats");

		_bodyPet.SetActive(false);
		setActivePreviews(false);
		
		destroyContenedorChilds();
		
		_filas = 0;
		int tCount = 0;
		
		Vector3 tPosicionBtnProducto = new Vector3(-1.5f, 3f, -15.1f);
		
		MyStore.ProductHat[] tHairs;
		tHairs = MyStore.Instance.getHat();
		
		for(int i = 0; i <tHairs.Length; i ++)
		{
			if(tHairs[i] != null)
			{
				if(tHairs[i].IsFacebookProduct == false)
				{
					GameObject tGo;
					tGo = (GameObject)Instantiate(btn_storeHat);
					tGo.transform.parent = ProductContainer;
					tGo.transform.localPosition = tPosicionBtnProducto;
					
					GameObject tHair;
					tHair = _game.getPrefablist().getHat(tHairs[i]._hatType);
					tGo.GetComponent<BuyButtonHat>().setObject(tHair);
					
					bool tIslock;
					tIslock = tHairs[i].LevelRequest <= PlayerPrefs.GetInt("level");
					if(tHairs[i].Quantity > 0)
					{
						tIslock = true;
					}
					tGo.GetComponent<BuyButtonHat>().setLock(!tIslock,tHairs[i].LevelRequest);
					
					tCount ++;
					if(tCount == 2)
					{
						_filas ++;
						tCount = 0;
						tPosicionBtnProducto.x = -1.5f;
						tPosicionBtnProducto.y -= 5f;
					}
					else
					{
						tPosicionBtnProducto.x = 1.5f;
					}
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		
		_actualState = StoreState.StoreHat;
		Drag tDRag = ProductContainer.GetComponent<Drag>();
		tDRag.setUpPosition(-0.3f);
		tDRag.setDownPosition(19f);
		_game.getPet().createHair();
	}
	
	public void createStoreGlasses()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Glasses");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Glasses");


		_bodyPet.SetActive(false);
		setActivePreviews(false);
		
		// The state is set before the buttons are built here, while most grids set it afterwards.
		// Nothing in between reads the state, so both orders give the same result.
		_actualState = StoreState.StoreGlasses;
		destroyContenedorChilds();
		
		_filas = 0;
		int tCount = 0;
		
		Vector3 tPosicionBtnProducto = new Vector3(-1.5f, 3f, -15.1f);
		
		MyStore.ProductGlasses[] tGlass;
		tGlass = MyStore.Instance.getGlasses();
		
		for(int i = 0; i <tGlass.Length; i ++)
		{
			if(tGlass[i] != null)
			{
				if(tGlass[i].IsFacebookProduct == false)
				{
					GameObject tGo;
					tGo = (GameObject)Instantiate(btn_storeGlasses);
					tGo.transform.parent = ProductContainer;
					tGo.transform.localPosition = tPosicionBtnProducto;
					
					GameObject tGlass_t;
					tGlass_t = _game.getPrefablist().getGlasses(tGlass[i]._glassType);
					tGo.GetComponent<BuyButtonGlasses>().setObject(tGlass_t);
					
					bool tIslock;
					tIslock = tGlass[i].LevelRequest <= PlayerPrefs.GetInt("level");
					if(tGlass[i].Quantity > 0)
					{
						tIslock = true;
					}
					tGo.GetComponent<BuyButtonGlasses>().setLock(!tIslock,tGlass[i].LevelRequest);

					
					tCount ++;
					if(tCount == 2)
					{
						_filas ++;
						tCount = 0;
						tPosicionBtnProducto.x = -1.5f;
						tPosicionBtnProducto.y -= 5f;
					}
					else
					{
						tPosicionBtnProducto.x = 1.5f;
					}
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		
		Drag tDRag = ProductContainer.GetComponent<Drag>();
		tDRag.setUpPosition(-0.5f);
		tDRag.setDownPosition(19f);
		_game.getPet().createGlasses();
	}

	/// <summary>
	/// Eyelash grid with the same layout. It uses a lower drag bound of 29 and asks the pet to
	/// rebuild its eyelash layer at the end.
	/// </summary>
	public void createStoreEyelash()
	{
		
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Eyelash");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Eyelash");

		
		_bodyPet.SetActive(false);
		setActivePreviews(false);
		
		destroyContenedorChilds();
		
		_filas = 0;
		int tCount = 0;
		
		Vector3 tPosicionBtnProducto = new Vector3(-1.5f, 3f, -15.1f);
		
		MyStore.ProductEyelash[] tEyelashes;
		tEyelashes = MyStore.Instance.getEyelashes();
		
		for(int i = 0; i <tEyelashes.Length; i ++)
		{
			if(tEyelashes[i] != null)
			{
				if(tEyelashes[i].IsFacebookProduct == false)
				{

					GameObject tGo;
					tGo = (GameObject)Instantiate(btn_storeEyelashes);
					tGo.transform.parent = ProductContainer;
					tGo.transform.localPosition = tPosicionBtnProducto;
					
					GameObject tEyeLashes;
					tEyeLashes = _game.getPrefablist().getEyelash(tEyelashes[i]._eyelashType);
					tGo.GetComponent<BuyButtonEyelashes>().setObject(tEyeLashes);
					
					bool tIslock;
					tIslock = tEyelashes[i].LevelRequest <= PlayerPrefs.GetInt("level");
					if(tEyelashes[i].Quantity > 0)
					{
						tIslock = true;
					}
					tGo.GetComponent<BuyButtonEyelashes>().setLock(!tIslock,tEyelashes[i].LevelRequest);

					
					tCount ++;
					if(tCount == 2)
					{
						_filas ++;
						tCount = 0;
						tPosicionBtnProducto.x = -1.5f;
						tPosicionBtnProducto.y -= 5f;
					}
					else
					{
						tPosicionBtnProducto.x = 1.5f;
					}
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		
		Drag tDRag = ProductContainer.GetComponent<Drag>();
		tDRag.setUpPosition(-0.5f);
		tDRag.setDownPosition(29f);
		_actualState = StoreState.StoreEyelash;
		_game.getPet().createEyelashes();
	}
	
	/// <summary>
	/// Clothes grid with the same layout. Its lower drag bound of 34 is the largest of all the
	/// grids.
	/// </summary>
	public void createStoreClothes()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Clothes");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Clothes");

		_bodyPet.SetActive(false);
		setActivePreviews(false);
		
		destroyContenedorChilds();
		
		_filas = 0;
		int tCount = 0;
		
		Vector3 tPosicionBtnProducto = new Vector3(-1.5f, 3f, -15.1f);
		
		MyStore.ProductClothes[] tClothes;
		tClothes = MyStore.Instance.getClothes();
		
		for(int i = 0; i <tClothes.Length; i ++)
		{
			if(tClothes[i] != null)
			{
				if(tClothes[i].IsFacebookProduct == false)
				{
					GameObject tGo;
					tGo = (GameObject)Instantiate(btn_storeClothes);
					tGo.transform.parent = ProductContainer;
					tGo.transform.localPosition = tPosicionBtnProducto;
					
					GameObject tClothe;
					tClothe = _game.getPrefablist().getClothe(tClothes[i]._clotheType);
					tGo.GetComponent<BuyButtonClothes>().setObject(tClothe);
					
					bool tIslock;
					tIslock = tClothes[i].LevelRequest <= PlayerPrefs.GetInt("level");
					if(tClothes[i].Quantity > 0)
					{
						tIslock = true;
					}
					tGo.GetComponent<BuyButtonClothes>().setLock(!tIslock,tClothes[i].LevelRequest);

					tCount ++;
					if(tCount == 2)
					{
						_filas ++;
						tCount = 0;
						tPosicionBtnProducto.x = -1.5f;
						tPosicionBtnProducto.y -= 5f;
					}
					else
					{
						tPosicionBtnProducto.x = 1.5f;
					}
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		
		_actualState = StoreState.StoreClothe;
		Drag tDRag = ProductContainer.GetComponent<Drag>();
		tDRag.setUpPosition(-0.5f);
		tDRag.setDownPosition(34f);
		_game.getPet().createClothe();
	}

	/// <summary>
	/// Costume grid with the same layout. Its lower drag bound of 4 is the smallest of all the
	/// grids.
	/// </summary>
	public void createStoreCustom()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Customes");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Customes");

		_bodyPet.SetActive(false);
		setActivePreviews(false);
		
		destroyContenedorChilds();
		
		_filas = 0;
		int tCount = 0;
		
		Vector3 tPosicionBtnProducto = new Vector3(-1.5f, 3f, -15.1f);
		
		MyStore.ProductCustom[] tCustom;
		tCustom = MyStore.Instance.getCustom();
		
		for(int i = 0; i <tCustom.Length; i ++)
		{
			if(tCustom[i] != null)
			{
				if(tCustom[i].IsFacebookProduct == false)
				{
					GameObject tGo;
					tGo = (GameObject)Instantiate(btn_storeCustom);
					tGo.transform.parent = ProductContainer;
					tGo.transform.localPosition = tPosicionBtnProducto;
					
					GameObject tCustomObject;
					tCustomObject = _game.getPrefablist().getCustom(tCustom[i]._customType);
					tGo.GetComponent<BuyButtonCustomes>().setObject(tCustomObject);
					
					bool tIslock;
					tIslock = tCustom[i].LevelRequest <= PlayerPrefs.GetInt("level");
					if(tCustom[i].Quantity > 0)
					{
						tIslock = true;
					}
					tGo.GetComponent<BuyButtonCustomes>().setLock(!tIslock,tCustom[i].LevelRequest);

					tCount ++;
					if(tCount == 2)
					{
						_filas ++;
						tCount = 0;
						tPosicionBtnProducto.x = -1.5f;
						tPosicionBtnProducto.y -= 5f;
					}
					else
					{
						tPosicionBtnProducto.x = 1.5f;
					}
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		
		Drag tDRag = ProductContainer.GetComponent<Drag>();
		tDRag.setUpPosition(-0.5f);
		tDRag.setDownPosition(4f);
		
		_actualState = StoreState.StoreCustom;
		_game.getPet().createCustom();
	}
	
	/// <summary>
	/// Moustache grid with the same layout and a lower drag bound of 19.
	/// </summary>
	public void createStoreMoustaches()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Moustaches");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Moustaches");

		
		_bodyPet.SetActive(false);
		setActivePreviews(false);
		
		destroyContenedorChilds();
		
		_filas = 0;
		int tCount = 0;
		
		Vector3 tPosicionBtnProducto = new Vector3(-1.5f, 3f, -15.1f);
		
		MyStore.ProductMoustaches[] tMoustache;
		tMoustache = MyStore.Instance.getMoustache();
		
		for(int i = 0; i <tMoustache.Length; i ++)
		{
			if(tMoustache[i] != null)
			{
				if(tMoustache[i].IsFacebookProduct == false)
				{
					GameObject tGo;
					tGo = (GameObject)Instantiate(btn_storeMoustaches);
					tGo.transform.parent = ProductContainer;
					tGo.transform.localPosition = tPosicionBtnProducto;
					
					GameObject tMoustachesBody;
					tMoustachesBody = _game.getPrefablist().getMoustache(tMoustache[i]._moustacheType);
					tGo.GetComponent<BuyButtonMoustaches>().setObject(tMoustachesBody);
					
					bool tIslock;
					tIslock = tMoustache[i].LevelRequest <= PlayerPrefs.GetInt("level");
					if(tMoustache[i].Quantity > 0)
					{
						tIslock = true;
					}
					tGo.GetComponent<BuyButtonMoustaches>().setLock(!tIslock,tMoustache[i].LevelRequest);
					
					tCount ++;
					if(tCount == 2)
					{
						_filas ++;
						tCount = 0;
						tPosicionBtnProducto.x = -1.5f;
						tPosicionBtnProducto.y -= 5f;
					}
					else
					{
						tPosicionBtnProducto.x = 1.5f;
					}
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		
		Drag tDRag = ProductContainer.GetComponent<Drag>();
		tDRag.setUpPosition(-0.5f);
		tDRag.setDownPosition(19f);
		
		_actualState = StoreState.StoreMoustaches;
		_game.getPet().createMoustache();
	}

	/// <summary>
	/// A preview clears the product grid and shows the pet with only the chosen item drawn on it;
	/// the type is kept so a later buy knows which item to charge.
	/// </summary>
	public void previewHair(eHairs pHairType)
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Hair");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Hair");

		// setActivePreviews(true) leaves sprites as they are. The other overlay layers are empty
		// only because the grid build before this preview cleared them with
		// setActivePreviews(false).
		setActivePreviews(true);
		
		_actualState = StoreState.StoreHairPreview;
		destroyContenedorChilds();
		// goBuy reads _hairType later to decide what to charge for, so the preview has to store it
		// before the buy button can be used.
		_hairType = pHairType; 
		
		GameObject tHair;
		tHair = _game.getPrefablist().getHair(_hairType);
		
		// The sprite and colour are copied from the Hair component of the prefab without
		// instantiating it, so the item is drawn on the preview body and the live pet stays as it
		// is.
		_bodyPetHair.sprite = tHair.GetComponent<Hair>().getSprite().sprite;
		_bodyPetHair.color = tHair.GetComponent<Hair>().getSpriteColor();
		// The preview leaves the Drag bounds untouched, so the bounds of the previous grid stay in
		// force while the preview shows.
		_maxMovY = 0f;
		_maxMovYNeg = 0f;
	}

	public void previewHat(eHat pHatType)
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Hats");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Hats");

		// Same steps as the hair preview, drawing the hat layer from the prefab's Hat component
		// and storing _hatType for the buy.
		setActivePreviews(true);
		
		_actualState = StoreState.StoreHatPreview;
		destroyContenedorChilds();
		_hatType = pHatType; 
		
		GameObject tHair;
		tHair = _game.getPrefablist().getHat(_hatType);
		
		_bodyPetHat.sprite = tHair.GetComponent<Hat>().getSprite().sprite;
		_bodyPetHat.color = tHair.GetComponent<Hat>().getSpriteColor();
		_maxMovY = 0f;
		_maxMovYNeg = 0f;
	}


	public void previewCustom(eCustom pCustomType)
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Customes");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Customes");

		// Same steps as the hair preview, drawing the costume layer from the Custom component and
		// storing _customType.
		setActivePreviews(true);
		
		_actualState = StoreState.StoreCustomPreview;
		destroyContenedorChilds();
		_customType = pCustomType; 
		
		GameObject tCustom;
		tCustom = _game.getPrefablist().getCustom(_customType);
		
		_bodyPetCustom.sprite = tCustom.GetComponent<Custom>().getSprite().sprite;
		_bodyPetCustom.color = tCustom.GetComponent<Custom>().getSpriteColor();
		_maxMovY = 0f;
		_maxMovYNeg = 0f;
	}

	public void previewMoustache(eMoustaches pMoustacheType)
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Moustaches");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Moustaches");

		// Same steps as the hair preview, drawing the moustache layer from the Moustach component
		// and storing _moustacheType.
		setActivePreviews(true);
		
		_actualState = StoreState.StoreMoustachePreview;
		destroyContenedorChilds();
		_moustacheType = pMoustacheType; 
		
		GameObject tMoustacho;
		tMoustacho = _game.getPrefablist().getMoustache(_moustacheType);
		
		_bodyPetMoustache.sprite = tMoustacho.GetComponent<Moustach>().getSprite().sprite;
		_bodyPetMoustache.color = tMoustacho.GetComponent<Moustach>().getSpriteColor();
		_maxMovY = 0f;
		_maxMovYNeg = 0f;
	}
	
	public void previewGlasses(eGlasses pGlassesType)
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Glasses");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Glasses");

		
		// Same steps as the hair preview, drawing the glasses layer from the Glass component and
		// storing _glassType.
		setActivePreviews(true);
		
		_actualState = StoreState.StoreGlassPreview;
		destroyContenedorChilds();
		_glassType = pGlassesType; 
		
		GameObject tGlass;
		tGlass = _game.getPrefablist().getGlasses(_glassType);
		
		_bodyPetGlass.sprite = tGlass.GetComponent<Glass>().getSprite().sprite;
		_bodyPetGlass.color = tGlass.GetComponent<Glass>().getSpriteColor();
		_maxMovY = 0f;
		_maxMovYNeg = 0f;
	}

	public void previewEyelashes(eEyelash pEyelashesType)
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Eyelashes");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Eyelashes");


		// Same steps as the hair preview, drawing the eyelash layer from the Eyelashes component
		// and storing _eyelashType.
		setActivePreviews(true);
		
		_actualState = StoreState.StoreEyelashPreview;
		destroyContenedorChilds();
		_eyelashType = pEyelashesType; 
		
		GameObject tEyelashes;
		tEyelashes = _game.getPrefablist().getEyelash(_eyelashType);
		
		_bodyPetEyelashes.sprite = tEyelashes.GetComponent<Eyelashes>().getSprite().sprite;
		_bodyPetEyelashes.color = tEyelashes.GetComponent<Eyelashes>().getSpriteColor();
		_maxMovY = 0f;
		_maxMovYNeg = 0f;
	}
	
	public void previewClothes(eClothes pClothesType)
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Clothes");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Clothes");

		// Same steps as the hair preview, drawing the clothes layer from the Clothe component and
		// storing _clotheType.
		setActivePreviews(true);
		
		_actualState = StoreState.StoreClothesPreview;
		destroyContenedorChilds();
		_clotheType = pClothesType; 
		
		
		GameObject tClothe;
		tClothe = _game.getPrefablist().getClothe(_clotheType);
		
		_bodyPetClothes.sprite = tClothe.GetComponent<Clothe>().getSprite().sprite;
		_bodyPetClothes.color = tClothe.GetComponent<Clothe>().getSpriteColor();
		_maxMovY = 0f;
		_maxMovYNeg = 0f;
	}
	
	/// <summary>
	/// Only hair, glasses, clothes and moustaches have an unequip case; the other categories fall
	/// through unchanged.
	/// </summary>
	private void unequipObject()
	{
		// Each case first clears the equipped item in MyStore and then has the pet rebuild that
		// layer, so the pet follows the store's state.
		switch(_actualState)
		{
		case StoreState.StoreHair:
			MyStore.Instance.unequipHair();
			_game.getPet().createHair();
			break;
			
		case StoreState.StoreGlasses:
			MyStore.Instance.unequipGlasses();
			_game.getPet().createGlasses();
			break;
			
			
		case StoreState.StoreClothe:
			MyStore.Instance.unequipClothe();
			_game.getPet().createClothe();
			break;
			
		case StoreState.StoreMoustaches:
			MyStore.Instance.unequipMoustache();
			_game.getPet().createMoustache();
			break;
		}
	}
	
	/// <summary>
	/// The room is put back in its normal state only when the wardrobe was not opened from the
	/// general store; in both cases the drag lock is released and this object is destroyed.
	/// </summary>
	private void closeInventory()
	{
		// The scene is read and dragging turned back on before the room is restored. Destroy takes
		// effect at the end of the frame, and OnDestroy then removes the ad listener.
		eScene tScene = Configuration.Instance.getScene();
		
		Configuration.Instance.setCanDrag(true);
		if(generalStore == false)
		{
			switch(tScene)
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
			}
		}

		Destroy(gameObject);
	}
	
	/// <summary>
	/// Unlike closeInventory, closing always restores the current room, even when opened from the
	/// general store.
	/// </summary>
	private void close()
	{
		// Used only by the close button. Unlike back, it never spawns the general store again.
		eScene tScene = Configuration.Instance.getScene();
		
		Configuration.Instance.setCanDrag(true);
		switch(tScene)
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
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Hiding the previews also clears every preview sprite, so an item from an earlier preview
	/// cannot stay drawn on the pet.
	/// </summary>
	private void setActivePreviews(bool pValue)
	{
		// Sprites are cleared only on hide. Showing reuses whatever the preview method assigns
		// right after this call.
		if(pValue == false)
		{
			_bodyPetHair.sprite = null;
			_bodyPetHat.sprite = null;
			_bodyPetMoustache.sprite = null;
			_bodyPetGlass.sprite = null;
			_bodyPetClothes.sprite = null;
			_bodyPetCustom.sprite = null;
			_bodyPetEyelashes.sprite = null;
		}
		// One flag drives the cancel button, the pet body, the buttons container and the buy
		// button, so they appear and disappear together.
		_cancelBuy.SetActive(pValue);
		_bodyPet.SetActive(pValue);
		_BuyButtonsContainer.SetActive(pValue);
		_Buy.SetActive(pValue);
	}

	public void setHairType(eHairs pHairType)
	{
		// The grid never stores a type itself, so a purchase made through the level-request popup
		// from the hair grid relies on this setter having recorded the chosen hair first.
		_hairType = pHairType;
	}

	public void setHatType(eHat pHatType)
	{
		_hatType = pHatType;
	}

	public void setCustomType(eCustom pCustomType)
	{
		_customType = pCustomType;
	}
	
	public void setGlassType(eGlasses pGlassType)
	{
		_glassType = pGlassType;
	}

	public void setEyelashesType(eEyelash pType)
	{
		_eyelashType = pType;
	}
	
	public void setclotheType(eClothes pClothesType)
	{
		_clotheType = pClothesType;
	}
	
	public void setMoustacheType(eMoustaches pMoustacheType)
	{
		_moustacheType = pMoustacheType;
	}
	
	private void buyHair()
	{
		// With the level-request popup open, the branch below charges _priceLevelRequest instead
		// of the product's own Price; goBuyLevelRequest reaches this with the grid state, goBuy
		// with the preview state.
		if(_popupLevelRequest.activeSelf == false)
		{
			// The product entry is fetched again on every buy. Its Price decides affordability
			// here, and its Quantity, read after Buy, shows whether the sale went through.
			MyStore.ProductHair tHair = MyStore.Instance.getHair(_hairType);

			// The coin balance has to cover the full price; an exact match is enough.
			if(tHair.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				// The transaction carries the price, a factor of 1, the product, the coin currency
				// and a true flag. Buy acts on this same product object, whose Quantity is checked
				// next.
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(tHair.Price,1f,tHair,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				
				// The item is equipped and the grid rebuilt only when the purchase raised Quantity
				// above zero; otherwise the screen stays as it is without any message.
				if(tHair.Quantity > 0f)
				{
					MyStore.Instance.equipHair(_hairType);
					_game.getPet().createHair();
					// Rebuilding the hair grid also hides the preview and sets the state back to
					// StoreHair, so after buying from a preview the player lands on the hair grid.
					createStoreHair();
					
					// One step is added to an incremental achievement for each successful hair
					// purchase.
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();
					// Scrolling is turned back on, undoing the lock from the level-request or
					// preview flow.
					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				// Not enough coins: the in-app store takes priority, then a rewarded ad if one is
				// loaded, otherwise the no-money notice. With both options off, nothing is shown
				// and dragging is simply re-enabled.
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
		else
		{
			// Same flow as above, except that the compared and charged amount is
			// _priceLevelRequest; an item priced 300 needs 2299 coins here.
			MyStore.ProductHair tHair = MyStore.Instance.getHair(_hairType);
			
			if(_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(_priceLevelRequest,1f,tHair,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				
				if(tHair.Quantity > 0f)
				{
					MyStore.Instance.equipHair(_hairType);
					_game.getPet().createHair();
					createStoreHair();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Each hair button rebuilds itself from the store data, for example after coins or ownership
	/// change while the grid is visible.
	/// </summary>
	public void RefreshButtonsHair()
	{
		int tCount = ProductContainer.childCount;
		for(int i = 0; i < tCount; i ++)
		{
			GameObject tGo = ProductContainer.GetChild(i).gameObject;
			// Children without a BuyButtonHair, such as category buttons or the kept PonterDrag
			// child, are skipped, so calling this on another grid changes nothing.
			if(tGo.GetComponent<BuyButtonHair>())
			{
				tGo.GetComponent<BuyButtonHair>().createButton();
			}
		}
	}

	private void buyHat()
	{
		if(_popupLevelRequest.activeSelf == false)
		{
			// Same two branches as buyHair, for the stored _hatType, with the same fallback order
			// when coins run short.
			MyStore.ProductHat tHair = MyStore.Instance.getHat(_hatType);
			
			if(tHair.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(tHair.Price,1f,tHair,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				
				if(tHair.Quantity > 0f)
				{
					MyStore.Instance.equipHat(_hatType);
					_game.getPet().createHair();
					// GetComponentInParent starts its search on this object, so it returns this
					// same InventoryClothes and rebuilds this screen's hat grid.
					GetComponentInParent<InventoryClothes>().createStoreHat();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();
					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
		else
		{
			MyStore.ProductHat tHair = MyStore.Instance.getHat(_hatType);
			
			if(_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(_priceLevelRequest,1f,tHair,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				
				if(tHair.Quantity > 0f)
				{
					MyStore.Instance.equipHat(_hatType);
					_game.getPet().createHair();
					GetComponentInParent<InventoryClothes>().createStoreHat();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	private void buyMoustache()
	{
		if(_popupLevelRequest.activeSelf == false)
		{
			// Same two branches as buyHair. On success the moustache is equipped, the pet's
			// moustache layer rebuilt and the moustache grid shown again.
			MyStore.ProductMoustaches tMoustache = MyStore.Instance.getMoustache(_moustacheType);
			if(tMoustache.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(tMoustache.Price,1f,tMoustache,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tMoustache.Quantity > 0f)
				{
					MyStore.Instance.equipMoustaches(_moustacheType);
					_game.getPet().createMoustache();
					
					GetComponentInParent<InventoryClothes>().createStoreMoustaches();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();
					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
		else
		{
			MyStore.ProductMoustaches tMoustache = MyStore.Instance.getMoustache(_moustacheType);
			if(_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(_priceLevelRequest,1f,tMoustache,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tMoustache.Quantity > 0f)
				{
					MyStore.Instance.equipMoustaches(_moustacheType);
					_game.getPet().createMoustache();
					
					GetComponentInParent<InventoryClothes>().createStoreMoustaches();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
	}
	
	private void buyGlass()
	{
		if(_popupLevelRequest.activeSelf == false)
		{
			// Same two branches as buyHair. On success the glasses are equipped, the pet's glasses
			// layer rebuilt and the glasses grid shown again.
			MyStore.ProductGlasses tGlass = MyStore.Instance.getGlasses(_glassType);
			if(tGlass.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(tGlass.Price,1f,tGlass,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tGlass.Quantity > 0f)
				{
					MyStore.Instance.equipGlasses(_glassType);
					_game.getPet().createGlasses();
					
					GetComponentInParent<InventoryClothes>().createStoreGlasses();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();
					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
		else
		{
			MyStore.ProductGlasses tGlass = MyStore.Instance.getGlasses(_glassType);
			
			if(_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(_priceLevelRequest,1f,tGlass,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tGlass.Quantity > 0f)
				{
					MyStore.Instance.equipGlasses(_glassType);
					_game.getPet().createGlasses();
					
					GetComponentInParent<InventoryClothes>().createStoreGlasses();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	private void buyEyelashes()
	{
		if(_popupLevelRequest.activeSelf == false)
		{
			// Same two branches as buyHair. On success the eyelashes are equipped, the pet's
			// eyelash layer rebuilt and the eyelash grid shown again.
			MyStore.ProductEyelash tEyelashe = MyStore.Instance.getEyelash(_eyelashType);
			if(tEyelashe.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
				= new Market.TransactionVirtual(tEyelashe.Price,1f,tEyelashe,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tEyelashe.Quantity > 0f)
				{
					MyStore.Instance.equipEyelashes(_eyelashType);
					_game.getPet().createEyelashes();
					
					GetComponentInParent<InventoryClothes>().createStoreEyelash();
					
					_game.playBuySound();
					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
		else
		{
			MyStore.ProductEyelash tEyelashe = MyStore.Instance.getEyelash(_eyelashType);
			if(_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
				= new Market.TransactionVirtual(_priceLevelRequest,1f,tEyelashe,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tEyelashe.Quantity > 0f)
				{
					MyStore.Instance.equipEyelashes(_eyelashType);
					_game.getPet().createEyelashes();
					
					GetComponentInParent<InventoryClothes>().createStoreEyelash();
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
	}
	
	private void buyClothes()
	{
		if(_popupLevelRequest.activeSelf == false)
		{
			// Same two branches as buyHair. On success the clothes are equipped, the pet's clothes
			// layer rebuilt and the clothes grid shown again.
			MyStore.ProductClothes tClothe = MyStore.Instance.getClothe(_clotheType);
			if(tClothe.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(tClothe.Price,1f,tClothe,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tClothe.Quantity > 0f)
				{
					MyStore.Instance.equipClothe(_clotheType);
					_game.getPet().createClothe();
					
					GetComponentInParent<InventoryClothes>().createStoreClothes();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();
					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
		else
		{
			MyStore.ProductClothes tClothe = MyStore.Instance.getClothe(_clotheType);
			if(_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(_priceLevelRequest,1f,tClothe,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tClothe.Quantity > 0f)
				{
					MyStore.Instance.equipClothe(_clotheType);
					_game.getPet().createClothe();
					
					GetComponentInParent<InventoryClothes>().createStoreClothes();
					
					BxAds.GetInstance().GPUnlockIncrementalAchievement(string.Empty,1);
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	private void buyCustom()
	{
		if(_popupLevelRequest.activeSelf == false)
		{
			// Same two branches as buyHair. On success the costume is equipped, the pet's costume
			// layer rebuilt and the costume grid shown again.
			MyStore.ProductCustom tCustom = MyStore.Instance.getCustom(_customType);
			if(tCustom.Price <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(tCustom.Price,1f,tCustom,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tCustom.Quantity > 0f)
				{
					MyStore.Instance.equipCustom(_customType);
					_game.getPet().createCustom();
					
					GetComponentInParent<InventoryClothes>().createStoreCustom();
					
					// Costumes use a single achievement unlock, while the other categories add one
					// step to an incremental achievement.
					BxAds.GetInstance().GPUnlockAchievement(string.Empty);
					
					_game.playBuySound();
					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
		else
		{
			MyStore.ProductCustom tCustom = MyStore.Instance.getCustom(_customType);
			if(_priceLevelRequest <= MyStore.Instance.FindCurrency("coin").Stock)
			{
				Market.TransactionVirtual tCurrenttransaction 
					= new Market.TransactionVirtual(_priceLevelRequest,1f,tCustom,MyStore.Instance.FindCurrency("coin"),true);
				MyStore.Instance.Buy(tCurrenttransaction);
				if(tCustom.Quantity > 0f)
				{
					MyStore.Instance.equipCustom(_customType);
					_game.getPet().createCustom();
					
					GetComponentInParent<InventoryClothes>().createStoreCustom();
					
					BxAds.GetInstance().GPUnlockAchievement(string.Empty);
					
					_game.playBuySound();

					_drag.gameObject.SetActive(true);
				}
			}
			else
			{
				if(Configuration.Instance.getStoreInap() == true)
				{
					openPopupStore(true);
					_drag.gameObject.SetActive(false);
				}
				else
				{
					if(Configuration.Instance.getShowRewardedAds() == true)
					{
						if(BxAds.GetInstance().IsRewardedAdAvailableToShow() == true)
						{
							openRewordAds(true);
							_drag.gameObject.SetActive(false);
						}
						else
						{
							openNoMoney(true);
							_drag.gameObject.SetActive(false);
						}
					}
					else
					{
						_drag.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	public void openPopupLevelRequest(int price)
	{
		// The level-locked price is the item's own price plus 1999 coins; a price of 500 gives
		// 2499, which is shown on the popup and later charged by the buy methods.
		_priceLevelRequest = price + 1999;
		// The popup is shown before its LevelRequestPopup is given the price. Scrolling stays off
		// until a buy, a cancel or back closes the popup.
		_popupLevelRequest.SetActive(true);
		_popupLevelRequest.GetComponent<LevelRequestPopup>().setPrice(_priceLevelRequest);
		_drag.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each popup turns scrolling off while it is open and back on when it closes; opening the
	/// store also hides the level-request popup so the two never stack.
	/// </summary>
	public void openPopupStore(bool pValue)
	{
		// _move takes the open flag, so closing the popup also clears any scroll flag left from
		// before.
		_move = pValue;
		_popupOpenStore.SetActive(pValue);
		_drag.gameObject.SetActive(!pValue);
		
		if(pValue == true)
		{
			_popupLevelRequest.SetActive(false);
		}
	}

	/// <summary>
	/// The in-app store is placed as a child, 3 units closer on z than this screen, and it cannot
	/// exit by itself.
	/// </summary>
	private void openStoreIap()
	{
		// Closing the popup first turns scrolling back on, so dragging is enabled while the store
		// screen is open.
		openPopupStore(false);
		GameObject tInventoryStoreIap;
		// The store is spawned at z -30 and then parented. The localPosition set afterwards
		// replaces the spawn position.
		tInventoryStoreIap = (GameObject)Instantiate(_game.getPrefablist().getInventoryStoreIAp(),new Vector3(0f,0.4f,-30f),Quaternion.identity);
		_popupLevelRequest.SetActive(false);
		tInventoryStoreIap.transform.parent = transform;
		// transform.position is used as a local offset. With this screen at world (0, 0.4, -14)
		// and unrotated and unscaled, the local position is (0, 0.4, -17), which puts the store at
		// world (0, 0.8, -31).
		tInventoryStoreIap.transform.localPosition = transform.position - new Vector3(0,0,3);
		tInventoryStoreIap.GetComponent<StoreIap>().setCanExit(false);
	}
	
	/// <summary>
	/// The time the popup was shown is saved in "DatePopupFacebook", and while the popup is open
	/// the flag keeps back navigation from leaving the screen.
	/// </summary>
	public void openPopupLoginFacebook()
	{
		GameObject tPopupLogin;
		tPopupLogin = (GameObject)Instantiate(_game.getPrefablist().getPopupLoginFacebook(), new Vector3(0f,0f,-46f),Quaternion.identity);
		
		DateTime tDate = DateTime.Now;
		// DateTime.ToString uses the current culture's format, so code that reads this key back
		// has to parse it with the same culture.
		PlayerPrefs.SetString("DatePopupFacebook",tDate.ToString());
		
		tPopupLogin.transform.parent = transform;
		// Setting the flag also turns scrolling off while the login popup is open.
		setActiveOpenPopupLoginFacebook(true);

		tPopupLogin.GetComponent<PopupLoginFacebook>().setStoreClothes();
	}

	public void openRewordAds(bool pValue)
	{
		// Same open and close pattern as openPopupStore. Opening also hides the level-request
		// popup and writes the reward amount into the popup's price display.
		_move = pValue;
		_popupShowRewardedAds.SetActive(pValue);
		_drag.gameObject.SetActive(!pValue);
		
		if(pValue == true)
		{
			_popupLevelRequest.SetActive(false);
			// The rewarded-ad popup reuses the price display to show the 500-coin reward, the same
			// amount added in RewardedAd.
			_popupShowRewardedAds.GetComponent<LevelRequestPopup>().setPrice(Common.CoinsRewarded);
		}
	}

	public void openNoMoney(bool pValue)
	{
		// This clears canClose before the release handler checks it, so the same tap that opens
		// the notice cannot close it straight away.
		canClose = false;
		// Scrolling is turned off while the notice shows and back on when it closes; opening it
		// also hides the level-request popup.
		_move = pValue;
		_popupNoMoney.SetActive(pValue);
		_drag.gameObject.SetActive(!pValue);
		
		if(pValue == true)
		{
			_popupLevelRequest.SetActive(false);
		}
	}

	/// <summary>
	/// The ad listener added in Start is removed here, so no ad callback reaches a destroyed
	/// screen.
	/// </summary>
	void OnDestroy()
	{
		// Destroying this screen through closeInventory or close always passes through here.
		BxAds.GetInstance().RemoveListener(this);
	}
	
	public void setActiveOpenPopupLoginFacebook(bool pValue)
	{
		// Calling this with false clears the block on back navigation and turns scrolling back on.
		_openPopupLoginFacebook = pValue;
		_drag.gameObject.SetActive(!pValue);
	}

	/// <summary>
	/// These ad callbacks have empty bodies, so the matching ad events change nothing on this
	/// screen.
	/// </summary>
	public void onAdLoadClosed()
	{
		
	}
	
	public void onAdWinClosed()
	{
		
	}
	
	public void onAdLoseClosed()
	{
		
	}
	
	public void onAdExitClosed()
	{
		
	}
	
	/// <summary>
	/// Only the rewarded-ad close gives coins; the other ad callbacks are left empty.
	/// </summary>
	public void onAdRewardedClosed()
	{
		// Coins are granted only when the rewarded ad closes, not when the yes button is tapped.
		RewardedAd();
	}

	private void RewardedAd()
	{
		// The popup closes first, which turns scrolling back on. The coin stock is then raised by
		// the fixed 500, which is not read from Common.CoinsRewarded.
		openRewordAds(false);
		// Each finished rewarded ad adds 500 coins directly to the coin balance and closes the
		// reward popup.
		MyStore.Instance.FindCurrency("coin").Stock += 500f;
	}
	
}
