/*
 * Moves an eye object toward a target each frame, so the pet looks at the player's pointer or at
 * the ball. Update first reads mouse and touch input: a pressed screen point becomes GotoPosition
 * and clears goBack, and a release sets goBack again. While goBack is set, the eye follows a
 * moving ball in the playroom or drifts back to OriginPosition. While the pointer is held, the eye
 * heads for GotoPosition only if Configuration allows eye movement. Nothing moves while the pet
 * state is Happy or the animator is in the "Idle salta" or "dice no" state.
 */
using System;
using UnityEngine;

public class Eyes : MonoBehaviour
{
	/// <summary>
	/// Rest position captured in Start. Every target is built as an offset from it.
	/// </summary>
	private Vector3 OriginPosition;

	private Vector3 GotoPosition;

	private bool _IsBall;

	private Ball _theBall;

	private VirtualPetGame _game;

	private VirtualPet _pet;

	private Animator _animator;

	/// <summary>
	/// True while no pointer is held. It starts true, so the eye rests or follows the ball until
	/// the first press.
	/// </summary>
	private bool goBack = true;

	/// <summary>
	/// Screen size is cached once in Start, and later resolution changes are not picked up.
	/// </summary>
	private int _height;

	private int _widht;

	/// <summary>
	/// Scale from screen pixels to world offset, chosen in Start from the screen width.
	/// </summary>
	private float _XMultiplier;

	private float _YMultiplier;

	private void Start()
	{
		this._height = Screen.height;
		this._widht = Screen.width;
		// Below 480 pixels wide the multipliers are 0.001 and 0.00065, otherwise 0.00025 and
		// 0.000325. For example, a press at the right edge of a 1080-wide screen shifts x by (1080
		// - 540) * 0.00025 = 0.135.
		if (this._widht < 480)
		{
			this._XMultiplier = 0.001f;
			this._YMultiplier = 0.00065f;
		}
		else
		{
			this._XMultiplier = 0.00025f;
			this._YMultiplier = 0.000325f;
		}
		// VirtualPetGame must already hold a pet, because the pet's animator is fetched here.
		this._game = UnityEngine.Object.FindObjectOfType<VirtualPetGame>();
		this._pet = this._game.getPet();
		this._animator = this._pet.getAnimator();
		this.OriginPosition = base.transform.position;
	}

	private void Update()
	{
		// Input is read before the state checks, so GotoPosition and goBack keep updating even on
		// frames where the eye does not move.
		this.leertouch();
		// While Happy, or while the pet's layer-0 animator state is "Idle salta" or "dice no", the
		// eye stays where it is.
		if (Configuration.Instance.getPetState() != ePetState.Happy)
		{
			if (!this._pet.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle salta"))
			{
				if (!this._pet.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("dice no"))
				{
					if (this.goBack)
					{
						if (this._theBall)
						{
							// Follows the ball only when it is flagged, moving, in the playroom
							// and below y 4.1. Otherwise the eye returns home at 2 units per
							// second.
							if (this._IsBall && this._theBall.getIsMove() && Configuration.Instance.getScene() == eScene.playroom && this._theBall.transform.position.y < 4.1f)
							{
								// Scales the ball's world position down into an offset from the
								// origin. For example, a ball at (2, 3) gives a target 0.2 right
								// and 0.195 up.
								this.GotoPosition = new Vector3(this._theBall.transform.position.x * 0.1f, this._theBall.transform.position.y * 0.065f, this.OriginPosition.z);
								this.GotoPosition.x += this.OriginPosition.x;
								this.GotoPosition.y += this.OriginPosition.y;
								base.transform.position = Vector3.MoveTowards(base.transform.position, this.GotoPosition, 5f * Time.deltaTime);
							}
							else
							{
								base.transform.position = Vector3.MoveTowards(base.transform.position, this.OriginPosition, 2f * Time.deltaTime);
							}
						}
						else
						{
							base.transform.position = Vector3.MoveTowards(base.transform.position, this.OriginPosition, 2f * Time.deltaTime);
						}
					}
					else if (Configuration.Instance.getMoveEyes())
					{
						base.transform.position = Vector3.MoveTowards(base.transform.position, this.GotoPosition, 5f * Time.deltaTime);
					}
					else
					{
						base.transform.position = Vector3.MoveTowards(base.transform.position, this.OriginPosition, 2f * Time.deltaTime);
					}
				}
			}
		}
	}

	private void leertouch()
	{
		// Both the press frame and every held frame call OnPointerDown, so the target follows a
		// dragged mouse. On the first frame it is simply computed twice.
		if (Input.GetMouseButtonDown(0))
		{
			this.OnPointerDown(Input.mousePosition);
		}
		if (Input.GetMouseButton(0))
		{
			this.OnPointerDown(Input.mousePosition);
		}
		if (Input.GetMouseButtonUp(0))
		{
			this.goBack = true;
		}
		// Touches behave the same way: Began and Moved retarget, and Ended sets goBack. Stationary
		// touches leave the target as it is.
		foreach (Touch touch in Input.touches)
		{
			Vector3 vector = Vector3.zero;
			vector.x = touch.position.x;
			vector.y = touch.position.y;
			if (touch.phase == TouchPhase.Began)
			{
				this.OnPointerDown(vector);
			}
			if (touch.phase == TouchPhase.Moved)
			{
				this.OnPointerDown(vector);
			}
			if (touch.phase == TouchPhase.Ended)
			{
				this.goBack = true;
			}
		}
	}

	private void OnPointerDown(Vector3 pPosition)
	{
		Vector3 vector = pPosition;
		// Clamps the point into the screen rectangle before mapping, so presses outside the window
		// still give a bounded offset.
		if (pPosition.x > this._widht)
		{
			vector.x = this._widht;
		}
		if (pPosition.x < 0f)
		{
			vector.x = 0f;
		}
		if (pPosition.y < 0f)
		{
			vector.y = 0f;
		}
		if (pPosition.y > this._height)
		{
			vector.y = this._height;
		}
		// The screen centre maps to OriginPosition. A press at (0, 0) on a 1080x1920 screen gives
		// offsets (-0.135, -0.312).
		this.GotoPosition = new Vector3((vector.x - this._widht * 0.5f) * this._XMultiplier, (vector.y - this._height * 0.5f) * this._YMultiplier, this.OriginPosition.z);
		this.GotoPosition.x += this.OriginPosition.x;
		this.GotoPosition.y += this.OriginPosition.y;
		this.goBack = false;
	}

	private void OnPointerBegan(Vector3 pPosition)
	{
		Debug.Log(pPosition);
		Vector3 vector = pPosition;
		if (pPosition.x > 380f)
		{
			vector.x = 380f;
		}
		if (pPosition.x < 0f)
		{
			vector.x = 0f;
		}
		if (pPosition.y < 0f)
		{
			vector.y = 0f;
		}
		if (pPosition.y > 630f)
		{
			vector.y = 630f;
		}
		this.GotoPosition = new Vector3((vector.x - 350f * 0.5f) * 0.001f, (vector.y - 700f * 0.5f) * 0.00065f, this.OriginPosition.z);
		this.GotoPosition.x += this.OriginPosition.x;
		this.GotoPosition.y += this.OriginPosition.y;
		this.goBack = false;
	}

	/// <summary>
	/// Set by outside code together with setBall. Both must be set before ball-following can
	/// happen.
	/// </summary>
	public void setIsBall(bool pValue)
	{
		this._IsBall = pValue;
	}

	public void setBall(Ball pBall)
	{
		this._theBall = pBall;
	}

	public void setOriginZero()
	{
		this.OriginPosition = new Vector3(this.OriginPosition.x, this.OriginPosition.z - 0.25f, this.OriginPosition.z);
	}
}
