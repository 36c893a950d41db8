/*
 * Drives one pot entry in the pot inventory. setObject copies the sprite, color and pot type from
 * a Pots prefab, while the price, localized description and owned-count badge are filled in by
 * separate calls. Touches are polled every frame and raycast through the camera named "Main
 * Camera"; a press on btn_buy arms the entry and a release over it buys. A purchase spends coins
 * through MyStore when the balance covers the price. Otherwise, depending on configuration, it
 * opens a store, rewarded-ad or no-money popup on the parent InventoryPots.
 */
using UnityEngine;

public class BuyButtonPots : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _itemImage;

    [SerializeField]
    private TextMesh _description;

    [SerializeField]
    private TextMesh _descriptionRU;
    
    [SerializeField]
    private TextMesh _price;
    
    [SerializeField]
    private GameObject btn_buy;

    [SerializeField]
    private GameObject _CartelitoCant;

    [SerializeField]
    private TextMesh _cant;

    private ePotas _potasType; 

    private VirtualPetGame _game;
    
    /// <summary>
    /// Armed by a press on btn_buy and cleared after every release; moving the finger does not
    /// disarm it.
    /// </summary>
    private bool canPress;

    void Start ()
    {
        _game = GameObject.FindObjectOfType<VirtualPetGame> ();
    }
    
    void Update ()
    {
      	leerTouch();
    }

    private void leerTouch ()
    {
        // An Escape key press is passed to the release handler at the mouse position; it buys only
        // if an earlier touch armed canPress and the mouse lies over btn_buy.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            Vector3 mouseVector = Input.mousePosition;
            OnPointerEnded (mouseVector);
        }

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
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay (position);
                RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20f);
                
                if (hit)
                {
                    
                    GameObject g = hit.transform.gameObject;
                    
                    if (g == btn_buy)
                    {
                        _game.playClickSound ();
                        canPress = true;
                    }
                }
            }
        }
    }
    
    void OnPointerMoved (Vector3 position)
    {
    }

    void OnPointerEnded (Vector3 position)
    {
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);

                if (hit)
                {
                    GameObject g = hit.transform.gameObject;                  

                    if (g == btn_buy && canPress)
                    {
                        buyObject();
                    }
                }
            }
        }
        
        // Reset on every release so each purchase needs its own press.
        canPress = false;
    }

    private void buyObject ()
    {
        MyStore.ProductPotas _potaSelect = MyStore.Instance.getPotas (_potasType);

        // The coin stock must be at least the price, so an exact balance is enough.
        if (_potaSelect.Price <= MyStore.Instance.FindCurrency ("coin").Stock)
        {
            // The transaction for the price in the "coin" currency is passed to MyStore.Buy, and
            // the badge is then updated from the product's Quantity.
            Market.TransactionVirtual tranCoin_ = new Market.TransactionVirtual (_potaSelect.Price, 1f, _potaSelect, MyStore.Instance.FindCurrency ("coin"), false);
            MyStore.Instance.Buy (tranCoin_);
            setCant ((int)_potaSelect.Quantity);
            _game.playBuySound (); 
        } 
        else 
        {            
            // Short of coins: the in-app store popup takes priority when it is enabled. Otherwise,
            // with rewarded ads enabled, the ad popup opens if an ad is ready and the no-money
            // popup opens if not. With both settings off, nothing opens.
            if (Configuration.Instance.getStoreInap()) {
                GetComponentInParent<InventoryPots>().openPopupStore(true);
            } else {
                if (Configuration.Instance.getShowRewardedAds())                 
                {
                    if (BxLib.BxAds.BxAds.GetInstance().IsRewardedAdAvailableToShow()) 
                    {
                        GetComponentInParent<InventoryPots>().openRewordAds(true);
                    }
                    else
                    {
                        GetComponentInParent<InventoryPots>().openNoMoney(true);
                    }
                }
            }
        }
    }

    public void setObject (GameObject pObject)
    {
        _itemImage.sprite = pObject.GetComponent<Pots> ().getSpriteRenderer ().sprite;
        _itemImage.color = pObject.GetComponent<Pots> ().getSpriteRenderer ().color;

        _potasType = pObject.GetComponent<Pots> ().getPotType ();
    }

    public void setPrice (int pPrice)
    {
        _price.text = pPrice.ToString ();
    }

    public void setDescription (string pName)
    {
        string _message = BxLib.BxAds.BxAds.GetInstance ().GetLanguageValue (pName);
        string _language = BxLib.BxAds.BxAds.GetInstance ().GetApplicationLanguage ();
        // The language is cut to its first two letters, falling back to "en" when it is shorter:
        // "ru-RU" gives "ru" and "" gives "en".
        if (_language.Length < 2) {
            _language = "en";
        } else {
            _language = _language.Substring (0, 2);
        }

        // Both text meshes get the same message; only which one is active depends on the language.
        _description.text = _message;
        _descriptionRU.text = _message;

        switch (_language) {

        case "ru":
            _description.gameObject.SetActive (false);
            _descriptionRU.gameObject.SetActive (true);
            break;
         
        default:
            _description.gameObject.SetActive (true);
            _descriptionRU.gameObject.SetActive (false);
            break;
        }
    }

    public void setCant (int pCant)
    {
        // A zero or negative count hides the badge; positive counts are shown with "n0" grouping.
        if (pCant > 0)
        {
            _CartelitoCant.SetActive (true);
            _cant.text = pCant.ToString ("n0");
        }
        else 
        {
            _CartelitoCant.SetActive (false);
        }           
    }

}
