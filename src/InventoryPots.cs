/*
 * Lists buy buttons for the pot products that MyStore returns, keeps the coin readout current and
 * handles three popups: opening the in-app store, watching a rewarded ad for coins, and a
 * not-enough-money notice. Start registers with BxAds, switches the current room into store mode
 * and builds the list. closeInventory puts the room back into scene mode, can spawn the general
 * store and destroys this object, and OnDestroy then removes the ad listener. Button actions fire
 * when a touch is released over them, hit-tested through the camera named "Main Camera". Coins are
 * credited only when BxAds reports that the rewarded ad has closed.
 */
using UnityEngine;
using BxLib.BxAds;

public class InventoryPots : MonoBehaviour, IBXListener
{
	/// <summary>
	/// Parent of the generated buy buttons; each popup opener hides it while its popup is shown.
	/// </summary>
	[SerializeField]Transform ProductContainer;
	[SerializeField]GameObject InventoryButtons, BuyButtons, btn_close, btn_back;
	[SerializeField]TextMesh tx_coins;
	[SerializeField]GameObject _popupOpenStore, btn_yesStore, btn_noStore;
	/// <summary>
	/// Found in Start; supplies the click sound and the prefab list for pots, the IAP store and the
	/// general store.
	/// </summary>
	VirtualPetGame _game;
    [SerializeField]GameObject _popupShowRewardedAds, btn_yesRewarded, btn_noRewarded;
    [SerializeField]GameObject _popupNoMoney, btn_AcceptNoMoney;
    int _filas;
	float _posY, _movY, _maxMovY;
    /// <summary>
    /// generalStore makes closeInventory spawn the general store; canClose is set when a press
    /// lands on a popup button and cleared at the end of every release.
    /// </summary>
    bool _move, generalStore, canClose;

	// Use this for initialization
	void Start ()
	{
        // OnDestroy removes this registration, so ad callbacks stop once the inventory is gone.
        BxAds.GetInstance().AddListener(this);
		// "n0" adds group separators and no decimals, e.g. 12345 shows as "12,345" under a culture
		// that uses commas.
		tx_coins.text = MyStore.Instance.FindCurrency ("coin").Stock.ToString ("n0");

		// Blocks dragging while the inventory is open; closeInventory turns it back on.
		Configuration.Instance.setCanDrag (false);

		_game = FindObjectOfType<VirtualPetGame> ();

		if (Configuration.Instance.getScene () == eScene.lab)
            transform.parent.GetComponent<Lab>().setInStore();
        

        createStore ();

		// Puts the room for the current scene into store mode; closeInventory undoes this with
		// setInScene. Scenes not listed here are left alone.
		switch (Configuration.Instance.getScene()) {
		case eScene.kitchen:
			FindObjectOfType<Kitchen>().setInStore ();
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom>().setInStore ();
			break;
		case eScene.hall:
			FindObjectOfType<Hall>().setInStore ();
			break;
		case eScene.lab:
			FindObjectOfType<Lab>().setInStore ();
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom>().setInStore ();
			break;
        case eScene.bedroom:
            FindObjectOfType<Bedroom>().setInStore();
            break;
        }
	}

    /// <summary>
    /// When set to true, closing this inventory instantiates a new general store under the same
    /// parent.
    /// </summary>
    public void isGeneralStore(bool pValue)
    {
        generalStore = pValue;
    }
	
	// Update is called once per frame
	void Update ()
	{
		// Pins the panel at x = 0 every frame and keeps its y and z.
		transform.position = new Vector3 (0f, transform.position.y, transform.position.z);
		// Read every frame, so stock changes made elsewhere, such as in RewardedAd, show up
		// without further calls.
		tx_coins.text = MyStore.Instance.FindCurrency ("coin").Stock.ToString ("n0");

		leerTouch ();
	}

	/// <summary>
	/// Escape closes the inventory. Each touch is routed by its phase, and Stationary is treated
	/// like Moved.
	/// </summary>
	void leerTouch(){
		if (Input.GetKeyDown (KeyCode.Escape))
			closeInventory ();

		foreach (Touch touch in Input.touches) {
			
			Vector3 currentTouchPosition = Vector3.zero;
			currentTouchPosition.x = touch.position.x;
			currentTouchPosition.y = touch.position.y;
			
			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan (
					currentTouchPosition);
			}
			if (touch.phase == TouchPhase.Ended) {
				OnPointerEnded (
					currentTouchPosition);
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				OnPointerMoved (
					currentTouchPosition);
			}
		}
	}
	
	/// <summary>
	/// A press only plays the click sound and sets canClose. The button's action waits for the
	/// release in OnPointerEnded.
	/// </summary>
	void OnPointerBegan (Vector3 position) {
		foreach (Camera cam in Camera.allCameras) {
			// Only a camera named "Main Camera" is used; if no enabled camera has that name,
			// touches do nothing.
			if (cam.name == "Main Camera") {
				Ray r = cam.ScreenPointToRay(position);
				// Set ray length here. Here, the ray is 20 meters
				RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20);
				if (hit) {
					GameObject _go = hit.transform.gameObject;

                    if (_go == btn_yesStore) {
                        _game.playClickSound ();
                        canClose = true;
                    }
                    if (_go == btn_noStore) {
						_game.playClickSound ();
                        canClose = true;
					}
                    if (_go == btn_noRewarded) {
                        _game.playClickSound ();
                        canClose = true;
                    }
                    if (_go == btn_yesRewarded) {
                        _game.playClickSound ();
                        canClose = true;
                    }
                    if (_go == btn_AcceptNoMoney) {
                        _game.playClickSound ();
                        canClose = true;
                    }
				}
			}
		}
	}

	void OnPointerMoved (Vector3 position) {
	}

	/// <summary>
	/// Actions run on release, so the button must still be under the finger when it lifts.
	/// </summary>
	void OnPointerEnded (Vector3 position) {
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {
				Ray r = cam.ScreenPointToRay(position);
				// Set ray length here. Here, the ray is 20 meters
				RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20);
				if (hit) {
					GameObject _go = hit.transform.gameObject;
					if (_go == btn_close || _go == btn_back) {
						closeInventory ();
					}

                    if (_go == btn_yesStore)
                    {
						// Hides the store popup and spawns the IAP store as a child of this panel.
						openStoreIap ();
                    }
                    if (_go == btn_noStore)
                    {
                        openPopupStore (false);
                    }

                    if (_go == btn_noRewarded)
                    {
                        openRewordAds(false);
                    }
                    if (_go == btn_yesRewarded)
                    {
                        // Asks for the same coins that RewardedAd credits.
                        BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
                        // No coins are added here; they are credited in RewardedAd once BxAds
                        // calls onAdRewardedClosed.
                        BxAds.GetInstance().ShowRewardedAd();
                    }

                    if (_go == btn_AcceptNoMoney)
                    {
                        openNoMoney(false);
                    }
				}
			}
		}
        // Cleared after every release, whether or not anything was hit.
        canClose = false;
	}

	/// <summary>
	/// Reverses Start: refreshes the Lab inventory when in the lab, re-enables dragging and returns
	/// the room to scene mode, all before this object is destroyed.
	/// </summary>
	void closeInventory(){
		if (Configuration.Instance.getScene () == eScene.lab)
            transform.parent.GetComponent<Lab>().refreshInventory();

		Configuration.Instance.setCanDrag (true);
		switch (Configuration.Instance.getScene()) {
		case eScene.kitchen:
			FindObjectOfType<Kitchen>().setInScene ();
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom>().setInScene ();
			break;
		case eScene.hall:
			FindObjectOfType<Hall>().setInScene ();
			break;
		case eScene.lab:
			FindObjectOfType<Lab>().setInScene ();
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom>().setInScene ();
			break;
		case eScene.bedroom:
			FindObjectOfType<Bedroom>().setInScene ();
			break;
		}

        // The general store is placed at (0, 0.4, -14) and parented like this panel.
        if(generalStore)
        {
            GameObject _go = (GameObject)Instantiate(_game.getPrefablist().getGeneralStore(),
                   new Vector3(0, 0.4f, -14f),
                   Quaternion.identity);
            _go.transform.parent = transform.parent;
        }
		// Destroy takes effect at the end of the frame, and OnDestroy then unregisters the ad
		// listener.
		Destroy (gameObject);
	}

    void OnDestroy()
    {
        BxAds.GetInstance().RemoveListener(this);
    }

	/// <summary>
	/// Creates one BuyButtons instance per store entry, stacked downward 1.25 units apart from y =
	/// 1, so the third button sits at y = 1 - 2 × 1.25 = -1.5. The loop stops at the first null
	/// entry.
	/// </summary>
	void createStore(){
		ProductContainer.position = new Vector3 (0f, 0f, -3f);

		// Destroy is deferred, so childCount and the child indices stay valid for the whole loop.
		int _numobj = ProductContainer.childCount;
		for (int i = 0; i < _numobj; i++) {
			Destroy (ProductContainer.GetChild (i).gameObject);
		}

		_posY = 0f;
		_movY = 0f;
		_filas = 0;
		Vector3 _position = new Vector3 (0.2f, 1f, -16.1f);
		MyStore.ProductPotas[] _potaslist = MyStore.Instance.getAllPotas ();
		for (int i = 0; i < _potaslist.Length; i++) { 
			if (_potaslist[i] != null) {
				GameObject _buybutton = (GameObject)Instantiate(BuyButtons);
				_buybutton.transform.parent = ProductContainer;
				_buybutton.transform.position = _position;

				// Description and display object come from the pot prefab; price and quantity come
				// from the store entry, cast to int.
				GameObject _potaprefab = _game.getPrefablist ().getPotas (_potaslist[i]._potaType);
				_buybutton.GetComponent<BuyButtonPots> ().setObject (_potaprefab);
				string _description = _potaprefab.GetComponent<Pots>().getDescription();
				_buybutton.GetComponent<BuyButtonPots> ().setDescription (_description);
				_buybutton.GetComponent<BuyButtonPots> ().setPrice ((int)_potaslist[i].Price);
				_buybutton.GetComponent<BuyButtonPots> ().setCant ((int)_potaslist[i].Quantity);

				_filas++;
                _position.y -= 1.25f;
			
			}else{
				break;
			}
		}

		_maxMovY = 0f;
	}

	/// <summary>
	/// Showing the popup hides the product list, and hiding it shows the list again.
	/// </summary>
	public void openPopupStore(bool pValue){
		_move = pValue;
		_popupOpenStore.SetActive (pValue);
		ProductContainer.gameObject.SetActive (!pValue);
	}

	/// <summary>
	/// Closing the popup first brings the product list back behind the IAP store. The store's local
	/// position is set to this panel's world position moved 3 units back on z.
	/// </summary>
	void openStoreIap(){
		openPopupStore (false);
		GameObject _storeiap = (GameObject)Instantiate(_game.getPrefablist().getInventoryStoreIAp(), 
            new Vector3(0, 0.4f, -30f), 
            Quaternion.identity);
        _storeiap.transform.parent = transform;
        _storeiap.transform.localPosition = transform.position - new Vector3(0f, 0f, 3f);
		_storeiap.GetComponent<StoreIap>().setCanExit(false);
	}

    /// <summary>
    /// Follows the same show/hide pattern as openPopupStore. When shown, the popup displays
    /// Common.CoinsRewarded as its amount.
    /// </summary>
    public void openRewordAds(bool pValue){
        _move = pValue;
        _popupShowRewardedAds.SetActive (pValue);
        ProductContainer.gameObject.SetActive (!pValue);

        if (pValue) {
            _popupShowRewardedAds.GetComponent<LevelRequestPopup>().setPrice(Common.CoinsRewarded);
        }
    }

    public void openNoMoney(bool pValue){
        canClose = false;
        _move = pValue;
        ProductContainer.gameObject.SetActive (!pValue);
        _popupNoMoney.SetActive (pValue);
    }

    /// <summary>
    /// Only onAdRewardedClosed acts. The other IBXListener callbacks are implemented because the
    /// interface requires them.
    /// </summary>
    public void onAdLoadClosed(){
		
	}

    public void onAdWinClosed(){
		
	}

    public void onAdLoseClosed(){
		
	}

    public void onAdExitClosed(){
        
    }

    public void onAdRewardedClosed(){
        RewardedAd();
    }

    /// <summary>
    /// Hides the rewarded popup and adds the reward to the coin stock. For example, with 250 coins
    /// and a reward of 50, the stock becomes 300, and Update shows it on the next frame.
    /// </summary>
    void RewardedAd(){
        openRewordAds(false);
        MyStore.Instance.FindCurrency ("coin").Stock += Common.CoinsRewarded;
        
    }
        
}
