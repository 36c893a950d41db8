/*
 * A confirmation popup that, on Start, sets the show-quit flag in Configuration and puts the
 * current room into store mode. Each frame it checks Escape and touches. The only touch that acts
 * is one released over btn_back, found by a 2D raycast from the "Main Camera"; it plays a click
 * sound before closing. Closing restores dragging and the room's scene mode unless
 * setFalseDragOnClose(false) was called first, then destroys the popup and clears the show-quit
 * flag.
 */
using UnityEngine;

public class PopupsFacebookConfirm : MonoBehaviour 
{
    [SerializeField]
    private GameObject btn_back;

    private VirtualPetGame _game;
    private eScene actualScene;
    /// <summary>
    /// Defaults to true. When false, closing leaves dragging and the room's store mode untouched.
    /// </summary>
    private bool canSetFalseDrag = true;

    private void Start()
    {
        Configuration.Instance.setShowQuit(true);

        _game = FindObjectOfType<VirtualPetGame>();
        actualScene = Configuration.Instance.getScene();

        switch (actualScene)
        {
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
            default:

                break;
        }
    }

    private void Update()
    {
        leerTouch();
    }

    public void setFalseDragOnClose(bool pValue)
    {
        canSetFalseDrag = pValue;
    }

    private void leerTouch()
    {
        // Escape closes without the click sound and without needing any touch.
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

            // Held and moving touches go to OnPointerMoved, which has an empty body like
            // OnPointerBegan, so only releases do anything.
            if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
            {
                OnPointerMoved(pos);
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
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                // The screen point becomes a world ray from the "Main Camera", and
                // Physics2D.Raycast returns the first 2D collider along it within 20 units.
                RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit2D)
                {
                    GameObject obj = hit2D.transform.gameObject;

                    if (obj == btn_back)
                    {
                        _game.playClickSound();
                        closeInventory();
                    }

                }
            }
        }
    }

    private void closeInventory()
    {
        // The scene is read again at close time rather than reusing the value from Start, so a
        // room change while the popup is open is respected.
        actualScene = Configuration.Instance.getScene();

        if (canSetFalseDrag)
        {
            Configuration.Instance.setCanDrag(true);

            switch (actualScene)
            {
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
                default:

                    break;
            }
        }

        // Destroy takes effect only at the end of the frame, so the show-quit flag is still
        // cleared on the next line.
        Destroy(this.gameObject);

        Configuration.Instance.setShowQuit(false);
    }
}
