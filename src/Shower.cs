/*
 * Lets the player drag a shower head across the screen and leaves falling rain behind it. Each
 * frame, mouse and touch input are turned into began, moved and ended calls. A press that raycasts
 * onto a "Shower"-tagged collider under this object starts the drag. It also tilts the shower,
 * turns off global dragging through Configuration and plays the sound if the "Sound" preference is
 * nonzero. While dragging, the shower follows the pointer and spawns rain every 0.05 seconds into
 * a small ring buffer; releasing puts it back where it started.
 */
using UnityEngine;

public class Shower : MonoBehaviour {

	[SerializeField]
	private eShowers			_showerType;
	[SerializeField]
	private GameObject			_rain;
	[SerializeField]
	private SpriteRenderer		_sprite;

	private Vector3				_startPosition;
	
	/// <summary>
	/// Index of the last rain slot used; it is increased before each spawn and kept between 1 and
	/// 19.
	/// </summary>
	private int					_RainCount = 0;

	private GameObject[]			_Rains;

	private GameObject			_rainGod;

	private bool				_moveShower = false;

	private float				RainSpawnerTime = 0;

	private bool				CanDestroy = false;

    private AudioSource         _aud;

    // Use this for initialization
    void Start () {
        _aud = this.GetComponent<AudioSource>();
        // Ring buffer of live rain objects. Slot 0 is never filled, so at most 19 drops are
        // tracked.
        _Rains = new GameObject[20];
		// Empty parent object that holds every spawned drop, so OnDestroy can remove them all at
		// once.
		_rainGod = new GameObject();
		_rainGod.name = "RainGod";

		_startPosition = transform.localPosition;
	}
		
	// Update is called once per frame
	void Update () {

		leertouch ();

		// Time since the last drop; createRain compares it with 0.05 and resets it.
		RainSpawnerTime += Time.deltaTime;

	}

	void leertouch()
	{
		// A mouse press only starts a drag when none is active, while a touch Began below is not
		// gated.
		if (Input.GetMouseButtonDown (0) && !_moveShower) {

			Vector3 position = Input.mousePosition;
			OnPointerBegan (position);
		}

		if (Input.GetMouseButton (0) && _moveShower) {

			Vector3 position = Input.mousePosition;
			OnPointerMoved (position);
		}

		// Any release ends the gesture, even one that never hit the shower, and snaps the shower
		// back to its start.
		if (Input.GetMouseButtonUp (0)) {

			Vector3 position = Input.mousePosition;
			OnPointerEnded (position);
		}

		foreach (Touch touch in Input.touches) {

			Vector3 position = new Vector3 ();
			position.x = touch.position.x;
			position.y = touch.position.y;

			if (touch.phase == TouchPhase.Began)
				OnPointerBegan(position);

			if(touch.phase == TouchPhase.Moved && _moveShower)
				OnPointerMoved(position);

			if(touch.phase == TouchPhase.Ended)
				OnPointerEnded(position);

		}
	}

	void OnPointerBegan(Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {
			// Only a camera named exactly "Main Camera" is used for raycasts and positioning.
			if (cam.name == "Main Camera") {

				Ray r = cam.ScreenPointToRay(position);
				RaycastHit2D rh = Physics2D.Raycast(r.origin,
					r.direction, 20f);

				if (rh) {
					GameObject go = rh.transform.gameObject;

					// The hit must be on this shower or one of its children, so several showers in
					// a scene don't react to each other's touches.
					if (go.tag == "Shower" && rh.transform.IsChildOf(this.transform)) {

						_moveShower = true;

						// Moving once at the press makes the shower jump straight to the finger,
						// before the tilt is applied.
						this.OnPointerMoved(position);

						this.transform.eulerAngles = new Vector3 (0, 0, -50);

						// Turns off dragging elsewhere while the shower is held; OnPointerEnded
						// turns it back on.
						Configuration.Instance.setCanDrag(false);

                        if (PlayerPrefs.GetInt("Sound", 1) != 0)
                            _aud.Play();
					}
				}
			}
		}
	}

	void OnPointerMoved(Vector3 pPosition)
	{
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {
				Ray r = cam.ScreenPointToRay(pPosition);
				// The world point under the finger, pushed 0.1 forward on z.
				Vector3 fingerPos = new Vector3 (r.origin.x, r.origin.y, r.origin.z + 0.1f);

				this.transform.position = fingerPos;

				createRain(r.origin);

			}
		}
	}

	void createRain(Vector3 position)
	{
		// Spawns at most one drop per call, and only after more than 0.05 seconds. Several pointer
		// moves in a short time add only one drop.
		if (RainSpawnerTime > 0.05f) {

			RainSpawnerTime = 0;

			_RainCount++;

			// Wraps from 19 back to 1. Example: the 19th drop fills slot 19; on the 20th, the
			// count becomes 20, is reset to 1, and the old drop in slot 1 is destroyed before the
			// new one replaces it.
			if (_RainCount > 19) {
				_RainCount = 1;
				CanDestroy = true;
			}
				
			if(CanDestroy)
				Destroy(_Rains[_RainCount]);

			// Drops appear offset by (0.5, -0.5, 1) from the pointer, below and to the right of
			// it.
			_Rains[_RainCount] = (GameObject)Instantiate (_rain,position + new Vector3(0.5f,-0.5f,1),Quaternion.identity);
			_Rains[_RainCount].transform.parent = _rainGod.transform;

		}

	}

	void OnPointerEnded(Vector3 pPosition)
	{
		this.transform.localPosition = _startPosition;
		this.transform.eulerAngles = new Vector3 (0, 0, 0);
		// Re-enables dragging only if this shower had turned it off, so a release elsewhere leaves
		// the setting alone.
		if(_moveShower)
			Configuration.Instance.setCanDrag(true);

		_moveShower = false;

        if (PlayerPrefs.GetInt("Sound", 1) != 0)
            _aud.Stop();
    }


	public eShowers getShowerType() {
		return this._showerType;
	}

	/// <summary>
	/// Destroying the RainGod container also removes every drop parented to it.
	/// </summary>
	void OnDestroy() {
		
		Destroy (_rainGod);

    }


	public SpriteRenderer getSpriteRenderer() {
		return this._sprite;
	}

}
