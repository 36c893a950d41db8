/*
 * Player character that, in Start, dresses its child sprite slots with the items MyStore reports
 * as equipped, looking each item up in PrefabsList and copying its sprite and colour. Each frame,
 * unless the GameManager is paused, it slides and leans along x from the device accelerometer.
 * Trigger contacts with Food count as a catch, giving score, an animation and an optional sound,
 * while Finish objects end the game with code 2.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {
	
	[SerializeField]
	private Animator _animator;
	[SerializeField]
	private GameManager _manager;
	[SerializeField]
	private PrefabsList _prefabs;
	
	[SerializeField]
	private Transform _hairPosition;
	[SerializeField]
	private Transform _hatPosition;
	[SerializeField]
	private Transform _glassesPosition;
	[SerializeField]
	private Transform _clothesPosition;
	[SerializeField]
	private Transform _customPosition;
	[SerializeField]
	private Transform _moustachesPosition;
	[SerializeField]
	private Transform _eyelashPosition;	
	
    public AudioClip audioclip;


	public float maxSpeed= 10;
	private Vector3 touchPoint;
	private float yAxis;
	private float zAxis;
	
	// Use this for initialization
	void Start () {
		// createHair handles both the hair and hat slots, because the two are exclusive.
		createHair();
		createGlasses();
		createClothe();
		createMoustache();
		createCustom();
		createEyelashes();
	}
	
	// Update is called once per frame
	void Update () {
		if (!_manager.getPaused ()) {
			float accelX = Input.acceleration.x;

			// Moves only while the character is inside ±2.6 in the tilt direction, so one step can
			// overshoot but never go further out. For example, at x 2.5 with accelX 0.4 it jumps
			// to 2.7, and after that only a negative tilt moves it.
			if ((accelX > 0 && transform.position.x < 2.6) || 
				(accelX < 0 && transform.position.x > -2.6 )) {
				// The step is half the tilt value per frame and is not scaled by Time.deltaTime.
				transform.position = new Vector3 (transform.position.x + accelX * 0.5f, transform.position.y, transform.position.z);
			}

			if (accelX != 0) {
				// The lean is proportional to tilt: accelX 0.5 gives -10 degrees about z. A
				// reading of exactly zero keeps the last lean.
				transform.rotation = Quaternion.Euler (0f, 0f, -accelX * 20f);
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "Food") {
            Destroy (col.gameObject);
			_animator.Play ("come");
			_manager.addScore ();

            // Sound counts as on when the preference has never been saved.
            if (PlayerPrefs.GetInt("Sound",1) == 1)
            {
                audio.PlayOneShot(audioclip);
            }
		}
		
		if(col.gameObject.tag == "Finish")
		{
			Destroy (col.gameObject);
			// Code 2 separates this ending from the code 1 that FoodDeleter passes when too many
			// foods are missed.
			_manager.onGameOver(2);
		}
	}
	
	/// <summary>
	/// Hair takes priority over the hat. Equipped hair clears the hat slot; otherwise an equipped
	/// hat clears the hair slot; with neither equipped, both slots are emptied. Only the sprite and
	/// tint are copied from the prefab's component, and nothing is instantiated.
	/// </summary>
	public void createHair()
	{
		MyStore.ProductHair aProductHair = MyStore.Instance.getHairEquiped();
		
		if (aProductHair != null) {
			GameObject aHairTemp = _prefabs.getHair (aProductHair._hairType);
			
			this._hairPosition.GetComponent<SpriteRenderer>().sprite = aHairTemp.GetComponent<Hair>().getSprite().sprite;
			this._hairPosition.GetComponent<SpriteRenderer>().color = aHairTemp.GetComponent<Hair>().getSprite().color;		
			
			//Esconde el pelo
			this._hatPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
		else
		{
			MyStore.ProductHat aProductHat = MyStore.Instance.getHatEquiped();
			
			if (aProductHat != null) {
				GameObject aHairTemp = _prefabs.getHat (aProductHat._hatType);
				
				this._hatPosition.GetComponent<SpriteRenderer>().sprite = aHairTemp.GetComponent<Hat>().getSprite().sprite;
				this._hatPosition.GetComponent<SpriteRenderer>().color = aHairTemp.GetComponent<Hat>().getSprite().color;
				
				//Esconde el pelo
				this._hairPosition.GetComponent<SpriteRenderer>().sprite = null;
			}
			else
			{
				//Desequipa pelo y gorro
				this._hatPosition.GetComponent<SpriteRenderer>().sprite = null;
				this._hairPosition.GetComponent<SpriteRenderer>().sprite = null;
			}
		}
		
	}
	
	/// <summary>
	/// Same pattern as the other create methods: copy the prefab component's sprite and colour into
	/// the slot, or clear the slot's sprite when nothing is equipped.
	/// </summary>
	public void createGlasses()
	{
		MyStore.ProductGlasses aProduct = MyStore.Instance.getGlassesEquiped();
		
		if (aProduct != null) {
			GameObject aHairTemp = _prefabs.getGlasses (aProduct._glassType);
			
			this._glassesPosition.GetComponent<SpriteRenderer>().sprite = aHairTemp.GetComponent<Glass>().getSprite().sprite;
			this._glassesPosition.GetComponent<SpriteRenderer>().color = aHairTemp.GetComponent<Glass>().getSprite().color;	
		}
		else
		{
			//Desequipa
			this._glassesPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}
	
	public void createEyelashes()
	{
		MyStore.ProductEyelash aProduct = MyStore.Instance.getEyelashesEquiped();
		
		if (aProduct != null) {
			GameObject aTemp = _prefabs.getEyelash (aProduct._eyelashType);
			
			this._eyelashPosition.GetComponent<SpriteRenderer>().sprite = aTemp.GetComponent<Eyelashes>().getSprite().sprite;
			this._eyelashPosition.GetComponent<SpriteRenderer>().color = aTemp.GetComponent<Eyelashes>().getSprite().color;	
		}
		else
		{
			//Desequipa
			this._eyelashPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	
	public void createClothe()
	{
		MyStore.ProductClothes aProduct = MyStore.Instance.getClotheEquiped();
		
		if (aProduct != null) {
			GameObject aTemp = _prefabs.getClothe (aProduct._clotheType);
			
			this._clothesPosition.GetComponent<SpriteRenderer>().sprite = aTemp.GetComponent<Clothe>().getSprite().sprite;
			this._clothesPosition.GetComponent<SpriteRenderer>().color = aTemp.GetComponent<Clothe>().getSprite().color;	
		}
		else
		{
			//Desequipa
			this._clothesPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}
	
	public void createCustom()
	{
		MyStore.ProductCustom aProduct = MyStore.Instance.getCustomEquiped();
		
		if (aProduct != null) {
			GameObject aTemp = _prefabs.getCustom (aProduct._customType);
			
			this._customPosition.GetComponent<SpriteRenderer>().sprite = aTemp.GetComponent<Custom>().getSprite().sprite;
			this._customPosition.GetComponent<SpriteRenderer>().color = aTemp.GetComponent<Custom>().getSprite().color;	
		}
		else
		{
			//Desequipa
			this._customPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}
	
	public void createMoustache()
	{
		MyStore.ProductMoustaches aProduct = MyStore.Instance.getMoustacheEquiped();
		
		if (aProduct != null) {
			GameObject aTemp = _prefabs.getMoustache (aProduct._moustacheType);
			
			this._moustachesPosition.GetComponent<SpriteRenderer>().sprite = aTemp.GetComponent<Moustach>().getSprite().sprite;
			this._moustachesPosition.GetComponent<SpriteRenderer>().color = aTemp.GetComponent<Moustach>().getSprite().color;	
		}
		else
		{
			//Desequipa
			this._moustachesPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
	}
}
