/*
 * Handles pause input in the in-game HUD: the Escape key, or a touch whose raycast from "Main
 * Camera" hits btn_pause, calls SWGameManager.onPause, which toggles pause. Start chooses between
 * two score labels by application language, with a separate TextMesh used for Russian.
 */
using BxLib.BxAds;
using UnityEngine;

public class SWMinigameInGameHud : MonoBehaviour
{
    // Buttons game
    [SerializeField]
    private GameObject btn_pause;

    [SerializeField]
    private TextMesh score_text;
    [SerializeField]
    private TextMesh score_text_Ru;
    [SerializeField]
    private SWGameManager _manager;

    // Use this for initialization
    void Start()
    {
        string lang = BxAds.GetInstance().GetApplicationLanguage();
        // Language codes are cut to their first two letters, so "ru-RU" becomes "ru"; anything
        // shorter falls back to "en".
        if (lang.Length < 2)
        {
            lang = "en";
        }
        else
        {
            lang = lang.Substring(0, 2);
        }

        if (lang != "ru")
        {
            score_text.text = BxAds.GetInstance().GetLanguageValue("Score");
            score_text.gameObject.SetActive(true);
            score_text_Ru.gameObject.SetActive(false);
        }
        else
        {
            score_text_Ru.text = BxAds.GetInstance().GetLanguageValue("Score");
            score_text.gameObject.SetActive(false);
            score_text_Ru.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        readTouch();
    }

    private void readTouch()
    {
        // Escape toggles pause on every press, whatever state the manager is in.
        if (Input.GetKeyDown(KeyCode.Escape)) {
                _manager.onPause();
        }
        foreach (Touch touch in Input.touches)
        {
            Vector3 touchps = Vector3.zero;
            touchps.x = touch.position.x;
            touchps.y = touch.position.y;
            switch (touch.phase)
            {

                // Only touch begins are handled, so each new finger on the button gives one
                // toggle.
                case TouchPhase.Began:
                    OnPointerEnded(touchps);
                    break;

            }
        }
    }
    /// <summary>
    /// Only the first collider within 20 units along the ray counts, so anything in front of
    /// btn_pause blocks the press.
    /// </summary>
    private void OnPointerEnded(Vector3 position)
    {
        Camera[] cams = Camera.allCameras;
        for (int i = 0; i < cams.Length; i++)
        {
            if (cams[i].name == "Main Camera")
            {
                Ray ray = cams[i].ScreenPointToRay(position);
                RaycastHit2D raycastHit = Physics2D.Raycast(ray.origin, ray.direction, 20.0f);
                if (raycastHit)
                {
                    GameObject target = raycastHit.transform.gameObject;
                    if (target == btn_pause)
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
