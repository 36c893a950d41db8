/*
 * Runs the bedroom scene, whose persistent light state is the lighitOn PlayerPrefs key: 0 means
 * the lamp is lit, and any other value means the dark overlay is shown and the pet is forced to
 * Sleep. Start spawns the equipped lamp, applies that light state, shows the tutorial when needed
 * and loads the saved background. Each frame leerTouch reads Escape and touches. OnPointerBegan
 * records whether a press started on a button, and OnPointerEnded acts only if the press ends on a
 * button whose flag is set, taking a photo after FB login or opening a store. A release on the
 * lamp toggles the lights. _lastState keeps the pet state from before Sleep so that turning the
 * lights on can restore it.
 */
using UnityEngine;
using System;

public class Bedroom : MonoBehaviour
{
    private enum whereIs
    {
        scene,
        popUp
    }

    [SerializeField]
    private Transform _LampPosition;
    [SerializeField]
    private GameObject _LightOff;
    [SerializeField]
    private GameObject btn_photo;
    [SerializeField]
    private GameObject btn_clothesStore;
    [SerializeField]
    private GameObject btn_generalStore;
    [SerializeField]
    private SpriteRenderer _background;

    /// <summary>
    /// Mirrors lighitOn for this session; Start sets it from the key and each accepted lamp tap
    /// flips it.
    /// </summary>
    private bool LightsOn = true;
    private Animator _animator;
    private GameObject _lamp;
    private VirtualPetGame _game;
    VirtualPet _pet;
    private ePetState _lastState;
    /// <summary>
    /// Set by OnPointerBegan and read by OnPointerEnded; canOpenStore gates the photo button, and
    /// canOpenClotheStore gates both store buttons.
    /// </summary>
    private bool canOpenStore;
    private bool canOpenClotheStore;
    /// <summary>
    /// Starts as scene, the enum's default value, and changes only through setInStore and
    /// setInScene.
    /// </summary>
    whereIs _whereIs;
    [SerializeField]
    private GameObject _Tutorial;

    [SerializeField]
    private GameObject colliderBloquer;

    void Start()
    {
        btn_generalStore.SetActive(true);
        btn_photo.SetActive(false);

        _game = FindObjectOfType<VirtualPetGame>();
        _pet = _game.getPet();

        eLamps _lampEquipped = MyStore.Instance.getLampEquipped()._lampType;
        // The lamp is offset by (0, 0.5, -25) from its anchor and parented to the room, not to the
        // anchor; resetLamp repeats the same offset.
        _lamp = Instantiate(_game.getPrefablist().getLamp(_lampEquipped), _LampPosition.transform.position + new Vector3(0, 0.5f, -25), Quaternion.identity);
        _lamp.transform.parent = this.transform;
        _animator = FindObjectOfType<Animator>();
        int lighitOn = PlayerPrefs.GetInt("lighitOn", 0);
        if (lighitOn == 0)
        {
            _LightOff.SetActive(false);
            LightsOn = true;
            _lamp.GetComponent<Lamp>().activeLight();
        }
        else
        {
            // Captured before forcing Sleep so the lights-on path can put the pet back into its
            // earlier state.
            _lastState = Configuration.Instance.getPetState();
            LightsOn = false;
            _LightOff.SetActive(true);
            Configuration.Instance.setPetState(ePetState.Sleep);
            _lamp.GetComponent<Lamp>().desactiveLight();
        }

        // Tuto
        int BedroomTuto = PlayerPrefs.GetInt("BedTuto", 0);
        int changeTutorial = PlayerPrefs.GetInt("changeTutorial", 0);
        // Same rule as in the bathroom: shown when BedTuto is 0 or changeTutorial is 1, after
        // which BedTuto is set so it otherwise shows only once.
        if (BedroomTuto == 0 || changeTutorial == 1)
        {
            PlayerPrefs.SetInt("BedTuto", 1);
            _Tutorial.GetComponent<Tutorial>().setVisible();
        }
        else _Tutorial.SetActive(false);


        // BedroomBack defaults to 1, unlike the bathroom key, so a fresh save starts with
        // eBackground value 1 here.
        eBackground pType = (eBackground)PlayerPrefs.GetInt("BedroomBack", 1);
        _background.sprite = _game.getPrefablist().getBackground(pType).GetComponent<Background>().getSprite().sprite;

    }


    // Tuto
    public void setTutorialVisible()
    {
        _Tutorial.GetComponent<Tutorial>().setVisible();
    }
    public void changeBackground(eBackground pType)
    {
        PlayerPrefs.SetInt("BedroomBack", (int)pType);
        _background.sprite = _game.getPrefablist().getBackground(pType).GetComponent<Background>().getSprite().sprite;
    }
    public eBackground getBackgroundEquipped()
    {
        return (eBackground)PlayerPrefs.GetInt("BedroomBack", 1);
    }

    void Update()
    {
        leerTouch();
    }
    void leerTouch()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && _whereIs == whereIs.scene && !Configuration.Instance.getShowQuit())
        {
            GameObject _popUpQuit = Instantiate(_game.getPrefablist().getPopupQuit());
            _popUpQuit.transform.parent = this.transform.parent;
            _popUpQuit.transform.position += new Vector3(0, 0, -25);
        }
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
            // Runs for every touch regardless of phase; the handler is empty.
            OnPointerDown(position);
        }
    }
    private void OnPointerBegan(Vector3 position)
    {
        // Flags are cleared on each new press and set only when the press starts on a button while
        // getMoveEyes is true, so a press begun off the buttons opens nothing on release.
        canOpenStore = false;
        canOpenClotheStore = false;
        Camera[] camArray = Camera.allCameras;
        foreach (Camera cam in camArray)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);

                if (hit)
                {
                    GameObject hitObject = hit.transform.gameObject;
                    bool lived = Configuration.Instance.getMoveEyes();
                    if (hitObject == btn_photo && lived)
                    {
                        canOpenStore = true;
                    }
                    if (hitObject == btn_clothesStore && lived)
                    {
                        canOpenClotheStore = true;
                    }
                    if (hitObject == btn_generalStore && lived)
                    {
                        canOpenClotheStore = true;
                    }
                }
            }
        }
    }
    private void OnPointerMoved(Vector3 position)
    {

    }
    private void OnPointerEnded(Vector3 position)
    {
        Camera[] camArray = Camera.allCameras;
        foreach (Camera cam in camArray)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);

                if (hit)
                {
                    GameObject hitObject = hit.transform.gameObject;
                    if (hitObject.tag == "Lamp")
                    {
                        if (LightsOn)
                        {
                            // Lights go off only when layer 0 of the pet's Animator is not in the
                            // state named Risa; during that state the tap is ignored.
                            if (!_pet.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Risa"))
                            {
                                _lastState = Configuration.Instance.getPetState();
                                DateTime pFecha = System.DateTime.Now;
                                // The switch-off time is stored as a string under DateTimeEnergy,
                                // using DateTime's default formatting.
                                PlayerPrefs.SetString("DateTimeEnergy", pFecha.ToString());
                                Configuration.Instance.setPetState(ePetState.Sleep);
                                // SetActive reads LightsOn before the flip: here it is true, so
                                // the overlay shows and the flip makes LightsOn false. The else
                                // branch mirrors this by passing false, which hides the overlay.
                                _LightOff.SetActive(LightsOn);
                                LightsOn = !LightsOn;
                                PlayerPrefs.SetInt("lighitOn", 1);
                                _lamp.GetComponent<Lamp>().desactiveLight();
                                BxLib.BxAds.BxAds.GetInstance().OnCustomEvent();
                            }
                        }
                        else
                        {
                            // Restores the state saved when the lights went off, either in Start
                            // or in the branch above.
                            Configuration.Instance.setPetState(_lastState);
                            _LightOff.SetActive(LightsOn);
                            LightsOn = !LightsOn;
                            PlayerPrefs.SetInt("lighitOn", 0);
                            _lamp.GetComponent<Lamp>().activeLight();
                        }
                        
                        
                    }
                    if (hitObject == btn_photo && canOpenStore)
                    {
                        // colliderBloquer stays on and dragging stays disabled while the login is
                        // pending; a failed login undoes both, and takePhoto undoes them on
                        // success.
                        colliderBloquer.SetActive(true);
                        Configuration.Instance.setCanDrag(false);
                        if (FB.IsLoggedIn) takePhoto();
                        else FacebookManager.instance.Login((bool result) =>
                        {
                            if (result) takePhoto();
                            else
                            {
                                colliderBloquer.SetActive(false);
                                Configuration.Instance.setCanDrag(true);
                            }
                        });
                    }
                    if (hitObject == btn_clothesStore && canOpenClotheStore)
                    {
                        createClotheStore();
                    }
                    if (hitObject == btn_generalStore && canOpenClotheStore)
                    {
                        createGeneralStore();
                    }

                }
            }
        }
    }

    private void takePhoto()
    {
        colliderBloquer.SetActive(false);
        Configuration.Instance.setCanDrag(true);
        // Uses the first GuiHud found, so at least one must exist; it hides the normal HUD buttons
        // and shows the photo GUI.
        GuiHud _guiHud = FindObjectsOfType<GuiHud>()[0];
        GameObject _guiButtons = _guiHud.getGuiButtons();
        GameObject _guiTakePhoto = _guiHud.getGuiTakePhoto();
        _guiButtons.SetActive(false);
        _guiTakePhoto.SetActive(true);
        _guiTakePhoto.GetComponent<TakePhoto>().startButton();
        _guiTakePhoto.GetComponent<TakePhoto>().setNoMoveEyes();
    }

    /// <summary>
    /// Restores the pet state, persists lights on and hides the overlay, but leaves LightsOn and
    /// the lamp's light unchanged.
    /// </summary>
    public void shwitchOnLights()
    {
        Configuration.Instance.setPetState(_lastState);
        PlayerPrefs.SetInt("lighitOn", 0);
        _LightOff.SetActive(false);
    }
    /// <summary>
    /// Spawned at a fixed (0, 0.4, -14) under the room; unlike the bathroom version, it does not
    /// change _whereIs.
    /// </summary>
    private void createGeneralStore()
    {
        GameObject _store = Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0, 0.4f, -14), Quaternion.identity);
        _store.transform.parent = this.transform;
    }
    private void createClotheStore()
    {
        GameObject _store = Instantiate(_game.getPrefablist().getInventoryClothes(), new Vector3(0, 0.4f, -14), Quaternion.identity);
        _store.transform.parent = this.transform;
    }
    private void OnPointerDown(Vector3 position)
    {
    }
    public void setInStore()
    {
        _whereIs = whereIs.popUp;
    }

    public void setInScene()
    {
        _whereIs = whereIs.scene;
    }

    private void OnDestroy()
    {

    }
    public void resetLamp()
    {
        // Replaces the lamp with the one MyStore now marks as equipped, at the same offset Start
        // uses.
        Destroy(_lamp.gameObject);
        eLamps _lampEquipped = MyStore.Instance.getLampEquipped()._lampType;
        _lamp = Instantiate(_game.getPrefablist().getLamp(_lampEquipped), _LampPosition.transform.position + new Vector3(0, 0.5f, -25), Quaternion.identity);
        _lamp.transform.parent = this.transform;
    }

}
