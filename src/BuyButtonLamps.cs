/*
 * Runs one lamp entry in the store, which is hosted by a GeneralStore parent rather than
 * InventoryClothes. setObject copies two sprite layers and the lamp type, and createButton shows
 * buy-with-price, equip or the equipped tick from MyStore's record, then applies its own level
 * lock. Touches are polled each frame with the same press-arm, drift-cancel and release-act
 * sequence as the other store entries, using a wider drift limit. Buying routes through
 * GeneralStore. Equipping updates MyStore, refreshes the lamp buttons and, in the bedroom scene,
 * resets the lamp there.
 */
using UnityEngine;

public class BuyButtonLamps : MonoBehaviour {
	
		[SerializeField]
		private SpriteRenderer _itemImage;

		[SerializeField]
		private SpriteRenderer _itemImage2;

		[SerializeField]
		private TextMesh _price;

        [SerializeField]
        private GameObject coinIcon;

		[SerializeField]
		private GameObject btn_buy;
		
		[SerializeField]
		private GameObject tick_equip;
		
		[SerializeField]
		private GameObject btn_equip;

        [SerializeField]
        private GameObject Text_haveIt;

        [SerializeField]
        private GameObject btn_lock;

        [SerializeField]
        private TextMesh Text_levelRequest;

        /// <summary>
        /// Set by a press on one of this entry's controls and cleared by drift or any release.
        /// Actions run only while it is true.
        /// </summary>
        private bool canPressButton;
		
		private eLamps _lampType;

		VirtualPetGame _game;

        /// <summary>
        /// Press height for drift checks. It is cleared to 0 on every release and set again on the
        /// next arming press.
        /// </summary>
        private float _posY;
		
		void Start()
		{
			// Looked up once and used only to play the press click sound.
			_game = FindObjectOfType<VirtualPetGame>();
		}
		
		void Update()
		{
			leerTouch ();
		}
		
		private void leerTouch()
		{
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
				// Only the camera named "Store Camera" is used for both press and release hit
				// tests.
				if (cameraTemp.name.Equals ("Store Camera")) {
					Ray ray = cameraTemp.ScreenPointToRay (position);
					RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
					// Four controls can arm a tap here. There is no Facebook login control on lamp
					// entries.
					if (hit) {
						GameObject temp = hit.transform.gameObject;
						if (temp == btn_buy) {
							canPressButton=true;
							_game.playClickSound ();
							_posY = position.y;
						}
						if (temp == btn_equip) {
							canPressButton = true;
							_game.playClickSound ();
							_posY = position.y;
						}
						if (temp == tick_equip) {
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
					}
				}
			}
		}

		
		private void OnPointerMoved(Vector3 position)
		{
		float current = (position.y - _posY) * 1.1f / 100f;
            // The limit is ±0.25, the widest of the store entries. After the 1.1/100 scaling that
            // is about 22.7 pixels, so a 20 px slide gives 0.22 and keeps the tap.
            if (current > 0.25f || current < -0.25f)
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
					// A release acts only with a hit and an armed press. The object under the
					// finger at release picks the action.
					if (hit && canPressButton) {
						GameObject temp = hit.transform.gameObject;
						if (temp == btn_buy) {
							buyObject();
						}
						if (temp == btn_equip) {
							equipObject ();
						}
						if (temp == tick_equip) {
							unequipObject ();
						}
                        if (temp == btn_lock)
                        {
                            buyObjectLocked();
                        }
					}
				}
			}
            canPressButton = false;
            // Both the arm flag and the press height are cleared, so nothing from this release
            // carries into the next touch.
            _posY = 0;
		}
		
		private void buyObject()
		{
            // The lamp type must be set on GeneralStore before goBuy, which runs the purchase for
            // that stored type.
            GetComponentInParent<GeneralStore>().setLampType(_lampType);
            GetComponentInParent<GeneralStore>().goBuy();
		}

        private void buyObjectLocked()
        {
            GetComponentInParent<GeneralStore>().setLampType(_lampType);
            // Popup amount = price + (LevelRequest - saved level) * 100. For example, price 300,
            // request 8 and level 5 give 300 + 3*100 = 600. The shown code does not clamp the
            // level gap.
            GetComponentInParent<GeneralStore>().openPopupLevelRequest((int)MyStore.Instance.getLamp(_lampType).Price + ((MyStore.Instance.getLamp(_lampType).LevelRequest - PlayerPrefs.GetInt("level")) * 100));
        }
		
		private void equipObject()
		{
			// The store is updated first, and then GeneralStore refreshes the lamp buttons from
			// the new state.
			MyStore.Instance.equipLamp (_lampType);
            GetComponentInParent<GeneralStore>().RefreshButtonsLamp();
            // Only when the current scene is the bedroom is a Bedroom object found and its lamp
            // reset.
            if (Configuration.Instance.getScene() == eScene.bedroom)
            {
                FindObjectOfType<Bedroom>().resetLamp();
            }
		}
		
		private void unequipObject()
		{
		}
		
		public void setObject(GameObject pObject)
		{
			// A lamp has two sprite layers. Each layer's sprite and colour are copied into the
			// matching renderer on this entry.
			_itemImage2.sprite = pObject.GetComponent<Lamp> ().getSpriteRenderer2 ().sprite;
			_itemImage2.color = pObject.GetComponent<Lamp> ().getSpriteRenderer2 ().color;
			_itemImage.sprite = pObject.GetComponent<Lamp> ().getSpriteRenderer1 ().sprite;
			_itemImage.color = pObject.GetComponent<Lamp> ().getSpriteRenderer1 ().color;
			_lampType = pObject.GetComponent<Lamp> ().getLampType ();
			createButton ();
		}
		
		/// <summary>
		/// Public so GeneralStore can rebuild this entry. Unlike the clothing entries, it also sets
		/// the lock itself at the end.
		/// </summary>
		public void createButton()
		{
			MyStore.ProductLamps product = MyStore.Instance.getLamp (_lampType);
			// Owned: show the "HaveIt" label and hide coin and price. Equipped chooses the tick
			// over equip. Not owned: show buy with the price.
			if (product.Quantity > 0) {
                Text_haveIt.SetActive(true);
                _price.gameObject.SetActive(false);
                coinIcon.SetActive(false);
				if (product.Equipped) {
					btn_buy.SetActive (false);
					btn_equip.SetActive (false);
					tick_equip.SetActive (true);
				} else {
					btn_buy.SetActive (false);
					btn_equip.SetActive (true);
					tick_equip.SetActive (false);
				}
			} else {
                coinIcon.SetActive(true);
                _price.gameObject.SetActive(true);
                Text_haveIt.SetActive(false);
                btn_buy.SetActive(true);
                btn_equip.SetActive(false);
                tick_equip.SetActive(false);
                setPrice((int)product.Price);
            }

            // Unlocked when the required level is at or below the saved "level" value. For
            // example, a request of 5 with level 3 gives false, so the lock shows with "5".
            bool lockTemp = product.LevelRequest <= PlayerPrefs.GetInt("level");

            // An owned lamp is never locked, whatever the player's level.
            if (product.Quantity > 0)
            {
                lockTemp = true;
            }

            setLock(!lockTemp, product.LevelRequest);
		}

        public void setPrice(int pPrice)
        {
            _price.text = pPrice.ToString();
        }

        public void setLock(bool pValue, int pLevel)
        {
            btn_lock.SetActive(pValue);
            if (pValue)
            {
                // n0 adds group separators and drops decimals, so 1000 shows as 1,000 under an
                // en-US culture.
                Text_levelRequest.text = pLevel.ToString("n0");
            }
            else
            {
                // The label is cleared when unlocked, so an old requirement does not linger.
                Text_levelRequest.text = string.Empty;
            }
        }
}
