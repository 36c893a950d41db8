/*
 * Destroys each registered floor once this object's x reaches or passes the floor's x; the spawner
 * registers floors as it creates them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SWFloorDestroyer : MonoBehaviour {
    [SerializeField]
    private List<GameObject> _floors = new List<GameObject>();

    void Start() {

    }
    void Update() {
        // The backward loop keeps RemoveAt from skipping the next entry.
        for (int i = _floors.Count - 1; i >= 0; i--) {
            GameObject floor = _floors[i];
            if (gameObject.transform.position.x >= floor.transform.position.x) {

                _floors.RemoveAt(i);
                Destroy(floor.gameObject);
            }
        }
    }
    public void addFloor(GameObject floor) {
        _floors.Add(floor);
    }
}
