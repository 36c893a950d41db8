/*
 * Runs a lab scene that shows one owned pot at a time, pages through pots on touch, and opens
 * inventory, store and quit popups. Start builds the pot list from prefabs, keeping only types the
 * store holds a positive quantity of, then applies the tutorial and background settings saved in
 * PlayerPrefs. Each touch that ends is raycast from the camera named "Main Camera" and sent to the
 * paging or popup methods. _whereIs records whether a popup is open, and Escape opens the quit
 * popup only in the scene state.
 */
using UnityEngine;


public class Lab : MonoBehaviour {

 	enum whereIs : int {
		scene, 
		popUp
	};

	[SerializeField]
	private Transform _potsPosition;
	[SerializeField]
	private GameObject btn_inventory;

	[SerializeField]
	private GameObject btn_generalStore;

	[SerializeField]
	private GameObject btn_backPots;
	[SerializeField]
	private GameObject btn_nextPots;
	[SerializeField]
	private GameObject tx_pots;
	/// <summary>
	/// Has one slot per pot prefab, but only the first _cantPots entries hold live pots, packed at
	/// the front.
	/// </summary>
	private GameObject[] _pots;
	/// <summary>
	/// Index of the visible pot, kept between 0 and _cantPots - 1 while _cantPots is above zero.
	/// </summary>
	private int _actualPots;
	private int _cantPots;
	private VirtualPetGame _game;
	[SerializeField]
	private SpriteRenderer _background;
	private whereIs _whereIs;
	[SerializeField]
	private GameObject _Tutorial;
	// Use this for initialization
	void Start () 
	{
		_game = FindObjectOfType<VirtualPetGame>();
		_whereIs = whereIs.scene;
			
		createInventory();
		int tuto = PlayerPrefs.GetInt("LabTuto", 0);
		int check = PlayerPrefs.GetInt("changeTutorial", 0);
		// Shows the tutorial on the first visit, when LabTuto is still 0, or whenever
		// changeTutorial is 1, and marks the lab as seen.
		if (tuto == 0 || check == 1) {
			PlayerPrefs.SetInt("LabTuto", 1);
			_Tutorial.GetComponent<Tutorial>().setVisible();
		}
		else {
			_Tutorial.SetActive(false);
		}
		// Uses 4 as the default when no lab background has been saved.
		eBackground t = (eBackground)PlayerPrefs.GetInt("LabBack", 4);
		_background.sprite = _game.getPrefablist().getBackground(t).GetComponent<Background>().getSprite().sprite;
	}
	public void setTutorialVisible() 
	{
		_Tutorial.GetComponent<Tutorial>().setVisible();
	}

	public void changeBackground(eBackground pType)
	{
		PlayerPrefs.SetInt("LabBack", (int)pType);
		_background.sprite = _game.getPrefablist().getBackground(pType).GetComponent<Background>().getSprite().sprite;
	}
	public eBackground getBackgroundEquipped()
	{
		return (eBackground)PlayerPrefs.GetInt("LabBack", 4);
	}
	
	public void createInventory()
	{
		int cantPrefabs = _game.getPrefablist().getPotsCont();
		_pots = new GameObject[cantPrefabs];
		_cantPots = 0;
		for (int i = 0; i < cantPrefabs; i++) {
			// Prefab index i is cast to ePotas, and each copy is placed at _potsPosition shifted
			// by -10 on z.
			GameObject popInstance = (GameObject)GameObject.Instantiate(_game.getPrefablist().getPotas((ePotas)i), _potsPosition.transform.position - new Vector3(0,0,10), Quaternion.identity);
			ePotas potType = popInstance.GetComponent<Pots>().getPotType();
			float cant = MyStore.Instance.getPotas(potType).Quantity;
			// Pots with zero quantity are destroyed at once, so kept pots pack to the front:
			// quantities 0, 3, 1 fill slots 0 and 1 and give _cantPots = 2.
			if(cant > 0) {
				_pots[_cantPots] = popInstance;
				_pots[_cantPots].transform.parent = this.transform;
				_pots[_cantPots].gameObject.SetActive(false);
				_cantPots ++;
			}
			else {
				GameObject.Destroy(popInstance);
			}
		}
		// With no owned pots, tx_pots and _actualPots are left unchanged.
		if(_cantPots > 0) {
			_actualPots = 0;
			_pots[_actualPots].gameObject.SetActive(true);
			tx_pots.SetActive(false);
		}
	}


	// Update is called once per frame
	void Update () 
	{
		leerTouch();
	}

	private void leerTouch()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && _whereIs == whereIs.scene && !Configuration.Instance.getShowQuit()){
			GameObject popInstance = (GameObject)GameObject.Instantiate(_game.getPrefablist().getPopupQuit());
			popInstance.transform.parent = transform.parent;
			popInstance.transform.position = popInstance.transform.position + new Vector3(0,0,-25);
		}
		foreach (Touch oneTouch in Input.touches) 
		{
			Vector3 position = Vector3.zero;
			position.x = oneTouch.position.x;
			position.y = oneTouch.position.y;

			if (oneTouch.phase == TouchPhase.Began) 
			{
				OnPointerBegan (position);
			}
			else if (oneTouch.phase == TouchPhase.Ended) 
			{
				OnPointerEnded (position);
			}
			else if (oneTouch.phase == TouchPhase.Moved || oneTouch.phase == TouchPhase.Stationary) 
			{
				OnPointerMoved (position);
			}
		}
	}
	
	
	private void OnPointerBegan (Vector3 position)
	{
	}

	private void OnPointerMoved (Vector3 position)
	{
	}

	private void OnPointerEnded (Vector3 position)
	{
		// Casts only from the camera named "Main Camera", with a ray length of 20.
		foreach (Camera cam in Camera.allCameras){
			if(cam.name == "Main Camera"){
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20);

				if (hit) 
				{ 
					GameObject objectHit = hit.transform.gameObject;
					// The inventory and store buttons respond only when getMoveEyes is true; the
					// paging buttons always respond.
					bool show = Configuration.Instance.getMoveEyes();
					if (objectHit == btn_inventory && show) 
					{
						showInventory();
					}
					if (objectHit == btn_backPots)
					{
						backPot();
					}
					if (objectHit == btn_nextPots)
					{
						nextPot();
					}
					if (objectHit == btn_generalStore && show)
					{
						createGeneralStore();
					}
				}
			}
		}
	}

	private void nextPot()
	{
		if(_cantPots>0){
			// Wraps around: with 3 pots, going next from index 2 returns to 0.
			if(_actualPots+1 < _cantPots)
			{
				_pots[_actualPots].SetActive(false);
				_actualPots++;
				_pots[_actualPots].SetActive(true);
			}
			else{
				_pots[_actualPots].SetActive(false);
				_actualPots = 0;
				_pots[_actualPots].SetActive(true);
			}
			tx_pots.SetActive(false);
		}

	}
	private void backPot()
	{
		if(_cantPots>0){
			if(_actualPots > 0)
			{
				_pots[_actualPots].SetActive(false);
				_actualPots--;
				_pots[_actualPots].SetActive(true);
			}
			else{
				_pots[_actualPots].SetActive(false);
				// Wraps backwards: with 3 pots, going back from index 0 moves to 2.
				_actualPots = _cantPots-1;
				_pots[_actualPots].SetActive(true);
			}
			tx_pots.SetActive(false);
		}
	}
	
	private void showInventory()
	{
		GameObject popInstance = (GameObject)GameObject.Instantiate(_game.getPrefablist().getInventoryPots(), new Vector3(0, 0.4f, -14), Quaternion.identity);
		popInstance.transform.parent = this.transform;
	}
	
	public void refreshPotsText()
	{
		if(_cantPots>0){
			ePotas p = _pots[_actualPots].GetComponent<Pots>().getPotType();
			// Removes a visible pot that has run out and closes the gap. With 3 pots at index 1,
			// pot 2 moves into slot 1 and stays shown, the count drops to 2 and the index stays 1.
			// At index 2, the index moves back to 1 instead.
			if(MyStore.Instance.getPotas(p).Quantity < 1) {
					_pots[_actualPots].SetActive(false);
					GameObject.Destroy(_pots[_actualPots].gameObject);
				if(_cantPots>1 && _actualPots < _cantPots-1)
				{
					_pots[_actualPots+1].SetActive(true);
					for(int i = _actualPots; i<_cantPots-1; i++)
					{
						_pots[i]=_pots[i+1];
					}
				}
				else if(_cantPots>1)
				{
					_actualPots--;
					_pots[_actualPots].SetActive(true);
				}
				_cantPots --;
			}
			if(_cantPots > 0) {
				tx_pots.SetActive(false);
			}
			else {
				tx_pots.SetActive(true);
			}
		}
	}
	public void refreshInventory()
	{
		_whereIs = whereIs.scene;
		// Destroys every slot, then resets the state to the scene and rebuilds the list from
		// current store quantities.
		for (int i = 0; i < _pots.Length; i ++) {
			GameObject.Destroy(_pots[i]);
		}
		_cantPots = 0;
		_actualPots = 0;
		createInventory();
	}

	private void createGeneralStore()
	{
		// Marks a popup as open, so Escape is ignored until setInScene or refreshInventory resets
		// the state.
		_whereIs = whereIs.popUp;
		GameObject popInstance = (GameObject)GameObject.Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0, 0.4f, -14), Quaternion.identity);
		popInstance.transform.parent = this.transform;
	}
	public void setInStore()
	{
		_whereIs = whereIs.popUp;
	}
	public void setInScene()
	{
		_whereIs = whereIs.scene;
	}

	void OnDestroy () {
		// Destroys only the first _cantPots slots, the pots still in use.
		for (int i = 0; i < _cantPots; i ++) {
			GameObject.Destroy(_pots[i].gameObject);
		}
	}
	
}
