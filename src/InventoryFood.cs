/*
 * Drives a food store panel: it shows a grid of food category buttons, then a priced list of foods
 * for the chosen category, and it reads raw touches and the Escape key. Each touch is cast into
 * the scene through the camera named "Main Camera" for the close and back buttons and through
 * "Store Camera" for the popups and category buttons. Touch start arms a flag and touch end acts
 * only if that flag is still set, and a vertical move of more than 20 pixels cancels a pending
 * store tap. _actualState records which list is showing, so Escape and the back button step from a
 * food list back to categories before closing. Buying a level-locked food costs 1999 coins; when
 * coins are short, the Configuration flags choose a store, rewarded-ad or no-money popup. A
 * finished rewarded ad arrives through the listener callbacks and adds coins.
 */
using UnityEngine;
using BxLib.BxAds;

public class InventoryFood : MonoBehaviour,IBXListener {

	[SerializeField]
    private Transform ProductContainer;

	[SerializeField]
    private GameObject InventoryButtons, BuyButtons;

	[SerializeField]
    private GameObject btn_close,btn_back;

	[SerializeField]
    private TextMesh tx_title, tx_titleRU;
	
	[SerializeField]
	private GameObject _popupLevelRequest, btn_buyLevelRequest, btn_cancelLevelRequest;
	
	[SerializeField]
	private GameObject _popupOpenStore, btn_yesStore,btn_noStore;

	[SerializeField]
	private Drag _drag;

	[SerializeField]
	private GameObject _popupShowRewardedAds, btn_yesRewarded, btn_noRewarded;

	/// <summary>
	/// Food chosen in createPopupLevelRequest; buyLevelRequest reads it later to know what to buy.
	/// </summary>
	private eFoods _foodType;
	/// <summary>
	/// Category of the list now showing, so buyLevelRequest can rebuild the same list after a
	/// purchase.
	/// </summary>
	private eFoodsClass _class;

	private VirtualPetGame _game;

	/// <summary>
	/// Count of full rows placed by the last layout pass; a part-filled last row is not counted.
	/// </summary>
	private int _filas;
	
	/// <summary>
	/// Screen y of the touch that armed _move; OnPointerMoved measures the drag distance from it.
	/// </summary>
	private float _posY;
	
	private float _movY;
	
	private float _maxMovY;
		
	private float _maxMovYNeg;
	
	/// <summary>
	/// While true, vertical finger travel is compared with _posY to tell a scroll from a tap.
	/// </summary>
	private bool _move;

	/// <summary>
	/// PurchasedItems is set only by createInventory, Categorys by createFoodsCategorys and Store
	/// by createStoreWithClass.
	/// </summary>
	private enum StoreState
	{
		PurchasedItems,Categorys,Store
	};
    
	/// <summary>
	/// When true, closing this panel from the purchased-items state creates the general store
	/// prefab again.
	/// </summary>
	private bool generalStore;

    [SerializeField]
    private GameObject _popupNoMoney, btn_AcceptNoMoney;

    private StoreState _actualState;
    /// <summary>
    /// Set on touch start over the close or back button and needed again on touch end, so a tap
    /// counts only if it starts and ends on the button.
    /// </summary>
    private bool canClose = false;
	/// <summary>
	/// Same pattern for popup and category buttons, with one difference: OnPointerMoved clears it
	/// once the finger drags, so scrolling the list does not select a category.
	/// </summary>
	private bool canClosePopup = false;

	public void isGeneralStore(bool pValue)
	{
		generalStore = pValue;
	}


	// Use this for initialization
	void Start () 
	{
		// Registers for ad callbacks; OnDestroy removes the same listener, so the two calls must
		// stay paired.
		BxAds.GetInstance().AddListener(this);

		Configuration.Instance.setCanDrag(false);
      
		_game = FindObjectOfType<VirtualPetGame>();
		// The panel always opens on the category grid, whatever state it was in before.
		createFoodsCategorys();
        // Tells the active room it is under the store; closeInventory makes the matching
        // setInScene call on the way out.
        switch (Configuration.Instance.getScene())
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
        string lanStore = BxAds.GetInstance().GetApplicationLanguage();

        // Only the first two letters are compared, so "ru-RU" gives "ru"; a language string
        // shorter than two characters falls back to "en".
        if (lanStore.Length < 2)
        {
            lanStore = "en";
        }
        else
        {
            lanStore = lanStore.Substring(0,2);
        }
		if(lanStore != "ru")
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
		
	
	// Update is called once per frame
	void Update () 
	{
		// Keeps the panel at x = 0 every frame and leaves y and z as they are.
		transform.position = new Vector3(0,transform.position.y,transform.position.z);
        leerTouch();
    }
	
    private void leerTouch()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            // Escape first closes the topmost popup. If the open-store popup is not showing, it
            // closes the level popup, and only with neither popup showing does it navigate.
            if (!_popupOpenStore.activeSelf)
            {
                if (!_popupLevelRequest.activeSelf)
                {
                    switch (_actualState)
                    {
						case StoreState.PurchasedItems:

							if(!generalStore)
							{
                            	closeInventory();
							}
							else
							{
								GameObject _general = (GameObject)Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0f, 0.4f, -25f), Quaternion.identity);
							    _general.transform.parent = transform.parent;
								closeInventory();
							}	
                            break;
                        case StoreState.Categorys:
                            closeInventory();
                            break;
                        case StoreState.Store:
                            // From a food list, Escape goes back to the category grid and does not
                            // close.
                            createFoodsCategorys();

                            break;
                    }
                }
                else
                {
                    _popupLevelRequest.SetActive(false);
                }
            }
            else
            {
                // Reached only while the open-store popup is showing. Which popup gets hidden
                // depends on the Configuration flags, in the same order that buyLevelRequest uses
                // to choose one.
                if (Configuration.Instance.getStoreInap())
                {
                    openPopupStore(false);
                }
                else if (Configuration.Instance.getShowRewardedAds())
                {
                    openRewordAds(false);
                }
                else
                {
                    openNoMoney(false);
                }
            }
        }


		// Touch positions are in screen pixels with z left at 0. Stationary touches go to
		// OnPointerMoved as well, so the drag test runs every frame the finger is down.
		foreach (Touch t in Input.touches)
		{
			Vector3 pos = Vector3.zero;
			pos.x = t.position.x;
			pos.y = t.position.y;
			
			if(t.phase == TouchPhase.Began)
			{
				OnPointerBegan(pos);
			}			
			if(t.phase == TouchPhase.Ended)
			{
				
				OnPointerEnded(pos);
			}
			if(t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)
			{
				OnPointerMoved(pos);
				
			}
			
		}

	}
	
	
	private void OnPointerBegan(Vector3 position)
	{
        foreach (Camera cams in Camera.allCameras)
        {
			// Each camera with this name gets its own 2D raycast of length 20 along its screen
			// ray; a name that matches no camera means no hits on that layer.
			if (cams.name == ("Main Camera"))
			{               
                Ray ray = cams.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit)
                {

                    GameObject obj = hit.transform.gameObject;
					
					// A touch on the list background starts drag tracking only and sets no button
					// flag.
					if(obj.tag == "Container")
					{						
						_move = true;
						_posY = position.y;
						
					}
					
					
					
					if(obj == btn_close)
					{				
                        _game.playClickSound();
                        canClose = true;
                    }
					if(obj == btn_back)
					{				
                        _game.playClickSound();
                        canClose = true;
                    }
                }
            }
			if (cams.name == ("Store Camera"))
			{               
                Ray ray = cams.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit)
                {
                    GameObject obj = hit.transform.gameObject;
					
					if(obj == btn_buyLevelRequest)
					{
						_game.playClickSound();
						canClosePopup = true;
					}
					
					if(obj == btn_cancelLevelRequest)
					{
						_game.playClickSound();
						canClosePopup = true;
					}
					
					if(obj == btn_yesStore)
					{
						_game.playClickSound();
						canClosePopup = true;
					}
					if(obj == btn_noStore)
					{
						_game.playClickSound();
						canClosePopup = true;
					}
                    if (obj == btn_noRewarded)
                    {
                        _game.playClickSound();
                        canClosePopup = true;
                    }
                    if (obj == btn_yesRewarded)
                    {
                        _game.playClickSound();
                        canClosePopup = true;
                    }
                    if (obj == btn_AcceptNoMoney)
                    {
                        _game.playClickSound();
                        canClosePopup = true;
                    }
					
					// A category press also starts drag tracking, because the same touch may turn
					// out to be a scroll; OnPointerMoved then clears canClosePopup.
					if (obj.tag == "CategoryButton") 
					{                     
                        _game.playClickSound();
                        _posY = position.y;
						_move = true;
						canClosePopup = true;
                   }
                }
            }			



		}
	}
	
	
	private void OnPointerMoved(Vector3 position)
	{
		if(_move)
		{			
			// Example: a touch that began at y = 300 and is now at y = 325 gives 300 - 325 = -25,
			// below -20, so the pending tap is cancelled; at y = 315 the difference is -15 and the
			// tap survives.
			if((_posY - position.y) > 20  || (_posY - position.y) < -20)
			{
				canClosePopup = false;
			}	
		}
		
	}
	
	private void OnPointerEnded(Vector3 position)
	{
		foreach(Camera cams in Camera.allCameras)
		{

			if (cams.name == ("Store Camera"))
			{               
                Ray ray = cams.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit)
                {
                    GameObject obj = hit.transform.gameObject;
					
					// The action runs only if the button was armed on touch start and no drag
					// cancelled it; ending over any hit object ends drag tracking.
					if(canClosePopup)
					{
						if (obj.tag == "CategoryButton")
						{
                            // The category comes from the BtnFoodsCategory component on the
                            // pressed button and is kept in _class for later rebuilds.
                            _class = obj.gameObject.GetComponent<BtnFoodsCategory>().getFoodClass();
                            createStoreWithClass(_class);
                        }
						
						if(obj == btn_buyLevelRequest)
						{
							buyLevelRequest();
						}
						
						if(obj == btn_cancelLevelRequest)
						{
							closePopUp();
							_drag.gameObject.SetActive(true);
						}
						
						if(obj == btn_noStore)
						{
							openPopupStore(false);
							activeDrag(true);
						}
                        if (obj == btn_noRewarded)
                        {
                            openRewordAds(false);
                            activeDrag(true);
                        }
                        if (obj == btn_AcceptNoMoney)
                        {
                            openNoMoney(false);
                            activeDrag(true);
                        }

                        if (obj == btn_yesStore)
						{
							openPopupStore(false);
							
							activeDrag(true);
                            // Creates the in-app store as a child of this panel at z = -30 and
                            // tells it not to offer exit.
                            GameObject sIap = (GameObject)Instantiate(_game.getPrefablist().getInventoryStoreIAp(), new Vector3(0f, 0.4f, -30f), Quaternion.identity);
                            sIap.transform.parent = this.transform;
                            sIap.GetComponent<StoreIap>().setCanExit(false);
                            
						}
                        if (obj == btn_yesRewarded)
                        {
                            // Only the reward amount is set and the ad started here. The coins are
                            // added later in RewardedAd, when the rewarded ad reports that it
                            // closed.
                            BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
                            BxAds.GetInstance().ShowRewardedAd();

                        }
                    }
					_move = false;
					
				

                }
				// Cleared after every store-camera pass, even when the raycast hits nothing, so
				// each armed tap is used at most once.
				canClosePopup = false;
            }
			
			if (cams.name == ("Main Camera"))
			{               
                Ray ray = cams.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit)
                {
                    GameObject obj = hit.transform.gameObject;
					
					if(canClose)
					{
						if(obj == btn_close)
						{				
							closeInventory();
						}
						
						if(obj == btn_back)
						{				
                            // The back button follows the same rules as Escape: from a food list
                            // it returns to the category grid, and from any other state it closes.
                            switch (_actualState)
                            {
                                case StoreState.PurchasedItems:
                                    closeInventory();
                                    break;
                                case StoreState.Categorys:
                                    closeInventory();
                                    break;
                                case StoreState.Store:
                                    createFoodsCategorys();

                                    break;
                            }
                        }
                    }
                }
                // Cleared after every main-camera pass, so an armed close tap that ends off the
                // button is dropped.
                canClose = false;
            }
		}
	}		


	public void activeDrag(bool pValue)
	{
		_drag.gameObject.SetActive(pValue);
	}
	
	
	private void closeInventory()
	{
		if(Configuration.Instance.getScene() == eScene.kitchen)
		{	
			// Requires this panel's parent to carry a Kitchen component when the scene is the
			// kitchen.
			transform.parent.GetComponent<Kitchen>().refreshInventory();
		}
		
		eScene scene = Configuration.Instance.getScene();
        Configuration.Instance.setCanDrag(true);

        switch(scene)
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
        Configuration.Instance.setCanDrag(true);

        // Unity's Destroy takes effect at the end of the frame, so the lines after it still run
        // with this object's transform and parent.
        Destroy(gameObject);

		if(generalStore)
		{
			GameObject _general = (GameObject)Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0f, 0.4f, -14f), Quaternion.identity);
		    _general.transform.parent = transform.parent;
			
		}
	}

	private void createInventory()
	{
		tx_title.text = BxAds.GetInstance().GetLanguageValue("Fridge");
		tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Fridge");
        _actualState = StoreState.PurchasedItems;

        ProductContainer.position = new Vector3(0f,0f,0f);
		int num = ProductContainer.childCount;
		for(int i = 0;i<num;i++)
		{


			// Removal is deferred, so the loop can index children up to the childCount read before
			// it.
			Destroy(ProductContainer.GetChild(i).gameObject);
		}

		_posY = 0;
		_movY = 0;
		int columna = 0;
		_filas=0;
		
        MyStore.ProductFood[] listFood = MyStore.Instance.getFood();
		Vector3 pos = new Vector3(-2,4.5f,-14.1f);
        for (int i = 0; i<listFood.Length; i++) 
		{
            if (listFood[i] != null)
            {
                GameObject butContainer = (GameObject)Instantiate(InventoryButtons);
                butContainer.transform.parent = ProductContainer;
                butContainer.transform.position = pos;
                butContainer.GetComponent<InventoryButton>().setObject(_game.getPrefablist().getFood(listFood[i]._foodType));
                butContainer.GetComponent<InventoryButton>().setText((int)listFood[i].Quantity);

				bool _isLock = false; 
				if(listFood[i].LevelRequest > PlayerPrefs.GetInt("level"))
				{
					_isLock = true;
				}
				
				if(listFood[i].BuyLevelRequest)
				{
					_isLock = false;
				}
				
				butContainer.GetComponent<BuyButtonFood>().setLock(_isLock,listFood[i].LevelRequest);

                columna++;

                if (columna == 3)
                {
                    _filas++;
                    columna = 0;
                    pos.x = -2;
                    pos.y = pos.y - 2;

                }
                else
                {
                    pos.x = pos.x + 2;
                }
            }
            else
            {
                break;
            }
		}

		if(_filas > 4)
		{
			_maxMovY = 1*_filas;
		}
		else
		{
			_maxMovY = 0;
		}	
		
		_maxMovYNeg = 0;

        Drag drag = ProductContainer.GetComponent<Drag>();
        drag.setUpPosition(0);
        drag.setDownPosition(0);

    }
	
	/// <summary>
	/// Clears the list container but keeps the child named "PonterDrag". The count is read once,
	/// which works because Destroy does not remove children right away.
	/// </summary>
	private void destroyContenedorChilds()
	{
		int num = ProductContainer.childCount;
		
		for(int i = 0;i<num;i++)
		{			
			GameObject hijo = ProductContainer.GetChild(i).gameObject;
			if(hijo.name != "PonterDrag")
			{
				Destroy(hijo);
			}
		}
	}

    
	/// <summary>
	/// Lays out every category button prefab in two columns at x = -1.5 and 1.5, with rows 2.2
	/// apart starting at y = 4. Example with five buttons: (-1.5,4), (1.5,4), (-1.5,1.8),
	/// (1.5,1.8), (-1.5,-0.4), which leaves _filas at 2. The scroll limits are set to 0, so this
	/// grid does not scroll.
	/// </summary>
	private void createFoodsCategorys()
    {
        tx_title.text = BxAds.GetInstance().GetLanguageValue("Food");
        tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Food");
        _actualState = StoreState.Categorys  ;
		
        // The container is put back to the origin before the new buttons are placed in world
        // coordinates.
        ProductContainer.position = new Vector3(0f, 0f, 0f);

        destroyContenedorChilds();

        _posY = 0;
        _movY = 0;
        int columna = 0;
        _filas = 0;

        Vector3 pos = new Vector3(-1.5f, 4, -14.1f);
        
        GameObject[] fCaregory = _game.getPrefablist().getBtnsFoodsCategorys();

        for (int i = 0; i < fCaregory.Length; i++)
        {         
            GameObject clone = (GameObject)Instantiate(fCaregory[i]);
            clone.transform.parent = ProductContainer;
            clone.transform.position = pos;       
            columna++;

            if (columna == 2)
            {
                _filas++;
                columna = 0;
                pos.x = -1.5f;
                pos.y = pos.y - 2.2f;

            }
            else
            {
                pos.x = 1.5f;
            }
        }

        if (_filas > 4)
        {
            _maxMovY = 1 * _filas;
        }
        else
        {
            _maxMovY = 0;
        }

        _maxMovYNeg = 0;

        Drag drag = ProductContainer.GetComponent<Drag>();
        drag.setUpPosition(0);
        drag.setDownPosition(0);

    }

    /// <summary>
    /// Builds the buy list for one category. Before clearing the old children it sets the scroll
    /// limits and title for that category; categories outside this switch keep their previous
    /// limits and title.
    /// </summary>
    private void createStoreWithClass(eFoodsClass pClass)
    {

		Drag drag = ProductContainer.GetComponent<Drag>();
		
		switch(pClass)
		{
			case eFoodsClass.Bombones:			
				drag.setUpPosition(-0.1f);
    			drag.setDownPosition(1.3f);
				tx_title.text = BxAds.GetInstance().GetLanguageValue("Chocolate");
				tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Chocolate");
			break;
			case eFoodsClass.Fruta:			
				drag.setUpPosition(-0.1f);
    			drag.setDownPosition(5.3f);				
				tx_title.text = BxAds.GetInstance().GetLanguageValue("Fruit");
				tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Fruit");
			break;
			case eFoodsClass.Bebida:
				drag.setUpPosition(0f);
    			drag.setDownPosition(0);				
				tx_title.text = BxAds.GetInstance().GetLanguageValue("Beverages");
				tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Beverages");
			break;
			case eFoodsClass.Carne:				
				drag.setUpPosition(-0.1f);
    			drag.setDownPosition(-0.1f);				
				tx_title.text = BxAds.GetInstance().GetLanguageValue("Meat");
				tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Meat");
			break;
			case eFoodsClass.Pizza:
				drag.setUpPosition(-0.1f);
    			drag.setDownPosition(1.3f);				
				tx_title.text = BxAds.GetInstance().GetLanguageValue("Pizza");
				tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Pizza");
			break;
			case eFoodsClass.Sushi:						
				drag.setUpPosition(-0.1f);
    			drag.setDownPosition(1.3f);				
				tx_title.text = BxAds.GetInstance().GetLanguageValue("Sushi");
				tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Sushi");
			break;
			case eFoodsClass.Verdura:				
				drag.setUpPosition(-0.1f);
    			drag.setDownPosition(1.3f);				
				tx_title.text = BxAds.GetInstance().GetLanguageValue("vegetables");
				tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("vegetables");
			break;
			case eFoodsClass.Postre:				
				drag.setUpPosition(-0.1f);
    			drag.setDownPosition(9.3f);				
				tx_title.text = BxAds.GetInstance().GetLanguageValue("Dessert");
				tx_titleRU.text = BxAds.GetInstance().GetLanguageValue("Dessert");
			break;
		}
		
		_actualState = StoreState.Store;

        ProductContainer.position = new Vector3(0f, 0f, 0f);

        destroyContenedorChilds();

        _posY = 0;
        _movY = 0;
        
		_filas = 0;
		
		int columna = 0;
		
		// Buttons go in three columns at x = -2, 0 and 2, with rows 4 apart starting at y = 3.2;
		// the first null entry ends the list.
		Vector3 pos = new Vector3(-2,3.2f,-14.1f);

        MyStore.ProductFood[] listFood = MyStore.Instance.getFoodWithClass(pClass);
		
        for (int i = 0; i < listFood.Length; i++)
        {
            if (listFood[i] != null)
            {
                GameObject butContainer = (GameObject)Instantiate(BuyButtons);
                butContainer.transform.parent = ProductContainer;
                butContainer.transform.position = pos;

                GameObject _food = _game.getPrefablist().getFood(listFood[i]._foodType);

                butContainer.GetComponent<BuyButtonFood>().setObject(_food);
                butContainer.GetComponent<BuyButtonFood>().setName(_food.GetComponent<Food>().getName());
                butContainer.GetComponent<BuyButtonFood>().setPrice((int)listFood[i].Price);

				bool _isLock = false; 
				// A food is locked while its LevelRequest is above the saved "level", and
				// PlayerPrefs returns 0 when no level has been saved. Owning it, either equipped
				// or with quantity above 0, unlocks it. Example: LevelRequest 5 at level 3 with
				// quantity 0 is locked; with quantity 2 it is not.
				if(listFood[i].LevelRequest > PlayerPrefs.GetInt("level"))
				{
					_isLock = true;
				}
				
				if(listFood[i].Equipped || listFood[i].Quantity > 0)
				{
					_isLock = false;
				}
				butContainer.GetComponent<BuyButtonFood>().setLock(_isLock,listFood[i].LevelRequest);				
                                
				
				
				columna++;

                if (columna == 3)
                {
                    _filas++;
                    columna = 0;
                    pos.x = -2;
                    pos.y = pos.y - 4;

                }
                else
                {
                    pos.x = pos.x + 2;
                }
            }
            else
            {
                break;
            }
        }

        if (_filas > 1)
        {
            _maxMovY = 0.7f * _filas * _filas;
        }
        else
        {
            _maxMovY = 0;
        }

        _maxMovYNeg = 0;        
    }
	
	/// <summary>
	/// Remembers which food was asked for, shows the level popup at a fixed price of 1999 and hides
	/// the drag handle until the popup is answered.
	/// </summary>
	public void createPopupLevelRequest(eFoods pFoodType)
	{
		_foodType = pFoodType;
		
		_popupLevelRequest.SetActive(true);
		_popupLevelRequest.GetComponent<LevelRequestPopup>().setPrice(1999);
		_drag.gameObject.SetActive(false);
	}
	
	
	private void closePopUp()
	{
		_popupLevelRequest.SetActive(false);
	}
	
	/// <summary>
	/// Spends 1999 coins to lift a food's level lock. With at least 1999 coins it runs a virtual
	/// transaction for one unit, and only if the product then has a quantity above 0 does it mark
	/// the lock as bought and rebuild the current category list. Example: 2500 coins buys, while
	/// 1500 coins goes to the shortage branch. On every path the level popup ends up closed.
	/// </summary>
	private void buyLevelRequest()
	{
        MyStore.ProductFood product = MyStore.Instance.getFood(_foodType);

        if (1999 <= MyStore.Instance.FindCurrency("coin").Stock)
        {
            Market.TransactionVirtual transactionbuy = new Market.TransactionVirtual(1999, 1, product, MyStore.Instance.FindCurrency("coin"), true);
            MyStore.Instance.Buy(transactionbuy);

            if (product.Quantity > 0)
            {
                MyStore.Instance.buyLevelRequest(_foodType);
                this.createStoreWithClass(_class);
                _drag.gameObject.SetActive(true);
            }
        }
        else
        {
            // On a shortage, the in-app store popup is chosen first. Next comes the rewarded-ad
            // popup, but only when an ad can be shown, with the no-money popup as its fallback.
            // With neither flag set, the list is simply rebuilt.
            if (Configuration.Instance.getStoreInap())
            {
                openPopupStore(true);
                _drag.gameObject.SetActive(false);
            }           
            else if(Configuration.Instance.getShowRewardedAds())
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
            }else
            {
                createStoreWithClass(_class);
                _drag.gameObject.SetActive(true);
            }

        }

        closePopUp();

    }

    /// <summary>
    /// Lets other code start or stop drag tracking; when starting, y becomes the reference that
    /// OnPointerMoved measures against.
    /// </summary>
    public void setCanDrag(bool pValue, float y)
    {
        _move = pValue;
		if(_move)
		{
		  _posY = y;
		}
    }

    /// <summary>
    /// Showing the store popup also hides the level popup and the drag handle, and _move follows
    /// the popup's visibility.
    /// </summary>
    public void openPopupStore(bool pValue)
    {
        _move = pValue;
        _popupOpenStore.SetActive(pValue);

        if (pValue)
        {
            _popupLevelRequest.SetActive(false);
            _drag.gameObject.SetActive(false);
        }
    }
    public void openRewordAds(bool pValue)
    {
        _move = pValue;
        _popupShowRewardedAds.SetActive(pValue);
        
        if (pValue)
        {
            _popupLevelRequest.SetActive(false);
            _drag.gameObject.SetActive(false);
            // The rewarded popup uses the LevelRequestPopup component to show the coin reward
            // amount in place of a price.
            _popupShowRewardedAds.GetComponent<LevelRequestPopup>().setPrice(Common.CoinsRewarded);
        }
    }
    public void openNoMoney(bool pValue)
    {
        // Also drops any pending close tap, so opening or closing this popup cannot finish a
        // close-button press already in progress.
        canClose = false;
        _move = pValue;
        _popupNoMoney.SetActive(pValue);
        _drag.gameObject.SetActive(!pValue);
        
        if (pValue)
        {
            _popupLevelRequest.SetActive(false);
            _drag.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Paired with the AddListener call in Start, so a destroyed panel does not receive ad
	/// callbacks.
	/// </summary>
	void OnDestroy()
	{
		BxAds.GetInstance().RemoveListener(this);
	}

	
	/// <summary>
	/// Only the rewarded-ad callback is acted on; the other listener callbacks are left empty.
	/// </summary>
	public void onAdLoadClosed(){}

    public void onAdWinClosed(){ }

    public void onAdLoseClosed() { }

    public void onAdExitClosed() { }

    public void onAdRewardedClosed()
    {
        RewardedAd();
    }

    /// <summary>
    /// Closes the rewarded popup, restores dragging and adds Common.CoinsRewarded directly to the
    /// coin stock. The shown list is not rebuilt, so the locks drawn on it stay as they were.
    /// </summary>
    private void RewardedAd()
    {
        openRewordAds(false);
        activeDrag(true);
        MyStore.Instance.FindCurrency("coin").Stock += Common.CoinsRewarded;
    }
}
