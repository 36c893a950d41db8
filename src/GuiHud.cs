/*
 * Drives the pet game's on-screen HUD. Each frame it reads touches, refreshes the four stat bars
 * from Configuration, and shows coins from MyStore and the level from PlayerPrefs. A touch that
 * begins on a listed button plays a click and arms canChangeScene, and the release then runs the
 * action for the button under the finger. A quick horizontal swipe moves to the previous or next
 * room through the HandlerScene given by setHandlerScene, which must be set before any room
 * change. FacebookManager's gift list events show or hide the facebook button, its glow and the
 * gift box.
 */
using UnityEngine;

public class GuiHud : MonoBehaviour {

	[SerializeField] private GameObject btn_next;
	[SerializeField] private GameObject btn_back;
	[SerializeField] private GameObject btn_stats;
	[SerializeField] private GameObject btn_store;
	[SerializeField] private GameObject btn_configuration;
	[SerializeField] private GameObject btn_facebook;
	[SerializeField] private GameObject glow_facebook;

	[SerializeField] private TextMesh _coins;
	[SerializeField] private TextMesh _level;

	[SerializeField] private GameObject Gui_buttons;
	[SerializeField] private GameObject Gui_TakePhoto;

	[SerializeField] private Material _progressHungry;
	[SerializeField] private Material _progressFun;
	[SerializeField] private Material _progressHealth;
	[SerializeField] private Material _progressEnergy;
	[SerializeField] private GameObject _mascaraHungry;
	[SerializeField] private GameObject _mascaraFun;
	[SerializeField] private GameObject _mascaraHealth;
	[SerializeField] private GameObject _mascaraEnergy;
	[SerializeField] private GameObject _destelloHungry;
	[SerializeField] private GameObject _destelloFun;
	[SerializeField] private GameObject _destelloHealth;
	[SerializeField] private GameObject _destelloEnergy;
	[SerializeField] private AnimationCurve _ScaleCurveX;
	[SerializeField] private AnimationCurve _ScaleCurveY;
	[SerializeField] private AnimationCurve _PosCurveX;

	private VirtualPetGame _game;
	private HandlerScene _handlerScene;

	/// <summary>
	/// Swipe state. _firstX is the last touch x, _diferenceX is the sum of leftward movement in
	/// pixels (negative for rightward), and _dtChangeScene is the seconds since the touch began.
	/// All three are reset on every touch start, so inspector values only last until the first
	/// touch.
	/// </summary>
	[SerializeField] private float _firstX;
	[SerializeField] private float _diferenceX;
	[SerializeField] private float _dtChangeScene;
	/// <summary>
	/// Set when a touch begins on one of the listed buttons and cleared after every release;
	/// OnPointerEnded runs button actions only while it is true.
	/// </summary>
	private bool canChangeScene;

	[SerializeField] private GameObject btn_masMonedas;
	[SerializeField] private GameObject btn_reductCoins;
	[SerializeField] private GameObject btn_addExp;
	[SerializeField] private GameObject btn_reductHungry;
	[SerializeField] private GameObject btn_reductHealth;
	[SerializeField] private GameObject btn_reductFun;
	[SerializeField] private GameObject btn_reductEnergy;
	[SerializeField] private GameObject menu_configuration;
	[SerializeField] private GameObject menu_facebook;
	[SerializeField] private GameObject _giftBox;
	//aca vamos a guardar los gifts sin abrir
	private int cantGifts=0;
	[SerializeField] private GameObject BannerObjects;
	[SerializeField] private GameObject ButtonsPhoto;
	[SerializeField] private GameObject btn_plus;
	[SerializeField] private GameObject btn_addCoins;
	[SerializeField] private GameObject popupAddCoins;
	// Use this for initialization
	void Start () {
		_game = (VirtualPetGame)FindObjectOfType(typeof(VirtualPetGame));
		// Subscribing before the first manual call keeps later list changes flowing into
		// giftListChanged. Hiding the three gift objects first lets that call turn them back on
		// only when the current list is not empty.
		FacebookManager.instance.giftListChanged += giftListChanged;
		string gifts=PlayerPrefs.GetString("Gifts",string.Empty);
		FacebookManager.FacebookGift[] giftData=FacebookManager.instance.GetGiftData();
		btn_facebook.SetActive(false);
		glow_facebook.SetActive(false);
		_giftBox.SetActive(false);
		giftListChanged(giftData);
		showButtonAddCoins();
		btn_plus.SetActive(false);
		// When a banner is showing, BannerObjects is lowered to y -0.8; otherwise it sits at 0.3
		// and ButtonsPhoto is placed at 4.27.
		if(BxLib.BxAds.BxAds.GetInstance().IsBannerShowing())
		{
			BannerObjects.transform.position =new Vector3(0f,-0.8f,BannerObjects.transform.position.z);
		}
		else 
		{
			BannerObjects.transform.position =new Vector3(0f,0.3f,BannerObjects.transform.position.z);
			ButtonsPhoto.transform.position=new Vector3(0f,4.27f,ButtonsPhoto.transform.position.z);
		}
	}
	private void showButtonAddCoins()
	{
		//se fija si hay que mostrar la actualmente el boton de agregar monedas o el boton para ir al inced ofers
		if(BxLib.BxAds.BxAds.GetInstance().IsGetCoinsAvailable())
		{
			btn_addCoins.SetActive(true);
			btn_plus.SetActive(false);
		}
		else
		{
			btn_addCoins.SetActive(false);
			btn_plus.SetActive(true);
		}
		// Re-schedules itself every 10 seconds, so the choice between btn_addCoins and btn_plus
		// keeps following ad availability for as long as this component is enabled.
		Invoke("showButtonAddCoins",10f);
	}
	private void giftListChanged(FacebookManager.FacebookGift[] gifts)
	{
		cantGifts = gifts.Length;
		btn_facebook.SetActive(cantGifts > 0);
		glow_facebook.SetActive(cantGifts > 0);
		_giftBox.SetActive(cantGifts > 0);
	}
	/// <summary>
	/// Public so callers can re-place the banner-dependent objects after the banner state changes.
	/// Unlike Start, it also moves ButtonsPhoto to y 3.58 when a banner is showing.
	/// </summary>
	public void refreshPositions()
	{
		if(BxLib.BxAds.BxAds.GetInstance().IsBannerShowing())
		{
			BannerObjects.transform.position =new Vector3(0f,-0.8f,BannerObjects.transform.position.z);
			ButtonsPhoto.transform.position=new Vector3(0f,3.58f,ButtonsPhoto.transform.position.z);
		}
		else 
		{
			BannerObjects.transform.position =new Vector3(0f,0.3f,BannerObjects.transform.position.z);
			ButtonsPhoto.transform.position=new Vector3(0f,4.27f,ButtonsPhoto.transform.position.z);
		}
	}
	public void setHandlerScene(HandlerScene pHandlerScene){
		_handlerScene = pHandlerScene;
	}
	// Update is called once per frame
	void Update () {
		// Input is handled before _dtChangeScene grows, so a touch that begins this frame starts
		// its swipe timer at zero.
		leerTouch ();
		AtribController();
		setCoins ();
		setLevel ();
		if(menu_facebook.activeSelf)
		{
			menu_facebook.GetComponent<FacebookMenu>().setVisibleGlobitoCantGifts(_giftBox.activeSelf,cantGifts);
		}
		_dtChangeScene += Time.deltaTime;
	}

	private void setLevel () {
		// The "n0" format adds the current culture's group separators and no decimals; a missing
		// key shows level 1.
		_level.text = PlayerPrefs.GetInt("level", 1).ToString("n0");
	}
	//se encarga de actualizar la cantidad de monedas en el touch
	private void setCoins () {
		_coins.text = MyStore.Instance.getCoins().Stock.ToString("n0");
	}
	private void AtribController () {
	//checkea todos los statuses para ver cual es el porcentaje lleno y asignarlo al progressBar correspondiente
		float health = Configuration.Instance.getHealth();
		float fun = Configuration.Instance.getFun();
		float hungry = Configuration.Instance.getHungry();
		float energy = Configuration.Instance.getEnergy();
		if (health < 0.01)
		{
			_destelloHealth.SetActive(true);
		}
		else
		{
			_destelloHealth.SetActive(false);
		}
		if (fun < 0.01)
		{
			_destelloFun.SetActive(true);
		}
		else
		{
			_destelloFun.SetActive(false);
		}
		if (hungry < 0.01)
		{
			_destelloHungry.SetActive(true);
		}
		else
		{
			_destelloHungry.SetActive(false);
		}
		if (energy < 0.01)
		{
			_destelloEnergy.SetActive(true);
		}
		else
		{
			_destelloEnergy.SetActive(false);
		}
		_progressHealth.SetFloat("_Height", health);
		_progressFun.SetFloat("_Height", fun);
		_progressHungry.SetFloat("_Height", hungry);
		_progressEnergy.SetFloat("_Height", energy);
		float scaleX;
		float scaleY;
		float posX;
		scaleX = _ScaleCurveX.Evaluate(health);
		scaleY = _ScaleCurveY.Evaluate(health);
		posX = _PosCurveX.Evaluate(health);
		// The value from _PosCurveX is written to the local y of the mascara object, and the two
		// scale curves set its x and y scale.
		_mascaraHealth.transform.localPosition = new Vector3(0f, posX, 0f);
		_mascaraHealth.transform.localScale = new Vector3(scaleX, scaleY, 1f);

		scaleX = _ScaleCurveX.Evaluate(fun);
		scaleY = _ScaleCurveY.Evaluate(fun);
		posX = _PosCurveX.Evaluate(fun);
		_mascaraFun.transform.localPosition = new Vector3(0f, posX, 0);
		_mascaraFun.transform.localScale = new Vector3(scaleX, scaleY, 1f);

		scaleX = _ScaleCurveX.Evaluate(hungry);
		scaleY = _ScaleCurveY.Evaluate(hungry);
		posX = _PosCurveX.Evaluate(hungry);
		_mascaraHungry.transform.localPosition = new Vector3(0f, posX, 0);
		_mascaraHungry.transform.localScale = new Vector3(scaleX, scaleY, 1f);

		scaleX = _ScaleCurveX.Evaluate(energy);
		scaleY = _ScaleCurveY.Evaluate(energy);
		posX = _PosCurveX.Evaluate(energy);
		_mascaraEnergy.transform.localPosition = new Vector3(0f, posX, 0f);
		_mascaraEnergy.transform.localScale = new Vector3(scaleX, scaleY, 1f);
	}
	
	private void leerTouch () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		}
		// Every active touch is handled separately but shares the same swipe and button fields. A
		// Stationary touch also counts as a move, and movement of zero adds nothing.
		foreach (Touch touch in Input.touches) {
			var touchPos = Vector3.zero;
			touchPos.x = touch.position.x;
			touchPos.y = touch.position.y;
			if (touch.phase == TouchPhase.Began)
				OnPointerBegan (touchPos);
			if (touch.phase == TouchPhase.Ended)
				OnPointerEnded (touchPos);
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				OnPointerMoved (touchPos);
			OnPointerDown (touchPos);
		}
	}
	
	private void OnPointerBegan (Vector3 position) {
		// Only the camera named "Main Camera" is used. The 2D raycast has a length of 20, and if
		// it hits nothing no button is armed.
		foreach (Camera camera in Camera.allCameras) {			
			if (camera.name == "Main Camera") {
				var ray = camera.ScreenPointToRay (position);
				var hit = Physics2D.Raycast (ray.origin, ray.direction, 20F);
				if (hit) {
					GameObject pressedObject = hit.transform.gameObject;
					if (pressedObject == btn_back) {
                        canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_next) {
                        canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_stats) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_store) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_masMonedas) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_reductCoins) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_addExp) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_reductEnergy) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_reductFun) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_reductHealth) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_reductHungry) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_configuration) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_facebook) {
						canChangeScene = true;
						_game.playClickSound();
					}
					if (pressedObject == btn_addCoins)
					{
						canChangeScene = true;
						_game.playClickSound();
					}
					
				}
			}
		}
		// A new swipe starts on every touch start, whether or not a button was hit.
		_firstX = position.x;
		_dtChangeScene = 0f;
		_diferenceX = 0f;
	}
	
	private void OnPointerMoved (Vector3 position) { //Detecta cuando el dedo se desplaza sobre la pantalla
		// The delta is previous x minus current x. For example, a touch that begins at x 500 and
		// moves to 380 gives 120, which counts as a swipe to the left.
		_diferenceX += _firstX - position.x;
		_firstX = position.x;
		if(!Configuration.Instance.canDrag())
		{
			// Setting 2 seconds pushes the timer past the 0.45 second window, so OnPointerEnded
			// will not treat this touch as a swipe.
			_dtChangeScene = 2f;
		}
	}
	
	private void OnPointerEnded (Vector3 position) {
		// The release is raycast again, so the action belongs to whichever listed button is under
		// the finger at release. It does not have to be the button that was pressed.
		if (canChangeScene) {
			foreach (Camera camera in Camera.allCameras) { //me fijo en todas las cameras
				if (camera.name == "Main Camera") {//en este caso busco la camara principal
					var ray = camera.ScreenPointToRay (position); 
					var hit = Physics2D.Raycast (ray.origin, ray.direction, 20F);
					if (hit) {
						GameObject pressedObject = hit.transform.gameObject; //agarra el objeto
						if (pressedObject == btn_back) {
							goBackRoom();
						}
						if (pressedObject == btn_next) {
							goNextRoom();
						}
						if (pressedObject == btn_stats) {
							openStats();
						}
						if (pressedObject == btn_store) {
							openStore();
						}
						if (pressedObject == btn_masMonedas) {
							MyStore.Instance.FindCurrency("coin").Stock += 1000;
						}
						if (pressedObject == btn_reductCoins) {
							MyStore.Instance.FindCurrency("coin").Stock -= 1000;
						}
						if (pressedObject == btn_addExp) {
							Configuration.Instance.addExp(1000);
						}
						if (pressedObject == btn_reductEnergy) {
							Configuration.Instance.reductEnergy(1f);
						}
						if (pressedObject == btn_reductFun) {
							Configuration.Instance.reductFun(1f);
						}
						if (pressedObject == btn_reductHealth) {
							Configuration.Instance.reductHealth(1f);
						}
						if (pressedObject == btn_reductHungry) {
							Configuration.Instance.reductHungry(1f);
						}
						if (pressedObject == btn_configuration) {
							menu_configuration.GetComponent<ConfigurationMenu>().setVisibleMenu();
						}
						if (pressedObject == btn_facebook) {
							menu_facebook.SetActive(true);
							menu_facebook.GetComponent<FacebookMenu>().setVisibleMenu();
							menu_facebook.GetComponent<FacebookMenu>().setVisibleGlobitoCantGifts(_giftBox.activeSelf,cantGifts);
						}
						if (pressedObject == btn_addCoins)
						{
							// The ads library calls addCoins later with the outcome; nothing is
							// granted here.
							BxLib.BxAds.BxAds.GetInstance().GetCoinsPressed(addCoins);
						}
					}
				}
			}
		}
		canChangeScene = false;
		// A swipe counts only if the touch ended within 0.45 seconds and moved more than 91 pixels
		// in total. Positive movement (leftward) goes back and negative movement goes to the next
		// room. With 120, back is chosen; with -60, nothing happens. A tap on a room button can
		// also pass this check, but its movement is near zero.
		if (_dtChangeScene < 0.45f) {
			if (_diferenceX > 0) {
				if (_diferenceX > 91) {
					goBackRoomDrag();
				}
			}
			else 
			{
				if (_diferenceX < -91) {
					goNextRoomDrag();
				}
			}
		}
	}
	private void addCoins(bool result)
	{
		// A false result grants nothing and shows no popup.
		if(result)
		{
			MyStore.Instance.FindCurrency("coin").Stock += Common.AddCoinsButton;
			//otorgar
			GameObject popUp=(GameObject)Instantiate(this.popupAddCoins);
			// The popup becomes a sibling of the HUD and is placed 30 units lower in z than the
			// HUD.
			popUp.transform.parent=this.transform.parent;
			popUp.transform.position=transform.position-new Vector3(0f,0f,30);
		}
	}
	private void inviteFriends()
	{
		FacebookManager.instance.InviteFriends((success) =>
		{
		});
	}
	private static FacebookManager.InviteDelegate cn;
	private void openStats () {
		// The stats prefab comes from VirtualPetGame's prefab list and is placed at (0, 0.4, -30)
		// as a child of the HUD.
		GameObject stats = (GameObject)Instantiate(_game.getPrefablist().getGuiStats(), new Vector3 (0, 0.4f, -30), Quaternion.identity);
		stats.transform.parent = this.transform;
	}

	private void openStore () {
		//si puede mostrar una compra inap la muestra, sino abre el popup de anuncio con recompensa
		if (Configuration.Instance.getStoreInap()) {
			GameObject store = (GameObject)Instantiate(_game.getPrefablist().getInventoryStoreIAp(), new Vector3 (0, 0.4f, -30), Quaternion.identity);
			store.transform.parent = this.transform;
		}
		else if(Configuration.Instance.getShowRewardedAds() && btn_plus.activeSelf)
		{
			GameObject rewardPopup = (GameObject)Instantiate(_game.getPrefablist().getPopupRewardAd(), new Vector3 (0, 0.4f, -30), Quaternion.identity);
			rewardPopup.transform.parent = this.transform;
		}
	}

	private void goBackRoom () {
		// Requires setHandlerScene to have been called first.
		_handlerScene.backScene();
		changeScene();
	}

	private void goNextRoom () {
		_handlerScene.nextScene();
		changeScene();
	}

	private void goBackRoomDrag () {
		_handlerScene.backScene();
		changeScene();
	}
	
	private void goNextRoomDrag () {
		_handlerScene.nextScene();
		changeScene();
	}

	private void shwitchOffLights () {
		var room = _handlerScene.getActualRoom();
		if (room.GetComponent<Bedroom>()) {
			room.GetComponent<Bedroom>().shwitchOnLights();
		}
	}

	private void OnPointerDown (Vector3 position) {
	}
	
	private void changeScene () {
		eScene scene = Configuration.Instance.getScene();
		switch (scene) {
			case eScene.hall:
			break;
			case eScene.kitchen:
			break;
			case eScene.lab:
			break;
			case eScene.playroom:
			break;
			case eScene.bathroom:
			break;
			case eScene.bedroom:
			break;
		}
	}
	public HandlerScene getHandlerScene()
	{
		return _handlerScene;
	}
	public GameObject getGuiButtons()
	{
		return Gui_buttons;
	}
	public GameObject getGuiTakePhoto()
	{
		return Gui_TakePhoto;
	}
}
