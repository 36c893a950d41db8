/*
 * Colliding Food is destroyed and counted as missed, ending the game with code 1 once misses reach
 * the manager's maximum; colliding Finish objects are only destroyed.
 */
using UnityEngine;

public class FoodDeleter : MonoBehaviour {

    [SerializeField]
    private GameManager _manager;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}


    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Food")
        {
            Destroy(col.gameObject);
            _manager.addMissed();

			if (_manager.getMissed() >= _manager.GetMaxMissed())
			{
				_manager.onGameOver(1);
			}
        }
        
		if(col.gameObject.tag == "Finish"){
			
			Destroy(col.gameObject);			
		}
    }
}
