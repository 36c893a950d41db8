using UnityEngine;

/// <summary>
/// Marker component that carries the food class a category button selects, set in the Inspector.
/// </summary>
public class BtnFoodsCategory : MonoBehaviour {

    [SerializeField]
    private eFoodsClass _foodClass;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public eFoodsClass getFoodClass()
    {
        return _foodClass;
    }
}
