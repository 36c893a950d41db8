/*
 * Keeps the pet's state in one lazily created instance. Six stats (hungry, health, fun, energy,
 * clean, fat) are floats that every setter, add and reduct method also writes to PlayerPrefs; the
 * getters read only the in-memory fields. Add methods clamp at 1 and grow the stored "exp"
 * counter, and reduct methods clamp at 0. Overeating turns surplus hunger into fat, and reducing
 * hunger burns fat first. Pet state and UI flags stay in memory, while sound and input mode live
 * only in PlayerPrefs.
 */
using UnityEngine;
using BxLib;
using Parse;

public class Configuration{	
	
	private static Configuration g_instance;	

	private eScene _scene;
	
	private ePetState _petState;
	private ePetState _lastPetState;

	private bool ShowQuit;
	public bool _ShowRewardedAds;
	public bool _StoreInap;
	
	private bool moveEyes = true;

	private bool _canDragScene = true;

	private float _Hungry;
	private float _Health;
	private float _Fun;
	private float _Energy;
	private float _Clean;
	private float _Fat;
	private int _percentageExp;
	private int _level;

	public static Configuration Instance {
		get {
			if (g_instance == null) {
				g_instance = new Configuration();
			}
			return g_instance;
		}
	}

	public void setShowRewardedAds(bool pValue){
		_ShowRewardedAds = pValue;
	}

	public bool getShowRewardedAds(){
		return _ShowRewardedAds;
	}

	public void setStoreInap(bool pValue){
		_StoreInap = pValue;
	}

	public bool getStoreInap(){
		return _StoreInap;
	}

	public void setMoveEyes(bool pValue){
		moveEyes = pValue;
	}

	public bool getMoveEyes(){
		return moveEyes;
	}

	public void setShowQuit(bool pValue){
		ShowQuit = pValue;
	}

	public bool getShowQuit(){
		return ShowQuit;
	}

	public void resetGame(){
		PlayerPrefs.DeleteAll();
	}
	
	public eInputMode getInputMode(){
		return (eInputMode)PlayerPrefs.GetInt("InputMode",(int)eInputMode.buttons);
	}
	
	public void setInputMode(eInputMode pMode){
		PlayerPrefs.SetInt("InputMode",(int)pMode);
	}
	
	public bool changeSound(){
		bool isActive = !getSound();
		PlayerPrefs.SetInt("Sound",(isActive ? 1 : 0));
		return isActive;
	}
	
	public bool getSound(){
		return PlayerPrefs.GetInt("Sound",1) == 1 ? true : false;
	}
	
	public bool getLoginLeaderboardShowed(){
		return PlayerPrefs.GetInt("LoginLeaderboardShowed",0) == 1 ? true : false;
	}
	
	public void setLoginLeaderboardShowed(){
		PlayerPrefs.SetInt("LoginLeaderboardShowed",1);
	}
	
	public eScene getScene(){
		return _scene;
	}
	
	public void setScene(eScene pScene){
		_scene = pScene;
		PlayerPrefs.SetInt("Room",(int)pScene);
	}
	
	public ePetState getPetState(){
		return _petState;
	}
	
	/// <summary>
	/// Calls with the current state change nothing. The outgoing state is remembered only when it
	/// is not Happy: going A to Happy to B leaves _lastPetState at A, so setPreviousPetState
	/// restores A.
	/// </summary>
	public void setPetState(ePetState pPetState){
		if(pPetState != _petState){
			if(_petState != ePetState.Happy){
				_lastPetState = _petState;
			}
		
			_petState = pPetState;
		}
	}
	
	public void setPreviousPetState(){
		_petState = _lastPetState;
	}
	
	public float getHungry(){
		return _Hungry;
	}
	
	public float getFat(){
		return _Fat;
	}
	
	public float getHealth(){
		return _Health;
	}
	
	public float getFun(){
		return _Fun;
	}
	
	public float getEnergy(){
		return _Energy;
	}
	
	public float getClean(){
		return _Clean;
	}
	
	public void setHungry(float pHungry){
		_Hungry = pHungry;
		PlayerPrefs.SetFloat("Hungry",_Hungry);
	}

	public void setClean(float pClean){
		
		_Clean = pClean;
		PlayerPrefs.SetFloat("Clean",_Clean);		
	}
	
	public void setHealth(float pHealth){
		_Health = pHealth;
		PlayerPrefs.SetFloat("Health",_Health);

	}
	
	public void setFun(float pFun){
		_Fun = pFun;
		PlayerPrefs.SetFloat("Fun",_Fun);
	}
	
	public void setEnergy(float pEnergy){
		_Energy = pEnergy;
		PlayerPrefs.SetFloat("Energy",_Energy);
	}

	public void setFat(float pFat){
		_Fat = pFat;
		PlayerPrefs.SetFloat("Fat",_Fat);
	}
	
	/// <summary>
	/// Surplus past 1 becomes fat, replacing any earlier fat and capped at 0.2. For example, hungry
	/// 0.9 plus 0.4 gives 1.3, so fat is 0.3, capped to 0.2, and hungry is set to 1. Experience
	/// still grows by the truncated amount times 100, here 40, even when hunger was already full.
	/// </summary>
	public void addHungry(float pHungry){
		_Hungry += pHungry;
		if(_Hungry > 1f){
			_Fat = _Hungry - 1f;
			if(_Fat > 0.2f){
				_Fat = 0.2f;
			}
			PlayerPrefs.SetFloat("Fat",_Fat);
			_Hungry = 1f;
		}
		
		int exp = PlayerPrefs.GetInt("exp",0);
		exp += (int)(pHungry * 100);
		PlayerPrefs.SetInt("exp",exp);

		PlayerPrefs.SetFloat("Hungry",_Hungry);

		//Evalua si hay que mostrar una caca por comer demas
		float _cleanHungry = PlayerPrefs.GetFloat("poopHungry",0f) + pHungry;
		PlayerPrefs.SetFloat("poopHungry",_cleanHungry);
		
		// Eaten amounts accumulate in "poopHungry"; once the total reaches 0.55, "cantPoop" grows
		// by one and the total restarts at 0. Feeding 0.3 twice reaches 0.6 and adds one, and the
		// extra 0.05 is dropped.
		if(_cleanHungry >= 0.55f){
			int tries = PlayerPrefs.GetInt("cantPoop",0);
			PlayerPrefs.SetInt("cantPoop",tries + 1);
			PlayerPrefs.SetFloat("poopHungry",0f);
		}
		
	}
	
	/// <summary>
	/// Experience is granted only when the result stays at or below 1: clean 0.8 plus 0.3 clamps to
	/// 1 and adds nothing, while 0.5 plus 0.3 adds 30.
	/// </summary>
	public void addClean(float pClean){

		_Clean += pClean;
		if(_Clean > 1f){
			_Clean = 1f;
		}else{
			int exp = PlayerPrefs.GetInt("exp",0);
			exp += (int)(pClean * 100);
			PlayerPrefs.SetInt("exp",exp);
		}

		PlayerPrefs.SetFloat("Clean",_Clean);
	}
	
	public void addHealth(float pHealth){
		_Health += pHealth;
		if(_Health > 1f){
			_Health = 1f;
		}
		
		int exp = PlayerPrefs.GetInt("exp",0);
		exp += (int)(pHealth * 100);
		PlayerPrefs.SetInt("exp",exp);

		PlayerPrefs.SetFloat("Health",_Health);

	}
	
	public void addFun(float pFun){
		//Check que pFun no supera a 100
		if(pFun > 1f){
			pFun = 1f;
		}
		_Fun += pFun;
		if(_Fun > 1f){
			_Fun = 1f;
		}
		
		// Experience uses the capped pFun, not the amount actually gained: fun 0.9 plus 0.5 ends
		// at 1 yet still adds 50.
		int exp = PlayerPrefs.GetInt("exp",0);
		exp += (int)(pFun * 100);
		PlayerPrefs.SetInt("exp",exp);

		PlayerPrefs.SetFloat("Fun",_Fun);

	}
	
	public void addEnergy(float pEnergy){
		//Check que pEnergy no supera a 100
		if(pEnergy > 1f){
			pEnergy = 1f;
		}
		
		_Energy += pEnergy;
		if(_Energy > 1f){
			_Energy = 1f;
		}
		
		int exp = PlayerPrefs.GetInt("exp",0);
		exp += (int)(pEnergy * 100);
		PlayerPrefs.SetInt("exp",exp);

		PlayerPrefs.SetFloat("Energy",_Energy);

	}
	
	/// <summary>
	/// Adds only while the stored "level" is below 30, with a missing key read as 0; the add
	/// methods above write "exp" without this check.
	/// </summary>
	public void addExp(int pExp){
		if(PlayerPrefs.GetInt("level") < 30){
			int exp = PlayerPrefs.GetInt("exp",0);
			exp += pExp;
			
			PlayerPrefs.SetInt("exp",exp);
		}
	}

	public void setPercentageExp(int pExp){
		_percentageExp = pExp;
	}

	public int getPercentageExp(){
		return _percentageExp;
	}

	/// <summary>
	/// With fat at exactly 0, hunger drops and clamps at 0. Otherwise fat drops first and any
	/// shortfall comes out of hunger: fat 0.1 reduced by 0.3 reaches -0.2, so hunger loses 0.2 and
	/// fat is reset to 0.
	/// </summary>
	public void reductHungry(float pHungry){
		if(_Fat == 0){
			_Hungry -= pHungry;
			if(_Hungry < 0){
				_Hungry = 0;
			}
			PlayerPrefs.SetFloat("Hungry",_Hungry);
		}else{
			_Fat -= pHungry;
			if(_Fat < 0){
				_Hungry += _Fat;
				_Fat = 0;
				if(_Hungry < 0){
					_Hungry = 0;
				}
			}
			PlayerPrefs.SetFloat("Hungry",_Hungry);
			PlayerPrefs.SetFloat("Fat",_Fat);
		}
	}
	
	public void reductFat(float pFat){
		_Fat -= pFat;
		if(_Fat < 0f){
			_Fat = 0f;
		}
		PlayerPrefs.SetFloat("Fat",_Fat);
	}
	
	public void reductClean(float pClean){
		_Clean -= pClean;
		if(_Clean < 0){
			_Clean = 0;
		}
		PlayerPrefs.SetFloat("Clean",_Clean);
	}
	
	public void reductHealth(float pHealth){
		_Health -= pHealth;
		if(_Health < 0){
			_Health = 0;
		}
		PlayerPrefs.SetFloat("Health",_Health);
	}

	public void reductFun(float pFun){
		_Fun -= pFun;
		if(_Fun < 0){
			_Fun = 0;
		}
		PlayerPrefs.SetFloat("Fun",_Fun);
	}
	
	public void reductEnergy(float pEnergy){
		_Energy -= pEnergy;
		if(_Energy < 0){
			_Energy = 0;
		}
		PlayerPrefs.SetFloat("Energy",_Energy);
	}

	public void setCanDrag(bool pValue){
		_canDragScene = pValue;
	}

	public bool canDrag(){
		return _canDragScene;
	}
	
	void OnDestroy() {
	}
	
}
