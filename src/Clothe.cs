using UnityEngine;

/// <summary>
/// Clothing item exposing its type and sprite.
/// </summary>
public class Clothe : MonoBehaviour {
	
	[SerializeField] private eClothes _clotheType;
	[SerializeField] private SpriteRenderer _sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public eClothes getClotheType(){
		return _clotheType;
	}

	public SpriteRenderer getSprite(){
		return _sprite;
	}

	public Color getSpriteColor(){
		return _sprite.color;
	}
}
