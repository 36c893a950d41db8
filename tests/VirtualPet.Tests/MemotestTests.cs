using System.Reflection;
using BRADADEX.MemoPet;
using Market;
using UnityEngine;
using Xunit;

public class MemotestTests : EngineTest
{
	[Fact]
	public void Memotest()
	{
		AndroidJavaClass.Register("com.norrirex.ISAds", new ISAds());
		new GameObject("BxAds").AddComponent<BxLib.BxAds.BxAds>();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject store = new GameObject("Store");
		store.AddComponent<StoragePlayerPrefs>();
		Set(store.AddComponent<MyStore>(), "currencies", new[] { new Currency("coin", 0f, "Coins") });
		Configuration.Instance.setShowRewardedAds(true);

		GameObject scene = new GameObject("MemoPet");
		MPGameManager manager = Blank(scene.AddComponent<MPGameManager>());
		Set(manager, "scoreToExp", 10);
		Set(manager, "scoreToFun", 10f);
		Set(manager, "scoreToFat", 10f);
		MPMinigameMenu menu = Blank(scene.AddComponent<MPMinigameMenu>());
		Set(menu, "Length", 30);
		Set(menu, "_manager", manager);
		Progress progress = Blank(scene.AddComponent<Progress>());
		Set(progress, "_Manager", manager);
		Material timeLine = Get<Material>(progress, "_TimeLine");
		Engine.Run(1);

		Tap(menu, "btn_play", -2f);
		Engine.Run(450);
		Assert.Equal(0.75f, timeLine.GetFloat("_Width"), 2);
		manager.onPause();
		Engine.Run(150);
		Assert.Equal(0.75f, timeLine.GetFloat("_Width"), 2);
		Tap(menu, "btn_resume", 0f);
		GameObject gameOver = Get<GameObject>(manager, "_gameOverHud");
		Assert.False(gameOver.activeSelf);
		Assert.True(Engine.RunUntil(() => gameOver.activeSelf, 1400));
		Assert.True(Engine.RunUntil(() => Get<GameObject>(manager, "_VideoAvailable").activeSelf, 30));

		Tap(menu, "_btnRewardedAd", 2f);
		Engine.Run(1);
		Assert.Equal("500", Get<TextMesh>(manager, "_GameOverEarnedCoins").text);
		Tap(menu, "btn_home", 4f);
		Assert.Equal("SceneIngame", Application.loadedLevelName);
		Assert.Equal(500f, MyStore.Instance.getCoins().Stock);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>A tap on a button of the menu, which gets a collider at height y.</summary>
	static void Tap(MPMinigameMenu menu, string button, float y)
	{
		GameObject go = Get<GameObject>(menu, button);
		go.transform.position = new Vector3(0f, y, 0f);
		go.AddComponent<BoxCollider2D>();
		Press(Camera.main, go, TouchPhase.Ended);
	}

	/// <summary>Fills a scene script's references with blank objects, as placeholders for the scene's art.</summary>
	static T Blank<T>(T script) where T : Component
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform) || f.FieldType == typeof(TextMesh))
			{
				GameObject child = new GameObject(f.Name);
				child.transform.parent = script.transform;
				f.SetValue(script, f.FieldType == typeof(GameObject) ? child : f.FieldType == typeof(Transform) ? (object)child.transform : child.AddComponent<TextMesh>());
			}
			else if (f.FieldType == typeof(Material))
				f.SetValue(script, new Material((Shader)null));
		}
		return script;
	}
}
