/*
 * Bootstraps a play session. Start registers with BxAds, then either builds the game at once or,
 * on a first entry, leaves the build to the onAdLoadClosed callback. The build creates the pet,
 * hands the prefab list to VirtualPetGame and HandlerScene, and spawns the GUI wired to
 * HandlerScene.
 */
using BxLib.BxAds;
using System;
using UnityEngine;

public class LoadGame : MonoBehaviour, IBXListener
{
	[SerializeField]
	private PrefabsList _prefabs;

	private HandlerScene _handlerScene;

	[SerializeField]
	private bool reset;

	private GuiHud _GUI;

	[SerializeField]
	private VirtualPetGame _game;

	[SerializeField]
	private bool _ShowRewardedAd;

	[SerializeField]
	private bool _StoreInap;

	private void Start()
	{
		BxAds.GetInstance().AddListener(this);
		// FirstEntry is 0 when unset, and VirtualPetGame writes 0 on every pause or quit, so after
		// those the build waits for the ad callback. Setting it to 1 makes the next Start build at
		// once.
		int firstEntry = PlayerPrefs.GetInt("FirstEntry", 0);
		BxAds.GetInstance().OnLoaded();
		if (firstEntry == 0)
		{
			PlayerPrefs.SetInt("FirstEntry", 1);
		}
		else
		{
			Configuration.Instance.setShowRewardedAds(this._ShowRewardedAd);
			Configuration.Instance.setStoreInap(this._StoreInap);
			// Order matters here: HandlerScene.setPrefabs reads the pet from VirtualPetGame, so
			// setPet must run before it.
			this._game.setPet((VirtualPet)UnityEngine.Object.Instantiate(this._prefabs.getPet(), new Vector3(0f, -1f, 0f), Quaternion.identity));
			this._game.setPrefabs(this._prefabs);
			this._handlerScene = base.GetComponent<HandlerScene>();
			this._handlerScene.setPrefabs(this._prefabs);
			this._GUI = (GuiHud)UnityEngine.Object.Instantiate(this._prefabs.getGui(), new Vector3(0f, 0f, -10f), Quaternion.identity);
			this._GUI.setHandlerScene(this._handlerScene);
			UnityEngine.Time.timeScale = 1f;
			if (this.reset)
			{
				PlayerPrefs.DeleteAll();
			}
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Performs the same build as the else branch of Start, so a change to one belongs in the other
	/// too.
	/// </summary>
	public void onAdLoadClosed()
	{
		Configuration.Instance.setShowRewardedAds(this._ShowRewardedAd);
		Configuration.Instance.setStoreInap(this._StoreInap);
		this._game.setPet((VirtualPet)UnityEngine.Object.Instantiate(this._prefabs.getPet(), new Vector3(0f, -1f, 0f), Quaternion.identity));
		this._game.setPrefabs(this._prefabs);
		this._handlerScene = base.GetComponent<HandlerScene>();
		this._handlerScene.setPrefabs(this._prefabs);
		this._GUI = (GuiHud)UnityEngine.Object.Instantiate(this._prefabs.getGui(), new Vector3(0f, 0f, -10f), Quaternion.identity);
		this._GUI.setHandlerScene(this._handlerScene);
		UnityEngine.Time.timeScale = 1f;
		if (this.reset)
		{
			PlayerPrefs.DeleteAll();
		}
	}

	private void OnDestroy()
	{
		// Unregisters so BxAds no longer calls back into this destroyed component.
		BxAds.GetInstance().RemoveListener(this);
	}

	public void onAdWinClosed()
	{
	}

	public void onAdLoseClosed()
	{
	}

	public void onAdExitClosed()
	{
	}

	public void onAdRewardedClosed()
	{
	}
}
