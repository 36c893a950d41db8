/*
 * Level-up popup that shows the level saved in PlayerPrefs and puts the current room into store
 * mode while it is open. At level 10 it also shows an extra object and raises the congratulations
 * text. Start deactivates the camera named "Store Camera"; OnDestroy reactivates it and returns
 * the room to scene mode. Every way of closing goes through Destroy. The share button is hidden in
 * Start. Its handler logs in to Facebook if needed, then shares the level, and keeps
 * colliderBloquer active in the meantime.
 */
using UnityEngine;
using BxLib.BxAds;

public class PopupLevelUp : MonoBehaviour {

	[SerializeField]GameObject btn_close, btn_share, colliderBloquer;
    [SerializeField]TextMesh tx_level;
    [SerializeField]GameObject _congratulations, MaturePou;
    
	Camera _storeCamera;
	VirtualPetGame _game;
    int _level;
	void Start () 
	{
        
        // GetInt returns 0 when the "level" key is missing.
        tx_level.text = PlayerPrefs.GetInt("level").ToString("n0");
		_game = FindObjectOfType<VirtualPetGame> ();

        // At level 10 the extra object is shown and the text sits at local y = 0; at any other
        // level the object is hidden and the text drops to y = -0.165.
        if(PlayerPrefs.GetInt("level") == 10)
        {
            MaturePou.SetActive(true);
            _congratulations.transform.localPosition = new Vector3(0f, 0f, _congratulations.transform.localPosition.z);
        }else{
            MaturePou.SetActive(false);
            _congratulations.transform.localPosition = new Vector3(0f, -0.165f, _congratulations.transform.localPosition.z);
        }

		// The camera is kept so OnDestroy can reactivate it. If several cameras share the name,
		// all are deactivated but only the last is kept.
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.name == "Store Camera")
			{
				_storeCamera = cam;
				cam.gameObject.SetActive(false);
			}
		}
		switch (Configuration.Instance.getScene())
		{
		case eScene.kitchen:
			FindObjectOfType<Kitchen> ().setInStore ();
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom> ().setInStore ();
			break;
		case eScene.hall:
			FindObjectOfType<Hall> ().setInStore ();
			break;
		case eScene.lab:
			FindObjectOfType<Lab> ().setInStore ();
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom> ().setInStore ();
			break;
            case eScene.bedroom:
                FindObjectOfType<Bedroom>().setInStore();
                break;
		}
        btn_share.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		leerTouch ();
	}

	void leerTouch(){
		// Escape is ignored while colliderBloquer is active, that is, during a share attempt.
		if (Input.GetKeyDown (KeyCode.Escape) && !colliderBloquer.activeSelf)
			closeInventory ();

		foreach (Touch touch in Input.touches) {

			Vector3 currentTouchPosition = Vector3.zero;
			currentTouchPosition.x = touch.position.x;
			currentTouchPosition.y = touch.position.y;

			if (touch.phase == TouchPhase.Began) {
				OnPointerBegan (
					currentTouchPosition);
			}
			if (touch.phase == TouchPhase.Ended) {
				OnPointerEnded (
					currentTouchPosition);
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				OnPointerMoved (
					currentTouchPosition);
			}
		}
	}
	
	void OnPointerBegan (Vector3 position) {
	}

	void OnPointerMoved (Vector3 position) {
	}

	void OnPointerEnded (Vector3 position) {
		foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Store Camera") {
				Ray r = cam.ScreenPointToRay (position);
				// Set ray length here. Here, the ray is 20 meters
				RaycastHit2D hit = Physics2D.Raycast (r.origin, r.direction, 20);
				if (hit) {
					GameObject _go = hit.transform.gameObject;
					if (_go.tag == "CategoryButton") {
					}
				}
			}

			if (cam.name == "Main Camera") {
				Ray r = cam.ScreenPointToRay (position);
				// Set ray length here. Here, the ray is 20 meters
				RaycastHit2D hit = Physics2D.Raycast (r.origin, r.direction, 20);
				if (hit) {
					GameObject _go = hit.transform.gameObject;
					if (_go == btn_close) {
                        _game.playClickSound();
						closeInventory ();
					}

                    // The blocker stays on and dragging stays off for the whole share attempt. A
                    // failed login undoes both, and a finished share closes the popup.
                    if(_go == btn_share){
                        colliderBloquer.SetActive(true);
                        Configuration.Instance.setCanDrag(false);
                        if (FB.IsLoggedIn)
                        {
                            ShareFacebook();
                        }
                        else
                        {
                            // The callback gets the login result and either goes on to share or
                            // restores input.
                            FacebookManager.instance.Login (delegate (bool result) {
                                if (result) {
                                    ShareFacebook ();
                                } else {
                                    colliderBloquer.SetActive (false);
                                    Configuration.Instance.setCanDrag (true);
                                }
                            });
                        }
                    }
				}
			}
		}
	}

    /// <summary>
    /// Shares the level formatted like the on-screen text. Success and failure are handled the same
    /// way: the blocker is cleared and the popup closes.
    /// </summary>
    void ShareFacebook(){

        FacebookManager.instance.ShareLevelUp (PlayerPrefs.GetInt("level").ToString("n0"),
            delegate (bool success) {
                if (success) {
                    colliderBloquer.SetActive (false);
                    closeInventory ();
                } else {
                    colliderBloquer.SetActive (false);
                    closeInventory ();
                }
            }
        );
    }
		
	void closeInventory(){
		Destroy (gameObject);
	}

    /// <summary>
    /// Undoes Start: reactivates the store camera and puts the current room back into scene mode.
    /// </summary>
    void OnDestroy()
    {
        _storeCamera.gameObject.SetActive(true);
        switch (Configuration.Instance.getScene())
        {
		case eScene.kitchen:
			FindObjectOfType<Kitchen> ().setInScene ();
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom> ().setInScene ();
			break;
		case eScene.hall:
			FindObjectOfType<Hall> ().setInScene ();
			break;
		case eScene.lab:
			FindObjectOfType<Lab> ().setInScene ();
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom> ().setInScene ();
			break;
            case eScene.bedroom:
                FindObjectOfType<Bedroom>().setInScene();
                break;
		}
    }

    /// <summary>
    /// Reads the level from PlayerPrefs instead of pLevel, stores it in _level, and refreshes the
    /// text and the level-10 layout the same way Start does.
    /// </summary>
    public void setLevel(int pLevel){
        
		_level = PlayerPrefs.GetInt("level");

		tx_level.text = _level.ToString ("n0");

        if (_level == 10) {
			MaturePou.SetActive(true);
		}else{
			MaturePou.SetActive(false);
		}

		if (PlayerPrefs.GetInt("level") == 10) {
			MaturePou.SetActive(true);
			_congratulations.transform.localPosition = new Vector3 (0f, 0f, _congratulations.transform.localPosition.z);
		} else {
			MaturePou.SetActive(false);
			_congratulations.transform.localPosition = new Vector3 (0f, -0.165f, _congratulations.transform.localPosition.z);
		}
    }
}
