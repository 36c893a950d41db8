/*
 * Turns touches on one colored Simon pad into a press. While the Simon manager is waiting for
 * input, each new touch is cast as a 2D ray through the camera named "Main Camera". If the ray
 * hits this pad, the pad is switched off and OnClicked is sent upwards with its color index. The
 * pad then lights with a sound after 0.075 s and switches off again at 0.5 s.
 */
using UnityEngine;


	[RequireComponent(typeof(AudioSource))]

	public class PetSimon : MonoBehaviour
	{

		[SerializeField]
		private SimonManager simon;
		[SerializeField]
		private SPGameManager gameManager;

		public AudioClip audioclip;

		// Use this for initialization
		void Start () {
			gameManager = FindObjectOfType<SPGameManager>();
		}
		
		// Update is called once per frame
		void Update () {
			if (simon.IsWaiting ()) {
				readTouch ();		
			}
		}


		/// <summary>
		/// Only touches in the Began phase count, so holding a finger down gives one press, not one
		/// per frame.
		/// </summary>
		void readTouch() {
			foreach (UnityEngine.Touch touch in Input.touches)
			{
				
				Vector3 pos = Vector3.zero;
				pos.x = touch.position.x;
				pos.y = touch.position.y;
				
				
				if (touch.phase == TouchPhase.Began)
					OnPointerBegan(pos);
			}
		}
		
		private void OnPointerBegan(Vector3 position){

			foreach(Camera camera in Camera.allCameras){
				if(camera.name == "Main Camera"){

				Ray ray = camera.ScreenPointToRay (position);
				
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 20.0f);
					if (hit) {
						

						GameObject go = hit.transform.gameObject;
						
						// Every pad runs this same check, so only the pad whose object the ray
						// hits reacts.
						if (go == this.gameObject) {
							// Cancelling the pending buttonOff lets a quick second tap restart the
							// timing, so the pad turns off 0.5 s after the latest tap.
							CancelInvoke("buttonOff");
							simon.buttonOff(this.GetColor(this.name));
							SendMessageUpwards("OnClicked", GetColor(this.name), SendMessageOptions.DontRequireReceiver);


							Invoke ("buttonOn",0.075f);
							Invoke ("buttonOff",0.5f);
						}
					}
				}
			}

		}



		private void buttonOn() {
			simon.buttonOn(this.GetColor(this.name));
			PlayAudio ();
		}
		
		private void buttonOff() {
			simon.buttonOff(this.GetColor(this.name));
		}
		/// <summary>
		/// The index comes from this object's own name: "Red" 0, "Green" 1, "Yellow" 2, "Blue" 3,
		/// anything else -1.
		/// </summary>
		private int GetColor(string petColorName) {

			if (this.name == "Red") {
				return 0;
			} else if (this.name == "Green") {
				return 1;
			} else if (this.name == "Yellow") {
				return 2;
			} else if (this.name == "Blue") {
				return 3;	
			} else {
				return -1;
			}
		}

		/// <summary>
		/// A missing "Sound" preference counts as 1, so sound is on by default.
		/// </summary>
		public void PlayAudio() {
			if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
				audio.PlayOneShot (audioclip);
			}
		}


	}
