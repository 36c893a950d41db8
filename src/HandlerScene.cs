/*
 * Owns the room on screen and the sliding transition between rooms, and paces the social popups.
 * setPrefabs must run first: it looks up the pet, restores the saved room index and spawns that
 * room at the centre. nextScene and backScene pick the neighbouring room, spawn it off screen at x
 * ±6.85 and start moveScenes, which Update drives each frame until the new room reaches x 0. A
 * request made while canChange is false is queued in moveNext or moveBack and retried every frame.
 * Each accepted change also schedules PopupLoginFacebookController, which shows at most one popup
 * per call once its timer has elapsed.
 */
using System;
using UnityEngine;

public class HandlerScene : MonoBehaviour
{
	private PrefabsList _prefabs;

	[SerializeField]
	private eScene actualScene;

	[SerializeField]
	private double _SecondsToInviteLogin;

	[SerializeField]
	private double _SecondsToInviteFriends;

	[SerializeField]
	private double _SecondsToSendGifts;

	[SerializeField]
	private double _SecondsToTakePicture;

	/// <summary>
	/// _ActualRoom is the room on screen. _ProximoRoom is the one sliding in, and it becomes
	/// _ActualRoom when it arrives.
	/// </summary>
	private GameObject _ActualRoom;

	private GameObject _ProximoRoom;

	/// <summary>
	/// current is the spawn point of the incoming room, and next is where the outgoing room slides
	/// to. The two values mirror each other for the two directions.
	/// </summary>
	private Vector3 current;

	private Vector3 next;

	/// <summary>
	/// True only while a slide is in progress. While it is true, Update moves both rooms.
	/// </summary>
	private bool canMove;

	/// <summary>
	/// Units per frame, not per second, so slide duration depends on frame rate.
	/// </summary>
	private float speed;

	private VirtualPetGame _game;

	private VirtualPet _pet;

	/// <summary>
	/// Each popup is shown at most once during the lifetime of this component.
	/// </summary>
	private bool ShowInviteFriends;

	private bool ShowSendGift;

	private bool ShowTakePicture;

	private bool ShowLoginFacebook;

	/// <summary>
	/// Cleared when a change starts and restored 0.45 s after the slide ends. This spaces out rapid
	/// room changes.
	/// </summary>
	private bool canChange = true;

	/// <summary>
	/// Direction requests made while a change was blocked. Update retries them.
	/// </summary>
	private bool moveNext;

	private bool moveBack;

	private void Start()
	{
		this.canMove = false;
		this.speed = 0.64f;
		// Clears the saved popup timestamps, so each popup timer restarts from its first check
		// after launch.
		PlayerPrefs.DeleteKey("DatePopupSendGift");
		PlayerPrefs.DeleteKey("DatePopupSharePhoto");
		PlayerPrefs.DeleteKey("DatePopupInviteFriends");
		PlayerPrefs.DeleteKey("DatePopupFacebook");
	}

	public void setPrefabs(PrefabsList pPrefabs)
	{
		this._prefabs = pPrefabs;
		this._game = UnityEngine.Object.FindObjectOfType<VirtualPetGame>();
		this._pet = this._game.getPet();
		// The stored room index defaults to the hall when no room was saved yet.
		int room = PlayerPrefs.GetInt("Room", (int)eScene.hall);
		Configuration.Instance.setScene((eScene)room);
		this.actualScene = Configuration.Instance.getScene();
		// Rooms are spawned at z 15, the depth every room keeps during slides.
		this._ActualRoom = (UnityEngine.Object.Instantiate(this._prefabs.getScene(this.actualScene), new Vector3(0f, 0f, 15f), Quaternion.identity) as GameObject);
		this.canMove = false;
	}

	private void Update()
	{
		if (this.canMove)
		{
			this.moveScenes();
		}
		// A pending next request is retried before a pending back request. Each flag is cleared
		// only when its change is accepted.
		if (this.moveNext)
		{
			this.nextScene();
		}
		else if (this.moveBack)
		{
			this.backScene();
		}
	}

	public void nextScene()
	{
		if (!this.canMove && this.canChange)
		{
			this.moveNext = false;
			// The pet plays "Idle salta" with sayJump unless its animator is in "Idle enfermo" or
			// "Idle enfermo pestanea".
			if (!this._pet.getAnimator().GetCurrentAnimatorStateInfo(0).IsName("Idle enfermo"))
			{
				if (!this._pet.getAnimator().GetCurrentAnimatorStateInfo(0).IsName("Idle enfermo pestanea"))
				{
					this._pet.sayJump();
					this._pet.GetComponent<Animator>().Play("Idle salta");
				}
			}
			this.canChange = false;
			eScene eScene;
			// Stepping past the last value before eScene.max wraps around to kitchen.
			if (this.actualScene + 1 == eScene.max)
			{
				eScene = eScene.kitchen;
			}
			else
			{
				eScene = this.actualScene + 1;
			}
			// If the room being left has a Bedroom component, shwitchOnLights is called on it
			// before it slides away.
			if (this._ActualRoom.GetComponent<Bedroom>())
			{
				this._ActualRoom.GetComponent<Bedroom>().shwitchOnLights();
			}
			this.actualScene = eScene;
			Configuration.Instance.setScene(this.actualScene);
			this.canMove = true;
			// The new room slides right from x -6.85 to 0, while the old one slides from 0 to
			// 6.85.
			this.next = new Vector3(6.85f, 0f, 15f);
			this.current = new Vector3(-6.85f, 0f, 15f);
			this._ProximoRoom = (UnityEngine.Object.Instantiate(this._prefabs.getScene(this.actualScene), this.current, Quaternion.identity) as GameObject);
			// The popup check runs 0.1 s later, once per accepted room change.
			base.Invoke("PopupLoginFacebookController", 0.1f);
		}
		else if (!this.canChange)
		{
			// A request made during a slide or the cooldown is kept and retried by Update instead
			// of being dropped.
			this.moveNext = true;
		}
	}

	public void backScene()
	{
		if (!this.canMove && this.canChange)
		{
			this.moveBack = false;
			if (!this._pet.getAnimator().GetCurrentAnimatorStateInfo(0).IsName("Idle enfermo"))
			{
				if (!this._pet.getAnimator().GetCurrentAnimatorStateInfo(0).IsName("Idle enfermo pestanea"))
				{
					this._pet.sayJump();
					this._pet.GetComponent<Animator>().Play("Idle salta");
				}
			}
			this.canChange = false;
			eScene eScene;
			// Stepping back from kitchen wraps to hall. Otherwise the previous enum value is used.
			if (this.actualScene == eScene.kitchen)
			{
				eScene = eScene.hall;
			}
			else
			{
				eScene = this.actualScene - 1;
			}
			this.actualScene = eScene;
			Configuration.Instance.setScene(this.actualScene);
			if (this._ActualRoom.GetComponent<Bedroom>())
			{
				this._ActualRoom.GetComponent<Bedroom>().shwitchOnLights();
			}
			this.canMove = true;
			// The mirror of nextScene: the new room enters from x 6.85 and the old one leaves
			// toward -6.85.
			this.next = new Vector3(-6.85f, 0f, 15f);
			this.current = new Vector3(6.85f, 0f, 15f);
			this._ProximoRoom = (UnityEngine.Object.Instantiate(this._prefabs.getScene(this.actualScene), this.current, Quaternion.identity) as GameObject);
			base.Invoke("PopupLoginFacebookController", 0.1f);
		}
		else if (!this.canChange)
		{
			this.moveBack = true;
		}
	}

	public GameObject getActualRoom()
	{
		return this._ActualRoom;
	}

	private void setCanChange()
	{
		this.canChange = true;
	}

	private void moveScenes()
	{
		// Both rooms move 0.64 units per frame. Covering 6.85 takes 11 frames, and MoveTowards
		// shortens the last step so it lands exactly on the target.
		this._ProximoRoom.transform.position = Vector3.MoveTowards(this._ProximoRoom.transform.position, new Vector3(0f, 0f, 15f), this.speed);
		this._ActualRoom.transform.position = Vector3.MoveTowards(this._ActualRoom.transform.position, this.next, this.speed);
		// The exact x == 0 test works because MoveTowards returns the target itself once the room
		// is within one step.
		if (this._ProximoRoom.transform.position.x == 0f)
		{
			// The old room is destroyed and replaced only here, so between slides _ActualRoom
			// names the single room on screen.
			UnityEngine.Object.Destroy(this._ActualRoom);
			this._ActualRoom = this._ProximoRoom;
			this.canMove = false;
			// canChange returns 0.45 s later, which ends the cooldown that queued requests wait
			// for.
			base.Invoke("setCanChange", 0.45f);
		}
	}

	/// <summary>
	/// A player who is not logged in is invited to log in once _SecondsToInviteLogin have passed
	/// since the first check; a logged-in player gets the Facebook action popups.
	/// </summary>
	private void PopupLoginFacebookController()
	{
		if (FB.IsLoggedIn)
		{
			this.PopupFacebookActionsController();
		}
		else if (!this.ShowLoginFacebook)
		{
			DateTime dateTime;
			// The first check stamps the current time, so the popup can appear only on a later
			// room change after the interval has passed.
			string savedLogin = PlayerPrefs.GetString("DatePopupFacebook", string.Empty);
			if (savedLogin != string.Empty)
			{
				// The stamp is written with ToString and read back with DateTime.Parse, both using
				// the current culture.
				dateTime = DateTime.Parse(savedLogin);
			}
			else
			{
				dateTime = DateTime.Now;
				PlayerPrefs.SetString("DatePopupFacebook", dateTime.ToString());
			}
			// With _SecondsToInviteLogin = 60, room changes within a minute of the first stamp
			// show nothing, and the first change after that shows the popup.
			if ((DateTime.Now - dateTime).TotalSeconds > this._SecondsToInviteLogin)
			{
				UnityEngine.Object.Instantiate(this._game.getPrefablist().getPopupLoginFacebook(), new Vector3(0f, 0f, -20f), Quaternion.identity);
				this.ShowLoginFacebook = true;
			}
		}
	}

	/// <summary>
	/// Works through the gift, photo and invite popups in that order, one step per call. A later
	/// popup's timer is stamped only after the earlier popup has been shown, so each interval
	/// counts from the first check after the previous popup appeared.
	/// </summary>
	private void PopupFacebookActionsController()
	{
		if (!this.ShowSendGift)
		{
			DateTime dateTime;
			string savedSendGift = PlayerPrefs.GetString("DatePopupSendGift", string.Empty);
			if (savedSendGift != string.Empty)
			{
				dateTime = DateTime.Parse(savedSendGift);
			}
			else
			{
				dateTime = DateTime.Now;
				PlayerPrefs.SetString("DatePopupSendGift", dateTime.ToString());
			}
			if ((DateTime.Now - dateTime).TotalSeconds > this._SecondsToSendGifts)
			{
				UnityEngine.Object.Instantiate(this._game.getPrefablist().getPopupSendGift(), new Vector3(0f, 0f, -20f), Quaternion.identity);
				// Only after this flag is set can a later call reach the photo branch.
				this.ShowSendGift = true;
			}
		}
		else if (!this.ShowTakePicture)
		{
			DateTime dateTime;
			string savedSharePhoto = PlayerPrefs.GetString("DatePopupSharePhoto", string.Empty);
			if (savedSharePhoto != string.Empty)
			{
				dateTime = DateTime.Parse(savedSharePhoto);
			}
			else
			{
				dateTime = DateTime.Now;
				PlayerPrefs.SetString("DatePopupSharePhoto", dateTime.ToString());
			}
			if ((DateTime.Now - dateTime).TotalSeconds > this._SecondsToTakePicture)
			{
				UnityEngine.Object.Instantiate(this._game.getPrefablist().getPopupSharePhoto(), new Vector3(0f, 0f, -20f), Quaternion.identity);
				this.ShowTakePicture = true;
			}
		}
		else if (!this.ShowInviteFriends)
		{
			DateTime dateTime;
			string savedInviteFriends = PlayerPrefs.GetString("DatePopupInviteFriends", string.Empty);
			if (savedInviteFriends != string.Empty)
			{
				dateTime = DateTime.Parse(savedInviteFriends);
			}
			else
			{
				dateTime = DateTime.Now;
				PlayerPrefs.SetString("DatePopupInviteFriends", dateTime.ToString());
			}
			if ((DateTime.Now - dateTime).TotalSeconds > this._SecondsToInviteFriends)
			{
				UnityEngine.Object.Instantiate(this._game.getPrefablist().getPopupInviteFriends(), new Vector3(0f, 0f, -20f), Quaternion.identity);
				this.ShowInviteFriends = true;
			}
		}
	}
}
