using UnityEngine;

/// <summary>
/// Playroom: puts the ball equipped in the store in the room for the pet to play with, and opens
/// the minigames menu and the general store.
/// </summary>
public class Playroom : MonoBehaviour {

	private enum whereIs { scene, popUp };

	[SerializeField]
	private Transform _ballPosition;
	[SerializeField]
	private GameObject btn_minigamesMenu;
	[SerializeField]
	private GameObject btn_generalStore;
	[SerializeField]
	private SpriteRenderer _background;
	[SerializeField]
	private GameObject _Tutorial;

	private GameObject _ball;
	private VirtualPetGame _game;
	/// <summary>
	/// scene means no store is open; the Escape quit prompt only opens in this state.
	/// </summary>
	private whereIs _whereIs;

	void Start() {
		_game = FindObjectOfType<VirtualPetGame>();
		_whereIs = whereIs.scene;

		createBall();

		int seeTuto = PlayerPrefs.GetInt("PlayTuto", 0);
		int changeTuto = PlayerPrefs.GetInt("changeTutorial", 0);
		if (seeTuto == 0 || changeTuto == 1) {
			PlayerPrefs.SetInt("PlayTuto", 1);
			_Tutorial.GetComponent<Tutorial>().setVisible();
		}
		else {
			_Tutorial.SetActive(false);
		}

		// With no saved choice the playroom falls back to background value 5.
		eBackground backEquipped = (eBackground)PlayerPrefs.GetInt("PlayroomBack", 5);
		_background.sprite = _game.getPrefablist().getBackground(backEquipped).GetComponent<Background>().getSprite().sprite;
	}

	public void setTutorialVisible() {
		_Tutorial.GetComponent<Tutorial>().setVisible();
	}

	public void changeBackground(eBackground pType) {
		PlayerPrefs.SetInt("PlayroomBack", (int)pType);
		_background.sprite = _game.getPrefablist().getBackground(pType).GetComponent<Background>().getSprite().sprite;
	}

	public eBackground getBackgroundEquipped() {
		return (eBackground)PlayerPrefs.GetInt("PlayroomBack", 5);
	}

	/// <summary>
	/// The ball hangs from _ballPosition so it leaves with the room; the pet's eyes are pointed at
	/// it.
	/// </summary>
	private void createBall() {
		eBalls ballEquipped = MyStore.Instance.getBallEquipped()._ballsType;
		_ball = Instantiate(_game.getPrefablist().getBall(ballEquipped), _ballPosition.position, Quaternion.identity);
		_ball.transform.parent = _ballPosition;
		_game.getPet().setIsPlayroom(true);
	}

	/// <summary>
	/// Swaps in the ball now equipped in the store. The old ball is hidden first so the pet's eyes
	/// find the new one.
	/// </summary>
	public void resetBall() {
		_ball.SetActive(false);
		Destroy(_ball);
		createBall();
	}

	void Update() {
		leerTouch();
	}

	private void leerTouch() {
		if (Input.GetKeyDown(KeyCode.Escape) && _whereIs == whereIs.scene && !Configuration.Instance.getShowQuit()) {
			GameObject popup = Instantiate(_game.getPrefablist().getPopupQuit());
			popup.transform.parent = transform.parent;
			popup.transform.position = popup.transform.position + new Vector3(0, 0, -25f);
		}
		foreach (Touch touch in Input.touches) {
			Vector3 pos = Vector3.zero;
			pos.x = touch.position.x;
			pos.y = touch.position.y;

			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan(pos);
			}
			if (touch.phase == TouchPhase.Ended) {
				OnPointerEnded(pos);
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				OnPointerMoved(pos);
			}
		}
	}

	void OnPointerBegan(Vector3 position) {
	}

	void OnPointerMoved(Vector3 position) {
	}

	/// <summary>
	/// Taps act on release, and the buttons only while getMoveEyes is true.
	/// </summary>
	void OnPointerEnded(Vector3 position) {
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Main Camera") {
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
				if (hit) {
					GameObject obj = hit.transform.gameObject;
					bool canLook = Configuration.Instance.getMoveEyes();
					if (obj == btn_minigamesMenu && canLook) {
						showMinigames();
					}
					if (obj == btn_generalStore && canLook) {
						createGeneralStore();
					}
				}
			}
		}
	}

	/// <summary>
	/// The menu lays out its own buttons and closes itself; it stays at its prefab position.
	/// </summary>
	private void showMinigames() {
		GameObject minigames = Instantiate(_game.getPrefablist().getMinigames());
		minigames.transform.parent = transform;
	}

	private void createGeneralStore() {
		_whereIs = whereIs.popUp;
		GameObject generalStore = Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0f, 0.4f, -14f), Quaternion.identity);
		generalStore.transform.parent = transform;
	}

	public void setInStore() {
		_whereIs = whereIs.popUp;
	}

	public void setInScene() {
		_whereIs = whereIs.scene;
	}
}
