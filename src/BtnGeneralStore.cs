using UnityEngine;

/// <summary>
/// Marker component that carries the store category a button opens, set in the Inspector.
/// </summary>
public class BtnGeneralStore : MonoBehaviour {

    [SerializeField]
    private eStoreCategory _storeCategory;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public eStoreCategory getCategory()
    {
        return _storeCategory;
    }
}
