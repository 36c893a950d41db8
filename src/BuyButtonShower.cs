/*
 * Drives one shower entry in the general store. setObject copies the sprite, color and shower type
 * from a Shower prefab. createButton shows buy, equip or equipped-tick controls, plus a level
 * lock, from the MyStore product record and the saved level. Every entry polls all touches each
 * frame and raycasts through "Store Camera". A press on one of its buttons arms it and a vertical
 * drag past the threshold disarms it. A release over a button runs buy, equip or the level-request
 * popup through the parent GeneralStore. Each release clears the armed flag and the start
 * position.
 */
using UnityEngine;

public class BuyButtonShower : MonoBehaviour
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
    private GameObject Text_haveIt;
    
    [SerializeField]
    private GameObject btn_lock;
    
    [SerializeField]
    private TextMesh Text_levelRequest;

    private float _posY;

    private bool canPressButton;
    
    private eShowers _showerType;
    
    private VirtualPetGame _game;
    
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
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);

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
                }
            }
        }
    }
    
    void OnPointerMoved (Vector3 position)
    {
        float diferencePos = (position.y-_posY) * 0.011f;
        // After scaling by 0.011, the drag limits are 0.255 upward and 0.25 downward, about 23.2
        // and 22.7 screen pixels. Example: start y 200 and current y 225 give 0.275, which
        // disarms; current y 178 gives -0.242, which does not.
        if (diferencePos > 0.255f || diferencePos < -0.25f)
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

                // Fires only for an armed press released over one of this entry's buttons.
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
                }
            }
        }
        // Cleared on every release so a later release cannot fire without a new press.
        canPressButton = false;
        _posY = 0f;
    }
    
    private void buyObject ()
    {
        // The type is set on the parent before goBuy so the purchase targets this shower.
        GetComponentInParent<GeneralStore> ().setShowerType (_showerType);
        GetComponentInParent<GeneralStore> ().goBuy ();
    }

    private void buyObjectLocked ()
    {
        GetComponentInParent<GeneralStore> ().setShowerType (_showerType);
        // The popup cost is the price plus 100 for each level still missing. Example: price 120,
        // required level 10 and saved level 7 give 120 + 300 = 420.
        GetComponentInParent<GeneralStore> ().openPopupLevelRequest ((int)MyStore.Instance.getShower (_showerType).Price + 100 * (MyStore.Instance.getShower (_showerType).LevelRequest - PlayerPrefs.GetInt ("level")));
    }

    private void equipObject ()
    {
        MyStore.Instance.equipShower(_showerType);
        // The parent refreshes the shower buttons, and in the bathroom scene the Bathroom's
        // resetInventory is also called.
        GetComponentInParent<GeneralStore>().RefreshButtonShower();
        if (Configuration.Instance.getScene () == eScene.bathroom) {
            GameObject.FindObjectOfType<Bathroom> ().resetInventory ();
        }
    }
    
    private void unequipObject ()
    {
    }
    
    public void setObject (GameObject pObject)
    {
        _itemImage.sprite = pObject.GetComponent<Shower> ().getSpriteRenderer ().sprite;
        _itemImage.color = pObject.GetComponent<Shower> ().getSpriteRenderer ().color;
        
        _showerType = pObject.GetComponent<Shower> ().getShowerType ();
        
        createButton ();
    }
    
    public void createButton ()
    {
        MyStore.ProductShowers mProductShower_ = MyStore.Instance.getShower (_showerType);

        // Owned: the "HaveIt" label replaces the price and coin, and Equipped chooses between the
        // tick and the equip button.
        if (mProductShower_.Quantity > 0f)
        {
            Text_haveIt.SetActive(true);
            _price.gameObject.SetActive(false);
            coinIcon.SetActive(false);
            
            if (mProductShower_.Equipped)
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
            // Not owned: the coin, the price and the buy button are shown, with the product price
            // written in.
            coinIcon.SetActive (true);
            _price.gameObject.SetActive (true);
            Text_haveIt.SetActive (false);
            btn_buy.SetActive (true);
            btn_equip.SetActive (false);
            tick_equip.SetActive (false);

            setPrice ((int)mProductShower_.Price);
        }
                
        // tLock is true when unlocked, meaning the level is reached or the shower is already
        // owned. Required level 5 with saved level 5 counts as unlocked, because the test is <=.
        bool tLock = ( mProductShower_.LevelRequest <= PlayerPrefs.GetInt ("level"));
        if (mProductShower_.Quantity > 0)
        {
            tLock = true;
        }
        
        setLock (!tLock,mProductShower_.LevelRequest);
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
            // Emptied when unlocked so no old requirement text remains.
            Text_levelRequest.text = string.Empty;
        }
    }

}
