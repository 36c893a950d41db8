using UnityEngine;

/// <summary>
/// Custom decoration exposing its type and sprite.
/// </summary>
public class Custom : MonoBehaviour {

	[SerializeField] private eCustom _customType;
	[SerializeField] private SpriteRenderer _sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public eCustom getCustomType(){
		return _customType;
	}

	public SpriteRenderer getSprite(){
		return _sprite;
	}

	public Color getSpriteColor(){
		return _sprite.color;
	}

}
