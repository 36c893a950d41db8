/*
 * Keeps the camera trailing the character along x only, easing toward it each physics step while
 * Move is true, while y and z stay fixed. Awake finds the character by type, and m_anchor is the
 * camera's offset from the point it follows.
 */
using UnityEngine;

public class SWCamera : MonoBehaviour
{

    [SerializeField]
    private float m_speed;
    [SerializeField]
    private Vector3 m_anchor;

    private CharacterController m_character;
    private bool m_move;

    public float Speed { get { return m_speed; } set { m_speed = value; } }

    public CharacterController Character { get { return m_character; } set { m_character = value; } }

    public bool Move { get { return m_move; } set { m_move = value; } }

    private void Awake()
    {
        m_character = null;
        m_move = true;
        m_character = FindObjectOfType<CharacterController>();
    }

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {

        if (Move)
        {
            Vector3 characterPosition = Character.transform.position;

            // With camera x 10, anchor x 2, character x 12, Speed 5 and a step of 0.02, x goes 8,
            // then 8.4, then 10.4 once the anchor is added back. When Speed times the step reaches
            // 1, the camera snaps to the character.
            Vector3 targetPosition = Vector3.Lerp(transform.position - m_anchor, characterPosition, Speed * Time.fixedDeltaTime);
            // Overwriting z and y with the current values cancels the Lerp on those axes.
            targetPosition.z = transform.position.z - m_anchor.z;

            targetPosition.y = transform.position.y - m_anchor.y;


            targetPosition += m_anchor;

            transform.position = targetPosition;


        }

    }

}
