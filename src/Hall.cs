/*
 * Runs the hall room. On start it shows or hides the tutorial from saved flags, places the
 * equipped plant at its anchor and applies the saved background. Each frame, leerTouch turns
 * touches into handlers that raycast from the camera named "Main Camera" and match the hit object
 * against the button fields. Holding the microphone button records into the AudioSource clip, and
 * releasing it plays the clip back. Update then measures that playback's spectrum to drive the
 * pet's "Charla" animation and state. The _whereIs flag, set by the store popups and public
 * setters, decides whether Escape may open the quit popup.
 */
using UnityEngine;

public class Hall : MonoBehaviour {
  /// <summary>
  /// Buttons are matched by reference against the object the 2D raycast hits, so each needs a 2D
  /// collider.
  /// </summary>
  [SerializeField]
  private GameObject btn_microphone = null;
  [SerializeField]
  private GameObject btn_photo = null;
  [SerializeField]
  private GameObject btn_generalStore = null;
  [SerializeField]
  private GameObject _Tutorial = null;
  [SerializeField]
  private Transform _plantPosition = null;

  /// <summary>
  /// The current plant instance, parented under _plantPosition and replaced by resetPlant.
  /// </summary>
  private GameObject _plant = null;
  [SerializeField]
  private GameObject btn_storePlants = null;

  private VirtualPetGame _game;
  private VirtualPet _pet;
  private AudioSource _aud;
  /// <summary>
  /// True while the microphone is recording, so a second start or stop in a row does nothing.
  /// </summary>
  private bool canPlay;
  private enum whereIs { scene, popUp };
  [SerializeField]
  private SpriteRenderer _background;
  [SerializeField]
  private GameObject colliderBloquer = null;

  /// <summary>
  /// scene allows the Escape quit popup; popUp means a store is open over the hall.
  /// </summary>
  private whereIs _whereIs;
  private Animator _animator;
  /// <summary>
  /// Set only when this component starts "Charla", so the previous pet state is restored once after
  /// the sound goes quiet.
  /// </summary>
  private bool isCharla;

  public int dataStep = 3;
  public int scaleSize = 5;

  /// <summary>
  /// Unity's GetSpectrumData needs a power-of-two length between 64 and 8192; this holds 1024 bins.
  /// </summary>
  private float[] spectrum = new float[1024];
  void Start() {
    btn_generalStore.SetActive(true);
    btn_photo.SetActive(false);

    _aud = GetComponent<AudioSource>();
    // Plays whatever clip the hall's AudioSource already holds, before the microphone replaces it.
    _aud.PlayOneShot(_aud.clip);

    // The tutorial shows on the first visit (HallTuto still 0) or whenever changeTutorial is 1.
    // Writing 1 keeps it hidden on later visits otherwise.
    int seeTuto = PlayerPrefs.GetInt("HallTuto", 0);
    int changeTuto = PlayerPrefs.GetInt("changeTutorial", 0);
    if (seeTuto == 0 || changeTuto == 1) {
      PlayerPrefs.SetInt("HallTuto", 1);
      _Tutorial.GetComponent<Tutorial>().setVisible();
    }
    else {
      _Tutorial.SetActive(false);
    }

    _game = FindObjectOfType<VirtualPetGame>();
    _pet = _game.getPet();
    _animator = _pet.getAnimator();
    _whereIs = whereIs.scene;
    // The recording plays back at 1.4 times speed, which also raises its pitch.
    _aud.pitch = 1.4f;

    // The plant prefab follows the plant type equipped in MyStore and sits at the anchor's local
    // origin.
    ePlant planta = MyStore.Instance.getPlantEquipped()._plantType;
    _plant = Instantiate(_game.getPrefablist().getPlant(planta)) as GameObject;
    _plant.transform.parent = _plantPosition.transform;
    _plant.transform.localPosition = new Vector3(0, 0, 0);

    // Background 2 is the default when nothing is saved; getBackgroundEquipped reads the same key
    // with the same default, and changeBackground writes it.
    eBackground backEquipped = (eBackground)PlayerPrefs.GetInt("HallBack", 2);
    _background.sprite = _game.getPrefablist().getBackground(backEquipped).GetComponent<Background>().getSprite().sprite;
  }

  public void setTutorialVisible() {
    _Tutorial.GetComponent<Tutorial>().setVisible();
  }

  public void changeBackground(eBackground pType) {
    PlayerPrefs.SetInt("HallBack", (int)pType);
    _background.sprite = _game.getPrefablist().getBackground(pType).GetComponent<Background>().getSprite().sprite;
  }

  public eBackground getBackgroundEquipped() {
    return (eBackground)PlayerPrefs.GetInt("HallBack", 2);
  }

  void Update() {
    leerTouch();
    // Reads the spectrum of the hall's own source, the one that plays the recorded voice.
    audio.GetSpectrumData(spectrum, 0, FFTWindow.Blackman);
    float sum = 0;
    // Starts at 1 so each debug line joins bin i-1 to bin i; bin 0 is therefore left out of the
    // sum.
    for (int i = 1; i < 1024; i++) {
      Debug.DrawLine(new Vector3(i - 1, Mathf.Log(spectrum[i - 1]) + 10, 2), new Vector3(i, Mathf.Log(spectrum[i]) + 10, 2), Color.cyan);
      sum += spectrum[i];
    }
    // When the energy of bins 1 to 1023 exceeds 0.4, the pet state is set to Eat and "Charla"
    // starts unless it is already playing.
    if (sum > 0.4f) {
      Configuration.Instance.setPetState(ePetState.Eat);
      if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Charla")) {
        _animator.Play("Charla");
        isCharla = true;
      }
    }
    else {
      // Once quiet, the state is restored only if this component started the talk and the pet is
      // not Happy.
      if (Configuration.Instance.getPetState() != ePetState.Happy && isCharla) {
        isCharla = false;
        Configuration.Instance.setPreviousPetState();
      }
    }
    
  }

  private void leerTouch() {
    // The quit popup is parented beside the hall and moved 25 units toward negative z to draw in
    // front.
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
    foreach (Camera cam in Camera.allCameras) {
      if (cam.name == "Main Camera") {
        Ray ray = cam.ScreenPointToRay(position);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
        if (hit) {

          GameObject obj = hit.transform.gameObject;
          // Recording starts on touch down; StopRecordSound runs only when a touch ends on this
          // same button.
          if (obj == btn_microphone) {
            StartRecordSound();
          }

        }
      }
    }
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

          #region Panel Share Photos
          // canLook gates the photo and store buttons but not the microphone.
          bool canLook = Configuration.Instance.getMoveEyes();
          if (obj == btn_photo && canLook) {
            // The first tap only shows the share-photo tutorial and sets the flag; later taps go
            // on to the photo.
            int gettutoSharePhoto = PlayerPrefs.GetInt("ShowTutoPhoto", 0);
            if (gettutoSharePhoto == 1) {
              // The blocker collider and disabled dragging hold while login is pending; takePhoto
              // or a failed login undoes both.
              colliderBloquer.SetActive(true);
              Configuration.Instance.setCanDrag(false);
              if (FB.IsLoggedIn) {
                takePhoto();
              }
              else {
                FacebookManager.instance.Login(delegate(bool result) {
                  if (result) {
                    takePhoto();
                  }
                  else {
                    colliderBloquer.SetActive(false);
                    Configuration.Instance.setCanDrag(true);
                  }
                });
              }
            } else {
              PlayerPrefs.SetInt("ShowTutoPhoto", 1);
              GameObject popUp = Instantiate(_game.getPrefablist().getPopupTutorialSharePhoto(), new Vector3(0, 0, -20), Quaternion.identity) as GameObject;
            }
          }
          #endregion
          
          #region Record Sound
          if (obj == btn_microphone) {
            StopRecordSound();
          }
          #endregion
          #region ecommerce
          if (obj == btn_storePlants && canLook) {
            createStorePlants();
          }
          if (obj == btn_generalStore && canLook) {
            createGeneralStore();
          }
          #endregion
        }
      }
    }
  }

  private void takePhoto() {
    colliderBloquer.SetActive(false);
    Configuration.Instance.setCanDrag(true);
    // Uses the first GuiHud found and swaps the normal button set for the photo UI.
    GuiHud guiHud = FindObjectsOfType<GuiHud>()[0];
    GameObject gui = guiHud.getGuiButtons();
    GameObject gui_photo = guiHud.getGuiTakePhoto();
    gui.SetActive(false);
    gui_photo.SetActive(true);
    gui_photo.GetComponent<TakePhoto>().startButton();
    gui_photo.GetComponent<TakePhoto>().setNoMoveEyes();
  }

  private void createGeneralStore () {
    _whereIs = whereIs.popUp;
    // The store is a child of the hall, and _whereIs stays popUp until closeStore or setInScene.
    GameObject storePlants = Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0f, 0.4f, -14f), Quaternion.identity) as GameObject;
    storePlants.transform.parent = transform;
  }

  private void createStorePlants () {
    _whereIs = whereIs.popUp;
    // The plant store is the general store prefab, told to open on its plant section.
    GameObject storePlants = Instantiate(_game.getPrefablist().getGeneralStore(), new Vector3(0f, 0.4f, -14f), Quaternion.identity) as GameObject;
    storePlants.transform.parent = transform;
    storePlants.GetComponentInParent<GeneralStore>().setOpenPlants(true);
    storePlants.GetComponentInParent<GeneralStore>().createStorePlant();
  }

  void StartRecordSound() {
    if (!canPlay) {
      btn_microphone.GetComponent<Animator>().Play("MicOn");
      // Records from the default device (null) into a 100-second, 44100 Hz clip without looping.
      // The clip becomes the source's clip, which Update then analyses.
      _aud.clip = Microphone.Start(null, false, 100, 44100);
      canPlay = true;
    }
  }

  void StopRecordSound() {
    if (canPlay) {
      Microphone.End(null);
      btn_microphone.GetComponent<Animator>().Play("MicOff");
      // Playback happens only when the Sound setting is not 0; the default is 1.
      int valueSound = PlayerPrefs.GetInt("Sound", 1);
      if (valueSound != 0) {
        _aud.Play();
      }
      canPlay = false;
    }
  }

  public void closeStore() {
    _whereIs = whereIs.scene;
  }

  public void setInStore() {
    _whereIs = whereIs.popUp;
  }

  public void setInScene() {
    _whereIs = whereIs.scene;
  }

  public void resetPlant() {
    
    // Call after the equipped plant changes: the old instance is destroyed and the newly equipped
    // one is placed at the same anchor.
    Destroy(_plant.gameObject);
    ePlant planta = MyStore.Instance.getPlantEquipped()._plantType;
    _plant = Instantiate(_game.getPrefablist().getPlant(planta)) as GameObject;
    _plant.transform.parent = _plantPosition.transform;
    _plant.transform.localPosition = new Vector3(0, 0, 0);
  }
}
