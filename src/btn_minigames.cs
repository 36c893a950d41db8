/*
 * Turns a tap on one minigame button into a scene load. Each frame leerTouch polls touches. A
 * touch that begins on BtnCollider, hit by a 2D raycast from the camera named "Store Camera", arms
 * canPress, and vertical movement past a threshold disarms it. Releasing on the same collider
 * starts the minigame if energy exceeds 0.1; otherwise it asks the parent MinigamesGUI to show its
 * energy popup.
 */
using UnityEngine;
using BxLib;

public class btn_minigames : MonoBehaviour {

	[SerializeField]
	private eGames _minigameType;
	[SerializeField]
	private GameObject BtnCollider;
	
	private bool canPress = false;
	private float _posY;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		leerTouch();
	}
	
	private void leerTouch() {
		//Mouse
		if(Input.GetKeyDown(KeyCode.Escape)){
			Vector3 touchPosition =  Input.mousePosition;
			OnPointerEnded(touchPosition);
		}
		
		//touch
		foreach (Touch touch in Input.touches) {
			Vector3 touchPosition = Vector3.zero;
			touchPosition.x = touch.position.x;
			touchPosition.y = touch.position.y;
			if (touch.phase == TouchPhase.Began){
				OnPointerBegan(touchPosition);
			}
			
			if (touch.phase == TouchPhase.Ended){
				OnPointerEnded(touchPosition);
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
				OnPointerMoved(touchPosition);
			}
			
		}
	}

	private void OnPointerBegan(Vector3 position){
		foreach(Camera cam in Camera.allCameras)
		{	             
			if (cam.name == "Store Camera")
			{
				//Touch detection
				
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast( ray.origin, ray.direction, 20.0f);   
				
				if(hit){
					GameObject go = hit.transform.gameObject;
					if(go == BtnCollider){
						canPress = true;
						_posY = position.y;
					}
				}
			}
		}
	}

	/// <summary>
	/// Vertical travel is scaled by 0.011 and compared with 0.2, so a drag of more than about 18
	/// pixels cancels the press: 20 pixels gives 0.22.
	/// </summary>
	private void OnPointerMoved(Vector3 position){

		
		float desplazamiento;
		
		desplazamiento = (position.y - _posY) * 0.011f;
		
		if(desplazamiento > 0.2f || desplazamiento < -0.2f){
			canPress = false;
		}
		
	}

	//Touch end
	private void OnPointerEnded(Vector3 position){
		foreach(Camera cam in Camera.allCameras)
		{
			if (cam.name == "Store Camera")
			{
				//Touch detection
				
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast( ray.origin, ray.direction, 20.0f);   
				
				if(hit){
					GameObject go = hit.transform.gameObject;
					if(go == BtnCollider){
						if(canPress){
							if(Configuration.Instance.getEnergy() > 0.1f){
								changeScene();
							}else{
								transform.parent.GetComponentInParent<MinigamesGUI>().showPopupEnergy();
							}
						}

					}
				}
			}
		}
		// Reset after every release, on the button or not, so each press must begin on the button
		// again.
		canPress = false;
	} 

	/// <summary>
	/// Sets "FirstEntry" to 1, then loads the scene named for _minigameType; a value outside the
	/// seven cases loads nothing.
	/// </summary>
	private void changeScene(){
		PlayerPrefs.SetInt("FirstEntry",1);

		switch(_minigameType){
			case eGames.FoodDrop:
				Application.LoadLevel("FoodDrop");
				break;
			case eGames.Memotest:
				Application.LoadLevel("MemoPet");
				break;
			case eGames.PetFall:
				Application.LoadLevel("PetFall");
				break;
			case eGames.Simonpet:
				Application.LoadLevel("Simon");
				break;
			case eGames.PetSort:
				Application.LoadLevel("PetSort");
				break;
			case eGames.PetSwim:
				Application.LoadLevel("PetSwim");
				break;
			case eGames.PetTumble:
				Application.LoadLevel("PetTumble");
				break;

		}
				
	}
	
	public eGames getMinigame(){
		return _minigameType;
	}
}
