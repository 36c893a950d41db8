/*
 * Shows a popup that lists received gifts as a grid of buttons, one per entry returned by
 * FacebookManager.instance.GetGiftData(). openPopup activates the object, rebuilds the grid and
 * enables one of two cameras depending on whether a banner is showing. Each button's name and
 * picture arrive later through asynchronous profile callbacks, which find their buttons again by
 * user id. The public acceptGift shows the received-gift popup and closes the gap left by the
 * accepted button. Touches are read every frame, and the popup closes when a tap starts and ends
 * on the close button without dragging.
 */
using UnityEngine;
using BxLib.Facebook;

public class PopupGiftsButtons : MonoBehaviour 
{
	//UNITY
	[SerializeField]
	private GameObject _contenedorButtons; 
	[SerializeField]
	private GameObject btn_close;
	[SerializeField]
	private GameObject _friendsButtons;
	[SerializeField]
	private GameObject _popupRecived;
	[SerializeField]
	private Camera _facebookCameraAds;
	[SerializeField]
	private Camera _facebookCameraNoAds;
	//VARIABLES
	private GameObject[] _buttonsFriendsGifts;
	private int contGifts;
	/// <summary>
	/// Set when a touch begins on btn_close and cleared by a drag or when the touch ends, so close
	/// fires only for a tap that starts and ends on the button.
	/// </summary>
	private bool _onPress;
	// Scroll
	private int _filas;
	private float _posY;
	private float _movY;
	/// <summary>
	/// FillGiftList sets this to the row count when the grid has more than one row, and to 0
	/// otherwise.
	/// </summary>
	private float _maxMovY;
	private float _maxMovYNeg;
	private bool _move;


	void Start () 
	{
	}

	void Update()
	{
		leerTouch();
	}

	private void leerTouch()
	{
		// Every active finger goes through the same began, moved and ended handlers, so all
		// touches share one press flag and one drag start point.
		foreach (Touch t in Input.touches)
		{
			Vector3 pos = Vector3.zero;
			pos.x = t.position.x;
			pos.y = t.position.y; 
			
			if (t.phase == TouchPhase.Began)
			{
				OnPointerBegan(pos);
			}
			if (t.phase == TouchPhase.Ended)
			{
				OnPointerEnded(pos);
			}
			if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)
			{
				OnPointerMoved(pos);
			}
		}
	}

	private void OnPointerBegan(Vector3 position)
	{
		// Hit testing uses only cameras named "Main Camera", casting a 2D ray up to 20 units from
		// the ray's origin.
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction,20);
				if (hit)
				{
					GameObject touchedObject = hit.transform.gameObject;

					if (touchedObject ==  btn_close)
					{
						_onPress = true;
					}
				}
			}
		}
		// The start height is recorded even when the close button was missed, because
		// OnPointerMoved measures drags from it.
		_move = true;
		_posY = position.y;
	}
	
	private void OnPointerMoved(Vector3 position)
	{
		if (_move)
		{
			float difY = position.y - (_posY);
			// A drag of 2 pixels gives 0.022, which is past 0.015 and cancels the press, so
			// anything over about 1.4 pixels counts as a drag rather than a tap.
			float moveY = (difY) * 0.011f;
			if (moveY > 0.015f || moveY < -0.015f)
			{	
				_onPress = false;
			}
		}
	}
	
	private void OnPointerEnded(Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction,20);
				if (hit)
				{
					GameObject touchedObject = hit.transform.gameObject;

					if (touchedObject == btn_close && _onPress)
					{
						close();
					}
				}
			}
		}
		_move = false;
		_onPress = false;
	}

	public void close()
	{
		gameObject.SetActive(false);
	}

	public void openPopup()
	{
		gameObject.SetActive(true);
		FillGiftList();
		 
		// With no banner showing, the no-ads camera is enabled instead. Exactly one of the two
		// cameras is active afterwards.
		if(!BxLib.BxAds.BxAds.GetInstance().IsBannerShowing())
		{
			_facebookCameraAds.gameObject.SetActive(false);
			_facebookCameraNoAds.gameObject.SetActive(true);
		}
		else
		{
			_facebookCameraAds.gameObject.SetActive(true);
			_facebookCameraNoAds.gameObject.SetActive(false);
		}
	}
	private FacebookManager.FacebookGift[] _giftList;
	
	private void FillGiftList()
	{
		// Old buttons are removed first so a reopen does not append to the previous grid.
		destroyButtons();
		_giftList = FacebookManager.instance.GetGiftData();
		int numF = 1;
		int numC = 1;
		float posX = -1.4f;
		float posY = -0.2f;
		int pos = 0; 
		// Buttons fill three columns at x -1.4, 0.25 and 1.9. The first button goes at (-1.4,
		// -0.2), and each pass computes where the next one will go.
		Vector3 newPos = new Vector3(-1.4f, -0.2f, -0.1f);
		foreach (FacebookManager.FacebookGift gift in _giftList)
		{
			GameObject nuevoBoton = (GameObject)Instantiate(_friendsButtons);
			nuevoBoton.transform.parent = _contenedorButtons.transform;
			nuevoBoton.transform.localPosition = newPos;
			pos++;
			numC++;
			// After the third column the row counter advances and y drops by 2.2. Gifts 1 to 3 sit
			// at y -0.2 and gift 4 starts a new row at y -2.4.
			if(numC == 4)
			{
				numF++;
				posY -= 2.2f;
				numC = 1;
			}
			if (numC == 1)
			{
				posX = -1.4f;
			}
			else if (numC == 2)
			{
				posX = 0.25f;
			}
			else if (numC == 3)
			{
				posX = 1.9f;
			}
			newPos = new Vector3(posX, posY, -0.1f);
			{
				nuevoBoton.GetComponent<FacebookButton>().setUserId(gift.userId);
				nuevoBoton.GetComponent<FacebookButton>().setGiftId(gift.id);
				contGifts++;
				// Obtener Foto y Nombre
                var query = new ProfileQuery(gift.userId).FirstName().LastName().Picture(70, 70);
				// The read completes later, so results are routed back by user id instead of
				// through nuevoBoton. Every button with that user id gets the name and picture.
				new Profile(gift.userId).Read(query, delegate(Profile p)
				{
					UpdateGiftUserName(p.userId, p.fullName);

					// When no texture came with the profile, the image is downloaded in a
					// coroutine on this component, and a picture is applied only if the download
					// produced a texture.
					if (p.picture.texture == null)
					{
						StartCoroutine(p.picture.DownloadAsyncCoroutine(p.picture.source, delegate(Picture pic)
						{
							if (pic.texture != null)
							{
								UpdateGiftPicture(pic.from, pic.texture);
							}
						}));
					}
					else
					{
						UpdateGiftPicture(p.picture.from, p.picture.texture);
					}
				});
			}

		}
		if (numF > 1)
		{
			_maxMovY = numF;
		}
		else
		{
			_maxMovY = 0;
		}
		_posY = 0;
		_movY = 0;
		_maxMovYNeg = 0;
	}

	private void destroyButtons()
	{
		int numChilds = _contenedorButtons.transform.childCount;
		for (int n = 0; n < numChilds; n++ )
		{
			Destroy(_contenedorButtons.transform.GetChild(n).gameObject);
		}
		contGifts = 0;
	}
	
	private void UpdateGiftUserName(string userId, string name)
	{
		int numChilds = _contenedorButtons.transform.childCount;
		for (int n = 0; n < numChilds; n++)
		{
			// All children are scanned and every button whose stored user id matches is updated,
			// not just the first.
			if (_contenedorButtons.transform.GetChild(n).GetComponent<FacebookButton>().getUserId() == userId)
			{
				_contenedorButtons.transform.GetChild(n).GetComponent<FacebookButton>().setName(name);
			}
		}
	}
	
	private void UpdateGiftPicture(string userId, Texture2D texture)
	{
		int numChilds = _contenedorButtons.transform.childCount;
		for (int n = 0; n < numChilds; n++)
		{
			if (_contenedorButtons.transform.GetChild(n).GetComponent<FacebookButton>().getUserId() == userId)
			{
				// The sprite covers the whole texture, with its pivot at the centre.
				_contenedorButtons.transform.GetChild(n).GetComponent<FacebookButton>().setSprite(
					Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one*0.5f));
			}
		}
	}

	public void acceptGift(sGiftSprite pSprite, int pGiftId)
	{
		GameObject nuevoPopup = (GameObject)Instantiate(_popupRecived);
		nuevoPopup.transform.parent = transform.parent;
		// The new popup is placed beside this one under the same parent, at z -20.
		nuevoPopup.transform.position = new Vector3(0,0,-20);
		nuevoPopup.GetComponent<PopupGiftRecived>().generateGiftSprite(pSprite);
		orderButtons(pGiftId);
	}
	
	/// <summary>
	/// Removes the button holding pGiftId and shifts each later child into the slot of the one
	/// before it. For example, with A, B and C at p0, p1 and p2, accepting A destroys it, moves B
	/// to p0 and moves C to p1.
	/// </summary>
	private void orderButtons(int pGiftId)
	{
		bool dest = false;
		Vector3 posAnt = Vector3.zero;
		int numChilds = _contenedorButtons.transform.childCount;
		for (int n = 0; n < numChilds; n++)
		{
			if(!dest)
			{
				if(_contenedorButtons.transform.GetChild(n).GetComponent<FacebookButton>().getGiftId() == pGiftId)
				{
					dest = true;
					posAnt = _contenedorButtons.transform.GetChild(n).transform.transform.localPosition;
					// Destroy takes effect at the end of the frame, so the child stays in place
					// and later indices do not shift during this loop.
					Destroy(_contenedorButtons.transform.GetChild(n).gameObject);
				}
			}
			else
			{
				Vector3 nextPos = _contenedorButtons.transform.GetChild(n).transform.transform.localPosition;
				_contenedorButtons.transform.GetChild(n).transform.localPosition = posAnt;
				posAnt = nextPos;
			}
		}
		contGifts--;
	}
}
