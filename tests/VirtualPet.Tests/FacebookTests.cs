using System.Collections.Generic;
using BxLib.Facebook;
using Facebook;
using UnityEngine;
using Xunit;

public class FacebookTests : EngineTest
{
	[Fact]
	public void LoginReceiveAndAcceptGiftsShareAndFacebookProducts()
	{
		MyStore.ProductHat hat = new MyStore.ProductHat("hat-facebook", "", "Hat", "", 0f);
		hat.IsFacebookProduct = true;
		FacebookManager facebook = SignInService(hat);
		Engine.Frame();
		Service.Recipients.Add(Service.UserId);
		List<bool> answers = new List<bool>();
		facebook.SendGift(sent => answers.Add(sent));

		facebook.Login(success => answers.Add(success));
		Assert.True(facebook.IsLoggedIn);
		Assert.Equal(1f, hat.Quantity);
		FacebookManager.FacebookGift gift = Assert.Single(facebook.GetGiftData());
		Assert.Equal(Service.UserId, gift.userId);
		Assert.Equal(Common.GiftObjectId, gift.objectId);
		facebook.ReceiveGift(gift.id);
		Assert.Empty(facebook.GetGiftData());

		facebook.InviteFriends(success => answers.Add(success));
		facebook.Share(success => answers.Add(success));
		facebook.ShareLevelUp("5", success => answers.Add(success));
		facebook.ShareMinigames("120", eGames.PetFall, success => answers.Add(success));
		Assert.Equal(new[] { true, true, true, true, true, true }, answers);
		Assert.Equal(3, Service.Published.Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TakeAndShareAPhoto()
	{
		SignInService();
		new GameObject("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
		new GameObject("Store Camera").AddComponent<Camera>();
		new GameObject("Playroom").AddComponent<Playroom>().enabled = false;
		Configuration.Instance.setScene(eScene.playroom);
		TakePhoto photo = With(new GameObject("Gui take photo").AddComponent<TakePhoto>(),
			"btn_takePicture", "btn_cancelPicture", "gui_buttons", "_popupSuccess", "_popupFailed", "_bannerChobi");
		photo.gameObject.SetActive(false);
		GuiHud hud = With(new GameObject("Gui").AddComponent<GuiHud>(), "Gui_buttons");
		Set(hud, "Gui_TakePhoto", photo.gameObject);
		hud.enabled = false;
		PopupSharePhoto popup = With(new GameObject("Popup share photo").AddComponent<PopupSharePhoto>(), "btn_SharePicture", "colliderBloquer");
		Engine.Frame();

		Tap(Camera.main, Get<GameObject>(popup, "btn_SharePicture"));
		Assert.True(FB.IsLoggedIn);
		Assert.True(photo.gameObject.activeSelf);
		Tap(Camera.main, Get<GameObject>(photo, "btn_takePicture"));

		Picture posted = Assert.IsType<Picture>(Assert.Single(Service.Published));
		Assert.Equal(Service.UserId, posted.from);
		Assert.Equal(Screen.width, posted.texture.width);
		Assert.True(Get<GameObject>(photo, "_popupSuccess").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GiftsReceivedInOneBatchGetDistinctIds()
	{
		FacebookManager facebook = SignInService();
		Service.Recipients.Add(Service.UserId);
		facebook.SendGift(null);
		facebook.SendGift(null);
		facebook.Login(null);

		FacebookManager.FacebookGift[] gifts = facebook.GetGiftData();
		Assert.Equal(2, gifts.Length);
		Assert.NotEqual(gifts[0].id, gifts[1].id);
	}

	static FacebookManager SignInService(params MyStore.ProductHat[] hats)
	{
		Set(new GameObject("Store").AddComponent<MyStore>(), "m_hat", hats);
		return new GameObject("Facebook").AddComponent<FacebookManager>();
	}

	/// <summary>Gives each named field a new child object; a button (btn_…) gets a collider, one below another.</summary>
	static T With<T>(T component, params string[] fields) where T : Component
	{
		for (int i = 0; i < fields.Length; i++)
		{
			GameObject go = new GameObject(fields[i]);
			go.transform.parent = component.transform;
			go.transform.position = new Vector3(0f, 3f - 1.5f * i, 0f);
			if (fields[i].StartsWith("btn_"))
				go.AddComponent<BoxCollider2D>();
			Set(component, fields[i], go);
		}
		return component;
	}
}
