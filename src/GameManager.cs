/*
 * Keeps the score, missed count and coins of a food-drop minigame, and switches its HUD screens
 * between start, playing, paused and game over. A pause freezes play by setting Time.timeScale to
 * 0.0001 and brings back the HUD layer, while playing restores a time scale of 1. At game over the
 * round is stopped, leftover objects are destroyed and the best score is saved to PlayerPrefs.
 * After that the ad callbacks of IBXListener show the buttons and the rewarded-video offer. Earned
 * coins and score-derived stats are pushed to the store and the configuration by modifyStats, both
 * when a new round starts and when the object is destroyed.
 */
using UnityEngine;
using BxLib.BxAds;

public class GameManager : MonoBehaviour, IBXListener 
{
    private int actualScore;
    /// <summary>
    /// Points needed per coin; addScore divides by this, so it must not be zero.
    /// </summary>
    [SerializeField] private int scoreToCoins = 3;

    private int earnedCoins;
    [SerializeField] private int maxMissed = 8;
    
    private int missedFood;
    private int bestScore;
    
    /// <summary>
    /// Counts down by one per point and goes back to 10 through resetCounter.
    /// </summary>
    private int levelCounter = 10;

    private bool started;
    private bool gameOver;
    private bool newRecord;

    [SerializeField] private int scoreToExp;
    [SerializeField] private float scoreToFun;
    [SerializeField] private float scoreToFat;
    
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
    [SerializeField] private TextMesh _missedNumber;
    [SerializeField] private TextMesh _maxMissedNumber;
    [SerializeField] private TextMesh _coinsNumber;
    [SerializeField] private TextMesh _BestScore;
    [SerializeField] private TextMesh _GameOverScore;
    [SerializeField] private TextMesh _GameOverBestScore;
    [SerializeField] private TextMesh _GameOverEarnedCoins;
    
    [SerializeField] private GameObject _ingameHud;
    [SerializeField] private Transform _ingameHudPosNoBanner;
    WordScaler wordscaler = new WordScaler();

    [SerializeField] private FoodSpawner _spawner;

    [SerializeField] private GameObject Pet;
    [SerializeField] private PrefabsList _prefabs;

    private bool paused = true;

    /// <summary>
    /// Set by onGameOver and read back through GetGameOverCause.
    /// </summary>
    private int gameOverCause = 1;
    private string str1, str2;

    public AudioClip audioclip;
    private float scaler;

    // Use this for initialization
    void Start () 
    {
        // Registers for the ad callbacks; OnDestroy removes this registration.
        BxAds.GetInstance().AddListener(this);
        bestScore = PlayerPrefs.GetInt ("FoodDropBest", 0);
        _BestScore.text = bestScore.ToString();

        started = false;
        paused = true;
        // A near-zero time scale rather than zero keeps the game frozen behind the start screen;
        // onPlay sets it back to 1.
        Time.timeScale = 0.0001f;

        _hud.SetActive (true);
        actualScore = 0;

        _hud.SetActive(true);
        _startHud.SetActive (true);
        _gameOverHud.SetActive (false);
        _pauseHud.SetActive (false);

        // Without a banner, the in-game HUD moves to the alternate anchor.
        if (!BxAds.GetInstance ().IsBannerShowing ()) {
            _ingameHud.transform.position = _ingameHudPosNoBanner.position;
        }
        _ingameHud.SetActive (false);

        Pet.SetActive (false);
        _maxMissedNumber.text = "/" + maxMissed.ToString ();
    }
    
    public void addScore()
    {
        actualScore ++;
        levelCounter --;
        _scoreNumber.text = actualScore.ToString ();
        // Integer division gives 1 only once the score reaches the next coin threshold, so one
        // coin is awarded every scoreToCoins points. For example, with 3 points per coin, a score
        // of 3 gives (3-0)/3=1 and the first coin, a score of 4 gives (4-3)/3=0, and a score of 6
        // gives (6-3)/3=1 and the second coin.
        if((actualScore - (earnedCoins * scoreToCoins)) / scoreToCoins == 1){
            earnedCoins++;
            _coinsNumber.text = earnedCoins.ToString ();
            // The coin sound plays only when the Sound preference is 1, which is also its default.
            if (PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                audio.PlayOneShot(audioclip);
            }
        }
    }
    
    public void addMissed()
    {
        missedFood ++;
        _missedNumber.text = missedFood.ToString ();
    }

    public void resetCounter()
    {
        levelCounter = 10;
    }
    
    public int getScore()
    {
        return actualScore;
    }
    
    public int getLevelCounter()
    {
        return levelCounter;
    }
    
    public bool getPaused()
    {
        return paused;
    }
    
    public int getMissed()
    {
        return missedFood;
    }
    
    /// <summary>
    /// The round is stopped while the time scale stays at 1, so the Invoke at the end still fires
    /// after half a second of game time.
    /// </summary>
    public void onGameOver(int cause)
    {
        gameOverCause = cause;

        paused = true;
        Pet.SetActive (false);
        _hud.SetActive (true);
        _hud.GetComponent<MinigameMenu> ().OnGameOver ();
        _ingameHud.SetActive (false);
        _gameOverHud.SetActive (true);

        //Disable both buttons, better used after showing all
        _gameOverButtons.SetActive (false);
        _earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
        _VideoAvailable.SetActive (false);
        _baseHudButtons.SetActive (false);
        
        gameOver = true;
        _spawner.resetTime ();

        // Objects tagged Food and Finish left from the round are destroyed so the next round
        // starts with an empty field.
        GameObject[] foods = GameObject.FindGameObjectsWithTag ("Food");
        foreach (GameObject food in foods) 
        {
            Destroy (food);
        }
        GameObject[] missed = GameObject.FindGameObjectsWithTag ("Finish");
        foreach (GameObject missd in missed) 
        {
            Destroy (missd);
        }
        // The stored best is read again so that a record saved elsewhere is not overwritten by a
        // lower score.
        bestScore = PlayerPrefs.GetInt ("FoodDropBest", 0);
        
        if (actualScore > bestScore)
        {
            PlayerPrefs.SetInt ("FoodDropBest", actualScore);
            bestScore = actualScore;
        }

        _GameOverBestScore.text = bestScore.ToString();
        _GameOverScore.text = getScore().ToString();
        _GameOverEarnedCoins.text = earnedCoins.ToString();
        Invoke("OnLose", 0.5f);
    }
    
    public void onPlay()
    {
        // Stats from the round just finished are applied before the counters are zeroed below; on
        // the first play all counters are still zero.
        modifyStats ();
        // The first branch leaves the start screen and the second leaves the game-over screen; in
        // both, the HUD is swapped and the counters are reset.
        if (!started) {
            started = true;
            paused = false;
            Time.timeScale = 1;
            Pet.SetActive(true);
            _hud.SetActive (false);
            _startHud.SetActive (false);
            _ingameHud.SetActive (true);
            
            actualScore = 0;
            earnedCoins = 0;
            missedFood = 0;
        }
        if (started && gameOver) {
            gameOver = false;
            paused = false;
            Time.timeScale = 1;
            Pet.SetActive(true);
            _hud.SetActive (false);
            _gameOverHud.SetActive (false);
            _ingameHud.SetActive (true);
            
            actualScore = 0;
            earnedCoins = 0;
            missedFood = 0;
        }

        _scoreNumber.text = actualScore.ToString ();
        _maxMissedNumber.text = "/" + maxMissed.ToString ();
        _missedNumber.text = missedFood.ToString ();
        _coinsNumber.text = earnedCoins.ToString ();

    }
    
    /// <summary>
    /// Each call toggles between paused and playing and tells the ad library whether the player is
    /// in game or has left it.
    /// </summary>
    public void onPause()
    {
        if (!paused) {
            paused = true;
            Time.timeScale = 0.0001f;
            _hud.SetActive (true);
            _pauseHud.SetActive (true);
            _ingameHud.SetActive(false);
            BxAds.GetInstance ().ExitGame ();
        } else if (paused) {
            paused = false;
            Time.timeScale = 1;
            _hud.SetActive (false);
            _pauseHud.SetActive (false);
            _ingameHud.SetActive(true);
            BxAds.GetInstance().EnterGame();

        }
    }

    public int GetMaxMissed(){
        return maxMissed;
    }

    public int GetGameOverCause(){
        return gameOverCause;
    }

    /// <summary>
    /// Adds the coins to the store and zeroes them, so a later call cannot add the same coins
    /// twice. Experience uses integer division, while fun and fat divide by floats. For example, a
    /// score of 10 with 4 points per experience point gives 2 experience.
    /// </summary>
    private void modifyStats()
    {
        MyStore.Instance.FindCurrency("coin").Stock += earnedCoins;
        earnedCoins = 0;
        int exp = actualScore / scoreToExp;
        Configuration.Instance.addExp(exp);
        float fun = actualScore / scoreToFun;
        Configuration.Instance.addFun(fun);
        float fat = actualScore / scoreToFat;
        Configuration.Instance.reductFat(fat);
    }

    private void OnDestroy()
    {
        BxAds.GetInstance().RemoveListener(this);
        // Coins still held when the object is destroyed are saved here.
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

    /// <summary>
    /// Runs half a second after onGameOver through Invoke, so the lose ad is requested only after
    /// the game-over screen is set up.
    /// </summary>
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

    /// <summary>
    /// Shows the buttons hidden by onGameOver. The video offer appears, and the coin icon moves to
    /// its video position, only when rewarded ads are enabled in the configuration and one is
    /// ready.
    /// </summary>
    public void onAdLoseClosed()
    {
        _gameOverButtons.SetActive(true);
        _baseHudButtons.SetActive(true);

        if (Configuration.Instance.getShowRewardedAds())
        {
            if (BxAds.GetInstance().IsRewardedAdAvailableToShow())
            {
                _VideoAvailable.SetActive(true);
                _earnedCoinsIcon.transform.position = _coinsPosVideo.position;
            }
        }
    }

    public void onAdExitClosed()
    {

    }

    public void onAdRewardedClosed()
    {

        // Reward coins are added to the round's coins, which modifyStats then adds to the store.
        earnedCoins += Common.CoinsRewarded;
        _GameOverEarnedCoins.text = earnedCoins.ToString();
        _earnedCoinsIcon.transform.position = _coinsPosNoVideo.position;
        _VideoAvailable.SetActive(false);
    }
    public void ShowRewardedAds()
    {
        // The reward amount is set before the ad is shown so the ad library knows what it grants.
        BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
        BxAds.GetInstance().ShowRewardedAd();
    }
}
