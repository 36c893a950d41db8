/*
 * Localizes and drives the touch-based menus of a minigame scene. Start picks the default or
 * Russian text meshes by the app language, fills them from the ad library's language table, wraps
 * long descriptions with acomodarTextoPreg, and sets the starting visibility of the sound, share
 * and result panels. Each frame, Update reads Escape and finished touches; a touch becomes a 2D
 * raycast from the main camera, is matched against the serialized button objects, and is forwarded
 * to PSGameManager, the ad library, Facebook sharing or a scene load. The sound setting lives in
 * the "Sound" PlayerPrefs key, which Start and settingsClick share.
 */
using UnityEngine;
using BxLib.BxAds;
using UnityEngine.UI;
public class PSMinigameMenu : MonoBehaviour
{
    /// <summary>
    /// Maximum line width in characters that acomodarTextoPreg uses when wrapping the two
    /// description texts.
    /// </summary>
    [SerializeField]
    private int Length;

    [SerializeField]
    private GameObject btn_moregames;
    [SerializeField]
    private GameObject btn_leaderboard;
    [SerializeField]
    private GameObject btn_play;
    [SerializeField]
    private GameObject btn_share;
    [SerializeField]
    private GameObject btn_home;
    [SerializeField]
    private GameObject btn_shareGO;
    [SerializeField]
    private GameObject btn_leaderboardGO;
    [SerializeField]
    private GameObject btn_playGO;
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
    private GameObject _gui_minigames;
    [SerializeField]
    private PSGameManager _manager;
    /// <summary>
    /// Each text has a plain mesh and a _Ru mesh. Start fills and shows only one of each pair but
    /// calls SetActive on both, so both must be assigned in the scene.
    /// </summary>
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
    [SerializeField]
	private GameObject _BtnShareFacebook;
	/// <summary>
	/// Overlay shown while a Facebook share runs. It is hidden again only when _btnSucces or
	/// _btnFailed is tapped.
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


    /// <summary>
    /// Start moves this game-over panel to GameOverPosNoFB's world position, which is the layout
    /// used while the Facebook button is hidden.
    /// </summary>
    [SerializeField]
    private GameObject GameOverBase;
    [SerializeField]
    private Transform GameOverPosNoFB;
    void Start ()
    {
        // A language code shorter than two characters falls back to "en". Otherwise only its first
        // two characters count, so "ru-RU" becomes "ru".
        string language = BxAds.GetInstance().GetApplicationLanguage();
        if (language.Length < 2)
        {
            language = "en";
        }
        else
        {
            language = language.Substring(0, 2);
        }

        // Any language other than "ru" uses the default meshes. The wording still comes from
        // GetLanguageValue, so the library decides the actual text for each language.
        if (language != "ru")
        {
            _Description.text = BxAds.GetInstance().GetLanguageValue("Description_PetSort");
            // The description is wrapped to Length characters per line before it is displayed; see
            // acomodarTextoPreg for how the breaks are chosen.
            string _acomodado = acomodarTextoPreg(_Description.text, Length);
            _Description.text = _acomodado;
            _BestScoreText.text = BxAds.GetInstance().GetLanguageValue("Best_Score");
            _PlayText.text = BxAds.GetInstance().GetLanguageValue("Play");
            _PauseText.text = BxAds.GetInstance().GetLanguageValue("Pause");
            _ResumeText.text = BxAds.GetInstance().GetLanguageValue("Resume");
            _RestartText.text = BxAds.GetInstance().GetLanguageValue("Restart");
            _SoundText.text = BxAds.GetInstance().GetLanguageValue("SoundMG");
            _QuitText.text = BxAds.GetInstance().GetLanguageValue("Quit");

            _GameOverTitle.text = BxAds.GetInstance().GetLanguageValue("Game_Over");
            string _acomodadoGO = acomodarTextoPreg(BxAds.GetInstance().GetLanguageValue("GameOver_Description_PetSort"), Length);
            _GameOverDescription.text = _acomodadoGO;
            _ScoreTextGO.text = BxAds.GetInstance().GetLanguageValue("Score");
            _BestScoreTextGO.text = BxAds.GetInstance().GetLanguageValue("Best_Score");
            _PlayAgainTextGO.text = BxAds.GetInstance().GetLanguageValue("Play_Again");

            _ShareText.text = BxAds.GetInstance().GetLanguageValue("Share");

            // Show the default mesh of each pair and hide the Russian one, so only one language's
            // text is visible at a time.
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
        }
        else
        {
            // Uses the same keys as the default branch, but writes the results into the _Ru
            // meshes.
            _Description_Ru.text = BxAds.GetInstance().GetLanguageValue("Description_PetSort");
            string _acomodado = acomodarTextoPreg(_Description_Ru.text, Length);
            _Description_Ru.text = _acomodado;
            _BestScoreText_Ru.text = BxAds.GetInstance().GetLanguageValue("Best_Score");
            _PlayText_Ru.text = BxAds.GetInstance().GetLanguageValue("Play");
            _PauseText_Ru.text = BxAds.GetInstance().GetLanguageValue("Pause");
            _ResumeText_Ru.text = BxAds.GetInstance().GetLanguageValue("Resume");
            _RestartText_Ru.text = BxAds.GetInstance().GetLanguageValue("Restart");
            _SoundText_Ru.text = BxAds.GetInstance().GetLanguageValue("SoundMG");
            _QuitText_Ru.text = BxAds.GetInstance().GetLanguageValue("Quit");

            _GameOverTitle_Ru.text = BxAds.GetInstance().GetLanguageValue("Game_Over");
            string _acomodadoGO = acomodarTextoPreg(BxAds.GetInstance().GetLanguageValue("GameOver_Description_PetSort"), Length);
            _GameOverDescription_Ru.text = _acomodadoGO;
            _ScoreTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue("Score");
            _BestScoreTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue("Best_Score");
            _PlayAgainTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue("Play");

            _ShareText_Ru.text = BxAds.GetInstance().GetLanguageValue("Share");

            // Mirror of the default branch: the Russian meshes are shown and the default ones are
            // hidden.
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

        // A missing "Sound" key counts as 1 (on). The off marker is shown only when the stored
        // value is 0.
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            btn_sound_Off.SetActive(true);
        }
        else
        {
            btn_sound_Off.SetActive(false);
        }

        // The result panels and the wait overlay start hidden, so no share state from an earlier
        // scene load is visible.
        _btnFailed.SetActive(true);
        _btnSucces.SetActive(true);
		_ShareFailed.SetActive(false);
		_ShareSucces.SetActive(false);
		_WhaitForFB.SetActive(false);

		// The share, leaderboard and Facebook buttons start hidden. A hidden object's collider is
		// not hit by the raycast in OnPointerEnded, so their handlers cannot fire while they stay
		// hidden.
		btn_share.SetActive(false);
        btn_shareGO.SetActive(false);
		btn_leaderboard.SetActive(false);
		btn_leaderboardGO.SetActive(false);
		_BtnShareFacebook.SetActive(false);
        GameOverBase.transform.position = GameOverPosNoFB.position;
       
    }

    public string acomodarTextoPreg(string _pal, int pDivisor) {
        string _lineaFinal = string.Empty;

        if (_pal.Length > pDivisor)
        {
            int _rangoL = 0;
            string[] _palabras = _pal.Split(' ');
            int _nroLinea = 1;
            foreach (string _p in _palabras)
            {
                // _rangoL is the length the text would reach with this word added, not counting
                // the space that joins it.
                _rangoL = _lineaFinal.Length;
                _rangoL += _p.Length;

                if (_rangoL < (pDivisor * _nroLinea))
                {
                    if (_lineaFinal == string.Empty)
                    {
                        _lineaFinal = _p;
                    }
                    else
                    {
                        _lineaFinal = _lineaFinal + ' ' + _p;
                    }
                }
                else
                {
                    // A word that does not fit starts a new line and raises the limit for the next
                    // check by another pDivisor.
                    _nroLinea++;
                    _lineaFinal = _lineaFinal + '\n' + _p;
                }
            }

            _pal = _lineaFinal;
           
        }

        return _pal;

    }
	
	void Update ()
    {
        readTouch();
	}

    /// <summary>
    /// Escape is handled in priority order. An open more-games list is closed first; otherwise an
    /// active object named "HUD-Pause" sends the press to _manager.onPause(); otherwise the player
    /// leaves as with the home button. GameObject.Find only sees active objects, so a hidden pause
    /// HUD falls through to homeClick.
    /// </summary>
    private void readTouch()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GuiMoregamesList _menuMoregames = FindObjectOfType<GuiMoregamesList>();
            if (_menuMoregames)
            {
                Destroy(_menuMoregames.gameObject);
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
        // Only touches in the Ended phase act, so a tap fires on release, once for each finger
        // lifted this frame.
        foreach (Touch touch in Input.touches)
        {
            // The screen coordinates are copied into a Vector3 with z left at 0 for
            // ScreenPointToRay.
            Vector3 _pos = Vector3.zero;
            _pos.x = touch.position.x;
            _pos.y = touch.position.y;
            if (touch.phase == TouchPhase.Ended)
            {
                OnPointerEnded(_pos);
            }
        }
    }

    /// <summary>
    /// Casts only from the camera named "Main Camera"; other active cameras are skipped by name.
    /// Physics2D.Raycast needs a Collider2D on a button within 20 units along the ray. The checks
    /// are separate ifs, so an object assigned to two button fields runs both handlers.
    /// </summary>
    private void OnPointerEnded(Vector3 position)
    {
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "Main Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit)
                {
                    GameObject _currentHit = hit.transform.gameObject;
                    if (_currentHit == btn_moregames)
                    {
                        moregamesClick();
                    }
                    if (_currentHit == btn_leaderboard)
                    {
                        LeaderboardClick();
                    }
                    if (_currentHit == btn_leaderboardGO)
                    {
                        LeaderboardClick();
                    }
                    if (_currentHit == btn_play)
                    {
                        PlayClick();
                    }
                    if (_currentHit == btn_playGO)
                    {
                        PlayClick();
                    }
                    if (_currentHit == btn_share)
                    {
                        shareClick();
                    }
                    if (_currentHit == btn_shareGO)
                    {
                        shareClick();
                    }
                    if (_currentHit == btn_home)
                    {
                        homeClick();
                    }
                    if (_currentHit == btn_quit)
                    {
                        quitClick();
                    }
                    if (_currentHit == btn_restart)
                    {
                        restarClick();
                    }
                    if (_currentHit == btn_resume)
                    {
                        resumeClick();
                    }
                    if (_currentHit == btn_settings)
                    {
                        settingsClick();
                    }
                    // When the player is not logged in, the share runs only after a successful
                    // login. A failed login does nothing further.
                    if (_currentHit == _BtnShareFacebook)
                    {
                        if (FB.IsLoggedIn)
                        {
                            ShareFacebook();
                        }
                        else
                        {
                            FacebookManager.instance.Login(delegate(bool result) 
                            {
                                if (result)
                                    ShareFacebook();
                            });
                        }
                    }
                    // Dismissing the success or failure panel also hides the wait overlay that
                    // ShareFacebook left active.
                    if (_currentHit == _btnSucces)
                    {
                        _WhaitForFB.SetActive(false);
                        _ShareSucces.SetActive(false);
                    }
                    if (_currentHit == _btnFailed)
                    {
                        _WhaitForFB.SetActive(false);
                        _ShareFailed.SetActive(false);
                    }
                    if (_currentHit == _btnRewardedAd)
                    {
                        _manager.ShowRewardedAds();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the wait overlay before calling the share. The callback shows the success or failure
    /// panel but leaves the overlay active until that panel's dismiss button is tapped.
    /// </summary>
    private void ShareFacebook()
	{
        string _score = _manager.getScore().ToString();

		_WhaitForFB.SetActive(true);
		FacebookManager.instance.ShareMinigames(_score, eGames.PetSort, delegate(bool success) 
		{
			if(success)
				_ShareSucces.SetActive(true);
			else
				_ShareFailed.SetActive(true);
		});	
	}

    private void moregamesClick()
    {
        _manager.OpenMinigamesMenu();
    }

    private void LeaderboardClick()
    {
    }

    /// <summary>
    /// EnterGame here pairs with ExitGame in homeClick and quitClick. The HUD is moved to its
    /// in-game position after play starts.
    /// </summary>
    private void PlayClick()
    {
        _manager.onPlay();
		BxLib.BxAds.BxAds.GetInstance().EnterGame();
        _manager.InGameHudPos();
    }

    private void shareClick()
    {
        int _score = _manager.getScore();
        string _scoreStirng = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("share_mini_4");
        _scoreStirng = string.Format(_scoreStirng, _score);
        BxLib.BxAds.BxAds.GetInstance().OnShare(_scoreStirng);
    }

    /// <summary>
    /// Application.LoadLevel switches the scene after the current frame, so ExitGame and
    /// InGameHudPos still run on this object first. quitClick performs the same three steps.
    /// </summary>
    private void homeClick()
    {
        Application.LoadLevel("SceneIngame");
		BxLib.BxAds.BxAds.GetInstance().ExitGame();
		_manager.InGameHudPos();
    }

    private void quitClick()
    {
        Application.LoadLevel("SceneIngame");
		BxLib.BxAds.BxAds.GetInstance().ExitGame();
		_manager.InGameHudPos();
    }

    /// <summary>
    /// Reloading the PetSort scene restarts the minigame from scratch, and Start runs again to
    /// rebuild the texts.
    /// </summary>
    private void restarClick()
    {
        Application.LoadLevel("PetSort");
    }

    /// <summary>
    /// Resume and Escape pressed while the pause HUD is active both go through _manager.onPause().
    /// </summary>
    private void resumeClick()
    {
        _manager.onPause();
    }
    /// <summary>
    /// Toggles the "Sound" preference between 1 and 0 and mirrors it in the off marker. A stored
    /// value other than 0 or 1 is left unchanged.
    /// </summary>
    private void settingsClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            btn_sound_Off.SetActive(false);
        }
        else
            if (PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                PlayerPrefs.SetInt("Sound", 0);
                btn_sound_Off.SetActive(true);
            }
    }
}
