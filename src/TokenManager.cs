using UnityEngine;

/// <summary>
/// A Memotest card: dealt face down, Flip shows its food and hides it again. getSprite tells which
/// food it has: the one the board gives with setSprite, else one picked at random.
/// </summary>
public class TokenManager : MonoBehaviour {
    int tokenSprite;
    int spriteNumber;

    public Sprite[] foods;
    private Animator anim;
    // Use this for initialization
    void Awake () {

        // The integer Random.Range excludes the upper bound, so the index stays within foods.
        spriteNumber = Random.Range(0, foods.Length);

    }

    void Start () {
        GetComponent<SpriteRenderer>().sprite = null;
    }
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Face down the card shows nothing, face up its food.
    /// </summary>
    public void Flip(){
        if (GetComponent<SpriteRenderer>().sprite == null) {
            GetComponent<SpriteRenderer>().sprite = foods[spriteNumber];
        } else {
            GetComponent<SpriteRenderer>().sprite = null;
        }
    }

    public int getSprite(){
        return spriteNumber;
    }

    public void setSprite(int sprite){
        spriteNumber = sprite;
    }
}
