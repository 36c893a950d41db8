/*
 * A quit confirmation popup. Start registers it as a BxAds listener and sets Configuration's quit
 * flag; OnDestroy removes the listener. Releasing a touch over btn_close, tested with a Main
 * Camera raycast, calls BxAds OnExitGame. The application only quits when BxAds later calls
 * onAdExitClosed. btn_back or Escape destroys the popup and clears the quit flag.
 */
using UnityEngine;
using BxLib.BxAds;

public class PopupQuit : MonoBehaviour, IBXListener
{

	[SerializeField]
	private GameObject btn_close;


	[SerializeField]
	private GameObject btn_back;

	private VirtualPetGame _game;

	private void Start ()
	{
		BxAds.GetInstance().AddListener(this);
		Configuration.Instance.setShowQuit(true);
		_game = FindObjectOfType<VirtualPetGame> ();
		}

	void Update ()
	{
		leerTouch ();
	}



	void leerTouch ()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			closeInventory();
		}
		foreach (Touch tmpTouch in Input.touches) {
			Vector3 pos = new Vector3 ();
			pos.x = tmpTouch.position.x;
			pos.y = tmpTouch.position.y;
			if (tmpTouch.phase == TouchPhase.Began) {
				OnPointerBegan (pos);
				
			}
			if (tmpTouch.phase == TouchPhase.Ended) {
				OnPointerEnded (pos);
			}
			if (tmpTouch.phase == TouchPhase.Moved || tmpTouch.phase == TouchPhase.Stationary) {
				OnPointerMoved (pos);
			}
		}
	}

	void OnPointerBegan (Vector3 position)
	{
		
	}

	void OnPointerMoved (Vector3 position)
	{
	}

	

	/// <summary>
	/// Unlike the other popups, a release acts on its own, with no check that the touch began on
	/// the same button.
	/// </summary>
	void OnPointerEnded (Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);
				if (hit) {
					GameObject hitInfo = hit.transform.gameObject;
					if (hitInfo == btn_close) {
						_game.playClickSound();
						AplicationQuit();
					}
					if (hitInfo == btn_back) {
						_game.playClickSound ();
						closeInventory();
					}



				} 
			} 
		}
	}

	

	void OnDestroy ()
	{
		BxAds.GetInstance().RemoveListener(this);
	}

	private void closeInventory ()
	{
		// Destroy is deferred to the end of the frame, so the flag reset below still runs.
		Destroy (this.gameObject);
		Configuration.Instance.setShowQuit(false);
	}

	/// <summary>
	/// Does not quit by itself; quitting waits for the exit callback from BxAds.
	/// </summary>
	private void AplicationQuit(){
		setStatNotification ();
	}

	private void setStatNotification(){
		BxAds.GetInstance().OnExitGame();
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
	}
	/// <summary>
	/// The only listener callback with an effect; it ends the application after the exit step
	/// started by OnExitGame finishes.
	/// </summary>
	public void onAdExitClosed ()
	{
		Application.Quit();
	}
	public void onAdRewardedClosed ()
	{
	}
	#endregion
}
