/*
 * Drives the player character in a side-scrolling swim game. Touches on a designated touch area
 * make it flap upward, and FixedUpdate bounds its velocity and tilts it to follow its direction of
 * travel. Hitting an object tagged "Food" kills it: hit effects spawn, the camera shakes, gravity
 * turns slightly negative and, two seconds later, game over is reported to SWGameManager. Passing
 * a "Finish" trigger scores a point. Start and Restart both reset state, velocity and gravity,
 * Restart also moves the body back to _StartPosition, and Start copies the sprites of the store's
 * equipped items into the body's slot renderers.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
	private Vector3 touchPoint;
    private float yAxis;
    private float zAxis;
    [SerializeField]
	private Animator _animator;
	[SerializeField]
	private SWGameManager _manager;
	[SerializeField]
	private PrefabsList _prefabs;
	[SerializeField]
	private GameObject _touchArea;
    #region movement

    [SerializeField] private Transform _StartPosition;
	
    [SerializeField] private Transform _hairPosition;
    [SerializeField] private Transform _hatPosition;
    [SerializeField] private Transform _glassesPosition;
    [SerializeField] private Transform _clothesPosition;
    [SerializeField] private Transform _customPosition;
    [SerializeField] private Transform _moustachesPosition;
    [SerializeField] private Transform _eyelashPosition;

    /// <summary>
    /// Velocity given on start and restart, and also the floor for horizontal speed in FixedUpdate,
    /// so x never drops below m_initialVelocity.x while alive.
    /// </summary>
    [SerializeField]
    protected Vector2 m_initialVelocity;
    /// <summary>
    /// Force added on each flap, after the vertical speed has been zeroed.
    /// </summary>
    [SerializeField]
    protected Vector2 m_impulse;
    /// <summary>
    /// Per-axis bounds: velocity x and y are each clamped between minus and plus this vector's
    /// matching component.
    /// </summary>
    [SerializeField]
    protected Vector2 m_maxVelocity;
    [SerializeField]
    private float normalGravity;
    public float maxSpeed = 10f;
    [SerializeField]
    [Range(-360f, 360f)]
    protected float m_maxAngle;
    [SerializeField]
    [Range(-360f, 360f)]
    protected float m_minAngle;
    /// <summary>
    /// Tilt in degrees that the body snaps to when its travel angle lies between m_fallingAngle and
    /// this value.
    /// </summary>
    [SerializeField]
    [Range(-360f, 360f)]
    protected float m_planeAngle;
    /// <summary>
    /// Below this travel angle the tilt is eased toward the target instead of snapped.
    /// </summary>
    [SerializeField]
    [Range(-360f, 360f)]
    protected float m_fallingAngle;
    /// <summary>
    /// Lerp fraction per physics step for that easing; Mathf.Lerp clamps it to 0..1.
    /// </summary>
    [SerializeField]
    protected float m_smootherFallingAngle;
    #endregion

    #region Sounds
    [SerializeField]
    protected AudioClip m_soundFlap;
    [SerializeField]
    protected AudioClip m_soundDeath;
    #endregion

    #region bubbles

    /// <summary>
    /// Prefab spawned by Bubbles, near bubblePos while flying or near dieBubblePos after death.
    /// </summary>
    [SerializeField]
    private GameObject bubble;
    /// <summary>
    /// Prefab spawned by Hits at collision contacts.
    /// </summary>
    [SerializeField]
    private GameObject hit;
    [SerializeField]
    private Transform bubblePos;
    [SerializeField]
    private Transform dieBubblePos;
    #endregion

    #region sprite

    [SerializeField] private GameObject _blackSprite;

    #endregion
    
    protected Animator m_animator;
    protected CharacterState m_state;
    protected bool m_touchEnabled;
    /// <summary>
    /// Tilt applied on the previous physics step, used as the starting point for the eased falling
    /// tilt.
    /// </summary>
    protected float m_dtAngle;

    public CharacterState State { get { return m_state; } }
    public bool TouchEnabled
    {
        get { return m_touchEnabled; }
        set { m_touchEnabled = value; }
    }

    #region Default_methods

    private void Awake()
    {
        m_touchEnabled = true;
        m_state = CharacterState.Flying;
        m_animator = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {
        m_touchEnabled = true;
        m_state = CharacterState.Flying;
        m_animator = GetComponent<Animator>();
		
		rigidbody2D.velocity = m_initialVelocity;
        m_dtAngle = transform.rotation.eulerAngles.z;
        rigidbody2D.gravityScale = normalGravity;

		// The black sprite stays hidden until a Food collision turns it on.
		_blackSprite.SetActive(false);

		// Each equipped item, glasses included, is applied to its slot.
		createHair();
		createGlasses();
		createClothe();
		createMoustache();
		createCustom();
		createEyelashes();

	}

	public void Restart()
	{
        m_touchEnabled = true;
        m_state = CharacterState.Flying;
        m_animator = GetComponent<Animator>();

        transform.position = _StartPosition.position;
        transform.rotation = _StartPosition.rotation;

        rigidbody2D.velocity = m_initialVelocity;
        m_dtAngle = transform.rotation.eulerAngles.z;
        // Puts back normal gravity in place of the -0.05 that Die sets.
        rigidbody2D.gravityScale = normalGravity;

        _blackSprite.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if (TouchEnabled)
        {
            // Only TouchPhase.Began is handled, so each new finger gives at most one flap and
            // holding a finger down does nothing more.
            foreach (Touch touch in Input.touches)
            {
                Vector3 touchps = Vector3.zero;
                touchps.x = touch.position.x;
                touchps.y = touch.position.y;
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        OnPointerDown(touchps);
                        break;
                }
			}
		}
	}

	void FixedUpdate()
    {
        // After death the body is left to physics, with no clamping or tilt.
        if (State == CharacterState.Died)
        {
            return;
        }

        Vector2 velocity = rigidbody2D.velocity;
        // Raising x to at least the initial forward speed comes before the clamp, so the body
        // keeps moving forward even after a push backward.
        velocity.x = Mathf.Max(velocity.x, m_initialVelocity.x);
        velocity.x = Mathf.Clamp(velocity.x, -m_maxVelocity.x, m_maxVelocity.x);
        velocity.y = Mathf.Clamp(velocity.y, -m_maxVelocity.y, m_maxVelocity.y);
        rigidbody2D.velocity = velocity;

        Vector3 angles = transform.rotation.eulerAngles;
        // Travel angle in degrees, in the range -180..180; a velocity of (4, -4) gives -45.
        angles.z = Mathf.Atan2(rigidbody2D.velocity.y, rigidbody2D.velocity.x) * Mathf.Rad2Deg;
        // At or above m_planeAngle the travel angle is kept. Between m_fallingAngle and
        // m_planeAngle it snaps to m_planeAngle. Below m_fallingAngle it eases from the last tilt:
        // with m_dtAngle -10, a target of -45 and a smoother of 0.2, the result is -10 + 0.2 ×
        // (-35) = -17.
        if (angles.z < m_planeAngle)
        {
            if (angles.z < m_fallingAngle)
            {
                angles.z = Mathf.Lerp(m_dtAngle, angles.z, m_smootherFallingAngle);
            }
            else
            {
                angles.z = m_planeAngle;
            }
        }
        // Clamping last keeps every branch within m_minAngle..m_maxAngle, and the stored result
        // feeds the next step's easing.
        angles.z = Mathf.Clamp(angles.z, m_minAngle, m_maxAngle);
        m_dtAngle = angles.z;
        transform.eulerAngles = angles;
    }

    #endregion
    #region Input
    /// <summary>
    /// Flaps only while flying, and only when a 20-unit 2D raycast from the camera named "Main
    /// Camera" hits _touchArea as its first collider.
    /// </summary>
    private void OnPointerDown(Vector2 position)
    {
        if (State == CharacterState.Flying)
        {
            Camera[] cams = Camera.allCameras;
            for (int i = 0; i < cams.Length; i++)
            {
                if (cams[i].name == "Main Camera")
                {
                    Ray ray = cams[i].ScreenPointToRay(position);
                    RaycastHit2D raycastHit = Physics2D.Raycast(ray.origin, ray.direction, 20.0f);
                    if (raycastHit)
                    {
                        GameObject target = raycastHit.transform.gameObject;
                        if (target == _touchArea)
                        {
                            Flap();
                        }
                    }
                }
            }
        }
    }
    #endregion

    private void OnCollisionEnter2D(Collision2D collision)
    {
		// The state check means a second contact after dying triggers nothing.
		if (m_state != CharacterState.Died && collision.collider.CompareTag("Food"))
		{
			_blackSprite.SetActive(true);

            // Only the first contact positions and orients the effects; the rotation turns world
            // up onto the contact normal.
            ContactPoint2D contact = collision.contacts[0];
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector2 position = contact.point;
            // Integer Random.Range excludes its upper bound, so this spawns 10 to 19 hit effects,
            // plus one more below.
            int bubbles = Random.Range(10, 20);
            for (int i = 0; i < bubbles; ++i)
            {
                Hits(rotation, position);
            }

            ShakeCamera cam = FindObjectOfType<ShakeCamera>();
            cam.StartShake(2.0f, 0.3f, 12.0f);

            Hits(rotation, position);
            Die();
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("Finish"))
        {
            // One point for each entry into a Finish trigger.
            _manager.addScore();
        }
    }

    #region movement
    /// <summary>
    /// Zeroing vertical speed before adding the force gives each flap the same lift, whether the
    /// body was rising or falling. Between 2 and 7 bubbles are scheduled by name through Invoke, so
    /// the Bubbles method must keep that name.
    /// </summary>
    public void Flap()
    {
        Vector2 velocity = rigidbody2D.velocity;
        velocity.y = 0;
        rigidbody2D.velocity = velocity;
        rigidbody2D.AddForce(m_impulse);
        m_animator.SetTrigger("swim");
        int bubbles = Random.Range(2, 8);
        for (int i = 0; i < bubbles; ++i)
        {
            float delay = Random.Range(0.01f, 0.2f);
            Invoke("Bubbles", delay);
        }

        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            audio.clip = m_soundFlap;
            audio.Play();
        }
    }
    /// <summary>
    /// The state is read when the delayed call fires, so bubbles a flap scheduled just before death
    /// come out at dieBubblePos. Each spawn is jittered by up to 0.1 units on x and y, and z comes
    /// from the anchor.
    /// </summary>
    void Bubbles()
    {

        if (m_state == CharacterState.Flying)
        {
            float bubblepos_x = Random.Range(bubblePos.position.x - 0.1f, bubblePos.position.x + 0.1f);
            float bubblepos_y = Random.Range(bubblePos.position.y - 0.1f, bubblePos.position.y + 0.1f);
            Vector3 bubble_pos = bubblePos.position;
            bubble_pos.x = bubblepos_x;
            bubble_pos.y = bubblepos_y;
            Instantiate(bubble, bubble_pos, Quaternion.identity);
        }
        else
        {
            float bubblepos_x = Random.Range(dieBubblePos.position.x - 0.1f, dieBubblePos.position.x + 0.1f);
            float bubblepos_y = Random.Range(dieBubblePos.position.y - 0.1f, dieBubblePos.position.y + 0.1f);
            Vector3 bubble_pos = dieBubblePos.position;
            bubble_pos.x = bubblepos_x;
            bubble_pos.y = bubblepos_y;
            Instantiate(bubble, bubble_pos, Quaternion.identity);
        }
    }

    /// <summary>
    /// Jitters x and y around the contact point by up to 0.1 units, but takes z from bubblePos.
    /// </summary>
    void Hits(Quaternion rot, Vector2 pos)
    {
        float bubblepos_x = Random.Range(pos.x - 0.1f, pos.x + 0.1f);
        float bubblepos_y = Random.Range(pos.y - 0.1f, pos.y + 0.1f);
        Vector3 bubble_pos = bubblePos.position;
        bubble_pos.x = bubblepos_x;
        bubble_pos.y = bubblepos_y;
        Instantiate(hit, bubble_pos, rot);
    }
    #endregion
    /// <summary>
    /// The state guard makes repeated calls do nothing. Freeing rotation and setting gravity to
    /// -0.05 let the body spin and drift slowly upward. Between 20 and 29 bubbles are spread over
    /// 0.01 to 0.4 s, and GameOver fires after 2 s.
    /// </summary>
    public void Die()
    {
        if (m_state != CharacterState.Died)
        {
            m_state = CharacterState.Died;
            if (rigidbody2D.fixedAngle)
            {
                rigidbody2D.fixedAngle = false;
            }

            rigidbody2D.gravityScale = -0.05f;

            if (PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                audio.clip = m_soundDeath;
                audio.Play();
            }
            m_animator.SetTrigger("hit");
            int bubbles = Random.Range(20, 30);
            for (int i = 0; i < bubbles; ++i)
            {
                float delay = Random.Range(0.01f, 0.4f);
                Invoke("Bubbles", delay);
            }
            Invoke("GameOver", 2.0f);
        }
    }

    /// <summary>
    /// Reports cause 1, which the manager stores for GetGameOverCause.
    /// </summary>
    private void GameOver()
    {
        _manager.onGameOver(1);
    }

    public float GetXVelocity()
    {
        return rigidbody2D.velocity.x;
    }
    
    #region Dressup

    /// <summary>
    /// Hair and hat share the head. Equipped hair wins and clears the hat slot; otherwise an
    /// equipped hat is shown and the hair slot cleared; with neither, both are emptied. Sprite and
    /// tint are copied from whatever the prefab component's getSprite returns.
    /// </summary>
    public void createHair()
    {
        MyStore.ProductHair h = MyStore.Instance.getHairEquiped();
        if (h != null)
        {         
            GameObject hair = _prefabs.getHair(h._hairType);
            _hairPosition.GetComponent<SpriteRenderer>().sprite = hair.GetComponent<Hair>().getSprite().sprite;
            _hairPosition.GetComponent<SpriteRenderer>().color = hair.GetComponent<Hair>().getSprite().color;

            _hatPosition.GetComponent<SpriteRenderer>().sprite = null;
		}
		else
		{
            MyStore.ProductHat hat = MyStore.Instance.getHatEquiped();
            if (hat != null)
            {
                GameObject myhat = _prefabs.getHat(hat._hatType);
                _hatPosition.GetComponent<SpriteRenderer>().sprite = myhat.GetComponent<Hat>().getSprite().sprite;
                _hatPosition.GetComponent<SpriteRenderer>().color = myhat.GetComponent<Hat>().getSprite().color;

                _hairPosition.GetComponent<SpriteRenderer>().sprite = null;
            }
            else
            {
                _hatPosition.GetComponent<SpriteRenderer>().sprite = null;
                _hairPosition.GetComponent<SpriteRenderer>().sprite = null;
            }
        }
	}

	/// <summary>
	/// Same one-slot pattern: when an item is equipped, copy its sprite and tint; otherwise clear
	/// only the sprite and leave the previous tint.
	/// </summary>
	public void createGlasses()
    {
        MyStore.ProductGlasses g = MyStore.Instance.getGlassesEquiped();
		if (g != null)
        {
            GameObject glass = _prefabs.getGlasses(g._glassType);
			_glassesPosition.GetComponent<SpriteRenderer>().sprite = glass.GetComponent<Glass>().getSprite().sprite;
			_glassesPosition.GetComponent<SpriteRenderer>().color = glass.GetComponent<Glass>().getSprite().color;
		}
		else
		{
			_glassesPosition.GetComponent<SpriteRenderer>().sprite = null;

        }
    }

	/// <summary>
	/// Eyelashes follow the glasses pattern: copy when equipped, clear the sprite when not.
	/// </summary>
	public void createEyelashes()
	{
		MyStore.ProductEyelash e = MyStore.Instance.getEyelashesEquiped();
		if (e != null)
		{
			GameObject eyelash = _prefabs.getEyelash(e._eyelashType);
			_eyelashPosition.GetComponent<SpriteRenderer>().sprite = eyelash.GetComponent<Eyelashes>().getSprite().sprite;
			_eyelashPosition.GetComponent<SpriteRenderer>().color = eyelash.GetComponent<Eyelashes>().getSprite().color;
		}
		else
		{
			_eyelashPosition.GetComponent<SpriteRenderer>().sprite = null;

		}
	}

	/// <summary>
	/// Clothes follow the same copy-or-clear pattern.
	/// </summary>
	public void createClothe()
    {
        MyStore.ProductClothes c = MyStore.Instance.getClotheEquiped();
		if (c != null)
        {
            GameObject clothe = _prefabs.getClothe(c._clotheType);
			_clothesPosition.GetComponent<SpriteRenderer>().sprite = clothe.GetComponent<Clothe>().getSprite().sprite;
			_clothesPosition.GetComponent<SpriteRenderer>().color = clothe.GetComponent<Clothe>().getSprite().color;
		}
		else
		{
			_clothesPosition.GetComponent<SpriteRenderer>().sprite = null;

        }
    }

    /// <summary>
    /// The custom slot follows the same copy-or-clear pattern.
    /// </summary>
    public void createCustom()
    {
        MyStore.ProductCustom c = MyStore.Instance.getCustomEquiped();
		if (c != null)
        {
            GameObject custom = _prefabs.getCustom(c._customType);
			_customPosition.GetComponent<SpriteRenderer>().sprite = custom.GetComponent<Custom>().getSprite().sprite;
			_customPosition.GetComponent<SpriteRenderer>().color = custom.GetComponent<Custom>().getSprite().color;
		}
		else
		{
			_customPosition.GetComponent<SpriteRenderer>().sprite = null;

        }

    }

    /// <summary>
    /// The moustache slot follows the same copy-or-clear pattern.
    /// </summary>
    public void createMoustache()
    {
        MyStore.ProductMoustaches m = MyStore.Instance.getMoustacheEquiped();
		if (m != null)
        {
            GameObject mous = _prefabs.getMoustache(m._moustacheType);
			_moustachesPosition.GetComponent<SpriteRenderer>().sprite = mous.GetComponent<Moustach>().getSprite().sprite;
			_moustachesPosition.GetComponent<SpriteRenderer>().color = mous.GetComponent<Moustach>().getSprite().color;
		}
		else
		{
			_moustachesPosition.GetComponent<SpriteRenderer>().sprite = null;

        }

    }
	#endregion
}
