/*
 * Runs a round of the swim minigame and its HUD. Start leaves time almost frozen behind the start
 * screen. onPlay banks the previous round through modifyStats, resets the counters and restarts
 * the pet, and addScore counts points and coins. The pet's death calls onGameOver, which saves the
 * best score and starts the ad library's lose flow. As an IBXListener the manager gets ad
 * callbacks: onAdLoseClosed brings back the game-over buttons and possibly the rewarded video
 * offer, and onAdRewardedClosed adds the reward coins.
 */
using BxLib.BxAds;
using UnityEngine;

public class SWGameManager : MonoBehaviour, IBXListener
{
    private int actualScore;
    private int earnedCoins;
    private int bestScore;
    private int gameOverCause;
    private bool started;
    private bool gameOver;
    private bool newRecord;

    private string str1;
    private string str2;

    private float scaler;

    [SerializeField]
	private ScrollScript dynamicBackgrounds;
	
    [SerializeField]
	private GameObject backgroundCamera;
		
    /// <summary>
    /// Divisors in modifyStats that turn a round's score into experience (integer division), fun
    /// and fat reduction.
    /// </summary>
    [SerializeField]
    private int scoreToExp;
    [SerializeField]
    private float scoreToFun;
    [SerializeField]
    private float scoreToFat;
    private int exp;
    // Referencias UI MANAGER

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
    private GameObject _touchArea;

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
	/// <summary>
	/// Counts down by one per point from 10; resetCounter sets it back.
	/// </summary>
	private int levelCounter = 10;

    [SerializeField]
    private SWObstacleDestroyer _destroyer;
    private bool paused = true;

    [SerializeField]
    private GameObject Pet;


    public AudioClip audioclip;
    [SerializeField]
    private int scoreToCoins = 3;

    WordScaler wordscaler = new WordScaler();
    // Use this for initialization
    void Start()
    {
        // Registering lets the ad callbacks below arrive; OnDestroy removes the listener.
        BxAds.GetInstance().AddListener(this);
        bestScore = PlayerPrefs.GetInt("PetSwimBest", 0);
		
        _BestScore.text = bestScore.ToString();

        started = false;
        paused = true;
        // A scale near zero rather than 0, so scaled time barely advances behind the start screen.
        Time.timeScale = 0.0001f;
        _hud.SetActive(true);

        actualScore = 0;

        _hud.SetActive(true);


        _startHud.SetActive(true);
        _gameOverHud.SetActive(false);
        _pauseHud.SetActive(false);
        InGameHudPos();

		_ingameHud.SetActive(false);
		Pet.SetActive(false);
        _touchArea.SetActive(false);
        
        backgroundCamera.transform.localScale = new Vector3(1, 1, 1);

    }
    // Update is called once per frame
    void Update()
    {
    }

    public void addScore()
    {
        actualScore++;
        exp++;
        levelCounter--;
        _scoreNumber.text = actualScore.ToString();
        // Integer division makes this 1 exactly when the score is scoreToCoins points past the
        // last coin. With scoreToCoins 3: score 3 and 0 coins gives 1, so a coin is earned; score
        // 4 and 1 coin gives 0; score 6 gives 1 again, the second coin.
        if ((actualScore - earnedCoins * scoreToCoins) / scoreToCoins == 1)
        {
            earnedCoins++;
            _coinsNumber.text = earnedCoins.ToString();
            if (PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                audio.PlayOneShot(audioclip);
            }
        }
    }
    public void resetCounter()
    {
        levelCounter = 10;
    }
    public int getScore()
    {
        return actualScore;
    }
    public int getLevelCounter() {
        return levelCounter;
    }

    public bool getPaused() {
        return paused;
    }
    /// <summary>
    /// The pet calls this two seconds after its death. The game-over buttons and video offer stay
    /// hidden here until onAdLoseClosed shows them.
    /// </summary>
    public void onGameOver(int cause)
    {
        // Every object tagged "Ball" is removed before the results screen appears.
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
        foreach (GameObject ballon in balls)
        {
            Destroy(ballon);
        }
        gameOverCause = cause;
        paused = true;

		dynamicBackgrounds.DontMove ();

        Pet.SetActive(false);
        _hud.SetActive(true);

		_ingameHud.SetActive (false);
		_gameOverHud.SetActive (true);

		_gameOverButtons.SetActive (false);
        _baseHudButtons.SetActive(false);

		_earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
		_VideoAvailable.SetActive(false);

		_touchArea.SetActive(false);

        gameOver = true;
        
        _destroyer.DestroyObstacles();
       

        // The best score is re-read from PlayerPrefs and replaced only by a strictly higher score.
        bestScore = PlayerPrefs.GetInt("PetSwimBest", 0);
        if (actualScore > bestScore)
        {
            PlayerPrefs.SetInt("PetSwimBest", actualScore);
            bestScore = actualScore;
        }
        _GameOverBestScore.text = bestScore.ToString();
        _GameOverScore.text = getScore().ToString();
        _GameOverEarnedCoins.text = earnedCoins.ToString();

		Invoke("OnLose", 0.5f);
	}

    /// <summary>
    /// modifyStats runs first, so the previous round's coins and score are banked before the
    /// counters below are zeroed. The first branch leaves the start screen and the second leaves
    /// the game-over screen; if neither applies, only the pet restart and HUD refresh below run.
    /// </summary>
    public void onPlay()
    {
        modifyStats();
        if (!started)
        {
			started = true;
			paused = false;
			Time.timeScale = 1;
			Pet.SetActive(true);
			_hud.SetActive(false);
			_startHud.SetActive(false);
			_ingameHud.SetActive(true);
			_touchArea.SetActive(true);
			actualScore = 0;
			earnedCoins = 0;
			exp = 0;
        }
        if (started && gameOver)
        {
            gameOver = false;
			paused = false;
			Time.timeScale = 1;
			Pet.SetActive(true);
			_hud.SetActive(false);
			_gameOverHud.SetActive(false);
			_ingameHud.SetActive(true);
			_touchArea.SetActive(true);
			actualScore = 0;
			earnedCoins = 0;
			exp = 0;
        }
        Pet.GetComponent<CharacterController>().Restart();
        _scoreNumber.text = actualScore.ToString();
        _coinsNumber.text = earnedCoins.ToString();

		dynamicBackgrounds.SetMove ();
    }
    /// <summary>
    /// Toggles between paused and playing, switching the HUDs, touch area, background scrolling,
    /// time scale and the ad library's in-game state together.
    /// </summary>
    public void onPause() {
        if (!paused)
        {
            paused = true;
            Time.timeScale = 0.0001f;
            _hud.SetActive(true);
            _pauseHud.SetActive(true);
            _ingameHud.SetActive(false);
            _touchArea.SetActive(false);

			dynamicBackgrounds.DontMove ();
			
			BxAds.GetInstance().ExitGame();
        }
        else if (paused)
        {
            paused = false;
            Time.timeScale = 1;
            _hud.SetActive(false);
            _pauseHud.SetActive(false);
            _ingameHud.SetActive(true);
            _touchArea.SetActive(true);

			dynamicBackgrounds.SetMove ();
			BxAds.GetInstance().EnterGame();
		}
    }

    public int GetGameOverCause() {
        return gameOverCause;
    }

    /// <summary>
    /// Places the in-game HUD at one of two anchors, depending on whether a banner ad is showing.
    /// </summary>
    public void InGameHudPos() {

        if (BxAds.GetInstance().IsBannerShowing())
        {
            _ingameHud.transform.position = _ingameHudPosBanner.position;
        }
        else
        {
            _ingameHud.transform.position = _ingameHudPosNoBanner.position;
        }
    }

    /// <summary>
    /// Zeroing earnedCoins after banking stops a later call from adding them twice. Exp uses
    /// integer division while fun and fat use float division: a score of 25 with scoreToExp 10 and
    /// scoreToFun 10 gives 2 exp and 2.5 fun.
    /// </summary>
    void modifyStats() {
        MyStore.Instance.FindCurrency("coin").Stock += earnedCoins;
        earnedCoins = 0;

        int expMod = actualScore / scoreToExp;
        Configuration.Instance.addExp(expMod);

        float funMod = actualScore / scoreToFun;
        Configuration.Instance.addFun(funMod);

        float fatMod = actualScore / scoreToFat;
        Configuration.Instance.reductFat(fatMod);
    }

	/// <summary>
	/// Banks the current round's results when the manager is destroyed.
	/// </summary>
	void OnDestroy() {
        BxAds.GetInstance().RemoveListener(this);
		modifyStats();
    }

	public void OpenMinigamesMenu() {
		_miniGamesHud.SetActive(true);
		_hud.SetActive(false);
	}

	public void CloseMinigamesMenu() {
		_miniGamesHud.SetActive(false);
		_hud.SetActive(true);
	}

	private void OnLose()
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
    /// <summary>
    /// The game-over buttons appear only after the lose ad closes. The video offer also needs both
    /// the config flag and an available rewarded ad, and showing it moves the coin icon to
    /// _coinsPosVideo.
    /// </summary>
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
    /// Reward coins join earnedCoins, which the next modifyStats banks. The offer is then hidden
    /// and the icon returns to its no-video spot.
    /// </summary>
    public void onAdRewardedClosed()
    {
        earnedCoins += Common.CoinsRewarded;
        _GameOverEarnedCoins.text = earnedCoins.ToString();
        _earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
        _VideoAvailable.SetActive(false);
    }

    /// <summary>
    /// The reward amount is set before the ad is shown.
    /// </summary>
    public void ShowRewardedAds()
    {
        BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
        BxAds.GetInstance().ShowRewardedAd();
    }
}
