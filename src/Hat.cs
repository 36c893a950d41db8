using UnityEngine;

/// <summary>
/// Hat item exposing its type and sprite.
/// </summary>
public class Hat : MonoBehaviour {

	[SerializeField] private eHat _hatType;
	[SerializeField] private SpriteRenderer _sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public eHat getHatType(){
		return _hatType;
	}
	
	public SpriteRenderer getSprite(){
		return _sprite;
	}
	
	public Color getSpriteColor(){
		return _sprite.color;
	}

}
