/*
 * Plays random walk animations on its animator.
 */
using UnityEngine;

public class Poop : MonoBehaviour {
	
	[SerializeField] private Animator _animator;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Random.Range with ints excludes 300, so each of 22 and 23 has a 1-in-300 chance per
		// frame; no trigger is set while either walk state is playing.
		int random = Random.Range(0,300);

		if (random == 23) {
			if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("moscaCamina")) {
				if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("caminanDos")) {
					_animator.SetTrigger("camina");
				}
			}
		} else if (random == 22) {
			if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("moscaCamina")) {
				if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("caminanDos")) {
					_animator.SetTrigger("caminaDos");
				}
			}
		}
	}
}
