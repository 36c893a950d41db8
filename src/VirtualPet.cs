/*
 * Drives the on-screen pet. It keeps five need values plus fat, level and experience in
 * PlayerPrefs, moves them according to elapsed clock time, and derives a mood state that picks the
 * looping animation. Start loads the saved values and pushes them into the Configuration
 * singleton. It then charges the time spent away and dresses the pet from what MyStore reports as
 * equipped. Each frame, Update reads input, advances the stats, refreshes the animation and checks
 * for a level-up, in that order. Configuration holds the live stat values and the pet state, and
 * this class copies them back into its own fields after every tick.
 */
using UnityEngine;
using System;
using BxLib.BxAds;
using BxLib.BxData.Extension;

/// <summary>
/// Expects an AudioSource on the same GameObject, a VirtualPetGame somewhere in the scene, and the
/// Configuration and MyStore singletons to be available before Start runs.
/// </summary>
public class VirtualPet : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    /// <summary>
    /// A copy of the Configuration state taken at the start of each frame, so it can be watched in
    /// the inspector; assigning it here does not change the pet.
    /// </summary>
    [SerializeField] private ePetState _petState;
    /// <summary>
    /// Need values start at 1 on a fresh save; setState compares them against fractions such as 0.3
    /// and 0.1, and nothing in this class clamps them.
    /// </summary>
    [SerializeField] private float _Hungry = 1;
    [SerializeField] private float _Health = 1;
    [SerializeField] private float _Fun = 1;
    [SerializeField] private float _Energy = 1;
    [SerializeField] private float _Clean = 1;
    [SerializeField] private GameObject _gordura;
    [SerializeField] private GameObject _edad;
    [SerializeField] private GameObject _shadow;
    [SerializeField] private Mouth _mouth;
    [SerializeField] private Eyes _eyeLeft;
    [SerializeField] private Eyes _eyeRight;
    /// <summary>
    /// Dirt overlay whose alpha setState drives from cleanliness.
    /// </summary>
    [SerializeField] private SpriteRenderer _mugre;
    /// <summary>
    /// This object and _curita are switched on only while health is below the sick threshold.
    /// </summary>
    [SerializeField] private GameObject _enfermedad;
    [SerializeField] private GameObject _curita;
    /// <summary>
    /// Widens _gordura on x by this amount, so 0.2 gives an x scale of 1.2.
    /// </summary>
    [SerializeField] private float _Fat;
    /// <summary>
    /// Multiplies every elapsed-time measurement; 1 is real time, and 2 makes 120 real seconds
    /// count as the 240 needed for one hunger tick.
    /// </summary>
    [SerializeField] private float accStatsController = 1;
    /// <summary>
    /// When set, setState forces _petStateTest every frame instead of deriving the state from the
    /// stats.
    /// </summary>
    [SerializeField] private bool _testStates;
    [SerializeField] private ePetState _petStateTest;

    /// <summary>
    /// The moment each stat's current decay period began. Each is saved under a "DateTime..." key
    /// and moved to now whenever that stat ticks.
    /// </summary>
    private DateTime _StartTimeHungry;
    private DateTime _StartTimeFun;
    private DateTime _StartTimeHealth;
    private DateTime _StartTimeEnergy;
    private DateTime _StartTimeClean;

    private ePetState _lastState;
    /// <summary>
    /// Loaded from PlayerPrefs in Start; setLevel raises it one step at a time, up to 30.
    /// </summary>
    [SerializeField] private int _level;
    [SerializeField] private int _exp;
    /// <summary>
    /// Percentage through the current level; it can pass 100 on the frame a level-up happens.
    /// </summary>
    [SerializeField] private float _levelPercentage;
    /// <summary>
    /// Seconds accumulated by setState while the state is Eat or Happy; setLaugh resets it to 0.
    /// </summary>
    private float dtRisa;

    /// <summary>
    /// Fixed SpriteRenderer slots that the create methods fill by copying sprites and colours; no
    /// accessory object is instantiated.
    /// </summary>
    [SerializeField] private Transform _hairPosition;
    [SerializeField] private Transform _hatPosition;
    [SerializeField] private Transform _glassesPosition;
    [SerializeField] private Transform _clothesPosition;
    [SerializeField] private Transform _customPosition;
    [SerializeField] private Transform _moustachesPosition;
    /// <summary>
    /// A separate slot used only by Moustache14.
    /// </summary>
    [SerializeField] private Transform _moustacheAmishPosition;
    [SerializeField] private Transform _eyelashPosition;
    /// <summary>
    /// Its Animator must have an "addCoin" state.
    /// </summary>
    [SerializeField] private GameObject _coin;

    private VirtualPetGame _game;
    private PrefabsList _prefabs;
    /// <summary>
    /// Set when a press lands on the pet and consumed on release, so a laugh needs both the press
    /// and the release over the pet.
    /// </summary>
    private bool canReirse;

    //Sound
    [SerializeField] private AudioSource _aud;
    /// <summary>
    /// All of these clips share one AudioSource, so starting any clip cuts off the one that is
    /// already playing.
    /// </summary>
    [SerializeField] private AudioClip _scrunch;
    [SerializeField] private AudioClip _sayNo;
    [SerializeField] private AudioClip _laugh;
    [SerializeField] private AudioClip _laugh2;
    [SerializeField] private AudioClip _coinAud;
    [SerializeField] private AudioClip _sayJump;
    [SerializeField] private AudioClip _sayDrink;
    [SerializeField] private AudioClip _sayDrinkPotion;
    [SerializeField] private AudioClip _sayCry1;
    [SerializeField] private AudioClip _sayCry2;
    [SerializeField] private AudioClip _levelUp;

    /// <summary>
    /// The order matters: the stats must be loaded before setStats pushes them into Configuration,
    /// setStats must run before the offline catch-up, _prefabs must be set before any create call,
    /// and _level must be set before setEdad.
    /// </summary>
    void Start()
    {
        // Overwrites whatever AudioSource was assigned in the inspector with the one on this
        // GameObject.
        _aud = GetComponent<AudioSource>(); 
        // Starting in Idle keeps setState out of its Eat/Happy branch, so the first tick derives
        // the mood from the stats.
        Configuration.Instance.setPetState(ePetState.Idle);

        _game = FindObjectOfType<VirtualPetGame>();
        _prefabs = _game.getPrefablist();

        // The defaults give a first run full needs and no fat.
        _Hungry = PlayerPrefs.GetFloat("Hungry", 1);
        _Health = PlayerPrefs.GetFloat("Health", 1);
        _Fun = PlayerPrefs.GetFloat("Fun", 1);
        _Energy = PlayerPrefs.GetFloat("Energy", 1);
        _Clean = PlayerPrefs.GetFloat("Clean", 1);
        _Fat = PlayerPrefs.GetFloat("Fat", 0);
        setStats();

        _level = PlayerPrefs.GetInt("level", 1);
        _exp = PlayerPrefs.GetInt("exp", 0);
        // Charges the time since the saved start times before the first frame, using the same
        // thresholds as StatsConstroller.
        setAtributInitial();
        createHair();
        createGlasses();
        createClothe();
        createMoustache();
        createCustom();
        createEyelashes();
        setEdad();
    }

    /// <summary>
    /// Hair takes priority over a hat, so only one headpiece is ever shown. Like every create
    /// method here, it is public and rebuilds its slot from the current store state each time it is
    /// called.
    /// </summary>
    public void createHair()
    {
        MyStore.ProductHair hairEquiped = MyStore.Instance.getHairEquiped();
        if (hairEquiped != null)
        {
            GameObject hair = _prefabs.getHair(hairEquiped._hairType);
            // Copies the sprite and colour from the prefab's own renderer onto the slot.
            _hairPosition.GetComponent<SpriteRenderer>().sprite = hair.GetComponent<Hair>().getSprite().sprite;
            _hairPosition.GetComponent<SpriteRenderer>().color = hair.GetComponent<Hair>().getSprite().color;
            _hatPosition.GetComponent<SpriteRenderer>().sprite = null;
        }
        else
        {
            MyStore.ProductHat hatEquiped = MyStore.Instance.getHatEquiped();
            if (hatEquiped != null)
            {
                GameObject hat = _prefabs.getHat(hatEquiped._hatType);
                _hatPosition.GetComponent<SpriteRenderer>().sprite = hat.GetComponent<Hat>().getSprite().sprite;
                _hatPosition.GetComponent<SpriteRenderer>().color = hat.GetComponent<Hat>().getSprite().color;
                _hairPosition.GetComponent<SpriteRenderer>().sprite = null;
            }
            else
            {
                _hatPosition.GetComponent<SpriteRenderer>().sprite = null;
                _hairPosition.GetComponent<SpriteRenderer>().sprite = null;
            }
        }
    }
    public void createGlasses()
    {
        MyStore.ProductGlasses glassesEquiped = MyStore.Instance.getGlassesEquiped();
        if (glassesEquiped != null)
        {
            GameObject glasses = _prefabs.getGlasses(glassesEquiped._glassType);
            _glassesPosition.GetComponent<SpriteRenderer>().sprite = glasses.GetComponent<Glass>().getSprite().sprite;
            _glassesPosition.GetComponent<SpriteRenderer>().color = glasses.GetComponent<Glass>().getSprite().color;
        }
        else
        {
            _glassesPosition.GetComponent<SpriteRenderer>().sprite = null;
        }
    }
    public void createEyelashes()
    {
        MyStore.ProductEyelash eyeEquiped = MyStore.Instance.getEyelashesEquiped();
        if (eyeEquiped != null)
        {
            GameObject eye = _prefabs.getEyelash(eyeEquiped._eyelashType);
            _eyelashPosition.GetComponent<SpriteRenderer>().sprite = eye.GetComponent<Eyelashes>().getSprite().sprite;
            _eyelashPosition.GetComponent<SpriteRenderer>().color = eye.GetComponent<Eyelashes>().getSprite().color;
        }
        else
        {
            _eyelashPosition.GetComponent<SpriteRenderer>().sprite = null;
        }
    }
    public void createClothe()
    {
        MyStore.ProductClothes clothesEquiped = MyStore.Instance.getClotheEquiped();
        if (clothesEquiped != null)
        {
            GameObject clothes = _prefabs.getClothe(clothesEquiped._clotheType);
            _clothesPosition.GetComponent<SpriteRenderer>().sprite = clothes.GetComponent<Clothe>().getSprite().sprite;
            _clothesPosition.GetComponent<SpriteRenderer>().color = clothes.GetComponent<Clothe>().getSprite().color;
        }
        else
        {
            _clothesPosition.GetComponent<SpriteRenderer>().sprite = null;
        }
    }
    public void createCustom()
    {
        MyStore.ProductCustom customEquiped = MyStore.Instance.getCustomEquiped();
        if (customEquiped != null)
        {
            GameObject custom = _prefabs.getCustom(customEquiped._customType);
            _customPosition.GetComponent<SpriteRenderer>().sprite = custom.GetComponent<Custom>().getSprite().sprite;
            _customPosition.GetComponent<SpriteRenderer>().color = custom.GetComponent<Custom>().getSprite().color;
        }
        else
        {
            _customPosition.GetComponent<SpriteRenderer>().sprite = null;
        }
    }
    public void createMoustache()
    {
        MyStore.ProductMoustaches moustacheEquiped = MyStore.Instance.getMoustacheEquiped();
        if (moustacheEquiped != null)
        {
            GameObject moustache = _prefabs.getMoustache(moustacheEquiped._moustacheType);
            // Moustache14 is drawn in its own slot with a slightly narrowed x scale, and the
            // regular moustache slot is cleared.
            if(moustacheEquiped._moustacheType == eMoustaches.Moustache14)
            {
                // No other branch resets this scale, so it stays at 0.97 after a different
                // moustache is equipped.
                _moustacheAmishPosition.transform.localScale = new Vector3(0.97f, 1, 1);
                _moustacheAmishPosition.GetComponent<SpriteRenderer>().sprite = moustache.GetComponent<Moustach>().getSprite().sprite;
                _moustacheAmishPosition.GetComponent<SpriteRenderer>().color = moustache.GetComponent<Moustach>().getSprite().color;
                _moustachesPosition.GetComponent<SpriteRenderer>().sprite = null;
            }
            else
            {
                // Clears the special slot so that only one moustache shows.
                _moustacheAmishPosition.GetComponent<SpriteRenderer>().sprite = null;
                _moustachesPosition.GetComponent<SpriteRenderer>().sprite = moustache.GetComponent<Moustach>().getSprite().sprite;
                _moustachesPosition.GetComponent<SpriteRenderer>().color = moustache.GetComponent<Moustach>().getSprite().color;
            }
            
        }
        else
        {
            _moustachesPosition.GetComponent<SpriteRenderer>().sprite = null;
            _moustacheAmishPosition.GetComponent<SpriteRenderer>().sprite = null;
        }
    }
    /// <summary>
    /// From level 10 on, it shrinks _edad and lowers the pet, its shadow and the eye origins.
    /// Nothing reverses this, and repeated calls just set the same values again.
    /// </summary>
    private void setEdad()
    {
        if (_level > 9)
        {
            _edad.transform.localScale = new Vector3(0.95f, 0.95f, 1);
            transform.position = new Vector3(transform.position.x, -0.5f, transform.position.z);
            _shadow.transform.localPosition = new Vector3(_shadow.transform.localPosition.x, -0.4f, transform.localPosition.z);
            _eyeLeft.GetComponent<Eyes>().setOriginZero();
            _eyeRight.GetComponent<Eyes>().setOriginZero();
        }
    }
    /// <summary>
    /// This loads each stat's decay start time, or starts the clock now and saves it on first run
    /// or when the saved text does not read in the current culture (it was written in another).
    /// It must run before setAtributInitial, which measures the time away from these values.
    /// </summary>
    private void setStats()
    {
        // An empty default makes TryParse fail, which sends a first run into the branch that
        // starts the clock now.
        string StartTimeHungry = PlayerPrefs.GetString("DateTimeHungry", string.Empty);
        string StartTimeFun = PlayerPrefs.GetString("DateTimeFun", string.Empty);
        string StartTimeHealth = PlayerPrefs.GetString("DateTimeHealth", string.Empty);
        string StartTimeEnergy = PlayerPrefs.GetString("DateTimeEnergy", string.Empty);
        string StartTimeClean = PlayerPrefs.GetString("DateTimeClean", string.Empty);

        // Lógica de Hambre
        if (!DateTime.TryParse(StartTimeHungry, out _StartTimeHungry))
        {
            _StartTimeHungry = DateTime.Now;
            PlayerPrefs.SetString("DateTimeHungry", _StartTimeHungry.ToString());
        }

        // Lógica de Felicidad
        if (!DateTime.TryParse(StartTimeFun, out _StartTimeFun))
        {
            _StartTimeFun = DateTime.Now;
            PlayerPrefs.SetString("DateTimeFun", _StartTimeFun.ToString());
        }

        // Lógica de Salud
        if (!DateTime.TryParse(StartTimeHealth, out _StartTimeHealth))
        {
            _StartTimeHealth = DateTime.Now;
            PlayerPrefs.SetString("DateTimeHealth", _StartTimeHealth.ToString());
        }

        // Lógica de Energía
        if (!DateTime.TryParse(StartTimeEnergy, out _StartTimeEnergy))
        {
            _StartTimeEnergy = DateTime.Now;
            PlayerPrefs.SetString("DateTimeEnergy", _StartTimeEnergy.ToString());
        }

        // Lógica de Limpieza
        if (!DateTime.TryParse(StartTimeClean, out _StartTimeClean))
        {
            _StartTimeClean = DateTime.Now;
            PlayerPrefs.SetString("DateTimeClean", _StartTimeClean.ToString());
        }
        // From here on, Configuration holds the live values; the fields are refreshed from it by
        // updateStats.
        Configuration.Instance.setHungry(_Hungry);
        Configuration.Instance.setFun(_Fun);
        Configuration.Instance.setHealth(_Health);
        Configuration.Instance.setEnergy(_Energy);
        Configuration.Instance.setClean(_Clean);
        Configuration.Instance.setFat(_Fat);
    }

    /// <summary>
    /// Runs in the order input, stats, animation, level, so the cry check at the end still sees the
    /// state read at the start of the frame, before setState changed it.
    /// </summary>
    void Update()
    {
        _petState = Configuration.Instance.getPetState();

        leertouch();

        StatsConstroller();
        setAnimation();
        setLevel();
        // Range(0, 3500) yields 0 to 3499, so a sick pet cries with a 1-in-3500 chance per frame,
        // about once a minute at 60 frames a second.
        if (_petState == ePetState.Sick && UnityEngine.Random.Range(0, 3500) == 1)
        {
            if (PlayerPrefs.GetInt("Sound", 1) != 0)
            {
                if (UnityEngine.Random.Range(0, 2) == 1)
                    _aud.clip = _sayCry1;
                else
                    _aud.clip = _sayCry2;
                _aud.Play();
            }
        }
    }

    /// <summary>
    /// Charges the whole time away in one step per stat. The reduction is proportional to the
    /// elapsed time rather than a fixed 0.01, so after one hour away hunger drops by 3600/240 ×
    /// 0.01 = 0.15, fun by about 0.07, health by 0.04 and cleanliness by 0.12. If the device clock
    /// was set back, the elapsed time is negative, no threshold is crossed, and the stat stays
    /// frozen until the clock passes the saved time again.
    /// </summary>
    void setAtributInitial()
    {
        DateTime currDate = DateTime.Now;
        double result = (currDate - _StartTimeHungry).TotalSeconds * accStatsController;
        // The start time is reset only when a threshold is crossed, so shorter spans keep
        // accumulating toward the next tick.
        if (result > 240)
        {
            _StartTimeHungry = currDate;
            PlayerPrefs.SetString("DateTimeHungry", _StartTimeHungry.ToString());
            // The guard reads the field loaded from PlayerPrefs, while the reduction is applied to
            // the Configuration value.
            if (_Hungry > 0)
            {
                float quitarHambre = (float)(result / 240.0) * 0.01f;
                Configuration.Instance.reductHungry(quitarHambre);
            }
        }

        result = (currDate - _StartTimeFun).TotalSeconds * accStatsController;
        if (result > 510)
        {
            _StartTimeFun = currDate;
            PlayerPrefs.SetString("DateTimeFun", _StartTimeFun.ToString());
            if (_Fun > 0)
            {
                float quitarDiversion = (float)(result / 510.0) * 0.01f;
                Configuration.Instance.reductFun(quitarDiversion);
            }
        }

        result = (currDate - _StartTimeHealth).TotalSeconds * accStatsController;
        if (result > 900)
        {
            _StartTimeHealth = currDate;
            PlayerPrefs.SetString("DateTimeHealth", _StartTimeHealth.ToString());
            if (_Health > 0)
            {
                float quitarSalud = (float)(result / 900.0) * 0.01f;
                Configuration.Instance.reductHealth(quitarSalud);
            }
        }

        result = (currDate - _StartTimeEnergy).TotalSeconds * accStatsController;
        // Energy tests against 45 seconds first because the sleeping branch ticks that often,
        // while the waking branch waits for 300.
        if (result > 45)
        {
            // With the lights on, the pet drains energy while the game is closed, as if it were
            // awake. The bedroom saves "lighitOn" as 1 while its lights are off.
            if (PlayerPrefs.GetInt("lighitOn") == 0)
            {
                // With the lights on and between 45 and 300 seconds elapsed, nothing happens and
                // the clock keeps running.
                if (result > 300)
                {
                    _StartTimeEnergy = currDate;
                    PlayerPrefs.SetString("DateTimeEnergy", _StartTimeEnergy.ToString());
                    if (_Energy >= 0)
                    {
                        float quitarEna = (float)(result / 300.0) * 0.01f;
                        Configuration.Instance.reductEnergy(quitarEna);
                    }
                }
            }
            else
            {
                // With the lights off outside the bedroom, the energy clock is not reset, so the
                // whole span is credited once the pet is back in the bedroom.
                if (Configuration.Instance.getScene() == eScene.bedroom)
                {
                    // The lights-off branch only recovers energy in the bedroom.
                    if (PlayerPrefs.GetInt("lighitOn") == 1)
                    {
                        _StartTimeEnergy = currDate;
                        PlayerPrefs.SetString("DateTimeEnergy", _StartTimeEnergy.ToString());
                        if (_Energy >= 0)
                        {
                            // One hour away gives 3600/45 × 0.01 × 6 = 4.8, which the cap cuts to
                            // 1.0. Recovery stops at one full unit per catch-up.
                            float recuperarEne = (float)(result / 45 * 0.01f) * 6;

                            if (recuperarEne > 1)
                            {
                                recuperarEne = 1.0f;
                            }
                            Configuration.Instance.addEnergy(recuperarEne);
                        }
                    }
                }
            }
        }

        result = (currDate - _StartTimeClean).TotalSeconds * accStatsController;
        if (result > 300)
        {
            _StartTimeClean = currDate;
            PlayerPrefs.SetString("DateTimeClean", _StartTimeClean.ToString());
            if (_Clean > 0)
            {
                float quitarLimpieza = (float)(result / 300.0) * 0.01f;
                Configuration.Instance.reductClean(quitarLimpieza);
            }
        }

        _Fat = Configuration.Instance.getFat();
        // Fat is only read here, and its only visible effect is the x stretch of _gordura.
        _gordura.transform.localScale = new Vector3(1+_Fat,1,1);
        updateStats();
    }

    /// <summary>
    /// The per-frame version of the catch-up. During play each stat ticks just after crossing its
    /// threshold, so a step is about 0.01. Hunger loses that every 4 minutes, fun every 8.5, health
    /// every 15, and cleanliness and waking energy every 5. A sleeping pet gains about 0.06 energy
    /// every 45 seconds.
    /// </summary>
    void StatsConstroller()
    {
        // Lógica de Hambre
        DateTime currDate = DateTime.Now;
        double result = (currDate - _StartTimeHungry).TotalSeconds * accStatsController;
        if (result > 240)
        {
            _StartTimeHungry = currDate;
            PlayerPrefs.SetString("DateTimeHungry", _StartTimeHungry.ToString());
            if (_Hungry > 0)
            {
                float quitarHambre = (float)(result / 240.0) * 0.01f;
                Configuration.Instance.reductHungry(quitarHambre);
            }
        }

        // Lógica de Felicidad
        result = (currDate - _StartTimeFun).TotalSeconds * accStatsController;
        if (result > 510)
        {
            _StartTimeFun = currDate;
            PlayerPrefs.SetString("DateTimeFun", _StartTimeFun.ToString());
            if (_Fun > 0)
            {
                float quitarDiversion = (float)(result / 510.0) * 0.01f;
                Configuration.Instance.reductFun(quitarDiversion);
            }
        }

        // Lógica de Salud
        result = (currDate - _StartTimeHealth).TotalSeconds * accStatsController;
        if (result > 900)
        {
            _StartTimeHealth = currDate;
            PlayerPrefs.SetString("DateTimeHealth", _StartTimeHealth.ToString());
            if (_Health > 0)
            {
                float quitarSalud = (float)(result / 900.0) * 0.01f;
                Configuration.Instance.reductHealth(quitarSalud);
            }
        }

        // Lógica de Energía
        result = (currDate - _StartTimeEnergy).TotalSeconds * accStatsController;
        if (result > 45)
        {
            // This path checks the Sleep state, while the offline path checks the saved light
            // setting.
            if (Configuration.Instance.getPetState() != ePetState.Sleep)
            {
                if (result > 300)
                {
                    _StartTimeEnergy = currDate;
                    PlayerPrefs.SetString("DateTimeEnergy", _StartTimeEnergy.ToString());
                    if (_Energy >= 0)
                    {
                        float quitarEna = (float)(result / 300.0) * 0.01f;
                        Configuration.Instance.reductEnergy(quitarEna);
                    }
                }
            }
            else
            {
                _StartTimeEnergy = currDate;
                PlayerPrefs.SetString("DateTimeEnergy", _StartTimeEnergy.ToString());
                if (_Energy >= 0)
                {
                    // With about 45 elapsed seconds, this gives 0.01, which becomes 0.06 after the
                    // ×6. Unlike the offline path, nothing caps it.
                    float recuperarEne = (float)(result / 45.0) * 0.01f;
                    Configuration.Instance.addEnergy(recuperarEne * 6);
                }
            }
        }

        // Lógica de Limpieza
        result = (currDate - _StartTimeClean).TotalSeconds * accStatsController;
        if (result > 300)
        {
            _StartTimeClean = currDate;
            PlayerPrefs.SetString("DateTimeClean", _StartTimeClean.ToString());
            if (_Clean > 0)
            {
                float quitarLimpieza = (float)(result / 300.0) * 0.01f;
                Configuration.Instance.reductClean(quitarLimpieza);

                // Each cleanliness tick also adds its step to the saved "poop" amount. Only this
                // in-play path does so, not the offline catch-up.
                float poopAmount = PlayerPrefs.GetFloat("poop", 0) + quitarLimpieza;

                PlayerPrefs.SetFloat("poop", poopAmount);
                // The check adds the step a second time to the local copy only. With steps of
                // about 0.01, the "cantPoop" counter goes up roughly every ninety ticks, and the
                // saved amount then restarts at 0.
                poopAmount += quitarLimpieza;
                if (poopAmount >= 0.9)
                {
                    int pooped = PlayerPrefs.GetInt("cantPoop", 0);
                    PlayerPrefs.SetInt("cantPoop", pooped+1);
                    PlayerPrefs.SetFloat("poop", 0);                    
                }
            }
        }

        _Fat = Configuration.Instance.getFat();
        _gordura.transform.localScale = new Vector3(1 + _Fat, 1, 1);
        updateStats();
    }

    /// <summary>
    /// Pulls the values Configuration now holds back into the fields, and only then reevaluates the
    /// state, so setState sees the values after this tick.
    /// </summary>
    private void updateStats()
    {
        _Hungry = Configuration.Instance.getHungry();
        _Fun = Configuration.Instance.getFun();
        _Health = Configuration.Instance.getHealth();
        _Energy = Configuration.Instance.getEnergy();
        _Clean = Configuration.Instance.getClean();
        setState();
       
    }

    /// <summary>
    /// Eat and Happy are left for their own animations to finish; every other state, except Sleep
    /// in the bedroom, is recomputed each frame from the stats.
    /// </summary>
    private void setState()
    {
        if (_testStates == false)
        {
            eScene escene = Configuration.Instance.getScene();            
            ePetState c_state = Configuration.Instance.getPetState();
            if (c_state == ePetState.Eat || c_state == ePetState.Happy)
            {
                // Because the state here is Eat or Happy, never Sleep, this test always passes.
                if (escene != eScene.bedroom || (escene == eScene.bedroom && c_state != ePetState.Sleep))
                {
                    dtRisa += Time.deltaTime;
                    // Once the laugh has played back into one of the idle loops and more than 0.3
                    // s have passed, Happy hands back to the state saved by Configuration. Eat is
                    // not released here.
                    if ((_animator.GetCurrentAnimatorStateInfo(0).IsName("Respira")
                    || _animator.GetCurrentAnimatorStateInfo(0).IsName("Idle aburrido")
                    || _animator.GetCurrentAnimatorStateInfo(0).IsName("Idle enfermo")
                    || _animator.GetCurrentAnimatorStateInfo(0).IsName("Idle suenio")) && c_state == ePetState.Happy
                )                
                {
                    if (dtRisa > 0.3f)
                    {
                        Configuration.Instance.setPreviousPetState();
                    }
                }
                }
            }
            else
            {
                // Sleep persists only in the bedroom; in any other scene, the stat priority below
                // overrides it.
                if (escene != eScene.bedroom || (escene == eScene.bedroom && c_state != ePetState.Sleep))
                {
                    // The first match wins: health under 0.1 makes the pet Sick, then hunger under
                    // 0.3 Hungry, fun under 0.2 Sad, and energy under 0.2 Tired; otherwise it is
                    // Idle. With 0.05 health and 0.1 hunger, the pet is Sick.
                    if (_Health < 0.1f)
                    {
                        Configuration.Instance.setPetState(ePetState.Sick);
                        _curita.SetActive(true);
                        _enfermedad.SetActive(true);
                    }
                    else
                    {
                        // The sick props are switched off only when this branch runs, so they stay
                        // as they are while the pet eats, laughs or sleeps in the bedroom.
                        _curita.SetActive(false);
                        _enfermedad.SetActive(false);
                        if (_Hungry < 0.3f)
                        {
                            Configuration.Instance.setPetState(ePetState.Hungry);
                        }
                        else
                        {
                            if (_Fun < 0.2f)
                            {
                                Configuration.Instance.setPetState(ePetState.Sad);
                            }
                            else
                            {
                                if (_Energy < 0.2)
                                {
                                    Configuration.Instance.setPetState(ePetState.Tired);
                                }
                                else
                                {
                                    Configuration.Instance.setPetState(ePetState.Idle);
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Configuration.Instance.setPetState(_petStateTest);
        }
        // Dirt alpha is 1 − 8 × clean: 0.1 gives 0.2, 0.05 gives 0.6, and 0 gives 1. The formula
        // is positive only below 0.125, and at 0.2 or above alpha is set to 0.
        if (_Clean < 0.2f)
        {
            Color colorMugre = new Color(_mugre.color.r, _mugre.color.g, _mugre.color.b, (1 - (_Clean * 8)));
            _mugre.color = colorMugre;
        }
        else
        {
            Color colorMugre = new Color(_mugre.color.r, _mugre.color.g, _mugre.color.b, 0);
            _mugre.color = colorMugre;
        }
    }

    /// <summary>
    /// A mouse press feeds both the empty OnPointerDown and OnPointerBegan, and the release feeds
    /// OnPointerEnd. Touches forward only their Began phase.
    /// </summary>
    void leertouch() 
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 position = Input.mousePosition;
            OnPointerDown(position);
            OnPointerBegan(position);
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 position = Input.mousePosition;
            OnPointerEnd(position);
        }

        foreach (Touch touch in Input.touches)
        {
            Vector3 position = Vector3.zero;
            position.x = touch.position.x;
            position.y = touch.position.y;

            if (touch.phase == TouchPhase.Began)
            {
                OnPointerBegan(position);
            }
        }
    }

    void OnPointerDown(Vector3 pPosition)
    {
    }

    public void setAnimaitonEnd()
    {

    }

    /// <summary>
    /// Raycasts only through the camera named "Main Camera", using a 2D ray 20 units long. A press
    /// on an object tagged "Pet" arms the laugh and disables dragging, unless the pet is asleep or
    /// "Risa" is already playing.
    /// </summary>
    void OnPointerBegan(Vector3 position)
    {
        if (Configuration.Instance.getPetState() != ePetState.Sleep)
        {
            foreach (Camera camera in Camera.allCameras)
            {
                if (camera.name == "Main Camera")
                {
                        Ray ray = camera.ScreenPointToRay(position);
                        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                        if (hit)
                        {
                            GameObject obj = hit.transform.gameObject;
                            if (obj.tag == "Pet")
                            {
                                if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Risa"))
                                {
                                    canReirse = true;
                                    Configuration.Instance.setCanDrag(false);
                                }
                            }
                        }
                }
            }
        }
    }

    void OnPointerEnd(Vector3 position)
    {
        // Dragging is restored before the sleep check, so a pet that fell asleep between press and
        // release does not leave dragging turned off.
        if (canReirse)
        {
            Configuration.Instance.setCanDrag(true);                
        }
        if (Configuration.Instance.getPetState() != ePetState.Sleep)
        {
            foreach (Camera camera in Camera.allCameras)
            {
                if (camera.name == "Main Camera")
                {
                    Ray ray = camera.ScreenPointToRay(position);
                    RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                    if (hit)
                    {
                        GameObject obj = hit.transform.gameObject;
                        if (obj.tag == "Pet")
                        {
                            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Risa"))
                            {
                                ePetState estado = Configuration.Instance.getPetState();
                                // A hungry pet does not laugh, and canReirse stays set in that
                                // case.
                                if (canReirse && estado != ePetState.Hungry)
                                {
                                    setLaugh();
                                    canReirse = false;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public Mouth getMouth()
    {
        return _mouth;
    }

    /// <summary>
    /// Eating and sick pets ignore the tap. Otherwise the pet switches to Happy, plays "Risa",
    /// gains 0.07 fun, and with one chance in six (Range(0, 6) == 1) adds one coin with its
    /// animation.
    /// </summary>
    void setLaugh()
    {
        ePetState estado = Configuration.Instance.getPetState();
        if (estado != ePetState.Eat && estado != ePetState.Sick)
        {
            dtRisa = 0;
            // Saved in the field, while the return after the laugh goes through
            // Configuration.setPreviousPetState.
            _lastState = Configuration.Instance.getPetState();
            Configuration.Instance.setPetState(ePetState.Happy);
            _animator.Play("Risa");
            _mouth.GetComponent<Mouth>().setMouth();
            int randCoinAnim = UnityEngine.Random.Range(0, 6);
            if (randCoinAnim == 1)
            {
                setCoinAnimation();
                MyStore.Instance.FindCurrency("coin").Stock += 1;
            }

            Configuration.Instance.addFun(0.07f);
            if (PlayerPrefs.GetInt("Sound", 1) != 0)
            {
                if (UnityEngine.Random.Range(0, 2) == 1)
                    _aud.clip = _laugh;
                else
                    _aud.clip = _laugh2;
                _aud.Play();
            }
        }
    }

    /// <summary>
    /// Leaves the animator alone while any one-shot animation such as a laugh, eating or a jump is
    /// playing. Otherwise it starts the loop for the current state. Happy and Eat have no case, so
    /// their animations are never restarted from here.
    /// </summary>
    void setAnimation()
    {
        if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Risa"))
        {
            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("come"))
            {
                if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("depepa"))
                {
                    if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle salta"))
                    {
                        if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("dice no"))
                        {
                            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("traga"))
                            {
                                ePetState estado = Configuration.Instance.getPetState();

                                switch (estado)
                                {
                                    case ePetState.Idle:
                                        // Each frame has a 1-in-300 chance of firing the blink
                                        // trigger instead, which works out to about every 5
                                        // seconds at 60 frames a second. The loop is not restarted
                                        // while it or its blink variant is playing.
                                        if (UnityEngine.Random.Range(0, 300) != 1)
                                        {
                                            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Respira"))
                                            {
                                                if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Pestaneo"))
                                                {
                                                    _animator.Play("Respira");
                                                }
                                            }
                                        }

                                        else
                                        {
                                            _animator.SetTrigger("Pestaneo");
                                        }


                                        break;
                                    case ePetState.Sad:
                                        if (UnityEngine.Random.Range(0, 300) != 1)
                                        {
                                            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle aburrido"))
                                            {
                                                if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle aburrido pestanea"))
                                                {
                                                    _animator.Play("Idle aburrido");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _animator.SetTrigger("IdleAburridoPestanea");
                                        }
                                        break;
                                    case ePetState.Sick:
                                        if (UnityEngine.Random.Range(0, 300) != 1)
                                        {
                                            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle enfermo"))
                                            {
                                                if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle enfermo pestanea"))
                                                {
                                                    _animator.Play("Idle enfermo");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _animator.SetTrigger("IdleEnfermoPestanea");
                                        }
                                        break;
                                    // The tired loop has no blink variant.
                                    case ePetState.Tired:
                                        if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle suenio"))
                                        {
                                            _animator.Play("Idle suenio");
                                        }
                                        break;
                                    case ePetState.Hungry:
                                        if (UnityEngine.Random.Range(0, 300) != 1)
                                        {
                                            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("IdleHambre") || !_animator.GetCurrentAnimatorStateInfo(0).IsName("IdleHambreYSuenio"))
                                            {
                                                if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("IdleHambrePestanea"))
                                                {
                                                    // A hungry pet with energy of 0.09 or less uses the
                                                    // combined hungry-and-sleepy loop.
                                                    if (Configuration.Instance.getEnergy() > 0.09f)
                                                        _animator.Play("IdleHambre");
                                                    else
                                                        _animator.Play("IdleHambreYSuenio");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _animator.SetTrigger("IdleHambrePestanea");
                                        }
                                        break;
                                    case ePetState.Sleep:
                                        if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Sleep"))
                                        {
                                            _animator.Play("Sleep");
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Turning the mode on passes both eyes the Ball found in the scene, which can be null if there
    /// is none. Turning it off clears only the flag; the ball reference stays.
    /// </summary>
    public void setIsPlayroom(bool pValue)
    {
        if (pValue)
        {
            Ball _ball = FindObjectOfType<Ball>();
            _eyeLeft.setIsBall(pValue);
            _eyeRight.setIsBall(pValue);

            _eyeLeft.setBall(_ball);
            _eyeRight.setBall(_ball);
        }
        else
        {
            _eyeLeft.setIsBall(pValue);
            _eyeRight.setIsBall(pValue);
        }
    }

    /// <summary>
    /// Writes straight to PlayerPrefs; setLevel rereads "exp" every frame, so the new total is
    /// noticed on the next frame.
    /// </summary>
    private void addExp(int pExp)
    {
        
        Debug.Log("virtualpet: " + pExp);
        _exp = PlayerPrefs.GetInt("exp", 0);
        Debug.Log("virtualpet _exp: " + _exp);
        _exp += pExp;
        
        Debug.Log("virtualpet _exp += pExp: " + _exp);
        PlayerPrefs.SetInt("exp", _exp);
    }

    /// <summary>
    /// Runs every frame and can raise the level by at most one per frame, so a large experience
    /// gain climbs one level per frame until it catches up.
    /// </summary>
    private void setLevel()
    {
        _exp = PlayerPrefs.GetInt("exp", 0);
        float _nextLevel = 0;
        float _thisLevel = 0;
        float _levelRange = 0;
        float _levelProgress = 0;

        // Both formulas reduce to 100 × (level − 1)²: level 1 spans 0 to 100 experience, level 2
        // spans 100 to 400, and level 5 spans 1600 to 2500.
        _nextLevel = 100 * Mathf.Pow(_level + 1, 2) - 2 * (_level + 1) * 100 + 100;
        _thisLevel = 100 * Mathf.Pow(_level, 2) - 2 * (_level) * 100 + 100;

        // The comparison is strict, so exactly 100 experience still counts as level 1. Levels stop
        // at 30.
        if (_nextLevel < _exp && _level< 30)
        {
            _level+=1;
            setEdad();
            PlayerPrefs.SetInt("level", _level);
            // Reports one step to each of three incremental achievements on every level-up.
            BxAds.GetInstance().GPUnlockIncrementalAchievement(Achivement.Achievements.INCREMENTAL_ACHIEVEMENT_ID_UP_TO_LVL.ToString(), 1);
            BxAds.GetInstance().GPUnlockIncrementalAchievement(Achivement.Achievements.INCREMENTAL_ACHIEVEMENT_ID_UP_TO_LVL2.ToString(), 1);
            BxAds.GetInstance().GPUnlockIncrementalAchievement(Achivement.Achievements.INCREMENTAL_ACHIEVEMENT_ID_UP_TO_LVL3.ToString(), 1);
            
        
            // Only a newly created popup plays the level-up sound. If one is already open, it just
            // receives the new level.
            PopupLevelUp popup = FindObjectOfType<PopupLevelUp>();
            if (popup == null)
            {
                GameObject p = (GameObject)Instantiate(_prefabs.getPopupLevelup());
                p.transform.parent = transform.parent;
                // Moves the popup 25 units along negative z relative to the prefab's own position.
                p.transform.position = new Vector3(p.transform.position.x, p.transform.position.y, p.transform.position.z - 25);

                if (PlayerPrefs.GetInt("Sound", 1) != 0)
                {
                    _aud.clip = _levelUp;
                    _aud.Play();
                }
            }
            else
            {
                popup.setLevel(_level);
            }
        }

        // Uses the range computed before any increment on this frame. At level 1 with 120
        // experience, this gives 120; the next frame, at level 2, gives (120 − 100) × 100 / 300 =
        // 6 after truncation.
        _levelRange = _nextLevel - _thisLevel;
        _levelProgress = _exp - _thisLevel;
        _levelPercentage = (_levelProgress * 100) / _levelRange;
        Configuration.Instance.setPercentageExp((int)_levelPercentage);
    }

    /// <summary>
    /// Returns the value computed by the last setLevel call.
    /// </summary>
    public float getLevelPercentage()
    {
        return _levelPercentage;
    }

    /// <summary>
    /// Plays the coin animation and sound only; the coin itself is added by the caller, as setLaugh
    /// does.
    /// </summary>
    public void setCoinAnimation()
    {
        _coin.GetComponent<Animator>().Play("addCoin");
        if (PlayerPrefs.GetInt("Sound", 1) != 0)
        {
            _aud.clip = _coinAud;
            _aud.Play();
        }
    }

    public Animator getAnimator()
    {
        return _animator;
    }

    /// <summary>
    /// Like the other say methods, it plays only when the "Sound" preference is nonzero; a missing
    /// key counts as 1, so sound is on.
    /// </summary>
    public void sayEat()
    {
        if (PlayerPrefs.GetInt("Sound", 1) != 0)
        {
            _aud.clip = _scrunch;
            _aud.Play();
        }
    }

    public void sayNo()
    {
        if (PlayerPrefs.GetInt("Sound", 1) != 0)
        {
            _aud.clip = _sayNo;
            _aud.Play();
        }
    }

    public void sayJump()
    {
        if (PlayerPrefs.GetInt("Sound", 1) != 0)
        {
            _aud.clip = _sayJump;
            _aud.Play();
        }
    }

    public void sayDrink()
    {
        if (PlayerPrefs.GetInt("Sound", 1) != 0)
        {
            _aud.clip = _sayDrink;
            _aud.Play();
        }
    }

    public void sayDrinkPotion()
    {
        if (PlayerPrefs.GetInt("Sound", 1) != 0)
        {
            _aud.clip = _sayDrinkPotion;
            _aud.Play();
        } 
    }
}
