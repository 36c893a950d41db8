using UnityEngine;

/// <summary>
/// Glasses item exposing its type and sprite.
/// </summary>
public class Glass : MonoBehaviour {

	[SerializeField] private eGlasses _glassType;
	[SerializeField] private SpriteRenderer _sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public eGlasses getGlassType(){
		return _glassType;
	}
	
	public SpriteRenderer getSprite(){
		return _sprite;
	}
	
	public Color getSpriteColor(){
		return _sprite.color;
	}
}
