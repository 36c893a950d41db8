/*
 * Runs the MemoPet minigame's menu, pause and game-over screens. Start localizes every label
 * through BxAds, shows the English or the Russian TextMesh of each pair, restores the sound toggle
 * from the "Sound" preference and hides the share, leaderboard and Facebook controls. Each frame,
 * readTouch handles Escape and finished touches. OnPointerEnded raycasts a touch into the 2D scene
 * and compares the hit object with the serialized buttons. Each matching handler mostly forwards
 * to the shared MPGameManager, to BxAds or to a scene load.
 */
using UnityEngine;

namespace BRADADEX.MemoPet
{
    public class MPMinigameMenu : MonoBehaviour
    {                	
		/// <summary>
		/// Line width in characters that acomodarTextoPreg uses when it wraps the two description
		/// texts. A text no longer than this stays on one line.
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

        /// <summary>
        /// The menu drives the game through this object: play, the pause toggle, the score,
        /// rewarded ads and HUD positioning all go through it.
        /// </summary>
        [SerializeField]
        private MPGameManager _manager;

        #region Idiomas
        /// <summary>
        /// Each label comes as a default and a Russian TextMesh. Start fills one of each pair and
        /// disables the other.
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
        #endregion

        #region Facebook Contents
        /// <summary>
        /// _WhaitForFB shows while a share is pending. _ShareSucces and _ShareFailed show the
        /// outcome, and tapping _btnSucces or _btnFailed hides it again.
        /// </summary>
        [SerializeField]
        private GameObject _BtnShareFacebook, _WhaitForFB, _ShareSucces, _btnSucces, _ShareFailed, _btnFailed;
        #endregion

        #region Rewarded Ads
        [SerializeField]
        private GameObject _btnRewardedAd;
        #endregion

        [SerializeField] private GameObject GameOverBase;
        [SerializeField] private Transform GameOverPosNoFB;

        void Start()
        {
            // Only the first two letters of the reported language are used, so a regional code
            // such as "ru-RU" selects Russian. A value shorter than two characters falls back to
            // "en".
            string _lang = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();

            if(_lang.Length < 2)
            { _lang = "en"; }
            else
            { _lang = _lang.Substring(0,2); }

            // Any code other than "ru" fills the default TextMesh set with the same
            // GetLanguageValue keys. The branch only decides which member of each pair gets the
            // text and stays visible.
            if(_lang != "ru")
            {
                #region Idioma Ingles
                _Description.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Description_MemoPet");
                // Only the two long description texts are wrapped. The short labels are used as
                // returned.
                _Description.text = acomodarTextoPreg(_Description.text, Length);
                _BestScoreText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
                _PlayText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
                _PauseText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Pause");
                _ResumeText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Resume");
                _RestartText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Restart");
                _SoundText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("SoundMG");
                _QuitText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Quit");

                _GameOverTitle.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Game_Over");
                _GameOverDescription.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_MemoPet");
                _GameOverDescription.text = acomodarTextoPreg(_GameOverDescription.text, Length);
                _ScoreTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
                _BestScoreTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
                _PlayAgainTextGO.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
                _ShareText.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Share");

                // One member of each pair is enabled and the other disabled, so each label appears
                // in one version only.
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
                #region Idioma Ruso
                // Uses the same keys as the default branch, except that the game-over replay label
                // reads "Play_Again" instead of "Play".
                _Description_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Description_MemoPet");
                _Description_Ru.text = acomodarTextoPreg(_Description_Ru.text, Length);
                _BestScoreText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
                _PlayText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play");
                _PauseText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Pause");
                _ResumeText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Resume");
                _RestartText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Restart");
                _SoundText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("SoundMG");
                _QuitText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Quit");

                _GameOverTitle_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Game_Over");
                _GameOverDescription_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("GameOver_Description_MemoPet");
                _GameOverDescription_Ru.text = acomodarTextoPreg(_GameOverDescription_Ru.text, Length);
                _ScoreTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Score");
                _BestScoreTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Best_Score");
                _PlayAgainTextGO_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Play_Again");
                _ShareText_Ru.text = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Share");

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
            // A stored "Sound" of 0 means muted. The key defaults to 1, so a first run starts with
            // sound on and btn_sound_Off hidden.
            if (PlayerPrefs.GetInt("Sound", 1) == 0)
            {
                btn_sound_Off.SetActive(true);
            }
            else
            {
                btn_sound_Off.SetActive(false);
            }

            // The dismiss buttons stay enabled, while the result panels and the wait indicator
            // start hidden until ShareFacebook turns them on.
            _btnFailed.SetActive(true);
            _btnSucces.SetActive(true);
            _ShareFailed.SetActive(false);
            _ShareSucces.SetActive(false);
            _WhaitForFB.SetActive(false);
            
            // Nothing in this class shows these buttons again. While they stay inactive, the
            // raycast in OnPointerEnded cannot hit them.
            btn_share.SetActive(false);
            btn_shareGO.SetActive(false);
            btn_leaderboard.SetActive(false);
            btn_leaderboardGO.SetActive(false);
            _BtnShareFacebook.SetActive(false);
            // Puts the game-over panel at GameOverPosNoFB's world position, in the same step that
            // hides the Facebook share button.
            GameOverBase.transform.position = GameOverPosNoFB.position;            
        }
      

        void Update()
        {
            // Input is polled every frame rather than through UI events. Both touches and the
            // Escape key go through readTouch.
            readTouch();
        }

        /// <summary>
        /// Wraps _pal at spaces so each line holds about pDivisor characters. The text built so
        /// far, including earlier lines and breaks, is compared with pDivisor times the current
        /// line count j, so every line gets roughly the same budget.
        /// </summary>
        public string acomodarTextoPreg(string _pal, int pDivisor)
        {
            string _temp = string.Empty;

            // A text no longer than pDivisor comes back unchanged, without splitting.
            if (_pal.Length > pDivisor)
            {
                int acc = 0;

                // Only spaces are split points. Line breaks already in _pal count as ordinary
                // characters.
                var tokens = _pal.Split(' ');

                int j = 1;
                foreach (var item in tokens)
                {                    
                    // acc is the length the text would have with this word added, not counting the
                    // joining space.
                    acc = _temp.Length;
                    acc += item.Length;
                    // Example with pDivisor 10 and "aaaa bbbb cccc dddd": aaaa gives 4 and bbbb
                    // gives 8, so both fit line one (9 chars). cccc gives 13, which is not below
                    // 10, so j becomes 2 and cccc starts line two. dddd gives 18, below 20, so it
                    // joins that line, and the result is "aaaa bbbb\ncccc dddd".
                    if (acc < (pDivisor * j))
                    {
                        // The first word goes in without a leading space.
                        if (_temp == string.Empty)
                        { _temp = item; }
                        else
                        { _temp = _temp + " " + item; }
                    }
                    else
                    {
                        // A word that does not fit always starts a new line, even when it alone is
                        // longer than pDivisor. Raising j moves the limit to the end of the next
                        // line.
                        j++;
                        _temp = _temp + '\n' + item;
                    }
                }
                _pal = _temp;
            }
            return _pal;
        }


        void readTouch()
        {
            // Escape, which Unity also reports for the Android back key, closes the topmost layer.
            // An open more-games list goes first, then the pause screen; otherwise the player
            // leaves the minigame.
            if (Input.GetKeyDown(KeyCode.Escape))
            {

                GuiMoregamesList _moregame = FindObjectOfType<GuiMoregamesList>();
                if (_moregame)
                {
                    Destroy(_moregame.gameObject);
                }
                //si esta on Pause cambiamos el status del pause 
                else if (GameObject.Find("HUD-Pause"))
                {
                    // GameObject.Find returns only active objects, so this branch runs only while
                    // the pause HUD is showing. onPause is the same toggle that resumeClick uses.
                    _manager.onPause();
                }
                else //si no esta on Pause regresamos a la pantalla pincipal
                {
                    homeClick();
                }
            }
            // Only touches that ended this frame count as taps, so a button acts when the finger
            // lifts, and the test uses the release point.
            foreach (Touch t in Input.touches)
            {
                Vector3 Pointer = new Vector3();
                Pointer.x = t.position.x;
                Pointer.y = t.position.y;

                if (t.phase == TouchPhase.Ended)
                {
                    OnPointerEnded(Pointer);
                }
            }

        }
        void OnPointerEnded(Vector3 position)
        {
            // Only cameras named exactly "Main Camera" are used. If several share that name, each
            // casts its own ray, and a tapped button's handler can run once per camera.
            foreach (Camera cam in Camera.allCameras)
            {
                if (cam.name == "Main Camera")
                {
                    Ray ray = cam.ScreenPointToRay(position);
                    // The ray's origin and direction go to Physics2D.Raycast with a distance of
                    // 20. The collider it reports decides which button, if any, was tapped.
                    RaycastHit2D hitObject = Physics2D.Raycast(ray.origin, ray.direction, 20);
                    if (hitObject)
                    {		
                        // The checks below are separate ifs, not else-ifs, so an object assigned
                        // to several button fields runs every matching handler. The menu and
                        // game-over versions of play, share and leaderboard share one handler
                        // each.
                        GameObject obj = hitObject.transform.gameObject;

                        //GUIMOREGAMES
                        if (obj == btn_moregames)
                        {
                            moregamesClick();                            
                        }
                        if (obj == btn_leaderboard)
                        {
                            LeaderboardClick();
                        }
                        if (obj == btn_leaderboardGO)
                        {
                            LeaderboardClick();
                        }

                        if (obj == btn_play)
                        {
                            PlayClick();
                        }
                        if (obj == btn_playGO)
                        {
                            PlayClick();
                        }                        
                        if (obj == btn_share)
                        {
                            shareClick();
                        }
                        if (obj == btn_shareGO)
                        {
                            shareClick();
                        }
                        if (obj == btn_home)
                        {
                            homeClick();
                        }
			
			
                        if (obj == btn_quit)
                        {
                            quitClick();
                        }
			
                        if (obj == btn_restart)
                        {
                            restarClick();
                            
                        }
			
                        if (obj == btn_resume)
                        {
                            resumeClick();
                        }
			
                        if (obj == btn_settings)
                        {
                            settingsClick();
                        }

                        if (obj == _BtnShareFacebook)
                        {
                            // Without a Facebook session, the share waits for a login. If the
                            // login reports false, nothing is shown and no share is attempted.
                            if (FB.IsLoggedIn)
                            {
                                ShareFacebook();
                            }
                            else
                            {
                                FacebookManager.instance.Login(delegate(bool result) {
                                    if (result)
                                    {
                                        ShareFacebook();                                        
                                    }
                                });
                            }

                            
                        }

                        // Dismissing a result also hides the wait indicator, which ShareFacebook
                        // leaves on until one of these buttons is tapped.
                        if (obj == _btnSucces)
                        {
                            _WhaitForFB.SetActive(false);
                            _ShareSucces.SetActive(false);
                        }

                        if (obj == _btnFailed)
                        {
                            _WhaitForFB.SetActive(false);
                            _ShareFailed.SetActive(false);
                        }

                        #region Rewarded Ads
                        // The manager handles the rewarded ad and any reward.
                        if (obj == _btnRewardedAd)
                        {
                            _manager.ShowRewardedAds();
                        }
                        #endregion

                    }

                }
            }


        }

        /// <summary>
        /// Shares the current score through FacebookManager as a Memotest result. The wait
        /// indicator turns on at once, and the callback then shows the success or the failure panel
        /// while the indicator stays on.
        /// </summary>
        private void ShareFacebook()
        {
            string _score = _manager.getScore().ToString();
            _WhaitForFB.SetActive(true);
            FacebookManager.instance.ShareMinigames(_score, eGames.Memotest, (bool success)=>{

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
            _manager.OpenMinigamesMenu();
        }

        void LeaderboardClick()
        {

        }

        /// <summary>
        /// Starts a round: the manager begins play, BxAds is told a game was entered, and the HUD
        /// moves to its in-game position.
        /// </summary>
        void PlayClick()
        {
            _manager.onPlay();

            BxLib.BxAds.BxAds.GetInstance().EnterGame();
            _manager.InGameHudPos();
        }
        void shareClick()
        {
            int _score = _manager.getScore();
            string msj = BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("share_mini_2");
            msj = string.Format(msj, _score);
            BxLib.BxAds.BxAds.GetInstance().OnShare(msj);
        }
        /// <summary>
        /// Leaves the minigame by loading "SceneIngame" and telling BxAds the game was exited.
        /// quitClick runs the same three steps.
        /// </summary>
        void homeClick()
        {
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
		
        /// <summary>
        /// Reloads the "MemoPet" scene, so the minigame restarts from a freshly loaded scene
        /// instead of resetting its state in place.
        /// </summary>
        void restarClick()
        {
            Application.LoadLevel("MemoPet");//refrescamos el minigame
        }
		
        /// <summary>
        /// Toggles pause through the same onPause call that Escape uses while the pause HUD is
        /// open.
        /// </summary>
        void resumeClick()
        {
            _manager.onPause();
        }
		
        /// <summary>
        /// Flips "Sound" between 1 and 0 and shows btn_sound_Off while muted. A stored value other
        /// than 0 or 1 matches neither branch and stays as it is. ObstaclePouFall reads the same
        /// key before it plays audio.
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
		
    }
}
