/*
 * Makes its object a strip that scrolls along one axis, chosen by _HorizontalSlider or
 * _VerticalSlider. A mouse press inside a fixed world rectangle seen through the "Store Camera"
 * starts a drag. After 10 pixels of travel the object follows the pointer, and on release the last
 * per-frame delta is handed to Update as inertia. FixedUpdate pulls the object back toward
 * limitLeft or limitRight whenever it sits past them and no drag is active. In vertical mode,
 * limitLeft is the lower y bound and limitRight the upper.
 */
using UnityEngine;

public class Drag : MonoBehaviour {
		
		[SerializeField]
		private float MouseWheelDrag = 0.75f; //La velocidad de scroll cuando se toca la rueda del mouse
		[SerializeField]
		private bool _HorizontalSlider;
		[SerializeField]
		private bool _VerticalSlider;
		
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
		private Camera _camera;
		private Vector3 screenPoint;
		private Vector3 offset;
		private Vector3 curScreenPoint;
		private Vector3 curPosition;
		
		/// <summary>
		/// Per-frame position change while dragging; after release it drives the inertia glide.
		/// </summary>
		private Vector3 velocity;
		
		private Vector3 mouseDown;
		
		/// <summary>
		/// True from release until SmoothTime seconds pass or a limit is reached; Update moves the
		/// object by velocity only while it holds.
		/// </summary>
		private bool underInertia;
		/// <summary>
		/// True between a press inside the rectangle and the release; the pull-back in FixedUpdate
		/// waits while it is set.
		/// </summary>
		private bool isdraging;
		
		private bool desactiveBtns;//para cuando se arrastra
		
		
		/// <summary>
		/// Set once the pointer has moved more than 10 pixels from mouseDown along the slider axis;
		/// after that, every drag frame moves the object.
		/// </summary>
		private bool dragging;
		
		private string touchState;
		
		/// <summary>
		/// Lerp factors for the pull-back at each limit. They grow each fixed step while the object
		/// is past that limit and reset to 0 otherwise.
		/// </summary>
		private float timeLerpLeft;
		private float timeLerpRight;
		
		private float time;

		/// <summary>
		/// Set only when the press began inside the rectangle, so drags that start outside it never
		/// move the object.
		/// </summary>
		private bool initDragInRectangle =false;
		
		public float LimitLeft{
			set{
				this.limitLeft =value;
			}
		}
		
		public float LimitRight{
			set{
				this.limitRight =value;
			}
		}

		private Vector3 _prevPosition;
		private Vector3 _prevVelocity;
		
		void Awake(){
			// Only an error is logged, and the component keeps running. With both flags set, the
			// horizontal path wins in Update and FixedUpdate; with neither set, the object is
			// never moved.
			if(_HorizontalSlider && _VerticalSlider){
				Debug.LogError("Selecciona solo un tipo de slider a la vez");
			}else if(!_HorizontalSlider && !_VerticalSlider){
				Debug.LogError("Selecciona un tipo de slider");
			}
		}
		
		void Start () {
			foreach (Camera cam in Camera.allCameras) {
				if (cam.name == "Store Camera") {
					_camera =cam;
				}
			}
			
			mouseDown =Vector3.zero;
			
			 dragging =false;


			// The serialized corner objects are replaced by new ones at (-4.5, 4.5) and (4.5,
			// -5.5), so the press rectangle is always those world bounds. OnDestroy removes them.
			UpLeftPoint =new GameObject();
			UpLeftPoint.transform.position =new Vector3(-4.5f,4.5f,0);
			UpLeftPoint.name ="PonterDrag";

			DownRightPoint =new GameObject();
			DownRightPoint.transform.position =new Vector3(4.5f,-5.5f,0);	
			DownRightPoint.name ="PonterDrag";

		}
		
		// Update is called once per frame
		void Update () {
			
			
			if(_HorizontalSlider){
				UpdateHorizontal();
			}else if(_VerticalSlider){
				UpdateVertical();
			}
			
			if(Input.GetMouseButtonDown(0)){
				OnPointerDown(Input.mousePosition);
			}else if (Input.GetMouseButton(0)){
				OnPointerDrag(Input.mousePosition);
			}else if(Input.GetMouseButtonUp(0)){
				OnPointerUp(Input.mousePosition);
			}

			if(Input.GetAxis("Mouse ScrollWheel") < 0f ) // backwards
			{
				OnPointerMouseDrag(1);
			}
			else if(Input.GetAxis("Mouse ScrollWheel") > 0f ) // forwards
			{
				OnPointerMouseDrag(-1);
			}
			
		}
	
		private void UpdateHorizontal(){
			// While gliding, the step is clamped to ±1 unit per frame and then shrunk by Lerp,
			// using the elapsed time as the factor, so braking strengthens over time. For example,
			// at time 0.5 a step of 0.4 becomes 0.2. Once time exceeds SmoothTime, the glide stops
			// and time resets.
			if(underInertia && time <= SmoothTime){
				if(velocity.x > 0 || velocity.x < 0){
					if(velocity.x >1){
						velocity.x =1;
					}
					if(velocity.x <-1){
						velocity.x =-1;
					}
					velocity.y =0;
					velocity.z =0;
					
					transform.localPosition +=velocity;
					velocity = Vector3.Lerp(velocity ,Vector3.zero, time);
				}
				time +=Time.smoothDeltaTime;
			}else{
				underInertia =false;
				time =0;
			}
			
			
		}
		
		private void UpdateVertical(){
			if(underInertia && time <= SmoothTime){
				if(velocity.y > 0 || velocity.y < 0){
					if(velocity.y >1){
						velocity.y =1;
					}
					if(velocity.y <-1){
						velocity.y =-1;
					}
					
					
					velocity.x =0;
					velocity.z =0;
					
					transform.localPosition +=velocity;
					velocity = Vector3.Lerp(velocity ,Vector3.zero, time);
				}
				time +=Time.smoothDeltaTime;
			}else{

				underInertia =false;
				time =0;
			}
			
			
		}
		
		void FixedUpdate(){
			if(_HorizontalSlider){
				FixedUpdateHorizontal();
			}else if(_VerticalSlider){
				FixedUpdateVertical();
			}
			
		}
		void FixedUpdateHorizontal(){
			// Past the left limit with no drag, the object eases toward the limit and any inertia
			// is cancelled. The factor rises by fixedDeltaTime/10 per step here and by /5 on the
			// right; at a 0.02 s step, the left factor grows by 0.002.
			if(transform.localPosition.x <= limitLeft && !isdraging){
				
				Vector3 newPos =transform.localPosition;
				newPos.z =0;
				
				transform.localPosition =newPos;
				transform.localPosition =Vector3.Lerp(transform.localPosition,new Vector3(limitLeft,newPos.y,0),timeLerpLeft);
				underInertia =false;
				time =0;
				timeLerpLeft +=Time.fixedDeltaTime/10;
			}else{
				timeLerpLeft =0;
			}
			
			if(transform.localPosition.x >= limitRight && !isdraging){
				
				Vector3 newPos =transform.localPosition;
				newPos.z =0;
				transform.localPosition =newPos;
				transform.localPosition =Vector3.Lerp(transform.localPosition,new Vector3(limitRight,newPos.y,0),timeLerpRight);
				underInertia =false;
				time =0;
				timeLerpRight +=Time.fixedDeltaTime/5;
			}else{
				timeLerpRight =0;
			}
			
		}	
		
		void FixedUpdateVertical(){
			// In vertical mode, a y below limitLeft is pulled up toward it with the factor rising
			// by fixedDeltaTime/2.5 per step, and the result is capped at limitLeft.
			if(transform.localPosition.y <= limitLeft && !isdraging){
				
				Vector3 newPos =transform.localPosition;
				newPos.z =0;
				
				transform.localPosition =newPos;
				transform.localPosition =Vector3.Lerp(transform.localPosition,new Vector3(newPos.x,limitLeft,0),timeLerpLeft);

				if(transform.localPosition.y > limitLeft){
					transform.localPosition = new Vector3(transform.localPosition.x,limitLeft,transform.localPosition.z);
				}
				
				underInertia =false;
				time =0;
				timeLerpLeft +=Time.fixedDeltaTime/2.5f;
			}else{
				
				timeLerpLeft =0;
			}
			
			// A y above limitRight is pulled down the same way and capped at limitRight.
			if(transform.localPosition.y >= limitRight && !isdraging){
				
				Vector3 newPos =transform.localPosition;
				
				newPos.z =0;
				transform.localPosition =newPos;
				transform.localPosition =Vector3.Lerp(transform.localPosition,new Vector3(newPos.x,limitRight,0),timeLerpRight);
				
				if(transform.localPosition.y < limitRight){
					transform.localPosition = new Vector3(transform.localPosition.x,limitRight,transform.localPosition.z);
				}

				underInertia =false;
				time =0;
				timeLerpRight +=Time.fixedDeltaTime/2.5f;
			}else{
				
				timeLerpRight =0;
			}
			
		}

		//Determina sihay una simulacion drag
		public bool isDragging(){
			// Reports whether the current press has passed the drag threshold; it is cleared on
			// each press and release.
			return desactiveBtns;
		}
		
		void OnPointerDown(Vector3 pointer){
						
			// The ray origin supplies the pointer's world x and y for the rectangle test.
			Vector3 positionRay =_camera.ScreenPointToRay(pointer).origin;
			
			//Si la toco en el rectangulo
			if(positionRay.y <= UpLeftPoint.transform.position.y){
				if(positionRay.y >= DownRightPoint.transform.position.y){
					if(positionRay.x <= DownRightPoint.transform.position.x){
						if(positionRay.x >= UpLeftPoint.transform.position.x){
							initDragInRectangle =true;

							desactiveBtns =false;
							time =0;
							screenPoint = _camera.WorldToScreenPoint(gameObject.transform.localPosition);

							
							if(_HorizontalSlider){							
								// offset keeps the grabbed point fixed under the pointer. It is
								// the object's position minus the pointer's world position, built
								// from the pointer's x (or y) alone and the object's own screen
								// depth.
								offset =gameObject.transform.localPosition - _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,screenPoint.y,screenPoint.z));
							}else if(_VerticalSlider){
								offset =gameObject.transform.localPosition - _camera.ScreenToWorldPoint(new Vector3(screenPoint.x,Input.mousePosition.y,screenPoint.z));
							}
							
							underInertia =false;
							isdraging =true;
							
							mouseDown =Input.mousePosition;
							
							dragging =false;
							
							_prevPosition =_camera.ScreenToWorldPoint(curScreenPoint) + offset;
						}
					}
				}
			}			
			
			
			// Any press, inside the rectangle or not, zeroes the velocity and so halts an inertia
			// glide.
			velocity =Vector3.zero;
			_prevVelocity =Vector3.zero;

		}
		
		void OnPointerDrag(Vector3 pointer){
			if(initDragInRectangle){
				Vector3 positionRay =_camera.ScreenPointToRay(pointer).origin;
				
				//Si la toco en el rectangulo
				if(positionRay.y <= UpLeftPoint.transform.position.y){
					if(positionRay.y >= DownRightPoint.transform.position.y){
						if(positionRay.x <= DownRightPoint.transform.position.x){
							if(positionRay.x >= UpLeftPoint.transform.position.x){	
 	
								if(_HorizontalSlider){
									// A 10-pixel dead zone separates taps from drags; once it is
									// exceeded, dragging stays set until release.
									if(Mathf.Abs(Input.mousePosition.x -mouseDown.x) >10 || dragging){	
										dragging =true;
										Vector3 prevPosition =curPosition;
										curScreenPoint = new Vector3(Input.mousePosition.x,screenPoint.y,screenPoint.z);
										
										curPosition = _camera.ScreenToWorldPoint(curScreenPoint)+offset;
										velocity =curPosition - prevPosition;
										// Only the slider axis follows the pointer; the other axis
										// is held and z is forced to 0.
										curPosition.y =transform.localPosition.y;
										curPosition.z =0;
										
										transform.localPosition =curPosition;
										
										desactiveBtns =true;
									}
								}else if(_VerticalSlider){
									
									if(Mathf.Abs(Input.mousePosition.y -mouseDown.y) >10 || dragging){	

										dragging =true;
										Vector3 prevPosition =curPosition;
										curScreenPoint = new Vector3(screenPoint.x,Input.mousePosition.y,screenPoint.z);
										
										curPosition = _camera.ScreenToWorldPoint(curScreenPoint)+offset;

										// _prevVelocity keeps the previous frame's delta, which
										// OnPointerUp uses in vertical mode.
										_prevVelocity =velocity;
										velocity =curPosition - prevPosition;

										curPosition.x =transform.localPosition.x;
										curPosition.z =0;
										
										transform.localPosition =curPosition;
										
										desactiveBtns =true;
										
									}
								}	
							}	
						}
					}
				}
			}
		}
		
		void OnPointerMouseDrag(int pointer){
			if(_VerticalSlider){
				// Each frame with scroll input moves a vertical strip by MouseWheelDrag. Backward
				// scroll passes 1, which raises y by 0.75 with the default value.
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y+ (pointer * MouseWheelDrag), transform.localPosition.z);
			}
		}
		
		void OnPointerUp(Vector3 pointer){
			if(_VerticalSlider){
				// In vertical mode, the glide uses the delta from the frame before the last rather
				// than the last.
				velocity =_prevVelocity;
			}

			initDragInRectangle =false;
			desactiveBtns =false;
			// Inertia starts on every release; with zero velocity it only runs out the timer.
			underInertia =true;
			isdraging =false;
			dragging =false;
		}

		/// <summary>
		/// Sets the lower vertical or left horizontal limit; the field and the property receive the
		/// same value.
		/// </summary>
		public void setUpPosition(float pValue){
			limitLeft =pValue;
			LimitLeft =pValue;

		}

		public void setDownPosition(float pValue){
			limitRight =pValue;
			LimitRight =pValue;;
		}

		void OnDestroy(){
			Destroy(UpLeftPoint.gameObject);
			Destroy(DownRightPoint.gameObject);
		}
	}
