/*
 * Sets the in-game HUD's localized score label and routes pause input to the game manager. Pause
 * input is the Escape key or a touch that ends on the pause button. onPause toggles, so the same
 * input also resumes the game.
 */
using UnityEngine;

public class PSMinigameInGameHud : MonoBehaviour 
{

    [SerializeField]
    private GameObject btn_pause;
    [SerializeField]
    private TextMesh score_text;
    [SerializeField]
    private TextMesh score_text_Ru;
    [SerializeField]
    private PSGameManager _manager;

    void Start()
    {
        string lang = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();
        // Language codes shorter than two characters fall back to English. Longer ones are cut to
        // their first two letters, so a regional code such as "ru-RU" becomes "ru".
        if (lang.Length < 2)
        {
            lang = "en";
        }
        else
        {
            lang = lang.Substring(0, 2);
        }
        // Russian uses its own TextMesh. In both cases the label text comes from the ad library's
        // language lookup for "Score".
        if (lang != "ru")
        {
            score_text.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
            score_text.gameObject.SetActive(true);
            score_text_Ru.gameObject.SetActive(false);
        }
        else if (lang == "ru")
        {
            score_text_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
            score_text.gameObject.SetActive(false);
            score_text_Ru.gameObject.SetActive(true);
        }
    }

	// Update is called once per frame
	void Update () 
    {
        readTouch();
	}


    private void readTouch()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pauseClick();
        }
        foreach (Touch touch in Input.touches)
        {
            Vector3 touchPos = Vector3.zero;
            touchPos.x = touch.position.x;
            touchPos.y = touch.position.y;

            if (touch.phase == TouchPhase.Ended)
            {
                    OnPointerEnded(touchPos);
            }

        }
    }

    private void OnPointerEnded(Vector3 position)
    {
        foreach (Camera cam in Camera.allCameras)
        {


            // Only the camera named Main Camera is used to cast the touch into the 2D scene.
            if (cam.name == "Main Camera")
            {
                Ray screenRay = cam.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(screenRay.origin, screenRay.direction, 20f);

                if (hit)
                {

                    GameObject obj = hit.transform.gameObject;
                    // Unlike the cards, the button reacts to where a touch ends and does not check
                    // where it began.
                    if (obj == btn_pause)
                    {
                        pauseClick();
                    }

                }

            }
        }

    }

    private void pauseClick()
    {
        _manager.onPause();
    }
}
