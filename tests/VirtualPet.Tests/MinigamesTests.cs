/*
 * Drives three minigames end to end on a scene built by hand. Each test creates the manager, menu,
 * in-game HUD and pet objects and wires their fields through Fill and Set. It then taps Play and
 * plays until a game-over condition. Finally it checks the saved best score, the Escape back to
 * SceneIngame, and the coin, fun and experience rewards. Fill gives every GameObject, TextMesh,
 * Transform or Animator field still left null a placeholder, so the scripts run without a real
 * scene. Tap spreads button colliders apart using the _buttons counter, which xUnit starts at zero
 * for each test because it builds a new instance per test.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MinigamesTests : EngineTest
{
	/// <summary>
	/// Counts the buttons Tap has given a collider. Each new one is placed one unit lower, starting
	/// at y = 4, so the 0.5-unit colliders never overlap: the first at 4, the second at 3, and so
	/// on.
	/// </summary>
	int _buttons;

	/// <summary>
	/// Sets up what every test here shares before building its own game: the ad plugin registered
	/// with the Java class bridge, the ads component with a language, a store with a single coin
	/// currency, and a main camera 10 units back from z = 0.
	/// </summary>
	public MinigamesTests()
	{
		AndroidJavaClass.Register("com.norrirex.ISAds", new ISAds());
		new GameObject("BxAds").AddComponent<BxLib.BxAds.BxAds>().SetApplicationLanguage("en");
		GameObject store = new GameObject("Store");
		store.AddComponent<Market.StoragePlayerPrefs>();
		Set(store.AddComponent<MyStore>(), "currencies", new Market.Currency[] { new Market.Currency("coin", 0f, "Coins") });
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -10f);
		// Fun starts at 0, so each test's final getFun is exactly what its game paid.
		Configuration.Instance.setFun(0f);
	}

	[Fact]
	public void FoodDropScoresEndsOnMissesOrABadItemSavesTheBestAndPaysThePet()
	{
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.gameObject.AddComponent<AudioSource>();
		GameObject hud = new GameObject("HUD");
		MinigameMenu menu = hud.AddComponent<MinigameMenu>();
		FoodSpawner spawner = new GameObject("Spawner").AddComponent<FoodSpawner>();
		CharacterMovement pet = Pet<CharacterMovement>();
		MinigameInGameHud ingame = new GameObject("InGameHud").AddComponent<MinigameInGameHud>();
		FoodDeleter floor = new GameObject("Floor").AddComponent<FoodDeleter>();
		// With scoreToFun 4, the two rounds below score 1 and then 3, and their total of 4 gives
		// the fun of 1 asserted at the end.
		Fill(manager, "_hud", hud, "_spawner", spawner, "Pet", pet.gameObject, "_ingameHud", ingame.gameObject, "scoreToExp", 1, "scoreToFun", 4f, "scoreToFat", 4f);
		Fill(menu, "_manager", manager, "Length", 100);
		Fill(pet, "_manager", manager);
		Fill(ingame, "_manager", manager);
		Fill(floor, "_manager", manager);
		// Falling gives each prefab its tag and a one-sprite list in the named field.
		spawner.food = new GameObject[] { Falling<FoodMovement>("Food", "foods") };
		spawner.badFood = new GameObject[] { Falling<BadFoodMovement>("Finish", "badFoods") };
		Set(spawner, "_manager", manager);

		// One frame runs before the first tap.
		Engine.Frame();
		Tap(menu, "btn_play");
		Assert.True(pet.gameObject.activeSelf);
		// Allows up to 100 frames for the spawner to drop its first food.
		Assert.True(Engine.RunUntil(() => GameObject.FindGameObjectsWithTag("Food").Length > 0, 100));
		// Eating the spawned food scores a point, then eating a fresh bad item ends the round with
		// cause 2.
		Engine.Touch(pet.gameObject, "OnTriggerEnter2D", GameObject.FindGameObjectWithTag("Food").GetComponent<Collider2D>());
		Engine.Touch(pet.gameObject, "OnTriggerEnter2D", Drop(spawner.badFood[0]));
		Assert.Equal(2, manager.GetGameOverCause());
		Assert.Equal("Your pet ate a bad thing!", Text(menu, "_GameOverDescription"));

		Engine.Run(30);
		Tap(menu, "btn_playGO");
		// Three foods eaten give this round a score of 3, which is the best saved below.
		for (int i = 0; i < 3; i++)
			Engine.Touch(pet.gameObject, "OnTriggerEnter2D", Drop(spawner.food[0]));
		// Each food hitting the floor is a miss. The game must still be running before each one,
		// so the round ends exactly at the GetMaxMissed-th miss, with cause 1.
		for (int i = 0; i < manager.GetMaxMissed(); i++)
		{
			Assert.False(manager.getPaused());
			Engine.Touch(floor.gameObject, "OnCollisionEnter2D", new Collision2D(Drop(spawner.food[0])));
		}
		Assert.Equal(1, manager.GetGameOverCause());
		Assert.Equal("You missed too much food!", Text(menu, "_GameOverDescription"));
		// The best is the higher single round, 3, and not the total of 4.
		Assert.Equal(3, PlayerPrefs.GetInt("FoodDropBest"));
		Assert.True(Engine.RunUntil(() => Get<GameObject>(manager, "_gameOverButtons").activeSelf, 60));

		// Escape from the game-over screen loads SceneIngame, where the rewards are read.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("SceneIngame", Application.loadedLevelName);
		Assert.Equal(1f, MyStore.Instance.FindCurrency("coin").Stock);
		Assert.Equal(1f, Configuration.Instance.getFun());
		Assert.Equal(4 + 25 + 75, PlayerPrefs.GetInt("exp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PetFallScoresEndsOnTooManyHitsSavesTheBestAndPaysThePet()
	{
		Camera.main.gameObject.AddComponent<ShakeCamera>();
		PouFall manager = new GameObject("PouFall").AddComponent<PouFall>();
		manager.gameObject.AddComponent<AudioSource>();
		PetFallMenu menu = new GameObject("HUD").AddComponent<PetFallMenu>();
		PetFalInGameHud ingame = new GameObject("InGameHud").AddComponent<PetFalInGameHud>();
		PetPouFall pet = Pet<PetPouFall>();
		GameObject coin = Engine.Prefab("Coin");
		coin.AddComponent<BoxCollider2D>();
		Set(coin.AddComponent<CoinPouFall>(), "_Sprite", coin.AddComponent<SpriteRenderer>());
		GameObject obstacle = Engine.Prefab("Obstacle");
		obstacle.tag = "Finish";
		obstacle.AddComponent<AudioSource>();
		obstacle.AddComponent<BoxCollider2D>();
		// The coin is a child of the obstacle prefab, so each spawned obstacle carries its own
		// coin, found later with GetComponentInChildren.
		coin.transform.SetParent(obstacle.transform, false);
		Fill(obstacle.AddComponent<ObstaclePouFall>(), "_Sprite", obstacle.AddComponent<SpriteRenderer>(), "_coin", coin);
		GameObject spawner = Engine.Prefab("ObstacleSpowner");
		GameObject god = Engine.Prefab("ObstaclesGod");
		god.transform.SetParent(spawner.transform, false);
		Fill(spawner.AddComponent<ObstacleSpownerPouFall>(), "_obstacles", new GameObject[] { obstacle }, "ObstaclesGod", god, "_velocity", 9f);
		Fill(manager, "_hud", menu.gameObject, "_ingameHud", ingame.gameObject, "Pet", pet.gameObject, "ObstacleSpowner", spawner, "coinProbability", 100, "scoreToExp", 1, "scoreToFun", 100f, "scoreToFat", 100f);
		Fill(menu, "_manager", manager, "Length", 100);
		Fill(ingame, "_manager", manager);
		Fill(pet, "_PouFall", manager);

		Engine.Frame();
		Tap(menu, "btn_play");
		// Plays for up to 300 frames until a point is scored and more obstacles exist than
		// maxHits. The loop below can then hit a different obstacle each time.
		Assert.True(Engine.RunUntil(() => manager.getScore() > 0 && UnityEngine.Object.FindObjectsOfType<ObstaclePouFall>().Length > manager.maxHits, 300));
		ObstaclePouFall[] obstacles = UnityEngine.Object.FindObjectsOfType<ObstaclePouFall>();
		// Taking the first obstacle's coin gives the one coin asserted after Escape.
		Engine.Touch(obstacles[0].GetComponentInChildren<CoinPouFall>().gameObject, "OnTriggerEnter2D", pet.GetComponent<Collider2D>());
		// Every obstacle touch is a hit. The game keeps running through the first maxHits - 1 hits
		// and is paused after the last.
		for (int i = 0; i < manager.maxHits; i++)
		{
			Assert.False(manager.getPaused());
			Engine.Touch(obstacles[i].gameObject, "OnTriggerEnter2D", pet.GetComponent<Collider2D>());
		}
		int score = manager.getScore();
		Assert.True(manager.getPaused());
		Assert.Equal(score, PlayerPrefs.GetInt("PetFallBest"));
		Assert.True(Engine.RunUntil(() => Get<GameObject>(manager, "_gameOverButtons").activeSelf, 60));
		// Game over removes every obstacle.
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ObstaclePouFall>());

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("SceneIngame", Application.loadedLevelName);
		Assert.Equal(1f, MyStore.Instance.FindCurrency("coin").Stock);
		// Fun equals the final score divided by scoreToFun 100, to four decimals.
		Assert.Equal(score / 100f, Configuration.Instance.getFun(), 4);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SimonpetShowsTheSequenceJudgesTheTapsGrowsItEndsOnAWrongTapAndPaysThePet()
	{
		SPGameManager manager = new GameObject("SPGameManager").AddComponent<SPGameManager>();
		manager.gameObject.AddComponent<AudioSource>();
		BRADADEX.MemoPet.SPMinigameMenu menu = new GameObject("HUD").AddComponent<BRADADEX.MemoPet.SPMinigameMenu>();
		SimonIngameHud ingame = new GameObject("InGameHud").AddComponent<SimonIngameHud>();
		GameObject board = Engine.Prefab("SimonBoard");
		board.AddComponent<AudioSource>();
		SimonManager simon = board.AddComponent<SimonManager>();
		string[] colors = { "Red", "Green", "Yellow", "Blue" };
		PetSimon[] pets = new PetSimon[4];
		GameObject[] lights = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject pet = Engine.Prefab(colors[i]);
			pet.transform.SetParent(board.transform, false);
			// Lays the four pets out two by two: Red at (-2,-2), Green at (2,-2), Yellow at
			// (-2,-4) and Blue at (2,-4).
			pet.transform.localPosition = new Vector3(i % 2 == 0 ? -2f : 2f, i < 2 ? -2f : -4f, 0f);
			pet.AddComponent<AudioSource>();
			pet.AddComponent<BoxCollider2D>();
			pets[i] = pet.AddComponent<PetSimon>();
			Set(pets[i], "simon", simon);
			lights[i] = Engine.Prefab(colors[i] + "On");
			lights[i].transform.SetParent(board.transform, false);
			lights[i].SetActive(false);
		}
		Fill(simon, "Pets", pets, "PetsOn", lights);
		Fill(manager, "_hud", menu.gameObject, "_ingameHud", ingame.gameObject, "SimonBoard", board, "scoreToExp", 1, "scoreToFun", 100f, "scoreToFat", 100f);
		Fill(menu, "_manager", manager, "Length", 100);
		Fill(ingame, "_manager", manager);

		Engine.Frame();
		Tap(menu, "btn_play");
		Engine.Frame();
		// The SimonManager is looked up again after Play, and its sequence list is read. The same
		// list object is later seen to grow to five.
		simon = UnityEngine.Object.FindObjectOfType<SimonManager>();
		System.Collections.Generic.List<int> sequence = Get<System.Collections.Generic.List<int>>(simon, "secuence");
		Assert.Equal(4, sequence.Count);
		System.Collections.Generic.List<int> shown = new System.Collections.Generic.List<int>();
		lights = Get<GameObject[]>(simon, "PetsOn");
		// Records a color only when a light comes on after a frame with none lit, so each step of
		// the sequence is counted once. Stops when the board waits for input.
		int last = -1;
		Assert.True(Engine.RunUntil(() =>
		{
			int lit = Array.FindIndex(lights, l => l.activeSelf);
			if (lit >= 0 && last < 0)
				shown.Add(lit);
			last = lit;
			return simon.IsWaiting();
		}, 300));
		Assert.Equal(sequence, shown);

		pets = Get<PetSimon[]>(simon, "Pets");
		// ToArray copies the sequence because the game extends this same list while it is being
		// tapped. Each correct press scores one point, 4 in all.
		foreach (int color in sequence.ToArray())
			Press(Camera.main, pets[color].gameObject, TouchPhase.Began);
		Assert.Equal(4, manager.getScore());
		Assert.True(Engine.RunUntil(() => simon.IsWaiting(), 300));
		Assert.Equal(5, sequence.Count);

		// The color after the first one, wrapping 3 back to 0, is always wrong, so this press ends
		// the game.
		Press(Camera.main, pets[(sequence[0] + 1) % 4].gameObject, TouchPhase.Began);
		Assert.True(manager.getGameOver());
		Assert.True(Engine.RunUntil(() => manager.getPaused(), 120));
		Assert.True(Engine.RunUntil(() => Get<GameObject>(manager, "_gameOverButtons").activeSelf, 60));
		Assert.Equal(4, PlayerPrefs.GetInt("SimonPetBest"));
		// Unity's overloaded == reports the destroyed SimonManager as null.
		Assert.True(simon == null);

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("SceneIngame", Application.loadedLevelName);
		Assert.Equal(1f, MyStore.Instance.FindCurrency("coin").Stock);
		// 4 points divided by scoreToFun 100 give a fun of 0.04.
		Assert.Equal(0.04f, Configuration.Instance.getFun(), 4);
		Assert.Empty(Engine.Errors);
	}

	// ---- placeholders for the scene's objects ----

	static T Pet<T>() where T : Component
	{
		GameObject pet = new GameObject("Pet");
		pet.tag = "Pet";
		pet.AddComponent<AudioSource>();
		pet.AddComponent<Animator>();
		pet.AddComponent<BoxCollider2D>();
		T script = pet.AddComponent<T>();
		// The pet script gets an empty PrefabsList in _prefabs.
		Set(script, "_prefabs", new GameObject("Prefabs").AddComponent<PrefabsList>());
		return script;
	}

	static GameObject Falling<T>(string tag, string sprites) where T : Component
	{
		GameObject prefab = Engine.Prefab(tag);
		prefab.tag = tag;
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<BoxCollider2D>();
		Set(prefab.AddComponent<T>(), sprites, new Sprite[] { Sprite.Create(null, new Rect(0f, 0f, 1f, 1f), Vector2.zero) });
		return prefab;
	}

	static Collider2D Drop(GameObject prefab)
	{
		// Each call instantiates a new copy of the prefab and returns its collider, so every touch
		// uses a fresh object.
		return ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<Collider2D>();
	}

	/// <summary>Ends a touch on the button a menu holds in the field, as a tap on the screen.</summary>
	void Tap(Component menu, string field)
	{
		GameObject button = Get<GameObject>(menu, field);
		// A button only gets a collider and a position the first time it is tapped. Later taps
		// reuse that spot.
		if (button.GetComponent<BoxCollider2D>() == null)
		{
			button.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
			button.transform.position = new Vector3(0f, 4f - _buttons++, 0f);
		}
		Press(Camera.main, button, TouchPhase.Ended);
	}

	static string Text(Component c, string field)
	{
		return Get<TextMesh>(c, field).text;
	}

	/// <summary>Sets the named fields, then gives every other scene reference of the script (objects,
	/// texts, positions) a blank placeholder, as the scene would.</summary>
	static void Fill(Component script, params object[] pairs)
	{
		// Arguments come as name, value pairs, so their count must be even.
		for (int i = 0; i < pairs.Length; i += 2)
			Set(script, (string)pairs[i], pairs[i + 1]);
		// Walks from the script's own class up to, but not including, MonoBehaviour. Taking only
		// each class's declared fields visits each field once.
		for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// A field already holding a live Unity object, including one just set from a pair,
				// is kept. Non-Unity values count as empty here, but none of the type checks below
				// match them.
				if (f.GetValue(script) as UnityEngine.Object != null)
					continue;
				if (f.FieldType == typeof(GameObject))
					f.SetValue(script, new GameObject(f.Name));
				else if (f.FieldType == typeof(TextMesh))
					f.SetValue(script, new GameObject(f.Name).AddComponent<TextMesh>());
				else if (f.FieldType == typeof(Transform))
				{
					// The Transform placeholder carries a SpriteRenderer, so code that reads a
					// sprite through the position finds one.
					GameObject slot = new GameObject(f.Name);
					slot.AddComponent<SpriteRenderer>();
					f.SetValue(script, slot.transform);
				}
				else if (f.FieldType == typeof(Animator))
					f.SetValue(script, script.gameObject.GetComponent<Animator>());
			}
	}
}
