/*
 * Handles in-game input for the Simon minigame. Each frame, Escape calls onPause on the shared
 * SPGameManager, and each finished touch is raycast in 2D through the camera named "Main Camera".
 * Start makes the pause button visible.
 */
using UnityEngine;

public class SimonIngameHud : MonoBehaviour {
	
	[SerializeField]
	private SPGameManager _manager; 
	[SerializeField]
	private GameObject _pause;

	// Use this for initialization
	void Start () {
		_pause.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
		readTouch();
	}
	
	void readTouch(){
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			_manager.onPause();
		}
		
		foreach(Touch _touch in Input.touches){
			if (_touch.phase == TouchPhase.Ended)
			{
				Vector3 _posTouch= Vector3.zero;
				_posTouch.x = _touch.position.x;
				_posTouch.y = _touch.position.y;
				OnPointerEnded(  _posTouch);
			}
		}
		
	}
	
	
	void OnPointerEnded(Vector3 position){
		
		Camera[] allCameras = Camera.allCameras;
		
		foreach(Camera _camera in allCameras){
			if (_camera.name == "Main Camera")
			{
				Ray ray = _camera.ScreenPointToRay(position);
				RaycastHit2D hit =  Physics2D.Raycast(ray.origin, ray.direction, 20f);
				
				if (hit)
				{
					GameObject _hitObj = hit.transform.gameObject;
					
					// A touch on the pause button is ignored once the manager reports game over,
					// while Escape above has no such check.
					if (_hitObj == _pause && !_manager.getGameOver())
					{
						_manager.onPause();
					}
				}
			}
		}
	}
	
	void showpause()
	{
		_pause.SetActive(true);
	}
}
