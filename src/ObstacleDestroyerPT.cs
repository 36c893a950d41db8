/*
 * Keeps a list of obstacle objects handed in through addObstacle and destroys each one once this
 * object's x reaches or passes that obstacle's x; it can also destroy, hide or show the whole list
 * at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleDestroyerPT : MonoBehaviour {
    
    List<GameObject> _obstacles = new List<GameObject>();

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Walking the list backwards lets RemoveAt drop an entry without shifting the ones still
        // to be checked.
        for (int i = _obstacles.Count - 1; i >= 0; i--)
        {
                GameObject obst = _obstacles[i];
                if (this.gameObject.transform.position.x >= obst.transform.position.x)
                {
                    _obstacles.RemoveAt(i);
                    Destroy(obst.gameObject);
                }
        }
	}

    public void addObstacle (GameObject obstacle)
    {
        _obstacles.Add(obstacle);
    }

    public void DestroyObstacles()
    {
        for (int i = _obstacles.Count - 1; i >= 0; i--)
        {
                GameObject obst = _obstacles[i];
                _obstacles.RemoveAt(i);
                Destroy(obst.gameObject);
        }
    }

    public void HideObstacles()
    {
        // Hiding only deactivates the objects; they stay in the list, so ShowObstacles or
        // DestroyObstacles still reach them.
        for (int i = _obstacles.Count - 1; i >= 0; i--) 
        {
                GameObject obst = _obstacles[i];
                obst.SetActive(false);
        }
    }

    public void ShowObstacles()
    {
        for (int i = _obstacles.Count - 1; i >= 0; i--) 
        {
                GameObject obst = _obstacles[i];
                obst.SetActive(true);
        }
    }
}
