/*
 * Sets the render queue of every child renderer's material to the first entry of m_queues, once in
 * Awake and again every frame.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
    [SerializeField]
    protected int[] m_queues = new int[]{3000};
    protected void Awake(){
        Renderer[] rs = GetComponentsInChildren<Renderer>();  
		foreach(var r in rs)
			r.material.renderQueue = m_queues[0];
	}

	void Update () {
		Renderer[] rs = GetComponentsInChildren<Renderer>();  
		foreach(var r in rs)
			r.material.renderQueue = m_queues[0];
	}
}
