/*
 * Drives one food entry in the store: a short tap on its buy or lock button buys one unit or opens
 * a level-request popup, while a vertical drag is handed to the InventoryFood above via
 * setCanDrag. Each touch end resets the drag state and calls setCanDrag(false) for every entry. A
 * purchase compares the price with the "coin" currency stock, buys through MyStore when
 * affordable, and otherwise opens the in-app store, a rewarded-ad offer or a no-money popup
 * according to Configuration. The bubble showing how many of this food are held is refreshed by
 * setObject and after each purchase attempt.
 */
using UnityEngine;

public class BuyButtonFood : MonoBehaviour
{

    [SerializeField] SpriteRenderer _itemImage;
    [SerializeField] TextMesh _name;
    [SerializeField] TextMesh _price;
    [SerializeField] GameObject btn_buy;
    [SerializeField] GameObject btn_lock;
    [SerializeField] GameObject globito;
    [SerializeField] TextMesh _cantFood;
    [SerializeField] TextMesh _levelRequest;

    /// <summary>
    /// Set by setObject from the Food component; purchases and the quantity bubble look the item up
    /// in MyStore by this value.
    /// </summary>
    eFoods _foodType;
    /// <summary>
    /// Armed when a touch starts on buy or lock, cleared once the touch drifts into a drag, and
    /// required on release.
    /// </summary>
    bool canBuy;
    /// <summary>
    /// True only between a touch start on one of this entry's buttons and the next touch end;
    /// without it, no drag handoff happens.
    /// </summary>
    bool _canCheckMove;
    /// <summary>
    /// Set once a drag has been handed over, so setCanDrag(true) runs at most once per touch.
    /// </summary>
    bool _move;
    /// <summary>
    /// Screen y where the armed touch began.
    /// </summary>
    float _posY;
    VirtualPetGame _game;

    void Start()
    {
        _game = (VirtualPetGame) FindObjectOfType(typeof(VirtualPetGame));
    }

    void Update()
    {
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
            if (camera.name == "Store Camera")
            {
                Ray r = camera.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20.0f);

                if (hit)
                {
                    GameObject g = hit.transform.gameObject;

                    if (g == btn_buy)
                    {
                        canBuy = true;
                        _canCheckMove = true;
                        _posY = position.y;
                        _game.playClickSound();
                    }

                    if (g == btn_lock)
                    {
                        canBuy = true;
                        _canCheckMove = true;
                        _posY = position.y;
                        _game.playClickSound();
                    }
                }
            }
        }
    }

    void OnPointerMoved(Vector3 position)
    {
        if (!_move)
        {
            if (_canCheckMove)
            {
                // A vertical move of more than 20 pixels from the start counts as a drag: starting
                // at 400 and reaching 379 gives 21, which cancels the tap and starts the drag.
                if ((_posY - position.y) > 20 ||
                    (_posY - position.y) < -20)
                {
                    canBuy = false;
                    // The search starts at the parent, so the InventoryFood must sit on the parent
                    // or above it.
                    transform.parent.GetComponentInParent<InventoryFood>().setCanDrag(true, position.y);
                    _move = true;
                }
            }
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
                    GameObject g = hit.transform.gameObject;

                    if (g == btn_buy)
                    {
                        if (canBuy)
                        {
                            buyObject();
                        }
                    }

                    if (g == btn_lock)
                    {
                        if (canBuy)
                        {
                            buyLevelRequest();
                        }
                    }
                }
            }
        }

        // Runs on every touch end for every entry, whether or not the touch hit this one, so
        // setCanDrag(false) is called by each entry.
        _move = false;
        transform.parent.GetComponentInParent<InventoryFood>().setCanDrag(false, position.y);

        _canCheckMove = false;
        canBuy = false;
    }

    void buyObject()
    {
        MyStore.ProductFood _food = MyStore.Instance.getFood(_foodType);

        // A price equal to the stock is affordable: price 30 with 30 coins buys, with 29 it does
        // not.
        if (_food.Price <= MyStore.Instance.FindCurrency("coin").Stock)
        {
            // One unit of this food is bought at its Price, paid in the "coin" currency.
            Market.TransactionVirtual purchase = new Market.TransactionVirtual(_food.Price, 1, _food,
                                                                               MyStore.Instance.FindCurrency("coin"), false);

            MyStore.Instance.Buy(purchase);

            _game.playBuySound();

            // Drag is re-enabled after a successful purchase.
            GetComponentInParent<InventoryFood>().activeDrag(true);
        }
        else
        {
            // Without enough coins, the in-app store popup takes priority; rewarded ads are
            // checked only when it is disabled.
            if (Configuration.Instance.getStoreInap())
            {
                GetComponentInParent<InventoryFood>().openPopupStore(true);
            }
            else
            {
                if (Configuration.Instance.getShowRewardedAds())
                {

                    // The ad offer opens only if an ad is ready; otherwise the no-money popup is
                    // shown.
                    if (BxLib.BxAds.BxAds.GetInstance().IsRewardedAdAvailableToShow())
                    {
                        GetComponentInParent<InventoryFood>().openRewordAds(true);
                    }
                    else
                    {
                        GetComponentInParent<InventoryFood>().openNoMoney(true);
                    }
                }
                else
                {
                    // With neither the in-app store nor rewarded ads enabled, no popup opens and
                    // only drag is re-enabled.
                    GetComponentInParent<InventoryFood>().activeDrag(true);
                }
            }
        }

        // Refreshed after every attempt, affordable or not; the buy sound plays here whenever the
        // food's quantity is positive.
        if (MyStore.Instance.getFood(_foodType).Quantity > 0)
        {
            globito.SetActive(true);
            _cantFood.text = MyStore.Instance.getFood(_foodType).Quantity.ToString("n0");
            _game.playBuySound();
        }
        else
        {
            globito.SetActive(false);
        }
    }

    public void setObject(GameObject pObject)
    {
        _itemImage.sprite = pObject.GetComponent<Food>().getSpriteRenderer().sprite;
        _itemImage.color = pObject.GetComponent<Food>().getSpriteRenderer().color;

        _foodType = pObject.GetComponent<Food>().getFoodType();

        // The bubble shows only for a positive quantity, with the count grouped by "n0".
        if (MyStore.Instance.getFood(_foodType).Quantity > 0)
        {
            globito.SetActive(true);
            _cantFood.text = MyStore.Instance.getFood(_foodType).Quantity.ToString("n0");
        }
        else
        {
            globito.SetActive(false);
        }
    }

    public void setPrice(int pPrice)
    {
        _price.text = pPrice.ToString();
    }

    public void setName(string pName)
    {
        _name.text = pName;
    }

    public void setLock(bool pValue, int pLevel)
    {
        btn_lock.SetActive(pValue);
        // Lock and buy buttons are mutually exclusive, so a locked food cannot be bought from this
        // entry.
        btn_buy.SetActive(!pValue);
		if (pValue)
        {
			// "n0" gives the level with culture group separators and no decimals.
			_levelRequest.text = pLevel.ToString("n0");
		}
    }

    private void buyLevelRequest()
    {
        // The inventory builds the level-request popup for this food type.
        GetComponentInParent<InventoryFood>().createPopupLevelRequest(_foodType);
    }
}
