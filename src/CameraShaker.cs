using UnityEngine;

/// <summary>
/// Empty component; attaching it adds no behaviour, since Start and Update do nothing.
/// </summary>
public class CameraShaker : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
