/*
 * Tests the Market store layer directly, without a game scene. StoragePlayerPrefs must return a
 * product's and a currency's serialized form after a Restart. Store.Buy applies a
 * TransactionVirtual's price and buy-once flag and raises Success or Fail. Give and Take change a
 * currency's stock and a product's quantity. MyStore must reload what it saved, using a catalog
 * filled in through Set by NewMyStore. Each read after a restart uses a new object whose own
 * serialized form is passed to the storage getter along with the id.
 */
using System.Collections.Generic;
using Market;
using UnityEngine;
using Xunit;

public class MarketTests : EngineTest
{
	[Fact]
	public void ProductsAndCurrenciesSavedThroughPlayerPrefsAreReadBackAfterARestart()
	{
		StoragePlayerPrefs storage = new GameObject("Store").AddComponent<StoragePlayerPrefs>();
		Product hat = new Product("hat", "", "Hat", "", 2f);
		hat.Equipped = true;
		Currency coins = new Currency("coin", 125f, "Coins");
		storage.SetProduct(hat.Id, hat.Serialize());
		storage.SetCurrency(coins.Id, coins.Serialize());
		string error;
		// Save reports failure through the out error. The test requires success before it
		// restarts.
		Assert.True(storage.Save(out error));

		Restart();
		storage = new GameObject("Store").AddComponent<StoragePlayerPrefs>();
		// The copies read back start at quantity 0 and 0 coins, so the asserted 2, true and 125
		// can only come from storage.
		Product readHat = new Product("hat", "", "Hat", "", 0f);
		Currency readCoins = new Currency("coin", 0f, "Coins");
		Assert.True(readHat.Deserialize(storage.GetProduct(readHat.Id, readHat.Serialize())));
		Assert.True(readCoins.Deserialize(storage.GetCurrency(readCoins.Id, readCoins.Serialize())));
		Assert.Equal(2f, readHat.Quantity);
		Assert.True(readHat.Equipped);
		Assert.Equal(125f, readCoins.Stock);
		// No "sword" was saved. Deserializing what GetProduct returns for it, when given the hat's
		// serialized form, fails for a product with the id "sword".
		Assert.False(new Product("sword", "", "Sword", "", 0f).Deserialize(storage.GetProduct("sword", readHat.Serialize())));
	}

	[Fact]
	public void AVirtualPurchaseNeedsTheCoinsAndABuyOnceProductIsBoughtOnlyOnce()
	{
		Store store = new GameObject("Store").AddComponent<Store>();
		Currency coins = new Currency("coin", 250f, "Coins");
		Product hat = new Product("hat", "", "Hat", "", 0f);
		Product sword = new Product("sword", "", "Sword", "", 0f);
		// The hat costs 100 and is marked buy-once. The sword costs 200 and is not.
		TransactionVirtual buyHat = new TransactionVirtual(100f, 1f, hat, coins, true);
		TransactionVirtual buySword = new TransactionVirtual(200f, 1f, sword, coins, false);
		List<string> outcomes = new List<string>();
		foreach (ITransaction t in new ITransaction[] { buyHat, buySword })
		{
			t.Success += done => outcomes.Add(done.Product.Id + " bought");
			t.Fail += done => outcomes.Add(done.Product.Id + " refused");
		}

		store.Buy(buyHat);
		store.Buy(buyHat);
		store.Buy(buySword);

		// Tracing the buys: 250 - 100 = 150 for the hat. The second hat buy is refused as
		// buy-once, and the sword's 200 is more than the 150 left, so the coins stay at 150.
		Assert.Equal(new[] { "hat bought", "hat refused", "sword refused" }, outcomes);
		Assert.Equal(150f, coins.Stock);
		Assert.Equal(1f, hat.Quantity);
		Assert.Equal(0f, sword.Quantity);
	}

	[Fact]
	public void GiveAddsToACurrencyAndTakeRemovesFromAProduct()
	{
		Store store = new GameObject("Store").AddComponent<Store>();
		Currency coins = new Currency("coin", 10f, "Coins");
		Product apple = new Product("apple", "", "Apple", "", 3f);

		// Give makes 10 + 500 = 510 coins, and Take makes 3 - 1 = 2 apples.
		store.Give(coins, 500f);
		store.Take(apple, 1f);

		Assert.Equal(510f, coins.Stock);
		Assert.Equal(2f, apple.Quantity);
	}

	[Fact]
	public void MyStoreReadsBackTheQuantitiesEquippedStateAndCoinsItSaved()
	{
		// Starting from 300 coins, the hat at 100 and the background at 150 leave 50. That 50 must
		// come back after the restart, even though the new store starts at 0.
		MyStore store = NewMyStore(300f);
		Engine.Frame();
		store.Buy(new TransactionVirtual(100f, 1f, store.getHat(eHat.Hat2), store.getCoins(), true));
		store.equipHat(eHat.Hat2);
		store.Buy(new TransactionVirtual(150f, 1f, store.getBackground(eBackground.Background5), store.getCoins(), true));
		store.Save();

		Restart();
		store = NewMyStore(0f);
		// One frame runs before the reloaded values are checked, as it did before the buys.
		Engine.Frame();

		Assert.Equal(1f, store.getHat(eHat.Hat2).Quantity);
		Assert.True(store.getHat(eHat.Hat2).Equipped);
		Assert.Equal(1f, store.getBackground(eBackground.Background5).Quantity);
		Assert.Equal(50f, store.getCoins().Stock);
	}

	// The game's store as a launch finds it: its catalog (scene data) holds a hat and a
	// background, neither owned.
	static MyStore NewMyStore(float coins)
	{
		// The catalog and currency arrays are set through Set on MyStore's fields, each product
		// carrying its type.
		MyStore store = new GameObject("MyStore").AddComponent<MyStore>();
		Set(store, "m_hat", new[] { new MyStore.ProductHat("hat2", "", "Hat", "", 0f) { _hatType = eHat.Hat2 } });
		Set(store, "m_background", new[] { new MyStore.ProductBackground("background5", "", "Background", "", 0f) { _BackgroundType = eBackground.Background5 } });
		Set(store, "currencies", new[] { new Currency("coin", coins, "Coins") });
		return store;
	}
}
