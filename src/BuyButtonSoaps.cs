/*
 * Drives one soap entry in the store. setObject copies a soap's sprite, colour and type, and
 * createButton then uses MyStore data to show a buy button, an equip button, an equipped tick or a
 * level lock. Each frame the touches are read. A touch that begins under the "Store Camera" on one
 * of these buttons arms canPressButton, and vertical travel past a small distance disarms it. When
 * the touch ends, the action for whichever button is under the finger fires. Purchases and the
 * locked popup are handed to the GeneralStore parent.
 */
using UnityEngine;

public class BuyButtonSoaps : MonoBehaviour {

	[SerializeField] private SpriteRenderer _itemImage; 
	[SerializeField] private TextMesh _price;
    [SerializeField] private GameObject coinIcon;

	[SerializeField] private GameObject btn_buy;
	[SerializeField] private GameObject tick_equip;
	[SerializeField] private GameObject btn_equip;
	[SerializeField] private GameObject Text_haveIt;
	
	[SerializeField] private GameObject btn_lock;
	[SerializeField] private TextMesh Text_levelRequest;

	/// <summary>
	/// Set when a touch begins on any of the four buttons and cleared at every touch end, so an
	/// action fires only for a press that started on a button and did not become a scroll.
	/// </summary>
	bool canPressButton;
	/// <summary>
	/// Screen y where the armed press began; OnPointerMoved measures travel from it.
	/// </summary>
	private float _posY;
	private eSoaps _soapType;

    VirtualPetGame _game;

	// Use this for initialization
	void Start () {
		_game =FindObjectOfType<VirtualPetGame>();
    }
	
	// Update is called once per frame
	void Update () {
		leerTouch();
	}

	void leerTouch(){
		// Every touch is handled in turn, but all touches share canPressButton and _posY.
		foreach(Touch touch in Input.touches){
			Vector3 position =Vector3.zero;
			position.x =touch.position.x;
			position.y =touch.position.y;
			
			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan(position);
			}
			
			if (touch.phase == TouchPhase.Ended) {
				OnPointerEnded(position);
			}
			
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				OnPointerMoved(position);
			}
		}
	}
	
	void OnPointerBegan(Vector3 position){
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Store Camera") {		
				Ray ray = cam.ScreenPointToRay (position);		
				// Only the first 2D collider within 20 units along the ray counts as the
				// selection.
				RaycastHit2D hit = Physics2D.Raycast (ray.origin,ray.direction,20);
				if (hit) {	
					GameObject selection = hit.transform.gameObject;
					if(selection ==btn_buy){
						canPressButton=true;
						_game.playClickSound();
						_posY =position.y;
					}
					if(selection ==btn_equip){
						canPressButton=true;
                        _game.playClickSound();
						_posY =position.y;
					}
					if(selection ==tick_equip){
						canPressButton=true;
                        _game.playClickSound();
						_posY =position.y;
					}

					if(selection ==btn_lock){
						canPressButton=true;
                        _game.playClickSound();
						_posY =position.y;
					}
				}
			}
		}
	}
	
	void OnPointerMoved(Vector3 position){
		// Pixels are scaled by 0.011, so the 0.2 threshold is about 18 pixels of vertical travel.
		// A 20-pixel move gives 0.22 and cancels the press; a 15-pixel move gives 0.165 and keeps
		// it. Horizontal travel is ignored.
		float dif =(position.y -_posY)*0.011f;
		
		if(dif >0.2f || dif<-0.2f){
			canPressButton =false;
		}
	}
	
	void OnPointerEnded(Vector3 position){
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Store Camera") {		
				Ray ray = cam.ScreenPointToRay (position);		
				RaycastHit2D hit = Physics2D.Raycast (ray.origin,ray.direction,20);
				if (hit && canPressButton) {	
					GameObject selection = hit.transform.gameObject;
					
					if(selection ==btn_buy){						
						buyObject();
					}
					if(selection ==btn_equip){						
						equipObject();
					}
					if(selection ==tick_equip){						
						unequipObject();
					}

					if(selection ==btn_lock){						
						buyObjectLocked();
					}
				} 	
			}
		}
		// Reset after every touch end, hit or miss, so the next press must arm again.
		canPressButton=false;
        _posY =0;
    }
	
	void buyObject(){
		GetComponentInParent<GeneralStore>().setSoapType(_soapType);
		GetComponentInParent<GeneralStore>().goBuy();
	}

	void buyObjectLocked(){
		GetComponentInParent<GeneralStore>().setSoapType(_soapType);
		// The popup amount is the price plus 100 per missing level. For example, price 50,
		// LevelRequest 5 and saved level 3 give 50 + 100*2 = 250.
		GetComponentInParent<GeneralStore>().openPopupLevelRequest((int)MyStore.Instance.getSoap(_soapType).Price+ 100*(MyStore.Instance.getSoap(_soapType).LevelRequest- PlayerPrefs.GetInt("level")));
	}

	void equipObject(){
		MyStore.Instance.equipSoap(_soapType);
		// Refreshing every soap button moves the tick from the previously equipped soap to this
		// one.
		GetComponentInParent<GeneralStore>().RefreshButtonsSoaps();
		if(Configuration.Instance.getScene()==eScene.bathroom){
			FindObjectOfType<Bathroom>().resetInventory();
		}
	}

	void unequipObject(){
	}

	public void setObject(GameObject pObject){
		// Must run before createButton, which looks the soap up by _soapType.
		_itemImage.sprite =pObject.GetComponent<Soap>().getSpriteRenderer().sprite;
		_itemImage.color =pObject.GetComponent<Soap>().getSpriteRenderer().color;
		_soapType =pObject.GetComponent<Soap>().getSoapType();
		createButton();
	}

	public void createButton(){
		MyStore.ProductSoaps cloth =MyStore.Instance.getSoap(_soapType);

		// Quantity above zero means owned. The price and coin give way to the "have it" text and
		// to either the equip button or the equipped tick.
		if(cloth.Quantity>0){


			Text_haveIt.SetActive(true);
			_price.gameObject.SetActive(false);
            coinIcon.SetActive(false);
            if (cloth.Equipped){
				btn_buy.SetActive(false);
				btn_equip.SetActive(false);
				tick_equip.SetActive(true);
			}else{
				btn_buy.SetActive(false);
				btn_equip.SetActive(true);
				tick_equip.SetActive(false);

			}

		}else{
            coinIcon.SetActive(true);
            _price.gameObject.SetActive(true);
			Text_haveIt.SetActive(false);
			btn_buy.SetActive(true);
			btn_equip.SetActive(false);
			tick_equip.SetActive(false);
			setPrice((int)cloth.Price);
		}

		// Here equipped means unlocked. The lock shows only for an unowned soap whose LevelRequest
		// exceeds the saved level, which is 0 when none is stored; owned soaps are never locked.
		bool equipped =(cloth.LevelRequest <=PlayerPrefs.GetInt("level"));
		if(cloth.Quantity>0){
			equipped =true;
		}
		setLock(!equipped,cloth.LevelRequest);
	}

	public void setPrice(int pPrice){
		_price.text =pPrice.ToString();

	}

	public void setLock(bool pValue,int pLevel){
		btn_lock.SetActive(pValue);

		if(pValue){
			Text_levelRequest.text =pLevel.ToString("n0");
		}else{
			Text_levelRequest.text =string.Empty;
		}
	}

}
