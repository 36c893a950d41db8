/*
 * Gives a falling food a random sprite from foods and a random spin rate in Start, sets its z to
 * 2, then each frame rotates it about z and moves it down at moveSpeed units per second.
 */
using UnityEngine;

public class FoodMovement : MonoBehaviour {

    private int rotateSpeed;

    public Sprite[] foods;

    public float moveSpeed = 2f;
    public int rotateMin = 50, rotateMax = 250;

	// Use this for initialization
	void Start () {

        GetComponent<SpriteRenderer>().sprite = getSprite();

        // The integer Random.Range excludes its maximum, so the default spin is 50 to 249 degrees
        // per second.
        rotateSpeed = Random.Range(rotateMin, rotateMax);

        Vector3 temp = transform.position;
        temp.z = 2;
        transform.position = temp;
	}
	
	// Update is called once per frame
	void Update () {

        transform.Rotate(new Vector3(0, 0, rotateSpeed * Time.deltaTime));

        Vector3 temp = transform.position;
        temp.y += -1 * moveSpeed * Time.deltaTime;
        transform.position = temp;

    }

    public Sprite getSprite()
    {
        int value = Random.Range(0, foods.Length);
        return foods[value];
    }

}
