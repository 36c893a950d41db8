/*
 * Controls the player pet: it tilts the pet's physics body by the device's sideways acceleration,
 * wraps it across the screen edges and keeps it above a floor. Start finds the camera and game
 * manager in the scene, which replaces any references set in the Inspector. Start then copies the
 * sprite and colour of each equipped MyStore item onto the matching child renderers. Trigger
 * contacts end the game or change the camera's speed, depending on the tag.
 */
using UnityEngine;

public class PetPT : MonoBehaviour {

	[SerializeField] private GameManagerPT _manager;
	[SerializeField] PrefabsList _prefabs;
	[SerializeField] private PTCamera cam;


	[SerializeField] private Transform _initialPos;
	[SerializeField] private Transform _BottomLimit;
	[SerializeField] private Transform _root;

	[SerializeField] private Transform _hairPosition;
	[SerializeField] private Transform _hatPosition;
	[SerializeField] private Transform _glassesPosition;
	[SerializeField] private Transform _clothesPosition;
	[SerializeField] private Transform _customPosition;
	[SerializeField] private Transform _moustachesPosition;
	[SerializeField] private Transform _eyelashPosition;

	/// <summary>
	/// Torque per unit of sideways acceleration.
	/// </summary>
	[SerializeField] private float thrust;
	private Rigidbody2D rb;
	void Start () {
		cam = GameObject.FindObjectOfType<PTCamera>();
		_manager = GameObject.FindObjectOfType<GameManagerPT>();
		rb = GetComponent<Rigidbody2D>();

			createHair();
			createGlasses();
			createClothe();
			createMoustache();
			createCustom();
			createEyelashes();

	} 
	
	/// <summary>
	/// Resets only the position and rotation; the Rigidbody2D's velocity is left as it is.
	/// </summary>
	public void Restart(){
		gameObject.transform.position = _initialPos.position;
		gameObject.transform.rotation = _initialPos.rotation;
	}
	
	void FixedUpdate () {
	}
	
	void Update () {
		// Passing x = -4.36 moves the pet to +4.36, and the other way round. The tests are strict,
		// so a pet placed exactly on the edge is not sent back on the next frame.
		if(transform.position.x < -4.36f) {
			Vector3 _tempPosition = transform.position;
			_tempPosition.x = 4.36f;
			transform.position = _tempPosition;
		}
		else if (transform.position.x > 4.36f) {
			Vector3 _tempPosition = transform.position;
			_tempPosition.x = -4.36f;
			transform.position = _tempPosition;
		}

		// The pet is held at the bottom limit's height by setting its position; its velocity is
		// not changed.
		if(transform.position.y < _BottomLimit.position.y) {
			Vector3 _tempPosition = transform.position;
			_tempPosition.y = _BottomLimit.position.y;
			transform.position = _tempPosition;
		}
		Move ();
	}

	void Move(){


		// While paused, tilting does nothing. Torque is -thrust times the tilt, so with thrust 10
		// and acceleration.x 0.5 the pet gets -5, turning clockwise as the device tilts right.
		if(!_manager.getPaused ()){
			float _x = Input.acceleration.x;
			rb.AddTorque(-thrust * _x);}
	}

	/// <summary>
	/// Hair takes priority over a hat: if hair is equipped, the hat sprite is cleared even when a
	/// hat is also equipped. If neither is equipped, both slots are cleared.
	/// </summary>
	public void createHair()
	{
		MyStore.ProductHair _hair = MyStore.Instance.getHairEquiped();
		if(_hair != null){
			// The prefab is used only as a source of sprite and colour; it is not instantiated.
			GameObject _pHair = _prefabs.getHair(_hair._hairType);
			
			_hairPosition.GetComponent<SpriteRenderer>().sprite = _pHair.GetComponent<Hair>().getSprite().sprite;
			_hairPosition.GetComponent<SpriteRenderer>().color = _pHair.GetComponent<Hair>().getSprite().color;
			_hatPosition.GetComponent<SpriteRenderer>().sprite = null;
		} else {
			MyStore.ProductHat _hat = MyStore.Instance.getHatEquiped();
		
			if(_hat != null){
				GameObject _pHat = _prefabs.getHat(_hat._hatType);
			
				_hatPosition.GetComponent<SpriteRenderer>().sprite = _pHat.GetComponent<Hat>().getSprite().sprite;
				_hatPosition.GetComponent<SpriteRenderer>().color = _pHat.GetComponent<Hat>().getSprite().color;
				_hairPosition.GetComponent<SpriteRenderer>().sprite = null;
			} else {
				_hatPosition.GetComponent<SpriteRenderer>().sprite = null;
				_hairPosition.GetComponent<SpriteRenderer>().sprite = null;
			}
		}
	}
	
	/// <summary>
	/// The remaining create methods follow the same pattern for one slot each: copy from the prefab
	/// if an item is equipped, otherwise clear the sprite.
	/// </summary>
	public void createGlasses()
	{
		MyStore.ProductGlasses _glasses = MyStore.Instance.getGlassesEquiped();
		if(_glasses != null){
			GameObject _pGlasses = _prefabs.getGlasses(_glasses._glassType);
			
			_glassesPosition.GetComponent<SpriteRenderer>().sprite = _pGlasses.GetComponent<Glass>().getSprite().sprite;
			_glassesPosition.GetComponent<SpriteRenderer>().color = _pGlasses.GetComponent<Glass>().getSprite().color;
		}else{
			_glassesPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public void createEyelashes()
	{
		MyStore.ProductEyelash _eyelash = MyStore.Instance.getEyelashesEquiped();
		if(_eyelash != null){
			GameObject _pEyelash = _prefabs.getEyelash(_eyelash._eyelashType);
			
			_eyelashPosition.GetComponent<SpriteRenderer>().sprite = _pEyelash.GetComponent<Eyelashes>().getSprite().sprite;
			_eyelashPosition.GetComponent<SpriteRenderer>().color = _pEyelash.GetComponent<Eyelashes>().getSprite().color;
		}else{
			_eyelashPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}
	
	public void createClothe()
	{
		MyStore.ProductClothes _clothe = MyStore.Instance.getClotheEquiped();
		if(_clothe != null){
			GameObject _pClothe = _prefabs.getClothe(_clothe._clotheType);
			
			_clothesPosition.GetComponent<SpriteRenderer>().sprite = _pClothe.GetComponent<Clothe>().getSprite().sprite;
			_clothesPosition.GetComponent<SpriteRenderer>().color = _pClothe.GetComponent<Clothe>().getSprite().color;
		}else{
			_clothesPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}
	
	public void createCustom()
	{
		MyStore.ProductCustom _custom = MyStore.Instance.getCustomEquiped();
		if(_custom != null){
			GameObject _pCustom = _prefabs.getCustom(_custom._customType);
			
			_customPosition.GetComponent<SpriteRenderer>().sprite = _pCustom.GetComponent<Custom>().getSprite().sprite;
			_customPosition.GetComponent<SpriteRenderer>().color = _pCustom.GetComponent<Custom>().getSprite().color;
		}else{
			_customPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}
	
	public void createMoustache()
	{
		MyStore.ProductMoustaches _mous = MyStore.Instance.getMoustacheEquiped();
		if(_mous != null){
			GameObject _pMous = _prefabs.getMoustache(_mous._moustacheType);
			
			_moustachesPosition.GetComponent<SpriteRenderer>().sprite = _pMous.GetComponent<Moustach>().getSprite().sprite;
			_moustachesPosition.GetComponent<SpriteRenderer>().color = _pMous.GetComponent<Moustach>().getSprite().color;
		}else{
			_moustachesPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		// "Finish" ends the game, "Respawn" speeds the camera up and "Pot" sets it back to normal
		// speed.
		if(col.tag == "Finish"){
			_manager.onGameOver();
		}
		
		if(col.tag == "Respawn") {
			cam.IncreaseSpeed();
		}

		if(col.tag == "Pot") {
			cam.NormalSpeed();
		}
		
	}
}
