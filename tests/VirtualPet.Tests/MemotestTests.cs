/*
 * Plays one full round of the MemoPet card game in a scene built from code. The scene has the ad
 * services, a camera, a store with 0 coins, and an MPGameManager whose object fields Blank fills
 * with empty children. It also has a card prefab with two food sprites over four positions, a menu
 * on the manager's HUD, and a Progress bar. The test makes a mismatch and two matches, checks that
 * Escape freezes the time line, resumes, pauses and resumes again, and waits for the time-out. It
 * then takes the rewarded ad and checks the score, the saved best score and the coins.
 */
using System;
using System.Reflection;
using BRADADEX.MemoPet;
using Market;
using UnityEngine;
using Xunit;

public class MemotestTests : EngineTest
{
	[Fact]
	public void PairsScoreDifferentCardsTurnBackPauseHoldsTheTimeLineAndTimeOutPays()
	{
		AndroidJavaClass.Register("com.norrirex.ISAds", new ISAds());
		new GameObject("BxAds").AddComponent<BxLib.BxAds.BxAds>();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		Camera cam = camera.AddComponent<Camera>();
		GameObject store = new GameObject("Store");
		store.AddComponent<StoragePlayerPrefs>();
		Set(store.AddComponent<MyStore>(), "currencies", new[] { new Currency("coin", 0f, "Coins") });
		// Rewarded ads are switched on, and game over is later checked to offer the video.
		Configuration.Instance.setShowRewardedAds(true);

		GameObject scene = new GameObject("MemoPet");
		MPGameManager manager = Blank(scene.AddComponent<MPGameManager>());
		// One coin per point, so the final score of 2 accounts for 2 of the 502 coins earned after
		// the ad.
		Set(manager, "scoreToCoins", 1);
		Set(manager, "scoreToExp", 10);
		Set(manager, "scoreToFun", 10f);
		Set(manager, "scoreToFat", 10f);
		GameObject card = Engine.Prefab("Card");
		card.AddComponent<SpriteRenderer>();
		card.AddComponent<BoxCollider2D>();
		// Two sprites over four positions means the cards form two pairs.
		card.AddComponent<TokenManager>().foods = new[] { Sprite.Create(null, new Rect(), Vector2.zero), Sprite.Create(null, new Rect(), Vector2.zero) };
		Set(manager, "_card", card.GetComponent<TokenManager>());
		Transform[] positions = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			positions[i] = new GameObject("CardPos" + i).transform;
			positions[i].position = new Vector3(i * 2f - 3f, 3f, 0f);
		}
		Set(manager, "_cardsPos", positions);
		GameObject pause = Button(manager, "_pause", 0f);
		// The menu sits on the manager's HUD, which is hidden while a round runs.
		MPMinigameMenu menu = Blank(Get<GameObject>(manager, "_hud").AddComponent<MPMinigameMenu>());
		Set(menu, "Length", 30);
		Set(menu, "_manager", manager);
		Progress progress = Blank(scene.AddComponent<Progress>());
		Set(progress, "_Manager", manager);
		Material timeLine = Get<Material>(progress, "_TimeLine");
		Engine.Run(1);

		Tap(cam, Button(menu, "btn_play", -1f));
		TokenManager[] cards = UnityEngine.Object.FindObjectsOfType<TokenManager>();
		Assert.Equal(4, cards.Length);
		TokenManager first = cards[0];
		// same is the other card with the first card's sprite, and other is any card with a
		// different sprite.
		TokenManager same = Array.Find(cards, c => c != first && c.getSprite() == first.getSprite());
		TokenManager other = Array.Find(cards, c => c.getSprite() != first.getSprite());
		Tap(cam, first.gameObject);
		Tap(cam, other.gameObject);
		// The mismatched card shows its face right after the tap. Twenty frames later both cards
		// are face down again, with a null sprite.
		Assert.NotNull(other.GetComponent<SpriteRenderer>().sprite);
		Engine.Run(20);
		Assert.Null(first.GetComponent<SpriteRenderer>().sprite);
		Assert.Null(other.GetComponent<SpriteRenderer>().sprite);
		Tap(cam, first.gameObject);
		Tap(cam, same.gameObject);
		Engine.Run(20);
		// The matched pair scores 1 and leaves two cards on the table.
		Assert.Equal(1, manager.getScore());
		Assert.Equal("1", Get<TextMesh>(manager, "_scoreNumber").text);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<TokenManager>().Length);
		Tap(cam, other.gameObject);
		Tap(cam, Array.Find(UnityEngine.Object.FindObjectsOfType<TokenManager>(), c => c != other).gameObject);
		Engine.Run(20);
		Assert.Equal(2, manager.getScore());
		// Matching the last pair brings the score to 2 and deals four new cards.
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<TokenManager>().Length);

		Engine.PressKey(KeyCode.Escape);
		Engine.Run(2);
		// With the game paused by Escape, the time line's _Width is read and must not change over
		// 150 frames.
		float width = timeLine.GetFloat("_Width");
		Engine.Run(150);
		Assert.Equal(width, timeLine.GetFloat("_Width"));
		GameObject resume = Button(menu, "btn_resume", -2f);
		Tap(cam, resume);
		Tap(cam, pause);
		Assert.True(Get<GameObject>(manager, "_pauseHud").activeSelf);
		Tap(cam, resume);
		GameObject gameOver = Get<GameObject>(manager, "_gameOverHud");
		// The round gets up to 1800 frames to time out. At game over the cards are gone and the
		// best score of 2 is saved.
		Assert.True(Engine.RunUntil(() => gameOver.activeSelf, 1800));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<TokenManager>());
		Assert.Equal(2, PlayerPrefs.GetInt("MemoPetBest"));
		Assert.True(Engine.RunUntil(() => Get<GameObject>(manager, "_VideoAvailable").activeSelf, 30));

		Tap(cam, Button(menu, "_btnRewardedAd", 2f));
		Engine.Run(1);
		Assert.Equal("502", Get<TextMesh>(manager, "_GameOverEarnedCoins").text);
		Tap(cam, Button(menu, "btn_home", 1f));
		Assert.Equal("SceneIngame", Application.loadedLevelName);
		Assert.Equal(502f, MyStore.Instance.getCoins().Stock);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Fills a scene script's references with blank objects, as placeholders for the scene's art.</summary>
	static T Blank<T>(T script) where T : Component
	{
		// Only non-public fields declared on T itself are touched, and they are overwritten even
		// if already set. GameObject and Transform fields get a new child named after the field,
		// TextMesh fields a child carrying a TextMesh, and Material fields a material with a null
		// shader.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform) || f.FieldType == typeof(TextMesh))
			{
				GameObject child = new GameObject(f.Name);
				// The placeholders are parented to the script's object, so deactivating that
				// object also hides every placeholder under it.
				child.transform.parent = script.transform;
				f.SetValue(script, f.FieldType == typeof(GameObject) ? child : f.FieldType == typeof(Transform) ? (object)child.transform : child.AddComponent<TextMesh>());
			}
			else if (f.FieldType == typeof(Material))
				f.SetValue(script, new Material((Shader)null));
		}
		return script;
	}
}
