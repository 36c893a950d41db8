using System.Collections.Generic;
using UnityEngine;
using BxLib.BxAds;

namespace BRADADEX.MemoPet
{
	/// <summary>
	/// Runs the Memotest mini-game: the board of cards, timer, score, coins, HUD states and ad
	/// callbacks.
	/// </summary>
	public class MPGameManager : MonoBehaviour, IBXListener
	{
		private int actualScore;
		private int earnedCoins;
		private int bestScore;
		private bool paused = true;
		private bool started;
		private bool gameOver;
		private int pauseFrame;

		private float actualTime;
		private bool timeRun;
		[SerializeField]
		private float maxTime = 60.0f;
		[SerializeField]
		private int scoreToCoins = 3;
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
		private TextMesh _scoreNumber;
		[SerializeField]
		private TextMesh _coinsNumber;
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
		[SerializeField]
		private GameObject _pause;
		[SerializeField]
		private TokenManager _card;
		[SerializeField]
		private Transform[] _cardsPos;
		private List<TokenManager> _cards = new List<TokenManager>();
		private TokenManager _firstCard;
		private TokenManager _secondCard;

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
		/// The timer runs only while a round is played; when it runs out the round is over. Taps
		/// and Escape count only while the round runs.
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
			if (!paused)
			{
				readTouch();
			}
		}

		void readTouch()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				onPause();
			}
			foreach (Touch t in Input.touches)
			{
				if (t.phase == TouchPhase.Ended && !paused)
				{
					OnPointerEnded(new Vector3(t.position.x, t.position.y, 0f));
				}
			}
		}

		/// <summary>
		/// A tap on the pause button pauses; a tap on a face-down card turns it up, and the second
		/// card up is judged half a second later, once the player has seen it.
		/// </summary>
		void OnPointerEnded(Vector3 position)
		{
			Ray ray = Camera.main.ScreenPointToRay(position);
			RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
			if (!hit)
			{
				return;
			}
			if (hit.transform.gameObject == _pause)
			{
				onPause();
			}
			TokenManager card = hit.transform.GetComponent<TokenManager>();
			if (card != null && card != _firstCard && _secondCard == null)
			{
				card.Flip();
				if (_firstCard == null)
				{
					_firstCard = card;
				}
				else
				{
					_secondCard = card;
					Invoke("CheckPair", 0.5f);
				}
			}
		}

		/// <summary>
		/// Two cards of the same food leave the board and score; two different ones turn back face
		/// down. A board with no pair left is dealt anew.
		/// </summary>
		void CheckPair()
		{
			if (_firstCard.getSprite() == _secondCard.getSprite())
			{
				_cards.Remove(_firstCard);
				_cards.Remove(_secondCard);
				Destroy(_firstCard.gameObject);
				Destroy(_secondCard.gameObject);
				addScore();
			}
			else
			{
				_firstCard.Flip();
				_secondCard.Flip();
			}
			_firstCard = null;
			_secondCard = null;
			if (_cards.Count < 2)
			{
				Deal();
			}
		}

		/// <summary>
		/// Puts a card face down at each of the board's positions, each food on two of them,
		/// shuffled; an odd last position stays empty.
		/// </summary>
		private void Deal()
		{
			ClearBoard();
			int[] foods = new int[_cardsPos.Length / 2 * 2];
			int firstFood = Random.Range(0, _card.foods.Length);
			for (int i = 0; i < foods.Length; i++)
			{
				foods[i] = (firstFood + i / 2) % _card.foods.Length;
			}
			for (int i = 0; i < foods.Length; i++)
			{
				int j = Random.Range(i, foods.Length);
				int food = foods[j];
				foods[j] = foods[i];
				foods[i] = food;
				TokenManager card = (TokenManager)Instantiate(_card, _cardsPos[i].position, Quaternion.identity);
				card.setSprite(food);
				_cards.Add(card);
			}
		}

		private void ClearBoard()
		{
			CancelInvoke("CheckPair");
			foreach (TokenManager card in _cards)
			{
				Destroy(card.gameObject);
			}
			_cards.Clear();
			_firstCard = null;
			_secondCard = null;
		}

		/// <summary>
		/// Awards a coin each scoreToCoins points, as PetSort does.
		/// </summary>
		private void addScore()
		{
			actualScore += 1;
			_scoreNumber.text = actualScore.ToString();
			if (((actualScore - earnedCoins * scoreToCoins) / scoreToCoins) == 1)
			{
				earnedCoins += 1;
				_coinsNumber.text = earnedCoins.ToString();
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
			ClearBoard();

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
			_scoreNumber.text = actualScore.ToString();
			_coinsNumber.text = earnedCoins.ToString();
			actualTime = maxTime;
			timeRun = true;
			Deal();
		}

		/// <summary>
		/// One Escape reaches both the round and the pause menu: only the first of them toggles in a
		/// frame.
		/// </summary>
		public void onPause()
		{
			if (pauseFrame == Time.frameCount)
			{
				return;
			}
			pauseFrame = Time.frameCount;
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
			earnedCoins += Common.CoinsRewarded;
			_GameOverEarnedCoins.text = earnedCoins.ToString();
			_earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
			_VideoAvailable.SetActive(false);
		}

		public void ShowRewardedAds()
		{
			BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
			BxAds.GetInstance().ShowRewardedAd();
		}
	}
}
