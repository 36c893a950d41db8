using BxLib.BxAds;
using Market;
using UnityEngine;
using Xunit;

public class IapTests : EngineTest
{
	[Fact]
	public void CoinStoreSellsPacksUnlockAllAndRemoveAdsOnlyWhenTheBillingSaysPaid()
	{
		ISAds ads = new ISAds();
		AndroidJavaClass.Register("com.norrirex.ISAds", ads);
		new GameObject("BxAds").AddComponent<BxAds>();
		MyStore store = new GameObject("Store").AddComponent<MyStore>();
		MyStore.ProductIap pack = new MyStore.ProductIap("pack1", "coins.2000", "Pack", "", 0f);
		MyStore.ProductIap unlockAll = new MyStore.ProductIap("unlockall", "unlock.all", "Unlock all", "", 0f);
		MyStore.ProductIap removeAds = new MyStore.ProductIap("removeads", "remove.ads", "Remove ads", "", 0f);
		MyStore.ProductBalls ball = new MyStore.ProductBalls("ball", "", "Ball", "", 0f);
		Set(store, "m_productIap", new[] { pack, unlockAll, removeAds });
		Set(store, "m_balls", new[] { ball });
		Set(store, "currencies", new[] { new Currency("coin", 100f, "Coins") });
		new GameObject("Game", typeof(AudioSource)).AddComponent<VirtualPetGame>();
		GuiHud hud = new GameObject("Hud").AddComponent<GuiHud>();
		hud.enabled = false;
		Set(hud, "BannerObjects", new GameObject("Banner"));
		Set(hud, "ButtonsPhoto", new GameObject("Photo"));
		new GameObject("Kitchen").AddComponent<Kitchen>().enabled = false;
		Configuration.Instance.setScene(eScene.kitchen);
		Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("Store Camera").AddComponent<Camera>();
		StoreIap storeIap = new GameObject("StoreIap").AddComponent<StoreIap>();
		GameObject packButton = Button(storeIap, "btn_packOne", -2f);
		GameObject unlockButton = Button(storeIap, "btn_unlockall", 0f);
		GameObject removeButton = Button(storeIap, "btn_removeads", 2f);
		Set(storeIap, "text_removeads", new GameObject("RemoveAdsText"));
		Engine.Frame();

		Tap(cam, packButton);
		Tap(cam, unlockButton);
		Tap(cam, removeButton);
		Assert.Equal(100f, store.getCoins().Stock);
		Assert.Equal(0f, pack.Quantity + unlockAll.Quantity + removeAds.Quantity + ball.Quantity);
		Assert.DoesNotContain("SetAdsEnabled False", ads.calls);

		OnePF.Billing.PayNext("coins.2000");
		Tap(cam, packButton);
		Assert.Equal(2100f, store.getCoins().Stock);
		Assert.Equal(1f, pack.Quantity);

		ads.calls.Clear();
		OnePF.Billing.PayNext("remove.ads");
		Tap(cam, removeButton);
		Assert.True(store.haveRemoveAds());
		Assert.Contains("SetAdsEnabled False", ads.calls);
		Assert.False(removeButton.activeSelf);

		OnePF.Billing.PayNext("unlock.all");
		Tap(cam, unlockButton);
		Assert.Equal(1f, ball.Quantity);
		Assert.False(unlockButton.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
