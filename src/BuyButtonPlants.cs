/*
 * Drives one plant entry in the general store. setObject reads the sprite, color and plant type
 * from a Plant prefab, and createButton picks the visible controls from the MyStore product record
 * and the saved player level. Every entry polls touches in Update and raycasts through "Store
 * Camera". A press arms the entry when it lands on one of its buttons, a vertical drag beyond the
 * threshold disarms it, and the release runs the matching action through the parent GeneralStore.
 * Each release also clears the armed flag and the start position, so every tap needs a fresh
 * press.
 */
using UnityEngine;

public class BuyButtonPlants : MonoBehaviour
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
    
    private bool canPressButton;

    /// <summary>
    /// Set by setObject and used as the key for every MyStore and GeneralStore call in this class.
    /// </summary>
    private ePlant _plantType;

    private VirtualPetGame _game;

    private float _posY;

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
            if (cam.name == "Store Camera")
            {
                Ray ray = cam.ScreenPointToRay (position);
                RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20f);

                if (hit)
                {
                    
                    GameObject g = hit.transform.gameObject;
                    
                    if (g == btn_buy)
                    {
                        canPressButton = true;
                        _game.playClickSound ();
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
        // The threshold here is 0.2, so about 18.2 screen pixels of vertical movement (0.2 /
        // 0.011) cancel the tap. Example: start y 500 and current y 480 give -0.22, which disarms.
        float diferencePos = (position.y-_posY) * 0.011f;
        if (diferencePos > 0.2f || diferencePos < -0.2f)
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

                // An action requires a hit on one of this entry's buttons at release and a press
                // that was not cancelled.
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
                        GetComponentInParent<GeneralStore> ().openPopupLoginFacebook ();
                    }
                }
            }
        }

        // Cleared after every release, whether or not anything fired, so a later release without a
        // new press does nothing.
        canPressButton = false;
        _posY = 0f;
    }

    private void buyObject ()
    {
        // The plant type is handed to the parent before goBuy is called.
        GetComponentInParent<GeneralStore>().setPlantType (_plantType);
        GetComponentInParent<GeneralStore>().goBuy();
    }

    private void buyObjectLocked ()
    {
        GetComponentInParent<GeneralStore> ().setPlantType (_plantType);
        // The unlock cost passed to the popup is the price plus 100 for each missing level.
        // Example: price 50, required level 8 and saved level 5 give 50 + 100 × 3 = 350.
        // PlayerPrefs "level" reads 0 when nothing was saved, which raises the figure.
        GetComponentInParent<GeneralStore>().openPopupLevelRequest((int)MyStore.Instance.getPlants(_plantType).Price + 100 * (MyStore.Instance.getPlants(_plantType).LevelRequest - PlayerPrefs.GetInt("level")));
    }

    private void equipObject ()
    {
        // After equipping, the parent refreshes the plant buttons, and in the hall scene the
        // Hall's resetPlant is also called.
        MyStore.Instance.equipPlant(_plantType);
        GetComponentInParent<GeneralStore>().RefreshButtonsPlants();
        if (Configuration.Instance.getScene() == eScene.hall) {
            GameObject.FindObjectOfType<Hall> ().resetPlant ();
        }
    }

    private void unequipObject ()
    {
    }

    public void setObject (GameObject pObject)
    {
        _itemImage.sprite = pObject.GetComponent<Plant> ().getSpriteRenderer ().sprite;
        _itemImage.color = pObject.GetComponent<Plant> ().getSpriteRenderer ().color;

        _plantType = pObject.GetComponent<Plant> ().getPlantType ();

        createButton ();
    }

    public void createButton ()
    {
        MyStore.ProductPlant mProductPlant_ = MyStore.Instance.getPlants (_plantType);
        // Owned: the "HaveIt" label replaces the price, coin and login controls, and Equipped
        // selects the tick over the equip button.
        if (mProductPlant_.Quantity > 0f)
        {
            Text_haveIt.SetActive(true);
            Text_haveIt.GetComponent<Text>().changeIdString("HaveIt");
            _price.gameObject.SetActive(false);
            coinIcon.SetActive(false);
            btn_loginFacebook.SetActive(false);
            if (mProductPlant_.Equipped)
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
            // Not owned: coin products show their price and the buy button, and Facebook products
            // show only the login button with the Facebook label.
            if (!mProductPlant_.IsFacebookProduct)
            {
                coinIcon.SetActive (true);
                _price.gameObject.SetActive (true);
                Text_haveIt.SetActive (false);
                btn_buy.SetActive (true);
                btn_equip.SetActive (false);
                tick_equip.SetActive (false);
                btn_loginFacebook.SetActive (false);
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
            
            // The price text is written for both unowned kinds, even when its object is hidden.
            setPrice ((int)mProductPlant_.Price);
        }
        // tLock means unlocked, which holds when the saved level meets the requirement or the
        // plant is already owned. Example: required 6, level 4 and quantity 0 give false, so the
        // lock shows "6"; the same plant with quantity 1 shows no lock.
        bool tLock = ( mProductPlant_.LevelRequest <= PlayerPrefs.GetInt ("level"));
        if (mProductPlant_.Quantity > 0)
        {
            tLock = true;
        }
        
        setLock (!tLock,mProductPlant_.LevelRequest);
    }

    public void setPrice (int pPrice)
    {
        _price.text = pPrice.ToString ();
    }
    
    public void setLock (bool pValue, int pLevel)
    {
        btn_lock.SetActive (pValue);
          
        if (pValue)
        {
            Text_levelRequest.text = pLevel.ToString ("n0");
        }
        else
        {
            // Clearing the level text keeps a stale requirement from showing once an entry is
            // unlocked.
            Text_levelRequest.text = string.Empty;
        }
    }
}
