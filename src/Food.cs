/*
 * Makes a food item draggable from the kitchen onto the pet. Mouse and touch input both go through
 * OnPointerBegan, OnPointerMoved and OnPointerEnded. A grab starts only when the ray hits a
 * Food-tagged collider under this object. While dragging, the item follows the pointer and sets
 * the pet to the Eat state when it is over a Pet-tagged collider. Releasing snaps the item back
 * and, if the pet is still in Eat, either feeds it, updating stats and stock, or makes it refuse.
 */
using UnityEngine;


public class Food : MonoBehaviour {
	
	[SerializeField] private eFoods _foodType;
	[SerializeField] private SpriteRenderer _foodSprite;
	[SerializeField] private SpriteRenderer _foodSpriteIngame;
	[SerializeField] private float _masaFood;
	[SerializeField] private float _recuperaHp;
	[SerializeField] private float _recuperaFun;
	
	[SerializeField] private string _description;
	[SerializeField] public string id_description;
	
	[SerializeField] private GameObject _globitoCant;
	[SerializeField] private TextMesh tx_cantFood;
	
	 private bool _moveFood;
	 private bool _firstHitPet;
	
	 private Kitchen _kitchen;
	 private Vector3 _startPosition;
	 private VirtualPetGame _game;
	 private VirtualPet _pet;
	
	 private GameObject _ShadowFood;

	// Use this for initialization
	void Start () {
		_game = FindObjectOfType<VirtualPetGame>(); 
		_pet = _game.getPet(); 
		// Each food gets its own shadow child, placed just below it and tilted, which is hidden
		// while dragging.
		_ShadowFood = (GameObject)Instantiate(_game.getPrefablist().getShadowFood()); 
		_ShadowFood.transform.parent = transform; 
		_ShadowFood.transform.localPosition = new Vector3(0,-0.5f,0.1f); 
		_ShadowFood.transform.rotation = Quaternion.Euler(55, 0, 0); 
		_startPosition = transform.localPosition;
		_kitchen = FindObjectOfType<Kitchen>();
		// The label shows stock with the "n0" format, so 1200 reads as x1,200 under a culture that
		// groups thousands with commas.
		tx_cantFood.text = "x"+MyStore.Instance.getFood(_foodType).Quantity.ToString("n0");
	}
	
	// Update is called once per frame
	void Update () {
		leertouch();
	}
	
	void leertouch (){
		if (Input.GetMouseButtonDown(0) && !_moveFood) {
			Vector3 touchPos = Input.mousePosition;
			OnPointerBegan(touchPos);
		}
		if (Input.GetMouseButton(0) && _moveFood) {
			Vector3 touchPos = Input.mousePosition;
			OnPointerMoved(touchPos);
		}
		// Release is passed on every mouse-up; only the food being dragged acts on it.
		if (Input.GetMouseButtonUp(0)) {
			Vector3 touchPos = Input.mousePosition;
			OnPointerEnded(touchPos);
		}
		
		foreach( Touch touch in Input.touches) {
			Vector3 touchPos = Vector3.zero;
			touchPos.x = touch.position.x;
			touchPos.y = touch.position.y;
			
			// Touch Began is not gated on _moveFood; OnPointerBegan still ignores hits outside
			// this object's children.
			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan(touchPos);
			}
			
			if (touch.phase == TouchPhase.Moved && _moveFood) {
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
					if(go.tag == "Food" && go.transform.IsChildOf(transform)){
						_moveFood = true;
						_globitoCant.SetActive(false);
						_ShadowFood.SetActive(false);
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
				// Places the item 0.75 above the pointer and 1 unit deeper than the ray origin.
				Vector3 return_pos = new Vector3(ray.origin.x, ray.origin.y + 0.75f, ray.origin.z + 1);
				transform.position = return_pos;
				
				if(!isOverPet){
					// Casts from 50 units further along z and scans every hit for a Pet tag.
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
		
		// _firstHitPet stays true until release, so after the pet has been reached, every move off
		// it calls setPreviousPetState.
		if (!isOverPet && _firstHitPet) {
			Configuration.Instance.setPreviousPetState();
		}
		
	}
	
	void OnPointerEnded(Vector3 pPosition){
		if (!_moveFood) return;
		Configuration.Instance.setCanDrag(true);
		_moveFood = false;
		_firstHitPet = false;
		transform.localPosition = _startPosition;
		_globitoCant.SetActive(true);
		_ShadowFood.SetActive(true);
		if (Configuration.Instance.getPetState() == ePetState.Eat) {
			// Feeding needs the pet not to be playing the Risa state on layer 0 and fat below
			// 0.19; otherwise the pet plays "dice no" and says no.
			if (!_pet.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Risa")){
				if(Configuration.Instance.getFat() <0.19f){
					Configuration.Instance.addHungry(_masaFood);
					Configuration.Instance.addHealth(_recuperaHp);
					Configuration.Instance.addFun(_recuperaFun);
					Configuration.Instance.reductClean(0.2f);
					// The food class is read before Take removes one unit; Bebida items play the
					// swallow animation and sound, and any other class plays the eating one.
					MyStore.ProductFood _food = MyStore.Instance.getFood(_foodType);
					MyStore.Instance.Take(MyStore.Instance.getFood(_foodType), 1);
					if (_food._foodClass != eFoodsClass.Bebida){
						_pet.GetComponent<Animator>().Play("come");
						_pet.sayEat();
					}
					else {
						_pet.GetComponent<Animator>().Play("traga");
						_pet.sayDrink();
						_pet.getMouth().traga();
					}
					_kitchen.refreshFoodText();
					tx_cantFood.text = "x"+MyStore.Instance.getFood(_foodType).Quantity.ToString("n0");
					BxLib.BxAds.BxAds.GetInstance().GPUnlockIncrementalAchievement("", 1);
				}
				else{
					_pet.GetComponent<Animator>().Play("dice no");
					_pet.sayNo();
				}
			}
			else{
				_pet.GetComponent<Animator>().Play("dice no");
				_pet.sayNo();
			}
			// Restores the pet's earlier state after both feeding and refusing.
			Configuration.Instance.setPreviousPetState();
		}
	}	
	
	public eFoods getFoodType(){
		return _foodType;
	}
	
	public SpriteRenderer getSpriteRenderer(){
		return _foodSprite;
	}
	
	public SpriteRenderer getSpriteIngame(){
		return _foodSprite;
	}
	
	public string getName(){
		return _description;
	}
}
