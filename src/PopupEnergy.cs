/*
 * Dismisses the enclosing MinigamesGUI's energy popup when a release lands on BtnCollider,
 * hit-tested through the camera named "Main Camera".
 */
using UnityEngine;

public class PopupEnergy : MonoBehaviour {

	[SerializeField]GameObject BtnCollider;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		leerTouch ();
	}

	void leerTouch(){
		
		// Escape is treated as a release at the mouse position, so it dismisses the popup only if
		// that point is over BtnCollider.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			Vector3 currentPosition = Input.mousePosition;
			OnPointerEnded(currentPosition);
		}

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
	}
	void OnPointerMoved (Vector3 position) {
	}
	void OnPointerEnded (Vector3 position) {
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {
				Ray r = cam.ScreenPointToRay(position);
				// Set ray length here. Here, the ray is 20 meters
				RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, 20);
				if (hit) {
					GameObject _go = hit.transform.gameObject;
					if (_go == BtnCollider) {
						// GetComponentInParent searches this object and its ancestors, so the
						// popup must sit under a MinigamesGUI.
						GetComponentInParent<MinigamesGUI> ().hidePopupEnergy ();
					}
				}
			}
		}
	}
}
