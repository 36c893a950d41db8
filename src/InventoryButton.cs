using UnityEngine;

public class InventoryButton : MonoBehaviour {
	[SerializeField] private TextMesh _cant;
	[SerializeField] private SpriteRenderer _image;
	private GameObject _object;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//set la cantidad
	public void setText(int pCant)
	{
		//set the count visibly
		if(pCant>0)
			_cant.text = "x" + pCant;
		else _cant.text=string.Empty;
	}
	/// <summary>
	/// pObject needs a Food component; its sprite and tint are copied into the button image.
	/// </summary>
	public void setObject(GameObject pObject){
		_image.sprite = pObject.GetComponent<Food>().getSpriteRenderer().sprite;
		_image.color = pObject.GetComponent<Food>().getSpriteRenderer().color;
	}
	public void setSprite(Sprite pSprite, Vector2 pScale){
		_image.sprite = pSprite;
		_image.transform.localScale = pScale;
	}
	public void setSpriteColor(Color pColor){
		_image.color = pColor;
	}
}
