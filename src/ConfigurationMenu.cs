/*
 * Runs the settings panel. setVisibleMenu shows it, blocks dragging, syncs the sound, notification
 * and language icons with stored values, and puts the current room into its store state.
 * closeMenu, reached by the back key or the quit button, undoes this and hides the panel. Touches
 * are raycast through the "Main Camera". A touch that begins on any menu button sets openTutorial,
 * and at touch end the button under the finger acts only while that flag is set. Sound and
 * notification settings live in PlayerPrefs under "Sound" and "Notification", both defaulting to
 * 1.
 */
using UnityEngine;

public class ConfigurationMenu : MonoBehaviour {
	
	[SerializeField]
	private GameObject
		btn_tutorial, 
		btn_quit,
		btn_soundOn,
		btn_soundOff,
		btn_NotificationOn,
		btn_NotificationOff,
		_notifications, 
		btn_language,
		btn_achievements;

	/// <summary>
	/// Shared press flag for every menu button, not only the tutorial one: set in OnPointerBegan
	/// and cleared at every touch end.
	/// </summary>
	private bool openTutorial;

	[SerializeField]
	private GameObject
		_flagEn,
		_flagEs,
		_flagRu,
		_flagPt;

	// Use this for initialization
	void Start () {

	}

	public void setVisibleMenu(){
		Configuration.Instance.setCanDrag(false);


		this.gameObject.SetActive(true);
		// btn_soundOn is active only while Sound is 1; btn_soundOff is left as it is.
		int sound =PlayerPrefs.GetInt("Sound",1);
		if(sound ==1){
			btn_soundOn.SetActive(true);
		}else{
			btn_soundOn.SetActive(false);
		}

		int notif =PlayerPrefs.GetInt("Notification",1);

		// The stored notification state is pushed to the ads library each time the menu opens, so
		// the library matches PlayerPrefs.
		if(notif==1){
			btn_NotificationOff.SetActive(false);
            BxLib.BxAds.BxAds.GetInstance().SetGameNotificationActive(true);
		}else{
			btn_NotificationOff.SetActive(true);
            BxLib.BxAds.BxAds.GetInstance().SetGameNotificationActive(false);
		}

		eScene room =Configuration.Instance.getScene();


		// Any scene value without a case skips the room switch.
		switch(room){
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

        string lastLanguage = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();
		// Only the first two letters count, so "pt-BR" selects the pt flag. Codes shorter than two
		// characters fall back to en, and codes other than en, es, ru and pt leave the flags
		// unchanged.
		if(lastLanguage.Length < 2){
			lastLanguage = "en";
		}else
		{
			lastLanguage = lastLanguage.Substring(0,2);
		}
		switch(lastLanguage){
			case "en":
				_flagEn.SetActive(true);
				_flagEs.SetActive(false);
				_flagRu.SetActive(false);
				_flagPt.SetActive(false);
				break;
			case "es":
				_flagEn.SetActive(false);
				_flagEs.SetActive(true);
				_flagRu.SetActive(false);
				_flagPt.SetActive(false);
				break;
			case "ru":
				_flagEn.SetActive(false);
				_flagEs.SetActive(false);
				_flagRu.SetActive(true);
				_flagPt.SetActive(false);
				break;
			case "pt":
				_flagEn.SetActive(false);
				_flagEs.SetActive(false);
				_flagRu.SetActive(false);
				_flagPt.SetActive(true);
				break;
		}

		btn_achievements.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		leerTouch();
	}
	
	private void closeMenu(){
		
		eScene room =Configuration.Instance.getScene();
		
		
		
		Configuration.Instance.setCanDrag(true);
		switch(room){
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
		this.gameObject.SetActive(false);
	}
	
	private void leerTouch(){

		// Escape, which Unity also reports for the Android back button, closes the menu before
		// touches are read.
		if(Input.GetKeyDown(KeyCode.Escape)){
			closeMenu();
		}

		foreach(Touch touch in Input.touches){
			Vector3 position =Vector3.zero;
			position.x =touch.position.x;
			position.y =touch.position.y;
			
			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan(position);
			}
			
			if (touch.phase == TouchPhase.Ended) {
				OnPointerEnded(position);
			}
			
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				OnPointerMoved(position);
			}
		}
	}
	
	void OnPointerBegan(Vector3 position){
		foreach (Camera cam in Camera.allCameras) {
			// Only hits through the camera named "Main Camera" count, within 20 units along its
			// ray.
			if (cam.name == "Main Camera") {		
				Ray ray = cam.ScreenPointToRay (position);		
				RaycastHit2D hit = Physics2D.Raycast (ray.origin,ray.direction,20);
				if (hit) {	
					GameObject selection = hit.transform.gameObject;
				
					if(selection ==btn_tutorial){						
						openTutorial =true;
					}
					if(selection ==btn_quit){						
						openTutorial =true;
					}
					if(selection ==btn_soundOn){						
						openTutorial =true;
					}
					if(selection ==btn_soundOff){						
						openTutorial =true;
					}
					if(selection ==btn_NotificationOn){						
						openTutorial =true;
					}
					if(selection ==btn_NotificationOff){						
						openTutorial =true;
					}
					if(selection ==btn_language){						
						openTutorial =true;
					}
					if(selection == btn_achievements){
						openTutorial =true;
					}
				}
			}
		}
	}
	
	void OnPointerMoved(Vector3 position){
	}
	
	void OnPointerEnded(Vector3 position){
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {		
				Ray ray = cam.ScreenPointToRay (position);		
				RaycastHit2D hit = Physics2D.Raycast (ray.origin,ray.direction,20);
				if (hit ) {	
					GameObject selection = hit.transform.gameObject;
					
					if(selection ==btn_tutorial && openTutorial){		
						TutorialOpen();
					}
					if(selection ==btn_quit && openTutorial){						
						closeMenu();
					}
					// Both sound buttons share one toggle, so tapping whichever is visible flips
					// the stored value.
					if(selection ==btn_soundOff ||selection ==btn_soundOn){						
						if(openTutorial)
							changeSound();
					}

					if(selection ==btn_NotificationOff ||selection ==btn_NotificationOn){						
						if(openTutorial)
							changeNotification();
					}

					if(selection ==btn_language && openTutorial){						
						changeLanguage();
					}

					if(selection == btn_achievements && openTutorial){						
						BxLib.BxAds.BxAds.GetInstance().GPShowAchievements();
					}
				} 	
			}
		}
        // Cleared at every touch end, so a press must begin on a button again.
        openTutorial =false;
    }

	/// <summary>
	/// Cycles the language en, es, ru, pt and back to en, showing the flag of the new language. A
	/// code shorter than two letters counts as en and moves to es. An unknown code changes nothing,
	/// but the texts are still refreshed.
	/// </summary>
	void changeLanguage(){

        string lastLanguage = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();
		if(lastLanguage.Length < 2){
			lastLanguage = "en";
		}else
		{
			lastLanguage = lastLanguage.Substring(0,2);
		}
		switch(lastLanguage){
			case "en":
                BxLib.BxAds.BxAds.GetInstance().SetApplicationLanguage("es");
				_flagEn.SetActive(false);
				_flagEs.SetActive(true);
				_flagRu.SetActive(false);
				_flagPt.SetActive(false);
				break;
			case "es":
                BxLib.BxAds.BxAds.GetInstance().SetApplicationLanguage("ru");
				_flagEn.SetActive(false);
				_flagEs.SetActive(false);
				_flagRu.SetActive(true);
				_flagPt.SetActive(false);
				break;
			case "ru":
                BxLib.BxAds.BxAds.GetInstance().SetApplicationLanguage("pt");
				_flagEn.SetActive(false);
				_flagEs.SetActive(false);
				_flagRu.SetActive(false);
				_flagPt.SetActive(true);
				break;
			case "pt":
                BxLib.BxAds.BxAds.GetInstance().SetApplicationLanguage("en");
				_flagEn.SetActive(true);
				_flagEs.SetActive(false);
				_flagRu.SetActive(false);
				_flagPt.SetActive(false);
				break;
		}

		// Every Text component in the scene re-reads its string for the new language.
		Text[] texts = FindObjectsOfType<Text>();
		for(int i=0;i<texts.Length;i++){
			texts[i].changeLenguage();
		}
	}

	/// <summary>
	/// Flips Sound between 1 and 0 and mirrors the value on btn_soundOn.
	/// </summary>
	void changeSound(){
		int sound =PlayerPrefs.GetInt("Sound",1);
		if(sound ==1){
			PlayerPrefs.SetInt("Sound",0);
			btn_soundOn.SetActive(false);
		}else{
			PlayerPrefs.SetInt("Sound",1);
			btn_soundOn.SetActive(true);
		}
	}

	/// <summary>
	/// Flips Notification between 1 and 0, shows btn_NotificationOff while the value is 0, and
	/// passes the new state to the ads library.
	/// </summary>
	void changeNotification(){
		int notification =PlayerPrefs.GetInt("Notification",1);
		
		if(notification ==1){
			PlayerPrefs.SetInt("Notification",0);
			btn_NotificationOff.SetActive(true);
            BxLib.BxAds.BxAds.GetInstance().SetGameNotificationActive(false);
		}else{
			PlayerPrefs.SetInt("Notification",1);
			btn_NotificationOff.SetActive(false);
            BxLib.BxAds.BxAds.GetInstance().SetGameNotificationActive(true);
		}
	}
	
	/// <summary>
	/// Hides the menu without calling closeMenu, so dragging stays disabled and the room is not
	/// returned through setInScene here. It then asks the current room, found through the GuiHud
	/// parent, to show its tutorial. The Hall component is read from the room object itself; the
	/// others are read from its children.
	/// </summary>
	void TutorialOpen(){
		gameObject.SetActive(false);
		GuiHud gui =transform.GetComponentInParent<GuiHud>();
		GameObject room =gui.getHandlerScene().getActualRoom();		
		switch(Configuration.Instance.getScene()){
			case eScene.bathroom:
				room.GetComponentInChildren<Bathroom>().setTutorialVisible();
				break;
			case eScene.bedroom:
				room.GetComponentInChildren<Bedroom>().setTutorialVisible();
				break;
			case eScene.hall:
				room.GetComponent<Hall>().setTutorialVisible();
				break;
			case eScene.kitchen:
				room.GetComponentInChildren<Kitchen>().setTutorialVisible();
				break;
			case eScene.lab:
				room.GetComponentInChildren<Lab>().setTutorialVisible();
				break;
			case eScene.playroom:
				room.GetComponentInChildren<Playroom>().setTutorialVisible();
				break;
		}
	}
	
}
