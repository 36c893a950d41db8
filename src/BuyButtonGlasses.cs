/*
 * Runs one glasses entry in the store. setObject copies a glasses item's sprite, colour and type,
 * then createButton reads that type's store record and shows the buy, equip, equipped-tick or
 * Facebook-login control. Each frame the component reads all touches itself. A press that starts
 * on one of its controls arms canPressButton, vertical drift past a small threshold disarms it,
 * and a release over one of its controls while armed runs the matching action. Actions go to
 * MyStore and to the InventoryClothes parent, and setLock is called from outside to show or hide
 * the lock overlay.
 */
using UnityEngine;

public class BuyButtonGlasses : MonoBehaviour
{

    [SerializeField]
		private SpriteRenderer _itemImage;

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
        private GameObject btn_loginFacebook;

        [SerializeField]
        private GameObject Text_haveIt;

        [SerializeField]
        private GameObject btn_lock;

        [SerializeField]
        private TextMesh Text_levelRequest;

		/// <summary>
		/// Store key for this entry. It is set only by setObject, so until then every store call
		/// uses the enum's default value.
		/// </summary>
		private eGlasses _glassType;

		/// <summary>
		/// Armed only by a press that lands on one of this entry's controls, and cleared by drift
		/// or by any release. A tap therefore needs a press and a release over this entry's
		/// controls with little vertical sliding in between.
		/// </summary>
		private bool canPressButton;

		/// <summary>
		/// Screen Y of the press that armed the tap. OnPointerMoved measures drift from it.
		/// </summary>
		private float _posY;

		VirtualPetGame _game;

		void Start()
		{
			// Cached once here and used only to play the click sound when a press lands on a
			// control.
			_game = FindObjectOfType<VirtualPetGame>();
		}

		void Update()
		{
			leerTouch ();
		}

		private void leerTouch()
		{
			// Every entry instance walks all touches each frame. Each one compares hits only
			// against its own serialized objects, so the other entries ignore the touch.
			foreach (Touch touchTemp in Input.touches)
			{
				// Only the screen X and Y are copied and Z stays 0.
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
			// Hit testing uses only a camera named exactly "Store Camera". If several cameras
			// share that name, each of them casts a ray.
			foreach (Camera cameraTemp in Camera.allCameras) {
				if (cameraTemp.name.Equals ("Store Camera")) {
					Ray ray = cameraTemp.ScreenPointToRay (position);
					RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
					if (hit) {
						GameObject temp = hit.transform.gameObject;
						// All five controls arm the press in the same way. The action is chosen
						// later, on release, from whatever object is under the finger at that
						// moment.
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
			// Drift is scaled by 1.1/100, so the 0.1 limit is about 9.1 pixels either way. For
			// example, a 10 px slide gives 0.11 and cancels the tap, which keeps a drag from
			// triggering an action.
			float current = (position.y - _posY) * 1.1f / 100f;
            if (current > 0.1f || current < -0.1f)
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
					// A tap fires only with both a hit and an armed press. The object under the
					// finger at release decides which action runs.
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
                        if (temp == btn_loginFacebook)
                        {
                            GetComponentInParent<InventoryClothes>().openPopupLoginFacebook();
                        }
					}
				}
			}
            // Disarmed after every release, whether or not anything was hit, so the next tap must
            // begin with a new press.
            canPressButton = false;
	}

	private void buyObject()
	{
        // Only asks the parent to preview the item. Nothing here changes the store quantity.
        GetComponentInParent<InventoryClothes>().previewGlasses(_glassType);
	}

    private void buyObjectLocked()
    {
        // The type is handed to the parent before the popup opens. The popup receives the item's
        // price cast to int.
        GetComponentInParent<InventoryClothes>().setGlassType(_glassType);
        GetComponentInParent<InventoryClothes>().openPopupLevelRequest((int)MyStore.Instance.getGlasses(_glassType).Price);
    }

	private void equipObject()
	{
		// The store state changes first, then the parent rebuilds the glasses listing so the
		// buttons are recreated from the updated state.
		MyStore.Instance.equipGlasses (_glassType);
        GetComponentInParent<InventoryClothes>().createStoreGlasses();
	}

	private void unequipObject()
	{
		MyStore.Instance.unequipGlasses ();
        GetComponentInParent<InventoryClothes>().createStoreGlasses();
	}

	public void setObject(GameObject pObject)
	{
		// pObject must carry a Glass component, which is looked up again for each value read.
		_itemImage.sprite = pObject.GetComponent<Glass> ().getSprite ().sprite;
		_itemImage.color = pObject.GetComponent<Glass> ().getSpriteColor ();
		_glassType = pObject.GetComponent<Glass> ().getGlassType ();
		// The controls reflect the store as of this call. A later store change needs createButton
		// to run again.
		createButton ();
	}

	private void createButton()
	{
		MyStore.ProductGlasses product = MyStore.Instance.getGlasses (_glassType);
		// Quantity above 0 means owned: the "HaveIt" label replaces the coin price, and Equipped
		// chooses the tick over the equip button. Otherwise a Facebook product shows only the
		// login control, and any other product shows buy with its price.
		if (product.Quantity > 0)
        {
            coinIcon.SetActive(false);
            Text_haveIt.SetActive(true);
            Text_haveIt.GetComponent<Text>().changeIdString("HaveIt");
            _price.gameObject.SetActive(false);
            btn_loginFacebook.SetActive(false);
			if (product.Equipped) {
				btn_buy.SetActive (false);
				btn_equip.SetActive (false);
				tick_equip.SetActive (true);
			} else {
				btn_buy.SetActive (false);
				btn_equip.SetActive (true);
				tick_equip.SetActive (false);
			}
		} else
        {
            if (!product.IsFacebookProduct)
            {
                tick_equip.SetActive(false);
                _price.gameObject.SetActive(true);
                coinIcon.SetActive(true);
                Text_haveIt.SetActive(false);
                btn_buy.SetActive(true);
                btn_equip.SetActive(false);
                btn_loginFacebook.SetActive(false);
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
                tick_equip.SetActive(false);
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
        // createButton never touches btn_lock, so the lock overlay depends only on these calls.
        // When unlocking, the level text is left as it was.
        btn_lock.SetActive(pValue);
        if (pValue)
        {
            // n0 gives group separators and no decimals, so 1500 shows as 1,500 under an en-US
            // culture.
            Text_levelRequest.text = pLevel.ToString("n0");
        }
    }
}
