/*
 * Drives the minigame's menu, pause and game-over panels. Start localizes every label into either
 * the default or the _Ru set, word-wraps both descriptions to Length characters, restores the
 * sound overlay from PlayerPrefs and hides the share, leaderboard and Facebook buttons. Each frame
 * readTouch turns the Escape key and released touches into clicks, and OnPointerEnded raycasts
 * each tap and compares the object hit with every button field. The click handlers forward play,
 * pause, score and rewarded-ad requests to the shared PouFall manager, load scenes by name, call
 * into BxAds, or run the Facebook share with its waiting, success and failure panels.
 */
using UnityEngine;
using System;

public class PetFallMenu : MonoBehaviour {

    
    /// <summary>
    /// Line width in characters that acomodarTextoPreg uses to wrap both description texts; set in
    /// the Inspector.
    /// </summary>
    [SerializeField]
    private int
        Length;


    //BUTTONS

    [SerializeField]
    private GameObject
        btn_moregames;
    [SerializeField]
    private GameObject
        btn_leaderboard;
    [SerializeField]
    private GameObject
        btn_play;
    [SerializeField]
    private GameObject
        btn_share;
    [SerializeField]
    private GameObject
        btn_home;

    /// <summary>
    /// Game-over copies of share, leaderboard and play; each leads to the same handler as its plain
    /// counterpart.
    /// </summary>
    [SerializeField]
    private GameObject
        btn_shareGO;
    [SerializeField]
    private GameObject
        btn_leaderboardGO;
    [SerializeField]
    private GameObject
        btn_playGO;

    /// <summary>
    /// Pause-panel buttons; resume, restart and quit each have their own handler below, and
    /// settings toggles sound.
    /// </summary>
    [SerializeField]
    private GameObject
        btn_quit;
    [SerializeField]
    private GameObject
        btn_restart;
    [SerializeField]
    private GameObject
        btn_resume;
    [SerializeField]
    private GameObject
        btn_settings;
    /// <summary>
    /// Overlay shown while the saved Sound preference is 0; Start and settingsClick keep it in step
    /// with PlayerPrefs.
    /// </summary>
    [SerializeField]
    private GameObject
        btn_sound_Off;

    [SerializeField]
    private GameObject 
		_gui_minigames;

    [SerializeField]
    private PouFall 
		_manager;

    /// <summary>
    /// Every TextMesh from here on comes as a default and a _Ru copy; Start fills and shows one
    /// copy of each pair, chosen by language.
    /// </summary>
    [SerializeField]
    private TextMesh
        _Description;
    [SerializeField]
    private TextMesh
        _Description_Ru;
    [SerializeField]
    private TextMesh
        _BestScoreText;
    [SerializeField]
    private TextMesh
        _BestScoreText_Ru;
    [SerializeField]
    private TextMesh
        _PlayText;
    [SerializeField]
    private TextMesh
        _PlayText_Ru;
    [SerializeField]
    private TextMesh
        _PauseText;
    [SerializeField]
    private TextMesh
        _PauseText_Ru;
    [SerializeField]
    private TextMesh
        _ResumeText;
    [SerializeField]
    private TextMesh
        _ResumeText_Ru;
    [SerializeField]
    private TextMesh
        _RestartText;
    [SerializeField]
    private TextMesh
        _RestartText_Ru;
    [SerializeField]
    private TextMesh
        _SoundText;
    [SerializeField]
    private TextMesh
        _SoundText_Ru;
    [SerializeField]
    private TextMesh
        _QuitText;
    [SerializeField]
    private TextMesh
        _QuitText_Ru;
    
    [SerializeField]
    private TextMesh
        _GameOverTitle;
    [SerializeField]
    private TextMesh
        _GameOverTitle_Ru;

    [SerializeField]
    private TextMesh
        _GameOverDescription;
    [SerializeField]
    private TextMesh
        _GameOverDescription_Ru;

    [SerializeField]
    private TextMesh
        _ScoreTextGO;
    [SerializeField]
    private TextMesh
        _ScoreTextGO_Ru;

    [SerializeField]
    private TextMesh
        _BestScoreTextGO;
    [SerializeField]
    private TextMesh
        _BestScoreTextGO_Ru;

    [SerializeField]
    private TextMesh
        _PlayAgainTextGO;
    [SerializeField]
    private TextMesh
        _PlayAgainTextGO_Ru;

    [SerializeField]
    private TextMesh
        _ShareText;
    [SerializeField]
    private TextMesh
        _ShareText_Ru;

    /// <summary>
    /// Facebook share flow: _WhaitForFB is shown while a share runs, then _ShareSucces or
    /// _ShareFailed appears, and _btnSucces or _btnFailed closes it.
    /// </summary>
    [SerializeField]
    private GameObject
        _BtnShareFacebook;
    [SerializeField]
    private GameObject
        _WhaitForFB;
    [SerializeField]
    private GameObject
        _ShareSucces;
    [SerializeField]
    private GameObject
        _btnSucces;
    [SerializeField]
    private GameObject
        _ShareFailed;
    [SerializeField]
    private GameObject
        _btnFailed;

    [SerializeField]
    private GameObject
        _btnRewardedAd;


    /// <summary>
    /// Start moves GameOverBase onto GameOverPosNoFB in the same step that hides _BtnShareFacebook.
    /// </summary>
    [SerializeField]
    private GameObject GameOverBase;

    [SerializeField]
    private Transform GameOverPosNoFB;
    
    #region START-UPDATE
    // Use this for initialization
    void Start () {

        string iPhoneLanguage = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();

        // Same language rule as the in-game HUD: under two characters means "en", otherwise the
        // first two letters decide.
        if (iPhoneLanguage.Length < 2)
        {
            iPhoneLanguage = "en";
        }
        else iPhoneLanguage = iPhoneLanguage.Substring(0, 2);

        // This branch fills the default copy of each label and shows it; the else branch does the
        // same for the _Ru copy. In both, the other copy is hidden.
        if (iPhoneLanguage != "ru")
        {
            this._Description.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Description_PetFall");
            // Wrapping runs after the lookup and overwrites the text, so the shown string has line
            // breaks inserted at spaces.
            this._Description.text = acomodarTextoPreg(this._Description.text, this.Length);

            this._BestScoreText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
            this._PlayText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
            this._PauseText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Pause");
            this._ResumeText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Resume");
            this._RestartText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Restart");
            this._SoundText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("SoundMG");
            this._QuitText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Quit");

            this._GameOverTitle.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Game_Over");
            this._GameOverDescription.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_PetFall");
            // The game-over description is wrapped to the same Length as the main description.
            this._GameOverDescription.text = acomodarTextoPreg(this._GameOverDescription.text, this.Length);

            this._ScoreTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
            this._BestScoreTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
            this._PlayAgainTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play_Again");

            this._ShareText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Share");

            

            this._Description.gameObject.SetActive(true);
            this._Description_Ru.gameObject.SetActive(false);
            this._BestScoreText.gameObject.SetActive(true);
            this._BestScoreText_Ru.gameObject.SetActive(false);
            this._PlayText.gameObject.SetActive(true);
            this._PlayText_Ru.gameObject.SetActive(false);
            this._PauseText.gameObject.SetActive(true);
            this._PauseText_Ru.gameObject.SetActive(false);
            this._ResumeText.gameObject.SetActive(true);
            this._ResumeText_Ru.gameObject.SetActive(false);
            this._RestartText.gameObject.SetActive(true);
            this._RestartText_Ru.gameObject.SetActive(false);
            this._SoundText.gameObject.SetActive(true);
            this._SoundText_Ru.gameObject.SetActive(false);
            this._QuitText.gameObject.SetActive(true);
            this._QuitText_Ru.gameObject.SetActive(false);
            this._GameOverTitle.gameObject.SetActive(true);
            this._GameOverTitle_Ru.gameObject.SetActive(false);
            this._GameOverDescription.gameObject.SetActive(true);
            this._GameOverDescription_Ru.gameObject.SetActive(false);
            this._ScoreTextGO.gameObject.SetActive(true);
            this._ScoreTextGO_Ru.gameObject.SetActive(false);
            this._BestScoreTextGO.gameObject.SetActive(true);
            this._BestScoreTextGO_Ru.gameObject.SetActive(false);
            this._PlayAgainTextGO.gameObject.SetActive(true);
            this._PlayAgainTextGO_Ru.gameObject.SetActive(false);
            this._ShareText.gameObject.SetActive(true);
            this._ShareText_Ru.gameObject.SetActive(false);
        }
        else
        {
            this._Description_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Description_PetFall");
            this._Description_Ru.text = acomodarTextoPreg(this._Description_Ru.text, this.Length);

            this._BestScoreText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
            this._PlayText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
            this._PauseText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Pause");
            this._ResumeText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Resume");
            this._RestartText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Restart");
            this._SoundText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("SoundMG");
            this._QuitText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Quit");

            this._GameOverTitle_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Game_Over");
            this._GameOverDescription_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_PetFall");
            this._GameOverDescription_Ru.text = acomodarTextoPreg(this._GameOverDescription_Ru.text, this.Length);

            this._ScoreTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
            this._BestScoreTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
            this._PlayAgainTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");

            this._ShareText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Share");

            this._Description.gameObject.SetActive(false);
            this._Description_Ru.gameObject.SetActive(true);
            this._BestScoreText.gameObject.SetActive(false);
            this._BestScoreText_Ru.gameObject.SetActive(true);
            this._PlayText.gameObject.SetActive(false);
            this._PlayText_Ru.gameObject.SetActive(true);
            this._PauseText.gameObject.SetActive(false);
            this._PauseText_Ru.gameObject.SetActive(true);
            this._ResumeText.gameObject.SetActive(false);
            this._ResumeText_Ru.gameObject.SetActive(true);
            this._RestartText.gameObject.SetActive(false);
            this._RestartText_Ru.gameObject.SetActive(true);
            this._SoundText.gameObject.SetActive(false);
            this._SoundText_Ru.gameObject.SetActive(true);
            this._QuitText.gameObject.SetActive(false);
            this._QuitText_Ru.gameObject.SetActive(true);
            this._GameOverTitle.gameObject.SetActive(false);
            this._GameOverTitle_Ru.gameObject.SetActive(true);
            this._GameOverDescription.gameObject.SetActive(false);
            this._GameOverDescription_Ru.gameObject.SetActive(true);
            this._ScoreTextGO.gameObject.SetActive(false);
            this._ScoreTextGO_Ru.gameObject.SetActive(true);
            this._BestScoreTextGO.gameObject.SetActive(false);
            this._BestScoreTextGO_Ru.gameObject.SetActive(true);
            this._PlayAgainTextGO.gameObject.SetActive(false);
            this._PlayAgainTextGO_Ru.gameObject.SetActive(true);
            this._ShareText.gameObject.SetActive(false);
            this._ShareText_Ru.gameObject.SetActive(true);
        }
        
        // Sound reads as 1 when nothing is saved, so the off overlay shows only after the
        // preference has been set to 0.
        if(PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            btn_sound_Off.SetActive(true);
        }else btn_sound_Off.SetActive(false);

        // Both share result panels and the waiting panel start hidden while their close buttons
        // stay active, so only ShareFacebook and its callback bring them up.
        _btnFailed.SetActive(true);
        _btnSucces.SetActive(true);
        _ShareFailed.SetActive(false);
        _ShareSucces.SetActive(false);
        _WhaitForFB.SetActive(false);

        // Share, leaderboard and Facebook buttons are hidden here and nothing in this class turns
        // them back on; inactive objects are not hit by the raycast, so their click branches
        // cannot fire meanwhile.
        btn_share.SetActive(false);
        btn_shareGO.SetActive(false);


        btn_leaderboard.SetActive(false);
        btn_leaderboardGO.SetActive(false);

        _BtnShareFacebook.SetActive(false);

        GameOverBase.transform.position = GameOverPosNoFB.position;

    }
	
	// Update is called once per frame
	void Update () {

        this.readTouch();
	}

    public string acomodarTextoPreg(string _pal, int pDivisor)
    {
        string result = string.Empty;

        if (_pal.Length > pDivisor)
        {
            int Page = 0;
            string[] _arrayPalabras = _pal.Split(' ');
            int numPag = 1;
            foreach (string _palabra in _arrayPalabras)
            {
                Page = result.Length;
                Page = Page + _palabra.Length;
                // The limit grows by pDivisor per line over the whole result rather than per line,
                // so a short line leaves more room for later ones. A first word of pDivisor
                // characters or more takes the else path while result is still empty, so the
                // output then begins with a newline.
                if (Page < (pDivisor * numPag))
                {
                    if (result == string.Empty)
                    {
                        result = _palabra;
                    }
                    else result = result + " " + _palabra;
                }
                else
                {
                    numPag = numPag + 1;
                    result = result + "\n" + _palabra;
                }
            }
            _pal = result;
        }
        return _pal;
    }
    #endregion

    #region Eventos
    /// <summary>
    /// Escape closes the innermost open layer first: an open GuiMoregamesList is destroyed.
    /// Otherwise, if an active object named "HUD-Pause" exists (GameObject.Find skips inactive
    /// ones), the pause request goes to PouFall. Failing both, it acts like the home button.
    /// </summary>
    void readTouch()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            GuiMoregamesList mgManager = FindObjectOfType<GuiMoregamesList>();
            if (mgManager)
            {
                Destroy(mgManager.gameObject);
            }
            else if (GameObject.Find("HUD-Pause"))
            {
                _manager.onPause();
            }
            else
            {
                homeClick();
            }
        }

        // Only released touches act as clicks, and mouse input is not read here; each ended touch
        // gets its own raycast.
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

    /// <summary>
    /// Only the camera named "Main Camera" is used; the ray's origin and direction feed a 20-unit
    /// Physics2D.Raycast, and the first hit is matched against the buttons.
    /// </summary>
    void OnPointerEnded(Vector3 position)
    {
        Camera[] _AllCamera = Camera.allCameras;
        foreach (Camera _Camera in _AllCamera)
        {
            if (_Camera.name == "Main Camera")
            {
                Ray vRay = _Camera.ScreenPointToRay(position);

                RaycastHit2D vHit = Physics2D.Raycast(vRay.origin, vRay.direction, 20);
                if (vHit)
                {
                    GameObject _GameObject = vHit.transform.gameObject;

                    // The checks are separate ifs, not else-if, so an object assigned to several
                    // fields runs every matching handler in this order.
                    if (_GameObject == btn_moregames)
                    {
                        moregamesClick();
                    }
                    if (_GameObject == btn_leaderboard)
                    {
                        LeaderboardClick();
                    }
                    if (_GameObject == btn_leaderboardGO)
                    {
                        LeaderboardClick();
                    }
                    if (_GameObject == btn_play)
                    {
                        PlayClick();
                    }
                    if (_GameObject == btn_playGO)
                    {
                        PlayClick();
                    }
                    if (_GameObject == btn_share)
                    {
                        shareClick();
                    }
                    if (_GameObject == btn_shareGO)
                    {
                        shareClick();
                    }
                    if (_GameObject == btn_home)
                    {
                        homeClick();
                    }
                    if (_GameObject == btn_quit)
                    {
                        quitClick();
                    }
                    if (_GameObject == btn_restart)
                    {
                        restarClick();
                    }
                    if (_GameObject == btn_resume)
                    {
                        resumeClick();
                    }
                    if (_GameObject == btn_settings)
                    {
                        settingsClick();
                    }
                    if (_GameObject == _BtnShareFacebook)
                    {
                            // Shares at once when already logged in. Otherwise it logs in first
                            // and shares only when the login callback reports true; a false result
                            // does nothing.
                            if (FB.IsLoggedIn)
                            {
                                ShareFacebook();
                            }
                            else FacebookManager.instance.Login(
                                delegate (bool result)
                                {
                                    if (result)
                                    {
                                        this.ShareFacebook();
                                    }
                                }
                            );
                    }
                    // Closing either result panel also hides the waiting panel that ShareFacebook
                    // turned on.
                    if (_GameObject == _btnSucces)
                    {
                        _WhaitForFB.SetActive(false);
                        _ShareSucces.SetActive(false);
                    }
                    if (_GameObject == _btnFailed)
                    {
                        _WhaitForFB.SetActive(false);
                        _ShareFailed.SetActive(false);
                    }

                    // The rewarded-ad request goes to PouFall, and any reward handling happens
                    // there.
                    if(_GameObject == _btnRewardedAd)
                    {
                        this._manager.ShowRewardedAds();
                    }



                }
            }
        }
    }
    #endregion


    #region Funciones

    /// <summary>
    /// Shows the waiting panel, then passes the current score as a string to the share call. The
    /// callback shows the success or the failure panel, and the waiting panel stays up until the
    /// player taps that panel's button.
    /// </summary>
    void ShareFacebook()
    {
        string score = _manager.getScore().ToString();
        _WhaitForFB.SetActive(true);

        FacebookManager.instance.ShareMinigames(score, eGames.PetFall,
            delegate (bool success)
            {
                if (success)
                {
                    _ShareSucces.SetActive(true);
                }
                else _ShareFailed.SetActive(true);
            }
        );
    }

    void moregamesClick()
    {
        // The minigames list is opened by PouFall; Escape in readTouch destroys it again if a
        // GuiMoregamesList is found.
        _manager.OpenMinigamesMenu();
    }

    void LeaderboardClick()
    {
    }

    void PlayClick()
    {
        // PouFall starts play first, BxAds is then told a game was entered, and InGameHudPos runs
        // last.
        _manager.onPlay();
        BxLib.BxAds.BxAds.GetInstance().EnterGame();
        _manager.InGameHudPos();

    }

    void shareClick()
    {
        // The localized "share_mini_3" text is used as a format string, so a {0} placeholder in it
        // receives the integer score before BxAds shares the result.
        int _Score = _manager.getScore();
        string sharetext = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("share_mini_3");
        sharetext = string.Format(sharetext, _Score);
        BxLib.BxAds.BxAds.GetInstance().OnShare(sharetext);
    }

    void homeClick()
    {
        // Loads the "SceneIngame" scene and tells BxAds the game was exited; quitClick runs the
        // same three steps.
        Application.LoadLevel("SceneIngame");
        BxLib.BxAds.BxAds.GetInstance().ExitGame();
        _manager.InGameHudPos();
    }

    void quitClick()
    {
        Application.LoadLevel("SceneIngame");
        BxLib.BxAds.BxAds.GetInstance().ExitGame();
        _manager.InGameHudPos();
    }

    void restarClick()
    {
        // Restart reloads the "PetFall" scene by name instead of resetting through PouFall, so
        // every object in the new scene runs Start again.
        Application.LoadLevel("PetFall");
    }

    void resumeClick()
    {
        // Resume uses the same onPause call as the pause button and Escape, so PouFall decides the
        // resulting state.
        _manager.onPause();
    }

    void settingsClick()
    {
        // Flips the Sound preference between 1 and 0 and shows the off overlay for 0. An unsaved
        // preference reads as 1, so the first tap turns sound off. Any other stored value matches
        // neither branch and is left unchanged.
        if(PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            btn_sound_Off.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            btn_sound_Off.SetActive(true);
        }
    }

    #endregion
}
