using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The stores as the player uses them from the home scene: a room's button opens a store, and its
/// buttons go through MyStore and a transaction to the coins and the stock.
/// </summary>
public class ShopTests : EngineTest
{
	[Fact]
	public void FoodStoreSellsFoodForCoinsAndALockedFoodEarlyForTheUnlockPrice()
	{
		ISAds ads = Open<Kitchen>(eScene.kitchen, "KitTuto", "2100", "btn_inventory");
		InventoryFood fridge = Object.FindObjectOfType<InventoryFood>();
		MyStore.ProductFood chocolate = MyStore.Instance.getFood(eFoods.Bombon1), locked = MyStore.Instance.getFood(eFoods.Bombon2);
		Tap(Array.Find(Object.FindObjectsOfType<BtnFoodsCategory>(), b => b.getFoodClass() == eFoodsClass.Bombones).gameObject);
		Tap(Control<BuyButtonFood>("_foodType", eFoods.Bombon2, "btn_lock"));
		Tap(Get<GameObject>(fridge, "btn_buyLevelRequest"));
		Tap(Control<BuyButtonFood>("_foodType", eFoods.Bombon1, "btn_buy"));

		Assert.Equal(1f, locked.Quantity);
		Assert.True(locked.Equipped);
		Assert.Equal(2f, chocolate.Quantity);
		Assert.Equal(1f, MyStore.Instance.getCoins().Stock);
		Assert.Equal("2", Get<TextMesh>(Row<BuyButtonFood>("_foodType", eFoods.Bombon1), "_cantFood").text);

		// Short of coins, a rewarded ad is offered while one is ready, and the no-money notice
		// when none is.
		Tap(Control<BuyButtonFood>("_foodType", eFoods.Bombon1, "btn_buy"));
		Assert.True(Get<GameObject>(fridge, "_popupShowRewardedAds").activeSelf);
		Tap(Get<GameObject>(fridge, "btn_noRewarded"));
		ads.rewardedReady = false;
		Tap(Control<BuyButtonFood>("_foodType", eFoods.Bombon1, "btn_buy"));
		Assert.True(Get<GameObject>(fridge, "_popupNoMoney").activeSelf);
		Assert.Equal(2f, chocolate.Quantity);
		Assert.Equal(1f, MyStore.Instance.getCoins().Stock);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GeneralStoreSellsAndEquipsALampAndANewBackgroundShowsInTheRoom()
	{
		Open<Kitchen>(eScene.kitchen, "KitTuto", "1000", "btn_generalStore");
		GeneralStore store = Object.FindObjectOfType<GeneralStore>();
		Kitchen kitchen = Object.FindObjectOfType<Kitchen>();
		MyStore.ProductLamps lamp = MyStore.Instance.getLamp(eLamps.Lamp2);
		MyStore.ProductBackground wall = MyStore.Instance.getBackground(eBackground.Background2);
		Tap(Category(eStoreCategory.Lamps));
		Tap(Control<BuyButtonLamps>("_lampType", eLamps.Lamp2, "btn_buy"));
		Assert.Equal(1f, lamp.Quantity);
		Assert.True(lamp.Equipped);
		Assert.True(Control<BuyButtonLamps>("_lampType", eLamps.Lamp2, "tick_equip").activeSelf);

		Tap(Get<GameObject>(store, "btn_back"));
		Tap(Category(eStoreCategory.Backgrounds));
		Tap(Control<BuyButtonBackground>("_backgroundType", eBackground.Background2, "btn_buy"));
		Assert.Equal(1f, wall.Quantity);
		Assert.Equal(600f, MyStore.Instance.getCoins().Stock);
		Assert.Same(Art<Background>("Backgrounds", "Background2"), Get<SpriteRenderer>(kitchen, "_background").sprite);
		Assert.Equal(eBackground.Background2, kitchen.getBackgroundEquipped());
		Assert.True(Control<BuyButtonBackground>("_backgroundType", eBackground.Background2, "tick_equip").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WardrobePreviewsBuysEquipsAndUnequipsClothesAndThePetWearsThem()
	{
		Open<Bedroom>(eScene.bedroom, "BedTuto", "500", "btn_clothesStore");
		InventoryClothes wardrobe = Object.FindObjectOfType<InventoryClothes>();
		MyStore.ProductClothes shirt = MyStore.Instance.getClothe(eClothes.Clothe2);
		Sprite shirtArt = Art<Clothe>("Clothes", "Clothe2");
		SpriteRenderer worn = Get<Transform>(Object.FindObjectOfType<VirtualPet>(), "_clothesPosition").GetComponent<SpriteRenderer>();
		Tap(Category(eStoreCategory.Clothes));
		Tap(Control<BuyButtonClothes>("_clotheType", eClothes.Clothe2, "btn_buy"));
		Assert.Same(shirtArt, Get<SpriteRenderer>(wardrobe, "_bodyPetClothes").sprite);
		Assert.NotSame(shirtArt, worn.sprite);

		Tap(Get<GameObject>(wardrobe, "_Buy"));
		Assert.Equal(1f, shirt.Quantity);
		Assert.True(shirt.Equipped);
		Assert.Equal(300f, MyStore.Instance.getCoins().Stock);
		Assert.Same(shirtArt, worn.sprite);

		Tap(Control<BuyButtonClothes>("_clotheType", eClothes.Clothe2, "tick_equip"));
		Assert.False(shirt.Equipped);
		Assert.Null(worn.sprite);
		Tap(Control<BuyButtonClothes>("_clotheType", eClothes.Clothe2, "btn_equip"));
		Assert.True(shirt.Equipped);
		Assert.Same(shirtArt, worn.sprite);
		Assert.Equal(300f, MyStore.Instance.getCoins().Stock);

		// A hat other than the first, bought and worn.
		Tap(Get<GameObject>(wardrobe, "btn_back"));
		Tap(Category(eStoreCategory.Hat));
		Tap(Control<BuyButtonHat>("_hatType", eHat.Hat2, "btn_buy"));
		Tap(Get<GameObject>(wardrobe, "_Buy"));
		Assert.True(MyStore.Instance.getHat(eHat.Hat2).Equipped);
		Assert.Same(Art<Hat>("Hats", "Hat2"), Get<Transform>(Object.FindObjectOfType<VirtualPet>(), "_hatPosition").GetComponent<SpriteRenderer>().sprite);

		// Escape goes back to the categories, then closes the wardrobe, and nothing else.
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(2);
		Assert.NotNull(Object.FindObjectOfType<InventoryClothes>());
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(2);
		Assert.Null(Object.FindObjectOfType<InventoryClothes>());
		Assert.Null(Object.FindObjectOfType<PopupQuit>());
		Assert.Empty(Engine.Errors);
	}

	static GameObject Category(eStoreCategory category)
	{
		return Array.Find(Object.FindObjectsOfType<BtnGeneralStore>(), b => b.getCategory() == category).gameObject;
	}

	// The art of an item of the scene's prefab lists.
	static Sprite Art<T>(string list, string item) where T : Component
	{
		return Get<SpriteRenderer>(Array.Find(Get<GameObject[]>(Object.FindObjectOfType<PrefabsList>(), list), i => i.name == item).GetComponent<T>(), "_sprite").sprite;
	}

	// A launch in the room, its tutorial done, with the coins saved; then the room's button.
	static ISAds Open<T>(eScene room, string tutorial, string coins, string button) where T : MonoBehaviour
	{
		PlayerPrefs.SetInt("Room", (int)room);
		PlayerPrefs.SetInt(tutorial, 1);
		PlayerPrefs.SetString("crry.coin.Stock", coins);
		ISAds ads = Home();
		Tap(Get<GameObject>(Object.FindObjectOfType<T>(), button));
		return ads;
	}

	// A finger down and up on an object, then the list it sits in comes to rest.
	static void Tap(GameObject target)
	{
		Tap(Camera.main, target);
		Engine.Run(30);
	}

	// The store row that shows the given item, and one of its controls.
	static T Row<T>(string field, object type) where T : Component
	{
		return Array.Find(Object.FindObjectsOfType<T>(), row => Get<object>(row, field).Equals(type));
	}

	static GameObject Control<T>(string field, object type, string control) where T : Component
	{
		return Get<GameObject>(Row<T>(field, type), control);
	}
}
