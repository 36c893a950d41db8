/*
 * Drives the in-game HUD of the minigame. At start it fills the Score and Missed labels from the
 * ad library's language values, showing a separate Russian label set when the app language begins
 * with "ru". Each frame the Escape key, or a finished touch whose 2D raycast hits the pause
 * button, calls the manager's onPause toggle.
 */
using UnityEngine;
using BxLib.BxAds;

public class MinigameInGameHud : MonoBehaviour {

    [SerializeField] private GameObject btn_pause;
    [SerializeField] private TextMesh score_text;
    [SerializeField] private TextMesh score_text_Ru;
    [SerializeField] private TextMesh missed_text;
    [SerializeField] private TextMesh missed_text_Ru;
    [SerializeField] private GameManager _manager;
    // Use this for initialization
    void Start () {

        string language = BxAds.GetInstance().GetApplicationLanguage();
        // Codes shorter than two characters fall back to "en"; longer ones keep only the first
        // two, so a code like "ru-RU" becomes "ru".
        if (language.Length < 2)
        {
            language = "en";
        }
        else
        {
            language = language.Substring(0, 2);
        }
        if (language != "ru")
        {
            score_text.text = BxAds.GetInstance().GetLanguageValue("Score");
            missed_text.text = BxAds.GetInstance().GetLanguageValue("Missed");
            score_text.gameObject.SetActive(true);
            score_text_Ru.gameObject.SetActive(false);
            missed_text.gameObject.SetActive(true);
            missed_text_Ru.gameObject.SetActive(false);
        }
        else
        {
            score_text_Ru.text = BxAds.GetInstance().GetLanguageValue("Score");
            missed_text_Ru.text = BxAds.GetInstance().GetLanguageValue("Missed");
            score_text.gameObject.SetActive(false);
            score_text_Ru.gameObject.SetActive(true);
            missed_text.gameObject.SetActive(false);
            missed_text_Ru.gameObject.SetActive(true);
        }
    }
    
    // Update is called once per frame
    void Update () {
        readTouch ();
    }
    
    private void readTouch() {

        // Escape toggles pause directly, without any raycast.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            _manager.onPause();
        }
        foreach (Touch touch in Input.touches) {
            // The screen position is copied with z left at 0 for ScreenPointToRay.
            Vector3 position = Vector3.zero;
            position.x = touch.position.x;
            position.y = touch.position.y;
            // Only touches ending this frame count, so a press fires once when the finger lifts.
            if (touch.phase == TouchPhase.Ended) {
                OnPointerEnded(position);
            }
        }
    }
    
    private void OnPointerEnded(Vector3 position) {
        foreach (Camera camera in Camera.allCameras) {
            // Only the camera named "Main Camera" is used for the raycast; if no camera has that
            // name, touches do nothing.
            if (camera.name == "Main Camera") {
                
                Ray ray = camera.ScreenPointToRay(position);
                // The 2D ray is cast a distance of 20 units from the camera's ray origin along its
                // direction.
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20);
                if (hit) {
                    GameObject found = hit.transform.gameObject;
                    if(found == btn_pause)
                    {
                        pauseClick();
                    }
                }
            }
        }
    }
    
    private void pauseClick() {        
        _manager.onPause();
    }

}
