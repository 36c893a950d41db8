/*
 * Controls the sorting minigame round: the start, pause and game-over HUDs, the countdown, the
 * score and coins, and the ad callbacks. onPlay clears paused and then spawns a fresh board, whose
 * Start calls startTimer. Update counts the time down and calls onGameOver at zero, which destroys
 * the board and saves the best score. Earned coins and score-based stats are pushed to the store
 * and configuration by modifyStats, either at the next onPlay or when this object is destroyed.
 * After the lose ad closes, the game-over buttons and an optional rewarded-video offer appear.
 */
using UnityEngine;

public class PSGameManager : MonoBehaviour, BxLib.BxAds.IBXListener
{

    private int actualScore;
    private int earnedCoins;
    private int bestScore;
    private int gameOverCause;
    /// <summary>
    /// Starts at 4 and drops by one per point. It is reset to 4 by resetCounter and onGameOver.
    /// </summary>
    private int levelCounter = 4;
    private bool paused=true;
    private bool started;
    private bool gameOver;
    private bool newRecord;
    string str1, str2;
    float scaler;

    private float actualTime;
    private bool timeRun;
    [SerializeField]
    private float maxTime=60.0f;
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
    private PSBoardManager Gameboard;
      /// <summary>
      /// Holds the clone of the Gameboard prefab spawned in onPlay, which onGameOver destroys.
      /// </summary>
      private PSBoardManager _Gameboard;

    public AudioClip audioclip;

    void Start()
    {
        BxLib.BxAds.BxAds.GetInstance().AddListener(this);
        // Resets the time scale, which onPause sets to 0.0001 while paused.
        Time.timeScale=1f;
        bestScore=PlayerPrefs.GetInt("PetSortBest",0);
        _BestScore.text=bestScore.ToString();
        started=false;
        paused=true;
        _hud.SetActive(true);
        actualScore=0;
        _hud.SetActive(true);
        _startHud.SetActive(true);
        _gameOverHud.SetActive(false);
        _pauseHud.SetActive(false);
        InGameHudPos();
        _ingameHud.SetActive(false);
        actualTime = maxTime;
    }

    void Update()
    {
        if(timeRun)
        {
            actualTime = actualTime - Time.deltaTime;
        }
        // Checked even when the timer is stopped. A penalty that drops the time to zero therefore
        // ends the round on the next frame, and the time is refilled before game over runs.
        if(actualTime <= 0)
        {
            timeRun = false;
            actualTime = maxTime;
            onGameOver();
        }
    }

    public float getActualTime()
    {
        // Fraction of time left, 1 at the start. For example, 45 of 60 seconds gives 0.75.
        float calTime=actualTime/maxTime;
        return calTime;
    }

	public void addScore()
    {
        actualScore += 1;
        levelCounter -= 1;
        _scoreNumber.text= actualScore.ToString();
        // One coin per scoreToCoins points, using integer division. With 3: score 3 and 0 coins
        // gives (3 - 0) / 3 = 1, so coins become 1. Score 4 gives (4 - 3) / 3 = 0. Score 6 gives
        // (6 - 3) / 3 = 1 again.
        if (((actualScore - earnedCoins * scoreToCoins) / scoreToCoins) == 1)
        {
            earnedCoins += 1;
            _coinsNumber.text = earnedCoins.ToString();
            if(PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                 audio.PlayOneShot(audioclip);
            }
        }
    }
    public void addTime(float addtime)
    {
        // Only the upper end is clamped. A negative amount such as the two-second penalty can push
        // the time below zero, which Update treats as game over.
        actualTime += addtime;
        if (actualTime > maxTime) 
        {
            actualTime = maxTime;
        }
    }

    public void resetCounter()
	{
		levelCounter = 4;
	}

    public int getScore()
    {
        return actualScore;
    }

	public int getLevelCounter(){
		return levelCounter;
	}

	public void setLevelCounter(int level){
		levelCounter = level;
	}
    
    public bool getPaused()
    {
        return paused;
    }
	
	
	public void onGameOver(){
		paused = true;
		levelCounter = 4;
		_hud.SetActive(true);
		_ingameHud.SetActive(false);
		_gameOverHud.SetActive(true);   
        // The buttons and the video offer stay hidden until onAdLoseClosed shows them again.
        _gameOverButtons.SetActive(false);
        _baseHudButtons.SetActive(false);
        _earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
        _VideoAvailable.SetActive(false);
        gameOver = true;

        // Cards are parented to the board, so they are removed along with it.
        Destroy(_Gameboard.gameObject);
        
        bestScore = PlayerPrefs.GetInt("PetSortBest", 0);
        if (actualScore > bestScore)
        {
            PlayerPrefs.SetInt("PetSortBest", actualScore);
            bestScore = actualScore;
        }
        _GameOverBestScore.text = bestScore.ToString();
        _GameOverScore.text = getScore().ToString();
        _GameOverEarnedCoins.text = earnedCoins.ToString();
        // Invoked by name, half a second after the round ends.
        Invoke("OnLose",0.5f);
	}

    public void startTimer()
    {
        // The board calls this from its Start. onPlay clears paused before spawning the board, so
        // the timer starts for each round.
        if (!paused)
        {
            timeRun = true;

        }
    }

    public void stopTimer()
    {
        timeRun = false;
    }

    public void onPlay()
    {
        // Credits the finished round's coins and stats before the score and coins are zeroed
        // below.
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

        // The replay path after a game over. On the very first play gameOver is false, so only the
        // block above runs.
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
        _Gameboard = (PSBoardManager)Instantiate(Gameboard);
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
            // Slows all scaled time, such as Time.deltaTime, Invoke delays and animations, almost
            // to a stop while paused. Resuming sets it back to 1.
            Time.timeScale = 0.0001f;
            BxLib.BxAds.BxAds.GetInstance().ExitGame();
        }
        else if (paused)
        {
            paused = false;
            timeRun = true;
            _hud.SetActive(false);
            _pauseHud.SetActive(false);
            _ingameHud.SetActive(true);
            Time.timeScale = 1f;

            BxLib.BxAds.BxAds.GetInstance().EnterGame();
            
        }
    }

    public float textscaler(float scale, string str1, string str2)
    {
        float calscale;
        // Shifts the scale by a hundredth per character of length difference. For example, scale 1
        // with strings of 5 and 2 characters gives 1.03.
        calscale = scale + ((str1.Length) - (str2.Length)) / 100f;
        return (calscale);
    }

    public void InGameHudPos()
    {
        if (BxLib.BxAds.BxAds.GetInstance().IsBannerShowing())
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
        // Exp uses integer division, so a score of 7 with scoreToExp 3 gives 2. Fun and fat divide
        // by floats and keep fractions. earnedCoins is zeroed so that a second call does not
        // credit the coins again.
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
        // Se limpia el IBXListener para que no se siga engarchando al BXAds.
        BxLib.BxAds.BxAds.GetInstance().RemoveListener(this);
        // Leaving the scene also credits whatever the current round has earned.
        modifyStats();
    }

    public void OpenMinigamesMenu()
    {
        _miniGamesHud.SetActive(true);
        _hud.SetActive(false);
    }

    public void CloseMinigamesMenu()
    {
        _miniGamesHud.SetActive(false);
        _hud.SetActive(true);
    }

    void OnLose()
    {
        BxLib.BxAds.BxAds.GetInstance().ExitGame();
        BxLib.BxAds.BxAds.GetInstance().OnLose();
    }

    public void onAdLoadClosed()
    {
    }

    public void onAdWinClosed()
    {
    }

    public void onAdLoseClosed()
    {
        _gameOverButtons.SetActive(true );
        _baseHudButtons.SetActive(true );
        // The video offer appears only when the configuration allows rewarded ads and the ad
        // library has one ready. In that case the coin icon moves to its video-layout position.
        if (Configuration.Instance.getShowRewardedAds() && BxLib.BxAds.BxAds.GetInstance().IsRewardedAdAvailableToShow())
        {
            _VideoAvailable.SetActive(true);
            _earnedCoinsIcon.transform.position = _coinsPosVideo.position;
        }
    }

    public void onAdExitClosed()
    {

    }


    public void onAdRewardedClosed()
    {
        // The offer is hidden again once the reward is added, so the game-over screen grants it
        // only once.
        earnedCoins += Common.CoinsRewarded;
        _GameOverEarnedCoins.text = earnedCoins.ToString();
        _earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
        _VideoAvailable.SetActive(false);
    }

    public void ShowRewardedAds()
    {
        BxLib.BxAds.BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
        BxLib.BxAds.BxAds.GetInstance().ShowRewardedAd();
    }
}
