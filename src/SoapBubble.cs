using UnityEngine;

public class Bubble : MonoBehaviour {

	[SerializeField] private Animator _animator;
	bool canDestroy = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void goPop (){
		// Guards against repeated pops restarting the animation and scheduling a second destroy.
		if (canDestroy) {
			canDestroy = false;
			_animator.SetTrigger("Destroy");
			// The 1.5 s delay lets the "Destroy" animation play before the object is removed.
			Invoke("setDestroy", 1.5f);
			// Detaches from the parent so the bubble is not destroyed or moved with it while
			// popping.
			transform.parent = null;
		}
	}

	void setDestroy(){
		Destroy(this.gameObject);
	}
}
