/*
 * Keeps the game's prefab and UI references in one persistent object and hands them out through
 * getter methods. Most getters return references set in the inspector. The item-catalog getters
 * (rooms, lamps, plants, foods, soaps, showers, pots, hairs, hats, glasses, eyelashes, clothes,
 * customs, moustaches, balls, backgrounds) work differently. On first use they load a prefab from
 * Resources, take its PrefabsList component, and copy that component's matching array into this
 * instance. They then scan the array for the element whose own component reports the requested
 * enum value. A static field per category records that the load has happened.
 */
using UnityEngine;

public class PrefabsList : MonoBehaviour {
	[SerializeField]
	private GameObject[]	Rooms;
	/// <summary>
	/// Static, so it is shared by every PrefabsList instance. Once any instance has loaded the room
	/// catalog, other instances skip the load and scan their own Rooms array. The other static
	/// "...PrefabList" fields follow the same rule for their categories.
	/// </summary>
	private static PrefabsList _RoomsPrefabList = null;

	[SerializeField]
	private GameObject[]	Lamps;
	private static PrefabsList _LampsPrefabList = null;

	[SerializeField]
	private GameObject[]	Plants;
	private static PrefabsList _PlantsPrefabList = null;

	[SerializeField]
	private GameObject[]	Foods;
	private static PrefabsList _FoodsPrefabList = null;

	[SerializeField]
	private GameObject[]	Soaps;
	private static PrefabsList _SoapsPrefabList = null;

	[SerializeField]
	private GameObject[]	Showers;
	private static PrefabsList _ShowersPrefabList = null;

	[SerializeField]
	private GameObject[]	Potas;
	private static PrefabsList _PotasPrefabList = null;

	[SerializeField]
	private GameObject[]	Balls;
	private static PrefabsList _BallsPrefabList = null;

	[SerializeField]
	private GameObject[]	Hairs;
	private static PrefabsList _HairsPrefabList = null;

	[SerializeField]
	private GameObject[]	Hats;
	private static PrefabsList _HatsPrefabList = null;

	[SerializeField]
	private GameObject[]	Glasses;
	private static PrefabsList _GlassesPrefabList = null;

	[SerializeField]
	private GameObject[]	Eyelashes;
	private static PrefabsList _EyelashesPrefabList = null;

	[SerializeField]
	private GameObject[]	Clothes;
	private static PrefabsList _ClothesPrefabList = null;

	[SerializeField]
	private GameObject[]	Customs;
	private static PrefabsList _CustomsPrefabList = null;

	[SerializeField]
	private GameObject[]	Moustaches;
	private static PrefabsList _MoustachesPrefabList = null;

	/// <summary>
	/// The fields from here down to Backgrounds have no static companion and no loading step. Their
	/// getters return whatever the inspector assigned, which may be null.
	/// </summary>
	[SerializeField]
	private GameObject[]	StoreCategoryButtons;

	[SerializeField]
	private GameObject		Poop;

	[SerializeField]
	private GuiHud			GUI;
	[SerializeField]
	private GameObject		GUIStats;
	[SerializeField]
	private VirtualPet		Pet;
	[SerializeField]
	private GameObject		GeneralStore;
	[SerializeField]
	private GameObject		MinigamesGUI;
	[SerializeField]
	private GameObject		InventoryFood;
	[SerializeField]
	private GameObject		InventoryPots;
	[SerializeField]
	private GameObject		InventoryClothes;
	[SerializeField]
	private GameObject		InventoryStoreIap;
	[SerializeField]
	private GameObject		_PopupLevelUP;
	[SerializeField]
	private GameObject		_PopupQuit;
	[SerializeField]
	private GameObject[]	BtnFoodsCategorys;
	[SerializeField]
	private GameObject[]	BtnClosetCategorys;
	[SerializeField]
	private GameObject[]	BtnBathroomCategorys;
	[SerializeField]
	private GameObject[]	MinigamesButtons;

	[SerializeField]
	private GameObject[]	Backgrounds;
	private static PrefabsList _BackgroundsPrefabList = null;

	[SerializeField]
	private GameObject		_ShadowFood;

	[SerializeField]
	private GameObject		_PopupFacebookLogin;
	[SerializeField]
	private GameObject		_PopupFacebookSharePhoto;
	[SerializeField]
	private GameObject		_PopupFacebookSendGift;
	[SerializeField]
	private GameObject		_PopupFacebookInviteFriends;
	[SerializeField]
	private GameObject		_mgGuiMg;	

	[SerializeField]
	private GameObject		_popupSendGiftSuccess;
	[SerializeField]
	private GameObject		_popupSendGiftFailed;

	[SerializeField]
	private GameObject		_popupTutorialSharePicture;

	[SerializeField]
	private GameObject		_popupRewardAd;

	[SerializeField]
	private GameObject		_popupRewardAdMinigames;


	// Use this for initialization
	void Start () {

		// Keeps this object, and every reference it holds, alive when a new scene loads, so code
		// in later scenes can still reach the same getters.
		DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update () {

	}

	/// <summary>
	/// Returns the room prefab whose Room component reports pRoom. Unlike the other lookups, it
	/// falls back to the first room instead of returning null.
	/// </summary>
	public GameObject getScene(eScene pRoom)
	{
		// Lazy load, repeated in every catalog getter. The first call reads the catalog from
		// Resources; later calls reuse the array already copied into this instance.
		if (_RoomsPrefabList == null) {
			// Resources.Load returns null when no asset exists at this path, so a missing
			// "RoomPrefabs" makes the GetComponent call below throw.
			GameObject newObject = (GameObject)Resources.Load ("RoomPrefabs") ;
			_RoomsPrefabList = newObject.GetComponent<PrefabsList> ();
			// Only the array reference is taken, so this instance and the loaded component share
			// the same array.
			this.Rooms = _RoomsPrefabList.Rooms;
		}
		// Default result when no room matches; an empty Rooms array throws here instead.
		GameObject returnRoom = Rooms [0];

		// The loop has no break, so a later match overwrites an earlier one. Example: Rooms =
		// [A(kitchen), B(bath), C(kitchen)]; asking for kitchen returns C, and asking for a type
		// none of them has returns A.
		foreach (GameObject room in Rooms) {

			// Every element must carry a Room component; an element without one makes this line
			// throw.
			if (room.GetComponent<Room>().getRoomType() == pRoom)
				returnRoom = room.gameObject;
		}

		return returnRoom;
	}

	public VirtualPet getPet() {
		return this.Pet;
	}

	public GameObject getPoop() {
		return this.Poop;
	}

	public GuiHud getGui() {
		return this.GUI;
	}

	public GameObject getGuiStats() {
		return this.GUIStats;
	}

	public GameObject getGeneralStore() {
		return this.GeneralStore;
	}

	public GameObject getMinigames() {
		return this.MinigamesGUI;
	}

	public GameObject getInventoryFood() {
		return this.InventoryFood;
	}

	public GameObject getInventoryPots() {
		return this.InventoryPots;
	}

	public GameObject getInventoryClothes() {
		return this.InventoryClothes;
	}

	public GameObject getInventoryStoreIAp() {
		return InventoryStoreIap;
	}

	public GameObject getLamp(eLamps pLamp)
	{
		if (_LampsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("LampPrefabs") ;
			_LampsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Lamps = _LampsPrefabList.Lamps;
		}
		// Unlike getScene, this and the other catalog lookups return null when nothing matches.
		// Callers must check before instantiating.
		GameObject returnLamp = null;
		foreach (GameObject lamp in Lamps) {

			if (lamp.GetComponent<Lamp>().getLampType() == pLamp)
				returnLamp = lamp;
		}
		return returnLamp;
	}

	public GameObject getPlant(ePlant pPlant)
	{
		if (_PlantsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("PlantPrefabs") ;
			_PlantsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Plants = _PlantsPrefabList.Plants;
		}
		GameObject returnPlant = null;
		foreach (GameObject plant in Plants) {

			if (plant.GetComponent<Plant>().getPlantType() == pPlant)
				returnPlant = plant;
		}
		return returnPlant;
	}

	public GameObject getFood(eFoods pFood)
	{
		if (_FoodsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("FoodPrefabs") ;
			_FoodsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Foods = _FoodsPrefabList.Foods;
		}
		GameObject returnFood = null;
		foreach (GameObject food in Foods) {

			if (food.GetComponent<Food>().getFoodType() == pFood)
				returnFood = food;
		}
			return returnFood;
	}

	/// <summary>
	/// Runs the same lazy load as getFood, so the count always describes the array that getFood
	/// searches.
	/// </summary>
	public int getFoodCont() {

		if (_FoodsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("FoodPrefabs") ;
			_FoodsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Foods = _FoodsPrefabList.Foods;
		}
		return Foods.Length;
	}

	public GameObject getSoaps(eSoaps pSoap)
	{
		if (_SoapsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("SoapPrefabs") ;
			_SoapsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Soaps = _SoapsPrefabList.Soaps;
		}
		GameObject returnSoap = null;
		foreach (GameObject soap in Soaps) {

			if (soap.GetComponent<Soap>().getSoapType() == pSoap)
				returnSoap = soap;
		}
		return returnSoap;
	}

	public GameObject getShowers(eShowers pShower)
	{
		if (_ShowersPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("ShowerPrefabs") ;
			_ShowersPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Showers = _ShowersPrefabList.Showers;
		}
		GameObject returnShower = null;
		foreach (GameObject shower in Showers) {

			if (shower.GetComponent<Shower>().getShowerType() == pShower)
				returnShower = shower;
		}
		return returnShower;
	}

	/// <summary>
	/// The Potas array is matched through each element's Pots component.
	/// </summary>
	public GameObject getPotas(ePotas pPots)
	{
		if (_PotasPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("PotasPrefabs") ;
			_PotasPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Potas = _PotasPrefabList.Potas;
		}
		GameObject returnPotas = null;
		foreach (GameObject potas in Potas) {

			if (potas.GetComponent<Pots>().getPotType() == pPots)
				returnPotas = potas;
		}
		return returnPotas;
	}

	/// <summary>
	/// Returns the number of pot prefabs after making sure the pot catalog is loaded; it is 0 if
	/// the loaded array is empty.
	/// </summary>
	public int getPotsCont() {

		if (_PotasPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("PotasPrefabs") ;
			_PotasPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Potas = _PotasPrefabList.Potas;
		}
		return Potas.Length;
	}

	public GameObject getHair(eHairs pHair)
	{
		if (_HairsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("HairPrefabs") ;
			_HairsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Hairs = _HairsPrefabList.Hairs;
		}
		GameObject returnHair = null;
		foreach (GameObject hair in Hairs) {

			if (hair.GetComponent<Hair>().getHairType() == pHair)
				returnHair = hair;
		}
		return returnHair;
	}

	public GameObject getHat(eHat pHat)
	{
		if (_HatsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("HatPrefabs") ;
			_HatsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Hats = _HatsPrefabList.Hats;
		}
		GameObject returnHat = null;
		foreach (GameObject hat in Hats) {

			if (hat.GetComponent<Hat>().getHatType() == pHat)
				returnHat = hat;
		}
		return returnHat;
	}

	public GameObject getGlasses(eGlasses pGlass)
	{
		if (_GlassesPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("GlassesPrefabs") ;
			_GlassesPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Glasses = _GlassesPrefabList.Glasses;
		}
		GameObject returnGlasses = null;
		foreach (GameObject glasses in Glasses) {

			if (glasses.GetComponent<Glass>().getGlassType() == pGlass)
				returnGlasses = glasses;
		}
		return returnGlasses;
	}

	public GameObject getEyelash(eEyelash pEyelash)
	{
		if (_EyelashesPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("EyelashesPrefabs") ;
			_EyelashesPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Eyelashes = _EyelashesPrefabList.Eyelashes;
		}
		GameObject returnEyelash = null;
		foreach (GameObject eyelash in Eyelashes) {

			if (eyelash.GetComponent<Eyelashes>().getEyelashType() == pEyelash)
				returnEyelash = eyelash;
		}
		return returnEyelash;
	}

	public GameObject getClothe(eClothes pClothe)
	{
		if (_ClothesPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("ClothesPrefabs") ;
			_ClothesPrefabList = newObject.GetComponent<PrefabsList>();
			this.Clothes = _ClothesPrefabList.Clothes;
		}

		GameObject returnClothes = null;

		foreach (GameObject clothes in Clothes) {

			if (clothes.GetComponent<Clothe>().getClotheType() == pClothe)

				returnClothes = clothes;
		}

		return returnClothes;
	}

	public GameObject getCustom(eCustom pCustom)
	{
		if (_CustomsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("CustomesPrefabs") ;
			_CustomsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Customs = _CustomsPrefabList.Customs;
		}
		GameObject returnCustom = null;
		foreach (GameObject customes in Customs) {

			if (customes.GetComponent<Custom>().getCustomType() == pCustom)
				returnCustom = customes;
		}
		return returnCustom;
	}

	public GameObject getMoustache(eMoustaches pMoustache)
	{
		if (_MoustachesPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("MoustachesPrefabs") ;
			_MoustachesPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Moustaches = _MoustachesPrefabList.Moustaches;
		}
		GameObject returnMoustache= null;
		foreach (GameObject moustache in Moustaches) {

			if (moustache.GetComponent<Moustach>().getMoustacheType() == pMoustache)
				returnMoustache = moustache;
		}
		return returnMoustache;
	}

	public GameObject getBall(eBalls pBalls)
	{
		if (_BallsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("BallPrefabs") ;
			_BallsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Balls = _BallsPrefabList.Balls;
		}

		GameObject returnBall = null;
		foreach (GameObject ball in Balls) {

			if (ball.GetComponent<Ball>().getBallType() == pBalls)
				returnBall = ball;
		}
		return returnBall;
	}

	/// <summary>
	/// The popup and panel getters below only return inspector references and never load anything.
	/// </summary>
	public GameObject getPopupLevelup()
	{
		return this._PopupLevelUP;
	}

	public GameObject getPopupQuit()
	{
		return this._PopupQuit;
	}

	/// <summary>
	/// Returns the array itself, not a copy, so changes a caller makes to its elements are seen by
	/// every other caller.
	/// </summary>
	public GameObject[] getBtnsFoodsCategorys()
	{
		return BtnFoodsCategorys;
	}

	public GameObject[] getBtnsClosetCategorys()
	{
		return BtnClosetCategorys;
	}

	public GameObject[] getBtnsBathroomCategorys()
	{
		return BtnBathroomCategorys;
	}

	public GameObject[] getButtonsCategoryStore()
	{
		return this.StoreCategoryButtons;
	}

	public GameObject[] getMinigamesButtons()
	{
		return this.MinigamesButtons;
	}

	public GameObject getMinigamesGuimg()
	{
		return this._mgGuiMg;
	}

	/// <summary>
	/// Same lazy load and last-match-wins scan as the other catalog lookups, matching on each
	/// element's Background component.
	/// </summary>
	public GameObject getBackground( eBackground pType )
	{

		if (_BackgroundsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("BackgroundsPrefabs") ;
			_BackgroundsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Backgrounds = _BackgroundsPrefabList.Backgrounds;
		}
			
		GameObject returnBackGround = null;
		foreach (GameObject lamp in this.Backgrounds) {

			if (lamp.GetComponent<Background>().getBackgroundType() == pType)
			{
				returnBackGround = lamp;
			}
		}
		return returnBackGround;

	}

	/// <summary>
	/// Returns the whole background catalog after the lazy load, for callers that list every
	/// background instead of picking one by type.
	/// </summary>
	public GameObject[]	getBackground()
	{
		if (_BackgroundsPrefabList == null) {
			GameObject newObject = (GameObject)Resources.Load ("BackgroundsPrefabs") ;
			_BackgroundsPrefabList = newObject.GetComponent<PrefabsList> ();
			this.Backgrounds = _BackgroundsPrefabList.Backgrounds;
		}

		return this.Backgrounds;
	}

	public GameObject getShadowFood()
	{
		return this._ShadowFood;
	}

	public GameObject getPopupLoginFacebook ()
	{
		return this._PopupFacebookLogin;
	}

	public GameObject getPopupSharePhoto ()
	{
		return this._PopupFacebookSharePhoto;
	}

	public GameObject getPopupSendGift ()
	{
		return this._PopupFacebookSendGift;
	}

	public GameObject getPopupInviteFriends ()
	{
		return this._PopupFacebookInviteFriends;
	}

	public GameObject getPopupSendGiftSuccess()
	{
		return this._popupSendGiftSuccess;
	}

	public GameObject getPopupSendGiftFailed()
	{
		return this._popupSendGiftFailed;
	}

	public GameObject getPopupTutorialSharePhoto()
	{
		return this._popupTutorialSharePicture;
	}

	public GameObject getPopupRewardAd()
	{
		return this._popupRewardAd;
	}

	public GameObject getPopupRewardAdMinigames()
	{
		return this._popupRewardAdMinigames;
	}
}
