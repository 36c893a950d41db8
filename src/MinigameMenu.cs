/*
 * Drives a minigame's menus and HUD by polling input itself rather than through UI events. On
 * Start it reads the app language from the BxAds singleton and picks either the English or the
 * Russian set of TextMesh objects. It fills the visible set with localized strings, wrapping the
 * long descriptions with acomodarTextoPreg, restores the sound toggle from PlayerPrefs and hides
 * the share, leaderboard and Facebook elements. Each frame readTouch handles the back key and
 * finished touches, raycasting them against the button objects and forwarding hits to the
 * GameManager, BxAds, FacebookManager or a scene load. OnGameOver is called from outside to
 * rewrite the game-over description for the manager's cause.
 */
using UnityEngine;

public class MinigameMenu : MonoBehaviour
{

    /// <summary>
    /// Line-width limit in characters, passed as pDivisor whenever a description is wrapped.
    /// </summary>
    [SerializeField] private int Length; 
    #region buttons
    /// <summary>
    /// Buttons are matched by reference against whatever object a Physics2D raycast hits, so a
    /// button only reacts if it carries a 2D collider.
    /// </summary>
    [SerializeField] private GameObject btn_moregames;
    [SerializeField] private GameObject btn_home;
    [SerializeField] private GameObject btn_leaderboards;
    [SerializeField] private GameObject btn_play;
    [SerializeField] private GameObject btn_share;
    [SerializeField] private GameObject btn_shareGO;
    [SerializeField] private GameObject btn_leaderboardGO;
    [SerializeField] private GameObject btn_playGO;
    [SerializeField] private GameObject btn_quit;
    [SerializeField] private GameObject btn_restart;
    [SerializeField] private GameObject btn_resume;
    [SerializeField] private GameObject btn_settings;
    [SerializeField] private GameObject btn_sound_Off;
    #endregion
    #region Ciudades
    [SerializeField] private GameObject _guiMinigames;
	#endregion
    #region minigame
    [SerializeField] private GameManager _manager;
    /// <summary>
    /// Each label comes as an English/Russian pair of separate TextMesh objects. After Start only
    /// one object of each pair is active.
    /// </summary>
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
    /// Facebook share flow: the share button, a waiting indicator, and success and failure panels
    /// that each have their own dismiss button.
    /// </summary>
    [SerializeField] private GameObject _BtnShareFacebook;
    [SerializeField] private GameObject _WhaitForFB;
    [SerializeField] private GameObject _ShareSucces;
    [SerializeField] private GameObject _btnSucces;
    [SerializeField] private GameObject _ShareFailed;
    [SerializeField] private GameObject _btnFailed;
    [SerializeField] private GameObject _btnRewardedAd;
    /// <summary>
    /// Start moves the game-over panel to GameOverPosNoFB's position, the layout used while the
    /// Facebook button is hidden.
    /// </summary>
    [SerializeField] private GameObject GameOverBase;
    [SerializeField] private Transform GameOverPosNoFB;
    #endregion
    // Use this for initialization
    void Start()
    {
        // Language codes shorter than two characters fall back to "en". Longer codes keep only
        // their first two characters, so any code starting with "ru" selects the Russian set.
        string lang = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();
        if(lang.Length<2)
        {
            lang = "en";
        }
        else
        {
            lang = lang.Substring(0, 2);
        }

        // Both branches fetch the same keys from BxAds; the branch only decides which TextMesh
        // objects receive and display the text.
        if (lang != "ru")
        {
            #region EN_Text
            _Description.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Description_FoodDrop");
            // Wrapping runs after the lookup, because the localized string's length decides where
            // the line breaks go.
            _Description.text = acomodarTextoPreg(_Description.text, Length);
            _BestScoreText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
            _PlayText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
            _PauseText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Pause");
            _ResumeText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Resume");
            _RestartText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Restart");
            _SoundText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("SoundMG");
            _QuitText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Quit");
            _GameOverTitle.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Game_Over");
            // Starts with the first game-over variant; OnGameOver overwrites this text once the
            // actual cause is known.
            _GameOverDescription.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_FoodDrop_1");
            _GameOverDescription.text = acomodarTextoPreg(_GameOverDescription.text, Length);
            _ScoreTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
            _BestScoreTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
            _PlayAgainTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play_Again");
            _ShareText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Share");
            #endregion
            #region Hide_RU_Text

            // Every pair is set explicitly in both directions, so the result does not depend on
            // which objects the scene left active.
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
            #endregion

        }
        else 
        {
            #region RU_Text
            _Description_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Description_FoodDrop");
            _Description_Ru.text = acomodarTextoPreg(_Description_Ru.text, Length);
            _BestScoreText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
            _PlayText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
            _PauseText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Pause");
            _ResumeText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Resume");
            _RestartText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Restart");
            _SoundText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("SoundMG");
            _QuitText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Quit");
            _GameOverTitle_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Game_Over");
            _GameOverDescription_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_FoodDrop_1");
            _GameOverDescription_Ru.text = acomodarTextoPreg(_GameOverDescription_Ru.text, Length);
            _ScoreTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
            _BestScoreTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
            _PlayAgainTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
            _ShareText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Share");
            #endregion
            #region Hide_EN_Text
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
            #endregion
        }

        #region SoundInitMenu
        // An unset "Sound" preference reads as 1, so the sound-off overlay appears only when 0 was
        // stored.
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            btn_sound_Off.SetActive(true);
        }
        else 
        {
            btn_sound_Off.SetActive(false);
        }
        #endregion

        // Share results and the waiting indicator start hidden while their dismiss buttons stay
        // enabled. The share, leaderboard and Facebook buttons stay hidden, as nothing in this
        // class re-enables them.
        _btnFailed.SetActive(true);
        _btnSucces.SetActive(true);
        _ShareFailed.SetActive(false);
        _ShareSucces.SetActive(false);
        _WhaitForFB.SetActive(false);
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
        // Input is polled every frame instead of coming from event callbacks.
        readTouch();
    }
    /// <summary>
    /// Updates both language objects, so it needs no language check; the hidden one just keeps
    /// unseen text. The cause is compared as an int with eGOReason.NatureCollided, and every other
    /// cause selects the second description.
    /// </summary>
    public void OnGameOver()
    {
        if (_manager.GetGameOverCause() == (int)eGOReason.NatureCollided)
        {
            #region GO-EN_1
            _GameOverDescription.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_FoodDrop_1");
            _GameOverDescription.text = acomodarTextoPreg(_GameOverDescription.text, Length);
            #endregion
            #region GO-RU_1
            _GameOverDescription_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_FoodDrop_1");
            _GameOverDescription_Ru.text = acomodarTextoPreg(_GameOverDescription_Ru.text, Length);
            #endregion
        }
        else
        {
            #region GO-EN_2
            _GameOverDescription.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_FoodDrop_2");
            _GameOverDescription.text = acomodarTextoPreg(_GameOverDescription.text, Length);
            #endregion
            #region GO-RU_2
            _GameOverDescription_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_FoodDrop_2");
            _GameOverDescription_Ru.text = acomodarTextoPreg(_GameOverDescription_Ru.text, Length);
            #endregion
        }
    }

    #region Text_in_Words
    public string acomodarTextoPreg(string _pal, int pDivisor)
    {
        string _newValueT = string.Empty;
        if (_pal.Length > pDivisor)
        {
            int l = 0;

            string[] words = _pal.Split(' ');

            int _nroLinea = 1;

            foreach (string _w in words)
            {
                // The running total spans all lines, which is why the limit grows with _nroLinea
                // instead of resetting per line.
                l = _newValueT.Length;
                l = l + _w.Length;

                if (l < (pDivisor * _nroLinea))
                {
                    if (_newValueT == string.Empty)
                    {
                        _newValueT = _w;
                    }
                    else
                    {
                        _newValueT = _newValueT + " " + _w;
                    }
                }
                else
                {
                    _nroLinea++;
                    _newValueT = _newValueT + "\n" + _w;
                }
            }
            _pal = _newValueT;
        }
        return _pal;
    }
    #endregion

    #region Aux
    /// <summary>
    /// The back key is checked in priority order. An existing GuiMoregamesList closes the minigames
    /// menu. Otherwise an active object named "HUD-Pause" calls the manager's onPause, since
    /// GameObject.Find only returns active objects. Otherwise the player goes home.
    /// </summary>
    void readTouch()
    {
        // Back key pressed?
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GuiMoregamesList guiMinigames = FindObjectOfType<GuiMoregamesList>();
            if (guiMinigames != null)
            {
                _manager.CloseMinigamesMenu();
            }
            else if (GameObject.Find("HUD-Pause") != null)
            {
                _manager.onPause();
            }
            else
            {
                homeClick();
            }
        }

        // Only touches in the Ended phase act, so buttons fire on release. The screen position is
        // copied into a Vector3 whose z stays 0.
        foreach (Touch touch in Input.touches)
        {
            Vector3 pos = new Vector3();
            pos.x = touch.position.x;
            pos.y = touch.position.y;

            if (touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(pos);
            }

        }
    }

    void OnPointerEnded(Vector3 position)
    {
        // Only cameras named "Main Camera" are used. The 2D ray is cast from that camera's
        // screen-point ray origin along its direction, for at most 20 units.
        foreach (Camera mainCamera in Camera.allCameras)
        {
            if (mainCamera.name == "Main Camera")
            {
                Ray ray = mainCamera.ScreenPointToRay(position);
                RaycastHit2D hit2d = Physics2D.Raycast(ray.origin, ray.direction, 20);

                if (hit2d)
                {
                    // The checks are independent ifs, so one hit object runs every handler whose
                    // field references it; the paired buttons share the same handler.
                    GameObject selected = hit2d.transform.gameObject;

                    if (selected == btn_moregames)
                    {
                        moregamesClick();
                    }
                    if (selected == btn_leaderboards)
                    {
                        LeaderboardClick();
                    }
                    if (selected == btn_leaderboardGO)
                    {
                        LeaderboardClick();
                    }
                    if (selected == btn_play)
                    {
                        PlayClick();
                    }
                    if (selected == btn_playGO)
                    {
                        PlayClick();
                    }
                    if (selected == btn_share)
                    {
                        shareClick();
                    }
                    if (selected == btn_shareGO)
                    {
                        shareClick();
                    }
                    if (selected == btn_home)
                    {
                        homeClick();
                    }
                    if (selected == btn_quit)
                    {
                        quitClick();
                    }
                    if (selected == btn_restart)
                    {
                        restarClick();
                    }
                    if (selected == btn_resume)
                    {
                        resumeClick();
                    }
                    if (selected == btn_settings)
                    {
                        settingsClick();
                    }
                    if (selected == _BtnShareFacebook)
                    {
                        // When already logged in it shares at once; otherwise it shares only if
                        // the login callback reports success, and a failed login does nothing.
                        if (FB.IsLoggedIn) {
                            ShareFacebook ();
						} else {
							FacebookManager.instance.Login((bool result) => {
								if (result) {
									ShareFacebook ();
								}
							});
						}
                    }
                    // Either dismiss button also hides the waiting indicator, which ShareFacebook
                    // leaves visible.
                    if (selected == _btnSucces)
                    {
                        _WhaitForFB.SetActive(false);
                        _ShareSucces.SetActive(false);
                    }
                    if (selected == _btnFailed)
                    {
                        _WhaitForFB.SetActive(false);
                        _ShareFailed.SetActive(false);
                    }
                    if (selected == _btnRewardedAd)
                    {
                        // The rewarded-ad button needs no visibility check here; it responds
                        // whenever it is hit.
                        _manager.ShowRewardedAds();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows the waiting indicator before the asynchronous share, reads the score at tap time, and
    /// lets the callback show the success or failure panel on top.
    /// </summary>
    void ShareFacebook()
    {
        string _point = _manager.getScore().ToString();
        _WhaitForFB.SetActive(true);
        FacebookManager.instance.ShareMinigames(_point, eGames.FoodDrop, (bool success) => {
            if (success)
            {
                _ShareSucces.SetActive(true);
            }
            else
            {
                _ShareFailed.SetActive(true);
            }
        });
    }


    void moregamesClick()
    {
        // The minigames list is opened through the manager; the back key path closes it again
        // through CloseMinigamesMenu.
        _manager.OpenMinigamesMenu();
    }

    void LeaderboardClick()
	{

	}

    void PlayClick()
    {
        // The manager starts play first, then BxAds is told the player entered the game.
        _manager.onPlay();
        BxLib.BxAds.BxAds.GetInstance().EnterGame();
    }

    void shareClick()
    {
        int _score = _manager.getScore();
        // The localized string is used as a composite format string, with the score filling its
        // {0} slot. string.Format throws if the string has malformed braces.
        string _shareText = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("share_mini_1");
        _shareText = string.Format(_shareText, _score);
        BxLib.BxAds.BxAds.GetInstance().OnShare(_shareText);
    }

    void homeClick()
    { 
        // Home and quit behave identically: they load "SceneIngame", then tell BxAds the player
        // left the game.
        Application.LoadLevel("SceneIngame");

        BxLib.BxAds.BxAds.GetInstance().ExitGame();
    }

    void quitClick()
    {
        Application.LoadLevel("SceneIngame");

        BxLib.BxAds.BxAds.GetInstance().ExitGame();
    }

    void restarClick()
    {
        // Restart reloads the "FoodDrop" scene and makes no BxAds call, unlike home and quit.
        Application.LoadLevel("FoodDrop");
    }

    void resumeClick()
    {
        // Resume uses the same onPause call as the back key when the pause HUD is present.
        _manager.onPause();
    }

    /// <summary>
    /// Flips the stored sound flag between 1 and 0 and shows the overlay only for 0. A stored value
    /// other than 0 or 1 matches neither branch and changes nothing.
    /// </summary>
    void settingsClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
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
