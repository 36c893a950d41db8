/*
 * Drives one eyelash row in the shop. setObject copies the item's sprite, colour and type, then
 * createButton picks the visible buttons from the store's product state. Every frame the row polls
 * all touches. A press on one of its buttons seen through the Store Camera arms canPressButton and
 * records _posY. Vertical drift disarms it. A release over an armed button calls the parent
 * InventoryClothes or MyStore to preview, equip, unequip, open the level popup or open the
 * Facebook login. Start must run before any tap, because every press uses _game.
 */
using UnityEngine;

/// <summary>
/// One shop row for eyelashes, with the same tap and display rules as the clothing and accessory
/// rows, keyed by eEyelash.
/// </summary>
public class BuyButtonEyelashes : MonoBehaviour
{

    /// <summary>
    /// Each of these buttons is matched by object reference against the raycast hit, so each needs
    /// a 2D collider for Physics2D.Raycast to find it.
    /// </summary>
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
    /// Set only by setObject. Until then it holds the enum's default value, and every action and
    /// createButton read it.
    /// </summary>
    eEyelash _eyelashesType;
    /// <summary>
    /// Set by OnPointerBegan, cleared by OnPointerMoved on drift and by OnPointerEnded on every
    /// release.
    /// </summary>
    bool canPressButton;
    /// <summary>
    /// The y position of the press that armed the row; OnPointerMoved measures drift from it.
    /// </summary>
    float _posY;
    VirtualPetGame _game;

    void Start()
    {
        // Cached once at start and used for the click sound on each press.
        _game = (VirtualPetGame)FindObjectOfType(typeof(VirtualPetGame));
    }

    void Update()
    {
        leerTouch();
    }

    private void leerTouch()
    {
        // All fingers share canPressButton and _posY, so a second finger's press resets the
        // reference point and any finger's release disarms the row.
        foreach (Touch touch in Input.touches)
        {
            Vector3 p = Vector3.zero;
            p.x = touch.position.x;
            p.y = touch.position.y;

            //Click
            if (touch.phase == TouchPhase.Began)
            {
                // A touch has one phase per frame, so at most one handler runs for it. A Canceled
                // touch runs none and leaves canPressButton as it was.
                OnPointerBegan(p);
            }

            //End click
            if (touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(p);
            }

            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                // Stationary frames also run the drift check, which only compares against _posY
                // and so cannot disarm a finger held still.
                OnPointerMoved(p);
            }
        }
    }

    /// <summary>
    /// A tap is armed only when the press hits this row's own buttons through the Store Camera.
    /// </summary>
    void OnPointerBegan(Vector3 position)
    {
        // Camera.allCameras lists enabled cameras, so a disabled Store Camera also blocks all
        // presses.
        foreach (Camera camera in Camera.allCameras)
        {
            if (camera.name == "Store Camera")
            {
                Ray r = camera.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20.0f);

                if (hit)
                {
                    // Hits on other objects match no field here, so this row does nothing for
                    // them.
                    GameObject g = hit.transform.gameObject;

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

    /// <summary>
    /// Scaled by 0.011 against 0.1, so about 9 pixels of vertical drift turns the press into a
    /// scroll.
    /// </summary>
    void OnPointerMoved(Vector3 position)
    {
        // For a press at y 400, a move to 410 gives 10 × 0.011 = 0.11, which disarms. A move to
        // 409 gives 0.099, which keeps the tap armed. Horizontal movement is never checked.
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
                RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20.0f);

                if (hit)
                {
                    // The release may land on a different button of this row than the press. If
                    // the drift stayed under the limit, that button's action runs.
                    GameObject g = hit.transform.gameObject;

                    if (g == btn_buy)
                    {
                        if (canPressButton)
                        {
                            // Buying here only opens a preview in the parent; no coins change in
                            // this class.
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
                            GetComponentInParent<InventoryClothes>().openPopupLoginFacebook();
                        }
                    }
                }
            }
        }
        // Cleared after every touch end, hit or not, so a later release cannot fire a stale press.
        canPressButton = false;
    }

    void buyObject()
    {
        // GetComponentInParent also searches this object itself before its ancestors.
        GetComponentInParent<InventoryClothes>().previewEyelashes(_eyelashesType);
    }

    /// <summary>
    /// The popup gets the type first, then the item price as its value.
    /// </summary>
    void buyObjectLocked()
    {
        GetComponentInParent<InventoryClothes>().setEyelashesType(_eyelashesType);

        GetComponentInParent<InventoryClothes>().openPopupLevelRequest((int)MyStore.Instance.getEyelash(_eyelashesType).Price);
    }

    /// <summary>
    /// Rebuilds the eyelash list so only one row shows as equipped.
    /// </summary>
    void equipObject()
    {
        // The store is updated before the list is rebuilt, so the new rows read the new equipped
        // state.
        MyStore.Instance.equipEyelashes(_eyelashesType);
        GetComponentInParent<InventoryClothes>().createStoreEyelash();
    }

    void unequipObject()
    {
        MyStore.Instance.unequipEyelashes();
        GetComponentInParent<InventoryClothes>().createStoreEyelash();
    }

    /// <summary>
    /// pObject must carry an Eyelashes component.
    /// </summary>
    public void setObject(GameObject pObject)
    {
        _itemImage.sprite = pObject.GetComponent<Eyelashes>().getSprite().sprite;
        _itemImage.color = pObject.GetComponent<Eyelashes>().getSpriteColor();

        _eyelashesType = pObject.GetComponent<Eyelashes>().getEyelashType();

        createButton();
    }

    /// <summary>
    /// Shows the tick when owned and equipped, equip when owned, a coin price when buyable, and
    /// login when Facebook-only.
    /// </summary>
    void createButton()
    {
        // The product is fetched anew on each call, so the row reflects the store at the moment it
        // is built or rebuilt.
        MyStore.ProductEyelash productEyelash = MyStore.Instance.getEyelash(_eyelashesType);

        // Only a positive quantity counts as owned; zero shows the buy or login state.
        if (productEyelash.Quantity > 0)
        {
            Text_haveIt.SetActive(true);
            // The label shows a text looked up by key rather than a literal string.
            Text_haveIt.GetComponent<Text>().changeIdString("HaveIt");
            _price.gameObject.SetActive(false);
            coinIcon.SetActive(false);
            btn_loginFacebook.SetActive(false);

            if (productEyelash.Equipped)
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
            if (!productEyelash.IsFacebookProduct)
            {
                coinIcon.SetActive(true);
                _price.gameObject.SetActive(true);
                Text_haveIt.SetActive(false);
                
                btn_buy.SetActive(true);
                btn_equip.SetActive(false);
                btn_equiped.SetActive(false);
                btn_loginFacebook.SetActive(false);

                // Price text is written only in this branch; the other branches hide it and leave
                // the old text behind.
                setPrice((int)productEyelash.Price);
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

    /// <summary>
    /// Plain ToString has no group separators, so 1200 shows as "1200", unlike the level text in
    /// setLock.
    /// </summary>
    public void setPrice(int pPrice)
    {
        _price.text = pPrice.ToString();
    }

    /// <summary>
    /// Only the lock button toggles; the level is shown with group separators.
    /// </summary>
    public void setLock(bool pValue, int pLevel)
    {
        // Runs apart from createButton; passing false hides the lock but keeps the old level text.
        btn_lock.SetActive(pValue);

        if (pValue)
        {
            Text_levelRequest.text = pLevel.ToString("n0");
        }
    }

}
