/*
 * Each frame passes the manager's current time to the timeline material's "_Width" shader float.
 */
using UnityEngine;

namespace BRADADEX.MemoPet
    {
    public class Progress : MonoBehaviour
    {	
        [SerializeField]
        private Material _TimeLine;

        [SerializeField]
        private MPGameManager _Manager;
	
        void Update()
        {
            _TimeLine.SetFloat("_Width",_Manager.getActualTime());
        }
    }
}
