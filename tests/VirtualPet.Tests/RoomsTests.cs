/*
 * Plays the home scene's room navigation and playroom through simulated touches: swipes, taps on
 * buttons and on the pet, and a scroll of the minigames list. Tutorial flags and saved values go
 * into PlayerPrefs before Home, so the scene opens in a known room and state. Application.Quit
 * followed by Restart and Home checks what a relaunch keeps, such as the last room shown.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RoomsTests : EngineTest
{
	[Fact]
	public void MoveBetweenRooms()
	{
		// Every room's tutorial is marked done, so none interrupts the navigation.
		foreach (string tutorial in new[] { "KitTuto", "BathTuto", "LabTuto", "PlayTuto", "BedTuto", "HallTuto" })
			PlayerPrefs.SetInt(tutorial, 1);
		Home();
		HandlerScene rooms = Object.FindObjectOfType<HandlerScene>();
		GameObject next = Get<GameObject>(Object.FindObjectOfType<GuiHud>(), "btn_next");
		Assert.Equal(eScene.hall, RoomOf(rooms));
		// A finger on the pet makes it laugh, and a finger swipe after it still changes the room.
		Tap(Camera.main, Object.FindObjectOfType<VirtualPet>().gameObject);
		Assert.Equal(ePetState.Happy, Configuration.Instance.getPetState());
		Engine.Run(40);
		// A swipe from x 200 to 400 moves from the hall to the kitchen, and the reverse swipe
		// returns.
		Swipe(200f, 400f);
		Engine.Run(30);
		Assert.Equal(eScene.kitchen, RoomOf(rooms));
		Swipe(400f, 200f);
		Engine.Run(30);
		Assert.Equal(eScene.hall, RoomOf(rooms));
		// btn_next steps through this ring of six rooms and ends back at the hall. Right-to-left
		// swipes walk it backwards.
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
		// After all the moves only one Room exists, and it sits at x 0.
		Assert.Single(Object.FindObjectsOfType<Room>());
		Assert.Equal(0f, rooms.getActualRoom().transform.position.x);
		PopupLoginFacebook login = Assert.Single(Object.FindObjectsOfType<PopupLoginFacebook>());
		Tap(Camera.main, Get<GameObject>(login, "btn_close"));
		Engine.Run(2);
		Assert.Null(Object.FindObjectOfType<PopupLoginFacebook>());
		Assert.Empty(Engine.Errors);

		// The kitchen is the room shown at quit, and the relaunch opens it again.
		Swipe(200f, 400f);
		Engine.Run(30);
		Application.Quit();
		Restart();
		Home();
		Assert.Equal(eScene.kitchen, RoomOf(Object.FindObjectOfType<HandlerScene>()));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Playroom()
	{
		// Starts in the playroom with fun 0.5 and energy 0.05.
		PlayerPrefs.SetInt("Room", (int)eScene.playroom);
		PlayerPrefs.SetInt("PlayTuto", 1);
		PlayerPrefs.SetFloat("Fun", 0.5f);
		PlayerPrefs.SetFloat("Energy", 0.05f);
		Home();
		Ball ball = Object.FindObjectOfType<Ball>();
		Press(Camera.main, ball.gameObject, TouchPhase.Began);
		Assert.True(ball.GetComponent<SpringJoint2D>().enabled);
		Press(Camera.main, ball.gameObject, TouchPhase.Ended);
		// Grabbing, releasing and one collision raise fun from 0.5 to 0.56.
		Engine.Touch(ball.gameObject, "OnCollisionEnter2D", new Collision2D(null));
		Assert.Equal(0.56f, Configuration.Instance.getFun(), 3);

		// Too tired to play: the energy popup.
		GameObject play = Minigame(eGames.Memotest);
		GameObject popup = Get<GameObject>(Object.FindObjectOfType<MinigamesGUI>(), "_popupEnergy");
		Tap(Camera.main, play);
		Assert.True(popup.activeSelf);
		Tap(Camera.main, Get<GameObject>(popup.GetComponent<PopupEnergy>(), "BtnCollider"));
		Assert.False(popup.activeSelf);
		Assert.Equal("", Application.loadedLevelName);

		// Rested, on later launches: each minigame's button starts its scene; the lower rows are
		// reached by scrolling the list up.
		string[] scenes = { "FoodDrop", "MemoPet", "PetFall", "Simon", "PetSort", "PetSwim", "PetTumble" };
		// Index i is cast to eGames, so scenes must follow the enum's order from 0 to 6.
		for (int i = 0; i < scenes.Length; i++)
		{
			Application.Quit();
			Restart();
			PlayerPrefs.SetFloat("Energy", 0.8f);
			Home();
			GameObject button = Minigame((eGames)i);
			// Buttons from the fifth on sit lower in the list. A 200-pixel upward drag at x 240
			// scrolls it, moving each button up by 2 world units.
			if (i >= 4)
			{
				float y = button.transform.position.y;
				Engine.SetTouches(new Touch { position = new Vector2(240f, 160f), phase = TouchPhase.Began });
				Engine.Frame();
				Engine.SetTouches(new Touch { position = new Vector2(240f, 360f), phase = TouchPhase.Moved });
				Engine.Frame();
				Engine.SetTouches(new Touch { position = new Vector2(240f, 360f), phase = TouchPhase.Ended });
				Engine.Frame();
				Assert.Equal(y + 2f, button.transform.position.y, 3);
			}
			Tap(Camera.main, button);
			Assert.Equal(scenes[i], Application.loadedLevelName);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("FirstEntry"));
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	/// <summary>The playroom's minigames menu opened, and the button of one of its minigames.</summary>
	static GameObject Minigame(eGames game)
	{
		// Opens the minigames menu and waits two frames before the buttons are searched.
		Tap(Camera.main, Get<GameObject>(Object.FindObjectOfType<Playroom>(), "btn_minigamesMenu"));
		Engine.Run(2);
		return Get<GameObject>(Array.Find(Object.FindObjectsOfType<btn_minigames>(), b => b.getMinigame() == game), "BtnCollider");
	}

	static eScene RoomOf(HandlerScene rooms)
	{
		return rooms.getActualRoom().GetComponent<Room>().getRoomType();
	}

	/// <summary>
	/// Three frames at y 600: touch down at fromX, move to toX, then release there.
	/// </summary>
	static void Swipe(float fromX, float toX)
	{
		Engine.SetTouches(new Touch { position = new Vector2(fromX, 600f), phase = TouchPhase.Began });
		Engine.Frame();
		Engine.SetTouches(new Touch { position = new Vector2(toX, 600f), phase = TouchPhase.Moved });
		Engine.Frame();
		Engine.SetTouches(new Touch { position = new Vector2(toX, 600f), phase = TouchPhase.Ended });
		Engine.Frame();
	}
}
