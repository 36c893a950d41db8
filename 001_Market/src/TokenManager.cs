using UnityEngine;

/// <summary>
/// Shows a random food sprite; getSprite reports which index it picked.
/// </summary>
public class TokenManager : MonoBehaviour {
    int tokenSprite;
    int spriteNumber;

    public Sprite[] foods;
    private Animator anim;
    // Use this for initialization
    void Start () {

        // The integer Random.Range excludes the upper bound, so the index stays within foods.
        spriteNumber = Random.Range(0, foods.Length);
        GetComponent<SpriteRenderer>().sprite = foods[spriteNumber];

    }
	
	// Update is called once per frame
	void Update () {

    }

    public void Flip(){

    }

    public int getSprite(){
        return spriteNumber;
    }
}
