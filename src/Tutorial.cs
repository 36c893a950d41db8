/*
 * Shows a localized tutorial panel that pauses room interaction and lets the player close it or
 * change room from it. setVisible runs from Start and can be called again. It disables dragging,
 * fills the title and body from BxAds language ids, and calls setInStore on the current room.
 * closeTutorial undoes this with setInScene, hides the panel and re-enables dragging. Taps work as
 * press-then-release: a press on any of the three buttons arms canQuit, and the release decides
 * which button acts.
 */
using BxLib.BxAds;
using System;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Passed to resizeText as its maximum length argument.
	/// </summary>
	[SerializeField]
	private int Length;

	[SerializeField]
	private TextMesh _text;

	/// <summary>
	/// The _Ru meshes replace the default ones when the language code is "ru".
	/// </summary>
	[SerializeField]
	private TextMesh _text_Ru;

	[SerializeField]
	private string id_text;

	[SerializeField]
	private string tx_tutorial;

	private int idioma;

	[SerializeField]
	private GameObject btn_exit;

	/// <summary>
	/// Set by a press on any button and cleared after each release. A release without a prior press
	/// does nothing.
	/// </summary>
	private bool canQuit;

	[SerializeField]
	private GameObject btn_next;

	[SerializeField]
	private GameObject btn_back;

	private HandlerScene _handlerScene;

	[SerializeField]
	private TextMesh _textTitle;

	[SerializeField]
	private TextMesh _textTitle_Ru;

	[SerializeField]
	private string id_textTitle;

	[SerializeField]
	private string tx_tutorialTitle;

	private void Start()
	{
		// A HandlerScene must exist in the scene, since room changes go through it.
		this._handlerScene = UnityEngine.Object.FindObjectOfType<HandlerScene>();
		this.setVisible();
	}

	private void Update()
	{
		this.leerTouch();
	}

	private void closeTutorial()
	{
		eScene scene = Configuration.Instance.getScene();
		// Only the six listed scenes get setInScene. Any other value skips this step.
		switch (scene)
		{
		case eScene.kitchen:
			UnityEngine.Object.FindObjectOfType<Kitchen>().setInScene();
			break;
		case eScene.bathroom:
			UnityEngine.Object.FindObjectOfType<Bathroom>().setInScene();
			break;
		case eScene.hall:
			UnityEngine.Object.FindObjectOfType<Hall>().setInScene();
			break;
		case eScene.lab:
			UnityEngine.Object.FindObjectOfType<Lab>().setInScene();
			break;
		case eScene.playroom:
			UnityEngine.Object.FindObjectOfType<Playroom>().setInScene();
			break;
		case eScene.bedroom:
			UnityEngine.Object.FindObjectOfType<Bedroom>().setInScene();
			break;
		}
		base.gameObject.SetActive(false);
		// The changeTutorial preference is 0 after closing and 1 after a room change from the
		// panel.
		PlayerPrefs.SetInt("changeTutorial", 0);
		// Dragging stays disabled from setVisible until this point.
		Configuration.Instance.setCanDrag(true);
	}

	private void leerTouch()
	{
		// Escape closes the tutorial at once, without the press and release handshake.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.closeTutorial();
		}
		// Only touches are read here, not the mouse. Moved and Stationary phases go to an empty
		// handler.
		foreach (Touch touch in Input.touches)
		{
			Vector3 vector = Vector3.zero;
			vector.x = touch.position.x;
			vector.y = touch.position.y;
			if (touch.phase == TouchPhase.Began)
			{
				this.OnPointerBegan(vector);
			}
			if (touch.phase == TouchPhase.Ended)
			{
				this.OnPointerEnded(vector);
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				this.OnPointerMoved(vector);
			}
		}
	}

	private void OnPointerBegan(Vector3 position)
	{
		// Hit tests use only the camera named "Main Camera". A 2D raycast of length 20 along its
		// ray finds the tapped collider.
		foreach (Camera camera in Camera.allCameras)
		{
			if (camera.name == "Main Camera")
			{
				Ray ray = camera.ScreenPointToRay(position);
				RaycastHit2D raycastHit2D = Physics2D.Raycast(ray.origin, ray.direction, 20f);
				if (raycastHit2D)
				{
					GameObject gameObject = raycastHit2D.transform.gameObject;
					// All three buttons arm the same flag, so pressing one button and releasing on
					// another triggers the one under the release.
					if (gameObject == this.btn_exit)
					{
						this.canQuit = true;
					}
					if (gameObject == this.btn_next)
					{
						this.canQuit = true;
					}
					if (gameObject == this.btn_back)
					{
						this.canQuit = true;
					}
				}
			}
		}
	}

	private void OnPointerMoved(Vector3 position)
	{
	}

	private void OnPointerEnded(Vector3 position)
	{
		// The release point is hit-tested again, and only the button under it acts.
		if (this.canQuit)
		{
			foreach (Camera camera in Camera.allCameras)
			{
				if (camera.name == "Main Camera")
				{
					Ray ray = camera.ScreenPointToRay(position);
					RaycastHit2D raycastHit2D = Physics2D.Raycast(ray.origin, ray.direction, 20f);
					if (raycastHit2D)
					{
						GameObject gameObject = raycastHit2D.transform.gameObject;
						if (gameObject == this.btn_exit)
						{
							this.closeTutorial();
						}
						if (gameObject == this.btn_next)
						{
							this.nextRoom();
						}
						if (gameObject == this.btn_back)
						{
							this.backRoom();
						}
					}
				}
			}
			// Cleared whether or not a button was hit, so every release needs a new press.
			this.canQuit = false;
		}
	}

	private void nextRoom()
	{
		PlayerPrefs.SetInt("changeTutorial", 1);
		// The panel stays open. HandlerScene queues the change if a slide or cooldown is still
		// running.
		this._handlerScene.nextScene();
	}

	private void backRoom()
	{
		PlayerPrefs.SetInt("changeTutorial", 1);
		this._handlerScene.backScene();
	}

	public void setVisible()
	{
		Configuration.Instance.setCanDrag(false);
		base.gameObject.SetActive(true);
		this.tx_tutorial = BxAds.GetInstance().GetLanguageValue(this.id_text);
		this.tx_tutorialTitle = BxAds.GetInstance().GetLanguageValue(this.id_textTitle);
		string applicationLanguage = BxAds.GetInstance().GetApplicationLanguage();
		// Uses the first two characters of the application language, so "ru-RU" gives "ru". A
		// value shorter than two characters falls back to "en".
		if (applicationLanguage.Length < 2)
		{
			applicationLanguage = "en";
		}
		else
		{
			applicationLanguage = applicationLanguage.Substring(0, 2);
		}
		// Any language other than "ru" uses the default meshes.
		if (applicationLanguage != "ru")
		{
			this._text.gameObject.SetActive(true);
			this._text_Ru.gameObject.SetActive(false);
			this.resizeText(this._text, this.tx_tutorial, this.Length);
			this._textTitle.gameObject.SetActive(true);
			this._textTitle_Ru.gameObject.SetActive(false);
			this._textTitle.text = this.tx_tutorialTitle;
		}
		else
		{
			this._text.gameObject.SetActive(false);
			this._text_Ru.gameObject.SetActive(true);
			this.resizeText(this._text_Ru, this.tx_tutorial, this.Length);
			this._textTitle.gameObject.SetActive(false);
			this._textTitle_Ru.gameObject.SetActive(true);
			this._textTitle.text = this.tx_tutorialTitle;
			this._textTitle_Ru.text = this.tx_tutorialTitle;
		}
		// Puts the current room into its store state while the panel is open. closeTutorial
		// reverses this.
		eScene scene = Configuration.Instance.getScene();
		switch (scene)
		{
		case eScene.kitchen:
			UnityEngine.Object.FindObjectOfType<Kitchen>().setInStore();
			break;
		case eScene.bathroom:
			UnityEngine.Object.FindObjectOfType<Bathroom>().setInStore();
			break;
		case eScene.hall:
			UnityEngine.Object.FindObjectOfType<Hall>().setInStore();
			break;
		case eScene.lab:
			UnityEngine.Object.FindObjectOfType<Lab>().setInStore();
			break;
		case eScene.playroom:
			UnityEngine.Object.FindObjectOfType<Playroom>().setInStore();
			break;
		case eScene.bedroom:
			UnityEngine.Object.FindObjectOfType<Bedroom>().setInStore();
			break;
		}
	}

	public void resizeText(TextMesh _Txt, string _text, int _maxLength)
	{
		// The mesh receives whatever acomodarTextoPreg returns, which is _pal as given.
		_Txt.text = this.acomodarTextoPreg(_text, _maxLength);
	}

	public string acomodarTextoPreg(string _pal, int pDivisor)
	{
		string result = _pal;
		return result;
	}
}
