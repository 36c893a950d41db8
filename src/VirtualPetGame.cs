/*
 * Shared hub that holds the pet and prefab list handed in by LoadGame, plays the click and buy
 * sounds, and handles the app leaving the foreground. On pause or quit it resets FirstEntry and
 * saves MyStore. It then replaces the pending BxAds notifications with new ones whose delays come
 * from the saved stat values.
 */
using BxLib.BxAds;
using UnityEngine;

public class VirtualPetGame : MonoBehaviour
{
	private VirtualPet _pet;

	private PrefabsList _prefabs;

	[SerializeField]
	private AudioClip _buy;

	[SerializeField]
	private AudioClip _pressButton;

	private AudioSource _aud;

	private void Start()
	{
		// One AudioSource serves both sounds, so starting one sound cuts off the other.
		this._aud = base.GetComponent<AudioSource>();
		// With multi-touch off, the touch loops in Eyes and Tutorial see at most one touch.
		Input.multiTouchEnabled = false;
		BxAds.GetInstance().SetBannerPosition(0);
	}

	private void Update()
	{
	}

	public PrefabsList getPrefablist()
	{
		return this._prefabs;
	}

	public void setPet(VirtualPet pPet)
	{
		this._pet = pPet;
	}

	public void setPrefabs(PrefabsList pPrefabs)
	{
		this._prefabs = pPrefabs;
	}

	public VirtualPet getPet()
	{
		return this._pet;
	}

	public void playBuySound()
	{
		// Sound is on unless the Sound preference is 0. An unset preference counts as on.
		if (PlayerPrefs.GetInt("Sound", 1) != 0)
		{
			this._aud.clip = this._buy;
			this._aud.Play();
		}
	}

	public void playClickSound()
	{
		if (PlayerPrefs.GetInt("Sound", 1) != 0)
		{
			this._aud.clip = this._pressButton;
			this._aud.Play();
		}
	}

	private void OnDestroy()
	{
	}

	private void OnApplicationQuit()
	{
		// Resetting FirstEntry makes the next LoadGame.Start wait for its ad callback before
		// building.
		PlayerPrefs.SetInt("FirstEntry", 0);
		MyStore.Instance.Save();
		// Each stat defaults to 1 when it has never been saved.
		float hungry = PlayerPrefs.GetFloat("Hungry", 1f);
		float health = PlayerPrefs.GetFloat("Health", 1f);
		float fun = PlayerPrefs.GetFloat("Fun", 1f);
		float energy = PlayerPrefs.GetFloat("Energy", 1f);
		string text = string.Empty;
		// Old notifications are cleared first, so each stat has at most one pending entry.
		BxAds.GetInstance().ClearGameNotifications();
		// The delay grows with the stat: hunger 0.5 gives 0.5 * 100 * 240 = 12000. The int cast
		// drops any fraction, so 2962.8 becomes 2962.
		hungry = hungry * 100f * 240f;
		text = BxAds.GetInstance().GetLanguageValue("nothambre");
		BxAds.GetInstance().SetGameNotification("Hungry", text, (int)hungry, 1);
		health = health * 100f * 900f;
		text = BxAds.GetInstance().GetLanguageValue("notfun");
		BxAds.GetInstance().SetGameNotification("Health", text, (int)health, 2);
		fun = fun * 100f * 510f;
		text = BxAds.GetInstance().GetLanguageValue("notbored");
		BxAds.GetInstance().SetGameNotification("Fun", text, (int)fun, 3);
		// No energy notification is scheduled while the pet sleeps.
		if (Configuration.Instance.getPetState() != ePetState.Sleep)
		{
			energy = energy * 100f * 510f;
			text = BxAds.GetInstance().GetLanguageValue("notsleep");
			BxAds.GetInstance().SetGameNotification("Energy", text, (int)energy, 4);
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// The save runs on both pause and resume, but notifications are rebuilt only when pausing.
		PlayerPrefs.SetInt("FirstEntry", 0);
		MyStore.Instance.Save();
		if (pauseStatus)
		{
			// Uses the same scheduling as OnApplicationQuit.
			float hungry = PlayerPrefs.GetFloat("Hungry", 1f);
			float health = PlayerPrefs.GetFloat("Health", 1f);
			float fun = PlayerPrefs.GetFloat("Fun", 1f);
			float energy = PlayerPrefs.GetFloat("Energy", 1f);
			string text = string.Empty;
			BxAds.GetInstance().ClearGameNotifications();
			hungry = hungry * 100f * 240f;
			text = BxAds.GetInstance().GetLanguageValue("nothambre");
			BxAds.GetInstance().SetGameNotification("Hungry", text, (int)hungry, 1);
			health = health * 100f * 900f;
			text = BxAds.GetInstance().GetLanguageValue("notfun");
			BxAds.GetInstance().SetGameNotification("Health", text, (int)health, 2);
			fun = fun * 100f * 510f;
			text = BxAds.GetInstance().GetLanguageValue("notbored");
			BxAds.GetInstance().SetGameNotification("Fun", text, (int)fun, 3);
			if (Configuration.Instance.getPetState() != ePetState.Sleep)
			{
				energy = energy * 100f * 510f;
				text = BxAds.GetInstance().GetLanguageValue("notsleep");
				BxAds.GetInstance().SetGameNotification("Energy", text, (int)energy, 4);
			}
		}
	}
}
