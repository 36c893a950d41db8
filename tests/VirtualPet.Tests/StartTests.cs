using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	[Fact]
	public void StartTheGame()
	{
		// The phone is in Korean.
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		AndroidJavaClass.Register("com.norrirex.ISAds", new ISAds());
		HomeScene.Load();
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("FirstEntry"));
		Assert.Null(UnityEngine.Object.FindObjectOfType<VirtualPet>());

		// The opening ad closes on the next frame, and the set-up follows.
		Engine.Frame();
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<VirtualPet>());
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<GuiHud>());
		Assert.Equal(eScene.hall, UnityEngine.Object.FindObjectOfType<Room>().getRoomType());

		// Back home from a minigame: the scene is set up at once.
		Application.LoadLevel("SceneIngame");
		Engine.Frame();
		HomeScene.Load();
		Engine.Frame();
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<VirtualPet>());
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<GuiHud>());
		Assert.Empty(Engine.Errors);

		MyStore.Instance.getCoins().Stock = 42f;
		Application.Quit();
		Restart();
		Assert.Equal(0, PlayerPrefs.GetInt("FirstEntry", -1));
		Assert.Equal("42", PlayerPrefs.GetString("crry.coin.Stock"));

		// Set to Spanish, the phone cannot read the times saved in Korean: the pet's clocks start
		// again and the pet is set up as saved.
		CultureInfo.CurrentCulture = new CultureInfo("es-ES");
		Home();
		Assert.Equal(ePetState.Idle, Configuration.Instance.getPetState());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PetLife()
	{
		PlayerPrefs.SetFloat("Hungry", 0.3f);
		PlayerPrefs.SetFloat("Fun", 0.5f);
		PlayerPrefs.SetFloat("Fat", 0.1f);
		PlayerPrefs.SetString("DateTimeHungry", DateTime.Now.AddHours(-1).ToString());
		PlayerPrefs.SetInt("exp", 80);
		PlayerPrefs.SetInt("Room", (int)eScene.kitchen);
		PlayerPrefs.SetInt("KitTuto", 1);
		ISAds ads = Home();
		VirtualPet pet = UnityEngine.Object.FindObjectOfType<VirtualPet>();
		// An hour is 15 periods of 240 s: hunger falls by 0.15, the saved fat going first; fun,
		// saved just now, stays.
		Assert.Equal(0f, Configuration.Instance.getFat(), 2);
		Assert.Equal(0.25f, Configuration.Instance.getHungry(), 2);
		Assert.Equal(0.5f, Configuration.Instance.getFun(), 2);
		Assert.Equal(ePetState.Hungry, Configuration.Instance.getPetState());

		// Fed, the pet is no longer hungry, and the food's 40 points of experience raise its level.
		Drag(UnityEngine.Object.FindObjectOfType<Food>().gameObject, pet.gameObject);
		Engine.Frame();
		Assert.Equal(0.55f, Configuration.Instance.getHungry(), 2);
		Assert.Equal(ePetState.Idle, Configuration.Instance.getPetState());
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PopupLevelUp>());
		Assert.Contains("UnlockIncrementalAchievement INCREMENTAL_ACHIEVEMENT_ID_UP_TO_LVL 1", ads.calls);

		// A tap on the pet makes it laugh; the mood comes back when the laugh ends.
		Engine.Run(30);
		Click(pet.gameObject);
		Assert.Equal(ePetState.Happy, Configuration.Instance.getPetState());
		Engine.Run(40);
		Assert.Equal(ePetState.Idle, Configuration.Instance.getPetState());
	}
}
