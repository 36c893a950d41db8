/*
 * Builds a two-column grid of minigame buttons from the prefab list; the grid can be dragged
 * vertically, and the panel can be closed. Start blocks dragging elsewhere and OnDestroy restores
 * it. A press on an object tagged "Container" lets the grid follow the finger. A press on close or
 * back sets canClose, and a later release on either button destroys the panel. showPopupEnergy and
 * hidePopupEnergy swap the grid for the energy popup, which PopupEnergy dismisses.
 */
using UnityEngine;

public class MinigamesGUI : MonoBehaviour {
	
	[SerializeField]GameObject btn_close, btn_back;
	[SerializeField]Transform ButtonsContainer;
	[SerializeField]GameObject _popupEnergy;

	[SerializeField]PrefabsList _prefabs;

	int _filas;
	float _posY, _movY, _maxMovY, _maxMovYNeg;
	bool _move, canClose;
	float _moveY, _positionY;

	// Use this for initialization
	void Start () {
		
		Configuration.Instance.setCanDrag (false);
		createMinigames ();
	}

	/// <summary>
	/// Buttons alternate between x = -1.5 and x = 1.5, dropping 3 units after each full row from y
	/// = 4. With five buttons the rows sit at y = 4, 1 and -2, the fifth button is alone on the
	/// left, and _filas is 2 because only full rows are counted.
	/// </summary>
	void createMinigames()
	{		
		ButtonsContainer.position = new Vector3 (0f, 0f, 0f);

		// Destroy is deferred, so the child count and indices stay valid while the loop runs.
		int _numobj = ButtonsContainer.childCount;
		for (int i = 0; i < _numobj; i++) {
			GameObject _go = ButtonsContainer.GetChild (i).gameObject;
			Destroy (_go);
		}

		_posY = 0f;
		_movY = 0f;
		int _columna = 0;
		_filas = 0;

		GameObject[] _minigamesbuttons = _prefabs.getMinigamesButtons ();
		Vector3 _position = new Vector3 (-1.5f, 4f, -14.1f);
		for (int i = 0; i < _minigamesbuttons.Length; i++) { 
			if (_minigamesbuttons[i] != null) {
				GameObject _go = (GameObject)Instantiate(_minigamesbuttons[i]);
				_go.transform.parent = ButtonsContainer;
				_go.transform.position = _position;

				_columna++;
				if (_columna == 2) {
					_filas ++;
					_columna = 0;
					_position.x = -1.5f;
					_position.y -= 3f;
				} else {
					_position.x = 1.5f;
				}
			}else{
				break;
			}
		}

		// Scrolling is allowed only with more than two full rows, at 0.7 units per row; for
		// example, 4 rows give _maxMovY = 2.8.
		if (_filas > 2) {
            _maxMovY = (0.7f * _filas);
		} else {
			_maxMovY = 0f;
		}

		_maxMovYNeg = 0f;

	}

	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (0f, transform.position.y, transform.position.z);
		leerTouch ();
	}

	void leerTouch(){
		if (Input.GetKeyDown (KeyCode.Escape))
			closeMinigamesGUI ();
		
		foreach (Touch touch in Input.touches) {

			Vector3 currentTouchPosition = Vector3.zero;
			currentTouchPosition.x = touch.position.x;
			currentTouchPosition.y = touch.position.y;

			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan (
					currentTouchPosition);
			}
			if (touch.phase == TouchPhase.Ended) {
				OnPointerEnded (
					currentTouchPosition);
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				OnPointerMoved (
					currentTouchPosition);
			}
		}
	}

	void OnPointerBegan (Vector3 position) {
		
		// Resets the travel total and records the press height that OnPointerMoved measures from.
		_moveY = 0f;
		_positionY = position.y;
		_posY = position.y;

		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {
				Ray r = cam.ScreenPointToRay(position);
				// Set ray length here. Here, the ray is 20 meters
				RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20);
				if (hit) {
					GameObject _go = hit.transform.gameObject;
					if (_go.tag == "Container") {
						_move = true;
					}

					if (_go == btn_close) {
						canClose = true;
					}
					if (_go == btn_back) {
						canClose = true;
					}
				}
			}
		}
	}
	void OnPointerMoved (Vector3 position) {
		if (_move) {
			// Finger travel in pixels is scaled by 0.01, so a 50-pixel move up gives _m = 0.5. The
			// step is applied only if it keeps _movY strictly between the two bounds, and _posY
			// advances only on accepted steps.
			float _m = (position.y - _posY)*0.01f ;
			if(_movY + _m < _maxMovY && _movY + _m > _maxMovYNeg){
				_movY += _m;
				_maxMovYNeg -= _m;
				_posY = position.y;
				ButtonsContainer.transform.position = new Vector3(ButtonsContainer.transform.position.x, ButtonsContainer.transform.position.y + _m, ButtonsContainer.transform.position.z); 
			}
		}
		// Adds the distance from the press point on every call, not the change since the last
		// frame.
		_moveY = _moveY + Mathf.Abs (_positionY - position.y);
	}
	void OnPointerEnded (Vector3 position) {
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {
				Ray r = cam.ScreenPointToRay(position);
				// Set ray length here. Here, the ray is 20 meters
				RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20);
				if (hit) {
					GameObject _go = hit.transform.gameObject;
					// canClose is set by a press on close or back and is not cleared here.
					if (_go == btn_close && canClose) {
						closeMinigamesGUI ();
					}
					if (_go == btn_back && canClose) {
						closeMinigamesGUI ();
					}
				}
			}
		}
	}
	void closeMinigamesGUI()
	{			
		Destroy (gameObject);
	}

	/// <summary>
	/// Hides the grid while the energy popup is shown; hidePopupEnergy reverses both.
	/// </summary>
	public void showPopupEnergy(){
		ButtonsContainer.gameObject.SetActive (false);
		_popupEnergy.SetActive (true);
	}

    /// <summary>
    /// Dragging is restored on destruction, so it comes back however the panel is removed.
    /// </summary>
    void OnDestroy()
    {
		Configuration.Instance.setCanDrag (true);
    }

	public void hidePopupEnergy(){
		ButtonsContainer.gameObject.SetActive (true);
		_popupEnergy.SetActive (false);
	}
}
