/*
 * Checks that the coin store of an in-app build grants nothing until the billing fake is told to
 * pay. After OnePF.Billing.PayNext is given a SKU, the next tap on that item's button grants it.
 * The test starts the home scene with the store flag set and registers an ISAds under the Java
 * class name, whose calls list records the ad calls the game makes. A paid pack, remove-ads and
 * unlock-all are each checked against coins, quantities, the ads switch and button visibility.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class IapTests : EngineTest
{
	[Fact]
	public void CoinStoreSellsPacksUnlockAllAndRemoveAdsOnlyWhenTheBillingSaysPaid()
	{
		// A launch of a build that sells in-app: the HUD's store button opens the coin store.
		PlayerPrefs.SetInt("Room", (int)eScene.kitchen);
		PlayerPrefs.SetInt("KitTuto", 1);
		ISAds ads = new ISAds();
		AndroidJavaClass.Register("com.norrirex.ISAds", ads);
		// _StoreInap is set on the loaded home scene before any frame runs, and the HUD's store
		// button then opens StoreIap.
		Set(HomeScene.Load(), "_StoreInap", true);
		Engine.Run(3);
		Tap(Camera.main, Get<GameObject>(Object.FindObjectOfType<GuiHud>(), "btn_store"));
		Engine.Run(2);
		StoreIap store = Object.FindObjectOfType<StoreIap>();
		GameObject packButton = Get<GameObject>(store, "btn_packOne"), unlockButton = Get<GameObject>(store, "btn_unlockall"), removeButton = Get<GameObject>(store, "btn_removeads");
		Market.Product pack = MyStore.Instance.FindProduct("pack1"), unlockAll = MyStore.Instance.FindProduct("unlockall"), removeAds = MyStore.Instance.FindProduct("removeads");
		MyStore.ProductBalls ball = MyStore.Instance.getBalls(eBalls.Ball2);

		Tap(Camera.main, packButton);
		Tap(Camera.main, unlockButton);
		Tap(Camera.main, removeButton);
		// The unpaid taps leave the starting 100 coins and every quantity at 0, and ads are not
		// switched off.
		Assert.Equal(100f, MyStore.Instance.getCoins().Stock);
		Assert.Equal(0f, pack.Quantity + unlockAll.Quantity + removeAds.Quantity + ball.Quantity);
		Assert.DoesNotContain("SetAdsEnabled False", ads.calls);

		OnePF.Billing.PayNext("coins.pack1");
		Tap(Camera.main, packButton);
		// One paid pack adds 2000 coins to the 100, giving 2100.
		Assert.Equal(2100f, MyStore.Instance.getCoins().Stock);
		Assert.Equal(1f, pack.Quantity);

		// The call log is cleared so the remove-ads check only sees calls made by this purchase.
		ads.calls.Clear();
		OnePF.Billing.PayNext("remove.ads");
		Tap(Camera.main, removeButton);
		Assert.True(MyStore.Instance.haveRemoveAds());
		Assert.Contains("SetAdsEnabled False", ads.calls);
		Assert.False(removeButton.activeSelf);

		OnePF.Billing.PayNext("unlock.all");
		Tap(Camera.main, unlockButton);
		// Unlock-all gives Ball2 and hides its own button.
		Assert.Equal(1f, ball.Quantity);
		Assert.False(unlockButton.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
