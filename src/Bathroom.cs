/*
 * Runs the bathroom scene. On start it builds the equipped soap and shower under their anchors,
 * shows the tutorial when needed, respawns one poop per stored cantPoop count and applies the
 * saved background. Each frame leerTouch reads Escape and touches, and only a finished touch does
 * work: it raycasts from the camera named Main Camera to open the general store or to clear a poop
 * for coins. _whereIs is shared state: createGeneralStore and setInStore set it to popUp,
 * refreshInventory and setInScene set it back, and the Escape quit popup opens only while it is
 * scene.
 */
using UnityEngine;

public class Bathroom : MonoBehaviour {

    private enum whereIs
    {
        scene,
        popUp
    }

    [SerializeField]
    private Transform _soapPosition;
    [SerializeField]
    private Transform _showerPosition;
    [SerializeField]
    private GameObject btn_generalStore;
    [SerializeField]
    private SpriteRenderer _background;
    [SerializeField]
    private GameObject _poopGod;

    private GameObject _soap;
    private GameObject _shower;
    private VirtualPetGame _game;
    private AudioSource _aud;

    whereIs _whereIs;
    [SerializeField]
    private GameObject _Tutorial;

    void Start()
    {
        _aud = GetComponent<AudioSource>();
        // Stopped first so the clip plays only when Start finds at least one stored poop below.
        _aud.Stop();
        _game = FindObjectOfType<VirtualPetGame>();
        _whereIs = whereIs.scene;
        createInventory();

        // Tuto
        int BathroomTuto = PlayerPrefs.GetInt("BathTuto", 0);
        int changeTutorial = PlayerPrefs.GetInt("changeTutorial", 0);
        // Shown on the first visit, when BathTuto is still 0, or on every visit while
        // changeTutorial is 1; setting BathTuto to 1 makes later visits skip it otherwise.
        if (BathroomTuto == 0 || changeTutorial == 1)
        {
            PlayerPrefs.SetInt("BathTuto", 1);
            _Tutorial.GetComponent<Tutorial>().setVisible();
        }
        else _Tutorial.SetActive(false);

        int cantPoop = PlayerPrefs.GetInt("cantPoop", 0);
        // Sound defaults to 1, so audio plays unless 0 was stored; with cantPoop 3 it plays and
        // three poops are spawned.
        if (cantPoop > 0 && PlayerPrefs.GetInt("Sound", 1) != 0) _aud.Play();
        for (int i = 0; i < cantPoop; i++)
        {
            GameObject _poop = Instantiate(_game.getPrefablist().getPoop());
            _poop.transform.parent = _poopGod.transform;
            // Local to _poopGod: a random x between -2.5 and 2.5, a random negative y from the
            // given pair, and z -30.
            _poop.transform.localPosition = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), UnityEngine.Random.Range(-2.5f, -3.1f), -30);
        }
        // BathroomBack defaults to 0, so a fresh save uses eBackground value 0; changeBackground
        // writes the same key.
        eBackground pType = (eBackground)PlayerPrefs.GetInt("BathroomBack", 0);
        _background.sprite = _game.getPrefablist().getBackground(pType).GetComponent<Background>().getSprite().sprite;
    }
    /// <summary>
    /// Persists the choice before applying it, so Start and getBackgroundEquipped read back the
    /// same value later.
    /// </summary>
    public void changeBackground(eBackground pType)
    {
        PlayerPrefs.SetInt("BathroomBack", (int)pType);
        _background.sprite = _game.getPrefablist().getBackground(pType).GetComponent<Background>().getSprite().sprite;
    }

    // Tuto
    public void setTutorialVisible()
    {
        _Tutorial.GetComponent<Tutorial>().setVisible();
    }

    public eBackground getBackgroundEquipped()
    {
        return (eBackground)PlayerPrefs.GetInt("BathroomBack", 0);
    }
    private void createInventory()
    {
        // Soap and shower are chosen by the types MyStore marks as equipped; each spawns at its
        // anchor's world position and is then parented to that anchor.
        eSoaps _soapEquipped = MyStore.Instance.getSoapEquipped()._soapType;
        eShowers _showerEquipped = MyStore.Instance.getShowerEquipped()._showerType;
        _soap = Instantiate(_game.getPrefablist().getSoaps(_soapEquipped), _soapPosition.transform.position, Quaternion.identity);
        _soap.transform.parent = _soapPosition;
        _shower = Instantiate(_game.getPrefablist().getShowers(_showerEquipped), _showerPosition.transform.position, Quaternion.identity);
        _shower.transform.parent = _showerPosition;
    }
    /// <summary>
    /// Requires createInventory to have run, since _soap and _shower are destroyed before the newly
    /// equipped items are built the same way.
    /// </summary>
    public void resetInventory()
    {
        Destroy(_soap.gameObject);
        Destroy(_shower.gameObject);
        eSoaps _soapEquipped = MyStore.Instance.getSoapEquipped()._soapType;
        eShowers _showerEquipped = MyStore.Instance.getShowerEquipped()._showerType;
        _soap = Instantiate(_game.getPrefablist().getSoaps(_soapEquipped), _soapPosition.transform.position, Quaternion.identity);
        Debug.Log(_soap);
        _soap.transform.parent = _soapPosition;
        _shower = Instantiate(_game.getPrefablist().getShowers(_showerEquipped), _showerPosition.transform.position, Quaternion.identity);
        Debug.Log(_shower);
        _shower.transform.parent = _showerPosition;
    }
	void Update ()
    {
        leerTouch();
    }
    void leerTouch()
    {
        // The quit popup is blocked while a store is open (_whereIs is popUp) or while
        // Configuration.getShowQuit returns true.
        if (Input.GetKeyDown(KeyCode.Escape) && _whereIs == whereIs.scene && !Configuration.Instance.getShowQuit())
        {
            GameObject _popUpQuit = Instantiate(_game.getPrefablist().getPopupQuit());
            _popUpQuit.transform.parent = this.transform.parent;
            _popUpQuit.transform.position += new Vector3(0, 0, -25);
        }
        // Each touch is routed by phase; the Began and Moved handlers are empty, so only
        // OnPointerEnded acts.
        foreach (var touch in Input.touches)
        {

            Vector3 position = Vector3.zero;
            position.x = touch.position.x;
            position.y = touch.position.y;

            if (touch.phase == TouchPhase.Began)
            {
                OnPointerBegan(position);
            }
            if (touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(position);
            }
            if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
            {
                OnPointerMoved(position);
            }
        }
    }
    private void OnPointerBegan(Vector3 position)
    {
        
    }
    private void OnPointerMoved(Vector3 position)
    {
 
    }
    private void OnPointerEnded(Vector3 position)
    {
        Camera[] camArray = Camera.allCameras;
        foreach (Camera cam in camArray)
        {
            // Only the camera named Main Camera is used, and the 2D raycast follows its ray for a
            // distance of 20.
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);

                if (hit)
                {
                    GameObject hitObject = hit.transform.gameObject;
                    bool lived = Configuration.Instance.getMoveEyes();
                    if (hitObject == btn_generalStore && lived)
                    {
                        createGeneralStore();
                    }
                    if(hitObject.tag == "Poop")
                    {
                        // The stored count drops as the poop is destroyed, so Start respawns one
                        // fewer next time; e.g. 1 becomes 0, which also stops the audio. Each
                        // cleared poop adds 5 coins and 1 achievement step.
                        int quantity = PlayerPrefs.GetInt("cantPoop");
                        PlayerPrefs.SetInt("cantPoop", quantity - 1);
                        Destroy(hitObject.gameObject);
                        BxLib.BxAds.BxAds.GetInstance().GPUnlockIncrementalAchievement(BxLib.BxAds.BxAds.GetInstance().strCardAchievement1, 1);
                        _game.getPet().setCoinAnimation();
                        if (quantity - 1 < 1) _aud.Stop();
                        MyStore.Instance.FindCurrency("coin").Stock += 5;
                    }
                }
            }
        }
    }

    private void createGeneralStore()
    {
        // Set before the store is created so Escape stops opening the quit popup; refreshInventory
        // or setInScene set it back to scene.
        _whereIs = whereIs.popUp;
        GameObject _store = Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0, 0.4f, -14), Quaternion.identity);
        _store.transform.parent = this.transform;
    }

    public void refreshInventory()
    {
        // Same rebuild as resetInventory, but this one also returns _whereIs to scene.
        Destroy(_soap.gameObject);
        Destroy(_shower.gameObject);
        _whereIs = whereIs.scene;
        eSoaps _soapEquipped = MyStore.Instance.getSoapEquipped()._soapType;
        eShowers _showerEquipped = MyStore.Instance.getShowerEquipped()._showerType;
        _soap = Instantiate(_game.getPrefablist().getSoaps(_soapEquipped), _soapPosition.transform.position, Quaternion.identity);
        _soap.transform.parent = _soapPosition;
        _shower = Instantiate(_game.getPrefablist().getShowers(_showerEquipped), _showerPosition.transform.position, Quaternion.identity);
        _shower.transform.parent = _showerPosition;
    }
    public void setInStore()
    {
        _whereIs = whereIs.popUp;
    }

    public void setInScene()
    {
        _whereIs = whereIs.scene;
    }
}
