using UnityEngine;

public static partial class HomeScene
{
	/// <summary>The popups that the rooms, the HUD and the Facebook timers open, and the Facebook
	/// menu's gifts list and its popups.</summary>
	static void Popups(PrefabsList prefabs)
	{
		Set(prefabs, "_PopupFacebookLogin", Prefab<PopupLoginFacebook>("PopupLoginFacebook"));
		Set(prefabs, "_PopupFacebookSharePhoto", Prefab<PopupSharePhoto>("PopupSharePhoto"));
		Set(prefabs, "_PopupFacebookSendGift", Prefab<popupSendGift>("popupSendGift"));
		Set(prefabs, "_PopupFacebookInviteFriends", Prefab<PopupInviteFriends>("PopupInviteFriends"));
		Set(prefabs, "_popupSendGiftSuccess", Prefab<PopupsFacebookConfirm>("PopupSendGiftSuccess"));
		Set(prefabs, "_popupSendGiftFailed", Prefab<PopupsFacebookConfirm>("PopupSendGiftFailed"));
		Set(prefabs, "_popupTutorialSharePicture", Prefab<Tutorial>("PopupTutorialSharePicture"));
		// The blocker shows only while a login or a post is pending.
		foreach (string popup in new string[] { "_PopupFacebookLogin", "_PopupFacebookSharePhoto", "_PopupFacebookSendGift", "_PopupFacebookInviteFriends", "_PopupLevelUP" })
		{
			Get<GameObject>(Get<GameObject>(prefabs, popup).GetComponent<MonoBehaviour>(), "colliderBloquer").SetActive(false);
		}
		popupRewardedAd reward = Engine.Prefab("popupRewardedAd").AddComponent<popupRewardedAd>();
		Set(reward, "RewardedAdsRecived", Prefab<PopupRewardedAdReseived>("PopupRewardedAdReseived"));
		Blank(reward);
		Set(prefabs, "_popupRewardAd", reward.gameObject);

		// The Facebook menu's list of gifts and its popups.
		FacebookMenu menu = Get<GameObject>(Get<GuiHud>(prefabs, "GUI"), "menu_facebook").GetComponent<FacebookMenu>();
		GameObject gifts = Get<GameObject>(menu, "_popupGifts");
		PopupGiftsButtons list = gifts.AddComponent<PopupGiftsButtons>();
		Set(list, "_friendsButtons", Prefab<FacebookButton>("FacebookButton"));
		Set(list, "_popupRecived", Prefab<PopupGiftRecived>("PopupGiftRecived"));
		Set(list, "_facebookCameraAds", Part(gifts, "Facebook Camera", typeof(Camera)));
		Set(list, "_facebookCameraNoAds", Part(gifts, "Facebook Camera", typeof(Camera)));
		Blank(list);
		Blank(Get<GameObject>(menu, "_popupBloqTime").AddComponent<PopupInviteTime>());
		foreach (string popup in new string[] { "_popupGifts", "_popupBloqTime", "_popupSuccess", "_popupFailed" })
		{
			Get<GameObject>(menu, popup).SetActive(false);
		}
	}
}
