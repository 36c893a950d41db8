/*
 * Runs a popup, shown over a room or a store, that lets the player log in and invite friends or
 * close it. Start hides the enabled camera named "Store Camera" and puts the current room into
 * store state. Update checks Escape and touches, and a touch that starts on a button and ends on
 * one either closes the popup or starts the login-then-invite flow. Store flags, set before
 * closing, decide whether the room goes back to its scene state or a parent store is told the
 * popup is gone.
 */
using System;
using UnityEngine;

public class PopupInviteFriends : MonoBehaviour {

    [SerializeField]
    private GameObject btn_loginFacebook;
    [SerializeField]
    private GameObject colliderBloquer;
    [SerializeField]
    private GameObject btn_close;

    private VirtualPetGame _game;

    /// <summary>
    /// Armed when a touch begins on either button and cleared when any touch ends, so a release
    /// only counts if the touch started on one of the two buttons.
    /// </summary>
    private bool _canPressButton;
    
    /// <summary>
    /// Set by the opener through setStoreClothes or setSGeneralStore. When either is true,
    /// closeInventory leaves the room alone and notifies the parent store instead.
    /// </summary>
    private bool _storeClothes;
    private bool _generalStore;

    private Camera _storeCamera;

    // Use this for initialization
    void Start () {
        _game = FindObjectOfType<VirtualPetGame>();
        
        eScene _scene = Configuration.Instance.getScene();

        Camera[] hj = Camera.allCameras;
        // Camera.allCameras lists only enabled cameras, so the store camera is caught only if it
        // is on now. OnDestroy switches it back on.
        foreach(Camera cam in hj)
        {
            if (cam.name == "Store Camera")
            {
                _storeCamera = cam;
                _storeCamera.gameObject.SetActive(false);
            }
        }

        // Puts the room the configuration names as current into its store state. Any other scene
        // value changes no room.
        switch (_scene)
        {
            case eScene.kitchen:
                {
                    FindObjectOfType<Kitchen>().setInStore();
                    break;
                }
            case eScene.bathroom:
                {
                    FindObjectOfType<Bathroom>().setInStore();
                    break;
                }
            case eScene.hall:
                {
                    FindObjectOfType<Hall>().setInStore();
                    break;
                }
            case eScene.lab:
                {
                    FindObjectOfType<Lab>().setInStore();
                    break;
                }
            case eScene.playroom:
                {
                    FindObjectOfType<Playroom>().setInStore();
                    break;
                }
            case eScene.bedroom:
                {
                    FindObjectOfType<Bedroom>().setInStore();
                    break;
                }
        }
    }

    public void setStoreClothes()
    {
        _storeClothes = true;
    }

    public void setSGeneralStore()
    {
        _generalStore = true;
    }

    // Update is called once per frame
    void Update () {
        leerTouch();
	}

    private void leerTouch()
    {
        // Escape is ignored while the blocker is up, so the back key cannot close the popup in the
        // middle of a login or invite.
        if (Input.GetKeyDown(KeyCode.Escape) && !colliderBloquer.activeSelf)
        {
            closeInventory();
        }

        foreach (Touch touch in Input.touches)
            {
                Vector3 pos = Vector3.zero;
                pos.x = touch.position.x;
                pos.y = touch.position.y;
                if (touch.phase == TouchPhase.Began)
                {
                OnPointerBegan(pos);
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    OnPointerEnded(pos);
                }
            }
    }

    private void OnPointerBegan(Vector3 position)
    {
        // Hit tests use only the camera named "Main Camera", casting a 2D ray up to 20 units from
        // its origin.
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);

                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit)
                {
                    GameObject g = hit.transform.gameObject;

                    if (g == btn_loginFacebook)
                    {
                        _canPressButton = true;
                    }

                    if (g == btn_close)
                    {
                        _canPressButton = true;
                    }
                }
            }
        }
    }

    private void OnPointerEnded(Vector3 position)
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


                    if(g == btn_close && _canPressButton)
                    {
                        closeInventory();
                    }

                    if (g == btn_loginFacebook && _canPressButton)
                    {
                        // Blocks Escape and dragging before the asynchronous flow starts. Every
                        // outcome undoes both: a failed login undoes them right here, and any
                        // invite result does so through sendInvite and closeInventory.
                        colliderBloquer.SetActive(true);
                        Configuration.Instance.setCanDrag(false);
                        if (FB.IsLoggedIn)
                        {
                            sendInvite();
                        }
                        else
                        {
                            FacebookManager.instance.Login((result) =>
                            {

                                if (result)
                                {
                                    sendInvite();
                                }
                                else
                                {

                                    colliderBloquer.SetActive(false);
                                    Configuration.Instance.setCanDrag(true);
                                }
                            });
                        }
                    }
                }
            }
        }
        // Cleared after every ended touch, whether or not it hit anything.
        _canPressButton = false;
    }

    void sendInvite()
    {
        // On either result the blocker is hidden and the popup closed. Only success saves the
        // current local time under "DateInvite", written with DateTime.ToString and so in the
        // current culture's format.
        FacebookManager.instance.InviteFriends((success) =>
        {
            if (success)
            {
                colliderBloquer.SetActive(false);

                DateTime dateNow = System.DateTime.Now;

                PlayerPrefs.SetString("DateInvite", dateNow.ToString());
                closeInventory();
            }
            else
            {
                
                colliderBloquer.SetActive(false);
                closeInventory();
            }
        });
    }

    void closeInventory()
    {
        eScene _scene = Configuration.Instance.getScene();
        Configuration.Instance.setCanDrag(true);

        // With no store flag set the popup was opened from a room, so that room goes back from
        // store state to scene state.
        if (!_generalStore && !_storeClothes)
        {
            switch (_scene)
            {
                case eScene.kitchen:
                    {
                        FindObjectOfType<Kitchen>().setInScene();
                        break;
                    }
                case eScene.bathroom:
                    {
                        FindObjectOfType<Bathroom>().setInScene();
                        break;
                    }
                case eScene.hall:
                    {
                        FindObjectOfType<Hall>().setInScene();
                        break;
                    }
                case eScene.lab:
                    {
                        FindObjectOfType<Lab>().setInScene();
                        break;
                    }
                case eScene.playroom:
                    {
                        FindObjectOfType<Playroom>().setInScene();
                        break;
                    }
                case eScene.bedroom:
                    {
                        FindObjectOfType<Bedroom>().setInScene();
                        break;
                    }
            }
        }

        // If both flags are set, _storeClothes wins. The matching store is looked up on this
        // object or its parents and told its popup is closed.
        if (_storeClothes)
        {
            GetComponentInParent<InventoryClothes>().setActiveOpenPopupLoginFacebook(false);
        }
        else if (_generalStore)
        {
            GetComponentInParent<GeneralStore>().setActiveOpenPopupLoginFacebook(false);
        }

        // Destroying the popup runs OnDestroy, which turns the store camera back on.
        Destroy(gameObject);
        
    }

    private void OnDestroy()
    {
        _storeCamera.gameObject.SetActive(true);
    }
}
