using UnityEngine;

/// <summary>
/// Hair item exposing its type and sprite.
/// </summary>
public class Hair : MonoBehaviour {
	
	[SerializeField] private eHairs _hairType;
	[SerializeField] private SpriteRenderer _sprite;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public eHairs getHairType(){
		return _hairType;
	}
	
	public SpriteRenderer getSprite(){
		return _sprite;
	}
	
	public Color getSpriteColor(){
		return _sprite.color;
	}
}
