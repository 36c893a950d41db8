/*
 * Runs the kitchen. It builds a carousel of the foods the player owns at the dish position and
 * shows one at a time. The back and next buttons browse this carousel and wrap at both ends, and
 * tx_food appears when nothing is left. Tutorial and background handling use the KitTuto and
 * KitchenBack keys (background default 3). Taps act on touch release through a raycast from "Main
 * Camera". refreshFoodText removes the shown food once its quantity drops below 1, and
 * refreshInventory rebuilds the whole carousel from the store.
 */
using UnityEngine;

public class Kitchen : MonoBehaviour {
  [SerializeField]
  private Transform _dishPosition = null;
  [SerializeField]
  private GameObject btn_inventory = null;
  [SerializeField]
  private GameObject btn_generalStore = null;
  [SerializeField]
  private GameObject btn_backFood = null;
  [SerializeField]
  private GameObject btn_nextFood = null;
  [SerializeField]
  private GameObject tx_food = null;

  /// <summary>
  /// Sized to every food type, but only the first _cantFood slots hold kept foods, packed in order;
  /// _actualFood indexes the visible one.
  /// </summary>
  private GameObject[] _food;
  private int _actualFood;
  private int _cantFood;

  private VirtualPetGame _game;

  private enum whereIs { scene, popUp };
  private whereIs _whereIs;

  [SerializeField]
  private GameObject _Tutorial = null;
  [SerializeField]
  private SpriteRenderer _background;

  void Start() {
    _game = FindObjectOfType<VirtualPetGame>();
    _whereIs = whereIs.scene;

    createInventory();

    int seeTuto = PlayerPrefs.GetInt("KitTuto", 0);
    int changeTuto = PlayerPrefs.GetInt("changeTutorial", 0);
    if (seeTuto == 0 || changeTuto == 1) {
      PlayerPrefs.SetInt("KitTuto", 1);
      _Tutorial.GetComponent<Tutorial>().setVisible();
    }
    else {
      _Tutorial.SetActive(false);
    }

    eBackground backEquipped = (eBackground)PlayerPrefs.GetInt("KitchenBack", 3);
    _background.sprite = _game.getPrefablist().getBackground(backEquipped).GetComponent<Background>().getSprite().sprite;
  }

  public void setTutorialVisible() {
    _Tutorial.GetComponent<Tutorial>().setVisible();
  }

  public void changeBackground(eBackground pType) {
    PlayerPrefs.SetInt("KitchenBack", (int)pType);
    _background.sprite = _game.getPrefablist().getBackground(pType).GetComponent<Background>().getSprite().sprite;
  }

  public eBackground getBackgroundEquipped() {
    return (eBackground)PlayerPrefs.GetInt("KitchenBack", 3);
  }

  public void createInventory() {
    int count = _game.getPrefablist().getFoodCont();
    _food = new GameObject[count];
    _cantFood = 0;
    for (int i = 0; i < count; i++) {
      // Prefabs are fetched by enum index 0 to count-1. Each is placed 0.3 units above the dish
      // and 13 units further toward negative z.
      GameObject food = Instantiate(_game.getPrefablist().getFood((eFoods)i), _dishPosition.transform.position - new Vector3(0f, -0.3f, 13f), Quaternion.identity) as GameObject;
      eFoods foodType = food.GetComponent<Food>().getFoodType();
      float cant = MyStore.Instance.getFood(foodType).Quantity;
      // Example: four foods with quantities 2, 0, 1, 0 keep food 0 in slot 0 and food 2 in slot 1,
      // so _cantFood is 2. The others are destroyed at once.
      if (cant > 0) {
        _food[_cantFood] = food;
        _food[_cantFood].transform.parent = transform;
        _food[_cantFood].gameObject.SetActive(false);
        _cantFood++;
      }
      else {
        Destroy(food);
      }
    }
    // With no kept food, nothing is shown and tx_food is left as it was.
    if (_cantFood > 0) {
      _actualFood = 0;
      _food[_actualFood].gameObject.SetActive(true);
      tx_food.SetActive(false);
    }
  }

  void Update() {
    leerTouch();
  }

  private void leerTouch() {
    if (Input.GetKeyDown(KeyCode.Escape) && _whereIs == whereIs.scene) {
      if (!Configuration.Instance.getShowQuit()) {
        GameObject popup = Instantiate(_game.getPrefablist().getPopupQuit()) as GameObject;
        popup.transform.parent = transform.parent;
        popup.transform.position = popup.transform.position + new Vector3(0, 0, -25f);
      }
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

  void OnPointerEnded(Vector3 position) {
    foreach (Camera cam in Camera.allCameras) {
      if (cam.name == "Main Camera") {
        Ray ray = cam.ScreenPointToRay(position);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
        if (hit) {
          GameObject obj = hit.transform.gameObject;
          
          #region inventory
          bool canLook = Configuration.Instance.getMoveEyes();
          if (obj == btn_inventory && canLook) {
            showInventory();
          }
          // Back and next work even when canLook is false.
          if (obj == btn_backFood) {
            backFood();
          }
          if (obj == btn_nextFood) {
            nextFood();
          }
          if (obj == btn_generalStore && canLook) {
            createGeneralStore();
          }
          #endregion
        }
      }
    }
  }

  private void createGeneralStore() {
    _whereIs = whereIs.popUp;
    GameObject genenralStore = Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0f, 0.4f, -14f), Quaternion.identity) as GameObject;
    genenralStore.transform.parent = transform;
  }

  private void nextFood() {
    if (_cantFood > 0) {
      // Wraps around: with 3 foods and index 2, next shows index 0.
      if (_actualFood + 1 < _cantFood) {
        _food[_actualFood].SetActive(false);
        _actualFood++;
        _food[_actualFood].SetActive(true);
      }
      else {
        _food[_actualFood].SetActive(false);
        _actualFood = 0;
        _food[_actualFood].SetActive(true);
      }
    }
  }

  private void backFood() {
    if (_cantFood > 0) {
      // Wraps around: back from index 0 shows index _cantFood-1.
      if (_actualFood > 0) {
        _food[_actualFood].SetActive(false);
        _actualFood--;
        _food[_actualFood].SetActive(true);
      }
      else {
        _food[_actualFood].SetActive(false);
        _actualFood = _cantFood - 1;
        _food[_actualFood].SetActive(true);
      }
    }
  }

  private void showInventory() {
    _whereIs = whereIs.popUp;
    GameObject inventario = Instantiate(_game.getPrefablist().getInventoryFood(), new Vector3(0f, 0.4f, -14f), Quaternion.identity) as GameObject;
    inventario.transform.parent = transform;
  }

  public void refreshFoodText() {
    if (_cantFood > 0) {
      // Example with 3 foods at index 0: item 1 is shown, slots shift left, and the count becomes
      // 2 with index 0 now holding the former item 1. At the last index, the index moves back by
      // one. With a single food, nothing remains and tx_food is shown.
      eFoods foodType = _food[_actualFood].GetComponent<Food>().getFoodType();
      if (MyStore.Instance.getFood(foodType).Quantity < 1) {
        _food[_actualFood].SetActive(false);
        Destroy(_food[_actualFood].gameObject);
            
        if (_cantFood > 1 && _actualFood < _cantFood - 1) {
          _food[_actualFood + 1].SetActive(true);
          for (int i = _actualFood; i < _cantFood - 1; i++) {
            _food[i] = _food[i + 1];
          }
        }
        else if (_cantFood > 1) {
          _actualFood = _actualFood - 1;
          _food[_actualFood].SetActive(true);
        }
        _cantFood--;
      }
      if (_cantFood > 0) {
        tx_food.SetActive(false);
      }
      else {
        tx_food.SetActive(true);
      }
    }
  }

  public void refreshInventory() {
    _whereIs = whereIs.scene;
    // Called when returning to the scene: it clears every slot and rebuilds the carousel from the
    // current store quantities.
    for (int i = 0; i < _food.Length; i++) {
      Destroy(_food[i]);
    }
    _cantFood = 0;
    _actualFood = 0;
    createInventory();
  }

  void OnDestroy() {
    // Destroys the kept food objects along with the kitchen.
    for (int i = 0; i < _cantFood; i++) {
      Destroy(_food[i].gameObject);
    }
  }

  public void setInStore() {
    _whereIs = whereIs.popUp;
  }

  public void setInScene() {
    _whereIs = whereIs.scene;
  }
}
