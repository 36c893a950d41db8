using UnityEngine;
using BxLib.BxAds;

/// <summary>
/// In-game HUD: sets the localized score label and turns Escape or a tap on the pause button into a
/// pause toggle.
/// </summary>
public class PTInGameHud : MonoBehaviour 
{
	[SerializeField]
	private GameObject btn_pause;
	[SerializeField]
	private GameManagerPT _manager;
    //textos
    [SerializeField]
    private TextMesh score_text;

    [SerializeField]
    private TextMesh score_text_Ru;
	
	void Start() 
    {
        string sCurrentLanguage = BxAds.GetInstance().GetApplicationLanguage();

        // Only the first two letters of the language code are used; shorter codes fall back to
        // English.
        if (sCurrentLanguage.Length >= 2)
        {
            sCurrentLanguage = sCurrentLanguage.Substring(0, 2);
        }
        else
        {
            sCurrentLanguage = "en";
        }

        // Russian uses its own text object; every other language uses the default one.
        if(sCurrentLanguage != "ru")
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
	
	void Update()
    {
		readTouch ();
    }


	void readTouch()
    {
		//first we get the back button pressed key
		if (Input.GetKeyDown(KeyCode.Escape)) 
        {
			pauseClick();
		}

		//we get all the tocuhes
		foreach (Touch touch in Input.touches)
		{
			Vector3 pos = Vector3.zero;
			pos.x = touch.position.x;
			pos.y = touch.position.y;
			//we just manage when end
			if(touch.phase == TouchPhase.Ended)
				OnPointerEnded(pos);
		}

	}
	
	void OnPointerEnded(Vector3 position)
	{
		//this is the pointer up event we raycast to get the correct object under the pointer
		foreach (Camera c in Camera.allCameras)
		{
			//raycast
			if (c.name == "Main Camera") {
				Ray ray = c.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20.0f);
				//we get the gameobject
				if (hit) 
				{
					GameObject go = hit.transform.gameObject;
					if (go == btn_pause) 
					{
						pauseClick();
					} 
				}
			}

		}
		
	}

	void pauseClick ()
    {
		_manager.onPause();
	}
}
