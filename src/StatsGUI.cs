/*
 * Shows a stats panel for the pet. On start it finds the game and its pet, switches the room
 * object for the current scene into its store state and turns off dragging. Each frame it rewrites
 * the hunger, fun, health and energy labels and the experience bar, then checks for Escape or a
 * tap on the close button. Closing switches the same room back to its scene state, turns dragging
 * back on and destroys the panel.
 */
using UnityEngine;

public class StatsGUI : MonoBehaviour {

	[SerializeField]
	private GameObject btn_close;
	[SerializeField]
	private TextMesh tx_PorcentajeHungry;
	[SerializeField]
	private TextMesh tx_PorcentajeFun;
	[SerializeField]
	private TextMesh tx_PorcentajeHealth;
	[SerializeField]
	private TextMesh tx_PorcentajeEnergy;
	[SerializeField]
	private TextMesh tx_PorcentajeExp;
	[SerializeField]
	private Material _progressExperience;

	private VirtualPet _pet;
	private VirtualPetGame _game;


	// Use this for initialization
	void Start () {
		_game = FindObjectOfType<VirtualPetGame>();
		_pet = _game.getPet();

		// If the scene matches none of these six cases, no room is changed.
		switch(Configuration.Instance.getScene()){
		case eScene.kitchen:
			FindObjectOfType<Kitchen>().setInStore();
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom>().setInStore();
			break;
		case eScene.hall:
			FindObjectOfType<Hall>().setInStore();
			break;
		case eScene.lab:
			FindObjectOfType<Lab>().setInStore();
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom>().setInStore();
			break;
		case eScene.bedroom:
			FindObjectOfType<Bedroom>().setInStore();
			break;
		}

		Configuration.Instance.setCanDrag(false);
	}

	private void setPorcentajes(){

		// At level 30 the experience bar and label always show full, whatever experience is
		// stored.
		if(PlayerPrefs.GetInt("level") != 30)
		{
			// Each stat is multiplied by 100 and truncated, so 0.456 shows as "45%".
			int _porcentajeHungry = (int)(Configuration.Instance.getHungry() * 100);
			tx_PorcentajeHungry.text = _porcentajeHungry.ToString()+"%";
			
			int _porcentajeFun = (int)(Configuration.Instance.getFun() * 100);
			tx_PorcentajeFun.text = _porcentajeFun.ToString()+"%";
			
			int _porcentajeHealth = (int)(Configuration.Instance.getHealth() * 100);
			tx_PorcentajeHealth.text = _porcentajeHealth.ToString()+"%";
			
			int _porcentajeEnergy = (int)(Configuration.Instance.getEnergy() * 100);
			tx_PorcentajeEnergy.text = _porcentajeEnergy.ToString()+"%";
			
			_progressExperience.SetFloat("_Width", 0f);
			// The experience percentage is scaled by 0.01 for the material's _Width, so 40 gives
			// 0.4. The label shows the unscaled value.
			_progressExperience.SetFloat("_Width", Configuration.Instance.getPercentageExp() * 0.01f);

			tx_PorcentajeExp.text = Configuration.Instance.getPercentageExp()+"%";
		}
		else
		{
			int _porcentajeHungry = (int)(Configuration.Instance.getHungry() * 100);
			tx_PorcentajeHungry.text = _porcentajeHungry.ToString()+"%";
			
			int _porcentajeFun = (int)(Configuration.Instance.getFun() * 100);
			tx_PorcentajeFun.text = _porcentajeFun.ToString()+"%";
			
			int _porcentajeHealth = (int)(Configuration.Instance.getHealth() * 100);
			tx_PorcentajeHealth.text = _porcentajeHealth.ToString()+"%";
			
			int _porcentajeEnergy = (int)(Configuration.Instance.getEnergy() * 100);
			tx_PorcentajeEnergy.text = _porcentajeEnergy.ToString()+"%";

			_progressExperience.SetFloat("_Width", 0f);
			_progressExperience.SetFloat("_Width", 1f);
			
			tx_PorcentajeExp.text = "100%";
		}
	}

	/// <summary>
	/// The labels are redrawn every frame, so stat changes show while the panel is open.
	/// </summary>
	void Update () {
		setPorcentajes();
		leerTouch();
	}

	private void leerTouch(){
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			closeStats();
		}

		foreach (Touch touch in Input.touches){
			// Screen touch coordinates are copied into x and y, and z stays 0.
			Vector3 position = Vector3.zero;
			
			position.x = touch.position.x;
			position.y = touch.position.y;
			
			if(touch.phase == TouchPhase.Began) {
				OnPointerBegan(position);
			}
			
			if(touch.phase == TouchPhase.Ended){
				OnPointerEnded(position);
			}

			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
				OnPointerMoved(position);
			}
		}

	}

	private void OnPointerBegan(Vector3 position){

	}

	private void OnPointerMoved(Vector3 position){

	}

	/// <summary>
	/// A tap counts when the finger lifts. A ray from the camera named "Main Camera" is cast in 2D
	/// for 20 units, and only a hit on btn_close closes the panel.
	/// </summary>
	private void OnPointerEnded(Vector3 position){
		foreach(Camera camera in Camera.allCameras){
			if(camera.name == "Main Camera"){
				
				Ray ray = camera.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
				
				if(hit){
					GameObject selected = hit.transform.gameObject;
					
					if(selected == btn_close){
						closeStats();
					}
				}
			}
		}
	}

	private void closeStats(){
		// This must list the same rooms as the switch in Start, so the room that was put into the
		// store is restored.
		switch(Configuration.Instance.getScene()){
		case eScene.kitchen:
			FindObjectOfType<Kitchen>().setInScene();
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom>().setInScene();
			break;
		case eScene.hall:
			FindObjectOfType<Hall>().setInScene();
			break;
		case eScene.lab:
			FindObjectOfType<Lab>().setInScene();
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom>().setInScene();
			break;
		case eScene.bedroom:
			FindObjectOfType<Bedroom>().setInScene();
			break;
		}
		
		Configuration.Instance.setCanDrag(true);
		Destroy(this.gameObject);
	}

}
