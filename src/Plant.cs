using UnityEngine;

/// <summary>
/// Plant decoration exposing its type and sprite.
/// </summary>
public class Plant : MonoBehaviour {

	[SerializeField] private ePlant _plantType;
	[SerializeField] private SpriteRenderer _sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public ePlant getPlantType(){
		return _plantType;
	}

	public SpriteRenderer getSpriteRenderer(){
		return _sprite;
	}
}
