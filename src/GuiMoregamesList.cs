using UnityEngine;

/// <summary>
/// Popup listing more-games buttons in two columns; it borrows the camera named "Store Camera" and
/// parents it behind the buttons container.
/// </summary>
public class GuiMoregamesList : MonoBehaviour {

	[SerializeField] private GameObject btn_close;
	[SerializeField] private GameObject btn_back;
	[SerializeField] private TextMesh _gamesText;
	[SerializeField] private TextMesh _gamesText_Ru;
	[SerializeField] private Transform ButtonsContainer;
	[SerializeField] private PrefabsList _prefabs;

	private int _filas;
	private float _posY;
	private float _movY;
	private float _maxMovY;
	private float _maxMovYNeg;
	private bool _move;
	private float _moveY;
	private float _positionY;

	private void Awake()
	{
		//cargar idioma
		string language=BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();
		// Only the first two letters of the language code are used, e.g. "ru-RU" becomes "ru";
		// shorter codes fall back to "en".
		if(language.Length<2)
			language="en";
		else
		{
			language=language.Substring(0,2);
		}
		// Russian uses its own text mesh, with only one of the two shown at a time.
		if(language!="ru")
		{
			_gamesText.text=BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Games");
			_gamesText.gameObject.SetActive(true);
			_gamesText_Ru.gameObject.SetActive(false);
		}
		else
		{
			_gamesText_Ru.text=BxLib.BxAds.BxAds.GetInstance().GetLanguageValue("Games");
			_gamesText.gameObject.SetActive(false);
			_gamesText_Ru.gameObject.SetActive(true);
		}
		createMinigames();
	}
	// Use this for initialization
	void Start () {
		ResetPositions();
	}
	void OnEnable()
	{
		ResetPositions();
	}
	/// <summary>
	/// Runs on Start and on every OnEnable, so each reopening moves the store camera and container
	/// back under this popup, with the camera 10 units behind the container.
	/// </summary>
	private void ResetPositions()
	{
		Camera cameraStore = new Camera();
		foreach (Camera camera in Camera.allCameras) { 
			//te recorres obteniendo una a una. una de estas camaras se llama "Store Camera" y es la que necesitamos
			if (camera.name == "Store Camera") {
				cameraStore = camera;
			}
		}
		cameraStore.transform.parent = this.gameObject.transform;//metes a la camara store y el object contenedor de minigames
		ButtonsContainer.transform.parent = this.gameObject.transform; //como hijos del popup de minigames.
		ButtonsContainer.transform.localPosition = new Vector3 (0, 0, 0);//event position de los objs mg en cero
		cameraStore.transform.localPosition = ButtonsContainer.transform.localPosition + new Vector3 (0, 0, -10);//la camara la muevo atras de estos
	}
	//inicializacion de minigames
	/**
	 * se definio un filtro para que me creara los minigames activos para esta aplicacion 
	 */
	private void createMinigames () {
		//ButtonsContainer es el contenedor de los botones de minijuegos
		ButtonsContainer.transform.parent = this.transform;
		ButtonsContainer.position = new Vector3 (0, 0, 0);
		Camera cameraStore = new Camera();
		//te revisas todas las cameras
		foreach (Camera camera in Camera.allCameras) { 
			//te recorres obteniendo una a una. una de estas camaras se llama "Store Camera" y es la que necesitamos
			if (camera.name == "Store Camera") {
				cameraStore = camera;
			}
		}
		//con este for te recorres los botones que tiene el contenedor en el inspector.

		for (int i = ButtonsContainer.childCount, j=0; j < i ; j++) {
			var minigame = ButtonsContainer.GetChild(j).gameObject;
			if (!minigame.transform.parent.GetComponent<DragMinigames>()) {
				Destroy(minigame);
			}
		}
		cameraStore.transform.parent = ButtonsContainer.transform;
		cameraStore.transform.localPosition = new Vector3 (0, 0, -10);
		_posY = 0;
		_movY = 0;
		int cant = 0;
		_filas =0;
		GameObject[] list = _prefabs.getMinigamesButtons(); //recibes el array que se recolectara en el inspector
		var pos = new Vector3(-1.5f, 4f, 0f); // se define la posicion del primer boton
		// Lays buttons out two per row, x at -1.5 and 1.5, starting at y 4 and going down 3 per
		// row; the first null entry ends the list.
		for(int i=0;i<list.Length;i++){ //revisa la cantidad de botones que recibio 
			if(list[i]!=null){ //si el boton no es nulo
				var pod = (GameObject)Instantiate(list[i]); //se instancia uno igual al que recibiste
				pod.transform.parent = ButtonsContainer; //se define el contenedor como su padre
				pod.transform.localPosition = pos; //se coloca en la posicion que habia sido definida anteriormente
				cant++;//incrementa la cantidad de botones en la fila
				if(cant == 2) 
				{
					_filas++;
					cant = 0;
					pos.x = -1.5f;
					pos.y = pos.y-3;//se baja la posicion Y 3 unidades
				}
				else 
				{
					pos.x = 1.5f;//se desplaza a la derecha en X 3 unidades
				}
			}
			else {
				break;
			}
		}
		
		// _filas counts only full rows, so 5 buttons make 2 rows and no scroll range, while 6 make
		// 3 rows and a range of 2.1.
		if(_filas>2){ //si la cantidad de filas supera a 2 entonces definira cuanto se movera el contenedor con el drag
			_maxMovY = 0.7f * _filas;
		}
		else _maxMovY = 0;
		_maxMovYNeg = 0;
		
		cameraStore.transform.parent = null;
	}

	// Update is called once per frame
	void Update () {
		leerTouch ();
	}

	private void leerTouch () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			closeMinigamesGUI();
		}
		foreach (Touch touch in Input.touches) {
			var touchPos = Vector3.zero;
			touchPos.x = touch.position.x;
			touchPos.y = touch.position.y;
			if (touch.phase == TouchPhase.Began)
				OnPointerBegan (touchPos);
			if (touch.phase == TouchPhase.Ended)
				OnPointerEnded (touchPos);
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				OnPointerMoved (touchPos);
		}
	}

	private void OnPointerBegan (Vector3 position) {
		_moveY = 0;
		_positionY = position.y;
		_posY = position.y;
		foreach (Camera camera in Camera.allCameras) {//me fijo en todas las cameras
			if (camera.name == "Main Camera") {//en este caso busco la camara principal
				var ray = camera.ScreenPointToRay (position);//aca se nos hace un raycast
				var hit = Physics2D.Raycast (ray.origin, ray.direction, 20F);
				if (hit) {//si encontro algo en la posicion del raycast
					var pressedObject = hit.transform.gameObject;//lo guarda
					// Dragging starts only when the touch begins on an object tagged "Container".
					if (pressedObject.tag == "Container") {//lo busca por etiquetas (si es un boton, si es el fondo, etc)
						_move = true;//si es el fondo activa un movimiento para todo el contenedor que tiene los minigames como hijos
					}
				}
			}
		}
	}

	private void OnPointerMoved (Vector3 position) {
		
	}
	//se encarga de leer el tactil

	private void OnPointerEnded (Vector3 position) {
		foreach (Camera camera in Camera.allCameras) { //me fijo en todas las cameras
			if (camera.name == "Main Camera") {//en este caso busco la camara principal
				var ray = camera.ScreenPointToRay (position);
				var hit = Physics2D.Raycast (ray.origin, ray.direction, 20F);
				if (hit) {
					GameObject pressedObject = hit.transform.gameObject; //agarra el objeto
					if (pressedObject == btn_close) {
						closeMinigamesGUI();
					}
					if (pressedObject == btn_back) {
						closeMinigamesGUI();
					}
					
				}
			}
		}
		_move = false;
	}

	private void closeMinigamesGUI () {
		// Closing is left to an ancestor that handles "CloseMinigamesMenu".
		SendMessageUpwards("CloseMinigamesMenu"); //te mandas un mensaje desde el script en el que estas para cerrar la pagina de games
	}
    
}
