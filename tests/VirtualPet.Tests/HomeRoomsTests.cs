/*
 * Launches the game straight into one home room at a time by writing the saved room and its
 * tutorial-seen flag to PlayerPrefs. Each test then works that room's buttons, drags and touches,
 * and checks the pet's stats, the store's stock, the saved prefs and the pet's animator. All prefs
 * a test depends on are written before Room, because Room calls Home, which starts the game from
 * them. Room, Saved, Pet and Shown are small helpers shared by every test. Tests that need
 * persistence call Application.Quit and Restart, then look every object up again.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The home rooms' jobs, from the start of the game through the rooms' own buttons and the pet.
/// </summary>
public class HomeRoomsTests : EngineTest
{
	[Fact]
	public void KitchenShowsOwnedFoodsOneAtATimeAndFeedsThePet()
	{
		// Hunger starts at 0.5. Feeding the drink below brings it to 0.8, so that drink is worth
		// 0.3.
		PlayerPrefs.SetFloat("Hungry", 0.5f);
		// Along with Bombon1, which is shown first without being saved here, the kitchen cycles
		// through Bombon1, Bombon3 and Bebida1. Next wraps from the last food back to the first.
		Saved("bombon3", 2f, false);
		Saved("bebida1", 1f, false);
		Kitchen kitchen = Room<Kitchen>(eScene.kitchen, "KitTuto");
		Assert.Equal(eFoods.Bombon1, Shown<Food>(kitchen).getFoodType());
		Tap(Camera.main, Get<GameObject>(kitchen, "btn_nextFood"));
		Assert.Equal(eFoods.Bombon3, Shown<Food>(kitchen).getFoodType());
		Tap(Camera.main, Get<GameObject>(kitchen, "btn_nextFood"));
		Tap(Camera.main, Get<GameObject>(kitchen, "btn_nextFood"));
		Assert.Equal(eFoods.Bombon1, Shown<Food>(kitchen).getFoodType());
		// Back from the first food wraps around to the last one, Bebida1.
		Tap(Camera.main, Get<GameObject>(kitchen, "btn_backFood"));
		Food drink = Shown<Food>(kitchen);
		Assert.Equal(eFoods.Bebida1, drink.getFoodType());

		Drag(drink.gameObject, Pet().gameObject);
		Assert.Equal(0.8f, Configuration.Instance.getHungry(), 3);
		// The only drink is used up, and after two frames the kitchen shows Bombon3 instead.
		Assert.Equal(0f, MyStore.Instance.getFood(eFoods.Bebida1).Quantity);
		Assert.True(Pet().getAnimator().GetCurrentAnimatorStateInfo(0).IsName("traga"));
		Engine.Run(2);
		Assert.Equal(eFoods.Bombon3, Shown<Food>(kitchen).getFoodType());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BathroomSoapShowerAndDroppingsPayCoins()
	{
		// Two droppings are saved for the bathroom, and cleanliness starts at half.
		PlayerPrefs.SetInt("cantPoop", 2);
		PlayerPrefs.SetFloat("Clean", 0.5f);
		Room<Bathroom>(eScene.bathroom, "BathTuto");
		Assert.Equal(2, Object.FindObjectsOfType<Poop>().Length);

		// Six drag steps with the soap bring cleanliness to 1 and raise the coins from 100 to 105.
		Drag(Object.FindObjectOfType<Soap>().gameObject, Pet().gameObject, 6);
		Assert.Equal(1f, Configuration.Instance.getClean());
		Assert.Equal(105f, MyStore.Instance.getCoins().Stock);
		// After three drag steps with the shower, a drop is made to touch each bubble. Two frames
		// later the coins are at 110.
		Drag(Object.FindObjectOfType<Shower>().gameObject, Pet().gameObject, 3);
		ShowerRain drop = Object.FindObjectOfType<ShowerRain>();
		foreach (Bubble b in Object.FindObjectsOfType<Bubble>())
			Engine.Touch(drop.gameObject, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
		Engine.Run(2);
		Assert.Equal(110f, MyStore.Instance.getCoins().Stock);

		// Each tap removes one dropping. Two taps add 10 coins in all (110 to 120) and bring the
		// saved count to 0.
		for (int i = 0; i < 2; i++)
			Tap(Camera.main, Object.FindObjectOfType<Poop>().gameObject);
		Assert.Empty(Object.FindObjectsOfType<Poop>());
		Assert.Equal(0, PlayerPrefs.GetInt("cantPoop"));
		Assert.Equal(120f, MyStore.Instance.getCoins().Stock);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BedroomLampPutsThePetToSleepAndTheDarkSurvivesARestart()
	{
		// Energy starts at 0.1, with an energy timestamp 100 seconds in the past. Once the pet is
		// asleep, energy must be above 0.2.
		PlayerPrefs.SetFloat("Energy", 0.1f);
		PlayerPrefs.SetString("DateTimeEnergy", DateTime.Now.AddSeconds(-100).ToString());
		Bedroom bedroom = Room<Bedroom>(eScene.bedroom, "BedTuto");
		Lamp lamp = Object.FindObjectOfType<Lamp>();
		// The lamp waits while the pet laughs.
		Click(Pet().gameObject);
		// This first lamp tap comes during the laugh and leaves the light on. The second tap, 30
		// frames later, turns it off.
		Tap(Camera.main, lamp.gameObject);
		Assert.False(Get<GameObject>(bedroom, "_LightOff").activeSelf);
		Engine.Run(30);
		Tap(Camera.main, lamp.gameObject);
		Engine.Run(1);
		Assert.Equal(ePetState.Sleep, Configuration.Instance.getPetState());
		Assert.True(Configuration.Instance.getEnergy() > 0.2f);
		Assert.True(Get<GameObject>(bedroom, "_LightOff").activeSelf);
		Assert.False(Get<GameObject>(lamp, "_light").activeSelf);
		Assert.True(Get<AudioSource>(lamp.GetComponent<LightController>(), "_audio").isPlaying);
		Assert.True(Get<AudioSource>(Get<GameObject>(bedroom, "_LightOff").GetComponent<Ronquido>(), "_aud").gameObject.activeInHierarchy);
		Assert.Empty(Engine.Errors);

		// The prefs survive the quit. Moving the timestamp 450 seconds back before the relaunch
		// must leave the sleeping pet more than 0.5 energy above what it had.
		Application.Quit();
		Restart();
		float asleep = PlayerPrefs.GetFloat("Energy");
		PlayerPrefs.SetString("DateTimeEnergy", DateTime.Now.AddSeconds(-450).ToString());
		bedroom = Room<Bedroom>(eScene.bedroom, "BedTuto");
		lamp = Object.FindObjectOfType<Lamp>();
		Assert.Equal(ePetState.Sleep, Configuration.Instance.getPetState());
		Assert.True(Configuration.Instance.getEnergy() > asleep + 0.5f);
		Assert.True(Get<GameObject>(bedroom, "_LightOff").activeSelf);
		// One lamp tap wakes the pet and reverses each of the dark-room checks made before.
		Tap(Camera.main, lamp.gameObject);
		Assert.NotEqual(ePetState.Sleep, Configuration.Instance.getPetState());
		Assert.False(Get<GameObject>(bedroom, "_LightOff").activeSelf);
		Assert.True(Get<GameObject>(lamp, "_light").activeSelf);
		Assert.False(Get<AudioSource>(Get<GameObject>(bedroom, "_LightOff").GetComponent<Ronquido>(), "_aud").gameObject.activeInHierarchy);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LabBuysAPotionWithCoinsAndThePotionDroppedOnThePetRestoresIt()
	{
		PlayerPrefs.SetFloat("Health", 0.4f);
		// The currency is saved as the string "200". Buying the big potion leaves 0, so that is
		// exactly its price.
		PlayerPrefs.SetString("crry.coin.Stock", "200");
		Lab lab = Room<Lab>(eScene.lab, "LabTuto");
		Assert.Equal(ePotas.Smallhealth, Shown<Pots>(lab).getPotType());

		Tap(Camera.main, Get<GameObject>(lab, "btn_inventory"));
		Engine.Run(2);
		// The inventory button is picked by its private _potasType field, because
		// FindObjectsOfType returns objects in no fixed order.
		BuyButtonPots big = Array.Find(Object.FindObjectsOfType<BuyButtonPots>(), b => Get<ePotas>(b, "_potasType") == ePotas.BigHealth);
		Tap(Camera.main, Get<GameObject>(big, "btn_buy"));
		Assert.Equal(0f, MyStore.Instance.getCoins().Stock);
		Assert.Equal(1f, MyStore.Instance.getPotas(ePotas.BigHealth).Quantity);
		// Escape plus two frames closes the inventory.
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(2);
		Assert.Null(Object.FindObjectOfType<InventoryPots>());

		// One next step from the small potion reaches the big potion that was just bought.
		Tap(Camera.main, Get<GameObject>(lab, "btn_nextPots"));
		Pots shown = Shown<Pots>(lab);
		Assert.Equal(ePotas.BigHealth, shown.getPotType());
		Drag(shown.gameObject, Pet().gameObject);
		// Health goes from 0.4 to 0.7. After two frames the used-up big potion gives way to the
		// small one again.
		Assert.Equal(0.7f, Configuration.Instance.getHealth(), 3);
		Assert.Equal(0f, MyStore.Instance.getPotas(ePotas.BigHealth).Quantity);
		Engine.Run(2);
		Assert.Equal(ePotas.Smallhealth, Shown<Pots>(lab).getPotType());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HallPlaysTheRecordedVoiceRaisedAndShowsThePlantAndBackground()
	{
		// Background5 is saved as the hall's background. Two plants are owned but only plant2 is
		// equipped, and it is the one the hall shows.
		PlayerPrefs.SetInt("HallBack", (int)eBackground.Background5);
		Saved("plant1", 1f, false);
		Saved("plant2", 1f, true);
		Hall hall = Room<Hall>(eScene.hall, "HallTuto");
		Assert.Equal(ePlant.Plant2, hall.GetComponentInChildren<Plant>().getPlantType());
		PrefabsList prefabs = Object.FindObjectOfType<VirtualPetGame>().getPrefablist();
		// Assert.Same compares references, so the hall's renderer must hold the very sprite of the
		// prefab list's Background5.
		Assert.Same(prefabs.getBackground(eBackground.Background5).GetComponent<Background>().getSprite().sprite, Get<SpriteRenderer>(hall, "_background").sprite);

		GameObject mic = Get<GameObject>(hall, "btn_microphone");
		// A touch beginning on the mic starts recording, and the touch ending stops it.
		Press(Camera.main, mic, TouchPhase.Began);
		Assert.True(Microphone.IsRecording(null));
		// The voice is one second of a 300 Hz sine wave at 44100 samples per second, with
		// amplitude 0.3.
		float[] voice = new float[44100];
		for (int i = 0; i < voice.Length; i++)
			voice[i] = 0.3f * (float)Math.Sin(2 * Math.PI * 300 * i / 44100);
		Microphone.Hear(voice);
		Press(Camera.main, mic, TouchPhase.Ended);
		AudioSource played = hall.GetComponent<AudioSource>();
		Assert.False(Microphone.IsRecording(null));
		Assert.Equal(100f, played.clip.length);
		Assert.Equal(1.4f, played.pitch);
		Assert.True(played.isPlaying);
		Assert.True(mic.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MicOff"));
		Engine.Frame();
		// One frame after playback starts the pet is in the Charla state, and after 30 more frames
		// it is idle again.
		Assert.True(Pet().getAnimator().GetCurrentAnimatorStateInfo(0).IsName("Charla"));
		Engine.Run(30);
		Assert.Equal(ePetState.Idle, Configuration.Instance.getPetState());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SettingsChangeSoundNotificationsAndLanguageAndShowTheTutorialAgain()
	{
		// The ISAds object that Home returns is captured through Room's callback, so the
		// notification setting can be checked on it.
		ISAds ads = null;
		Kitchen kitchen = Room<Kitchen>(eScene.kitchen, "KitTuto", a => ads = a);
		GameObject tutorial = Get<GameObject>(kitchen, "_Tutorial");
		Assert.False(tutorial.activeSelf);

		GuiHud hud = Object.FindObjectOfType<GuiHud>();
		Assert.False(Get<GameObject>(hud, "menu_configuration").activeSelf);
		Tap(Camera.main, Get<GameObject>(hud, "btn_configuration"));
		ConfigurationMenu menu = Object.FindObjectOfType<ConfigurationMenu>();
		// Each of the three taps flips its setting: sound off, notifications off, and the language
		// to Spanish, shown by the es flag.
		Tap(Camera.main, Get<GameObject>(menu, "btn_soundOn"));
		Tap(Camera.main, Get<GameObject>(menu, "btn_NotificationOn"));
		Tap(Camera.main, Get<GameObject>(menu, "btn_language"));
		Assert.False(ads.notificationsActive);
		Assert.True(Get<GameObject>(menu, "_flagEs").activeSelf);
		Tap(Camera.main, Get<GameObject>(menu, "btn_tutorial"));
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(tutorial.activeSelf);
		// The tutorial title is read after the language change, so the kitchen's title comes back
		// in Spanish.
		Assert.Equal("Cocina", Get<TextMesh>(tutorial.GetComponent<Tutorial>(), "_textTitle").text);

		Assert.Empty(Engine.Errors);
		Application.Quit();
		Restart();
		// GetInt is given a default of 1, so a 0 proves the value was actually saved and is not
		// just absent.
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Notification", 1));
		Assert.Equal("es", PlayerPrefs.GetString("defaultLanguage"));
	}

	/// <summary>The game started in the room, its tutorial seen before.</summary>
	static T Room<T>(eScene room, string tutorial, Action<ISAds> ads = null) where T : Component
	{
		// Both keys are written before Home, so the launch opens in this room with its tutorial
		// already marked as seen.
		PlayerPrefs.SetInt("Room", (int)room);
		PlayerPrefs.SetInt(tutorial, 1);
		ISAds started = Home();
		// The optional callback receives the ad object that Home returned.
		if (ads != null)
			ads(started);
		return Object.FindObjectOfType<T>();
	}

	/// <summary>A product as the store saved it.</summary>
	static void Saved(string id, float quantity, bool equipped)
	{
		// Both values are stored as strings; the bool becomes "True" or "False" through
		// bool.ToString.
		PlayerPrefs.SetString("prd." + id + ".Quantity", quantity.ToString());
		PlayerPrefs.SetString("prd." + id + ".Equipped", equipped.ToString());
	}

	static VirtualPet Pet()
	{
		// The pet is looked up again on every call, so it stays correct after a Restart.
		return Object.FindObjectOfType<VirtualPet>();
	}

	/// <summary>The one active child of the room that has the component.</summary>
	static T Shown<T>(Component room) where T : Component
	{
		// Inactive children are left out. The test fails if none or more than one of the active
		// ones carries T, for example if two foods were shown at once.
		return Assert.Single(room.GetComponentsInChildren<T>());
	}
}
