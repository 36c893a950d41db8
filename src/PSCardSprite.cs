using UnityEngine;

public class PSCardSprite : MonoBehaviour 
{

	// Use this for initialization
    public Sprite[] foods;
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// The id must be a valid index into foods.
    /// </summary>
    public void setSprite(int sprite)
    {
        GetComponent<SpriteRenderer>().sprite = foods[sprite];
        Vector3 fix = gameObject.transform.position;
        // z is forced to 0 so the sprite sits on the 2D plane.
        fix.z = 0;
        gameObject.transform.position = fix;
    }
}
