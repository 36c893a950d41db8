using UnityEngine;

/// <summary>
/// Drives the level progress material from the pet found at startup.
/// </summary>
public class ExperienceBar : MonoBehaviour {
	
	[SerializeField] private Material _progressExperience;
    private VirtualPet _pet;
    private VirtualPetGame _game;

	// Use this for initialization
	void Start () {
        _game = FindObjectOfType<VirtualPetGame>();
        _pet = _game.getPet();
	}
	
	// Update is called once per frame
	void Update () {
        // getLevelPercentage is taken as 0 to 100 and scaled to the 0 to 1 "_Width" shader value,
        // so 75 becomes 0.75. The shared material is changed, so every renderer using it shows the
        // same width.
        _progressExperience.SetFloat("_Width", _pet.getLevelPercentage() * 0.01f);
	}
}
