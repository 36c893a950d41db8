/*
 * Awards one coin to the scene's GameManagerPT on the first trigger contact, then fades the sprite
 * out a little every frame.
 */
using UnityEngine;

public class CoinPT : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer _Sprite;
	[SerializeField]
	private GameManagerPT _manager;
	//------------------------------//
	private bool ReductAlpha;
	// Use this for initialization
	void Start ()
	{
	  _manager = FindObjectOfType(typeof(GameManagerPT)) as GameManagerPT;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(ReductAlpha)
		{
			Color _reductAlpha = new Color(1f,1f,1f,_Sprite.color.a - 0.04f);
			_Sprite.color = _reductAlpha;
		}
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		// Later contacts give no coin, because ReductAlpha stays true once set.
		if (!ReductAlpha)
		{
			_manager.addCoin();
		}
		
		ReductAlpha = true;
	}
}
