/*
 * Runs one hair entry in the store. setObject takes sprite, colour and hair type from a Hair
 * component, and createButton sets which controls are visible from the store record for that type.
 * The entry polls all touches every frame. A press on one of its controls arms a tap and records
 * the press height, sliding too far vertically cancels it, and releasing over a control while
 * armed previews, equips, unequips, opens the level popup or opens the Facebook login through the
 * InventoryClothes parent. Equip changes go to MyStore first, and then the parent rebuilds the
 * hair listing.
 */
using UnityEngine;

public class BuyButtonHair : MonoBehaviour {

	    [SerializeField]
		private SpriteRenderer _itemImage;

		[SerializeField]
		private TextMesh _price;

        [SerializeField]
        private GameObject coinIcon;

		[SerializeField]
		private GameObject btn_buy;

		[SerializeField]
		private GameObject btn_equiped;

		[SerializeField]
		private GameObject btn_equip;

        [SerializeField]
        private GameObject btn_loginFacebook;

        [SerializeField]
        private GameObject btn_lock;

        [SerializeField]
        private GameObject Text_haveIt;

        [SerializeField]
        private TextMesh Text_levelRequest;

		/// <summary>
		/// Hair type shown by this entry. Every store and parent call uses it, and only setObject
		/// assigns it.
		/// </summary>
		private eHairs _hairType;

		/// <summary>
		/// True only between a press on this entry's control and either the release or a large
		/// enough vertical slide.
		/// </summary>
		private bool canPressButton;

		/// <summary>
		/// Y coordinate of the arming press, used as the origin for drift.
		/// </summary>
		private float _posY;

		VirtualPetGame _game;

		void Start()
		{
			// Looked up once at start and used only for the click sound on press.
			_game = FindObjectOfType<VirtualPetGame>();
		}
		
		void Update()
		{
			leerTouch ();
		}
		
		private void leerTouch()
		{
			// All active touches are read, not just the first. Each phase is routed to a handler,
			// and Moved and Stationary share one.
			foreach (Touch touchTemp in Input.touches)
			{
				Vector3 mousePosition=Vector3.zero;
				mousePosition.x=touchTemp.position.x;
				mousePosition.y=touchTemp.position.y;
				
				if (touchTemp.phase == TouchPhase.Began)
				{
					OnPointerBegan(mousePosition);
				}
				if (touchTemp.phase == TouchPhase.Ended)
				{
					OnPointerEnded(mousePosition);
				}
                if (touchTemp.phase == TouchPhase.Moved || touchTemp.phase == TouchPhase.Stationary)
                {
                    OnPointerMoved(mousePosition);
                }
			}
		}
		
		private void OnPointerBegan(Vector3 position)
		{
			foreach (Camera cameraTemp in Camera.allCameras) {
				// Only the camera named "Store Camera" converts the touch to a ray. Any other
				// camera is skipped.
				if (cameraTemp.name.Equals ("Store Camera")) {
					Ray ray = cameraTemp.ScreenPointToRay (position);
					// The 2D query gets the ray origin and direction and a maximum distance of 20.
					RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
					if (hit) {
						GameObject temp = hit.transform.gameObject;
						if (temp == btn_buy) {
							canPressButton = true;
							_game.playClickSound ();
							_posY = position.y;
						}
						if (temp == btn_equip) {
							canPressButton = true;
							_game.playClickSound ();
							_posY = position.y;
						}
						// btn_equiped is the control shown when the item is already worn. Pressing
						// it arms a tap that unequips on release.
						if (temp == btn_equiped) {
							canPressButton = true;
							_game.playClickSound ();
							_posY = position.y;
						}
                        if (temp == btn_lock)
                        {
                            canPressButton = true;
                            _game.playClickSound();
                            _posY = position.y;
                        }
                        if (temp == btn_loginFacebook)
                        {
                            canPressButton = true;
                            _game.playClickSound();
                            _posY = position.y;
                        }
					}
				}
			}
		}

		
		private void OnPointerMoved(Vector3 position)
		{
			// The limit here is 0.2, twice the glasses entry's. With the 1.1/100 scaling that is
			// about 18.2 pixels, so a 15 px slide gives 0.165 and still allows the tap.
			float current = (position.y - _posY) * 1.1f / 100f;
            if (current > 0.2f || current < -0.2f)
            {
                canPressButton = false;
            }	
		}
		
		private void OnPointerEnded(Vector3 position)
		{
			foreach (Camera cameraTemp in Camera.allCameras) {
				if (cameraTemp.name.Equals ("Store Camera")) {
					Ray ray = cameraTemp.ScreenPointToRay (position);
					RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
					// The release is acted on only when something is hit and the press is still
					// armed. The hit object then picks the action.
					if (hit && canPressButton) {
						GameObject temp = hit.transform.gameObject;
						if (temp == btn_buy) {
							buyObject();
						}
						if (temp == btn_equip) {
							equipObject ();
						}
						if (temp == btn_equiped) {
							unequipObject ();
						}
                        if (temp == btn_lock)
                        {
                            buyObjectLocked();
                        }
                        if (temp == btn_loginFacebook)
                        {
                            GetComponentInParent<InventoryClothes>().openPopupLoginFacebook();
                        }
					}
				}
			}
            // Always reset at release, so a stale arm from an earlier press cannot trigger the
            // next one.
            canPressButton = false;
		}
		
		private void buyObject()
		{
            // Opens a preview in the parent and makes no store change here.
            GetComponentInParent<InventoryClothes>().previewHair(_hairType);
		}

        private void buyObjectLocked()
        {
            // The parent learns which hair is meant before the level popup opens with that item's
            // price as an int.
            GetComponentInParent<InventoryClothes>().setHairType(_hairType);
            GetComponentInParent<InventoryClothes>().openPopupLevelRequest((int)MyStore.Instance.getHair(_hairType).Price);
        }
		
		private void equipObject()
		{
			// The store is updated before the parent rebuilds the hair listing, so the rebuilt
			// buttons see the new equipped item.
			MyStore.Instance.equipHair (_hairType);
            GetComponentInParent<InventoryClothes>().createStoreHair();
		}
		
		private void unequipObject()
		{
			MyStore.Instance.unequipHair ();
            GetComponentInParent<InventoryClothes>().createStoreHair();
		}
		
		public void setObject(GameObject pObject)
		{
			// Requires a Hair component on pObject. The sprite and colour are copied, not linked,
			// so later changes on pObject do not show here.
			_itemImage.sprite = pObject.GetComponent<Hair> ().getSprite ().sprite;
			_itemImage.color = pObject.GetComponent<Hair>().getSpriteColor();
			_hairType = pObject.GetComponent<Hair>().getHairType();
			createButton ();
		}

		/// <summary>
		/// Public, so the parent can refresh this entry after store changes. It does not alter
		/// btn_lock, which setLock controls alone.
		/// </summary>
		public void createButton()
		{
			MyStore.ProductHair product = MyStore.Instance.getHair(_hairType);
			// Owned (Quantity above 0): show "HaveIt", hide coin and price, then pick equip or
			// equipped. Not owned: a Facebook product swaps the label to "ButtonFacebookTitle"
			// with the login control, and any other product shows buy and its price.
			if (product.Quantity > 0)
            {
                Text_haveIt.SetActive(true);
                Text_haveIt.GetComponent<Text>().changeIdString("HaveIt");
                _price.gameObject.SetActive(false);
                coinIcon.SetActive(false);
                btn_loginFacebook.SetActive(false);
				if (product.Equipped) {
					btn_buy.SetActive (false);
					btn_equip.SetActive (false);
					btn_equiped.SetActive (true);
				} else {
					btn_buy.SetActive (false);
					btn_equip.SetActive (true);
					btn_equiped.SetActive (false);
				}
			} else
            {
                if (!product.IsFacebookProduct)
                {
                    coinIcon.SetActive(true);
                    _price.gameObject.SetActive(true);
                    Text_haveIt.SetActive(false);
                    btn_buy.SetActive(true);
                    btn_equip.SetActive(false);
                    btn_equiped.SetActive(false);
                    btn_loginFacebook.SetActive(false);
                    // The price is cast to int before display, and setPrice writes it with plain
                    // ToString.
                    setPrice((int)product.Price);
                }
                else
                {
                    Text_haveIt.SetActive(true);
                    Text_haveIt.GetComponent<Text>().changeIdString("ButtonFacebookTitle");
                    coinIcon.SetActive(false);
                    _price.gameObject.SetActive(false);
                    btn_buy.SetActive(false);
                    btn_equip.SetActive(false);
                    btn_equiped.SetActive(false);
                    btn_loginFacebook.SetActive(true);
                }
			}
		}

		public void setPrice(int pPrice)
		{
			_price.text = pPrice.ToString ();
		}

        public void setLock(bool pValue, int pLevel)
        {
            // Lock visibility is set from outside, independently of createButton. The level label
            // is written only when the lock is shown.
            btn_lock.SetActive(pValue);
            if (pValue)
            {
                // Shown with group separators and no decimals, for example 12000 as 12,000 under
                // an en-US culture.
                Text_levelRequest.text = pLevel.ToString("n0");
            }
        }
}
