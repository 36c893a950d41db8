/*
 * Shows the price given to setPrice with group separators; InventoryPots passes it the
 * rewarded-coin amount.
 */
using UnityEngine;

public class LevelRequestPopup : MonoBehaviour
{
    [SerializeField]TextMesh _Price;

	void Start ()
	{
	}
		
	public void setPrice(int pPrice){
        _Price.text = pPrice.ToString("n0");
	}
		
	void Update ()
	{
	}

    void OnDestroy()
    {
        
    }
}
