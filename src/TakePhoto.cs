/*
 * A photo-sharing overlay: touches are raycast from the "Main Camera", and a press that begins and
 * ends on a button drives the flow. Pressing take-picture only sets a flag. LateUpdate then hides
 * the buttons, shows _bannerChobi, renders the main camera into a screen-sized texture, reads it
 * into a Texture2D and passes it to FacebookManager.SharePhoto, whose callback shows the success
 * or failed popup. Accept, cancel or Escape call close, which restores eye movement, dragging, the
 * HUD buttons and the room's scene mode.
 */
using UnityEngine;

public class TakePhoto : MonoBehaviour
{
	[SerializeField]
	private GameObject gui_buttons;

	[SerializeField]
	private GameObject btn_takePicture;

	[SerializeField]
	private GameObject btn_cancelPicture;

	[SerializeField]
	private GameObject _popupSuccess;

	[SerializeField]
	private GameObject _acceptSuccess;

	[SerializeField]
	private GameObject _popupFailed;

	[SerializeField]
	private GameObject _acceptFailed;

	[SerializeField]
	private GameObject _bannerChobi;

	private Camera _camera;
	private Camera _storeCamera;
	private bool _onPress;
	/// <summary>
	/// takeShoot asks LateUpdate for one capture and is cleared on every LateUpdate. canCloseShoot
	/// blocks cancel and Escape from the moment of a shot until the share callback resets it.
	/// </summary>
	private bool takeShoot;
	private bool canCloseShoot;
	
	private void Start()
	{
		_popupSuccess.SetActive(false);
		_popupFailed.SetActive(false);

		btn_takePicture.SetActive(true);
		btn_cancelPicture.SetActive(true);

		foreach(Camera cam in Camera.allCameras)
		{
			if(cam.name == "Main Camera")
			{
				_camera = cam;
			}

			if(cam.name == "Store Camera")
			{
				_storeCamera = cam;
			}
		}
	}
	
	private void Update()
	{
		leerTouch();
	}
	
	private void leerTouch()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !canCloseShoot)
		{
			// close is deferred by 0.05 seconds through Invoke, which finds it by method name, so
			// renaming close breaks this without a compile error.
			Invoke("close", 0.05f);
		}
		
		foreach(Touch touch in Input.touches)
		{
			Vector3 pos = Vector3.zero;
			pos.x = touch.position.x;
			pos.y = touch.position.y;
			
			if(touch.phase == TouchPhase.Began)
			{
				OnPointerBegan(pos);
			}
			
			if(touch.phase == TouchPhase.Ended)
			{
				OnPointerEnded(pos);
			}
		}
	}
	
	private void OnPointerBegan(Vector3 position)
	{
		foreach(Camera cam in Camera.allCameras)
		{
			if(cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction,20f);
				if (hit2D) 
				{
					GameObject obj = hit2D.transform.gameObject;
					
					if(obj == btn_takePicture)
					{
						_onPress = true;
					}
					
					if(obj == btn_cancelPicture)
					{
						_onPress = true;
					}

					if(obj == _acceptFailed || obj == _acceptSuccess)
					{
						_onPress = true;
					}
				}
			}	
		}
	}
	
	private void OnPointerEnded(Vector3 position)
	{
		foreach(Camera cam in Camera.allCameras)
		{
			if(cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay (position);
				RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction,20f);
				if (hit2D) 
				{
					GameObject obj = hit2D.transform.gameObject;
					
					if(obj == btn_takePicture && _onPress)
					{
						ShootTheCamera();
					}
					
					if(obj == btn_cancelPicture && _onPress && !canCloseShoot)
					{
						close();
					}

					// The accept buttons close even if the press began elsewhere, unlike take and
					// cancel, which need _onPress.
					if(obj == _acceptFailed || obj == _acceptSuccess)
					{
						close ();
					}
				}
			}	
		}

		// After any release while the object is still active, startButton runs 0.05 seconds later
		// to bring back the buttons and store mode. close deactivates the object first, so a
		// cancel skips this.
		if(this.gameObject.activeSelf)
		{
			Invoke("startButton", 0.05f);
		}
		_onPress = false;
		_storeCamera.depth = 0;
	}

	private void LateUpdate()
	{
		// Running in LateUpdate lets the capture happen after this frame's touch handling has set
		// takeShoot, so the shot is taken in the same frame as the release.
		if(takeShoot)
		{
			btn_takePicture.SetActive(false);
			btn_cancelPicture.SetActive(false);

			_bannerChobi.SetActive(true);

			// Create a render texture matching the screen's current dimensions.
			var renderTexture = new RenderTexture(Screen.width, Screen.height, 24);

			// Assign it to the existing camera targetTexture slot.
			// Unity will automatically spot this and start rendering to our texture.
			_camera.targetTexture = renderTexture;

			// Surface the render texture as a Texture2D.
			var screenShot = new Texture2D(Screen.width, Screen.height);

			// Render the preview from the Camera
			_camera.Render();

			// Copy the pixels from the RenderTexture to the Texture2D
			// (Must Assign RenderTexture.active before using the ReadPixels function)
			RenderTexture.active = renderTexture;
			// Reads from RenderTexture.active, set just above, into the Texture2D starting at its
			// bottom-left corner.
			screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

			// Un assign the render texture.
			// Failing to unassign the render texture results in strange rendering in the editor
			// as its really overriding the way we render the main camera.
			_camera.targetTexture = null;
			RenderTexture.active = null;
			
			// Destroy the render texture to avoid memory leaks.
			Destroy(renderTexture);

			// The callback only switches popups and clears canCloseShoot. screenShot is destroyed
			// right after SharePhoto returns, without waiting for the callback.
			FacebookManager.instance.SharePhoto(screenShot,delegate(bool success)
			{
				if(success)
				{
					Debug.Log("Share photo Succes");
					_popupSuccess.SetActive(true);
					canCloseShoot = false;
				}
				else
				{
					Debug.Log("Share Failed");
					_popupFailed.SetActive(true);
					canCloseShoot = false;
				}
				
			});	
			
			Destroy(screenShot);
		}
		
		takeShoot = false;
	}

	private void ShootTheCamera()
	{
		takeShoot = true;
		canCloseShoot = true;
	}
	
	private void close()
	{
		// Clearing takeShoot cancels any capture still pending for this frame's LateUpdate.
		takeShoot = false;
		Configuration.Instance.setMoveEyes(true);
		_popupSuccess.SetActive(false);
		_popupFailed.SetActive(false);

		// Deactivating this object stops its Update, so touches are ignored until the HUD
		// activates it again.
		this.gameObject.SetActive(false);
		gui_buttons.SetActive(true);

		_bannerChobi.SetActive(false);

		eScene actualScene = Configuration.Instance.getScene();
		Configuration.Instance.setCanDrag(true);
		
		switch(actualScene)
		{
		case eScene.kitchen:
			FindObjectOfType<Kitchen>().setInScene();
			
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom>().setInScene();
			
			break;
		case eScene.hall:
			FindObjectOfType<Hall>().setInScene();
			
			break;
		case eScene.lab:
			FindObjectOfType<Lab>().setInScene();
			
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom>().setInScene();
			
			break;
		case eScene.bedroom:
			FindObjectOfType<Bedroom>().setInScene();
			
			break;
		default:
			
			break;
		}
	}
	
	public void setNoMoveEyes()
	{
		Configuration.Instance.setMoveEyes(false);
	}
	
	public void startButton()
	{
		// Re-enters store mode for the current room and restores both buttons, undoing the banner
		// shown during a capture.
		eScene actualScene = Configuration.Instance.getScene();

		btn_takePicture.SetActive(true);
		btn_cancelPicture.SetActive(true);

		_bannerChobi.SetActive(false);
		
		switch(actualScene)
		{
		case eScene.kitchen:
			FindObjectOfType<Kitchen>().setInStore();
			
			break;
		case eScene.bathroom:
			FindObjectOfType<Bathroom>().setInStore();
			
			break;
		case eScene.hall:
			FindObjectOfType<Hall>().setInStore();
			
			break;
		case eScene.lab:
			FindObjectOfType<Lab>().setInStore();
			
			break;
		case eScene.playroom:
			FindObjectOfType<Playroom>().setInStore();
			
			break;
		case eScene.bedroom:
			FindObjectOfType<Bedroom>().setInStore();
			
			break;
		default:
			
			break;	
		}
	}
}
