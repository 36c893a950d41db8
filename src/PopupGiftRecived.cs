/*
 * Shows a received gift's sprite, scale and message, then waits to be dismissed. Either Escape or
 * a touch that begins and ends on the accept button seen by "Main Camera" destroys the whole
 * popup.
 */
using UnityEngine;

public class PopupGiftRecived : MonoBehaviour
{

    [SerializeField] private GameObject btn_accept;
    [SerializeField] private SpriteRenderer _sprite;
    [SerializeField] private Text _text;
    private bool _onPress;


    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The sprite is scaled on x and y from the gift data, with z kept at 1. The message is passed
    /// to the Text as a string id.
    /// </summary>
    public void generateGiftSprite(sGiftSprite pSprite) {
        _sprite.sprite = pSprite.giftSprite.sprite;
        _sprite.transform.localScale = new Vector3(pSprite.spriteSizeX, pSprite.spriteSizeY, 1);
        _text.changeIdString(pSprite._message);
    }


    // Update is called once per frame
    void Update()
    {
        leerTouch();
    }
    private void leerTouch()
    {

        // Escape dismisses at once, with no press needed.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            acceptObject();
        }

        // Only the start and end of each touch are read. Moving and stationary touches are
        // ignored.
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

        }
    }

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
                    if (o == btn_accept)
                    {
                        _onPress = true;
                    }
                }
            }
        }
    }
    private void OnPointerEnded(Vector3 position)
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
                    if (o == btn_accept && _onPress)
                    {
                        acceptObject();
                    }
                }
            }
        }
        _onPress = false;
    }
    /// <summary>
    /// Dismissing destroys this popup's whole GameObject, children included, so nothing here runs
    /// again.
    /// </summary>
    private void acceptObject()
    {
        Destroy(gameObject);


    }
}
