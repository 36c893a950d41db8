/*
 * Runs the Facebook menu overlay: share, invite, send gift, accept gifts, take photo and login
 * buttons, plus success, failure and wait popups. setVisibleMenu opens it and puts the current
 * room into store mode; closeMenu reverses that and deactivates the object. Each frame, Escape and
 * touches are read, and a button acts only if the touch both begins and ends on a listed object
 * under the camera named "Main Camera". Actions that need Facebook log in first when FB.IsLoggedIn
 * is false, and colliderBloquer stays on while a request is pending. Invites and sent gifts share
 * a cooldown scheme: the time of the last success is kept in PlayerPrefs and compared against a
 * minute limit.
 */
using UnityEngine;

public class FacebookMenu : MonoBehaviour
{

    [SerializeField] private GameObject btn_quit;
    [SerializeField] private GameObject btn_login;
    /// <summary>
    /// On while a login or Facebook request is pending and turned off in each callback path. While
    /// it is on, Escape does not close the menu.
    /// </summary>
    [SerializeField] private GameObject colliderBloquer;
    [SerializeField] private GameObject btn_share;
    [SerializeField] private GameObject btn_invite;
    [SerializeField] private GameObject btn_aceptGift;
    [SerializeField] private GameObject btn_sendGift;
    [SerializeField] private GameObject btn_photo;

    [SerializeField] private GameObject Gui_buttons;
    [SerializeField] private GameObject Gui_TakePhoto;

    [SerializeField] private GameObject _popupSuccess;
    [SerializeField] private GameObject _acceptSuccess;
    [SerializeField] private GameObject _popupFailed;
    [SerializeField] private GameObject _acceptFailed;
    [SerializeField] private GameObject _popupGifts;
    [SerializeField] private GameObject _popupBloqTime;

    [SerializeField] private GameObject _containerButtons;

    /// <summary>
    /// Set when a touch begins on any listed button, and read and cleared when a touch ends. It
    /// records only that some button was touched, not which one.
    /// </summary>
    private bool press = false;

    private VirtualPetGame _game;
    /// <summary>
    /// Small badge showing how many gifts are waiting, with _cantGiftText as its count.
    /// </summary>
    [SerializeField] private GameObject _globitoCantGifts;
    [SerializeField] private TextMesh _cantGiftText;
    /// <summary>
    /// Cooldowns in minutes. A new invite or gift is allowed only when strictly more time than this
    /// has passed since the last successful one.
    /// </summary>
    [SerializeField] private float _MinitesToInvite = 120f;
    [SerializeField] private float _MinitesToSendGift = 120f;


    // Use this for initialization
    void Start()
    {
        _game = FindObjectOfType<VirtualPetGame>();
        colliderBloquer.SetActive(false);
        _globitoCantGifts.SetActive(false);
        // The badge follows FacebookManager's gift list from here on, whenever that list changes.
        FacebookManager.instance.giftListChanged += giftListChanged;
    }

    void giftListChanged(FacebookManager.FacebookGift[] gifts) {
        if (gifts.Length > 0) {
            _globitoCantGifts.SetActive(true);
            // "n0" gives a whole number with the culture's group separators, so 1234 can show as
            // "1,234".
            _cantGiftText.text = gifts.Length.ToString("n0");
        } else {
            _globitoCantGifts.SetActive(false);
        }
    }

    /// <summary>
    /// The count text is only rewritten when the badge is shown. Hiding leaves the previous number
    /// in place.
    /// </summary>
    public void setVisibleGlobitoCantGifts(bool pValue, int pCant) {
        if (pValue) {
            _cantGiftText.text = pCant.ToString("n0");
        }
        _globitoCantGifts.SetActive(pValue);
    }

    /// <summary>
    /// Disables dragging, shows the menu with its quit button and button container, and shows the
    /// login button only while not logged in to Facebook.
    /// </summary>
    public void setVisibleMenu() {
        Configuration.Instance.setCanDrag(false);
        gameObject.SetActive(true);
        btn_quit.SetActive(true);
        _containerButtons.SetActive(true);
        if (FB.IsLoggedIn) {
            btn_login.SetActive(false);
        } else {
            btn_login.SetActive(true);
        }

        // Only the room matching the current scene is switched to store mode. Any other scene
        // value leaves every room untouched.
        eScene sc = Configuration.Instance.getScene();

        switch (sc) {
            case eScene.kitchen:
                FindObjectOfType<Kitchen>().setInStore();
                break;

            case eScene.bathroom:
                FindObjectOfType<Bathroom>().setInStore();
                break;

            case eScene.hall:
                FindObjectOfType<Hall>().setInStore();
                break;

            case eScene.lab:
                FindObjectOfType<Lab>().setInStore();
                break;

            case eScene.playroom:
                FindObjectOfType<Playroom>().setInStore();
                break;

            case eScene.bedroom:
                FindObjectOfType<Bedroom>().setInStore();
                break;
        }


        // Every Text in the scene is told to refresh its language, not only those in this menu.
        Text[] texts = FindObjectsOfType<Text>();
        for (int i = 0; i < texts.Length; i++) {
            texts[i].changeLenguage();
        }

    }

    // Update is called once per frame
    void Update()
    {
        leerTouch();



        // The quit button and container are re-shown every frame while the gifts popup is
        // inactive, so hiding them elsewhere only lasts while that popup is open.
        if (!_popupGifts.activeSelf) {
            btn_quit.SetActive(true);
            _containerButtons.SetActive(true);
        }

    }
    /// <summary>
    /// Mirror of setVisibleMenu: re-enables dragging, returns the current room to scene mode,
    /// closes the gifts popup and deactivates this object, which stops its Update.
    /// </summary>
    void closeMenu() {

        eScene sc = Configuration.Instance.getScene();
        Configuration.Instance.setCanDrag(true);

        switch (sc) {
            case eScene.kitchen:
                FindObjectOfType<Kitchen>().setInScene();
                break;

            case eScene.bathroom:
                FindObjectOfType<Bathroom>().setInScene();
                break;

            case eScene.hall:
                FindObjectOfType<Hall>().setInScene();
                break;

            case eScene.lab:
                FindObjectOfType<Lab>().setInScene();
                break;

            case eScene.playroom:
                FindObjectOfType<Playroom>().setInScene();
                break;

            case eScene.bedroom:
                FindObjectOfType<Bedroom>().setInScene();
                break;
        }
        _popupGifts.GetComponent<PopupGiftsButtons>().close();

        gameObject.SetActive(false);
    }

    private void leerTouch()
    {

        // Escape closes one layer per press, in this order: gifts popup, success, failure, wait
        // popup. Only when none is open and no request is pending does it close the whole menu.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (_popupGifts.activeSelf) {
                _popupGifts.GetComponent<PopupGiftsButtons>().close();
            } else if (_popupSuccess.activeSelf) {
                _popupSuccess.SetActive(false);
            } else if (_popupFailed.activeSelf) {
                _popupFailed.SetActive(false);
            } else if (_popupBloqTime.activeSelf) {
                _popupBloqTime.SetActive(false);
            } else if (!colliderBloquer.activeSelf) {
                closeMenu();
            }
        }

        // Each touch is handled separately, so two fingers can each begin and end a press within
        // the same frame.
        foreach (Touch touch in Input.touches)
        {
            Vector3 position = Vector3.zero;
            position.x = touch.position.x;
            position.y = touch.position.y;
            if (touch.phase == TouchPhase.Began)
            {
                OnPointerBegan(position);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(position);
            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                OnPointerMoved(position);
            }

        }
    }
    /// <summary>
    /// Only hits on the listed buttons set press and play the click sound. Touches elsewhere leave
    /// press as it was.
    /// </summary>
    private void OnPointerBegan(Vector3 position)
    {

        foreach (Camera c in Camera.allCameras)
        {
            if (c.name == "Main Camera")
            {
                Ray ray = c.ScreenPointToRay(position);

                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);

                if (hit)
                {
                    GameObject o = hit.transform.gameObject;
                    if (o == btn_quit)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                    if (o == btn_share)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                    if (o == btn_invite)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                    if (o == btn_sendGift)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                    if (o == btn_aceptGift)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                    if (o == btn_photo)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                    if (o == _acceptSuccess)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                    if (o == _acceptFailed)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                    if (o == btn_login)
                    {
                        press = true;
                        _game.playClickSound();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Drags are ignored here; only where a touch starts and ends matters.
    /// </summary>
    private void OnPointerMoved(Vector3 position)
    {

    }
    /// <summary>
    /// Acts on the object under the released touch, provided press was set by a begin on a listed
    /// button. press is cleared afterwards either way.
    /// </summary>
    private void OnPointerEnded(Vector3 position)
    {
        foreach (Camera c in Camera.allCameras)
        {
            if (c.name == "Main Camera")
            {
                Ray ray = c.ScreenPointToRay(position);

                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);

                if (hit && press == true)
                {
                    GameObject o = hit.transform.gameObject;


                    if (o == btn_quit)
                    {
                        closeMenu();
                    }
                    if (o == btn_share)
                    {

                        // Sharing has no cooldown. The blocker stays on until the login or share
                        // callback turns it off.
                        colliderBloquer.SetActive(true);

                        if (FB.IsLoggedIn) {
                            ShareFacebook();
                        } else {
                            // After a successful login the login button is hidden before sharing
                            // goes ahead. A failed login shows the failure popup instead.
                            FacebookManager.instance.Login(
                                (bool result) => {

                                    if (result) {

                                        btn_login.SetActive(false);
                                        ShareFacebook();

                                    } else {
                                        colliderBloquer.SetActive(false);
                                        _popupFailed.SetActive(true);
                                    }
                                }
                            );

                        }

                    }
                    if (o == btn_invite)
                    {
                        System.DateTime lastInvite;
                        // The last invite time is kept as a culture-formatted string in
                        // PlayerPrefs and parsed back with the current culture; one that does not
                        // read in it (written in another) counts as none.
                        string date = PlayerPrefs.GetString("DateInvite", string.Empty);
                        if (!System.DateTime.TryParse(date, out lastInvite)) {
                            // No readable stored date means the wait counts from DateTime.MinValue,
                            // so the first invite is always allowed.
                            lastInvite = System.DateTime.MinValue;
                            PlayerPrefs.SetString("DateInvite", lastInvite.ToString());
                        }
                        System.DateTime actualDate = System.DateTime.Now;
                        // With the default of 120 minutes, a last invite 100 minutes ago gives
                        // 100, which is not above 120, so the wait popup opens. At 130 minutes the
                        // invite goes ahead.
                        double diference = ( actualDate - lastInvite).TotalMinutes;

                        if (diference > _MinitesToInvite) {
                            colliderBloquer.SetActive(true);
                            if (FB.IsLoggedIn) {
                                Invite();
                            } else {
                                FacebookManager.instance.Login(
                                    (bool result) => {

                                        if (result) {

                                            btn_login.SetActive(false);
                                            Invite();

                                        } else {
                                            colliderBloquer.SetActive(false);
                                            _popupFailed.SetActive(true);
                                            btn_login.SetActive(true);
                                        }
                                    }
                                );

                            }
                        } else {
                            // The wait popup receives the full cooldown length, not the time still
                            // remaining.
                            _popupBloqTime.SetActive(true);
                            _popupBloqTime.GetComponent<PopupInviteTime>().setTimeToInvite(_MinitesToInvite);
                        }
                    }

                    if (o == btn_sendGift) {


                        // Same cooldown scheme as invites, stored under the DateGift key and
                        // limited by _MinitesToSendGift.
                        System.DateTime lastGift;
                        string date = PlayerPrefs.GetString("DateGift", string.Empty);
                        if (!System.DateTime.TryParse(date, out lastGift)) {
                            lastGift = System.DateTime.MinValue;
                            PlayerPrefs.SetString("DateGift", lastGift.ToString());
                        }
                        System.DateTime actualDate = System.DateTime.Now;
                        double diference = (actualDate - lastGift).TotalMinutes;

                        if (diference > _MinitesToSendGift) {
                            colliderBloquer.SetActive(true);
                            if (FB.IsLoggedIn) {
                                SendGift();
                            } else {
                                FacebookManager.instance.Login(
                                    (bool result) => {

                                        if (result) {

                                            btn_login.SetActive(false);
                                            SendGift();

                                        } else {
                                            colliderBloquer.SetActive(false);
                                            _popupFailed.SetActive(true);
                                            btn_login.SetActive(true);
                                        }
                                    }
                                );

                            }
                        } else {
                            _popupBloqTime.SetActive(true);
                            _popupBloqTime.GetComponent<PopupInviteTime>().setTimeToGift(_MinitesToSendGift);
                        }

                    }
                    // Opening gifts needs a login but no cooldown.
                    if (o == btn_aceptGift)
                    {
                        colliderBloquer.SetActive(true);
                        if (FB.IsLoggedIn) {
                            _popupGifts.SetActive(true) ;
                            openGiftPopup();
                        } else {
                            FacebookManager.instance.Login(
                                (bool result) => {

                                    if (result) {

                                        btn_login.SetActive(false);
                                        openGiftPopup();

                                    } else {
                                        colliderBloquer.SetActive(false);
                                        _popupFailed.SetActive(true);
                                        btn_login.SetActive(true);
                                    }
                                }
                            );

                        }

                    }
                    // Taking a photo also needs a Facebook login first.
                    if (o == btn_photo)
                    {
                        colliderBloquer.SetActive(true);
                        if (FB.IsLoggedIn) {
                            takePhoto();
                        } else {
                            FacebookManager.instance.Login(
                                (bool result) => {

                                    if (result) {

                                        btn_login.SetActive(false);
                                        takePhoto();

                                    } else {
                                        colliderBloquer.SetActive(false);
                                        _popupFailed.SetActive(true);
                                        btn_login.SetActive(true);
                                    }
                                }
                            );


                        }


                    }
                    // The login button only logs in. Both callback outcomes clear the blocker, and
                    // the button stays visible on failure.
                    if (o == btn_login)
                    {
                        colliderBloquer.SetActive(true);
                        if (FB.IsLoggedIn) {
                            // Already logged in: the blocker is dropped at once.
                            colliderBloquer.SetActive(false);

                        } else {
                            FacebookManager.instance.Login(
                                (bool result) => {

                                    if (result) {
                                        colliderBloquer.SetActive(false);
                                        btn_login.SetActive(false);

                                    } else {
                                        colliderBloquer.SetActive(false);
                                        btn_login.SetActive(true);
                                    }
                                }
                            );

                        }


                    }
                    // These two buttons only close the popup they belong to.
                    if (o == _acceptSuccess)
                    {
                        _popupSuccess.SetActive(false);
                    }
                    if (o == _acceptFailed )
                    {
                        _popupFailed.SetActive(false);
                    }
                }
            }
        }
        press = false;
    }

    /// <summary>
    /// The menu is closed, which returns the room to its scene and re-enables dragging, before the
    /// photo component is started.
    /// </summary>
    private void takePhoto()
    {

        colliderBloquer.SetActive(false);
        Gui_buttons.SetActive(false);
        Gui_TakePhoto.SetActive(true);

        closeMenu();
        Gui_TakePhoto.GetComponent<TakePhoto>().startButton();
        Gui_TakePhoto.GetComponent<TakePhoto>().setNoMoveEyes();

    }

    /// <summary>
    /// Hides the quit button and container while the gifts popup is open. Update brings them back
    /// once that popup is deactivated.
    /// </summary>
    private void openGiftPopup() {
        colliderBloquer.SetActive(false);
        btn_quit.SetActive(false);
        _containerButtons.SetActive(false);
        _popupGifts.GetComponent<PopupGiftsButtons>().openPopup();
    }


    /// <summary>
    /// Callers can show or hide these, but Update re-shows them every frame unless the gifts popup
    /// is active.
    /// </summary>
    public void setActiveBtnClose(bool pValue) {
        btn_quit.SetActive(pValue);
        _containerButtons.SetActive(pValue);
    }



    #region METODOS FACEBOOK

    /// <summary>
    /// Only a successful send stores the time under DateGift and starts the cooldown. A failure
    /// stores nothing, so the player can retry at once.
    /// </summary>
    private void SendGift() {


        FacebookManager.instance.SendGift(
            (bool success) => {
                if (success) {

                    colliderBloquer.SetActive(false);

                    System.DateTime actualDate = System.DateTime.Now;
                    PlayerPrefs.SetString("DateGift", actualDate.ToString());

                    // The result popup is created from the game's prefab list as a child of this
                    // menu, at local z -2.
                    GameObject obj = (GameObject)Instantiate((_game).getPrefablist().getPopupSendGiftSuccess());
                    obj.transform.parent = transform;
                    obj.transform.localPosition = new Vector3(0, 0, -2);
                    obj.GetComponent<PopupsFacebookConfirm>().setFalseDragOnClose(false);
                } else {
                    colliderBloquer.SetActive(false);
                    GameObject obj = (GameObject)Instantiate((_game).getPrefablist().getPopupSendGiftFailed());
                    obj.transform.parent = transform;
                    obj.transform.localPosition = new Vector3(0, 0, -2);
                    obj.GetComponent<PopupsFacebookConfirm>().setFalseDragOnClose(false);
                }

            }
        );



    }

    /// <summary>
    /// Share reports through the success or failure popups already in the menu rather than creating
    /// new ones.
    /// </summary>
    private void ShareFacebook() {
        FacebookManager.instance.Share(
            (bool success) => {
                if (success) {
                    _popupSuccess.SetActive(true);
                    colliderBloquer.SetActive(false);

                } else {
                    _popupFailed.SetActive(true);
                    colliderBloquer.SetActive(false);
                }
            }
        );
    }

    /// <summary>
    /// A successful invite stores the current time under DateInvite, starting the cooldown. A
    /// failed one only drops the blocker and shows nothing.
    /// </summary>
    private void Invite() {

        FacebookManager.instance.InviteFriends(
            (bool success) => {
                if (success) {
                    colliderBloquer.SetActive(false);

                    System.DateTime actualDate = System.DateTime.Now;
                    PlayerPrefs.SetString("DateInvite", actualDate.ToString());
                } else {
                    colliderBloquer.SetActive(false);
                }
            }
        );

    }

    #endregion
}
