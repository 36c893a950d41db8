/*
 * Modal popup that shows the Common.AddCoinsButton amount and closes on its accept button or the
 * back key. Start uses the scene from Configuration to put the matching room into store mode and
 * blocks dragging. closeInventory undoes both for the same room and destroys the popup. Touches
 * are read every frame, and a tap counts only if it both begins and ends on btn_accept, which
 * pressButton tracks between the two phases.
 */
using UnityEngine;

public class popupAddCoins : MonoBehaviour {
	[SerializeField] GameObject btn_accept;
	[SerializeField] TextMesh _gold;
	/// <summary>
	/// Set when a touch begins on btn_accept; a release acts only while it is set, and every
	/// release clears it.
	/// </summary>
	bool pressButton = false;
	VirtualPetGame _game;

	// Use this for initialization
	void Start () {
		eScene scene = Configuration.Instance.getScene ();
		Configuration.Instance.setCanDrag (false);
		// eScene.max matches no case, so in that scene no room is switched, but dragging is still
		// turned off.
		switch (scene) {
		case eScene.kitchen:	FindObjectOfType<Kitchen>().setInStore ();		break;
		case eScene.bathroom:	FindObjectOfType<Bathroom>().setInStore ();		break;
		case eScene.hall:		FindObjectOfType<Hall>().setInStore ();			break;
		case eScene.lab:		FindObjectOfType<Lab>().setInStore ();			break;
		case eScene.playroom:	FindObjectOfType<Playroom>().setInStore ();		break;
		case eScene.bedroom:	FindObjectOfType<Bedroom>().setInStore ();		break;
		}
		_game = FindObjectOfType<VirtualPetGame>();

		// The "n0" format adds group separators and drops decimals, e.g. 1500 shows as 1,500 under
		// an en-US culture.
		_gold.text = Common.AddCoinsButton.ToString("n0");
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
		// Only the camera named "Main Camera" casts the ray: a 2D raycast of length 20 from the
		// ray origin, so only objects with 2D colliders can be hit.
		foreach (Camera camera in Camera.allCameras)
		{
			if(camera.name == "Main Camera"){
				Ray ray = camera.ScreenPointToRay(position);
				RaycastHit2D hit2d = Physics2D.Raycast(ray.origin,ray.direction,20);
				if (hit2d){
					GameObject go = hit2d.transform.gameObject;			
					if (go == btn_accept){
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
				// Acts only if the press began on the button; a touch that starts elsewhere and is
				// released on the button does nothing.
				if (hit2d &&pressButton){
					GameObject go = hit2d.transform.gameObject;
					if (go == btn_accept  || go == btn_accept){
						_game.playClickSound();
						closeInventory();
					}
				}
			}
		}
		// Cleared after every release, hit or miss, so a later release cannot reuse an old press.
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
		// Destroying the popup stops its Update, so no further touches or back-key presses are
		// read.
		Destroy (gameObject);
	}
}
