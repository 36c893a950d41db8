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
		Assert.True(storage.Save(out error));

		Restart();
		storage = new GameObject("Store").AddComponent<StoragePlayerPrefs>();
		Product readHat = new Product("hat", "", "Hat", "", 0f);
		Currency readCoins = new Currency("coin", 0f, "Coins");
		Assert.True(readHat.Deserialize(storage.GetProduct(readHat.Id, readHat.Serialize())));
		Assert.True(readCoins.Deserialize(storage.GetCurrency(readCoins.Id, readCoins.Serialize())));
		Assert.Equal(2f, readHat.Quantity);
		Assert.True(readHat.Equipped);
		Assert.Equal(125f, readCoins.Stock);
		Assert.False(new Product("sword", "", "Sword", "", 0f).Deserialize(storage.GetProduct("sword", readHat.Serialize())));
	}
}
