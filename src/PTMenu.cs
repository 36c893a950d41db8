/*
 * Drives the menu, pause and game-over screens: it fills the text labels in one of two language
 * sets, reads screen taps and the Escape key, and sends each tapped button to a handler. Start
 * picks the language, sets each label through BxAds, shows the matching set of TextMesh objects
 * and hides the other. Start also sets the sound-off overlay from the saved "Sound" preference and
 * hides the share and leaderboard buttons. Each frame, readTouch casts a 2D ray for every finished
 * touch and compares the object it hits against the button fields. Handlers pass work on to
 * GameManagerPT, BxAds, FacebookManager or a scene load.
 */
using UnityEngine;
using BxLib.BxAds;
using UnityEngine.UI;

public class PTMenu : MonoBehaviour {

	/// <summary>
	/// Line width in characters, passed to acomodarTextoPreg when the two description labels are
	/// wrapped.
	/// </summary>
	[SerializeField] private int Length;
	[SerializeField] private GameObject btn_moregames;
	[SerializeField] private GameObject btn_leaderboard;
	[SerializeField] private GameObject btn_play;
	[SerializeField] private GameObject btn_share;
	[SerializeField] private GameObject btn_home;

	/// <summary>
	/// These GO buttons sit on the game-over panel and call the same handlers as btn_share,
	/// btn_leaderboard and btn_play.
	/// </summary>
	[SerializeField] private GameObject btn_shareGO;
	[SerializeField] private GameObject btn_leaderboardGO;
	[SerializeField] private GameObject btn_playGO;
	
	[SerializeField] private GameObject btn_quit;
	[SerializeField] private GameObject btn_restart;
	[SerializeField] private GameObject btn_resume;
	[SerializeField] private GameObject btn_settings;
	[SerializeField] private GameObject btn_sound_Off;

	[SerializeField] private GameObject _gui_minigames;
	[SerializeField] private GameManagerPT _manager;
	
	[SerializeField] private TextMesh _Description;
	[SerializeField] private TextMesh _Description_Ru;
	[SerializeField] private TextMesh _BestScoreText;
	[SerializeField] private TextMesh _BestScoreText_Ru;
	[SerializeField] private TextMesh _PlayText;
	[SerializeField] private TextMesh _PlayText_Ru;
	[SerializeField] private TextMesh _PauseText;
	[SerializeField] private TextMesh _PauseText_Ru;
	[SerializeField] private TextMesh _ResumeText;
	[SerializeField] private TextMesh _ResumeText_Ru;
	[SerializeField] private TextMesh _RestartText;
	[SerializeField] private TextMesh _RestartText_Ru;
	[SerializeField] private TextMesh _SoundText;
	[SerializeField] private TextMesh _SoundText_Ru;
	[SerializeField] private TextMesh _QuitText;
	[SerializeField] private TextMesh _QuitText_Ru;
	
	[SerializeField] private TextMesh _GameOverTitle;
	[SerializeField] private TextMesh _GameOverTitle_Ru;
	[SerializeField] private TextMesh _GameOverDescription;
	[SerializeField] private TextMesh _GameOverDescription_Ru;
	[SerializeField] private TextMesh _ScoreTextGO;
	[SerializeField] private TextMesh _ScoreTextGO_Ru;
	[SerializeField] private TextMesh _BestScoreTextGO;
	[SerializeField] private TextMesh _BestScoreTextGO_Ru;
	[SerializeField] private TextMesh _PlayAgainTextGO;
	[SerializeField] private TextMesh _PlayAgainTextGO_Ru;
	[SerializeField] private TextMesh _ShareText;
	[SerializeField] private TextMesh _ShareText_Ru;

	/// <summary>
	/// Share-to-Facebook flow: a wait panel, plus success and failure panels that each have a close
	/// button.
	/// </summary>
	[SerializeField] private GameObject _BtnShareFacebook; 
	[SerializeField] private GameObject _WhaitForFB; 
	[SerializeField] private GameObject _ShareSucces; 
	[SerializeField] private GameObject _btnSucces;
	[SerializeField] private GameObject _ShareFailed; 
	[SerializeField] private GameObject _btnFailed; 

	[SerializeField] private GameObject _btnRewardedAd;


	/// <summary>
	/// In Start, the game-over panel is moved to GameOverPosNoFB.
	/// </summary>
	[SerializeField] private GameObject GameOverBase;
	[SerializeField] private Transform GameOverPosNoFB;

	
	// Use this for initialization
	void Start () {

		// Only the first two characters of the language code are compared, so "ru_RU" selects
		// Russian; any code shorter than two characters falls back to "en".
		string lang = BxAds.GetInstance().GetApplicationLanguage();
		if (lang.Length < 2) {
			lang = "en";
		} else {
			lang = lang.Substring(0,2);
		}

		// The check is exact and case-sensitive: only "ru" switches to the _Ru meshes, and every
		// other language uses the default set. In both branches the text comes from the same BxAds
		// keys.
		if (lang != "ru") {
			_Description.text =  BxAds.GetInstance().GetLanguageValue("Description_PetTumble");
			_Description.text = acomodarTextoPreg (_Description.text,Length);
			_BestScoreText.text = BxAds.GetInstance().GetLanguageValue("Best_Score");
			_PlayText.text = BxAds.GetInstance().GetLanguageValue("Play");
			_PauseText.text = BxAds.GetInstance().GetLanguageValue("Pause");
			_ResumeText.text = BxAds.GetInstance().GetLanguageValue("Resume");
			_RestartText.text = BxAds.GetInstance().GetLanguageValue("Restart");
			_SoundText.text = BxAds.GetInstance().GetLanguageValue("SoundMG");
			_QuitText.text = BxAds.GetInstance().GetLanguageValue("Quit");
			_GameOverTitle.text = BxAds.GetInstance().GetLanguageValue("Game_Over");
			_GameOverDescription.text = BxAds.GetInstance().GetLanguageValue("GameOver_Description_PetTumble");
			_GameOverDescription.text = acomodarTextoPreg (_GameOverDescription.text,Length);
			_ScoreTextGO.text = BxAds.GetInstance().GetLanguageValue("Score");
			_BestScoreTextGO.text = BxAds.GetInstance().GetLanguageValue("Best_Score");
			_PlayAgainTextGO.text = BxAds.GetInstance().GetLanguageValue("Play_Again");
			_ShareText.text = BxAds.GetInstance().GetLanguageValue("Share");

			_Description.gameObject.SetActive(true);
			_Description_Ru.gameObject.SetActive(false);
			_BestScoreText.gameObject.SetActive(true);
			_BestScoreText_Ru.gameObject.SetActive(false);
			_PlayText.gameObject.SetActive(true);
			_PlayText_Ru.gameObject.SetActive(false);
			_PauseText.gameObject.SetActive(true);
			_PauseText_Ru.gameObject.SetActive(false);
			_ResumeText.gameObject.SetActive(true);
			_ResumeText_Ru.gameObject.SetActive(false);
			_RestartText.gameObject.SetActive(true);
			_RestartText_Ru.gameObject.SetActive(false);
			_SoundText.gameObject.SetActive(true);
			_SoundText_Ru.gameObject.SetActive(false);
			_QuitText.gameObject.SetActive(true);
			_QuitText_Ru.gameObject.SetActive(false);
			_GameOverTitle.gameObject.SetActive(true);
			_GameOverTitle_Ru.gameObject.SetActive(false);
			_GameOverDescription.gameObject.SetActive(true);
			_GameOverDescription_Ru.gameObject.SetActive(false);
			_ScoreTextGO.gameObject.SetActive(true);
			_ScoreTextGO_Ru.gameObject.SetActive(false);
			_BestScoreTextGO.gameObject.SetActive(true);
			_BestScoreTextGO_Ru.gameObject.SetActive(false);
			_PlayAgainTextGO.gameObject.SetActive(true);
			_PlayAgainTextGO_Ru.gameObject.SetActive(false);
			_ShareText.gameObject.SetActive(true);
			_ShareText_Ru.gameObject.SetActive(false);

		} else {
			_Description_Ru.text =  BxAds.GetInstance().GetLanguageValue("Description_PetTumble");
			_Description_Ru.text = acomodarTextoPreg (_Description_Ru.text,Length);
			_BestScoreText_Ru.text = BxAds.GetInstance().GetLanguageValue("Best_Score");
			_PlayText_Ru.text = BxAds.GetInstance().GetLanguageValue("Play");
			_PauseText_Ru.text = BxAds.GetInstance().GetLanguageValue("Pause");
			_ResumeText_Ru.text = BxAds.GetInstance().GetLanguageValue("Resume");
			_RestartText_Ru.text = BxAds.GetInstance().GetLanguageValue("Restart");
			_SoundText_Ru.text = BxAds.GetInstance().GetLanguageValue("SoundMG");
			_QuitText_Ru.text = BxAds.GetInstance().GetLanguageValue("Quit");
			_GameOverTitle_Ru.text = BxAds.GetInstance().GetLanguageValue("Game_Over");
			_GameOverDescription_Ru.text = BxAds.GetInstance().GetLanguageValue("GameOver_Description_PetTumble");
			_GameOverDescription_Ru.text = acomodarTextoPreg (_GameOverDescription_Ru.text,Length);
			_ScoreTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue("Score");
			_BestScoreTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue("Best_Score");
			_PlayAgainTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue("Play");
			_ShareText_Ru.text = BxAds.GetInstance().GetLanguageValue("Share");
			
			_Description.gameObject.SetActive(false);
			_Description_Ru.gameObject.SetActive(true);
			_BestScoreText.gameObject.SetActive(false);
			_BestScoreText_Ru.gameObject.SetActive(true);
			_PlayText.gameObject.SetActive(false);
			_PlayText_Ru.gameObject.SetActive(true);
			_PauseText.gameObject.SetActive(false);
			_PauseText_Ru.gameObject.SetActive(true);
			_ResumeText.gameObject.SetActive(false);
			_ResumeText_Ru.gameObject.SetActive(true);
			_RestartText.gameObject.SetActive(false);
			_RestartText_Ru.gameObject.SetActive(true);
			_SoundText.gameObject.SetActive(false);
			_SoundText_Ru.gameObject.SetActive(true);
			_QuitText.gameObject.SetActive(false);
			_QuitText_Ru.gameObject.SetActive(true);
			_GameOverTitle.gameObject.SetActive(false);
			_GameOverTitle_Ru.gameObject.SetActive(true);
			_GameOverDescription.gameObject.SetActive(false);
			_GameOverDescription_Ru.gameObject.SetActive(true);
			_ScoreTextGO.gameObject.SetActive(false);
			_ScoreTextGO_Ru.gameObject.SetActive(true);
			_BestScoreTextGO.gameObject.SetActive(false);
			_BestScoreTextGO_Ru.gameObject.SetActive(true);
			_PlayAgainTextGO.gameObject.SetActive(false);
			_PlayAgainTextGO_Ru.gameObject.SetActive(true);
			_ShareText.gameObject.SetActive(false);
			_ShareText_Ru.gameObject.SetActive(true);
		}
		
		// "Sound" defaults to 1 (on); the saved value 0 shows the sound-off overlay on the
		// settings button.
		if (PlayerPrefs.GetInt ("Sound", 1) == 0) {
				btn_sound_Off.SetActive (true);
		} else {
				btn_sound_Off.SetActive (false);
		}

		// The share panels start hidden, but their close buttons stay active so they work whenever
		// a panel is shown.
		_btnFailed.SetActive (true);
		_btnSucces.SetActive (true);
		_ShareFailed.SetActive (false);
		_ShareSucces.SetActive (false);
		_WhaitForFB.SetActive (false);
		btn_share.SetActive (false);
		btn_shareGO.SetActive (false);
		btn_leaderboard.SetActive (false);
		btn_leaderboardGO.SetActive (false);
		_BtnShareFacebook.SetActive (false);
		// The game-over panel always starts at the position used when no Facebook button is shown.
		GameOverBase.transform.position = GameOverPosNoFB.position;
	}

	


	
	// Update is called once per frame
	void Update () {
		readTouch ();
	}

	public string acomodarTextoPreg(string _pal, int pDivisor){
		string[] palabrasPregunta;
		string nuevaPregunta  = string.Empty;
		// Text no longer than pDivisor is returned unchanged.
		if (_pal.Length > pDivisor) {
			int conteoLetras = 0;
			palabrasPregunta = _pal.Split(' ');
			int nroLinea = 1;
			foreach(string pal in palabrasPregunta)
			{
				// The separator space is not counted here, so a line can end one character past
				// the limit.
				conteoLetras =nuevaPregunta.Length;
				conteoLetras+=pal.Length;
				
				if(conteoLetras < pDivisor*nroLinea)
				{
					if(nuevaPregunta == string.Empty){
						
						nuevaPregunta = pal;
					}else{
						nuevaPregunta+=(" " + pal);
					}
					
				}else
				{
					// A word that overflows always starts a new line, even if it is longer than
					// pDivisor by itself.
					nroLinea++;
					nuevaPregunta+=("\n" + pal);
				}
				
			}
			_pal = nuevaPregunta;
		}
		return _pal;
	}

	void readTouch()
	{

		// Escape steps back one level: it closes an open more-games list first, then resumes
		// through onPause if the pause HUD is showing, and otherwise goes home.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GuiMoregamesList _morgames = GameObject.FindObjectOfType<GuiMoregamesList>();
			if(_morgames != null)
			{
					Destroy(_morgames.gameObject);
			}
			else
			{
				// GameObject.Find returns only active objects, so this finds "HUD-Pause" only
				// while the pause HUD is visible.
				if(GameObject.Find("HUD-Pause")!=null)
					{
						_manager.onPause();
					} else {
						
						homeClick();
					}
			}
		}


		// Only touches in the Ended phase count, so a button fires on release. The touch's screen
		// position is copied into a Vector3 with z = 0.
		foreach(Touch tch in Input.touches) 
		{
				Vector3 _pos = Vector3.zero;
				_pos.x = tch.position.x;
				_pos.y = tch.position.y;
			if(tch.phase == TouchPhase.Ended)
			{
				OnPointerEnded(_pos);
			}
		}
	}

	
	void OnPointerEnded(Vector3 position)
	{
		
		Camera[] cams = Camera.allCameras;
		
					
				
		foreach (Camera cam in cams) 
		{
			// Only the camera named "Main Camera" is used for hit tests, even when other cameras
			// are active.
			if(cam.name == "Main Camera")
			{
					Ray ray = cam.ScreenPointToRay(position);
				// A 2D raycast from the screen point's ray origin, reaching 20 units along the
				// camera's view direction, finds the tapped collider.
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20.0F);
				
						if(hit)
						{
							GameObject _touchOBJ = hit.transform.gameObject;
					
					// These checks are separate ifs, not else-ifs, so an object assigned to more
					// than one field runs every matching handler.
					if(_touchOBJ == btn_moregames)
					{
						moregamesClick();
					}

					if(_touchOBJ == btn_leaderboard)
					{
						LeaderboardClick();
					}

					if(_touchOBJ == btn_leaderboardGO)
					{
						LeaderboardClick();
					}

					if(_touchOBJ == btn_play)
					{
						PlayClick();
					}

					if(_touchOBJ == btn_playGO)
					{
						PlayClick();
					}
					
					if(_touchOBJ == btn_share)
					{
						shareClick();
					}

					if(_touchOBJ == btn_shareGO)
					{
						shareClick();
					}
					
					if(_touchOBJ == btn_home)
					{
						homeClick();
					}
					
					if(_touchOBJ == btn_quit)
					{
						quitClick();
					}
					
					if(_touchOBJ == btn_restart)
					{
						restarClick();
					}
					
					if(_touchOBJ == btn_resume)
					{
						resumeClick();
					}
					
					if(_touchOBJ == btn_settings)
					{
						settingsClick();
					}

					if(_touchOBJ == _BtnShareFacebook)
					{
						// If the player is not logged in, the share runs only after a successful
						// login; a failed login does nothing further.
						if(FB.IsLoggedIn)
						{
							ShareFacebook();
						}else{
							FacebookManager.instance.Login(delegate(bool result) {
								if(result){ShareFacebook();}
							});
						}
					}

					// Closing the success or failure panel also hides the wait panel, which
					// ShareFacebook leaves open.
					if(_touchOBJ == _btnSucces)
					{
						_WhaitForFB.SetActive(false);
						_ShareSucces.SetActive(false);
					}

					if(_touchOBJ == _btnFailed)
					{
						_WhaitForFB.SetActive(false);
						_ShareFailed.SetActive(false);
					}

					if(_touchOBJ == _btnRewardedAd)
					{
						_manager.ShowRewardedAds();
					}
					
				}	
			}		
					
					

		}	
	}


	void ShareFacebook(){
		
		string _score = _manager.getScore().ToString();
		
		// The wait panel is shown before the share starts and stays up until one of the result
		// panels' close buttons is tapped.
		_WhaitForFB.SetActive(true);
		
		// The callback shows either the success or the failure panel on top of the wait panel.
		FacebookManager.instance.ShareMinigames(_score, eGames.PetTumble , delegate(bool success) {
			if(success)
			{
				_ShareSucces.SetActive(true);
			}
			else
			{
				_ShareFailed.SetActive(true);
			}
		});
	
	}
//------------------------CLICK EVENTS-----------------------------//
	
	//MENU BUTTONS

	void moregamesClick()
	{
		_manager.OpenMinigamesMenu();
	}
	
	void LeaderboardClick()
	{
	}
	
	/// <summary>
	/// The order is start play in the manager, tell BxAds the game has started, then move the HUD.
	/// </summary>
	void PlayClick()
	{
		_manager.onPlay();
		// para comercial start game.
		BxAds.GetInstance().EnterGame();
			_manager.InGameHudPos();
	}
	
	void shareClick()
	{
			int _score = _manager.getScore();

		// The localized string is used as a string.Format pattern, so its {0} placeholder receives
		// the current score.
		string _text = BxAds.GetInstance().GetLanguageValue("share_mini_7");

		_text = string.Format( _text, _score);
			BxAds.GetInstance().OnShare(_text);	
	}
	
	void homeClick()
	{
		// homeClick and quitClick do the same thing. The scene load is requested first, and the
		// BxAds exit and the HUD move still run in the current frame.
		Application.LoadLevel("SceneIngame");
		BxAds.GetInstance().ExitGame();
			_manager.InGameHudPos();
	}
	
	void quitClick()
	{
		Application.LoadLevel("SceneIngame");
		BxAds.GetInstance().ExitGame();
			_manager.InGameHudPos();
	}
	
	//GAME OVER BUTTONS
	void restarClick()
	{
		// Restart reloads the whole "PetTumble" scene, which resets all scene state.
		Application.LoadLevel("PetTumble");
	}
	
	//PAUSE BUTTONS
	
	void resumeClick()
	{
		_manager.onPause();
	}
	
	void settingsClick()
	{
		// This toggles between 0 and 1 and keeps the overlay in step; a saved value other than 0
		// or 1 is left as is.
		if(PlayerPrefs.GetInt ("Sound",1) == 0){
			PlayerPrefs.SetInt ("Sound", 1);
			btn_sound_Off.SetActive(false);
			
		} else if(PlayerPrefs.GetInt ("Sound",1) == 1){
			PlayerPrefs.SetInt ("Sound", 0);
			btn_sound_Off.SetActive(true);
		}
	}
}
