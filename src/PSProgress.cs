/*
 * Each frame, copies the manager's current time into the timeline material's _Width shader
 * property.
 */
using UnityEngine;

public class PSProgress : MonoBehaviour {
    [SerializeField]
    private Material _TimeLine;
    [SerializeField]
    private PSGameManager _Manager;
	void Update () 
    {
        _TimeLine.SetFloat("_Width", _Manager.getActualTime());
	}
}
