/*
 * Runs one hat entry in the store. setObject reads sprite, colour and hat type from a Hat
 * component and calls createButton, which uses MyStore's record to choose among the
 * buy-with-price, equip, equipped and Facebook-login controls. Update polls every touch. A press
 * over one of this entry's controls plays a click and arms the tap, Moved or Stationary touches
 * cancel it once vertical drift passes the limit, and a release over a control while armed runs
 * the action. Preview, level popup and Facebook login are forwarded to the InventoryClothes
 * parent, while equip and unequip update MyStore and then have the parent rebuild the hat listing.
 */
using UnityEngine;

public class BuyButtonHat : MonoBehaviour {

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
	/// Hat type for this entry. It is assigned only in setObject and read by every action and by
	/// createButton.
	/// </summary>
	private eHat _hatType;

    /// <summary>
    /// Tap guard shared by all touches on this entry. Any press on one of its controls sets it, and
    /// any release clears it.
    /// </summary>
    private bool canPressButton;

    /// <summary>
    /// Y position of the last arming press, the reference for OnPointerMoved.
    /// </summary>
    private float _posY;

    VirtualPetGame _game;

	void Start()
	{
        // Looked up once and used only to play the click sound on press.
        _game = FindObjectOfType<VirtualPetGame>();
	}

    void Update()
    {
        leerTouch();
    }

    private void leerTouch()
    {
        foreach (Touch touchTemp in Input.touches)
        {
            // The touch position is copied into a Vector3 with Z left at 0 and passed in screen
            // pixels.
            Vector3 mousePosition = Vector3.zero;
            mousePosition.x = touchTemp.position.x;
            mousePosition.y = touchTemp.position.y;

            // A touch is in one phase per frame, so at most one of these handlers runs for it.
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
        foreach (Camera cameraTemp in Camera.allCameras)
        {
            // Only a camera named exactly "Store Camera" is used, so the store's hit testing
            // depends on that camera name.
            if (cameraTemp.name.Equals("Store Camera"))
            {
                Ray ray = cameraTemp.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
                // With no collider hit, nothing is armed and canPressButton keeps its previous
                // value.
                if (hit )
                {
                    GameObject temp = hit.transform.gameObject;
                    if (temp == btn_buy)
                    {
                        canPressButton = true;
                        _game.playClickSound();
                        _posY = position.y;
                    }
                    if (temp == btn_equip)
                    {
                        canPressButton = true;
                        _game.playClickSound();
                        _posY = position.y;
                    }
                    // btn_equiped is the control shown for a worn hat. A tap on it unequips.
                    if (temp == btn_equiped)
                    {
                        canPressButton = true;
                        _game.playClickSound();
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
        // Drift is (y - _posY) * 1.1 / 100 and the limit is ±0.1, the same as the glasses entry.
        // For example, a press at y=400 dragged to y=392 gives -0.088 and stays armed, while y=390
        // gives -0.11 and cancels.
        float current = (position.y - _posY) * 1.1f / 100f;
        if (current > 0.1f || current < -0.1f)
        {
            canPressButton = false;
        }
    }

    private void OnPointerEnded(Vector3 position)
    {
        foreach (Camera cameraTemp in Camera.allCameras)
        {
            if (cameraTemp.name.Equals("Store Camera"))
            {
                Ray ray = cameraTemp.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
                // The release must hit something while armed. What lies under the finger at
                // release decides the action, not what was pressed.
                if (hit && canPressButton)
                {
                    GameObject temp = hit.transform.gameObject;
                    if (temp == btn_buy)
                    {
                        buyObject();
                    }
                    if (temp == btn_equip)
                    {
                        equipObject();
                    }
                    if (temp == btn_equiped)
                    {
                        unequipObject();
                    }
                    if (temp == btn_lock)
                    {
                        buyObjectLocked();
                    }
                    if (temp == btn_loginFacebook)
                    {
                        // The Facebook login popup belongs to the InventoryClothes parent. This
                        // entry only asks it to open.
                        GetComponentInParent<InventoryClothes>().openPopupLoginFacebook();
                    }
                }
            }
        }
        // Cleared on every release, hit or not, so each tap needs its own press.
        canPressButton = false;
    }
	
	private void buyObject()
	{
        // Opens a preview of this hat in the parent. No purchase happens in this method.
        GetComponentInParent<InventoryClothes>().previewHat(_hatType);
	}

    private void buyObjectLocked()
    {
        // setHatType runs first so the parent knows the item when the level popup opens with the
        // hat's price.
        GetComponentInParent<InventoryClothes>().setHatType(_hatType);
        GetComponentInParent<InventoryClothes>().openPopupLevelRequest((int)MyStore.Instance.getHat(_hatType).Price);
    }

	private void equipObject()
	{
        // Equips in the store, then the parent rebuilds the hat listing so the buttons are
        // recreated to match the new state.
        MyStore.Instance.equipHat(_hatType);
        GetComponentInParent<InventoryClothes>().createStoreHat();
	}
	
	private void unequipObject()
	{
		// unequipHat takes no type, so it clears whichever hat is equipped. The parent then
		// rebuilds the listing.
		MyStore.Instance.unequipHat ();
        GetComponentInParent<InventoryClothes>().createStoreHat();
	}
    public void setObject(GameObject pObject)
	{
		// pObject must have a Hat component. Sprite, colour and type are all read from it before
		// createButton runs.
		_itemImage.sprite = pObject.GetComponent<Hat> ().getSprite ().sprite;
		_itemImage.color = pObject.GetComponent<Hat>().getSpriteColor();
        _hatType = pObject.GetComponent<Hat>().getHatType();
		createButton ();
	}

	private void createButton()
	{
		MyStore.ProductHat product = MyStore.Instance.getHat (_hatType);
		// Owned items show the "HaveIt" label and hide coin and price. Equipped then decides
		// between equipped and equip. Unowned items show either the Facebook login with its title
		// label or buy with the price.
		if (product.Quantity > 0) {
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
                // The store price is cast to int and shown as a plain number without group
                // separators.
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
        // btn_lock is controlled only here and is independent of the other controls, which
        // createButton sets.
        btn_lock.SetActive(pValue);
        if (pValue)
        {
            // The level is formatted with n0, giving group separators and no decimals.
            Text_levelRequest.text = pLevel.ToString("n0");
        }
    }
}
