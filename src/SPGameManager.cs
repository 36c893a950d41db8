/*
 * Runs one Simon minigame session: score and coin counts, HUD switching between start, in-game,
 * pause and game-over panels, the saved best score, and turning results into currency and pet
 * stats. onPlay spawns a fresh board and resets the counters. onGameOver destroys the board and
 * shows the results, then half a second later reports the loss to the ad system. The ad system's
 * onAdLoseClosed callback then reveals the game-over buttons and, when offered, the rewarded
 * video. modifyStats banks coins and applies stats at each onPlay and on destroy.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using SimpleJSON;
using Facebook;
using BxLibExamples;
using BxLib;
using BxLib.BxAds;

public class SPGameManager : MonoBehaviour, IBXListener
{

		#region independent variables

		private int actualScore;
		private int earnedCoins;
		private int bestScore;
		private int gameOverCause;
		/// <summary>
		/// Starts true so getPaused reports paused until onPlay begins a round.
		/// </summary>
		private bool paused = true;
		private bool started; // flag de const y reset
		private bool gameOver; // flag de const y reset

		private bool newRecord;

		private String str1;
		private String str2;
		private float scaler;
		[SerializeField]
		private int scoreToCoins = 3;
		[SerializeField]
		private int scoreToExp;
		[SerializeField]
		private float scoreToFun;
		[SerializeField]
		private float scoreToFat;
		#endregion
		
		#region components

		[SerializeField]
		private GameObject _hud;
		[SerializeField]
		private GameObject _startHud;
		[SerializeField]
		private GameObject _pauseHud;
		[SerializeField]
		private GameObject _gameOverHud;

		[SerializeField]
		private GameObject _gameOverButtons;

		[SerializeField]
		private GameObject _baseHudButtons;

		[SerializeField]
		private GameObject _earnedCoinsIcon;

		[SerializeField]
		private Transform _coinsPosVideo;

		[SerializeField]
		private Transform _coinsPosNoVideo;

		[SerializeField]
		private GameObject _VideoAvailable;

		[SerializeField]
		private GameObject _miniGamesHud;

		[SerializeField]
		private GameObject _backBoard;

		[SerializeField]
		private TextMesh _scoreNumber;

		private TextMesh _maxMissedNumber;

		[SerializeField]
		private TextMesh _coinsNumber;
		[SerializeField]
		private TextMesh _Title;
		[SerializeField]
		private TextMesh _Description;
		[SerializeField]
		private TextMesh _BestScore;

		[SerializeField]
		private TextMesh _GameOverScore;
		[SerializeField]
		private TextMesh _GameOverBestScore;
		[SerializeField]
		private TextMesh _GameOverEarnedCoins;
		[SerializeField]
		private GameObject _ingameHud;

		[SerializeField]
		private Transform _ingameHudPosNoBanner;

		[SerializeField]
		private GameObject SimonBoard;
		private GameObject _SimonBoard;
		public AudioClip coins;
		
		#endregion
		
		// Use this for initialization
		void Start ()
		{
			BxAds.GetInstance ().AddListener (this);
			// The best score persists under "SimonPetBest" and is 0 on a first run.
			bestScore = PlayerPrefs.GetInt("SimonPetBest",0); 
			_BestScore.text = bestScore.ToString();

			started = false;
			paused = true;

			_hud.SetActive (true);

			
			actualScore = 0;

			_hud.SetActive(true);
			_startHud.SetActive (true);
			_gameOverHud.SetActive (false);
			_pauseHud.SetActive (false);

			// With no banner showing, the in-game HUD moves to the alternate anchor.
			if(!BxAds.GetInstance().IsBannerShowing()){
				_ingameHud.transform.position = _ingameHudPosNoBanner.position;
			}
			
			_ingameHud.SetActive(false);
			
			_miniGamesHud.SetActive(false);
			_backBoard.SetActive(true);

		}

		// Update is called once per frame
		void Update ()
		{

		}

		public void addScore(){
			actualScore++;
			_scoreNumber.text = actualScore.ToString ();

		}

		/// <summary>
		/// earnedCoins changes at once, but the counter text and coin sound follow half a second
		/// later in showCoins.
		/// </summary>
		public void addCoins(int coins){
				earnedCoins+=coins;
			Invoke("showCoins",.5f);

		}
		private void showCoins() {
			_coinsNumber.text = earnedCoins.ToString ();
			if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
				audio.PlayOneShot (coins);
			}
		}

		public int getScore(){
			return actualScore;
		}

		public bool getPaused(){
			return paused;
		}

		public bool getGameOver(){
			return gameOver;
		}

		public void setGameOver(){
			gameOver = true;
		}


		/// <summary>
		/// The game-over buttons stay hidden here until the ad system calls onAdLoseClosed.
		/// </summary>
		public void onGameOver ()
		{

				Destroy (_SimonBoard);
				paused = true;
				
				_hud.SetActive (true);
				_ingameHud.SetActive (false);
				_pauseHud.SetActive (false); 

				_gameOverHud.SetActive (true);

				_gameOverButtons.SetActive(false);
				_baseHudButtons.SetActive(false);

				_earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
				_VideoAvailable.SetActive(false);
			
				bestScore = PlayerPrefs.GetInt("SimonPetBest",0); 

			
				// Only a strictly higher score is saved: with 12 stored, a score of 12 changes
				// nothing and 13 replaces it.
				if (actualScore > bestScore) {
						PlayerPrefs.SetInt ("SimonPetBest", actualScore);
						bestScore = actualScore;
				}
				_GameOverBestScore.text = bestScore.ToString ();
				_GameOverScore.text = getScore().ToString();
				_GameOverEarnedCoins.text = earnedCoins.ToString();

				
			Invoke("OnLose",.5f);



		}

		/// <summary>
		/// modifyStats runs before the counters reset, so the previous round's score and coins are
		/// applied first; on the first call both are 0.
		/// </summary>
		public void onPlay ()
		{
				modifyStats();

			_SimonBoard= (GameObject)Instantiate(SimonBoard);
			

				// The first call leaves the start screen, and later calls after a game over hide
				// the game-over panel. A new board is spawned whichever branch runs.
				if (!started) {

						started = true;
						paused = false;

						_hud.SetActive (false);
						_startHud.SetActive (false);

						_ingameHud.SetActive(true);

						actualScore = 0;
						earnedCoins=0;
				}
				if (started && gameOver) {
						gameOver = false;
						paused = false;
						
						_hud.SetActive (false);
						_gameOverHud.SetActive (false);

						_ingameHud.SetActive(true);

						actualScore = 0;
						
						earnedCoins=0;

				}
		  
			_scoreNumber.text = actualScore.ToString ();
			_coinsNumber.text = earnedCoins.ToString ();
		}

		
		/// <summary>
		/// Each call flips between paused and running, telling the ad system the player left or
		/// re-entered the game.
		/// </summary>
		public void onPause ()
		{
				if (!paused) {
						paused = true;
						_hud.SetActive (true);
						_pauseHud.SetActive (true);
						_ingameHud.SetActive (false);
					BxAds.GetInstance().ExitGame();
				} else if (paused) {
						paused = false;
						_hud.SetActive (false);
						_pauseHud.SetActive (false);

						_ingameHud.SetActive(true);
					BxAds.GetInstance().EnterGame();
				}
		}

		/// <summary>
		/// The result rises by 0.01 for each character str1 has over str2: scale 1 with lengths 12
		/// and 7 gives 1.05.
		/// </summary>
		public float textscaler (float scale, String str1, String str2)
		{

				float scaler = scale + ((str1.Length - str2.Length) / 100.0f);
				return scaler;
		}

		/// <summary>
		/// Coins are zeroed once added to stock, so each is banked once. For score 20: scoreToExp 3
		/// gives exp 6 (integer division), and scoreToFun 4 gives 5.0 (float division).
		/// </summary>
		private void modifyStats(){
			MyStore.Instance.FindCurrency("coin").Stock += earnedCoins;
			earnedCoins = 0;
			int exp = actualScore / scoreToExp;
			Configuration.Instance.addExp(exp);
			
			
			float funMod = actualScore /scoreToFun;
			Configuration.Instance.addFun(funMod);
			float fatMod = actualScore /scoreToFat;
			Configuration.Instance.reductFat(fatMod);
			

		}

		/// <summary>
		/// Removing the listener stops ad callbacks reaching this destroyed object, and pending
		/// coins and stats are still applied.
		/// </summary>
		private void OnDestroy(){
			BxAds.GetInstance().RemoveListener(this);
			modifyStats();
		}

		public void OpenMinigamesMenu(){
			_miniGamesHud.SetActive (true);	
			_hud.SetActive (false);
			_backBoard.SetActive (false);
		}
		public void CloseMinigamesMenu(){
			_miniGamesHud.SetActive (false);		
			_hud.SetActive (true);
			_backBoard.SetActive (true);
			
		}

		/// <summary>
		/// Runs by Invoke half a second after onGameOver.
		/// </summary>
		void OnLose(){
			BxAds.GetInstance().ExitGame();
			BxAds.GetInstance().OnLose();
		}

		public void onAdLoadClosed(){}
		
		public void onAdWinClosed(){}

		public void onAdLoseClosed(){
			_gameOverButtons.SetActive(true);
			_baseHudButtons.SetActive(true);
			
			if(Configuration.Instance.getShowRewardedAds() && BxAds.GetInstance().IsRewardedAdAvailableToShow()){
				_VideoAvailable.SetActive(true);
				_earnedCoinsIcon.transform.position = _coinsPosVideo.position;
			}
		}

		public void onAdExitClosed(){}
		
		/// <summary>
		/// Reward coins join earnedCoins and are banked at the next modifyStats; the video offer is
		/// hidden and the coin icon moved back.
		/// </summary>
		public void onAdRewardedClosed(){
			earnedCoins += Common.CoinsRewarded;
			_GameOverEarnedCoins.text = earnedCoins.ToString();
			_earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
			_VideoAvailable.SetActive(false);
		}

		/// <summary>
		/// The reward amount is set before the ad shows, and the grant arrives through
		/// onAdRewardedClosed.
		/// </summary>
		public void ShowRewardedAds() {
			BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
			BxAds.GetInstance().ShowRewardedAd();
		}
}
