using UnityEngine;
using BxLib.BxAds;

namespace BRADADEX.MemoPet
{
	/// <summary>
	/// Runs the Memotest mini-game: timer, score, coins, HUD states and ad callbacks.
	/// </summary>
	public class MPGameManager : MonoBehaviour, IBXListener
	{
		private int actualScore;
		private int earnedCoins;
		private int bestScore;
		private bool paused = true;
		private bool started;
		private bool gameOver;

		private float actualTime;
		private bool timeRun;
		[SerializeField]
		private float maxTime = 60.0f;
		[SerializeField]
		private int scoreToExp;
		[SerializeField]
		private float scoreToFun;
		[SerializeField]
		private float scoreToFat;

		[SerializeField]
		private GameObject _hud;
		[SerializeField]
		private GameObject _startHud;
		[SerializeField]
		private GameObject _pauseHud;
		[SerializeField]
		private GameObject _gameOverHud;
		[SerializeField]
		private GameObject _miniGamesHud;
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
		private Transform _ingameHudPosBanner;
		[SerializeField]
		private Transform _ingameHudPosNoBanner;

		void Start()
		{
			BxAds.GetInstance().AddListener(this);
			Time.timeScale = 1f;
			bestScore = PlayerPrefs.GetInt("MemoPetBest", 0);
			_BestScore.text = bestScore.ToString();
			started = false;
			paused = true;
			actualScore = 0;
			_hud.SetActive(true);
			_startHud.SetActive(true);
			_gameOverHud.SetActive(false);
			_pauseHud.SetActive(false);
			InGameHudPos();
			_ingameHud.SetActive(false);
			actualTime = maxTime;
		}

		/// <summary>
		/// The timer runs only while a round is played; when it runs out the round is over.
		/// </summary>
		void Update()
		{
			if (timeRun)
			{
				actualTime = actualTime - Time.deltaTime;
			}
			if (actualTime <= 0)
			{
				timeRun = false;
				// Refilled at once so the check above does not end the round again next frame.
				actualTime = maxTime;
				onGameOver();
			}
		}

		/// <summary>
		/// Remaining fraction of the round's time, e.g. 30 of 60 seconds gives 0.5.
		/// </summary>
		public float getActualTime()
		{
			return actualTime / maxTime;
		}

		public int getScore()
		{
			return actualScore;
		}

		private void onGameOver()
		{
			paused = true;
			_hud.SetActive(true);
			_ingameHud.SetActive(false);
			_gameOverHud.SetActive(true);
			_gameOverButtons.SetActive(false);
			_baseHudButtons.SetActive(false);
			_earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
			_VideoAvailable.SetActive(false);
			gameOver = true;

			// Reads the stored best again before comparing so a higher saved value is kept.
			bestScore = PlayerPrefs.GetInt("MemoPetBest", 0);
			if (actualScore > bestScore)
			{
				PlayerPrefs.SetInt("MemoPetBest", actualScore);
				bestScore = actualScore;
			}
			_GameOverBestScore.text = bestScore.ToString();
			_GameOverScore.text = getScore().ToString();
			_GameOverEarnedCoins.text = earnedCoins.ToString();
			// The game over buttons stay hidden until onAdLoseClosed shows them.
			Invoke("OnLose", 0.5f);
		}

		/// <summary>
		/// Also used for retry; the previous round's rewards are paid before the counters are reset.
		/// </summary>
		public void onPlay()
		{
			modifyStats();
			if (!started)
			{
				started = true;
				paused = false;
				_hud.SetActive(false);
				_startHud.SetActive(false);
				_ingameHud.SetActive(true);
				actualScore = 0;
				earnedCoins = 0;
			}

			if (started && gameOver)
			{
				gameOver = false;
				paused = false;
				_hud.SetActive(false);
				_gameOverHud.SetActive(false);
				_ingameHud.SetActive(true);
				actualScore = 0;
				earnedCoins = 0;
			}
			actualTime = maxTime;
			timeRun = true;
		}

		public void onPause()
		{
			if (!paused)
			{
				paused = true;
				timeRun = false;
				_hud.SetActive(true);
				_pauseHud.SetActive(true);
				_ingameHud.SetActive(false);
				Time.timeScale = 0.0001f;
				BxAds.GetInstance().ExitGame();
			}
			else if (paused)
			{
				paused = false;
				timeRun = true;
				_hud.SetActive(false);
				_pauseHud.SetActive(false);
				_ingameHud.SetActive(true);
				Time.timeScale = 1f;
				BxAds.GetInstance().EnterGame();
			}
		}

		public void InGameHudPos()
		{
			if (BxAds.GetInstance().IsBannerShowing())
			{
				_ingameHud.transform.position = _ingameHudPosBanner.position;
			}
			else
			{
				_ingameHud.transform.position = _ingameHudPosNoBanner.position;
			}
		}

		private void modifyStats()
		{
			MyStore.Instance.FindCurrency("coin").Stock += earnedCoins;
			earnedCoins = 0;
			int calExp = actualScore / scoreToExp;
			Configuration.Instance.addExp(calExp);
			float calFun = actualScore / scoreToFun;
			Configuration.Instance.addFun(calFun);
			float calFat = actualScore / scoreToFat;
			Configuration.Instance.reductFat(calFat);
		}

		void OnDestroy()
		{
			BxAds.GetInstance().RemoveListener(this);
			// Pays the current round's rewards when the scene closes.
			modifyStats();
		}

		public void OpenMinigamesMenu()
		{
			_miniGamesHud.SetActive(true);
			_hud.SetActive(false);
		}

		void OnLose()
		{
			BxAds.GetInstance().ExitGame();
			BxAds.GetInstance().OnLose();
		}

		public void onAdLoadClosed()
		{
		}

		public void onAdWinClosed()
		{
		}

		public void onAdLoseClosed()
		{
			_gameOverButtons.SetActive(true);
			_baseHudButtons.SetActive(true);
			if (Configuration.Instance.getShowRewardedAds() && BxAds.GetInstance().IsRewardedAdAvailableToShow())
			{
				_VideoAvailable.SetActive(true);
				_earnedCoinsIcon.transform.position = _coinsPosVideo.position;
			}
		}

		public void onAdExitClosed()
		{
		}

		/// <summary>
		/// Adds 500 coins, matching the reward set in ShowRewardedAds; paid on the next modifyStats.
		/// </summary>
		public void onAdRewardedClosed()
		{
			earnedCoins += 500;
			_GameOverEarnedCoins.text = earnedCoins.ToString();
			_earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
			_VideoAvailable.SetActive(false);
		}

		public void ShowRewardedAds()
		{
			BxAds.GetInstance().SetAdReward(500);
			BxAds.GetInstance().ShowRewardedAd();
		}
	}
}
