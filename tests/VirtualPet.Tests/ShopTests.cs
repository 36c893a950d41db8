using System.Reflection;
using Market;
using UnityEngine;
using Xunit;

/// <summary>
/// The shops as the player uses them: a tap on a buy button goes through MyStore and a transaction
/// to the coins and the stock. The catalog and the prefabs are scene data, so each test builds the
/// blank placeholders its shop looks up, and taps them through the store camera.
/// </summary>
public class ShopTests : EngineTest
{
	Camera _camera;
	PrefabsList _prefabs;
	VirtualPetGame _game;
	MyStore _store;
	Kitchen _kitchen;

	[Fact]
	public void FoodStoreSellsFoodForCoinsAndALockedFoodEarlyForTheUnlockPrice()
	{
		Home(2100f);
		MyStore.ProductFood chocolate = new MyStore.ProductFood("bombon1", "", "Bombon", "", 0f) { _foodType = eFoods.Bombon1, Price = 100f };
		MyStore.ProductFood locked = new MyStore.ProductFood("bombon2", "", "Bombon", "", 0f) { _foodType = eFoods.Bombon2, Price = 50f, LevelRequest = 10 };
		Set(_store, "m_foods", new[] { chocolate, locked });
		Set(_prefabs, "Foods", new[] { Item<Food>("Bombon1", "_foodType", eFoods.Bombon1, "_foodSprite"), Item<Food>("Bombon2", "_foodType", eFoods.Bombon2, "_foodSprite") });
		Set(_prefabs, "BtnFoodsCategorys", new[] { Category<BtnFoodsCategory>("_foodClass", eFoodsClass.Bombones) });
		GameObject fridge = Shop<InventoryFood>("InventoryFood");
		InventoryFood screen = fridge.GetComponent<InventoryFood>();
		Set(screen, "BuyButtons", RowPrefab<BuyButtonFood>());
		GameObject levelRequest = Get<GameObject>(screen, "_popupLevelRequest");
		Set(screen, "btn_buyLevelRequest", Button(levelRequest, "Buy", -4f));
		InventoryFood open = Open(fridge).GetComponent<InventoryFood>();

		Tap(open.GetComponentInChildren<BtnFoodsCategory>().gameObject);
		Tap(Control<BuyButtonFood>("_foodType", eFoods.Bombon2, "btn_lock"));
		Tap(Get<GameObject>(open, "btn_buyLevelRequest"));
		Tap(Control<BuyButtonFood>("_foodType", eFoods.Bombon1, "btn_buy"));

		Assert.Equal(1f, locked.Quantity);
		Assert.True(locked.Equipped);
		Assert.Equal(1f, chocolate.Quantity);
		Assert.Equal(1f, _store.getCoins().Stock);
		Assert.Equal("1", Get<TextMesh>(Shown<BuyButtonFood>("_foodType", eFoods.Bombon1), "_cantFood").text);

		Configuration.Instance.setShowRewardedAds(true);
		Tap(Control<BuyButtonFood>("_foodType", eFoods.Bombon1, "btn_buy"));
		Assert.True(Get<GameObject>(open, "_popupShowRewardedAds").activeSelf);
		Assert.Equal(1f, chocolate.Quantity);
		Assert.Equal(1f, _store.getCoins().Stock);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	[Fact]
	public void GeneralStoreSellsAndEquipsALampAndANewBackgroundShowsInTheRoom()
	{
		Home(1000f);
		MyStore.ProductLamps lamp = new MyStore.ProductLamps("lamp2", "", "Lamp", "", 0f) { _lampType = eLamps.Lamp2, Price = 300f };
		MyStore.ProductBackground wall = new MyStore.ProductBackground("back5", "", "Back", "", 0f) { _BackgroundType = eBackground.Background5, Price = 400f };
		Set(_store, "m_lamps", new[] { lamp });
		Set(_store, "m_background", new[] { wall });
		GameObject lampItem = Item<Lamp>("Lamp2", "_lampType", eLamps.Lamp2, "_sprite1");
		Set(lampItem.GetComponent<Lamp>(), "_sprite2", lampItem.GetComponent<SpriteRenderer>());
		Set(_prefabs, "Lamps", new[] { lampItem });
		GameObject wallItem = Item<Background>("Background5", "_backgroundType", eBackground.Background5, "_sprite");
		Set(_prefabs, "Backgrounds", new[] { Get<GameObject[]>(_prefabs, "Backgrounds")[0], wallItem });
		Set(_prefabs, "StoreCategoryButtons", new[] { Category<BtnGeneralStore>("_storeCategory", eStoreCategory.Lamps), Category<BtnGeneralStore>("_storeCategory", eStoreCategory.Backgrounds) });
		GameObject store = Shop<GeneralStore>("GeneralStore");
		Set(store.GetComponent<GeneralStore>(), "BuyButtonsLamp", RowPrefab<BuyButtonLamps>());
		Set(store.GetComponent<GeneralStore>(), "BuyButtonsBackground", RowPrefab<BuyButtonBackground>());
		// The HUD and the scene handler that say which room is on screen.
		GameObject hud = new GameObject("GUI");
		HandlerScene handler = hud.AddComponent<HandlerScene>();
		handler.enabled = false;
		Set(handler, "_ActualRoom", _kitchen.gameObject);
		GuiHud gui = hud.AddComponent<GuiHud>();
		gui.enabled = false;
		gui.setHandlerScene(handler);
		GeneralStore open = Open(store).GetComponent<GeneralStore>();

		Tap(Category(eStoreCategory.Lamps));
		Tap(Control<BuyButtonLamps>("_lampType", eLamps.Lamp2, "btn_buy"));
		Assert.Equal(1f, lamp.Quantity);
		Assert.True(lamp.Equipped);
		Assert.True(Control<BuyButtonLamps>("_lampType", eLamps.Lamp2, "tick_equip").activeSelf);

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Tap(Category(eStoreCategory.Backgrounds));
		Tap(Control<BuyButtonBackground>("_backgroundType", eBackground.Background5, "btn_buy"));
		Assert.Equal(1f, wall.Quantity);
		Assert.Equal(300f, _store.getCoins().Stock);
		Assert.Same(wallItem.GetComponent<SpriteRenderer>().sprite, Get<SpriteRenderer>(_kitchen, "_background").sprite);
		Assert.Equal(eBackground.Background5, _kitchen.getBackgroundEquipped());
		Assert.True(Control<BuyButtonBackground>("_backgroundType", eBackground.Background5, "tick_equip").activeSelf);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	[Fact]
	public void WardrobePreviewsBuysEquipsAndUnequipsClothesAndThePetWearsThem()
	{
		Home(500f);
		MyStore.ProductClothes shirt = new MyStore.ProductClothes("clothe2", "", "Shirt", "", 0f) { _clotheType = eClothes.Clothe2, Price = 200f };
		Set(_store, "m_clothes", new[] { shirt });
		GameObject shirtItem = Item<Clothe>("Clothe2", "_clotheType", eClothes.Clothe2, "_sprite");
		Sprite shirtArt = shirtItem.GetComponent<SpriteRenderer>().sprite;
		Set(_prefabs, "Clothes", new[] { shirtItem });
		Set(_prefabs, "BtnClosetCategorys", new[] { Category<BtnGeneralStore>("_storeCategory", eStoreCategory.Clothes) });
		GameObject wardrobe = Shop<InventoryClothes>("InventoryClothes");
		InventoryClothes screen = wardrobe.GetComponent<InventoryClothes>();
		Set(screen, "btn_storeClothes", RowPrefab<BuyButtonClothes>());
		Set(screen, "_Buy", Button(wardrobe, "Buy", -4f));
		Set(screen, "_cancelBuy", Button(wardrobe, "Cancel", -4.6f));
		Set(screen, "_bodyPet", Part(wardrobe, "Pet"));
		Set(screen, "_BuyButtonsContainer", Part(wardrobe, "Buttons"));
		foreach (string slot in new[] { "Hair", "Hat", "Custom", "Moustache", "Glass", "Eyelashes", "Clothes" })
			Set(screen, "_bodyPet" + slot, Part(wardrobe, slot).AddComponent<SpriteRenderer>());
		// The pet as its own Start leaves it: it knows the prefab lists and wears its clothes here.
		GameObject petObject = new GameObject("Pet");
		VirtualPet pet = petObject.AddComponent<VirtualPet>();
		pet.enabled = false;
		Set(pet, "_prefabs", _prefabs);
		SpriteRenderer worn = Part(petObject, "Clothes").AddComponent<SpriteRenderer>();
		Set(pet, "_clothesPosition", worn.transform);
		_game.setPet(pet);
		InventoryClothes open = Open(wardrobe).GetComponent<InventoryClothes>();

		Tap(Category(eStoreCategory.Clothes));
		Tap(Control<BuyButtonClothes>("_clotheType", eClothes.Clothe2, "btn_buy"));
		Assert.Same(shirtArt, Get<SpriteRenderer>(open, "_bodyPetClothes").sprite);
		Assert.Null(worn.sprite);

		Tap(Get<GameObject>(open, "_Buy"));
		Assert.Equal(1f, shirt.Quantity);
		Assert.True(shirt.Equipped);
		Assert.Equal(300f, _store.getCoins().Stock);
		Assert.Same(shirtArt, worn.sprite);

		Tap(Control<BuyButtonClothes>("_clotheType", eClothes.Clothe2, "tick_equip"));
		Assert.False(shirt.Equipped);
		Assert.Null(worn.sprite);
		Tap(Control<BuyButtonClothes>("_clotheType", eClothes.Clothe2, "btn_equip"));
		Assert.True(shirt.Equipped);
		Assert.Same(shirtArt, worn.sprite);
		Assert.Equal(300f, _store.getCoins().Stock);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	// The home scene as far as a shop needs it: the ad service, the cameras, the game with its
	// prefab lists, the store with its coins, and the kitchen on screen.
	void Home(float coins)
	{
		AndroidJavaClass.Register("com.norrirex.ISAds", new ISAds());
		new GameObject("BxAds").AddComponent<BxLib.BxAds.BxAds>();
		_camera = new GameObject("Store Camera").AddComponent<Camera>();
		GameObject main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		Configuration.Instance.setScene(eScene.kitchen);
		Configuration.Instance.setStoreInap(false);
		Configuration.Instance.setShowRewardedAds(false);
		PlayerPrefs.SetInt("KitTuto", 1);

		_prefabs = Engine.Prefab("PrefabsList").AddComponent<PrefabsList>();
		Set(_prefabs, "Backgrounds", new[] { Item<Background>("Background4", "_backgroundType", eBackground.Background4, "_sprite") });
		foreach (string list in new[] { "FoodPrefabs", "LampPrefabs", "BackgroundsPrefabs", "ClothesPrefabs" })
			Engine.Resources[list] = _prefabs.gameObject;
		GameObject game = new GameObject("VirtualPetGame");
		game.AddComponent<AudioSource>();
		_game = game.AddComponent<VirtualPetGame>();
		_game.setPrefabs(_prefabs);

		_store = new GameObject("MyStore").AddComponent<MyStore>();
		Set(_store, "currencies", new[] { new Currency("coin", coins, "Coins") });

		GameObject room = new GameObject("Kitchen");
		_kitchen = room.AddComponent<Kitchen>();
		Set(_kitchen, "_dishPosition", room.transform);
		Set(_kitchen, "_Tutorial", Part(room, "Tutorial"));
		Set(_kitchen, "tx_food", Part(room, "NoFood"));
		Set(_kitchen, "_background", Part(room, "Background").AddComponent<SpriteRenderer>());
	}

	// Opens a shop screen in the kitchen as the room's buttons do, once the scene has started.
	GameObject Open(GameObject screen)
	{
		Engine.Frame();
		GameObject open = (GameObject)UnityEngine.Object.Instantiate(screen, new Vector3(0f, 0.4f, -14f), Quaternion.identity);
		open.transform.parent = _kitchen.transform;
		Engine.Frame();
		return open;
	}

	// A finger down and up on an object, once the list it sits in has come to rest.
	void Tap(GameObject target)
	{
		Engine.Run(30);
		Tap(_camera, target);
	}

	static GameObject Category(eStoreCategory category)
	{
		foreach (BtnGeneralStore button in UnityEngine.Object.FindObjectsOfType<BtnGeneralStore>())
			if (button.getCategory() == category)
				return button.gameObject;
		return null;
	}

	// The shop row that shows the given item, and one of its controls.
	static T Shown<T>(string typeField, object type) where T : Component
	{
		foreach (T row in UnityEngine.Object.FindObjectsOfType<T>())
			if (Get<object>(row, typeField).Equals(type))
				return row;
		return null;
	}

	static GameObject Control<T>(string typeField, object type, string control) where T : Component
	{
		return Get<GameObject>(Shown<T>(typeField, type), control);
	}

	// A shop screen: a scrolling list, its titles and its four popups, hidden until shown.
	static GameObject Shop<T>(string name) where T : Component
	{
		GameObject screen = Engine.Prefab(name);
		T shop = screen.AddComponent<T>();
		GameObject container = Part(screen, "Container");
		Drag drag = container.AddComponent<Drag>();
		Set(drag, "_VerticalSlider", true);
		Set(shop, "ProductContainer", container.transform);
		Set(shop, "_drag", drag);
		Set(shop, "tx_title", Part(screen, "Title").AddComponent<TextMesh>());
		Set(shop, "tx_titleRU", Part(screen, "TitleRU").AddComponent<TextMesh>());
		foreach (string popup in new[] { "_popupLevelRequest", "_popupOpenStore", "_popupShowRewardedAds", "_popupNoMoney" })
		{
			GameObject p = Part(screen, popup);
			p.SetActive(false);
			Set(p.AddComponent<LevelRequestPopup>(), "_Price", p.AddComponent<TextMesh>());
			Set(shop, popup, p);
		}
		return screen;
	}

	// A shop row: every control it names is a part of it; its buttons are small colliders, the
	// lock below the buy button.
	static GameObject RowPrefab<T>() where T : Component
	{
		GameObject row = Engine.Prefab(typeof(T).Name);
		T button = row.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			if (f.Name.StartsWith("btn_") || f.Name.StartsWith("tick_"))
				f.SetValue(button, Button(row, f.Name, f.Name == "btn_lock" ? -0.7f : f.Name == "btn_loginFacebook" ? 0.7f : 0f));
			else if (f.Name == "Text_haveIt")
			{
				GameObject label = Part(row, f.Name);
				Text text = label.AddComponent<Text>();
				Set(text, "_text", Part(label, "en").AddComponent<TextMesh>());
				Set(text, "_text_Ru", Part(label, "ru").AddComponent<TextMesh>());
				f.SetValue(button, label);
			}
			else if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(TextMesh) || f.FieldType == typeof(SpriteRenderer))
			{
				GameObject part = Part(row, f.Name);
				f.SetValue(button, f.FieldType == typeof(GameObject) ? (object)part : part.AddComponent(f.FieldType));
			}
		}
		return row;
	}

	static GameObject Category<T>(string field, object value) where T : Component
	{
		GameObject button = Engine.Prefab(value.ToString());
		button.tag = "CategoryButton";
		button.AddComponent<BoxCollider2D>();
		Set(button.AddComponent<T>(), field, value);
		return button;
	}

	// A catalog item's prefab: its type and its art.
	static GameObject Item<T>(string name, string typeField, object type, string spriteField) where T : Component
	{
		GameObject item = Engine.Prefab(name);
		T c = item.AddComponent<T>();
		SpriteRenderer art = item.AddComponent<SpriteRenderer>();
		art.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
		Set(c, typeField, type);
		Set(c, spriteField, art);
		return item;
	}

	static GameObject Button(GameObject parent, string name, float y)
	{
		GameObject button = Part(parent, name);
		button.transform.localPosition = new Vector3(0f, y, 0f);
		button.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		return button;
	}

	static GameObject Part(GameObject parent, string name)
	{
		GameObject part = new GameObject(name);
		part.transform.SetParent(parent.transform, false);
		return part;
	}
}
