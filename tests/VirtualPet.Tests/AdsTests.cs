using BxLib.BxAds;
using UnityEngine;
using Xunit;

public class AdsTests : EngineTest
{
	[Fact]
	public void WithNoGetCoinsAdTheHudStoreButtonOffersARewardedAdThatCreditsTheCoins()
	{
		ISAds ads = Home();
		// Cleared before the HUD is waited on, so tapping btn_store must bring up popupRewardedAd.
		ads.getCoinsReady = false;
		GuiHud hud = Object.FindObjectOfType<GuiHud>();
		// The HUD is given frames until btn_plus is active; only then are its buttons tapped.
		Assert.True(Engine.RunUntil(() => Get<GameObject>(hud, "btn_plus").activeSelf));
		Tap(Camera.main, Get<GameObject>(hud, "btn_store"));
		Tap(Camera.main, Get<GameObject>(Object.FindObjectOfType<popupRewardedAd>(), "btn_yes"));
		// Two frames let the rewarded-ad popup close and PopupRewardedAdReseived appear before the
		// checks.
		Engine.Run(2);
		Assert.Equal(600f, MyStore.Instance.getCoins().Stock);
		Assert.Contains("SetAdReward 500", ads.calls);
		Assert.Null(Object.FindObjectOfType<popupRewardedAd>());
		Assert.Equal("500", Get<TextMesh>(Object.FindObjectOfType<PopupRewardedAdReseived>(), "_gold").text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseSchedulesRemindersFromTheStatsAndEscapeQuitsWhenTheExitAdCloses()
	{
		// Written before Home() so the scene reads them when it starts.
		PlayerPrefs.SetInt("Room", (int)eScene.bedroom);
		PlayerPrefs.SetInt("BedTuto", 1);
		PlayerPrefs.SetFloat("Hungry", 0.5f);
		PlayerPrefs.SetFloat("Health", 0.25f);
		PlayerPrefs.SetFloat("Fun", 1f);
		PlayerPrefs.SetFloat("Energy", 0.2f);
		ISAds ads = Home();
		// Reminders are checked straight after pausing, one per stat, with priorities 1 to 4 in
		// the order Hungry, Health, Fun, Energy.
		Engine.Pause(true);
		Assert.Equal(new[] { "Hungry 12000 1 Your Pet is hungry!", "Health 22500 2 Your Pet is sick!", "Fun 51000 3 Your Pet is bored!", "Energy 10200 4 Your Pet is tired!" }, Reminders(ads));

		Tap(Camera.main, Object.FindObjectOfType<Lamp>().gameObject);
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(2);
		Assert.True(Configuration.Instance.getShowQuit());
		Tap(Camera.main, Get<GameObject>(Object.FindObjectOfType<PopupQuit>(), "btn_close"));
		// One frame after closing the quit popup is enough for OnExit and the quit request.
		Engine.Frame();
		Assert.Contains("OnExit", ads.calls);
		Assert.True(Engine.QuitRequested);
		// After the lamp has been tapped, the Energy reminder is no longer among those scheduled.
		Assert.Equal(new[] { "Hungry 12000 1 Your Pet is hungry!", "Health 22500 2 Your Pet is sick!", "Fun 51000 3 Your Pet is bored!" }, Reminders(ads));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoreGamesListOpensWithTheGamesButtonsAndClosesBackToTheMenu()
	{
		StartAds();
		new GameObject("Store Camera").AddComponent<Camera>();
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		// Disabled, so its own update does not run during the frames below.
		manager.enabled = false;
		GameObject hud = new GameObject("Hud");
		GameObject list = new GameObject("MoreGames");
		// The list starts inactive; OpenMinigamesMenu has to show it and hide the HUD.
		list.SetActive(false);
		list.transform.parent = manager.transform;
		GuiMoregamesList moreGames = list.AddComponent<GuiMoregamesList>();
		GameObject container = new GameObject("Buttons");
		Set(moreGames, "ButtonsContainer", container.transform);
		Set(moreGames, "_gamesText", new GameObject("Games").AddComponent<TextMesh>());
		Set(moreGames, "_gamesText_Ru", new GameObject("GamesRu").AddComponent<TextMesh>());
		PrefabsList prefabs = new GameObject("Prefabs").AddComponent<PrefabsList>();
		Set(prefabs, "MinigamesButtons", new[] { Engine.Prefab("FoodDrop"), Engine.Prefab("PetFall"), Engine.Prefab("PetSwim") });
		Set(moreGames, "_prefabs", prefabs);
		Set(manager, "_hud", hud);
		Set(manager, "_miniGamesHud", list);

		manager.OpenMinigamesMenu();
		Engine.Frame();
		Assert.False(hud.activeSelf);
		Assert.Equal("Games", Get<TextMesh>(moreGames, "_gamesText").text);
		Assert.Equal(3, container.transform.childCount);
		Assert.Equal(new Vector3(-1.5f, 1f, 0f), container.transform.GetChild(2).localPosition);
		// Escape closes the list and brings the HUD back.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.False(list.activeSelf);
		Assert.True(hud.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LabelsShowTheTextsInEnglishSpanishPortugueseAndRussian()
	{
		StartAds();
		Text label = new GameObject("Label").AddComponent<Text>();
		TextMesh text = new GameObject("Text").AddComponent<TextMesh>();
		TextMesh textRu = new GameObject("TextRu").AddComponent<TextMesh>();
		Set(label, "_text", text);
		Set(label, "_text_Ru", textRu);
		Set(label, "Id_string", "Games");
		Engine.Frame();
		Assert.Equal("Games", text.text);

		BxAds.GetInstance().SetApplicationLanguage("es");
		label.changeLenguage();
		Assert.Equal("Juegos", text.text);
		BxAds.GetInstance().SetApplicationLanguage("pt");
		label.changeLenguage();
		Assert.Equal("Jogos", text.text);
		BxAds.GetInstance().SetApplicationLanguage("ru");
		label.changeLenguage();
		// Russian goes to the separate _text_Ru mesh, and the plain mesh is hidden.
		Assert.Equal("Игры", textRu.text);
		Assert.False(text.gameObject.activeSelf);
		Assert.True(textRu.gameObject.activeSelf);
		// An unknown id shows "-".
		label.changeIdString("NoSuchText");
		Assert.Equal("-", textRu.text);
		// An unlisted language is kept as set, but a known id then shows "-" too.
		BxAds.GetInstance().SetApplicationLanguage("fr");
		label.changeIdString("Games");
		Assert.Equal("-", text.text);
		Assert.Equal("fr", BxAds.GetInstance().GetApplicationLanguage());
	}

	[Fact]
	public void AdScoreAndShareCallsReachTheAdPluginWithTheirArguments()
	{
		ISAds ads = StartAds();
		BxAds bx = BxAds.GetInstance();
		bx.SetBannerPosition(1);
		bx.OnWin();
		bx.OnLose();
		bx.GPUnlockAchievement("first");
		bx.GPUnlockIncrementalAchievement("level", 2);
		bx.GPGReportScore(42, "board");
		bx.GPGShowLeaderboard("board");
		bx.OnShare("Look!");
		bx.OnMoreGames();
		bx.SaveEvent("Home", "Store", "Buy", "Pack");
		bx.SetGameNotificationActive(false);
		bx.OnRate("market://details");
		// OnLose reaches the plugin as OnDie, the score comes after the board name, and Share
		// carries the text twice with a trailing space. OnRate adds no call; it opens the URL
		// instead.
		Assert.Equal(new[] { "SetBannerPosition 1", "OnWin 1 1", "OnDie 1 1", "UnlockAchievement first", "UnlockIncrementalAchievement level 2",
			"SubmitScore board 42", "ShowLeaderboard board", "Share Look! Look! ", "OnMoreGames", "SaveEvent Home Store Buy Pack", "SetGameNotificationActive False" }, ads.calls);
		Assert.False(ads.notificationsActive);
		Assert.Contains("market://details", Application.OpenedURLs);
	}

	private static ISAds StartAds()
	{
		ISAds ads = new ISAds();
		// Registered before the BxAds object is created, so that object's calls are recorded on
		// this ISAds.
		AndroidJavaClass.Register("com.norrirex.ISAds", ads);
		new GameObject("BxAds").AddComponent<BxAds>();
		return ads;
	}

	private static string[] Reminders(ISAds ads)
	{
		// Each entry reads "title time priority description".
		return ads.notifications.ConvertAll(n => n.title + " " + n.time + " " + n.priority + " " + n.description).ToArray();
	}
}
