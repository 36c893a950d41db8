/*
 * Drives the game's social features through the engine harness and its fake social service. The
 * first test stages gifts by switching the service's user id to "2", sending, then switching back
 * to "1". It then logs in from the HUD, quits and relaunches, and accepts the gifts from the menu.
 * It also checks sharing, inviting and gift sending, and how the saved invite time reads under
 * another culture. The second test steps through the rooms with the HUD's next button and answers
 * each room's login, gift, photo and invite popup. Both tests share the service's user id,
 * recipients and published list.
 */
using System;
using System.Globalization;
using System.Linq;
using BxLib.Facebook;
using Facebook;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FacebookTests : EngineTest
{
	[Fact]
	public void GiftsWaitingAtLoginShowOnTheHudAndTheMenuAcceptsThemSharesInvitesAndSendsGifts()
	{
		// The phone is in Korean.
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		// A friend has sent the player two gifts.
		Service.UserId = "2";
		// With "1" as the recipient, the gifts sent while the id is "2" are addressed to the
		// player, who is "1" from here on.
		Service.Recipients.Add("1");
		new Gift().SendWithSelectorDialog(Common.GiftObjectId, 1, "", "", (r, id, to) => { });
		new Gift().SendWithSelectorDialog(Common.GiftObjectId, 1, "", "", (r, id, to) => { });
		Service.UserId = "1";
		Home();
		Camera cam = Camera.main;
		// The last hat in the store's private catalog is read before login, so the test can check
		// after the login tap that its quantity is exactly 1.
		MyStore.ProductHat hat = Get<MyStore.ProductHat[]>(MyStore.Instance, "m_hat").Last();
		GuiHud hud = Object.FindObjectOfType<GuiHud>();
		// The next button is tapped and 30 frames are run before the login popup is looked up, so
		// the popup exists when it is searched for.
		Tap(cam, Get<GameObject>(hud, "btn_next"));
		Engine.Run(30);
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupLoginFacebook>(), "btn_loginFacebook"));
		Assert.Equal(1f, hat.Quantity);
		Assert.True(Get<GameObject>(hud, "btn_facebook").activeSelf);

		// The game quit and launched again: the gifts still wait on the HUD.
		Engine.PressKey(KeyCode.Escape);
		// Escape plus two frames brings up the quit popup. Its close button is what leads to the
		// quit request, which is checked after one more frame.
		Engine.Run(2);
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupQuit>(), "btn_close"));
		Engine.Frame();
		Assert.True(Engine.QuitRequested);
		// Restart and Home build a new scene, so the camera and the HUD are looked up again
		// instead of reusing the references from before.
		Restart();
		Home();
		cam = Camera.main;
		hud = Object.FindObjectOfType<GuiHud>();
		GameObject button = Get<GameObject>(hud, "btn_facebook");
		Assert.True(button.activeSelf);

		Tap(cam, button);
		FacebookMenu menu = Object.FindObjectOfType<FacebookMenu>();
		// The count text reads "2", one for each gift sent before the first launch, so nothing was
		// lost across the quit.
		Assert.Equal("2", Get<TextMesh>(menu, "_cantGiftText").text);
		// This totals every product's quantity before accepting. The later sum must be exactly
		// this plus 2, so each accepted gift adds one item.
		float owned = MyStore.Instance.Products.Sum(p => p.Quantity);
		Tap(cam, Get<GameObject>(menu, "btn_aceptGift"));
		// Each gift row is accepted in turn, and its received popup is confirmed before the next
		// row is handled.
		foreach (FacebookButton row in Object.FindObjectsOfType<FacebookButton>())
		{
			Tap(cam, Get<GameObject>(row, "btn_accept"));
			Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupGiftRecived>(), "btn_accept"));
		}
		Assert.Equal(owned + 2f, MyStore.Instance.Products.Sum(p => p.Quantity));
		// The saved "Gifts" value is an empty JSON-style array, so no gift is left waiting, and
		// the HUD button is hidden with it.
		Assert.Equal("[]", PlayerPrefs.GetString("Gifts"));
		Assert.False(button.activeSelf);
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupGiftsButtons>(), "btn_close"));

		Tap(cam, Get<GameObject>(menu, "btn_share"));
		Assert.True(Get<GameObject>(menu, "_popupSuccess").activeSelf);
		Tap(cam, Get<GameObject>(menu, "_acceptSuccess"));
		Tap(cam, Get<GameObject>(menu, "btn_invite"));
		// The first send-gift tap opens a confirm popup, which is backed out of. The second tap
		// shows the blocked-time popup instead.
		Tap(cam, Get<GameObject>(menu, "btn_sendGift"));
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupsFacebookConfirm>(), "btn_back"));
		Tap(cam, Get<GameObject>(menu, "btn_sendGift"));
		Assert.True(Get<GameObject>(menu, "_popupBloqTime").activeSelf);
		// Exactly one item was published over the share, invite and gift steps together.
		Assert.Single(Service.Published);
		// The invite saved its time under "DateInvite", and that text differs from
		// DateTime.MinValue's.
		Assert.NotEqual(DateTime.MinValue.ToString(), PlayerPrefs.GetString("DateInvite"));
		Assert.Empty(Engine.Errors);

		// A friend sends one more gift and the phone is set to Spanish: the last invite's time,
		// saved in Korean, does not read, and the menu invites at once.
		Service.UserId = "2";
		new Gift().SendWithSelectorDialog(Common.GiftObjectId, 1, "", "", (r, id, to) => { });
		Service.UserId = "1";
		Application.Quit();
		Restart();
		// The culture is changed after the restart but before Home, so the game starts reading the
		// Korean-written "DateInvite" under es-ES.
		CultureInfo.CurrentCulture = new CultureInfo("es-ES");
		Home();
		cam = Camera.main;
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<GuiHud>(), "btn_facebook"));
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<FacebookMenu>(), "btn_invite"));
		// This parse also runs under es-ES, the culture the new invite time was written in, so it
		// reads back with today's date.
		Assert.Equal(DateTime.Today, DateTime.Parse(PlayerPrefs.GetString("DateInvite")).Date);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnceLoggedInTheRoomsOfferToSendAGiftToTakeAndShareAPhotoAndToInviteFriends()
	{
		// The player's own id is the only recipient for this test.
		Service.Recipients.Add(Service.UserId);
		Home();
		Camera cam = Camera.main;
		// One next-button reference serves every room change. Each tap is followed by 30 frames
		// before that room's popup is looked up.
		GameObject next = Get<GameObject>(Object.FindObjectOfType<GuiHud>(), "btn_next");
		Tap(cam, next);
		Engine.Run(30);
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupLoginFacebook>(), "btn_loginFacebook"));
		Tap(cam, next);
		Engine.Run(30);
		// In popupSendGift the button field is named btn_loginFacebook. Tapping it leads to the
		// confirm popup, which back then closes.
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<popupSendGift>(), "btn_loginFacebook"));
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupsFacebookConfirm>(), "btn_back"));
		Tap(cam, next);
		Engine.Run(30);

		Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupSharePhoto>(), "btn_SharePicture"));
		TakePhoto photo = Object.FindObjectOfType<TakePhoto>();
		Tap(cam, Get<GameObject>(photo, "btn_takePicture"));
		// The photo is the single published item: a Picture from the player whose texture is as
		// wide as the screen.
		Picture posted = Assert.IsType<Picture>(Assert.Single(Service.Published));
		Assert.Equal(Service.UserId, posted.from);
		Assert.Equal(Screen.width, posted.texture.width);
		Assert.True(Get<GameObject>(photo, "_popupSuccess").activeSelf);
		Tap(cam, Get<GameObject>(photo, "_acceptSuccess"));
		Assert.False(photo.gameObject.activeSelf);
		Tap(cam, next);
		Engine.Run(30);
		Tap(cam, Get<GameObject>(Object.FindObjectOfType<PopupInviteFriends>(), "btn_loginFacebook"));
		// Once the invite is sent, the invite popup no longer exists in the scene.
		Assert.Null(Object.FindObjectOfType<PopupInviteFriends>());
		Assert.Empty(Engine.Errors);
	}
}
