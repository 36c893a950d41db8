/*
 * Drives the PetSwim minigame's menus. At start it fills the pause and game-over labels from BxAds
 * language strings, shows either the default or the Russian label set, sets the sound overlay from
 * PlayerPrefs and hides the share and leaderboard buttons. Each frame readTouch handles the Escape
 * key and finished touches, and OnPointerEnded raycasts each touch into the scene and routes the
 * button it hits to a handler. Handlers forward to SWGameManager, BxAds and FacebookManager or
 * load a scene, and the Facebook share flow toggles waiting, success and failure panels.
 */
using UnityEngine;
using BxLib.BxAds;

public class SWMinigameMenu : MonoBehaviour
{
	/// <summary>
	/// Maximum characters per line that acomodarTextoPreg uses when wrapping the two description
	/// texts.
	/// </summary>
	[SerializeField]
	private int Length;
	[SerializeField]
	private GameObject btn_moregames;
	[SerializeField]
	private GameObject btn_home;
	[SerializeField]
	private GameObject btn_leaderboards;
	[SerializeField]
	private GameObject btn_play;
	[SerializeField]
	private GameObject btn_share;
	[SerializeField]
	private GameObject btn_shareGO;
	[SerializeField]
	private GameObject btn_leaderboardGO;
	[SerializeField]
	private GameObject btn_playGO;
	//----------> Pause
	[SerializeField]
	private GameObject btn_quit;
	[SerializeField]
	private GameObject btn_restart;
	[SerializeField]
	private GameObject btn_resume;
	[SerializeField]
	private GameObject btn_settings;
	[SerializeField]
	private GameObject btn_sound_Off;
	[SerializeField]
	private GameObject _guiMinigames;
	[SerializeField]
	private Transform _minigamesPos;
	//----------> Manager
	[SerializeField]
	private SWGameManager _manager;
	//----------> Textos
	[SerializeField]
	private TextMesh _Description;
	[SerializeField]
	private TextMesh _Description_Ru;
	[SerializeField]
	private TextMesh _BestScoreText;
	[SerializeField]
	private TextMesh _BestScoreText_Ru;
	[SerializeField]
	private TextMesh _PlayText;
	[SerializeField]
	private TextMesh _PlayText_Ru;
	[SerializeField]
	private TextMesh _PauseText;
	[SerializeField]
	private TextMesh _PauseText_Ru;
	[SerializeField]
	private TextMesh _ResumeText;
	[SerializeField]
	private TextMesh _ResumeText_Ru;
	[SerializeField]
	private TextMesh _RestartText;
	[SerializeField]
	private TextMesh _RestartText_Ru;
	[SerializeField]
	private TextMesh _SoundText;
	[SerializeField]
	private TextMesh _SoundText_Ru;
	[SerializeField]
	private TextMesh _QuitText;
	[SerializeField]
	private TextMesh _QuitText_Ru;
	[SerializeField]
	private TextMesh _GameOverTitle;
	[SerializeField]
	private TextMesh _GameOverTitle_Ru;
	[SerializeField]
	private TextMesh _GameOverDescription;
	[SerializeField]
	private TextMesh _GameOverDescription_Ru;
	[SerializeField]
	private TextMesh _ScoreTextGO;
	[SerializeField]
	private TextMesh _ScoreTextGO_Ru;
	[SerializeField]
	private TextMesh _BestScoreTextGO;
	[SerializeField]
	private TextMesh _BestScoreTextGO_Ru;
	[SerializeField]
	private TextMesh _PlayAgainTextGO;
	[SerializeField]
	private TextMesh _PlayAgainTextGO_Ru;
	[SerializeField]
	private TextMesh _ShareText;
	[SerializeField]
	private TextMesh _ShareText_Ru;
	//----------> Botones de Compartir en F.B
	[SerializeField]
	private GameObject _BtnShareFacebook;
	/// <summary>
	/// Waiting panel shown while a Facebook share is in progress; the success and failure buttons
	/// hide it again.
	/// </summary>
	[SerializeField]
	private GameObject _WhaitForFB;
	[SerializeField]
	private GameObject _ShareSucces;
	[SerializeField]
	private GameObject _btnSucces;
	[SerializeField]
	private GameObject _ShareFailed;
	[SerializeField]
	private GameObject _btnFailed;
	[SerializeField]
	private GameObject _btnRewardedAd;
	[SerializeField]
	private GameObject GameOverBase;
	[SerializeField]
	private Transform GameOverPosNoFB;

	void Start()
	{
		// The language code is cut to its first two letters, so a regional code such as ru-RU
		// still selects the Russian labels; codes shorter than two characters fall back to en.
		string val = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();

		if (val.Length < 2 )
		{
			val = "en";
		}
		else
		{
			val = val.Substring(0,2);
		}

		// Every language other than Russian uses the default TextMesh set, which is filled and
		// shown while its _Ru twin is hidden; the else branch does the reverse, so exactly one of
		// each pair stays active.
		if ( val != "ru" )
		{
			//----------> Menu Pause
			_Description.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Description_PetSwim");
			// Only the two description texts are wrapped; the short labels are set as returned.
			_Description.text = acomodarTextoPreg(_Description.text, Length);
			_BestScoreText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
			_PlayText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
			_PauseText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Pause");
			_ResumeText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Resume");
			_RestartText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Restart");
			_SoundText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("SoundMG");
			_QuitText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Quit");
			//---------->Menu  GameOver
			_GameOverTitle.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Game_Over");
			_GameOverDescription.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_PetSwim");
			_GameOverDescription.text = acomodarTextoPreg(_GameOverDescription.text, Length);
			_ScoreTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
			_BestScoreTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
			_PlayAgainTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play_Again");
			_ShareText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Share");

			//----------> Menu Pause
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
			//---------->Menu  GameOver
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
		}
		else
		{
			_Description_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Description_PetSwim");
			_Description_Ru.text = acomodarTextoPreg(_Description_Ru.text, Length);
			_BestScoreText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
			_PlayText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
			_PauseText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Pause");
			_ResumeText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Resume");
			_RestartText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Restart");
			_SoundText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("SoundMG");
			_QuitText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Quit");
			//---------->Menu  GameOver
			_GameOverTitle_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Game_Over");
			_GameOverDescription_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_PetSwim");
			_GameOverDescription_Ru.text = acomodarTextoPreg(_GameOverDescription_Ru.text, Length);
			_ScoreTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
			_BestScoreTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
			_PlayAgainTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
			_ShareText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Share");

			//----------> Menu Pause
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
			
			//---------->Menu  GameOver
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

		// Sound defaults to 1 when never saved; 0 means muted, which is shown by activating the
		// sound-off overlay.
		if ( PlayerPrefs.GetInt("Sound", 1) == 0 )
		{
			btn_sound_Off.SetActive(true);
		}
		else
		{
			btn_sound_Off.SetActive(false);
		}

		// The share result panels start hidden with their close buttons active, so a later share
		// only has to activate the panel itself.
		_btnFailed.SetActive(true);
		_btnSucces.SetActive(true);
		_ShareFailed.SetActive(false);
		_ShareSucces.SetActive(false);
		_WhaitForFB.SetActive(false);

		// With the share, leaderboard and Facebook buttons hidden, the game-over panel is moved to
		// the position laid out for that case.
		btn_share.SetActive(false);
		btn_shareGO.SetActive(false);
		btn_leaderboards.SetActive(false);
		btn_leaderboardGO.SetActive(false);
		_BtnShareFacebook.SetActive(false);

		GameOverBase.transform.position = GameOverPosNoFB.position;
	}
	
	// Update is called once per frame
	void Update()
	{
		readTouch();
	}
	
	/// <summary>
	/// Wraps text at word boundaries, checking the running length of the whole result against
	/// pDivisor times the current line number; text no longer than pDivisor is returned unchanged,
	/// and a null string throws at the length check.
	/// </summary>
	public string acomodarTextoPreg(string _pal, int pDivisor)
	{
		string _divPal = string.Empty;
		if (_pal.Length > pDivisor)
		{
			int indiceCaracter = 0;
			
			string[] split = _pal.Split(" "[0]);
			int nroLinea = 1;
			foreach (string words in split)
			{
				// The separating space is not counted here while earlier newlines are, so the
				// per-line limit is approximate.
				indiceCaracter = _divPal.Length;
				indiceCaracter += words.Length;
				
				if (indiceCaracter < pDivisor * nroLinea)
				{
					if (_divPal == string.Empty)
					{
						_divPal = words;
					}
					else
					{
						_divPal = _divPal + " " + words;
					}
				}
				else
				{
					nroLinea++;
					_divPal = _divPal + "\n" + words;
				}
			}
			_pal = _divPal;
		}
		
		return _pal;
	}

	void readTouch()
	{
		// Escape first closes an open more-games list; otherwise it calls the manager's onPause if
		// an active HUD-Pause object exists, and leaves to the main scene from any other state.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GuiMoregamesList _List = FindObjectOfType(typeof(GuiMoregamesList)) as GuiMoregamesList;
			
			if (_List)
			{
				Destroy(_List.gameObject);
			}
			else
			{
				if (GameObject.Find("HUD-Pause"))
				{
					_manager.onPause();
				}
				else
				{
					homeClick();
				}
			}
		}
		// Only touches that end do anything, so a tap fires on release; the screen position is
		// passed with z left at 0.
		foreach (Touch t in Input.touches)
		{
			Vector3 pos = new Vector3();
			
			pos.x = t.position.x;
			pos.y = t.position.y;
			
			switch (t.phase)
			{
				case TouchPhase.Began:
					break;
				case TouchPhase.Moved:
					break;
				case TouchPhase.Stationary:
					break;
				case TouchPhase.Ended:
					OnPointerEnded(pos);
					break;
				case TouchPhase.Canceled:
					break;
			}
		}
	}
	
	private void OnPointerEnded(Vector3 position)
	{
		// Only a camera named Main Camera is used; if none exists, touches do nothing.
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay(position);
				// The 2D ray starts at the camera's point under the touch and searches 20 units
				// along the view direction, returning the first collider it hits.
				RaycastHit2D hitInfo = Physics2D.Raycast(ray.origin, ray.direction, 20);
				
				if (hitInfo)
				{
					GameObject hitObject = hitInfo.transform.gameObject;
					
					// Each check is a separate if rather than else-if, so an object assigned to
					// two button fields triggers both handlers; the pause and game-over variants
					// of a button map to the same handler.
					if (hitObject == btn_moregames)
					{
						moregamesClick();
					}
					
					if (hitObject == btn_leaderboards)
					{
						LeaderboardClick();
					}
					
					if (hitObject == btn_leaderboardGO)
					{
						LeaderboardClick();
					}
					
					if (hitObject == btn_play)
					{
						PlayClick();
					}
					
					if (hitObject == btn_playGO)
					{
						PlayClick();
					}
					
					if (hitObject == btn_share)
					{
						shareClick();
					}
					
					if (hitObject == btn_shareGO)
					{
						shareClick();
					}
					
					//------------> Funciones de pausa
					if (hitObject == btn_home)
					{
						homeClick();
					}
					
					if (hitObject == btn_quit)
					{
						quitClick();
					}
					
					if (hitObject == btn_restart)
					{
						restarClick();
					}
					
					if (hitObject == btn_resume)
					{
						resumeClick();
					}
					
					if (hitObject == btn_settings)
					{
						settingsClick();
					}
					
					if ( hitObject == _BtnShareFacebook)
					{
						// When not logged in, the share runs only from the login callback and only
						// if login succeeds; a failed login leaves the screen unchanged.
						if (FB.IsLoggedIn)
						{
							ShareFacebook();
						}
						else
						{
							FacebookManager.instance.Login(( result) =>
							                               {
								if (result)
								{
									ShareFacebook();
								}
							});
						}
					}
					
					// Closing a result panel also hides the waiting panel, which ShareFacebook
					// leaves visible after its callback.
					if (hitObject == _btnSucces)
					{
						_WhaitForFB.SetActive(false);
						_ShareSucces.SetActive(false);
					}
					
					if (hitObject == _btnFailed)
					{
						_WhaitForFB.SetActive(false);
						_ShareFailed.SetActive(false);
					}
					
					if ( hitObject == _btnRewardedAd )
					{
						_manager.ShowRewardedAds();
					}
				}
			}
		}
	}
	
	private void ShareFacebook()
	{
		// The score is sent as plain digits; the callback shows the success or failure panel over
		// the still-visible waiting panel.
		string _pal = _manager.getScore().ToString();
		_WhaitForFB.SetActive(true);
		
		FacebookManager.instance.ShareMinigames(_pal, eGames.PetSwim, ( success ) => {
			if ( success )
			{
				_ShareSucces.SetActive(true);
			}
			else
			{
				_ShareFailed.SetActive(true);
			}
		} );
	}
	
	private void moregamesClick()
	{
		_manager.OpenMinigamesMenu();
	}
	
	private void LeaderboardClick()
	{
	}
	
	private	void PlayClick()
	{
		// Starts the round through the manager, tells BxAds the game was entered, then repositions
		// the HUD.
		_manager.onPlay();
		BxAds.GetInstance().EnterGame();
		_manager.InGameHudPos();
	}
	
	private void shareClick()
	{
		// string.Format fills any {0} in the localized share_mini_6 text with the score.
		int _scorePalabras = _manager.getScore();
		string _pal = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("share_mini_6");
		_pal = string.Format( _pal, _scorePalabras );
		BxAds.GetInstance().OnShare(_pal);
	}
	
	private void homeClick()
	{
		// Quitting and going home do the same thing: load SceneIngame, report the exit to BxAds
		// and reset the HUD position.
		Application.LoadLevel("SceneIngame");
		BxAds.GetInstance().ExitGame();
		_manager.InGameHudPos();
	}
	
	private void quitClick()
	{
		Application.LoadLevel("SceneIngame");
		BxAds.GetInstance().ExitGame();
		_manager.InGameHudPos();
	}
	
	private void restarClick()
	{
		// Restarting reloads the PetSwim scene, so all scene state, including this menu, starts
		// over.
		Application.LoadLevel("PetSwim");
	}
	
	private void resumeClick()
	{
		// Resume uses the same onPause call that the Escape key makes while HUD-Pause is active.
		_manager.onPause();
	}
	
	private void settingsClick()
	{
		// Flips Sound between 0 and 1 and mirrors it in the sound-off overlay; any other stored
		// value is left as it is.
		if ( PlayerPrefs.GetInt("Sound", 1) == 0 )
		{
			PlayerPrefs.SetInt("Sound", 1);
			btn_sound_Off.SetActive(false);
		}
		else if ( PlayerPrefs.GetInt("Sound", 1) == 1 )
		{
			PlayerPrefs.SetInt("Sound", 0);
			btn_sound_Off.SetActive(true);
		}
	}
}
