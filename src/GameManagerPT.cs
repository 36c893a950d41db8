/*
 * Runs one minigame session. It starts paused on a start screen, and onPlay builds a fresh
 * obstacle spawner, resets the run counters and shows the in-game HUD. Obstacles report passes
 * through addScore, which also awards coins. onGameOver tears the run down, saves a new best score
 * and, half a second later, tells the ad library the player lost. The ad library calls back
 * through the IBXListener methods, and onAdLoseClosed is what reveals the game-over buttons and
 * the optional rewarded-video offer. Coins and stats earned in a run are banked only by
 * modifyStats, at the next onPlay or when the object is destroyed.
 */
using UnityEngine;
using BxLib.BxAds;

public class GameManagerPT : MonoBehaviour,  BxLib.BxAds.IBXListener
{
    [SerializeField]
    private int scoreToCoins = 3;
    [SerializeField]
    private int scoreToExp;
    [SerializeField]
    private float scoreToFun;
    [SerializeField]
    private float scoreToFat;
    [SerializeField]
    private int coinProbability;
    [SerializeField]
    private GameObject _hud, _startHud, _pauseHud, _gameOverHud, _gameOverButtons, _baseHudButtons, _earnedCoinsIcon;
    [SerializeField]
    private Transform _coinsPosVideo, _coinsPosNoVideo;
    [SerializeField]
    private GameObject _VideoAvailable;
    [SerializeField]
    private GameObject _miniGamesHud;
    [SerializeField]
    private TextMesh _scoreNumber, _coinsNumber,_BestScore, _GameOverScore, _GameOverBestScore, _GameOverEarnedCoins;
    [SerializeField]
    private GameObject _ingameHud;
		[SerializeField]
		private Transform _ingameHudPosBanner,_ingameHudPosNoBanner;
    [SerializeField]
    private GameObject _Pet;
    [SerializeField]
    private PTCamera cameramovement;
    [SerializeField]
    private GameObject _spawnerPrefab;
    private GameObject spawnertodestroy;
    [SerializeField]
    private ObstacleSpawnerPT _spawner;
    [SerializeField]
    private PTObstacleDestroyer _destroyer;

    [SerializeField]
    private int _lives = 5;
    /// <summary>
    /// actualScore counts passes in this run, earnedCoins holds coins not yet banked into the
    /// store, and bestScore caches the record saved under the key used in Start and onGameOver.
    /// </summary>
    private int actualScore, earnedCoins, bestScore;
    /// <summary>
    /// paused starts true so obstacles and clouds that poll getPaused stay still until onPlay;
    /// started and gameOver choose which reset branch onPlay takes.
    /// </summary>
    private bool paused = true, started, gameOver, newRecord;
    private string str1, str2;
    private float scaler;
    private int exp;
    private int actualHits;
    public GUISkin layout;
    public AudioClip audioclip;
    public int maxHits = 5;

    void Start()
    {
        // Registering here is what lets the ad library call onAdLoseClosed and onAdRewardedClosed;
        // OnDestroy removes the registration.
        BxAds.GetInstance().AddListener(this);

        bestScore = PlayerPrefs.GetInt("PetTumbleBest", 0);
        _BestScore.text = bestScore.ToString();
        started = false;
        paused = true;
        // Time is slowed to a near stop rather than set to zero; onPlay and the second onPause
        // toggle restore it to 1.
        Time.timeScale = 0.0001f;
        _hud.SetActive(true);

        actualScore = 0;

        _hud.SetActive(true);
        _Pet.SetActive(false);
        _startHud.SetActive(true);
        _gameOverHud.SetActive(false);
        _pauseHud.SetActive(false);
				InGameHudPos();
        _ingameHud.SetActive(false);
    }

    void Update()
    {
    }

    public void addScore()
    {
        actualScore++;
        exp++;
        _scoreNumber.text = actualScore.ToString();
        // Awards a coin each time the score passes another multiple of scoreToCoins; with
        // scoreToCoins 3, scores 3, 6 and 9 each give one coin.
        if (actualScore % scoreToCoins == 0)
        {
            earnedCoins++;
            _coinsNumber.text = earnedCoins.ToString();
            if (PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                audio.PlayOneShot(audioclip);
            }
        }
    }

    public int getScore()
    {
        return actualScore;
    }

    public bool getPaused()
    {
        return paused;
    }

    public void onGameOver()
    {
        // Setting paused freezes every obstacle and cloud that polls getPaused, while timeScale
        // stays as it was, so the Invoke below still fires after half a second.
        paused = true;
        cameramovement.Move = false;
        _destroyer.DestroyObstacles();
        _Pet.SetActive(false);
        _hud.SetActive(true);
        _ingameHud.SetActive(false);
        _gameOverHud.SetActive(true);
        // The game-over and base HUD buttons stay hidden until the ad library calls
        // onAdLoseClosed.
        _gameOverButtons.SetActive(false);
        _baseHudButtons.SetActive(false);
        _earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
        _VideoAvailable.SetActive(false);

        gameOver = true;
        // Destroying the spawner instance made in onPlay stops further spawning; the next onPlay
        // creates a new one.
        Destroy(spawnertodestroy);

        bestScore = PlayerPrefs.GetInt("PetTumbleBest", 0);
        // Only a strictly higher score replaces the saved record: with a best of 12, a score of 12
        // saves nothing.
        if (actualScore > bestScore)
        {
            PlayerPrefs.SetInt("PetTumbleBest", actualScore);
            bestScore = actualScore;
        }
        _GameOverBestScore.text = bestScore.ToString();
        _GameOverScore.text = getScore().ToString();
        _GameOverEarnedCoins.text = earnedCoins.ToString();

        // OnLose runs after 0.5 seconds of scaled time and hands control to the ad library.
        Invoke ("OnLose", 0.5f);

    }

    public void onPlay(){

        // Must run before the counters are reset below: it banks the previous run's coins and
        // turns its final actualScore into experience, fun and fat changes. On the first play both
        // are zero, so nothing is added.
        modifyStats();
        _Pet.GetComponent <PetPT>().Restart ();
        cameramovement.ResetPosition ();
        cameramovement.Move = true;

        // Each play gets a fresh spawner whose reference is kept so onGameOver can destroy it. The
        // spawner and destroyer are then looked up by type, and the spawner is parented under this
        // object.
        spawnertodestroy=(GameObject)Instantiate (_spawnerPrefab);
        _spawner = GameObject.FindObjectOfType (typeof(ObstacleSpawnerPT)) as ObstacleSpawnerPT;
        _spawner.transform.SetParent (this.gameObject.transform);
        _destroyer = GameObject.FindObjectOfType (typeof(PTObstacleDestroyer)) as PTObstacleDestroyer;

        // A first play leaves the start screen and a replay after game over leaves the game-over
        // screen; both zero the run counters. If neither applies, as when onPlay is called
        // mid-run, counters and screens are left unchanged.
        if (!started)
        {
            started = true;
            paused = false;
            Time.timeScale = 1f;

            _Pet.SetActive(true);
            _hud.SetActive(false);
            _startHud.SetActive(false);
            _ingameHud.SetActive(true);

            actualScore = 0;
            earnedCoins = 0;
            actualHits = 0;
            exp = 0;
        } else if (started && gameOver)
        {
            gameOver = false;
            paused = false;
            Time.timeScale = 1f;

            _Pet.SetActive(true);
            _hud.SetActive(false);
            _gameOverHud.SetActive(false);
            _ingameHud.SetActive(true);

            actualScore = 0;
            earnedCoins = 0;
            actualHits = 0;
            exp = 0;
        }

        _destroyer.ShowObstacles ();
        _scoreNumber.text = actualScore.ToString();
        _coinsNumber.text = earnedCoins.ToString();

    }

    public void onPause()
    {
        // Each call flips between paused and running, switching the pause screen and telling the
        // ad library that the player left or re-entered the game.
        if (paused == false)
        {
            paused = true;
            Time.timeScale = 0.0001f;

            _hud.SetActive(true);
            _pauseHud.SetActive(true);
            _ingameHud.SetActive(false);
            BxAds.GetInstance().ExitGame();

        } else if (paused == true)
        {
            paused = false;
            Time.timeScale = 1f;

            _hud.SetActive(false);
            _pauseHud.SetActive(false);
            _ingameHud.SetActive(true);
            BxAds.GetInstance().EnterGame();
        }
    }

  

    public float textscaler(float scale, string str1, string str2)
    {
        float scaler;
        // Shifts scale by one hundredth per character of length difference: scale 1, a str1 of 5
        // characters and a str2 of 3 give 1.02. The parameters hide the fields of the same names.
        scaler = scale + ((float)(str1.Length - str2.Length)/100);

        return scaler;
    }
		
		//reposiciona hud in game
		public void InGameHudPos () {
			// The HUD is placed once per call, so a banner that appears or hides later leaves it
			// where it was until this runs again.
			if (BxAds.GetInstance().IsBannerShowing()) {
				_ingameHud.transform.position = _ingameHudPosBanner.position;
			}else{
				_ingameHud.transform.position = _ingameHudPosNoBanner.position;
			}
		}

    private void modifyStats()
    {
        // Zeroing earnedCoins right after banking keeps a second call, such as OnDestroy after
        // onPlay, from adding the same coins twice.
        MyStore.Instance.FindCurrency("coin").Stock += earnedCoins;
        earnedCoins = 0;
        // Integer division floors the experience: a score of 10 with scoreToExp 3 gives 3. Fun and
        // fat use float division, so a score of 10 with scoreToFun 4 gives 2.5.
        int addExp = actualScore / scoreToExp;
        Configuration.Instance.addExp(addExp);

        float addFun = actualScore / scoreToFun;
        Configuration.Instance.addFun(addFun);

        float addFat = actualScore / scoreToFat;
        Configuration.Instance.reductFat(addFat);

    }

    public void addCoin()
    {
        // Unlike addScore, this awards a coin directly without touching the score.
        earnedCoins++;
        _coinsNumber.text = earnedCoins.ToString();
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            audio.PlayOneShot(audioclip);
        }
    }

    public int CoinProbability()
    {
        return coinProbability;
    }

    void OnDestroy()
    {
        BxAds.GetInstance ().RemoveListener (this);
        // Banks any coins still pending, including a rewarded-video bonus taken after the last
        // game over.
        modifyStats ();
    }


    public void OpenMinigamesMenu()
    {
        _miniGamesHud.SetActive(true);
        _hud.SetActive (false);
    }

    public void CloseMinigamesMenu()
    {
        _miniGamesHud.SetActive(false);
        _hud.SetActive (true);
    }

    void OnLose ()
    {
        BxAds.GetInstance().ExitGame();
        BxAds.GetInstance().OnLose ();
    }
    #region IBXListener implementation

    public void onAdLoadClosed ()
    {
        
    }
    public void onAdWinClosed ()
    {
        
    }
    public void onAdLoseClosed ()
    {
        // Runs after the lose ad closes. The buttons hidden in onGameOver return, and the video
        // offer shows only if the configuration allows rewarded ads and one is ready; in that case
        // the coin icon moves to its video position.
        _gameOverButtons.SetActive(true);
        _baseHudButtons.SetActive(true);
        if (Configuration.Instance.getShowRewardedAds () && BxAds.GetInstance().IsRewardedAdAvailableToShow ()) {
        _VideoAvailable.SetActive(true);
        _earnedCoinsIcon.transform.position = _coinsPosVideo.position;
        }
    }
    public void onAdExitClosed ()
    {
        
    }

    public void onAdRewardedClosed ()
    {
        // The bonus only raises the pending coins shown on the game-over screen; it reaches the
        // store at the next modifyStats. The offer is then hidden and the coin icon moved back.
        earnedCoins += Common.CoinsRewarded;
        _GameOverEarnedCoins.text = earnedCoins.ToString();
        _earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
        _VideoAvailable.SetActive(false);
    }

    #endregion

    public void ShowRewardedAds ()
    {
        // The reward amount is set before the ad is shown, and it is the same Common.CoinsRewarded
        // that onAdRewardedClosed adds.
        BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
        BxAds.GetInstance().ShowRewardedAd();
    }
}
