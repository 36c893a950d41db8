/*
 * Gives a sprite button touch feedback: a scale animation driven by AnimationCurves, an optional
 * lens flare brightness curve, a tint while it is pressed, and optional pinning to another
 * object's position. Each frame Update reads the touches, raycasts them in 2D through the camera
 * picked in Start, and sets the flags that AnimarInicio and AnimarFin act on. Other scripts can
 * also start either animation through setAnimacionBoton and setAnimacionBotonEnd. Both animations
 * share _TimerAnim, so the end animation only runs after the start animation has cleared its flag.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour
{

	[SerializeField]
	private string _cameraName = string.Empty;
	/// <summary>
	/// Set by a touch that lands on this object or by setAnimacionBoton, and cleared by
	/// AnimarInicio once the time of the curve's last key has passed.
	/// </summary>
	private bool _ActivarScaleInicio;
	private bool _ActivarScaleFin;
	[SerializeField]
	private AnimationCurve ACInicio;
	[SerializeField]
	private AnimationCurve ACFin;
	/// <summary>
	/// Time of the last key in ACInicio, read in Start, which is the length of the start animation
	/// in unscaled seconds.
	/// </summary>
	private float _MaxTimerAnim;
	private float _MaxTimerAnimEnd;
	private float _TimerAnim;
	private float _TimerAnimEnd;
	private Vector3 _ScalaOriginal;
	[SerializeField]
	private GameObject _pos;
	[SerializeField]
	private bool _EscalarX;
	[SerializeField]
	private bool _EscalarY;
	[SerializeField]
	private bool _conFlare;
	[SerializeField]
	private AnimationCurve ACLens;
	[SerializeField]
	private LensFlare _flare;
	[SerializeField]
	private bool _ActivarEfectoColor;
	[SerializeField]
	private Color _Cambio_Color;
	private SpriteRenderer _Sprite;
	private Color _OrigColor;
	private bool _yaEscalo;
	[SerializeField]
	private bool _pointerUp;
	private float _posY;
	private bool pressButton;

	// Use this for initialization
	void Start ()
	{
		_pointerUp = false;
		_ScalaOriginal = transform.localScale;
		// If a curve is empty, its max time stays at zero, so that animation stops on its first
		// frame.
		if (ACInicio.length > 0) {
			var keyframe = ACInicio [ACInicio.length - 1];
			_MaxTimerAnim = keyframe.time;
		}
	
		if (ACFin.length > 0) {
			var keyframe = ACFin [ACFin.length - 1];
			_MaxTimerAnimEnd = keyframe.time;
		}
	
		setFlareValues ();
	
		if (_ActivarEfectoColor) {
			_Sprite = GetComponent<SpriteRenderer> ();
			if (_Sprite != null) {
				_OrigColor = _Sprite.material.color;
			}
		}

		// The layer decides which camera the touches are raycast through, and it overrides any
		// value set in the inspector.
		if (gameObject.layer == LayerMask.NameToLayer ("StoreButtons")) {
			_cameraName = "Store Camera";
		} else {
			_cameraName = "Main Camera";
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (_pos != null) {
			ConPosicionFija ();
		}
	
		if (_ActivarScaleInicio) {
			AnimarInicio ();
		}
	
		// Skipped while the start animation is running, because both animations advance the same
		// _TimerAnim.
		if (_ActivarScaleFin && !_ActivarScaleInicio) {
			AnimarFin ();
		}

		if (_ActivarEfectoColor) {
			EfectoGris ();
		}

		if (_EscalarX || _EscalarY) {
			EfectoEscala ();
		}

		// _pointerUp is set by OnDisable or by a press that misses this button, so restoring the
		// tint here lets a hidden button come back uncoloured.
		if (_pointerUp) {
			if(_Sprite){
				_Sprite.color = _OrigColor;
			}
			_pointerUp = false;
		}
	}

	void OnDisable ()
	{
		if (transform.localScale != _ScalaOriginal) {
			// A zero scale means Start has not stored a scale yet, so the restore is skipped
			// instead of shrinking the object to nothing.
			if (_ScalaOriginal != new Vector3 (0, 0, 0)) {
				transform.localScale = _ScalaOriginal;
			}
		}
		_pointerUp = true;
	}

	void ConPosicionFija ()
	{
		transform.position = _pos.transform.position;
	}

	private void AnimarInicio ()
	{
		// Dividing by timeScale turns the scaled deltaTime back into real frame time, so the curve
		// plays at the same speed while the game is slowed; for example, a deltaTime of 0.01 at
		// timeScale 0.5 adds 0.02.
		_TimerAnim += Time.deltaTime / Time.timeScale;
		if (_TimerAnim <= _MaxTimerAnim) {
			var pScale = _ScalaOriginal;
			// When only one axis is enabled, the other axis keeps its original value, and that
			// axis and z follow the curve.
			if (_EscalarX && _EscalarY) {
				pScale = _ScalaOriginal * ACInicio.Evaluate (_TimerAnim);
			} else if (_EscalarX) {
				pScale = _ScalaOriginal * ACInicio.Evaluate (_TimerAnim);
				pScale = new Vector3 (pScale.x, _ScalaOriginal.y, pScale.z);
			} else if (_EscalarY) {
				pScale = _ScalaOriginal * ACInicio.Evaluate (_TimerAnim);
				pScale = new Vector3 (_ScalaOriginal.x, pScale.y, pScale.z);
			}
			transform.localScale = pScale;
		
			if (_conFlare) {
				_flare.brightness = ACLens.Evaluate (_TimerAnim);
			}
		} else {
			_ActivarScaleInicio = false;
			_TimerAnim = 0;
		}
	}

	private void AnimarFin ()
	{
		_TimerAnim += Time.deltaTime / Time.timeScale;
		if (_TimerAnim <= _MaxTimerAnim) {
			var pScale = _ScalaOriginal;
			if (_EscalarX && _EscalarY) {
				pScale = _ScalaOriginal * ACFin.Evaluate (_TimerAnim);
			} else if (_EscalarX) {
				pScale = _ScalaOriginal * ACFin.Evaluate (_TimerAnim);
				pScale = new Vector3 (pScale.x, _ScalaOriginal.y, pScale.z);
			} else if (_EscalarY) {
				pScale = _ScalaOriginal * ACFin.Evaluate (_TimerAnim);
				pScale = new Vector3 (_ScalaOriginal.x, pScale.y, pScale.z);
			}
		
			transform.localScale = pScale;
			if (_conFlare) {
				_flare.brightness = ACLens.Evaluate (_TimerAnim);
			}
		} else {
			_ActivarScaleFin = false;
			_TimerAnim = 0;
			// Snaps back to the original scale, because the last value sampled from the curve may
			// not have been 1.
			transform.localScale = _ScalaOriginal;
		}
	}

	private void EfectoGris ()
	{
		foreach (Touch touch in Input.touches) {
			var vTouch = Vector3.zero;
			vTouch.x = touch.position.x;
			vTouch.y = touch.position.y;

			if (touch.phase == TouchPhase.Began) {
				OnPointerDown (vTouch);
			} else if (touch.phase == TouchPhase.Ended) {
				_Sprite.color = _OrigColor;
			}
		}
	}

	void OnPointerMove(Vector3 position){
		float yPos = (position.y - _posY) * 0.011f;
		if(yPos > 0.255f || yPos < -0.25f){
			_Sprite.color = _OrigColor;
		}
	}

	void OnPointerDown (Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == _cameraName) {
				Ray ray = cam.ScreenPointToRay (position);
				// Only the x and y of the camera ray are used: a 2D raycast from the ray origin
				// along its projected direction, up to 20 units.
				RaycastHit2D hit = Physics2D.Raycast (new Vector2 (ray.origin.x, ray.origin.y), new Vector2 (ray.direction.x, ray.direction.y), 20);
				if (hit) {
					GameObject _hitgame = hit.transform.gameObject;
					if (_hitgame == this.gameObject) {
						_pointerUp = false;
						_Sprite.color = _Cambio_Color;
					} else {
						_pointerUp = true;
						_Sprite.color = _OrigColor;
					}
				} else {
					_pointerUp = true;
					_Sprite.color = _OrigColor;
				}
			}
		}
	}

	private void EfectoEscala ()
	{
		foreach (Touch touch in Input.touches) {
			var vTouch = Vector3.zero;
			vTouch.x = touch.position.x;
			vTouch.y = touch.position.y;
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) {
				OnPointerDownEscala (vTouch);
			}
		}
	}

	void OnPointerDownEscala (Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == _cameraName) {
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit = Physics2D.Raycast (new Vector2 (ray.origin.x, ray.origin.y), new Vector2 (ray.direction.x, ray.direction.y), 20);
				if (hit) {
					GameObject _hitgame = hit.transform.gameObject;
					if (_hitgame == this.gameObject) {
						_ActivarScaleInicio = true;
					} else {
						_ActivarScaleFin = false;
					}
				}
			}
		}
	}

	void setFlareValues ()
	{
		if (_conFlare) {
			_flare.brightness = 0;
		}		
	}

	public float setAnimacionBoton (bool val)
	{
		_ActivarScaleInicio = val;
		// Returns the animation length in scaled seconds, so a caller that times with scaled time
		// waits the real length; for example, a curve ending at 0.3 with timeScale 2 returns 0.6.
		return _MaxTimerAnim * Time.timeScale;
	}

	public float setAnimacionBotonEnd (bool val)
	{
		_ActivarScaleFin = val;
		return _MaxTimerAnim * Time.timeScale;
	}
}
