/*
 * Builds each of the three minigame scenes from code, plays one round and checks what it pays.
 * Services sets up the ad fake, a store with 0 coins and the main camera. Scene and Hud add a
 * script and let Fill give its empty object fields placeholders. Stats sets the reward rates, and
 * Button, Under and Child place placeholders and give them colliders. Each test presses play,
 * scores through swipes, trigger touches or collisions, and ends the round. It then presses Escape
 * and checks that SceneIngame loaded with the expected coins, experience and best score. Set runs
 * after Fill so the test's own objects replace the blanks.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// PetSort, PetSwim and PetTumble, each played from its menu through its own game manager.
/// </summary>
public class Minigames2Tests : EngineTest
{
	[Fact]
	public void PetSortRightSwipesScoreWrongOnesCostTwoSecondsAndTimeOutEndsTheRound()
	{
		Services();
		PSGameManager manager = Scene<PSGameManager>("GameManager");
		// With one experience per point, the final exp check of 4 + 100 counts the score of 4.
		Stats(manager);
		GameObject card = Engine.Prefab("Card");
		card.AddComponent<BoxCollider2D>();
		card.AddComponent<Animator>();
		GameObject face = Engine.Prefab("Face");
		face.transform.SetParent(card.transform);
		face.AddComponent<SpriteRenderer>();
		PSCardSprite sprite = face.AddComponent<PSCardSprite>();
		// The six sprite slots stay empty; the test tells cards apart by GetID instead.
		sprite.foods = new Sprite[6];
		Set(card.AddComponent<PSCard>(), "cardSprite", sprite);
		GameObject board = Engine.Prefab("Board");
		board.AddComponent<AudioSource>();
		Set(board.AddComponent<PSBoardManager>(), "card", card.GetComponent<PSCard>());
		Set(manager, "Gameboard", board.GetComponent<PSBoardManager>());
		Material timeLine = new Material((Shader)null);
		PSProgress progress = new GameObject("Progress").AddComponent<PSProgress>();
		Set(progress, "_TimeLine", timeLine);
		Set(progress, "_Manager", manager);
		Set(Hud<PSMinigameInGameHud>(manager), "_manager", manager);
		PSMinigameMenu menu = Scene<PSMinigameMenu>("Menu");
		Set(menu, "_manager", manager);
		Engine.Frame();

		Press(Camera.main, Button(menu, "btn_play"), TouchPhase.Ended);
		Engine.Run(50);
		PSCard first = Object.FindObjectsOfType<PSCard>()[0];
		// side is 1 when the first card is playing moveleft and 2 otherwise, and lastId is that
		// card's id. Its move counts as a swipe, since the score then reads 1.
		int side = first.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("moveleft") ? 1 : 2, lastId = first.GetID();
		// The end of its move animation removes the card, as the clip's event does, and lets touches in.
		first.SendMessage("DestroyCard");
		Engine.Frame();
		Assert.Equal(1, manager.getScore());

		for (int i = 0; i < 3; i++)
		{
			PSCard front = Front();
			// A card with the same id as the last one goes to the same side, and a card with a
			// different id goes to the other side. 3 - side turns 1 into 2 and 2 into 1.
			int right = front.GetID() == lastId ? side : 3 - side;
			// Scaled by 60, the clock loses 2/30 over the swipe's two frames and gains 0.2 for a
			// right card. For example, 30 becomes 30.1333.
			float before = manager.getActualTime() * 60f;
			Swipe(front, right);
			Assert.Equal(before - 2f / 30f + 0.2f, manager.getActualTime() * 60f, 3);
			side = right;
			lastId = front.GetID();
		}
		Assert.Equal(4, manager.getScore());
		PSCard wrong = Front();
		float left = manager.getActualTime() * 60f;
		// A swipe to the wrong side loses 2 on top of the two frames, so 30 would become 27.9333,
		// and the score stays at 4.
		Swipe(wrong, wrong.GetID() == lastId ? 3 - side : side);
		Assert.Equal(left - 2f / 30f - 2f, manager.getActualTime() * 60f, 3);
		Assert.Equal(4, manager.getScore());
		Engine.Frame();
		// One frame later the time-line material's _Width equals getActualTime, without the
		// scaling by 60.
		Assert.Equal(manager.getActualTime(), timeLine.GetFloat("_Width"), 3);

		// Frames run, up to 200, until the board manager is destroyed, which marks the end of the
		// round.
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<PSBoardManager>() == null, 200, 0.5f));
		Assert.Equal(4, PlayerPrefs.GetInt("PetSortBest"));
		Engine.Run(20);
		Assert.True(Get<GameObject>(manager, "_gameOverButtons").activeSelf);

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("SceneIngame", Application.loadedLevelName);
		Assert.Equal(1f, MyStore.Instance.FindCurrency("coin").Stock);
		Assert.Equal(4 + 100, PlayerPrefs.GetInt("exp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PetSwimScoresEachGapAndACrashEndsTheRound()
	{
		// Services returns the camera, which is then put under the rig so it moves along with
		// SWCamera.
		GameObject camera = Services();
		GameObject pet = new GameObject("Pet");
		pet.AddComponent<Rigidbody2D>();
		pet.AddComponent<Animator>();
		pet.AddComponent<AudioSource>();
		CharacterController swimmer = pet.AddComponent<CharacterController>();
		Fill(swimmer);
		// The upward impulse is 300. The first touch's velocity is 300 times fixedDeltaTime, for
		// example 6 when fixedDeltaTime is 0.02.
		Set(swimmer, "m_impulse", new Vector2(0f, 300f));
		Set(swimmer, "m_maxVelocity", new Vector2(5f, 10f));
		Set(swimmer, "hit", Engine.Prefab("Hit").AddComponent<hit>().gameObject);
		GameObject rig = new GameObject("CameraRig");
		rig.AddComponent<SWCamera>().Speed = 50f;
		camera.transform.SetParent(rig.transform);
		camera.AddComponent<ShakeCamera>();
		GameObject obstacle = Engine.Prefab("Obstacle");
		// Each spawned obstacle copies a trigger gap tagged Finish and a solid rock tagged Food,
		// which the test finds later by tag.
		Child(obstacle, "Gap", "Finish").isTrigger = true;
		Child(obstacle, "Rock", "Food");
		// The destroyer sits 20 units behind the rig and the spawner 10 ahead. Floors spawn at the
		// rig itself, with their own destroyer at -20.
		SWObstacleDestroyer destroyer = Under<SWObstacleDestroyer>(rig, -20f);
		SWObstacleSpawner spawner = Under<SWObstacleSpawner>(rig, 10f);
		Set(spawner, "_obstaclePrefab", obstacle);
		Set(spawner, "_obstacleKiller", destroyer);
		SWFloorSpawner floors = Under<SWFloorSpawner>(rig, 0f);
		Set(floors, "_floorPrefab", Engine.Prefab("Floor"));
		Set(floors, "_floorKiller", Under<SWFloorDestroyer>(rig, -20f));
		ScrollScript scroll = new GameObject("Backgrounds").AddComponent<ScrollScript>();
		Set(scroll, "pet", swimmer);
		SWGameManager manager = Scene<SWGameManager>("GameManager");
		Stats(manager);
		Set(manager, "dynamicBackgrounds", scroll);
		Set(manager, "_destroyer", destroyer);
		Set(manager, "Pet", pet);
		Set(swimmer, "_manager", manager);
		Set(swimmer, "_touchArea", Get<GameObject>(manager, "_touchArea"));
		// The touch area gets a 20 by 20 collider, large enough to cover the press made on the
		// pet.
		Get<GameObject>(manager, "_touchArea").AddComponent<BoxCollider2D>().size = new Vector2(20f, 20f);
		Set(Hud<SWMinigameInGameHud>(manager), "_manager", manager);
		SWMinigameMenu menu = Scene<SWMinigameMenu>("Menu");
		Set(menu, "_manager", manager);
		Engine.Frame();
		Assert.False(pet.activeSelf);

		Press(Camera.main, Button(menu, "btn_play"), TouchPhase.Ended);
		Assert.True(pet.activeSelf);
		Press(Camera.main, swimmer.gameObject, TouchPhase.Began);
		Assert.Equal(300f * Time.fixedDeltaTime, pet.GetComponent<Rigidbody2D>().velocity.y);
		// The pet is moved to x 20 and 5 frames are run; three gaps then exist, and entering each
		// one scores a point.
		pet.transform.position = new Vector3(20f, 0f, 0f);
		Engine.Run(5);
		GameObject[] gaps = GameObject.FindGameObjectsWithTag("Finish");
		Assert.Equal(3, gaps.Length);
		foreach (GameObject gap in gaps)
			Engine.Touch(pet, "OnTriggerEnter2D", gap.GetComponent<Collider2D>());
		Assert.Equal(3, manager.getScore());

		// Hitting a rock kills the swimmer. After 90 frames the game-over cause is 1 and the
		// obstacles are cleared.
		Engine.Touch(pet, "OnCollisionEnter2D", new Collision2D(GameObject.FindGameObjectsWithTag("Food")[0].GetComponent<Collider2D>()));
		Assert.Equal(CharacterState.Died, swimmer.State);
		Engine.Run(90);
		Assert.Equal(1, manager.GetGameOverCause());
		Assert.Empty(GameObject.FindGameObjectsWithTag("Finish"));
		Assert.Equal(3, PlayerPrefs.GetInt("PetSwimBest"));
		Assert.True(Get<GameObject>(manager, "_gameOverButtons").activeSelf);

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("SceneIngame", Application.loadedLevelName);
		Assert.Equal(1f, MyStore.Instance.FindCurrency("coin").Stock);
		// Three points at one experience each, plus 75.
		Assert.Equal(3 + 75, PlayerPrefs.GetInt("exp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PetTumbleScoresEachObstaclePassedAndHittingOneEndsTheRound()
	{
		GameObject camera = Services();
		new GameObject("StartSpawn").transform.position = new Vector3(0f, -6f, 0f);
		GameObject pet = new GameObject("Pet");
		pet.tag = "Pet";
		pet.AddComponent<Rigidbody2D>();
		Collider2D body = pet.AddComponent<CircleCollider2D>();
		Fill(pet.AddComponent<PetPT>());
		PTCamera scroll = camera.AddComponent<PTCamera>();
		scroll.Speed = 5f;
		GameObject obstacle = Engine.Prefab("Obstacle");
		obstacle.AddComponent<BoxCollider2D>().isTrigger = true;
		ObstaclePT obstaclePT = obstacle.AddComponent<ObstaclePT>();
		Set(obstaclePT, "_Sprite", obstacle.AddComponent<SpriteRenderer>());
		Set(obstaclePT, "leftStones", new[] { Child(obstacle, "LeftStone", "Finish").gameObject });
		Set(obstaclePT, "rigthStones", new[] { Child(obstacle, "RightStone", "Finish").gameObject });
		Collider2D coin = Child(obstacle, "Coin", "Untagged");
		Set(coin.gameObject.AddComponent<CoinPT>(), "_Sprite", coin.gameObject.AddComponent<SpriteRenderer>());
		GameObject spawner = Engine.Prefab("Spawner");
		spawner.transform.position = new Vector3(0f, -10f, 0f);
		GameObject killer = Engine.Prefab("Destroyer");
		killer.transform.SetParent(spawner.transform);
		killer.transform.localPosition = new Vector3(0f, 20f, 0f);
		ObstacleSpawnerPT spawnerPT = spawner.AddComponent<ObstacleSpawnerPT>();
		Set(spawnerPT, "_obstaclePrefab", obstacle);
		Set(spawnerPT, "_obstacleKiller", killer.AddComponent<PTObstacleDestroyer>());
		GameObject cloud = new GameObject("Cloud");
		Set(cloud.AddComponent<PTCloudController>(), "_velocity", 1f);
		camera.AddComponent<AudioSource>();
		// The manager and PTCamera share the camera object. Fill runs before Hud because Hud needs
		// the _ingameHud object that Fill creates.
		GameManagerPT manager = camera.AddComponent<GameManagerPT>();
		Fill(manager);
		Stats(manager);
		Set(manager, "_Pet", pet);
		Set(manager, "cameramovement", scroll);
		Set(manager, "_spawnerPrefab", spawner);
		PTInGameHud hud = Hud<PTInGameHud>(manager);
		Set(hud, "_manager", manager);
		PTMenu menu = Scene<PTMenu>("Menu");
		Set(menu, "_manager", manager);
		Set(menu, "Length", 30);
		Engine.Frame();

		Press(Camera.main, Button(menu, "btn_play"), TouchPhase.Ended);
		Engine.Run(10);
		// After 10 frames the camera has moved below y 0 and the cloud above it.
		Assert.True(camera.transform.position.y < 0f);
		Assert.True(cloud.transform.position.y > 0f);
		GameObject pause = Button(hud, "btn_pause"), resume = Button(menu, "btn_resume");
		// Button puts every button at (0, -4), so pause and resume are moved apart to x 3 and x -3
		// before either is pressed.
		pause.transform.position = new Vector3(3f, -4f, 0f);
		resume.transform.position = new Vector3(-3f, -4f, 0f);
		Press(Camera.main, pause, TouchPhase.Ended);
		float paused = camera.transform.position.y;
		Engine.Run(10);
		// The camera's height does not change while the game is paused.
		Assert.Equal(paused, camera.transform.position.y);
		Press(Camera.main, resume, TouchPhase.Ended);
		ObstaclePT[] obstacles = Object.FindObjectsOfType<ObstaclePT>();
		Assert.Equal(4, obstacles.Length);
		// A coin picked up before the third obstacle keeps the score's coin.
		Engine.Touch(obstacles[0].GetComponentInChildren<CoinPT>().gameObject, "OnTriggerEnter2D", body);
		// Entering the triggers of the first three obstacles scores 3.
		for (int i = 0; i < 3; i++)
			Engine.Touch(obstacles[i].gameObject, "OnTriggerEnter2D", body);
		Assert.Equal(3, manager.getScore());

		// Touching a left stone hides the pet and ends the round. Within 20 frames the obstacles
		// are cleared.
		Engine.Touch(pet, "OnTriggerEnter2D", Get<GameObject[]>(obstacles[3], "leftStones")[0].GetComponent<Collider2D>());
		Assert.False(pet.activeSelf);
		Engine.Run(20);
		Assert.Empty(Object.FindObjectsOfType<ObstaclePT>());
		Assert.Equal(3, PlayerPrefs.GetInt("PetTumbleBest"));
		Assert.True(Get<GameObject>(manager, "_gameOverButtons").activeSelf);

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("SceneIngame", Application.loadedLevelName);
		Assert.Equal(2f, MyStore.Instance.FindCurrency("coin").Stock);
		Assert.Equal(3 + 75, PlayerPrefs.GetInt("exp"));
		Assert.Empty(Engine.Errors);
	}

	static PSCard Front()
	{
		// The front card is the first one found with its 2D collider enabled. Returns null when no
		// card has one enabled.
		foreach (PSCard c in Object.FindObjectsOfType<PSCard>())
			if (c.collider2D.enabled)
				return c;
		return null;
	}

	static void Swipe(PSCard card, int direction)
	{
		// The touch begins at the card's screen point and ends 100 pixels left for direction 1 or
		// right otherwise. Each phase gets its own frame.
		Vector3 p = ScreenPoint(Camera.main, card.gameObject);
		Engine.SetTouches(new Touch { position = p, phase = TouchPhase.Began });
		Engine.Frame();
		Engine.SetTouches(new Touch { position = p + new Vector3(direction == 1 ? -100f : 100f, 0f, 0f), phase = TouchPhase.Ended });
		Engine.Frame();
	}

	// ---- the scene's placeholders ----

	/// <summary>The ad service, the store with its coins and the camera every minigame scene has.</summary>
	static GameObject Services()
	{
		AndroidJavaClass.Register("com.norrirex.ISAds", new ISAds());
		new GameObject("BxAds").AddComponent<BxLib.BxAds.BxAds>();
		GameObject store = new GameObject("Store");
		store.AddComponent<Market.StoragePlayerPrefs>();
		Set(store.AddComponent<MyStore>(), "currencies", new[] { new Market.Currency("coin", 0f, "Coins") });
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// The camera sits at z -10, in front of the z 0 plane where the placeholders are built.
		camera.transform.position = new Vector3(0f, 0f, -10f);
		return camera;
	}

	static T Scene<T>(string name) where T : MonoBehaviour
	{
		GameObject go = new GameObject(name);
		go.AddComponent<AudioSource>();
		T script = go.AddComponent<T>();
		Fill(script);
		return script;
	}

	/// <summary>The in-game HUD script sits on the manager's in-game HUD object.</summary>
	static T Hud<T>(MonoBehaviour manager) where T : MonoBehaviour
	{
		// _ingameHud must already hold an object, made by Fill or by a previous Scene call, before
		// the HUD script is added to it.
		T hud = Get<GameObject>(manager, "_ingameHud").AddComponent<T>();
		Fill(hud);
		return hud;
	}

	static void Stats(MonoBehaviour manager)
	{
		// One experience point and 4 fun and fat per score point. Coins per point are not set
		// here.
		Set(manager, "scoreToExp", 1);
		Set(manager, "scoreToFun", 4f);
		Set(manager, "scoreToFat", 4f);
	}

	/// <summary>Gives each unset GameObject, Transform and TextMesh field a blank object of its own.</summary>
	static void Fill(Component script)
	{
		// Unlike Blank, this reads the runtime type's public and non-public fields, keeps any
		// field already set, and puts a SpriteRenderer on each new object.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (f.FieldType != typeof(GameObject) && f.FieldType != typeof(Transform) && f.FieldType != typeof(TextMesh))
				continue;
			// The cast to UnityEngine.Object makes the comparison use Unity's null check, which
			// also treats destroyed objects as null.
			if ((Object)f.GetValue(script) != null)
				continue;
			GameObject go = new GameObject(f.Name);
			go.AddComponent<SpriteRenderer>();
			if (f.FieldType == typeof(GameObject))
				f.SetValue(script, go);
			else if (f.FieldType == typeof(Transform))
				f.SetValue(script, go.transform);
			else
				f.SetValue(script, go.AddComponent<TextMesh>());
		}
	}

	/// <summary>Makes a menu button tappable: a collider below the play area.</summary>
	static GameObject Button(MonoBehaviour menu, string field)
	{
		GameObject button = Get<GameObject>(menu, field);
		button.AddComponent<BoxCollider2D>();
		// Every button ends up at (0, -4), so a test that uses two buttons at once has to move one
		// of them.
		button.transform.position = new Vector3(0f, -4f, 0f);
		return button;
	}

	static T Under<T>(GameObject rig, float x) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.SetParent(rig.transform);
		// The component sits at local x on the rig, so it moves along with the rig.
		go.transform.localPosition = new Vector3(x, 0f, 0f);
		return go.AddComponent<T>();
	}

	static Collider2D Child(GameObject parent, string name, string tag)
	{
		GameObject child = Engine.Prefab(name);
		child.transform.SetParent(parent.transform);
		child.tag = tag;
		// The child's collider is returned so the caller can make it a trigger or hand it to a
		// touch.
		return child.AddComponent<BoxCollider2D>();
	}
}
