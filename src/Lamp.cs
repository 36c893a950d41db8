/*
 * Holds a lamp's type, two sprite renderers and a light object; activeLight and desactiveLight
 * switch that light object on and off with SetActive, and the getters hand out the type and
 * renderers.
 */
using UnityEngine;

public class Lamp : MonoBehaviour {
	
	[SerializeField] private eLamps _lampType;
	[SerializeField] private SpriteRenderer _sprite1;
	[SerializeField] private SpriteRenderer _sprite2;
	[SerializeField] private GameObject _light;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public eLamps getLampType(){
		return _lampType;
	}
	
	public SpriteRenderer getSpriteRenderer1(){
		return _sprite1;
	}
	
	public SpriteRenderer getSpriteRenderer2(){
		return _sprite2;
	}

	public void activeLight(){
		_light.SetActive(true);
	}

	public void desactiveLight(){
		_light.SetActive(false);
	}
}
