/*
 * Sets up two localized labels and a pause control for the in-game screen. Start picks a
 * two-letter language code from BxAds, fills either the default or the _Ru pair of Score and Hits
 * labels, and shows only that pair. Each frame the Escape key and every finished touch that hits
 * btn_pause are sent to the shared PouFall manager as a pause request.
 */
using UnityEngine;
using BxLib.BxAds;

public class PetFalInGameHud : MonoBehaviour {

    [SerializeField]
    private GameObject
        btn_pause;
    
	[SerializeField]
    private TextMesh score_text;
    [SerializeField]
    private TextMesh score_text_Ru;
    [SerializeField]
    private TextMesh missed_text;
    [SerializeField]
    private TextMesh missed_text_Ru;

    [SerializeField]
    private PouFall _manager;


    // Use this for initialization
    void Start () {
        
        

        string iPhoneLanguage = BxAds.GetInstance().GetApplicationLanguage();

        // Fewer than two characters falls back to "en"; otherwise only the prefix is kept, so a
        // value such as "ru-RU" compares as "ru".
        if (iPhoneLanguage.Length < 2)
        {
            iPhoneLanguage = "en";
        }
        else iPhoneLanguage = iPhoneLanguage.Substring(0, 2);

        // Every code other than "ru" shows the default labels and only "ru" shows the _Ru ones;
        // the hidden pair keeps whatever text the scene gave it.
        if(iPhoneLanguage != "ru")
        {
            score_text.text = BxAds.GetInstance().GetLanguageValue("Score");
            missed_text.text = BxAds.GetInstance().GetLanguageValue("Hits");
            score_text.gameObject.SetActive(true);
            score_text_Ru.gameObject.SetActive(false);
            missed_text.gameObject.SetActive(true);
            missed_text_Ru.gameObject.SetActive(false);

        }
        else
        {
            score_text_Ru.text = BxAds.GetInstance().GetLanguageValue("Score");
            missed_text_Ru.text = BxAds.GetInstance().GetLanguageValue("Hits");
            score_text.gameObject.SetActive(false);
            score_text_Ru.gameObject.SetActive(true);
            missed_text.gameObject.SetActive(false);
            missed_text_Ru.gameObject.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {

        this.readTouch();
	}

    #region Eventos

    void readTouch()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            pauseClick();
        }

        // Only touches in the Ended phase count, so a tap acts on release, and each ended touch is
        // tested on its own.
        foreach (Touch _Touch in Input.touches)
        {
            Vector3 position = Vector3.zero;
            position.x = _Touch.position.x;
            position.y = _Touch.position.y;

            if (_Touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(position);
            }
        }
    }

    void OnPointerEnded(Vector3 position)
    {
        Camera[] _AllCamera = Camera.allCameras;
        foreach (Camera _Camera in _AllCamera)
        {
            if (_Camera.name == "Main Camera")
            {
                Ray vRay = _Camera.ScreenPointToRay(position);

                // Casts 20 units along the ray of the camera named "Main Camera" and acts only on
                // the first 2D collider hit.
                RaycastHit2D vHit = Physics2D.Raycast(vRay.origin, vRay.direction, 20);
                if (vHit)
                {
                    GameObject _GameObject = vHit.transform.gameObject;

                    if (_GameObject == btn_pause)
                    {
                        pauseClick();
                    }
                }
            }
        }
    }    

    #endregion
                   

    #region Funciones

    void pauseClick()
    {
        // This HUD keeps no pause state of its own; PouFall holds it.
        _manager.onPause();
    }
    #endregion
}
