/*
 * Spawns a random prefab at the spawner's height and a random x between -3 and 3 every actualTime
 * seconds while not paused, drawing from badFood with a badFoodProbability percent chance.
 */
using UnityEngine;

public class FoodSpawner : MonoBehaviour {

    public GameObject[] food;
    public GameObject[] badFood;

    public int badFoodProbability = 0;

    public float spawnTime = 2.0f;
	private float posMin = -3.0f, posMax = 3.0f, posX;
	
	private Vector2 newPos;
	private float actualTime;
	private float spawnCounter;
	
	[SerializeField]
	private GameManager _manager;

	// Use this for initialization
	void Start () {

		actualTime = spawnTime;
		// The first spawn comes one full interval after Start.
		spawnCounter = actualTime;
	}
	
	void Spawn()
	{
		newPos = transform.position;
		posX = Random.Range (posMin, posMax);
		newPos.x = posX;

        // counter runs 0 to 99, so 25 gives a 25% chance of bad food, 0 never and 100 always.
        int counter = Random.Range(0, 100);
        if(counter < badFoodProbability)
        {
            Instantiate(badFood[Random.Range (0,badFood.GetLength (0))], newPos, Quaternion.identity);
        }
        else
        {
            Instantiate (food [Random.Range (0, food.GetLength (0))], newPos, Quaternion.identity);
        }
	}
	
	// Update is called once per frame
	void Update () {

		if(_manager.getLevelCounter() <= 0)
		{
			// Each time the level counter runs out, the interval shrinks by 10% (2.0, 1.8, 1.62)
			// and the counter is reset; resetTime restores spawnTime.
			actualTime -= actualTime*0.1f;
			_manager.resetCounter();
		}
		
		if(!_manager.getPaused())
		{
			spawnCounter -= Time.deltaTime;
			if(spawnCounter <= 0)
			{			
				Spawn();
				spawnCounter = actualTime;
			}
		}
	}

	
	public void resetTime()
	{
		actualTime = spawnTime;
	}
}
