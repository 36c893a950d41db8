/*
 * Polls touches each frame; a touch that begins over this object fires the "touch" trigger and
 * restarts its sound, and a later touch end fires "idle".
 */
using UnityEngine;

public class LightController: MonoBehaviour {

    [SerializeField] private Animator _animator;
    [SerializeField] private AudioSource _audio;
    /// <summary>
    /// Set once a touch hits this object and gates the "idle" trigger.
    /// </summary>
    private bool _press = false;
    
    void Start() {

    }

    void Update() {
    
        readTouch();

    }

    void readTouch() {
        foreach (Touch touch in Input.touches) {
            // Only x and y are copied, so z stays 0 for ScreenPointToRay.
            Vector3 touchPosition = new Vector3();

            touchPosition.x = touch.position.x;
            touchPosition.y = touch.position.y;
            

            if (touch.phase == TouchPhase.Began) {
                //Input touch began -> same as just pressed (button pressed frame)
                OnPointerBegan(touchPosition);

            }

            if (touch.phase == TouchPhase.Ended) {
                //Input touch ended -> same as just Up(button up frame)
                OnPointerEnded(touchPosition);

            }
        }
    }

    void OnPointerBegan(Vector3 position) {
        foreach (Camera camera in Camera.allCameras) {
            if (camera.name == "Main Camera") {
                Ray ray = camera.ScreenPointToRay(position);
                // A 2D cast up to 20 units; only the first collider hit is checked against this
                // object.
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20f);
                if (hit) {
                    GameObject touchedObject = hit.transform.gameObject;
                    if (touchedObject == this.gameObject) {

                        _animator.SetTrigger("touch");
                        // Stopping first makes repeated taps restart the clip from its start.
                        _audio.Stop();
                        _audio.Play();
                        _press = true;

                    }
                }
            }
        }
    }

    void OnPointerEnded(Vector3 position) {

        // The end position is ignored, so any touch ending after a hit sends "idle".
        if (_press) {
            _animator.SetTrigger("idle");
        }
    }


}
