using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The home rooms' jobs, each driven through its room's component on blank placeholders for the
/// prefabs, store catalog and pet that the room's code looks up.
/// </summary>
public class HomeRoomsTests : EngineTest
{
	ISAds _ads;
	Camera _cam;
	PrefabsList _prefabs;
	VirtualPet _pet;

	// ---- the jobs ----

	[Fact]
	public void KitchenShowsOwnedFoodsOneAtATimeAndFeedsThePet()
	{
		PlayerPrefs.SetInt("KitTuto", 1);
		PlayerPrefs.SetFloat("Hungry", 0.5f);
		Home(eScene.kitchen, "m_foods", new[] { Food(eFoods.Bombon1, eFoodsClass.Bombones, 2), Food(eFoods.Bombon2, eFoodsClass.Bombones, 0), Food(eFoods.Bombon3, eFoodsClass.Bebida, 1) });
		GameObject[] foods = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			foods[i] = Prefab<Food>("Food" + i, "_foodType", (eFoods)i, "_masaFood", 0.3f, "_recuperaHp", 0.1f).gameObject;
			foods[i].tag = "Food";
			foods[i].AddComponent<BoxCollider2D>();
		}
		Set(_prefabs, "Foods", foods);
		Set(_prefabs, "_ShadowFood", Engine.Prefab("Shadow"));
		Kitchen kitchen = Room<Kitchen>("_dishPosition", At("Dish", 0f, 3f).transform, "btn_backFood", Button("Back", -2f, 4f), "btn_nextFood", Button("Next", 2f, 4f));
		Engine.Run(2);

		Food shown = Shown<Food>(kitchen);
		Assert.Equal(eFoods.Bombon1, shown.getFoodType());
		Tap(_cam, Get<GameObject>(kitchen, "btn_nextFood"));
		Assert.Equal(eFoods.Bombon3, Shown<Food>(kitchen).getFoodType());
		Tap(_cam, Get<GameObject>(kitchen, "btn_nextFood"));
		Assert.Equal(eFoods.Bombon1, Shown<Food>(kitchen).getFoodType());
		Tap(_cam, Get<GameObject>(kitchen, "btn_backFood"));
		shown = Shown<Food>(kitchen);
		Assert.Equal(eFoods.Bombon3, shown.getFoodType());

		Drag(shown.gameObject, _pet.gameObject);
		Assert.Equal(0.8f, Configuration.Instance.getHungry(), 3);
		Assert.Equal(0f, MyStore.Instance.getFood(eFoods.Bombon3).Quantity);
		Assert.True(_pet.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("traga"));
		Engine.Run(2);
		Assert.Equal(eFoods.Bombon1, Shown<Food>(kitchen).getFoodType());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BathroomSoapShowerAndDroppingsPayCoins()
	{
		PlayerPrefs.SetInt("BathTuto", 1);
		PlayerPrefs.SetInt("cantPoop", 2);
		PlayerPrefs.SetFloat("Clean", 0.5f);
		MyStore.ProductSoaps soap = new MyStore.ProductSoaps("soap", "", "Soap", "", 1f);
		MyStore.ProductShowers shower = new MyStore.ProductShowers("shower", "", "Shower", "", 1f);
		soap.Equipped = shower.Equipped = true;
		Home(eScene.bathroom, "m_soaps", new[] { soap }, "m_showers", new[] { shower });
		Bubble bubble = Prefab<Bubble>("Bubble");
		bubble.tag = "Bubble";
		bubble.gameObject.AddComponent<CircleCollider2D>();
		Set(_prefabs, "Soaps", new[] { Draggable(Prefab<Soap>("Soap", "_Bubble", bubble.gameObject), "Soap") });
		ShowerRain rain = Prefab<ShowerRain>("Rain");
		rain.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		Set(_prefabs, "Showers", new[] { Draggable(Prefab<Shower>("Shower", "_rain", rain.gameObject), "Shower") });
		Poop poop = Prefab<Poop>("Poop");
		poop.tag = "Poop";
		poop.gameObject.AddComponent<BoxCollider2D>();
		Set(_prefabs, "Poop", poop.gameObject);
		Room<Bathroom>("_soapPosition", At("SoapPlace", -2f, 3f).transform, "_showerPosition", At("ShowerPlace", 2f, 3f).transform);
		Engine.Run(2);
		Assert.Equal(2, Object.FindObjectsOfType<Poop>().Length);

		Drag(Object.FindObjectOfType<Soap>().gameObject, _pet.gameObject, 6);
		Assert.Equal(1f, Configuration.Instance.getClean());
		Assert.Equal(105f, MyStore.Instance.getCoins().Stock);
		Drag(Object.FindObjectOfType<Shower>().gameObject, _pet.gameObject, 3);
		ShowerRain drop = Object.FindObjectOfType<ShowerRain>();
		foreach (Bubble b in Object.FindObjectsOfType<Bubble>())
			Engine.Touch(drop.gameObject, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
		Engine.Run(2);
		Assert.Equal(110f, MyStore.Instance.getCoins().Stock);

		for (int i = 0; i < 2; i++)
			Tap(_cam, Object.FindObjectOfType<Poop>().gameObject);
		Assert.Empty(Object.FindObjectsOfType<Poop>());
		Assert.Equal(0, PlayerPrefs.GetInt("cantPoop"));
		Assert.Equal(120f, MyStore.Instance.getCoins().Stock);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BedroomLampPutsThePetToSleepAndTheDarkSurvivesARestart()
	{
		PlayerPrefs.SetInt("BedTuto", 1);
		PlayerPrefs.SetFloat("Energy", 0.1f);
		PlayerPrefs.SetString("DateTimeEnergy", DateTime.Now.AddSeconds(-100).ToString());
		Bedroom bedroom = Bedroom();
		Engine.Run(1);
		Lamp lamp = Object.FindObjectOfType<Lamp>();
		Tap(_cam, lamp.gameObject);
		Engine.Run(1);
		Assert.Equal(ePetState.Sleep, Configuration.Instance.getPetState());
		Assert.True(Configuration.Instance.getEnergy() > 0.2f);
		Assert.True(Get<GameObject>(bedroom, "_LightOff").activeSelf);
		Assert.False(Get<GameObject>(lamp, "_light").activeSelf);
		Assert.True(Get<AudioSource>(lamp.GetComponent<LightController>(), "_audio").isPlaying);
		Assert.Empty(Engine.Errors);

		Application.Quit();
		Restart();
		float asleep = PlayerPrefs.GetFloat("Energy");
		PlayerPrefs.SetString("DateTimeEnergy", DateTime.Now.AddSeconds(-450).ToString());
		bedroom = Bedroom();
		Engine.Run(1);
		lamp = Object.FindObjectOfType<Lamp>();
		Assert.Equal(ePetState.Sleep, Configuration.Instance.getPetState());
		Assert.True(Configuration.Instance.getEnergy() > asleep + 0.5f);
		Assert.True(Get<GameObject>(bedroom, "_LightOff").activeSelf);
		Tap(_cam, lamp.gameObject);
		Assert.NotEqual(ePetState.Sleep, Configuration.Instance.getPetState());
		Assert.False(Get<GameObject>(bedroom, "_LightOff").activeSelf);
		Assert.True(Get<GameObject>(lamp, "_light").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	Bedroom Bedroom()
	{
		MyStore.ProductLamps owned = new MyStore.ProductLamps("lamp", "", "Lamp", "", 1f);
		owned.Equipped = true;
		Home(eScene.bedroom, "m_lamps", new[] { owned });
		Lamp lamp = Prefab<Lamp>("Lamp");
		lamp.tag = "Lamp";
		lamp.gameObject.AddComponent<BoxCollider2D>();
		Fill(lamp.gameObject.AddComponent<LightController>());
		Set(_prefabs, "Lamps", new[] { lamp.gameObject });
		return Room<Bedroom>("_LampPosition", At("LampPlace", 2f, 2f).transform);
	}

	[Fact]
	public void LabBuysAPotionWithCoinsAndThePotionDroppedOnThePetRestoresIt()
	{
		PlayerPrefs.SetInt("LabTuto", 1);
		PlayerPrefs.SetFloat("Health", 0.4f);
		Home(eScene.lab, "m_potas", new[] { Potion(ePotas.Smallhealth, 10f, 0f), Potion(ePotas.BigHealth, 50f, 0f), Potion(ePotas.Energy, 20f, 1f) });
		GameObject[] potions = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			potions[i] = Prefab<Pots>("Potion" + i, "_PotType", (ePotas)i, "_HealthRestitution", 0.3f).gameObject;
			potions[i].tag = "Pot";
			potions[i].AddComponent<BoxCollider2D>();
		}
		Set(_prefabs, "Potas", potions);
		BuyButtonPots buyButton = Prefab<BuyButtonPots>("BuyButton");
		Get<GameObject>(buyButton, "btn_buy").AddComponent<BoxCollider2D>();
		Set(_prefabs, "InventoryPots", Prefab<InventoryPots>("InventoryPots", "BuyButtons", buyButton.gameObject).gameObject);
		Lab lab = Room<Lab>("_potsPosition", At("PotsPlace", -2f, 3f).transform, "btn_inventory", Button("Inventory", 2f, 4f));
		Engine.Run(2);
		Assert.Equal(ePotas.Energy, Shown<Pots>(lab).getPotType());

		Tap(_cam, Get<GameObject>(lab, "btn_inventory"));
		Engine.Run(2);
		BuyButtonPots small = Array.Find(Object.FindObjectsOfType<BuyButtonPots>(), b => Get<ePotas>(b, "_potasType") == ePotas.Smallhealth);
		Tap(_cam, Get<GameObject>(small, "btn_buy"));
		Assert.Equal(90f, MyStore.Instance.getCoins().Stock);
		Assert.Equal(1f, MyStore.Instance.getPotas(ePotas.Smallhealth).Quantity);
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(2);
		Assert.Null(Object.FindObjectOfType<InventoryPots>());

		Pots shown = Shown<Pots>(lab);
		Assert.Equal(ePotas.Smallhealth, shown.getPotType());
		Drag(shown.gameObject, _pet.gameObject);
		Assert.Equal(0.7f, Configuration.Instance.getHealth(), 3);
		Assert.Equal(0f, MyStore.Instance.getPotas(ePotas.Smallhealth).Quantity);
		Engine.Run(2);
		Assert.Equal(ePotas.Energy, Shown<Pots>(lab).getPotType());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HallPlaysTheRecordedVoiceRaisedAndShowsThePlantAndBackground()
	{
		PlayerPrefs.SetInt("HallTuto", 1);
		PlayerPrefs.SetInt("HallBack", (int)eBackground.Background5);
		MyStore.ProductPlant first = new MyStore.ProductPlant("plant1", "", "Plant", "", 1f);
		MyStore.ProductPlant second = new MyStore.ProductPlant("plant2", "", "Plant", "", 1f);
		second._plantType = ePlant.Plant2;
		second.Equipped = true;
		Home(eScene.hall, "m_plants", new[] { first, second });
		Set(_prefabs, "Plants", new[] { Prefab<Plant>("Plant1").gameObject, Prefab<Plant>("Plant2", "_plantType", ePlant.Plant2).gameObject });
		GameObject mic = Button("Microphone", 2f, -3f);
		mic.AddComponent<Animator>();
		Hall hall = Room<Hall>("btn_microphone", mic, "_plantPosition", At("PlantPlace", -2f, 0f).transform);
		Engine.Run(1);
		Assert.Equal(ePlant.Plant2, hall.GetComponentInChildren<Plant>().getPlantType());
		Assert.Same(_prefabs.getBackground(eBackground.Background5).GetComponent<Background>().getSprite().sprite, Get<SpriteRenderer>(hall, "_background").sprite);

		Engine.SetTouches(new Touch { position = OnScreen(mic), phase = TouchPhase.Began });
		Engine.Frame();
		Assert.True(Microphone.IsRecording(null));
		Engine.SetTouches(new Touch { position = OnScreen(mic), phase = TouchPhase.Ended });
		Engine.Frame();
		AudioSource voice = hall.GetComponent<AudioSource>();
		Assert.False(Microphone.IsRecording(null));
		Assert.Equal(100f, voice.clip.length);
		Assert.Equal(1.4f, voice.pitch);
		Assert.True(voice.isPlaying);
		Assert.True(mic.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MicOff"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SettingsChangeSoundNotificationsAndLanguageAndShowTheTutorialAgain()
	{
		PlayerPrefs.SetInt("KitTuto", 1);
		PlayerPrefs.SetInt("Room", (int)eScene.kitchen);
		Home(eScene.kitchen);
		Kitchen kitchen = Prefab<Kitchen>("Kitchen");
		Set(kitchen.gameObject.AddComponent<Room>(), "_roomType", eScene.kitchen);
		Fill(Get<GameObject>(kitchen, "_Tutorial").AddComponent<Tutorial>());
		Set(Get<GameObject>(kitchen, "_Tutorial").GetComponent<Tutorial>(), "id_textTitle", "Tuto_KitchenTitle");
		Set(_prefabs, "Rooms", new[] { kitchen.gameObject });
		HandlerScene handler = new GameObject("Handler").AddComponent<HandlerScene>();
		handler.setPrefabs(_prefabs);
		// The HUD only hands the menu the room it is over; the HUD's own work is not this job's.
		GuiHud hud = new GameObject("Gui").AddComponent<GuiHud>();
		hud.enabled = false;
		hud.setHandlerScene(handler);
		ConfigurationMenu menu = Room<ConfigurationMenu>("btn_tutorial", Button("Tutorial", -2.5f, 4f), "btn_soundOn", Button("SoundOn", -1.2f, 4f),
			"btn_NotificationOn", Button("NotificationOn", 0.2f, 4f), "btn_language", Button("Language", 1.6f, 4f));
		menu.transform.SetParent(hud.transform, true);
		Engine.Run(1);
		GameObject tutorial = Get<GameObject>(Object.FindObjectOfType<Kitchen>(), "_Tutorial");
		Assert.False(tutorial.activeSelf);

		menu.setVisibleMenu();
		Tap(_cam, Get<GameObject>(menu, "btn_soundOn"));
		Tap(_cam, Get<GameObject>(menu, "btn_NotificationOn"));
		Tap(_cam, Get<GameObject>(menu, "btn_language"));
		Assert.False(_ads.notificationsActive);
		Assert.True(Get<GameObject>(menu, "_flagEs").activeSelf);
		Tap(_cam, Get<GameObject>(menu, "btn_tutorial"));
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(tutorial.activeSelf);
		Assert.Equal("Cocina", Get<TextMesh>(tutorial.GetComponent<Tutorial>(), "_textTitle").text);

		Assert.Empty(Engine.Errors);
		Application.Quit();
		Restart();
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Notification", 1));
		Assert.Equal("es", PlayerPrefs.GetString("defaultLanguage"));
	}

	// ---- the home scene's placeholders ----

	/// <summary>The ad bridge, a camera, the store with the products given (field name, array),
	/// the prefab list, the game object and a pet standing at (0, -1) in the room given.</summary>
	void Home(eScene scene, params object[] catalog)
	{
		Configuration.Instance.setScene(scene);
		Configuration.Instance.reductFat(1f);
		Configuration.Instance.setMoveEyes(true);
		MyStore store = new GameObject("Store").AddComponent<MyStore>();
		for (int i = 0; i < catalog.Length; i += 2)
			Set(store, (string)catalog[i], catalog[i + 1]);
		Set(store, "currencies", new[] { new Market.Currency("coin", 100f, "Coins") });
		_ads = new ISAds();
		AndroidJavaClass.Register("com.norrirex.ISAds", _ads);
		new GameObject("BxAds").AddComponent<BxLib.BxAds.BxAds>();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		_cam = cam.AddComponent<Camera>();

		_prefabs = Engine.Prefab("Prefabs").AddComponent<PrefabsList>();
		GameObject[] backgrounds = new GameObject[5];
		for (int i = 0; i < backgrounds.Length; i++)
		{
			backgrounds[i] = Prefab<Background>("Background" + i, "_backgroundType", (eBackground)i).gameObject;
			Get<SpriteRenderer>(backgrounds[i].GetComponent<Background>(), "_sprite").sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
		}
		Set(_prefabs, "Backgrounds", backgrounds);
		foreach (string list in new[] { "FoodPrefabs", "PotasPrefabs", "SoapPrefabs", "ShowerPrefabs", "LampPrefabs", "PlantPrefabs", "BackgroundsPrefabs", "RoomPrefabs" })
			Engine.Resources[list] = _prefabs.gameObject;

		VirtualPetGame game = new GameObject("Game").AddComponent<VirtualPetGame>();
		game.gameObject.AddComponent<AudioSource>();
		game.setPrefabs(_prefabs);
		GameObject pet = At("Pet", 0f, -1f);
		pet.tag = "Pet";
		pet.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
		_pet = pet.AddComponent<VirtualPet>();
		Set(_pet, "_animator", pet.AddComponent<Animator>());
		GameObject mouth = At("Mouth", 0f, -1f);
		mouth.transform.SetParent(pet.transform, true);
		Set(_pet, "_mouth", Fill(mouth.AddComponent<Mouth>()));
		Fill(_pet).gameObject.AddComponent<AudioSource>();
		game.setPet(_pet);
	}

	static MyStore.ProductFood Food(eFoods type, eFoodsClass kind, float quantity)
	{
		MyStore.ProductFood food = new MyStore.ProductFood(type.ToString(), "", type.ToString(), "", quantity);
		food._foodType = type;
		food._foodClass = kind;
		return food;
	}

	static MyStore.ProductPotas Potion(ePotas type, float price, float quantity)
	{
		MyStore.ProductPotas potion = new MyStore.ProductPotas(type.ToString(), "", type.ToString(), "", quantity);
		potion._potaType = type;
		potion.Price = price;
		return potion;
	}

	/// <summary>The room component on a scene object, its fields given as (name, value) pairs and
	/// the rest filled with blank placeholders.</summary>
	static T Room<T>(params object[] fields) where T : MonoBehaviour
	{
		T room = new GameObject(typeof(T).Name).AddComponent<T>();
		room.gameObject.AddComponent<AudioSource>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			object value = fields[i + 1];
			if (value is GameObject)
				((GameObject)value).transform.SetParent(room.transform, true);
			else if (value is Transform)
				((Transform)value).SetParent(room.transform, true);
			Set(room, (string)fields[i], value);
		}
		return Fill(room);
	}

	/// <summary>A prefab asset with the component, its fields given as (name, value) pairs and the
	/// rest filled with blank placeholders.</summary>
	static T Prefab<T>(string name, params object[] fields) where T : Component
	{
		T c = Engine.Prefab(name).AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
			Set(c, (string)fields[i], fields[i + 1]);
		return Fill(c);
	}

	/// <summary>Gives each unset serialized GameObject, Transform and engine component field a
	/// child object of its own.</summary>
	static T Fill<T>(T c) where T : Component
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				bool engineType = ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && ft.Namespace == "UnityEngine" && !ft.IsAbstract);
				if (!engineType || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || (Object)f.GetValue(c) != null)
					continue;
				GameObject go = new GameObject(f.Name);
				go.transform.SetParent(c.transform, false);
				if (ft == typeof(GameObject))
					f.SetValue(c, go.AddComponent<Animator>().gameObject);
				else if (ft == typeof(Transform))
					f.SetValue(c, go.AddComponent<SpriteRenderer>().transform);
				else
					f.SetValue(c, go.AddComponent(ft));
			}
		return c;
	}

	/// <summary>A prefab that a finger can pick up: tagged, with a collider and its sound.</summary>
	static GameObject Draggable(Component c, string tag)
	{
		c.tag = tag;
		c.gameObject.AddComponent<BoxCollider2D>();
		c.gameObject.AddComponent<AudioSource>();
		return c.gameObject;
	}

	static GameObject At(string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		return go;
	}

	static GameObject Button(string name, float x, float y)
	{
		GameObject go = At(name, x, y);
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	/// <summary>The one active child of the room that has the component.</summary>
	static T Shown<T>(Component room) where T : Component
	{
		T[] shown = room.GetComponentsInChildren<T>();
		Assert.Single(shown);
		return shown[0];
	}

	Vector2 OnScreen(GameObject go)
	{
		Vector3 p = _cam.WorldToScreenPoint(go.transform.position);
		return new Vector2(p.x, p.y);
	}

	/// <summary>The mouse pressed on the object, held over the target for some frames and released
	/// there.</summary>
	void Drag(GameObject go, GameObject target, int frames = 1)
	{
		Engine.SetMouse(OnScreen(go), true);
		Engine.Frame();
		Vector2 over = OnScreen(target);
		Engine.SetMouse(over, true);
		Engine.Run(frames);
		Engine.SetMouse(over, false);
		Engine.Frame();
	}
}
