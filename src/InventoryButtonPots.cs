/*
 * Fills an inventory slot for a Pots item. setObject copies the sprite and tint from that item's
 * Pots renderer, and setText always writes "x" plus the count, including zero.
 */
using UnityEngine;

public class InventoryButtonPots : MonoBehaviour {
	[SerializeField] private TextMesh _cant;
	[SerializeField] private SpriteRenderer _image;
	private GameObject _object;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void setText(int pCant)
	{
		_cant.text = "x" + pCant;
	}
	public void setObject(GameObject pObject){
		_image.sprite = pObject.GetComponent<Pots>().getSpriteRenderer().sprite;
		_image.color = pObject.GetComponent<Pots>().getSpriteRenderer().color;
	}

}
