/*
 * Shows a popup with the coins earned from a rewarded ad and waits for the player to accept. Start
 * blocks dragging, puts the current room into store state and writes Common.CoinsRewarded with the
 * "n0" format, so 1500 shows as "1,500" under an English culture. A touch that begins and ends on
 * the accept button plays the click sound and closes the popup. Escape closes it at once, without
 * the sound. Closing puts the room back into scene state, turns dragging back on and destroys the
 * popup.
 */
using UnityEngine;

public class PopupRewardedAdReseived : MonoBehaviour {

    [SerializeField]
    GameObject btn_accept;
    [SerializeField]
    TextMesh _gold;
    
    /// <summary>
    /// Armed by a touch that begins on the accept button and cleared when any touch ends, so only a
    /// tap that starts on the button can accept.
    /// </summary>
    bool pressButton;
    VirtualPetGame _game;

    // Use this for initialization
    void Start () {

        eScene _scene = Configuration.Instance.getScene();

        Configuration.Instance.setCanDrag(false);

        // Each room type handles its own store state. A scene value not listed here changes no
        // room.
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

        // Found once here and used later for the click sound on accept.
        _game = FindObjectOfType<VirtualPetGame>();

        _gold.text = Common.CoinsRewarded.ToString("n0");
    }
	
	// Update is called once per frame
	void Update () {
        leerTouch();
	}

    private void leerTouch()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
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
                if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                {
                    OnPointerMoved(pos);
                }
            }
    }

    private void OnPointerBegan(Vector3 position)
    {
        foreach (Camera cam in Camera.allCameras)
        {
            // Hit tests use only the camera named "Main Camera", casting a 2D ray up to 20 units
            // from its origin.
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);

                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit)
                {
                    GameObject g = hit.transform.gameObject;

                    if (g == btn_accept)
                    {
                        pressButton = true;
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
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);

                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                // A release over the button is ignored unless a press armed it first. The object
                // hit on release must also be the accept button itself.
                if (hit && pressButton)
                {
                    GameObject g = hit.transform.gameObject;


                    if (g == btn_accept)
                    {
                        _game.playClickSound();
                        closeInventory();
                    }
                }
            }
        }
        // Reset even when nothing was hit, so the next tap has to start on the button again.
        pressButton = false;
    }

    void closeInventory()
    {
        eScene _scene = Configuration.Instance.getScene();
        // Matches Start: the room put into store state there is put back into scene state before
        // the popup is destroyed.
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

        // Dragging, turned off in Start, is turned back on only here. Both ways out of the popup,
        // Escape and accept, pass through this method.
        Configuration.Instance.setCanDrag(true);
        Destroy(gameObject);
    }
}
