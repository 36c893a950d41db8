/*
 * Lets the player grab a ball by touch and pull it with physics joints. A touch that begins on a
 * Ball-tagged collider turns on the spring and distance joints, moving the touch drags their
 * shared anchor inside a clamped box, and ending the touch turns them off. Camera dragging in
 * Configuration is blocked for the whole grab, and each collision adds fun and may play a sound.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	[SerializeField] private eBalls _ballType;
	[SerializeField] private SpriteRenderer _sprite;
	[SerializeField] private bool _moveTheBall;
	private float _posAntX;
	private float _posAntY;
	private float _posX;
	private float _posY;
	private bool _isMove;
	private SpringJoint2D spring;
	private DistanceJoint2D distanceJ;
	private AudioSource _aud;

	// Use this for initialization
	void Start () {
		_aud = GetComponent<AudioSource>();
		spring = gameObject.GetComponent<SpringJoint2D>();
		distanceJ = gameObject.GetComponent<DistanceJoint2D>();
		spring.enabled = false;
		// Puts the spring's anchor on the ball's starting position until a grab moves it.
		spring.connectedAnchor = gameObject.transform.position;
		_moveTheBall = false;
	}
	
	// Update is called once per frame
	void Update () {
		leertouch();

		// Counts as moving when either velocity component is beyond ±1; for example (0.5, -1.2)
		// gives true and (0.9, 0.9) gives false.
		if (rigidbody2D.velocity.x > 1 || rigidbody2D.velocity.y > 1 || rigidbody2D.velocity.x < -1 || rigidbody2D.velocity.y < -1) {
			_isMove = true;
		} else {
			_isMove = false;
		}		  
	}

	void leertouch (){

		foreach( Touch touch in Input.touches) {
			Vector3 touchPos = Vector3.zero;
			touchPos.x = touch.position.x;
			touchPos.y = touch.position.y;

			// _moveTheBall gates the phases: Began only starts a grab when none is active, and
			// Moved or Ended only act during one.
			if (touch.phase == TouchPhase.Began && !_moveTheBall) {
				OnPointerBegan(touchPos);
			}
			
			if (touch.phase == TouchPhase.Moved && _moveTheBall) {
				OnPointerMoved(touchPos);
			}
			
			if (touch.phase == TouchPhase.Ended && _moveTheBall) {
				OnPointerEnded(touchPos);
			}
		}
	}

	void OnPointerBegan(Vector3 position){

		foreach (Camera pCam in Camera.allCameras) { 
			if(pCam.name == "Main Camera"){
				Ray ray = pCam.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);	
				if(hit){
					GameObject go = hit.transform.gameObject;
					if(go.tag == "Ball"){
						spring.enabled = true;
						distanceJ.enabled = true;
						_moveTheBall = true;
						OnPointerMoved(position);
						Configuration.Instance.setCanDrag(false);
					}
				}
			}
		}
	}

	void OnPointerMoved(Vector3 pPosition){

		if (spring.enabled) {
			Vector3 mousePosition = Input.mousePosition;
			Vector3 worldPosition = Camera.main.ScreenToWorldPoint(mousePosition);

			// Keeps the anchor inside x in [-2.5, 2.5] and y in [-4, 4], so a pointer at world
			// (3.1, -5) puts the anchor at (2.5, -4).
			if (worldPosition.y < -4) {
				worldPosition.y = -4;
			} else if (worldPosition.y > 4) {
				worldPosition.y = 4;
			}
			
			if (worldPosition.x < -2.5f) {
				worldPosition.x = -2.5f;
			} else if (worldPosition.x > 2.5f) {
				worldPosition.x = 2.5f;
			}
			worldPosition.z = -30;
			
			
			spring.connectedAnchor = (Vector2)worldPosition;
			distanceJ.connectedAnchor = (Vector2)worldPosition;
		}
	}

	void OnPointerEnded(Vector3 pPosition){
		if (spring.enabled) {
			Configuration.Instance.setCanDrag(true);
		}
		_moveTheBall = false;		
		distanceJ.enabled = false;
		spring.enabled = false;		
	}

	void OnCollisionEnter2D(Collision2D pCollision){
		Configuration.Instance.addFun(0.06f);
		if(PlayerPrefs.GetInt("Sound", 1) != 0) {
			_aud.Play();
		}
	}

	public eBalls getBallType(){
		return _ballType;
	}

	public bool getIsMove(){
		return _isMove;
	}

	public SpriteRenderer getSpriteRenderer(){
		return _sprite;
	}

}
