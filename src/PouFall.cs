/*
 * Runs a falling minigame with a pet. It shows the start, pause and game-over HUDs, spawns a fresh
 * obstacle spawner for each round, and keeps the score, coins and a hit count. Other objects
 * report progress through addScore, addCoin and addHit. Reaching maxHits ends the round, which
 * destroys the spawner and all objects tagged Finish and saves the best score. Scaled time is held
 * near zero before play starts and while paused. Coins and stats are credited by modifyStats at
 * the next onPlay or on destroy, and the lose-ad callback reveals the game-over buttons and the
 * rewarded-video offer.
 */
using UnityEngine;

public class PouFall : MonoBehaviour, BxLib.BxAds.IBXListener
{
    [SerializeField] private int scoreToExp;
    [SerializeField] private float scoreToFun;
    [SerializeField] private float scoreToFat;

    [SerializeField] private int coinProbability;
    [SerializeField] private int _lives=5;

    [SerializeField] private GameObject _hud;
    [SerializeField] private GameObject _startHud;
    [SerializeField] private GameObject _pauseHud;
    [SerializeField] private GameObject _gameOverHud;
    [SerializeField] private GameObject _miniGamesHud;
    [SerializeField] private GameObject _gameOverButtons;
    [SerializeField] private GameObject _baseHudButtons;
    [SerializeField] private GameObject _earnedCoinsIcon;
    [SerializeField] private Transform _coinsPosVideo;
    [SerializeField] private Transform _coinsPosNoVideo;
    [SerializeField] private GameObject _VideoAvailable;
    [SerializeField] private TextMesh _scoreNumber;
    [SerializeField] private TextMesh _hits;
    [SerializeField] private TextMesh _maxHitsNumber;
    [SerializeField] private TextMesh _coinsNumber;
    [SerializeField] private TextMesh _Title;
    [SerializeField] private TextMesh _BestScore;
    [SerializeField] private TextMesh _GameOverScore;
    [SerializeField] private TextMesh _GameOverBestScore;
    [SerializeField] private TextMesh _GameOverEarnedCoins;
    [SerializeField] private GameObject _ingameHud;
    [SerializeField] private Transform _ingameHudPosBanner;
    [SerializeField] private Transform _ingameHudPosNoBanner;
    [SerializeField] private GameObject _Photo;
    [SerializeField] private ObstacleSpownerPouFall _spawner;
    [SerializeField] private GameObject    Pet;
    [SerializeField] private GameObject    ObstacleSpowner;
    [SerializeField] private GameObject    clouds;
    private GameObject  _ObstacleSpowner;

    private int actualScore;
    private int earnedCoins;
    private int bestScore;
    private bool paused=true;
    private bool started;
    private bool gameOver;
    /// <summary>
    /// Hits allowed per round. It is also shown as the "/max" part of the hit counter.
    /// </summary>
    public int maxHits=5;
    private bool newRecord;
    string str1, str2;
     float scaler;
    int exp;
    private int actualHits;
    public GUISkin layout;
    
    public AudioClip audioclip;

    private void Start()
    {
        BxLib.BxAds.BxAds.GetInstance().AddListener(this);

        bestScore = PlayerPrefs.GetInt("PetFallBest", 0);
        _BestScore.text = bestScore.ToString();
        started = false;
        paused = true;
        // Time is held near zero until onPlay, so the scene stays almost still behind the start
        // screen.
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
        _maxHitsNumber.text ="/"+maxHits.ToString();
    }

    public void addScore()
    {
        actualScore += 1;
        exp += 1;
        _scoreNumber.text = actualScore.ToString();
    }

    public int getScore()
    {
        return actualScore;
    }

    public bool getPaused()
    {
        return paused;
    }
	
	
	public void onGameOver(){
        // The spawner is the per-round clone made in onPlay. Destroying it, together with every
        // Finish-tagged object below, clears the round.
        Destroy(_ObstacleSpowner);
		paused = true;
        Pet.SetActive(false);
        clouds.SetActive(false);
		_hud.SetActive(true);
		_ingameHud.SetActive(false);
		_gameOverHud.SetActive(true);   
        _gameOverButtons.SetActive(false);
        _baseHudButtons.SetActive(false);
        _earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
        _VideoAvailable.SetActive(false);
        gameOver = true;

        GameObject[] gameobjects = GameObject.FindGameObjectsWithTag("Finish");
        foreach (GameObject go in gameobjects)
        {
            Destroy(go);
        }
        
        // The best score is re-read from PlayerPrefs under this game's own key and is written back
        // only when beaten.
        bestScore = PlayerPrefs.GetInt("PetFallBest", 0);
        if (actualScore > bestScore)
        {
            PlayerPrefs.SetInt("PetFallBest", actualScore);
            bestScore = actualScore;
        }
        _GameOverBestScore.text = bestScore.ToString();
        _GameOverScore.text = getScore().ToString();
        _GameOverEarnedCoins.text = earnedCoins.ToString();
        Invoke("OnLose", 0.5f);


	}


    public void onPlay()
    {
        modifyStats();
       
        // A new spawner is created on every call, on the first play and on replays, after the
        // previous round's stats are credited.
        _ObstacleSpowner = (GameObject)Instantiate(ObstacleSpowner);

        if (!started)
        {
            started = true;
            paused = false;
            Time.timeScale = 1;
            Pet.SetActive(true);
            _hud.SetActive(false);
            _startHud.SetActive(false);
            _ingameHud.SetActive(true);
            clouds.SetActive(true);
            actualScore = 0;
            earnedCoins = 0;
            actualHits = 0;
            exp = 0;
        }

        // The replay path after a game over. On the first play gameOver is false, so only the
        // block above runs. Both paths reset the score, coins, hits and the exp counter.
        if (started && gameOver)
        {
            gameOver = false;
            paused = false;
            Time.timeScale = 1f;

            Pet.SetActive(true);			
            _hud.SetActive(false);
            _gameOverHud.SetActive(false);
            _ingameHud.SetActive(true);
            clouds.SetActive(true);
            actualScore = 0;
            earnedCoins = 0;
            actualHits = 0;
            exp = 0;
        }
        _scoreNumber.text = actualScore.ToString();
        _maxHitsNumber.text = "/" + maxHits.ToString();
        _hits.text = actualHits.ToString();
        _coinsNumber.text = earnedCoins.ToString();
        // Every object tagged Ball needs a CloudController, because each one's speed is reset for
        // the new round.
        GameObject[] gameobjects = GameObject.FindGameObjectsWithTag("Ball");
        foreach (GameObject go in gameobjects)
        {
            CloudController _cloudController = go.GetComponent<CloudController>();
            _cloudController.ResetSpeed();
        }
    }

    public void onPause()
    {
        if (!paused)
        {
            paused = true;
            // Pausing slows scaled time almost to zero, and resuming restores it to 1.
            Time.timeScale = 0.0001f;
            _hud.SetActive(true);
            _pauseHud.SetActive(true);
            _ingameHud.SetActive(false);
            BxLib.BxAds.BxAds.GetInstance().ExitGame();
            
        }
       else if (paused )
       {
           paused = false;
           Time.timeScale = 1;
           _hud.SetActive(false);
           _pauseHud.SetActive(false);
           _ingameHud.SetActive(true);
          
           BxLib.BxAds.BxAds.GetInstance().EnterGame();
       }
    }

    public float textscaler(float scale,string str1,string str2)
    {
        float calscale;
        // The same arithmetic as the sorting manager: a hundredth per character of length
        // difference.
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
    private void modifyStats(){
        MyStore.Instance.FindCurrency("coin").Stock += earnedCoins;
		earnedCoins = 0;
        // Exp divides integers, so a score of 9 with scoreToExp 4 gives 2. Fun and fat are float
        // divisions. earnedCoins is cleared so that coins are credited only once.
        int calExp = actualScore / scoreToExp;
        Configuration.Instance.addExp(calExp);
        float calFun = actualScore / scoreToFun;
        Configuration.Instance.addFun(calFun);
        float calFat = actualScore / scoreToFat;
        Configuration.Instance.reductFat(calFat);
	}


    public void addCoin()
    {
        earnedCoins += 1;
        Pet.GetComponentInChildren<Animator>().Play("Risa");
        _coinsNumber.text = earnedCoins.ToString();
        audio.PlayOneShot(audioclip);
    }

    public int CoinProbability()
    {
        return coinProbability;
    }

    public void addHit()
    {
        Pet.GetComponentInChildren<Animator>().Play("Hit");
        // The camera shake runs only when the hit does not end the round. With maxHits 5, hits one
        // to four shake the camera and the fifth calls onGameOver instead.
        ShakeCamera _shake = FindObjectOfType<ShakeCamera>();
        actualHits += 1;
        _hits.text = actualHits.ToString();
        if (actualHits >= maxHits)
        {
            onGameOver();
        }
        else
        {

            _shake.StartShake(1.0f, 0.2f, 18.0f);
        }
    }

    void OnDestroy()
    {
        // Se limpia el IBXListener para que no se siga engarchando al BXAds.
        BxLib.BxAds.BxAds.GetInstance().RemoveListener(this);
        // Leaving the scene credits the current round, just as onPlay does for a finished one.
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
        // Invoked by name from onGameOver, half a second after the round ends.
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
        // library has one ready. The coin icon then moves to its video-layout position.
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
        // The same amount that onAdRewardedClosed adds.
        BxLib.BxAds.BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
        BxLib.BxAds.BxAds.GetInstance().ShowRewardedAd();
    }
}
