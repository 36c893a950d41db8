using System;
using System.Reflection;
using UnityEngine;

public static partial class HomeScene
{
	/// <summary>The stores that the rooms and the HUD open, with their rows, category buttons and popups.</summary>
	static void Stores(PrefabsList prefabs)
	{
		InventoryFood fridge = Store<InventoryFood>("InventoryFood");
		Set(fridge, "BuyButtons", Row<BuyButtonFood>());
		Blank(fridge);
		Set(prefabs, "InventoryFood", fridge.gameObject);
		Set(prefabs, "BtnFoodsCategorys", Categories<BtnFoodsCategory>("_foodClass", Array.FindAll((eFoodsClass[])Enum.GetValues(typeof(eFoodsClass)), c => c != eFoodsClass.max)));

		InventoryPots potions = Store<InventoryPots>("InventoryPots");
		Set(potions, "BuyButtons", Row<BuyButtonPots>());
		Blank(potions);
		Set(prefabs, "InventoryPots", potions.gameObject);

		GeneralStore general = Store<GeneralStore>("GeneralStore");
		Set(general, "BuyButtonsSoap", Row<BuyButtonSoaps>());
		Set(general, "BuyButtonsShower", Row<BuyButtonShower>());
		Set(general, "BuyButtonsLamp", Row<BuyButtonLamps>());
		Set(general, "BuyButtonsBall", Row<BuyButtonBalls>());
		Set(general, "BuyButtonsPlants", Row<BuyButtonPlants>());
		Set(general, "BuyButtonsBackground", Row<BuyButtonBackground>());
		Blank(general);
		Set(prefabs, "GeneralStore", general.gameObject);
		Set(prefabs, "StoreCategoryButtons", Categories<BtnGeneralStore>("_storeCategory", new eStoreCategory[] { eStoreCategory.Lamps, eStoreCategory.Clothes, eStoreCategory.Food,
			eStoreCategory.Pots, eStoreCategory.Bathroom, eStoreCategory.Ball, eStoreCategory.Plants, eStoreCategory.Backgrounds }));
		Set(prefabs, "BtnBathroomCategorys", Categories<BtnGeneralStore>("_storeCategory", new eStoreCategory[] { eStoreCategory.Soaps, eStoreCategory.Shower }));

		// The wardrobe shows the pet it dresses, each worn item a sprite on it.
		InventoryClothes wardrobe = Store<InventoryClothes>("InventoryClothes");
		Set(wardrobe, "btn_storeHair", Row<BuyButtonHair>());
		Set(wardrobe, "btn_storeHat", Row<BuyButtonHat>());
		Set(wardrobe, "btn_storeGlasses", Row<BuyButtonGlasses>());
		Set(wardrobe, "btn_storeClothes", Row<BuyButtonClothes>());
		Set(wardrobe, "btn_storeCustom", Row<BuyButtonCustomes>());
		Set(wardrobe, "btn_storeMoustaches", Row<BuyButtonMoustaches>());
		Set(wardrobe, "btn_storeEyelashes", Row<BuyButtonEyelashes>());
		GameObject body = Part(wardrobe.gameObject, "_bodyPet", typeof(Transform)).gameObject;
		Set(wardrobe, "_bodyPet", body);
		foreach (string worn in new string[] { "_bodyPetHair", "_bodyPetHat", "_bodyPetCustom", "_bodyPetMoustache", "_bodyPetGlass", "_bodyPetEyelashes", "_bodyPetClothes" })
		{
			Set(wardrobe, worn, Part(body, worn, typeof(SpriteRenderer)));
		}
		Blank(wardrobe);
		Set(prefabs, "InventoryClothes", wardrobe.gameObject);
		Set(prefabs, "BtnClosetCategorys", Categories<BtnGeneralStore>("_storeCategory", new eStoreCategory[] { eStoreCategory.Hair, eStoreCategory.Glasses, eStoreCategory.Clothes,
			eStoreCategory.Moustaches, eStoreCategory.Hat, eStoreCategory.Costumes, eStoreCategory.Eyelashes }));

		Set(prefabs, "InventoryStoreIap", Prefab<StoreIap>("StoreIap"));
	}

	/// <summary>A store screen: the list it scrolls, and its popups hidden until shown, each with
	/// its buttons on it; its other parts are made by Blank.</summary>
	static T Store<T>(string name) where T : MonoBehaviour
	{
		T store = Engine.Prefab(name).AddComponent<T>();
		bool scrolls = typeof(T).GetField("_drag", BindingFlags.Instance | BindingFlags.NonPublic) != null;
		Component list = Part(store.gameObject, "ProductContainer", scrolls ? typeof(Drag) : typeof(Transform));
		Set(store, "ProductContainer", list.transform);
		if (scrolls)
		{
			Set(list, "_VerticalSlider", true);
			Set(store, "_drag", list);
		}
		foreach (string[] popup in new string[][] { new string[] { "_popupLevelRequest", "btn_buyLevelRequest", "btn_cancelLevelRequest", "_BuyLevelRequest", "_cancelBuyLevelRequest" },
			new string[] { "_popupOpenStore", "btn_yesStore", "btn_noStore" }, new string[] { "_popupShowRewardedAds", "btn_yesRewarded", "btn_noRewarded" },
			new string[] { "_popupNoMoney", "btn_AcceptNoMoney" } })
		{
			if (typeof(T).GetField(popup[0], BindingFlags.Instance | BindingFlags.NonPublic) == null)
			{
				continue;
			}
			// The level and reward popups show a price.
			bool price = popup[0] == "_popupLevelRequest" || popup[0] == "_popupShowRewardedAds";
			GameObject shown = Part(store.gameObject, popup[0], price ? typeof(LevelRequestPopup) : typeof(Transform)).gameObject;
			for (int i = 1; i < popup.Length; i++)
			{
				if (typeof(T).GetField(popup[i], BindingFlags.Instance | BindingFlags.NonPublic) != null)
				{
					GameObject button = Part(shown, popup[i], typeof(Transform)).gameObject;
					if (button.GetComponent<BoxCollider2D>() == null)
					{
						button.AddComponent<BoxCollider2D>().size = new Vector2(0.16f, 0.16f);
						button.transform.position = Cell(0f);
					}
					Set(store, popup[i], button);
				}
			}
			shown.SetActive(false);
			Set(store, popup[0], shown);
		}
		return store;
	}

	/// <summary>A store row: its buttons sit on the row, the lock below the others and a login
	/// button above them, so they take no places of their own on the screen; the label of an owned
	/// item shows a text.</summary>
	static GameObject Row<T>() where T : MonoBehaviour
	{
		GameObject row = Engine.Prefab(typeof(T).Name);
		T buttons = row.AddComponent<T>();
		if (typeof(T).GetField("Text_haveIt", BindingFlags.Instance | BindingFlags.NonPublic) != null)
		{
			Set(buttons, "Text_haveIt", Part(row, "Text_haveIt", typeof(Text)).gameObject);
		}
		int cells = s_cells;
		Blank(buttons);
		s_cells = cells;
		foreach (Transform part in row.transform)
		{
			if (part.GetComponent<BoxCollider2D>() != null)
			{
				part.localPosition = new Vector3(0f, part.name == "btn_lock" ? -0.7f : part.name == "btn_loginFacebook" ? 0.7f : 0f, 0f);
			}
		}
		return row;
	}

	/// <summary>A category button for each value: tagged, with a small collider, carrying the value.</summary>
	static GameObject[] Categories<T>(string field, Array values) where T : MonoBehaviour
	{
		GameObject[] buttons = new GameObject[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			GameObject button = Engine.Prefab(values.GetValue(i).ToString());
			Set(button.AddComponent<T>(), field, values.GetValue(i));
			buttons[i] = Tapped(button, "CategoryButton", new Vector2(0.3f, 0.3f));
		}
		return buttons;
	}
}
