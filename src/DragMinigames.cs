/*
 * Scrollable panel that follows the mouse or touch along one axis, chosen by exactly one of the
 * two serialized slider flags. Update runs the edge spring-back first, then release inertia, then
 * pointer down, drag and up handling, and finally the scroll wheel. A press starts a drag only
 * inside a rectangle spanned by two helper objects created in Start. Movement begins after 10
 * pixels, and the movement of the latest drag frame becomes the inertia velocity on release.
 * isDragging lets buttons ignore clicks while a drag is moving the panel.
 */
using UnityEngine;

public class DragMinigames : MonoBehaviour
{
	
	[SerializeField]
	private bool _HorizontalSlider;
	[SerializeField]
	private bool _VerticalSlider;

	private	Camera 	_camera;
	Vector3 	screenPoint;
	Vector3 	offset;
	Vector3 	curScreenPoint;
	Vector3 	curPosition;
	Vector3 	velocity;
	Vector3 	mouseDown;
	/// <summary>
	/// True from release until SmoothTime elapses or the panel passes a limit.
	/// </summary>
	bool 		underInertia		= false;
	bool 		isdraging 			= false;
	/// <summary>
	/// Set once a drag actually moves the panel and cleared on press and release; isDragging
	/// returns it.
	/// </summary>
	bool 		desactiveBtns 		= false;
	/// <summary>
	/// Interpolation fractions that grow while the panel sits past a limit and drop back to 0 once
	/// it is inside again.
	/// </summary>
	float 		timeLerpLeft		= 0;
	float 		timeLerpRight		= 0;
	[SerializeField]
	private float 		MouseWheelDrag	=0.75f;	//Sensivilidad rueda mouse
	
	/// <summary>
	/// The FixedUpdate methods treat limitLeft as the minimum and limitRight as the maximum of the
	/// sliding coordinate (x or y) in local space.
	/// </summary>
	[SerializeField]
	private float limitLeft;
	[SerializeField]
	private float limitRight;
	
	[SerializeField]
	private float SmoothTime;
	
	[SerializeField]
	private GameObject UpLeftPoint;
	[SerializeField]
	private GameObject DownRightPoint;
	
	
	private bool dragging;
	private string touchState;
	private float time;
	private bool initDragInRectangle;
	
	
	public float LimitLeft {
		set
		{
			limitLeft = value;
		}
	}
	
	public float LimitRight {
		set
		{
			limitRight = value;
		}
	}
	
	private Vector3 _prevPosition;
	private Vector3 _prevVelocity;

	/// <summary>
	/// Only logs the error for both flags or neither; the component keeps running either way.
	/// </summary>
	void Awake()
	{
		if(_HorizontalSlider && _VerticalSlider)
		{
			Debug.LogError("Selecciona solo un tipo de slider a la vez");
		}
		else if(!_HorizontalSlider && !_VerticalSlider)
		{
			Debug.LogError("Selecciona un tipo de slider");
		}
	}
	// Use this for initialization
	void Start ()
	{
		//Busca la camara
		foreach (Camera c in Camera.allCameras) {
			// Takes the last camera with this name; every pointer conversion goes through it.
			if (c.name == "Store Camera") {
				_camera = c;
			}
		}
		
		mouseDown = Vector3.zero;
		dragging = false;
		
		// The helper objects are children of the panel, so the hit rectangle from local (-4.5,4.5)
		// to (4.5,-6) moves with it.
		UpLeftPoint = new GameObject();
		UpLeftPoint.transform.parent = this.transform;
		UpLeftPoint.transform.localPosition = new Vector3(-4.5f,4.5f,0);
		UpLeftPoint.name = "PonterDrag";
		
		DownRightPoint= new GameObject();
		DownRightPoint.transform.parent = this.transform;
		DownRightPoint.transform.localPosition= new Vector3(4.5f,-6,0);
		DownRightPoint.name = "PonterDrag";	
	}
	
	
	// Update is called once per frame
	void Update ()
	{
				// Spring-back runs before inertia, so a panel past a limit has underInertia and
				// time cleared before the inertia step can push it further.
				if(_HorizontalSlider)
				{
					FixedUpdateHorizontal();
				}
				else if (_VerticalSlider)
				{
					FixedUpdateVertical();
				}
		
		
		if(_HorizontalSlider)
		{
			UpdateHorizontal();
		}
		else if (_VerticalSlider)
		{
			UpdateVertical();
		}
		
		
		if (Input.GetMouseButtonDown (0)) {
			OnPointerDown (Input.mousePosition);
		} else if (Input.GetMouseButton (0)) {
			OnPointerDrag (Input.mousePosition);
		} else if (Input.GetMouseButtonUp (0)) {
			OnPointerUp (Input.mousePosition);
		}	
		
		// Scrolling down raises y by MouseWheelDrag and scrolling up lowers it; OnPointerMouseDrag
		// ignores the wheel on horizontal sliders.
		if (Input.GetAxis ("Mouse ScrollWheel") < 0) {
			OnPointerMouseDrag (1);
		} else if (Input.GetAxis ("Mouse ScrollWheel") > 0) {
			OnPointerMouseDrag (-1);
		}
	}
	
	void UpdateHorizontal ()
	{
		//Para que se mueva cuando se suelta
		if (underInertia && time<=SmoothTime) {
			if (velocity.x > 0 || velocity.x < 0) {
				if (velocity.x > 1) {
					velocity.x = 1;
				}
				if (velocity.x < -1) {
					velocity.x = -1;
				}
				velocity.y = 0;
				velocity.z = 0;
				this.transform.localPosition += velocity;
				velocity = Vector3.Lerp (velocity, Vector3.zero, time);
			}
			// Unscaled time makes inertia behave the same when Time.timeScale is 0.
			time+=Time.unscaledDeltaTime;
		} else {
			underInertia = false;
			time=0;
		}
	}
	
	void UpdateVertical ()
	{
		//Para que se mueva cuando se suelta
		if (underInertia && time<=SmoothTime) {
			if ( velocity.y > 0 || velocity.y < 0) {
				if (velocity.y > 1) {
					velocity.y = 1;
				}
				if (velocity.y < -1) {
					velocity.y = -1;
				}
				velocity.x = 0;
				velocity.z = 0;
				this.transform.localPosition += velocity;
				velocity = Vector3.Lerp (velocity, Vector3.zero, time);
			}
			time+=Time.unscaledDeltaTime;
		} else {
			underInertia = false;
			time=0;
		}
	}
	
	void FixedUpdate()
	{
	}
	
	void FixedUpdateHorizontal()
	{
		//Marco izquierdo
		if (this.transform.localPosition.x <= limitLeft && !isdraging) {
			Vector3 tempPos = this.transform.localPosition;
			tempPos.z=0;
			this.transform.localPosition = tempPos;
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition,new Vector3(limitRight,tempPos.y,0),timeLerpLeft);
			
			underInertia = false;
			time = 0;
			timeLerpLeft+=Time.unscaledDeltaTime/10f;
		} else {
			timeLerpLeft=0;
		}
		
		//Derecha
		if (this.transform.localPosition.x >= limitRight && !isdraging) {
			Vector3 tempPos = this.transform.localPosition;
			tempPos.z=0;
			this.transform.localPosition = tempPos;
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition,new Vector3(limitRight,tempPos.y,0),timeLerpRight);
			
			underInertia = false;
			time = 0;
			timeLerpRight+=Time.unscaledDeltaTime/5f;
		} else {
			timeLerpRight=0;
			
		}
	}
	
	void FixedUpdateVertical()
	{
		//Marco izquierdo
		if (this.transform.localPosition.y <= limitLeft && !isdraging) {
			Vector3 tempPos = this.transform.localPosition;
			tempPos.z=0;
			this.transform.localPosition = tempPos;
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition,new Vector3(tempPos.x,limitLeft,0),timeLerpLeft);
			
			if (this.transform.localPosition.y > limitLeft) {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x,limitLeft,this.transform.localPosition.z);
			}
			
			underInertia = false;
			time = 0;
			timeLerpLeft+=Time.unscaledDeltaTime/2.5f;
		} else {
			timeLerpLeft=0;
		}
		
		//Derecha
		if (this.transform.localPosition.y >= limitRight && !isdraging) {
			Vector3 tempPos = this.transform.localPosition;
			tempPos.z=0;
			this.transform.localPosition = tempPos;
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition,new Vector3(tempPos.x,limitRight,0),timeLerpRight);
			
			if (this.transform.localPosition.y<limitRight) {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x,limitRight,this.transform.localPosition.z);
			}
			
			underInertia = false;
			time = 0;
			timeLerpRight+=Time.unscaledDeltaTime/2.5f;
			
		} else {
			timeLerpRight=0;
			
		}
		
	}
	
	/// <summary>
	/// True only after the 10 pixel threshold has been crossed and until release, not for the whole
	/// time the button is held.
	/// </summary>
	public bool isDragging()
	{
		return desactiveBtns;
	}
	
	void OnPointerDown (Vector3 pointer)
	{
		// The ray origin is used as the pointer's world position.
		Vector3 posTouch = _camera.ScreenPointToRay(pointer).origin;												//posición en mundo del puntero
				
		// Presses outside the rectangle leave initDragInRectangle false, so drag events are
		// ignored, but the velocity reset below still stops inertia.
		if(posTouch.y <= UpLeftPoint.transform.position.y
		   && posTouch.y >= DownRightPoint.transform.position.y
		   && posTouch.x <= DownRightPoint.transform.position.x
		   && posTouch.x >= UpLeftPoint.transform.position.x
		   )
		{
			initDragInRectangle = true;
			desactiveBtns = false;
			
			//Inertia
			time = 0;
			//Para poder calcular el offset
			screenPoint = _camera.WorldToScreenPoint (gameObject.transform.localPosition);
			if (_HorizontalSlider) {
				offset = gameObject.transform.localPosition - _camera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, screenPoint.y, screenPoint.z));				
			} else if (_VerticalSlider) {
				offset = gameObject.transform.localPosition - _camera.ScreenToWorldPoint (new Vector3 (screenPoint.x, Input.mousePosition.y, screenPoint.z));				
			}
			underInertia = false;
			isdraging = true;
			mouseDown = Input.mousePosition;
			dragging = false;
			_prevPosition = _camera.ScreenToWorldPoint (curScreenPoint) + offset;
		}
		velocity = Vector3.zero;
		_prevVelocity = Vector3.zero;
	}
	
	void OnPointerDrag (Vector3 pointer)
	{
		if(initDragInRectangle)
		{
		Vector3 posTouch = _camera.ScreenPointToRay(pointer).origin;												//posición en mundo del puntero
		if(posTouch.y <= UpLeftPoint.transform.position.y
		   && posTouch.y >= DownRightPoint.transform.position.y
		   && posTouch.x <= DownRightPoint.transform.position.x
		   && posTouch.x >= UpLeftPoint.transform.position.x
		   )
		{
			//Movimiento horizontal y vertical
			if (_HorizontalSlider) {
				// A 10 pixel dead zone stops taps on buttons inside the panel from moving it. Once
				// the zone is crossed, dragging stays true until release.
				if (Mathf.Abs (Input.mousePosition.x - mouseDown.x) > 10 || dragging) {
					dragging = true;
					Vector3 prevPos = curPosition;
					//Ratón
					curScreenPoint	= new Vector3 (Input.mousePosition.x, screenPoint.y, screenPoint.z);
					curPosition		= _camera.ScreenToWorldPoint (curScreenPoint) + offset;
					// Displacement since the previous drag frame; it is reused as the inertia
					// velocity after release.
					velocity		= curPosition - prevPos;	//Para hacer la inercia
					curPosition.y	= this.transform.localPosition.y;
					curPosition.z	= 0;
					
					//Mover
					this.transform.localPosition = curPosition;
					desactiveBtns = true;
				}
			} else if (_VerticalSlider) {
				if (Mathf.Abs (Input.mousePosition.y - mouseDown.y) > 10 || dragging) {
					dragging = true;
					Vector3 prevPos = curPosition;
					//Ratón
					curScreenPoint	= new Vector3 (screenPoint.x, Input.mousePosition.y, screenPoint.z);
					curPosition		= _camera.ScreenToWorldPoint (curScreenPoint) + offset;
					// OnPointerUp gives vertical sliders this one-frame-older velocity instead of
					// the last frame's movement.
					_prevVelocity	= velocity;
					velocity		= curPosition - prevPos;	//Para hacer la inercia

					curPosition.x	= this.transform.localPosition.x;
					curPosition.z	= 0;
					
					//Mover
					this.transform.localPosition = curPosition;
					desactiveBtns = true;
				}
			}
		}
		}
	}

	//Mover por el scrolll
	void OnPointerMouseDrag (int pointer)
	{
		if (_VerticalSlider) {
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y + pointer * MouseWheelDrag, this.transform.localPosition.z);
		}
	}
	

	void OnPointerUp (Vector3 pointer)
	{		
	
		if(_VerticalSlider)
		{
			velocity = _prevVelocity;
		}
		
		initDragInRectangle = false;
		desactiveBtns = false;
		// Inertia starts on every release, even when the press began outside the rectangle.
		underInertia = true;
		isdraging = false;
		dragging = false;
	}
	
	/// <summary>
	/// Sets limitLeft, the minimum bound. The field and the property both write the same value.
	/// </summary>
	public void setUpPosition(float pValue)
	{
		limitLeft = pValue;
		LimitLeft = pValue;
	}
	
	public void setDownPosition(float pValue)
	{
		limitRight = pValue;
		LimitRight = pValue;
	}
	
	
	/// <summary>
	/// Removes the helper objects, which would otherwise outlive the removal of just this
	/// component.
	/// </summary>
	void OnDestroy ()
	{
		Destroy(this.UpLeftPoint.gameObject);
		Destroy(this.DownRightPoint.gameObject);
	}
}
