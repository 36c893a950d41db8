/*
 * Drives one moustache entry in the store list. setObject copies the sprite, color and type from a
 * prefab. createButton then shows the buy, equip, equipped-tick or Facebook-login controls
 * according to the product record in MyStore. Every frame each entry polls all touches itself and
 * raycasts through the camera named "Store Camera", so only the entry whose own button objects are
 * hit reacts. A tap counts only when it starts on one of those buttons, does not drift vertically
 * past the threshold in OnPointerMoved, and ends over a button; the release then previews, equips,
 * unequips, opens the level popup or opens the Facebook login through the parent InventoryClothes.
 */
using UnityEngine;

public class BuyButtonMoustaches : MonoBehaviour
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

    /// <summary>
    /// Set by setObject, and every store call in this class is keyed on it, so setObject must run
    /// before any tap is handled.
    /// </summary>
    private eMoustaches _moustacheType;

    [SerializeField]
    private GameObject btn_lock;

    [SerializeField]
    private TextMesh Text_levelRequest;

    /// <summary>
    /// Armed by OnPointerBegan when the press lands on one of this entry's buttons and cleared by
    /// OnPointerMoved on a vertical drag; OnPointerEnded acts only while it is true.
    /// </summary>
    private bool canPressButton;

    /// <summary>
    /// Screen y of the touch that armed the button, used as the reference point for the drag test.
    /// </summary>
    private float _posY;

    private VirtualPetGame _game;

    void Start ()
    {
        // Cached once so OnPointerBegan can play the click sound through it.
        _game = GameObject.FindObjectOfType<VirtualPetGame> ();
    }

    void Update ()
    {

      	leerTouch();
    }

    private void leerTouch ()
    {
        // Each touch is routed by its phase, so a Began on one finger and an Ended on another in
        // the same frame are both handled.
        foreach (Touch touch in Input.touches)
        {
            Vector3 vector = Vector3.zero;
            vector.x = touch.position.x;
            vector.y = touch.position.y;

            if (touch.phase == TouchPhase.Began)
            {
                OnPointerBegan(vector);
            }
            if (touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(vector);
            }
            if ((touch.phase == TouchPhase.Stationary) || (touch.phase == TouchPhase.Moved))
            {
                OnPointerMoved(vector);
            }
        }
    }

    void OnPointerBegan (Vector3 position)
    {
        // Only a camera named "Store Camera" is used, and the raycast runs once for each camera
        // with that name.
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "Store Camera")
            {
                Ray ray = cam.ScreenPointToRay (position);
                // 2D raycast from the touch ray's origin, reaching 20 units; hit tests true only
                // when a collider was found.
                RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20f);
                
                if (hit)
                {

                    GameObject g = hit.transform.gameObject;
                    
                    if (g == btn_buy)
                    {
                        canPressButton = true;
                        _game.playClickSound ();
                        // Remembers where the press started so OnPointerMoved can measure the
                        // vertical drag.
                        _posY = position.y;
                    }

                    if (g == btn_equip)
                    {
                        canPressButton = true;
                        _game.playClickSound ();
                        _posY = position.y;
                    }
                    
                    if (g == tick_equip)
                    {
                        canPressButton = true;
                        _game.playClickSound ();
                        _posY = position.y;
                    }

                    if (g == btn_lock)
                    {
                        canPressButton = true;
                        _game.playClickSound ();
                        _posY = position.y;
                    }

                    if (g == btn_loginFacebook)
                    {
                        canPressButton = true;
                        _game.playClickSound ();
                        _posY = position.y;
                    }
                }
            }
        }
    }
    
    void OnPointerMoved (Vector3 position)
    {
        // Scales the vertical drag. Past 0.1 either way, which is more than about 9.1 screen
        // pixels (0.1 / 0.011), the press is treated as a scroll and disarmed. Example: start y
        // 300 and current y 312 give 12 × 0.011 = 0.132, so the tap is cancelled.
        float diferencePos = (position.y - _posY) * 0.011f;

        if (diferencePos > 0.1f || diferencePos < -0.1f)
        {
            canPressButton = false;
        }
    }

    void OnPointerEnded (Vector3 position)
    {
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "Store Camera")
            {
                Ray ray = cam.ScreenPointToRay (position);
                RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20f);
                
                // The release must land over a button of this entry while the press is still
                // armed; the action run is the one for whichever button is under the release
                // point.
                if (hit && canPressButton)
                {
                    GameObject g = hit.transform.gameObject;
                    
                    if (g == btn_buy)
                    {
                        buyObject ();
                    }

                    if (g == btn_equip)
                    {
                        equipObject ();
                    }
                    
                    if (g == tick_equip)
                    {
                        unequipObject ();
                    }

                    if (g == btn_lock)
                    {
                        buyObjectLocked ();
                    }

                    if (g == btn_loginFacebook)
                    {
                        GetComponentInParent<InventoryClothes> ().openPopupLoginFacebook ();
                    }
                }
            }
        }
    }

    private void buyObject ()
    {
        // Buying starts with a preview handed to the parent InventoryClothes rather than a
        // purchase here.
        GetComponentInParent<InventoryClothes>().previewMoustache(_moustacheType);
    }

    private void buyObjectLocked ()
    {
        // The type is stored on the parent first so the level popup opened next refers to this
        // moustache; the popup receives the product's price cast to int.
        GetComponentInParent<InventoryClothes> ().setMoustacheType (_moustacheType);
        GetComponentInParent<InventoryClothes>().openPopupLevelRequest((int)MyStore.Instance.getMoustache(_moustacheType).Price);
    }

    private void equipObject ()
    {
        // After the equip state changes in MyStore, the parent InventoryClothes is asked to
        // rebuild through createStoreMoustaches.
        MyStore.Instance.equipMoustaches(_moustacheType);
        GetComponentInParent<InventoryClothes>().createStoreMoustaches();
    }

    private void unequipObject ()
    {
        MyStore.Instance.unequipMoustache();
        GetComponentInParent<InventoryClothes>().createStoreMoustaches();
    }

    public void setObject (GameObject pObject)
    {
        // All three values come from the Moustach component on the given object; the sprite and
        // color are copied onto this entry's own renderer.
        _itemImage.sprite = pObject.GetComponent<Moustach> ().getSprite ().sprite;
        _itemImage.color = pObject.GetComponent<Moustach> ().getSpriteColor ();

        _moustacheType = pObject.GetComponent<Moustach> ().getMoustacheType ();

        // The buttons depend on _moustacheType, so they are built only after it is set.
        createButton();
    }

    private void createButton()
    {
        MyStore.ProductMoustaches mProductMoustache_ = MyStore.Instance.getMoustache (_moustacheType);

        // Owned (Quantity above zero): price, coin and login are hidden, the "HaveIt" label is
        // shown, and Equipped chooses between the tick and the equip button.
        if (mProductMoustache_.Quantity > 0f)
        {
            Text_haveIt.SetActive(true);
            Text_haveIt.GetComponent<Text>().changeIdString("HaveIt");
            _price.gameObject.SetActive(false);
            coinIcon.SetActive(false);
            btn_loginFacebook.SetActive(false);
            
            if (mProductMoustache_.Equipped)
            {
                btn_buy.SetActive (false);
                btn_equip.SetActive (false);
                tick_equip.SetActive (true);
            } 
            else 
            {
                btn_buy.SetActive (false);
                btn_equip.SetActive (true);
                tick_equip.SetActive (false);
            }
        }
        else
        {
            // Not owned: a coin product shows its price and the buy button, while a Facebook
            // product shows only the login button and the "ButtonFacebookTitle" label instead of a
            // price.
            if (!mProductMoustache_.IsFacebookProduct)
            {
                coinIcon.SetActive (true);
                _price.gameObject.SetActive (true);
                Text_haveIt.SetActive (false);
                btn_buy.SetActive (true);
                btn_equip.SetActive (false);
                tick_equip.SetActive (false);
                btn_loginFacebook.SetActive (false);

                setPrice ((int)mProductMoustache_.Price);
            }
            else 
            {
                Text_haveIt.SetActive(true);
                Text_haveIt.GetComponent<Text>().changeIdString("ButtonFacebookTitle");
                coinIcon.SetActive (false);
                _price.gameObject.SetActive (false);
                btn_buy.SetActive (false);
                btn_equip.SetActive (false);
                tick_equip.SetActive (false);
                btn_loginFacebook.SetActive (true);
            }

        }
    }

    public void setPrice (int pPrice)
    {
        _price.text = pPrice.ToString ();
    }

    /// <summary>
    /// Shows the lock overlay when pValue is true and writes the level requirement with "n0"
    /// formatting, e.g. 1000 as "1,000" under an English culture. When pValue is false only the
    /// overlay is hidden and the text is left as it was.
    /// </summary>
    public void setLock (bool pValue, int pLevel)
    {
        btn_lock.SetActive (pValue);

        if (pValue)
        {
            Text_levelRequest.text = pLevel.ToString ("n0");
        }
    }
}
