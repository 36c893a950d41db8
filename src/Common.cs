/*
 * Holds the game's constants in one class with no state or behavior. FacebookManager reads some of
 * them: Share builds its feed post from FeedLink, FeedCaption, FeedDescription and
 * FacebookPhotoUrl, and SendGift passes GiftObjectId, SendGiftTitle and SendGiftMessage.
 */
using UnityEngine;
using BxLib;

public class Common{
	
	public const string urlRate = "https://play.google.com/store/apps/details?id=com.example.petgame";
	public const string shareString = "Hey! I'm playing VirtualPet";
	public const int cMinDesplazamiento = 50;
	public const string levelFive = "CgkI_OOM1ukMEAIQAQ";
	public const string levelFifteen = "CgkI_OOM1ukMEAIQAg";
	public const string levelThirty = "CgkI_OOM1ukMEAIQAw";
	public const string poopCleaner = "CgkI_OOM1ukMEAIQBA";
	public const string eatFood = "CgkI_OOM1ukMEAIQBw";
	public const string MakeHungry = "CgkI_OOM1ukMEAIQCA";
	public const string EnergyPot = "CgkI_OOM1ukMEAIQCQ";
	public const string BuyCustomes = "CgkI_OOM1ukMEAIQCw";
	public const string BuyLamp = "CgkI_OOM1ukMEAIQDA";
	public const string BuyClothes = "CgkI_OOM1ukMEAIQBQ";
	public const string BuyGlasses = "CgkI_OOM1ukMEAIQDQ";
	public const string BuyHair = "CgkI_OOM1ukMEAIQDg";
	public const string BuyHat = "CgkI_OOM1ukMEAIQDw";
	public const string BuyMoustaches = "CgkI_OOM1ukMEAIQEA";
	public const string HaveAll = "CgkI_OOM1ukMEAIQEQ";
	public const string ShowerTime = "CgkI_OOM1ukMEAIQEg";
	//Facebook
	public const string FacebookPhotoUrl = "http://games.example/gamesfiles/chobi/facebook/share/generic.jpg";
	public const string FeedLink = "https://apps.facebook.com/mychobi/?fb_source=feed";
	public const string FeedCaption = "Chobi";
	public const string FeedDescription = "Hey guys! I got my Chobi,. Come and get yours now!";
	public const string GiftObjectId = "906535429419899";
	public const string SendGiftTitle = "titulo";
	public const string SendGiftMessage = "caption";
	//GPS
	public const string KeyLeaderboard = "CgkI_OOM1ukMEAIQAQ";
	/// <summary>
	/// CoinsRewarded and AddCoinsButton are plain coin counts; being const, their values are
	/// compiled into each caller, so changing one means rebuilding those callers too.
	/// </summary>
	public const int CoinsRewarded = 500;
	public const int AddCoinsButton = 100;



}
