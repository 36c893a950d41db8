using UnityEngine;

/// <summary>
/// Moustache item exposing its type and sprite.
/// </summary>
public class Moustach : MonoBehaviour {

	[SerializeField] private eMoustaches _moustacheType;
	[SerializeField] private SpriteRenderer _sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public eMoustaches getMoustacheType(){
		return _moustacheType;
	}

	public SpriteRenderer getSprite(){
		return _sprite;
	}
	
	public Color getSpriteColor(){
		return _sprite.color;
	}
}
