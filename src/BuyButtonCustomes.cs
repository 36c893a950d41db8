/*
 * Drives one custom-item entry in the store: touches, hit-tested through the camera named "Store
 * Camera", arm a tap when they start on one of this entry's buttons, a vertical drift beyond about
 * nine pixels cancels it, and release over a button runs its action. There is no cap on total
 * travel, and the armed flag is cleared after every touch end, even when no store camera exists.
 * setObject fixes the custom type, and createButton reads its owned, equipped and Facebook flags
 * from MyStore to choose which buttons show. Actions go through MyStore and the InventoryClothes
 * among the parents.
 */
using UnityEngine;

public class BuyButtonCustomes : MonoBehaviour
{

    [SerializeField] SpriteRenderer _itemImage;
    [SerializeField] TextMesh _price;
    [SerializeField] GameObject coinIcon;
    [SerializeField] GameObject btn_buy;
    [SerializeField] GameObject btn_equiped;
    [SerializeField] GameObject btn_equip;
    [SerializeField] GameObject btn_loginFacebook;
    [SerializeField] GameObject btn_lock;
    [SerializeField] GameObject Text_haveIt;
    [SerializeField] TextMesh Text_levelRequest;

    /// <summary>
    /// Set by setObject from the Custom component; every action and the layout look the item up in
    /// MyStore by this value.
    /// </summary>
    eCustom _customType;
    /// <summary>
    /// Armed when a touch starts on one of this entry's buttons, cleared by vertical drift, and
    /// checked on release before any action runs.
    /// </summary>
    bool canPressButton;
    /// <summary>
    /// Screen y of the last touch that began on one of this entry's buttons; drift is measured from
    /// it.
    /// </summary>
    float _posY;
    VirtualPetGame _game;

    void Start()
    {
        // Holds the first VirtualPetGame found, or null if none exists, which would make the click
        // sound call throw.
        _game = (VirtualPetGame)FindObjectOfType(typeof(VirtualPetGame));
    }

    void Update()
    {
        // Each entry polls all touches and reacts only when the hit object is one of its own
        // buttons.
        leerTouch();
    }

    private void leerTouch()
    {
        foreach (Touch touch in Input.touches)
        {
            Vector3 p = Vector3.zero;
            p.x = touch.position.x;
            p.y = touch.position.y;

            //Click
            if (touch.phase == TouchPhase.Began)
            {
                OnPointerBegan(p);
            }

            //End click
            if (touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(p);
            }

            // Stationary frames are passed on as well, though with no movement they leave the
            // drift unchanged.
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                OnPointerMoved(p);
            }
        }
    }

    void OnPointerBegan(Vector3 position)
    {
        foreach (Camera camera in Camera.allCameras)
        {
            // Only cameras named "Store Camera" take part; with none, no tap can be armed.
            if (camera.name == "Store Camera")
            {
                Ray r = camera.ScreenPointToRay(position);
                // Casts up to 20 units from the ray origin along the camera's direction and
                // returns the first 2D collider hit.
                RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20.0f);

                if (hit)
                {
                    GameObject g = hit.transform.gameObject;

                    // Each of the five checks arms the tap, plays a click and records the start y;
                    // a touch starting elsewhere leaves canPressButton as it was.
                    if (g == btn_buy)
                    {
                        canPressButton = true;
                        _game.playClickSound();
                        _posY = position.y;
                    }

                    if (g == btn_equip)
                    {
                        canPressButton = true;
                        _game.playClickSound();
                        _posY = position.y;
                    }

                    if (g == btn_equiped)
                    {
                        canPressButton = true;
                        _game.playClickSound();
                        _posY = position.y;
                    }

                    if (g == btn_lock)
                    {
                        canPressButton = true;
                        _game.playClickSound();
                        _posY = position.y;
                    }

                    if (g == btn_loginFacebook)
                    {
                        canPressButton = true;
                        _game.playClickSound();
                        _posY = position.y;
                    }
                }
            }
        }
    }

    void OnPointerMoved(Vector3 position)
    {
        // Scaled by 0.011, the ±0.1 limit is about 9.1 pixels: moving 10 pixels from the start
        // gives 0.11 and cancels the tap, moving 9 gives 0.099 and keeps it.
        float tmp = (position.y - _posY) * 0.011f;
        if (tmp > 0.1f || tmp < -0.1f)
        {
            canPressButton = false;
        }
    }

    void OnPointerEnded(Vector3 position)
    {
        foreach (Camera camera in Camera.allCameras)
        {
            if (camera.name == "Store Camera")
            {
                Ray r = camera.ScreenPointToRay(position);
                // The release point is hit-tested again, so the action runs only if the finger is
                // lifted over one of this entry's buttons.
                RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20.0f);

                if (hit)
                {
                    GameObject g = hit.transform.gameObject;

                    if (g == btn_buy)
                    {
                        if (canPressButton)
                        {
                            buyObject();
                        }
                    }

                    if (g == btn_equip)
                    {
                        if (canPressButton)
                        {
                            equipObject();
                        }
                    }

                    if (g == btn_equiped)
                    {
                        if (canPressButton)
                        {
                            // The equipped button acts as the unequip control.
                            unequipObject();
                        }
                    }

                    if (g == btn_lock)
                    {
                        if (canPressButton)
                        {
                            buyObjectLocked();
                        }
                    }

                    if (g == btn_loginFacebook)
                    {
                        if (canPressButton)
                        {
                            // Custom items use the same InventoryClothes popup for Facebook login.
                            GetComponentInParent<InventoryClothes>().openPopupLoginFacebook();
                        }
                    }
                }
            }
        }
        // Outside the camera loop, so every touch end disarms the tap even when no store camera is
        // found.
        canPressButton = false;
    }

    void buyObject()
    {
        // No purchase happens here; the custom type is handed to the inventory's preview.
        GetComponentInParent<InventoryClothes>().previewCustom(_customType);
    }

    void buyObjectLocked()
    {
        // The inventory is told the custom type first, then the popup receives this item's Price
        // truncated to int.
        GetComponentInParent<InventoryClothes>().setCustomType(_customType);

        GetComponentInParent<InventoryClothes>().openPopupLevelRequest((int)MyStore.Instance.getCustom(_customType).Price);
    }

    void equipObject()
    {
        // After MyStore records the equip, the inventory rebuilds its custom listing via
        // createStoreCustom.
        MyStore.Instance.equipCustom(_customType);
        GetComponentInParent<InventoryClothes>().createStoreCustom();
    }

    void unequipObject()
    {
        // unequipCustom takes no type; the custom listing is rebuilt afterwards as for equipping.
        MyStore.Instance.unequipCustom();
        GetComponentInParent<InventoryClothes>().createStoreCustom();
    }

    public void setObject(GameObject pObject)
    {
        // pObject must carry a Custom component; its sprite and tint are copied onto this entry's
        // image.
        _itemImage.sprite = pObject.GetComponent<Custom>().getSprite().sprite;
        _itemImage.color = pObject.GetComponent<Custom>().getSpriteColor();

        _customType = pObject.GetComponent<Custom>().getCustomType();

        createButton();
    }

    void createButton()
    {
        // The product's quantity, equipped flag and Facebook flag pick one of four layouts, each
        // setting every button, label and price element explicitly.
        MyStore.ProductCustom productCustom = MyStore.Instance.getCustom(_customType);

        // Any positive quantity counts as owned, and then the Facebook flag is ignored.
        if (productCustom.Quantity > 0)
        {
            Text_haveIt.SetActive(true);
            Text_haveIt.GetComponent<Text>().changeIdString("HaveIt");
            _price.gameObject.SetActive(false);
            coinIcon.SetActive(false);
            btn_loginFacebook.SetActive(false);

            if (productCustom.Equipped)
            {
                btn_buy.SetActive(false);
                btn_equip.SetActive(false);
                btn_equiped.SetActive(true);
            }
            else
            {
                btn_buy.SetActive(false);
                btn_equip.SetActive(true);
                btn_equiped.SetActive(false);
            }
        }
        else
        {
            // Unowned regular items show coin price and buy; unowned Facebook items replace them
            // with the Facebook title and login button.
            if (!productCustom.IsFacebookProduct)
            {
                coinIcon.SetActive(true);
                _price.gameObject.SetActive(true);
                Text_haveIt.SetActive(false);

                btn_buy.SetActive(true);
                btn_equip.SetActive(false);
                btn_equiped.SetActive(false);
                btn_loginFacebook.SetActive(false);
                setPrice((int)productCustom.Price);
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
        // Plain integer text without digit grouping.
        _price.text = pPrice.ToString();
    }

    public void setLock(bool pValue, int pLevel)
    {
        // createButton never touches btn_lock, so locking is independent of ownership state and of
        // call order.
        btn_lock.SetActive(pValue);

        if (pValue)
        {
            // "n0" adds the current culture's group separator, so 1500 shows as "1,500" under an
            // English culture.
            Text_levelRequest.text = pLevel.ToString("n0");
        }
    }

}
