/*
 * Drives one clothes entry in the store: it polls every touch each frame, hit-tests it with a 2D
 * raycast through the camera named "Store Camera", and runs the pressed button's action when the
 * touch ends. A touch counts as a tap only if it began on one of this entry's buttons, never
 * drifted more than about nine pixels vertically from its start, and summed less than 250 of
 * vertical travel. setObject must run first, since it fixes the clothe type that createButton and
 * every action look up in MyStore. Actions preview, equip or unequip through MyStore, or hand off
 * to the InventoryClothes among the parents.
 */
using UnityEngine;

public class BuyButtonClothes : MonoBehaviour {

    [SerializeField] SpriteRenderer _itemImage;
    [SerializeField] TextMesh _price;
    [SerializeField] GameObject coinIcon;
    [SerializeField] GameObject btn_buy;
    [SerializeField] GameObject tick_equip;
    [SerializeField] GameObject btn_equip;
    [SerializeField] GameObject btn_loginFacebook;
    [SerializeField] GameObject Text_haveIt;
    [SerializeField] GameObject btn_lock;
    [SerializeField] TextMesh Text_levelRequest;

    /// <summary>
    /// Set by setObject from the Clothe component; the layout in createButton and every action look
    /// the item up in MyStore by this value.
    /// </summary>
    eClothes _clotheType;
    /// <summary>
    /// Armed in OnPointerBegan when a touch starts on one of this entry's buttons, cleared by
    /// vertical drift in OnPointerMoved, and required by OnPointerEnded before any action runs.
    /// </summary>
    bool canPressButton;
    /// <summary>
    /// Per-touch sum of vertical distance from the starting y, added once for every Moved or
    /// Stationary frame; a tap is rejected once it reaches 250.
    /// </summary>
    float _moveY;
    /// <summary>
    /// Screen y where the touch began, set on every touch start whether or not a button was hit.
    /// </summary>
    float _positionY;
    /// <summary>
    /// Screen y of the last touch that began on one of this entry's buttons; OnPointerMoved
    /// measures drift from it.
    /// </summary>
    float _posY;
    VirtualPetGame _game;

    void Start()
    {
        // FindObjectOfType returns the first active VirtualPetGame, or null if there is none, in
        // which case the click sound call in OnPointerBegan throws.
        _game = (VirtualPetGame) FindObjectOfType(typeof(VirtualPetGame));
    }

    void Update()
    {
        // Every entry polls the same Input.touches, so each one sees every touch and reacts only
        // when the hit object is one of its own buttons.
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

            // Stationary frames also reach OnPointerMoved, so a finger held still away from its
            // start keeps adding to _moveY.
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                OnPointerMoved(p);
            }
        }
    }

    void OnPointerBegan(Vector3 position)
    {
        // Reset at each touch start so travel from an earlier gesture cannot block this one.
        _moveY = 0;
        _positionY = position.y;

        // Every camera named "Store Camera" is tried; if none exists the touch is ignored
        // entirely.
        foreach (Camera camera in Camera.allCameras)
        {
            if (camera.name == "Store Camera")
            {
                Ray r = camera.ScreenPointToRay(position);
                // Casts from the ray origin up to 20 units along the camera's direction and
                // returns the first 2D collider hit.
                RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20.0f);

                if (hit)
                {
                    GameObject g = hit.transform.gameObject;

                    // The five checks are independent and do the same thing: arm the tap, play a
                    // click and record the start y; a touch starting elsewhere leaves
                    // canPressButton as it was.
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

                    if (g == tick_equip)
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
        // Adds the distance from the start y, not from the previous frame: a finger resting 10
        // pixels off for 25 frames reaches 250 and blocks the tap.
        _moveY += Mathf.Abs(_positionY - position.y);
        // The drift is scaled by 0.011, so the ±0.1 limit is about 9.1 pixels: a 10-pixel move
        // gives 0.11 and disarms the tap, while 9 pixels gives 0.099 and keeps it armed.
        float tmp = (position.y - _posY) * 0.011f;
        if (tmp > 0.1f || tmp < -0.1f)
        {
            canPressButton = false;
        }
    }

    void OnPointerEnded(Vector3 position)
    {
        // The ray is cast again at the release point, so an action runs only if the finger is
        // lifted over one of this entry's buttons.
        foreach (Camera camera in Camera.allCameras)
        {
            if (camera.name == "Store Camera")
            {
                Ray r = camera.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20.0f);

                if (hit)
                {
                    GameObject g = hit.transform.gameObject;

                    // Compared with the summed per-frame distances in _moveY, not with the net
                    // displacement of the touch.
                    if (_moveY < 250)
                    {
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

                        if (g == tick_equip)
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

                // Cleared after every release seen through the store camera, hit or not, so each
                // tap must be armed anew by OnPointerBegan.
                canPressButton = false;
            }
        }
    }

    void buyObject()
    {
        // No coins change hands here; the clothe type is passed to the inventory's preview.
        GetComponentInParent<InventoryClothes>().previewClothes(_clotheType);
    }

    void buyObjectLocked()
    {
        // The inventory is told the clothe type first, then the popup receives this item's Price
        // truncated to int.
        GetComponentInParent<InventoryClothes>().setclotheType(_clotheType);

        GetComponentInParent<InventoryClothes>().openPopupLevelRequest((int)MyStore.Instance.getClothe(_clotheType).Price);
    }

    void equipObject()
    {
        // After MyStore records the equip, the inventory rebuilds its clothes listing via
        // createStoreClothes.
        MyStore.Instance.equipClothe(_clotheType);
        GetComponentInParent<InventoryClothes>().createStoreClothes();
    }

    void unequipObject()
    {
        // unequipClothe is called without a type; the listing is then rebuilt as for equipping.
        MyStore.Instance.unequipClothe();
        GetComponentInParent<InventoryClothes>().createStoreClothes();
    }

    public void setObject(GameObject pObject)
    {
        // pObject must carry a Clothe component; its sprite and tint are copied onto this entry's
        // image.
        _itemImage.sprite = pObject.GetComponent<Clothe>().getSprite().sprite;
        _itemImage.color = pObject.GetComponent<Clothe>().getSpriteColor();

        _clotheType = pObject.GetComponent<Clothe>().getClotheType();

        createButton();
    }

    void createButton()
    {
        // Layout follows MyStore's state: owned and equipped shows the tick, owned and not
        // equipped shows the equip button, unowned regular items show price, coin and buy, and
        // unowned Facebook items show the Facebook title and login button.
        MyStore.ProductClothes productClothe = MyStore.Instance.getClothe(_clotheType);

        // Any positive quantity counts as owned; the Facebook flag is consulted only when quantity
        // is 0 or less.
        if (productClothe.Quantity > 0)
        {
            Text_haveIt.SetActive(true);
            Text_haveIt.GetComponent<Text>().changeIdString("HaveIt");
            _price.gameObject.SetActive(false);
            coinIcon.SetActive(false);
            btn_loginFacebook.SetActive(false);

            if (productClothe.Equipped)
            {
                btn_buy.SetActive(false);
                btn_equip.SetActive(false);
                tick_equip.SetActive(true);
            }
            else
            {
                btn_buy.SetActive(false);
                btn_equip.SetActive(true);
                tick_equip.SetActive(false);
            }
        }
        else
        {
            if (!productClothe.IsFacebookProduct)
            {
                coinIcon.SetActive(true);
                _price.gameObject.SetActive(true);
                Text_haveIt.SetActive(false);

                btn_buy.SetActive(true);
                btn_equip.SetActive(false);
                tick_equip.SetActive(false);
                btn_loginFacebook.SetActive(false);
                setPrice((int)productClothe.Price);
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
        // Plain integer text without digit grouping, unlike the level text in setLock.
        _price.text = pPrice.ToString();
    }

    public void setLock(bool pValue, int pLevel)
    {
        // createButton never touches btn_lock, so this lock state is independent of the ownership
        // layout and of call order.
        btn_lock.SetActive(pValue);

        if (pValue)
        {
            // "n0" uses the current culture's group separator and no decimals, so 1500 becomes
            // "1,500" under an English culture.
            Text_levelRequest.text = pLevel.ToString("n0");
        }
    }

}
