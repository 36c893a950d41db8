/*
 * Makes a potion draggable onto the pet, with the same mouse and touch routing and Pet-tag raycast
 * as the food items. A grab starts only on a Pot-tagged collider under this object, and while over
 * the pet it sets the Eat state. On release, a pot that was being dragged and finds the pet in Eat
 * applies its restitution values to Configuration and takes one unit from MyStore. It then unlocks
 * an achievement for some types and refreshes the lab and its own count label.
 */
using UnityEngine;

public class Pots : MonoBehaviour {
	
	[SerializeField] private ePotas _PotType;
	[SerializeField] private float _HealthRestitution;
	[SerializeField] private float _HungryRestitution;
	[SerializeField] private float _FunRestitution;
	[SerializeField] private float _EnergyRestitution;
	
	[SerializeField] private SpriteRenderer _sprite;
	[SerializeField] private SpriteRenderer _spriteIngame;
	
	[SerializeField]  private string Id_String;

	private Lab _lab;

	
	private bool _movePot;
	private bool _firstHitPet;
	
	[SerializeField] private GameObject _globitoCant;
	[SerializeField] private TextMesh tx_cantPots;
	
	private Vector3 _startPosition;
	private VirtualPetGame _game;
	private VirtualPet _pet;

	
	// Use this for initialization
	void Start () {
		// The start position is local, so release snaps the pot back relative to its parent.
		_startPosition = transform.localPosition;
		_game = FindObjectOfType<VirtualPetGame>();
		_pet = _game.getPet();
		_lab = FindObjectOfType<Lab>();
		tx_cantPots.text = "x"+MyStore.Instance.getPotas(_PotType).Quantity.ToString("n0");
	}
	
	// Update is called once per frame
	void Update () {
		leertouch();
	}
	
	void leertouch (){
		if (Input.GetMouseButtonDown(0) && !_movePot) {
			Vector3 touchPos = Input.mousePosition;
			OnPointerBegan(touchPos);
		}
		if (Input.GetMouseButton(0) && _movePot) {
			Vector3 touchPos = Input.mousePosition;
			OnPointerMoved(touchPos);
		}
		if (Input.GetMouseButtonUp(0)) {
			Vector3 touchPos = Input.mousePosition;
			OnPointerEnded(touchPos);
		}

		foreach( Touch touch in Input.touches) {
			Vector3 touchPos = Vector3.zero;
			touchPos.x = touch.position.x;
			touchPos.y = touch.position.y;
			
			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan(touchPos);
			}
			
			if (touch.phase == TouchPhase.Moved && _movePot) {
				OnPointerMoved(touchPos);
			}
			
			if (touch.phase == TouchPhase.Ended) {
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
					if(go.tag == "Pot" && hit.transform.IsChildOf(transform)){					
						_movePot = true;
						_globitoCant.SetActive(false);
						OnPointerMoved(position);
						Configuration.Instance.setCanDrag(false);
					}
				}
			}
		}
	}
	
	void OnPointerMoved(Vector3 pPosition){
		
		bool isOverPet = false;
		foreach (Camera pCam in Camera.allCameras) { 
			if(pCam.name == "Main Camera"){
				Ray ray = pCam.ScreenPointToRay(pPosition);							
				// The pot sits exactly at the pointer with no vertical offset, one unit deeper
				// than the ray origin.
				Vector3 return_pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + 1);
				transform.position = return_pos;

				if(!isOverPet){
					RaycastHit2D[] hit = Physics2D.RaycastAll(ray.origin + new Vector3(0,0,50), ray.direction, 20);
					foreach (RaycastHit2D item in hit) {
						if(item.collider.tag == "Pet"){
							Configuration.Instance.setPetState(ePetState.Eat);
							isOverPet = true;
							_firstHitPet = true;
						}
					}
				}
			}
		}
		
		if (!isOverPet && _firstHitPet) {
			Configuration.Instance.setPreviousPetState();
		}
		
	}
	
	void OnPointerEnded(Vector3 pPosition){
		// This runs on every mouse-up and every ended touch, so idle pots are also reset and show
		// their count; wasMoving keeps the effects to the pot that was dragged.
		bool wasMoving = _movePot;
		if (_movePot) {
			Configuration.Instance.setCanDrag(true);
		}
		_movePot = false;
		_firstHitPet = false;
		transform.localPosition = _startPosition;
		_globitoCant.SetActive(true);

		if (wasMoving && Configuration.Instance.getPetState() == ePetState.Eat) {
			_pet.sayDrinkPotion();
			Configuration.Instance.setPreviousPetState();
			_pet.GetComponent<Animator>().Play("depepa");
			
			// A positive hunger value fills hunger to 1: with hunger at 0.3 it adds 0.7.
			if (_HungryRestitution > 0) {
				Configuration.Instance.addHungry(1-Configuration.Instance.getHungry());
			} else {
				// Any other pot except the default type and BigHealth also reduces fat by 1; then
				// its non-positive hunger value is negated for reductHungry, so -0.2 becomes
				// reductHungry(0.2).
				if (_PotType != default(ePotas) && _PotType != ePotas.BigHealth) {
					Configuration.Instance.reductFat(1);
				}
				Configuration.Instance.reductHungry(-_HungryRestitution);
			}
			Configuration.Instance.addFun(_FunRestitution);
			Configuration.Instance.addEnergy(_EnergyRestitution);
			Configuration.Instance.addHealth(_HealthRestitution);
			// One unit is taken from MyStore per use, and the label below rereads the remaining
			// quantity.
			MyStore.Instance.Take(MyStore.Instance.getPotas(_PotType), 1);
			if(_PotType == ePotas.HungryPot)
				BxLib.BxAds.BxAds.GetInstance().GPUnlockAchievement("");
			else if(_PotType == ePotas.Energy)
				BxLib.BxAds.BxAds.GetInstance().GPUnlockAchievement("");
			_lab.refreshPotsText();
			tx_cantPots.text = " x"+MyStore.Instance.getPotas(_PotType).Quantity.ToString("n0");

		}
	}
	
	
	public ePotas getPotType(){
		return _PotType;
	}
	
	public SpriteRenderer getSpriteRenderer(){
		return _sprite;
	}

	public string getDescription(){
		return Id_String;
	}
}
