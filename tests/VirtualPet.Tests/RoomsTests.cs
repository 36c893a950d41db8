using System;
using System.Reflection;
using Market;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RoomsTests : EngineTest
{
	[Fact]
	public void MoveBetweenRooms()
	{
		Home();
		Engine.Run(2);
		HandlerScene rooms = Object.FindObjectOfType<HandlerScene>();
		GameObject next = Get<GameObject>(Object.FindObjectOfType<GuiHud>(), "btn_next");
		Assert.Equal(eScene.hall, RoomOf(rooms));
		foreach (eScene room in new[] { eScene.kitchen, eScene.bathroom, eScene.lab, eScene.playroom, eScene.bedroom, eScene.hall })
		{
			Tap(Camera.main, next);
			Engine.Run(30);
			Assert.Equal(room, RoomOf(rooms));
		}
		foreach (eScene room in new[] { eScene.bedroom, eScene.playroom, eScene.lab, eScene.bathroom, eScene.kitchen, eScene.hall })
		{
			Swipe(400f, 200f);
			Engine.Run(30);
			Assert.Equal(room, RoomOf(rooms));
		}
		Assert.Single(Object.FindObjectsOfType<Room>());
		Assert.Equal(0f, rooms.getActualRoom().transform.position.x);
		Assert.Single(Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "PopupLoginFacebook(Clone)"));
		Assert.Empty(Engine.Errors);

		Swipe(200f, 400f);
		Engine.Run(30);
		Application.Quit();
		Restart();
		Home();
		Engine.Run(2);
		Assert.Equal(eScene.kitchen, RoomOf(Object.FindObjectOfType<HandlerScene>()));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Playroom()
	{
		PlayerPrefs.SetInt("Room", (int)eScene.playroom);
		Home();
		Engine.Run(2);
		Ball ball = Object.FindObjectOfType<Ball>();
		Configuration.Instance.setFun(0.5f);
		Press(Camera.main, ball.gameObject, TouchPhase.Began);
		Assert.True(ball.GetComponent<SpringJoint2D>().enabled);
		Press(Camera.main, ball.gameObject, TouchPhase.Ended);
		Engine.Touch(ball.gameObject, "OnCollisionEnter2D", new Collision2D(null));
		Assert.Equal(0.56f, Configuration.Instance.getFun(), 3);

		Tap(Camera.main, Get<GameObject>(Object.FindObjectOfType<Playroom>(), "btn_minigamesMenu"));
		Engine.Run(2);
		MinigamesGUI menu = Object.FindObjectOfType<MinigamesGUI>();
		btn_minigames memotest = Array.Find(Object.FindObjectsOfType<btn_minigames>(), b => b.getMinigame() == eGames.Memotest);
		GameObject play = Get<GameObject>(memotest, "BtnCollider");
		GameObject popup = Get<GameObject>(menu, "_popupEnergy");
		Configuration.Instance.setEnergy(0.05f);
		Tap(Camera.main, play);
		Assert.True(popup.activeSelf);
		Tap(Camera.main, Get<GameObject>(popup.GetComponent<PopupEnergy>(), "BtnCollider"));
		Assert.False(popup.activeSelf);
		Assert.Equal("", Application.loadedLevelName);

		Configuration.Instance.setEnergy(0.8f);
		Tap(Camera.main, play);
		Assert.Equal("MemoPet", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstEntry"));
		Assert.Empty(Engine.Errors);
	}

	static eScene RoomOf(HandlerScene rooms)
	{
		return rooms.getActualRoom().GetComponent<Room>().getRoomType();
	}

	static void Swipe(float fromX, float toX)
	{
		Engine.SetTouches(new Touch { position = new Vector2(fromX, 400f), phase = TouchPhase.Began });
		Engine.Frame();
		Engine.SetTouches(new Touch { position = new Vector2(toX, 400f), phase = TouchPhase.Moved });
		Engine.Frame();
		Engine.SetTouches(new Touch { position = new Vector2(toX, 400f), phase = TouchPhase.Ended });
		Engine.Frame();
	}

	/// <summary>The home scene of a later launch (a new process: a fresh Configuration), with blank
	/// placeholders for the art: six rooms (the playroom with its own component), the pet, the HUD,
	/// the minigames menu with two minigame buttons, one ball and one background.</summary>
	static void Home()
	{
		typeof(Configuration).GetField("g_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		PlayerPrefs.SetInt("FirstEntry", 1);
		PlayerPrefs.SetInt("PlayTuto", 1);
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		new GameObject("Store Camera").AddComponent<Camera>();
		new GameObject("BxAds").AddComponent<BxLib.BxAds.BxAds>();
		new GameObject("FacebookManager").AddComponent<FacebookManager>();
		GameObject store = new GameObject("Store");
		store.AddComponent<StoragePlayerPrefs>();
		MyStore.ProductBalls equipped = new MyStore.ProductBalls("ball2", "", "Ball", "", 1f);
		equipped._ballsType = eBalls.Ball2;
		equipped.Equipped = true;
		MyStore myStore = store.AddComponent<MyStore>();
		Set(myStore, "m_balls", new[] { equipped });
		Set(myStore, "currencies", new[] { new Currency("coin", 0f, "Coins") });

		GameObject root = new GameObject("LoadGame");
		root.AddComponent<AudioSource>();
		VirtualPetGame game = root.AddComponent<VirtualPetGame>();
		root.AddComponent<HandlerScene>();
		PrefabsList prefabs = root.AddComponent<PrefabsList>();
		LoadGame load = root.AddComponent<LoadGame>();
		Set(load, "_prefabs", prefabs);
		Set(load, "_game", game);
		Set(prefabs, "_PopupFacebookLogin", Engine.Prefab("PopupLoginFacebook"));
		Set(prefabs, "Pet", Pet());
		Set(prefabs, "GUI", Hud());
		Set(prefabs, "MinigamesGUI", Minigames(prefabs));
		Set(prefabs, "MinigamesButtons", new[] { MinigameButton(eGames.FoodDrop), MinigameButton(eGames.Memotest) });

		GameObject[] rooms = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			rooms[i] = Engine.Prefab(((eScene)i).ToString());
			Set(rooms[i].AddComponent<Room>(), "_roomType", (eScene)i);
		}
		Playroom playroom = rooms[(int)eScene.playroom].AddComponent<Playroom>();
		Set(playroom, "_ballPosition", Child(rooms[3], "ballPosition", 0f, -3f).transform);
		Set(playroom, "btn_minigamesMenu", Button(rooms[3], "btn_minigamesMenu", -2f, -2f));
		Set(playroom, "btn_generalStore", Button(rooms[3], "btn_generalStore", 2f, -2f));
		Set(playroom, "_background", Child(rooms[3], "background", 0f, 0f).AddComponent<SpriteRenderer>());
		Set(playroom, "_Tutorial", Child(rooms[3], "tutorial", 0f, 0f));
		Engine.Resources["RoomPrefabs"] = List("Rooms", rooms);

		GameObject ball = Engine.Prefab("Ball");
		ball.tag = "Ball";
		Set(ball.AddComponent<Ball>(), "_ballType", eBalls.Ball2);
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<SpringJoint2D>();
		ball.AddComponent<DistanceJoint2D>();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<CircleCollider2D>();
		Engine.Resources["BallPrefabs"] = List("Balls", ball);

		GameObject background = Engine.Prefab("Background");
		Background art = background.AddComponent<Background>();
		Set(art, "_backgroundType", eBackground.Background6);
		Set(art, "_sprite", background.AddComponent<SpriteRenderer>());
		Engine.Resources["BackgroundsPrefabs"] = List("Backgrounds", background);
	}

	/// <summary>The pet's own life is not these jobs': its script stays off, with what the rooms call.</summary>
	static VirtualPet Pet()
	{
		GameObject pet = Engine.Prefab("Pet");
		VirtualPet script = pet.AddComponent<VirtualPet>();
		script.enabled = false;
		Set(script, "_animator", pet.AddComponent<Animator>());
		Set(script, "_aud", pet.AddComponent<AudioSource>());
		foreach (string eye in new[] { "_eyeLeft", "_eyeRight" })
		{
			Eyes eyes = Child(pet, eye, 0f, 0f).AddComponent<Eyes>();
			eyes.enabled = false;
			Set(script, eye, eyes);
		}
		return script;
	}

	static GuiHud Hud()
	{
		GameObject hud = Engine.Prefab("GUI");
		GuiHud gui = hud.AddComponent<GuiHud>();
		foreach (FieldInfo f in typeof(GuiHud).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (f.FieldType == typeof(GameObject))
				f.SetValue(gui, Child(hud, f.Name, 0f, 0f));
			else if (f.FieldType == typeof(TextMesh))
				f.SetValue(gui, Child(hud, f.Name, 0f, 0f).AddComponent<TextMesh>());
			else if (f.FieldType == typeof(Material))
				f.SetValue(gui, new Material((Shader)null));
			else if (f.FieldType == typeof(AnimationCurve))
				f.SetValue(gui, new AnimationCurve());
		}
		Get<GameObject>(gui, "menu_facebook").SetActive(false);
		Set(gui, "btn_next", Button(hud, "btn_next", 2.5f, -4f));
		Set(gui, "btn_back", Button(hud, "btn_back", -2.5f, -4f));
		return gui;
	}

	static GameObject Minigames(PrefabsList prefabs)
	{
		GameObject menu = Engine.Prefab("MinigamesGUI");
		MinigamesGUI gui = menu.AddComponent<MinigamesGUI>();
		Set(gui, "_prefabs", prefabs);
		Set(gui, "ButtonsContainer", Child(menu, "ButtonsContainer", 0f, 0f).transform);
		GameObject popup = Child(menu, "PopupEnergy", 0f, 0f);
		Set(popup.AddComponent<PopupEnergy>(), "BtnCollider", Button(popup, "BtnCollider", 0f, -1.5f));
		popup.SetActive(false);
		Set(gui, "_popupEnergy", popup);
		return menu;
	}

	static GameObject MinigameButton(eGames type)
	{
		GameObject button = Engine.Prefab(type.ToString());
		btn_minigames script = button.AddComponent<btn_minigames>();
		Set(script, "_minigameType", type);
		Set(script, "BtnCollider", Button(button, "BtnCollider", 0f, 0f));
		return button;
	}

	static GameObject List(string field, params GameObject[] items)
	{
		GameObject list = Engine.Prefab(field + "Prefabs");
		Set(list.AddComponent<PrefabsList>(), field, items);
		return list;
	}

	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0f);
		return child;
	}

	static GameObject Button(GameObject parent, string name, float x, float y)
	{
		GameObject button = Child(parent, name, x, y);
		button.AddComponent<BoxCollider2D>();
		return button;
	}
}
