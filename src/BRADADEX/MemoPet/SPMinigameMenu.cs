/*
 * Drives the Simon minigame's menus, pause screen and game-over screen through its own input
 * handling. Start fills every label in one of two language variants and sets which buttons and
 * panels start visible. Update then polls Escape and finished touches each frame. A finished touch
 * is raycast in 2D through the camera named "Main Camera", and the hit object is compared with
 * each serialized button to pick a click handler. Handlers forward to the shared SPGameManager,
 * the BxAds singleton, FacebookManager or a scene load. The "Sound" PlayerPrefs key is shared with
 * SimonManager, which plays sounds only when it is 1.
 */
using UnityEngine;
using BxLib.BxAds;
using System;
namespace BRADADEX.MemoPet
{
	public class SPMinigameMenu : MonoBehaviour {
		/// <summary>
		/// Maximum characters per line for the two wrapped descriptions; passed as pDivisor to
		/// acomodarTextoPreg.
		/// </summary>
		[SerializeField]
		private int Length;
		[SerializeField]
		GameObject btn_moregames;
		[SerializeField]
		GameObject btn_leaderboard;
		[SerializeField]
		GameObject btn_play;
		[SerializeField]
		GameObject btn_share;
		[SerializeField]
		GameObject btn_home;
		[SerializeField]
		GameObject btn_shareGO;
		[SerializeField]
		GameObject btn_leaderboardGO;
		[SerializeField]
		GameObject btn_playGO;
		[SerializeField]
		GameObject btn_quit;
		[SerializeField]
		GameObject btn_restart;
		[SerializeField]
		GameObject btn_resume;
		[SerializeField]
		GameObject btn_settings;
		[SerializeField]
		GameObject btn_sound_Off;
		[SerializeField]
		GameObject _gui_minigames;
		[SerializeField]
		SPGameManager _manager;
		[SerializeField]
		TextMesh _Description;
		/// <summary>
		/// Each _Ru mesh pairs with the mesh declared just above it, and Start activates exactly
		/// one mesh of each pair.
		/// </summary>
		[SerializeField]
		TextMesh _Description_Ru;
		[SerializeField]
		TextMesh _BestScoreText;
		[SerializeField]
		TextMesh _BestScoreText_Ru;
		[SerializeField]
		TextMesh _PlayText;
		[SerializeField]
		TextMesh _PlayText_Ru;
		[SerializeField]
		TextMesh _PauseText;
		[SerializeField]
		TextMesh _PauseText_Ru;
		[SerializeField]
		TextMesh _ResumeText;
		[SerializeField]
		TextMesh _ResumeText_Ru;
		[SerializeField]
		TextMesh _RestartText;
		[SerializeField]
		TextMesh _RestartText_Ru;
		[SerializeField]
		TextMesh _SoundText;
		[SerializeField]
		TextMesh _SoundText_Ru;
		[SerializeField]
		TextMesh _QuitText;
		[SerializeField]
		TextMesh _QuitText_Ru;
		[SerializeField]
		TextMesh _GameOverTitle;
		[SerializeField]
		TextMesh _GameOverTitle_Ru;
		[SerializeField]
		TextMesh _GameOverDescription;
		[SerializeField]
		TextMesh _GameOverDescription_Ru;
		[SerializeField]
		TextMesh _ScoreTextGO;
		[SerializeField]
		TextMesh _ScoreTextGO_Ru;
		[SerializeField]
		TextMesh _BestScoreTextGO;
		[SerializeField]
		TextMesh _BestScoreTextGO_Ru;
		[SerializeField]
		TextMesh _PlayAgainTextGO;
		[SerializeField]
		TextMesh _PlayAgainTextGO_Ru;
		[SerializeField]
		TextMesh _ShareText;
		[SerializeField]
		TextMesh _ShareText_Ru;
		[SerializeField]
		GameObject _BtnShareFacebook;
		/// <summary>
		/// Facebook share feedback: a waiting panel, plus success and failure panels that are each
		/// closed by their own button.
		/// </summary>
		[SerializeField]
		GameObject _WhaitForFB;
		[SerializeField]
		GameObject _ShareSucces;
		[SerializeField]
		GameObject _btnSucces;
		[SerializeField]
		GameObject _ShareFailed;
		[SerializeField]
		GameObject _btnFailed;
		[SerializeField]
		GameObject _btnRewardedAd;

		[SerializeField]
		GameObject GameOverBase;		
		/// <summary>
		/// Target position for GameOverBase, applied at the end of Start.
		/// </summary>
		[SerializeField]
		Transform GameOverPosNoFB;		
		// Use this for initialization
		void Start () {
			//Languaje
			string language = BxAds.GetInstance().GetApplicationLanguage();
			// A language string shorter than two characters falls back to "en"; otherwise only its
			// first two characters are kept, so a value like "ru-RU" becomes "ru".
			if (language.Length < 2)
			{
				language = "en";
			}
			else
			{
				language = language.Substring(0,2);
			}
			// Only "ru" selects the _Ru meshes. Both branches fetch the same keys from BxAds, so
			// the branches differ only in which mesh of each pair is filled and shown; the other
			// mesh is deactivated.
			if (language != "ru") {
				_Description.text = BxAds.GetInstance ().GetLanguageValue ("Description_SimonPet");
				// The two descriptions are the only labels wrapped to Length characters per line;
				// every other label is shown exactly as the lookup returns it.
				_Description.text = acomodarTextoPreg( _Description.text, Length );
				_BestScoreText.text = BxAds.GetInstance ().GetLanguageValue ("Best_Score");
				_PlayText.text = BxAds.GetInstance ().GetLanguageValue ("Play");
				_PauseText.text = BxAds.GetInstance ().GetLanguageValue ("Pause");
				_ResumeText.text = BxAds.GetInstance ().GetLanguageValue ("Resume");
				_RestartText.text = BxAds.GetInstance ().GetLanguageValue ("Restart");
				_SoundText.text = BxAds.GetInstance ().GetLanguageValue ("SoundMG");
				_QuitText.text = BxAds.GetInstance ().GetLanguageValue ("Quit");
				_GameOverTitle.text = BxAds.GetInstance ().GetLanguageValue ("Game_Over");
				_GameOverDescription.text = BxAds.GetInstance().GetLanguageValue("GameOver_Description_SimonPet");
				_GameOverDescription.text = acomodarTextoPreg( _GameOverDescription.text, Length );
				_ScoreTextGO.text = BxAds.GetInstance().GetLanguageValue ("Score");
				_BestScoreTextGO.text = BxAds.GetInstance().GetLanguageValue ("Best_Score");
				_PlayAgainTextGO.text = BxAds.GetInstance().GetLanguageValue ("Play_Again");
				_ShareText.text = BxAds.GetInstance().GetLanguageValue ("Share");
				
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
			else{
				//Languaje
				_Description_Ru.text = BxAds.GetInstance ().GetLanguageValue ("Description_SimonPet");
				_Description_Ru.text = acomodarTextoPreg( _Description_Ru.text, Length );
				_BestScoreText_Ru.text = BxAds.GetInstance ().GetLanguageValue ("Best_Score");
				_PlayText_Ru.text = BxAds.GetInstance ().GetLanguageValue ("Play");
				_PauseText_Ru.text = BxAds.GetInstance ().GetLanguageValue ("Pause");
				_ResumeText_Ru.text = BxAds.GetInstance ().GetLanguageValue ("Resume");
				_RestartText_Ru.text = BxAds.GetInstance ().GetLanguageValue ("Restart");
				_SoundText_Ru.text = BxAds.GetInstance ().GetLanguageValue ("SoundMG");
				_QuitText_Ru.text = BxAds.GetInstance ().GetLanguageValue ("Quit");
				_GameOverTitle_Ru.text = BxAds.GetInstance ().GetLanguageValue ("Game_Over");
				_GameOverDescription_Ru.text = BxAds.GetInstance().GetLanguageValue("GameOver_Description_SimonPet");
				_GameOverDescription_Ru.text = acomodarTextoPreg( _GameOverDescription_Ru.text, Length );
				_ScoreTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue ("Score");
				_BestScoreTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue ("Best_Score");
				_PlayAgainTextGO_Ru.text = BxAds.GetInstance().GetLanguageValue ("Play");
				_ShareText_Ru.text = BxAds.GetInstance().GetLanguageValue ("Share");
				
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
			// The "Sound" preference reads as 1 (on) when unset. btn_sound_Off is visible only
			// while the value is 0, and settingsClick keeps the two in step.
			if (PlayerPrefs.GetInt ("Sound", 1) == 0)
			{
				btn_sound_Off.SetActive (true);
			}
			else
			{
				btn_sound_Off.SetActive (false);
			}
			// Result panels start hidden while their dismiss buttons stay active. The share,
			// leaderboard and Facebook buttons are switched off here, so inactive objects give the
			// raycast nothing to hit until something activates them.
			_btnFailed.SetActive(true);
			_btnSucces.SetActive(true);
			_ShareFailed.SetActive(false);
			_ShareSucces.SetActive(false);
			_WhaitForFB.SetActive(false);
			btn_share.SetActive(false);
			btn_shareGO.SetActive(false);
			btn_leaderboard.SetActive(false);
			btn_leaderboardGO.SetActive(false);
			_BtnShareFacebook.SetActive (false);

			// With the Facebook button hidden, the game-over panel moves to the layout position
			// meant for that case.
			GameOverBase.transform.position = GameOverPosNoFB.position;
		}
		public string acomodarTextoPreg(string _pal, int pDivisor)
		{
			string _result = string.Empty;


			if (_pal.Length > pDivisor )
			{
				int _numero = 0;
				string[] _palabras = _pal.Split(' ');
				int _num = 1;
				foreach (string _palabra in _palabras)
				{
					// The measure covers everything built so far, including earlier spaces and
					// newlines, not just the current line; that is why the limit grows by pDivisor
					// per line.
					_numero = _result.Length;
					_numero += _palabra.Length;
					if (_numero < pDivisor*_num)
					{
						if (_result == string.Empty)
						{
							_result = _palabra;
						}
						else
						{
							_result += " "+_palabra;
						}
					}
					else
					{
						// A break raises the limit to the next multiple of pDivisor. If the first
						// word alone reaches pDivisor, the result starts with a newline, because
						// _result was still empty.
						_num += 1;
						_result += "\n"+_palabra;
					}
					
				}
				
				_pal = _result;
				
			}	
			return _pal;
		}
		void Update()
		{
			readTouch();
		}
		
		void readTouch()
		{
			if(Input.GetKeyDown(KeyCode.Escape)){
				//exit GameOver
				GuiMoregamesList _listMoreGames = FindObjectOfType<GuiMoregamesList>();
				// Escape closes the top layer first. An open GuiMoregamesList is destroyed;
				// otherwise an active object named "HUD-Pause" triggers onPause, since
				// GameObject.Find returns only active objects; otherwise the player leaves to
				// SceneIngame.
				if (_listMoreGames)
				{
					Destroy( _listMoreGames.gameObject );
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
			
			// Only touches that end this frame count, so a button fires on release. The 2D screen
			// position is copied into a Vector3 with z left at 0 for ScreenPointToRay.
			foreach(Touch _touch in Input.touches){
				if (_touch.phase == TouchPhase.Ended)
				{
					Vector3 _posTouch= Vector3.zero;
					_posTouch.x = _touch.position.x;
					_posTouch.y = _touch.position.y;
					OnPointerEnded(  _posTouch);
				}
			}
			
		}
		
		
		void OnPointerEnded(Vector3 position){
			
			Camera[] allCameras = Camera.allCameras;
			
			// Only cameras named exactly "Main Camera" are used. Their ray feeds a 2D raycast
			// capped at 20 units, so buttons need 2D colliders within that distance.
			foreach(Camera _camera in allCameras){
				if (_camera.name == "Main Camera")
				{
					Ray ray = _camera.ScreenPointToRay(position);
					RaycastHit2D hit =  Physics2D.Raycast(ray.origin, ray.direction, 20f);
					
					if (hit)
					{
						GameObject _hitObj = hit.transform.gameObject;
						
						// The menu and game-over copies of play, share and leaderboard lead to the
						// same handler.
						if (_hitObj == btn_moregames){
							
							moregamesClick();
						}
						if (_hitObj == btn_leaderboard){
							
							LeaderboardClick();
						}
						if (_hitObj == btn_leaderboardGO){
							
							LeaderboardClick();
						}						
						
						if (_hitObj == btn_play){
							PlayClick();
						}
						if (_hitObj == btn_playGO){
							PlayClick();
						}
						if (_hitObj == btn_share){
							shareClick();
						}
						if (_hitObj == btn_shareGO){
							shareClick();
						}
						if (_hitObj == btn_home){
							homeClick();
						}
						if (_hitObj == btn_quit){
							quitClick();
						}
						if (_hitObj == btn_restart){
							restarClick();
						}
						if (_hitObj == btn_resume){
							resumeClick();
						}
						if (_hitObj == btn_settings){
							settingsClick();
						}
						if (_hitObj == _BtnShareFacebook)
						{
							// When not logged in, sharing waits for the FacebookManager login
							// callback and is skipped if that callback reports false.
							if ( FB.IsLoggedIn)
							{
								ShareFacebook();
							}
							else
							{
								FacebookManager.instance.Login( (result) => {
									if (result)
									{
										ShareFacebook();
									}
								} );
							}
						}
						// Each dismiss button hides its result panel together with the waiting
						// panel, which otherwise stays up after the share finishes.
						if (_hitObj ==_btnSucces)
						{
							_WhaitForFB.SetActive(false);
							_ShareSucces.SetActive(false);
						}
						if (_hitObj ==_btnFailed)
						{
							_WhaitForFB.SetActive(false);
							_ShareFailed.SetActive(false);
						}
						if (_hitObj ==_btnRewardedAd)
						{
							_manager.ShowRewardedAds();
						}

					}
				}
			}
		}
		/// <summary>
		/// Shows the waiting panel, then shares the current score as text. The callback shows the
		/// success or failure panel on top, and the matching dismiss button later hides both
		/// panels.
		/// </summary>
		private void ShareFacebook()
		{
			string vscore = _manager.getScore().ToString ();
			_WhaitForFB.SetActive(true);
			FacebookManager.instance.ShareMinigames( vscore, eGames.Simonpet, (success) => {
				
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
		private void moregamesClick(){
			_manager.OpenMinigamesMenu();
		}
		
		private void LeaderboardClick(){
		}
		
		private void PlayClick(){
			_manager.onPlay();
			BxAds.GetInstance().EnterGame();
		}
		
		private void shareClick(){
			int iscore = _manager.getScore();
			
			string vscore = BxAds.GetInstance().GetLanguageValue ("share_mini_5");
			vscore = string.Format(vscore,iscore);
			BxAds.GetInstance().OnShare(vscore); 
			
		}
		/// <summary>
		/// Loads SceneIngame and then notifies BxAds; quitClick does exactly the same.
		/// </summary>
		private void homeClick(){
			
			Application.LoadLevel("SceneIngame"); 
			BxAds.GetInstance().ExitGame();
		}
		
		private void quitClick(){
			
			Application.LoadLevel("SceneIngame"); 
			BxAds.GetInstance().ExitGame();
		}
		
		
		/// <summary>
		/// Restarting reloads the "Simon" scene instead of resetting fields, so every object in
		/// that scene rebuilds its state through Start.
		/// </summary>
		private void restarClick(){
			
			Application.LoadLevel("Simon");
		}
		
		/// <summary>
		/// Resume uses the same onPause call as Escape and the in-game pause button.
		/// </summary>
		private void resumeClick(){
			_manager.onPause();
		}
		
		/// <summary>
		/// Toggles the shared "Sound" preference between 1 and 0 and mirrors it in btn_sound_Off. A
		/// stored value other than 0 or 1 is left unchanged.
		/// </summary>
		private void settingsClick(){
			if (PlayerPrefs.GetInt ("Sound", 1) == 0)
			{
				PlayerPrefs.SetInt ("Sound", 1);
				btn_sound_Off.SetActive (false);
			}
			else if (PlayerPrefs.GetInt ("Sound", 1) == 1)
			{
				PlayerPrefs.SetInt ("Sound", 0);
				btn_sound_Off.SetActive (true);
			}
		}
	}
}
