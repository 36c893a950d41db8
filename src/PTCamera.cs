using UnityEngine;

/// <summary>
/// Camera that scrolls downward at a set speed while Move is true and a pet exists.
/// </summary>
public class PTCamera : MonoBehaviour
{
    [SerializeField]
    private float m_speedinit;
    [SerializeField]
    private float m_HiSpeed;
    private float m_speed;
    //the speed of the dragging
    [SerializeField]
    private Vector3 m_anchor = Vector3.zero;
    [SerializeField]
    private PetPT m_character;
    //the character
    private bool m_move;

    public float Speed
    {
        get { return m_speed; }
        set { m_speed = value; }
    }

    public PetPT Character
    {
        get { return m_character; }
        set { m_character = value; }
    }

    public bool Move
    {
        get { return m_move; }
        set { m_move = value; }
    }

    //use awake to init the var before the first frame
    private void Awake()
    {
        //speed
        m_speed = m_speedinit;
        //try to find the character 
        m_character = null;
        m_move = true;
        m_character = FindObjectOfType<PetPT>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //if no character, find it
        if (Character == null)
        {
            m_character = FindObjectOfType<PetPT>();
        }
    }

    //fixed update is needed for the deltatime 
    void FixedUpdate()
    {
        //if no character skipframe
        if (Character != null && Move)
        {
            //set the position next step
            Vector3 pos = transform.position;
            pos.y -= Speed;

            //little smooth from actual position to next position
            Vector3 newpos = Vector3.Lerp(transform.position, pos, Speed * Time.fixedDeltaTime);
            newpos.x = transform.position.x;
            newpos.z = transform.position.z;

            //make it move
            transform.position = newpos;
        }
    }

    public void IncreaseSpeed()
    {
        m_speed = m_HiSpeed;
    }

    public void NormalSpeed()
    {
        m_speed = m_speedinit;
    }

    public void ResetPosition()
    {
        Vector3 pos = transform.position;
        pos.y = 0f;
        transform.position = pos;
    }
}
