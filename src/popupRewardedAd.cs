/*
 * Popup that offers coins for watching a rewarded ad through BxAds. Start switches the current
 * room into store mode, blocks dragging, registers this object as a BxAds listener, and shows
 * either the offer with Common.CoinsRewarded or an unavailable panel. Tapping yes sets the ad
 * reward and shows the ad, while no or accept close the popup. When onAdRewardedClosed is called,
 * RewardedAd adds the coins to the "coin" currency, saves the store, spawns the confirmation
 * prefab and closes. OnDestroy removes the listener, so callbacks stop once the popup is gone.
 */
using UnityEngine;
using BxLib.BxAds;

public class popupRewardedAd : MonoBehaviour, BxLib.BxAds.IBXListener {
	[SerializeField] GameObject _AdsAvailable;
	[SerializeField] GameObject btn_yes;
	[SerializeField] GameObject btn_no;
	[SerializeField] TextMesh tx_coins;
	[SerializeField] GameObject _AdsUnavailable;
	[SerializeField] GameObject btn_accept;
	[SerializeField] GameObject RewardedAdsRecived;
	VirtualPetGame _game;
	/// <summary>
	/// Armed when a touch begins on yes, no or accept, and cleared on every release; a release acts
	/// only while it is armed.
	/// </summary>
	bool pressButton = false;

	// Use this for initialization
	void Start () {
		eScene scene = Configuration.Instance.getScene ();
		Configuration.Instance.setCanDrag (false);
		switch (scene) {
		case eScene.kitchen:	FindObjectOfType<Kitchen>().setInStore ();		break;
		case eScene.bathroom:	FindObjectOfType<Bathroom>().setInStore ();		break;
		case eScene.hall:		FindObjectOfType<Hall>().setInStore ();			break;
		case eScene.lab:		FindObjectOfType<Lab>().setInStore ();			break;
		case eScene.playroom:	FindObjectOfType<Playroom>().setInStore ();		break;
		case eScene.bedroom:	FindObjectOfType<Bedroom>().setInStore ();		break;
		}
		// Registered before the availability check and removed in OnDestroy, which Unity runs on
		// every close path here: button, back key or reward.
		BxAds.GetInstance ().AddListener (this);
		_game = FindObjectOfType<VirtualPetGame>();

		// Availability is checked only once, here; nothing in this code switches the panels later.
		if (BxAds.GetInstance ().IsRewardedAdAvailableToShow ()) {
			_AdsAvailable.SetActive (true);
			_AdsUnavailable.SetActive (false);
			// The shown amount is the SetAdReward value and the coins added in RewardedAd.
			tx_coins.text = Common.CoinsRewarded.ToString ("n0");
		} else {
			_AdsAvailable.SetActive (false);
			_AdsUnavailable.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		leerTouch ();
	}

	void leerTouch()
	{
		// Android back button click support
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			closeInventory();
		}
		
		foreach (Touch touch in Input.touches)
		{
			Vector3 touchPosition = Vector3.zero;
			touchPosition.x = touch.position.x;
			touchPosition.y = touch.position.y;
			
			if (touch.phase == TouchPhase.Began)
			{
				OnPointerBegan(touchPosition);
			}
			if (touch.phase == TouchPhase.Ended)
			{
				OnPointerEnded(touchPosition);
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				OnPointerMoved(touchPosition);
			}
		}
	}
	void OnPointerBegan(Vector3 position)
	{
		foreach (Camera camera in Camera.allCameras)
		{
			if(camera.name == "Main Camera"){
				Ray ray = camera.ScreenPointToRay(position);
				RaycastHit2D hit2d = Physics2D.Raycast(ray.origin,ray.direction,20);
				if (hit2d){
					GameObject go = hit2d.transform.gameObject;			
					if (go == btn_yes) {
						pressButton = true;
					}
					// No and accept share one path: both only arm the press here, and both close
					// the popup on release.
					if (go == btn_no  || go == btn_accept) {
						pressButton = true;
					}
				}
			}
		}
	}
	
	void OnPointerMoved(Vector3 position)
	{
	}
	
	void OnPointerEnded(Vector3 position)
	{
		foreach (Camera camera in Camera.allCameras)
		{
			if(camera.name == "Main Camera"){
				Ray ray = camera.ScreenPointToRay(position);
				RaycastHit2D hit2d = Physics2D.Raycast(ray.origin,ray.direction,20);
				if (hit2d &&pressButton){
					GameObject go = hit2d.transform.gameObject;
					// Tapping yes does not close the popup; it stays open until onAdRewardedClosed
					// runs RewardedAd, or until the user closes it.
					if (go == btn_yes) {
						_game.playClickSound();
						BxAds.GetInstance().SetAdReward(Common.CoinsRewarded);
						BxAds.GetInstance().ShowRewardedAd();
					}
					if (go == btn_no  || go == btn_accept){
						_game.playClickSound();
						closeInventory();
					}
				}
			}
		}
		pressButton = false;
	}

	void closeInventory()
	{
		eScene scene = Configuration.Instance.getScene ();
		switch (scene) {
		case eScene.kitchen:	FindObjectOfType<Kitchen>().setInScene ();		break;
		case eScene.bathroom:	FindObjectOfType<Bathroom>().setInScene ();		break;
		case eScene.hall:		FindObjectOfType<Hall>().setInScene ();			break;
		case eScene.lab:		FindObjectOfType<Lab>().setInScene ();			break;
		case eScene.playroom:	FindObjectOfType<Playroom>().setInScene ();		break;
		case eScene.bedroom:	FindObjectOfType<Bedroom>().setInScene ();		break;
		}
		Configuration.Instance.setCanDrag (true);
		Destroy (gameObject);
	}

	void OnDestroy(){
		BxAds.GetInstance ().RemoveListener (this);
	}

	/// <summary>
	/// These ad callbacks do nothing, so an ad closed through any of them leaves the popup open
	/// with no coins added.
	/// </summary>
	public void onAdLoadClosed() {}
	public void onAdWinClosed() {}
	public void onAdLoseClosed() {}
	public void onAdExitClosed() {}
	public void onAdRewardedClosed() {
		RewardedAd ();
	}

	void RewardedAd()
	{
		// Adds the reward to the coin stock, e.g. a stock of 200 plus a reward of 50 gives 250,
		// and then calls Save on the store.
		MyStore.Instance.FindCurrency ("coin").Stock += Common.CoinsRewarded;
		MyStore.Instance.Save ();
		GameObject popupRewardedAdSuccess = (GameObject)Instantiate (RewardedAdsRecived);
		// Parented to this popup's parent rather than to the popup itself, so it survives the
		// Destroy in closeInventory.
		popupRewardedAdSuccess.transform.parent = transform.parent;
		popupRewardedAdSuccess.transform.position = transform.position;
		closeInventory ();
	}
}
