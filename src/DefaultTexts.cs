/*
 * Holds the game's player-facing texts in four per-language dictionaries keyed by identifiers such
 * as "Tuto_Kitchen", and hands them out by key. loadTextsByLang reads the saved language code from
 * PlayerPrefs and stores it in the shared static _lang. It then creates the matching dictionary
 * and fills it through one of the four language loaders. getTextValue later uses that same _lang
 * to choose which dictionary to search, so loadTextsByLang must run before any lookup and again
 * after the saved code changes. A separate English routine writes the same kind of key/value pairs
 * into PlayerPrefs rather than into a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so the tables are reached through the class name without an instance.
/// The shown members use no instance state and no Unity message method, so attaching this component
/// to a GameObject adds no behaviour of its own.
/// </summary>
public class DefaultTexts : MonoBehaviour {
	
	/// <summary>
	/// English table, created and filled only when the saved code is "en". All four table fields
	/// start null. After one loadTextsByLang call only the table for the saved code exists. Tables
	/// built by earlier calls with other codes stay in memory but are not read, because
	/// getTextValue consults only the table that matches _lang.
	/// </summary>
	public static Dictionary<string, string> _dLangEN;
	/// <summary>
	/// Spanish table, built when the saved code is "es" and searched only while _lang equals "es".
	/// </summary>
	public static Dictionary<string, string> _dLangES;
	/// <summary>
	/// Portuguese table, built when the saved code is "pt". It stays null until then, so it must
	/// not be read directly before loadTextsByLang has loaded that language.
	/// </summary>
	public static Dictionary<string, string> _dLangPT;
	/// <summary>
	/// Russian table, built when the saved code is "ru". Its keys are the same Latin identifiers
	/// used by the other tables, while its values are Cyrillic.
	/// </summary>
	public static Dictionary<string, string> _dLangRU;

	/// <summary>
	/// Current language code, written by loadTextsByLang and read by getTextValue. It starts empty,
	/// which falls into the default branch of both switches, so lookups return "-" until a
	/// supported code has been loaded. Matching is exact and case-sensitive: "EN" or "en-US" would
	/// also fall to the default branch.
	/// </summary>
	public static string  _lang= "";

    /// <summary>
    /// Rebuilds the table for the saved language. Each call replaces the chosen dictionary with a
    /// new empty one before filling it. This matters because the loaders use Dictionary.Add, which
    /// throws ArgumentException on the first repeated key if a table is filled a second time.
    /// Because of the fresh dictionary, calling this again after the player changes language is
    /// fine.
    /// </summary>
    public static void loadTextsByLang() { 
		
		// PlayerPrefs returns the fallback "" when "defaultLanguage" was never saved. _lang is
		// overwritten even then, so a missing preference sends lookups back to the "-" placeholder
		// instead of keeping a language that was loaded earlier.
		_lang = PlayerPrefs.GetString("defaultLanguage", "");

		// The four case labels are the only codes that load any texts, and each is compared as an
		// exact string.
		switch(_lang){
			
		case "en":
			// The new dictionary uses the default ordinal, case-sensitive comparer, so keys such
			// as "Ball" and "Balls", or "Hunger" and "Hungry", are distinct entries.
			_dLangEN = new Dictionary<string, string>();
			loadENtexts();
			break;
			
		case "es":
			// Order matters here: the table must exist before loadEStexts runs, because each
			// loader writes into its field without creating it.
			_dLangES = new Dictionary<string, string>();
			loadEStexts();
			break;
			
		case "pt":
			// Only the Portuguese table is touched in this branch; the English, Spanish and
			// Russian fields keep whatever they held before.
			_dLangPT = new Dictionary<string, string>();
			loadPTtexts();
			break;

		case "ru":
			// Russian values are ordinary .NET strings, so the Cyrillic text needs no special
			// handling in the dictionary.
			_dLangRU = new Dictionary<string, string>();
			loadRUtexts();
			break;

		// Any other code, including the empty fallback, loads nothing and leaves all four tables
		// as they were.
		default:
			break;
			
		}
		
	}

	/// <summary>
	/// Returns the text for aValue in the current language, or "-" when the language is unsupported
	/// or the key is absent. Precondition: for a supported _lang, loadTextsByLang must already have
	/// created that language's table. Example: with _lang "en", getTextValue("Hungry") gives
	/// "Hunger", while getTextValue("Hunger") gives "Lose weight!", because the two keys are
	/// separate entries.
	/// </summary>
	public static string getTextValue(string aValue){
		
		// Switches on the same shared _lang that loadTextsByLang set, so the chosen table and the
		// lookup stay in step without extra state.
		switch(_lang){
			
		case "en":
			// The ContainsKey check prevents the KeyNotFoundException that the indexer raises for
			// an unknown key, at the cost of a second hash lookup. A null aValue makes ContainsKey
			// throw ArgumentNullException.
			if(_dLangEN.ContainsKey(aValue))
				return _dLangEN[aValue];
			// A missing key breaks out of the switch instead of trying another language, so there
			// is no fallback to English; execution goes to the final return.
			break;
			
		// An entry whose stored value is empty, such as "default_status", returns "" rather than
		// "-". An entry that is present but blank can therefore be told apart from a missing one.
		case "es":
			if(_dLangES.ContainsKey(aValue))
				return _dLangES[aValue];
			break;
			
		// A key that exists only in another language's table still yields "-" here, because each
		// case searches its own table alone.
		case "pt":
			if(_dLangPT.ContainsKey(aValue))
				return _dLangPT[aValue];
			break;

		// Keys are compared ordinally, so the Latin key must be passed even though the value that
		// comes back is Cyrillic.
		case "ru":
			if(_dLangRU.ContainsKey(aValue))
				return _dLangRU[aValue];
			break;
			
		// Unsupported or empty language: no table is consulted, so no table needs to exist for
		// this path.
		default:
			break;
			
		}

		// One placeholder covers every miss. A missing translation comes back as a visible dash
		// rather than null or an exception, so the result can be used directly as text.
		return "-";
		
	}
	
	/// <summary>
	/// Fills _dLangEN, which loadTextsByLang must create first. Each key may occur only once here,
	/// because Add throws ArgumentException on a duplicate and the fill then stops part-way,
	/// keeping only the entries added before it. A key added here must also be added to the other
	/// three loaders; otherwise getTextValue returns "-" for it in those languages.
	/// </summary>
	public static void loadENtexts()
    {
        // Sign-in and access status texts. "signed_in_status" ends with a space, so joining a name
        // directly after it leaves one space between the two.
        _dLangEN.Add("sign_out_button_name", "Sing out");
        _dLangEN.Add("revoke_access_button_name", "Revoke access");
        _dLangEN.Add("default_status", "");
        _dLangEN.Add("signing_in_status", "Signing in with Google+");
        _dLangEN.Add("plus_generic_error", "Sign in with Google is not available.");
        _dLangEN.Add("revoke_access_status", "Revoked access.");
        _dLangEN.Add("revoke_access_error_status", "Unable to revoke access.");
        _dLangEN.Add("unknown_person", "Unknown");
        _dLangEN.Add("signed_in_status", "Signed in as ");
        _dLangEN.Add("loading_status", "Loading…");
        _dLangEN.Add("signed_out_status", "Signed out.");

        // "share_title" is a different key from "Share" further down, because lookups match the
        // whole key and are case-sensitive.
        _dLangEN.Add("plus_one_medium_name", "Medium +1 button");
        _dLangEN.Add("share_title", "Share");
        _dLangEN.Add("share_message", "Would you like to share?");



        // Key names mix styles and languages, but lookups depend only on the exact key string.
        // Renaming a key here requires the same rename in every loader and at every lookup that
        // uses it.
        _dLangEN.Add("NoPotions", "No potions left");
		_dLangEN.Add("Nevera_Vacia","The fridge is empty!");
		
		
		// Tutorial bodies carry \n line breaks inside the value, so the text comes back already
		// split into lines. Tuto_Kitchen has one break and returns two lines, while Tuto_Lab has
		// three and returns four. Each matching ...Title key holds the room name separately.
		_dLangEN.Add("Tuto_Kitchen","Feed Chobi dragging\nfood to its mouth.");
		_dLangEN.Add("Tuto_KitchenTitle","Kitchen");
		
		_dLangEN.Add("Tuto_Bathroom","Clean Chobi by soaking\n and washing it");
		_dLangEN.Add("Tuto_BathroomTitle","Bathroom");
		
		_dLangEN.Add("Tuto_Lab","Give Chobi\ndifferent potions\nto make him\nfeel better");
		_dLangEN.Add("Tuto_LabTitle","Lab");
		
		_dLangEN.Add("Tuto_Playroom","Access the\nmini game menu\nor play ball\nwith Chobi");
		_dLangEN.Add("Tuto_PlayroomTitle","Playroom");
		
		_dLangEN.Add("Tuto_Bedroom","Let Chobi get\nsome rest.\nTurn the\nlights off!");
		_dLangEN.Add("Tuto_BedroomTitle","Bedroom");
		
		_dLangEN.Add("Tuto_Hall","Chobi will repeat\nwhatever you say\nwhile tapping the\nmicrophone");
		_dLangEN.Add("Tuto_HallTitle","Hall");
		
		_dLangEN.Add("Potions","Potions");
		
		_dLangEN.Add("Games","Games");
		
		_dLangEN.Add("Store","Store");
		_dLangEN.Add("AnyPurchase","Any purchase removes ads");
		_dLangEN.Add("removeAds","Remove Ads");
		_dLangEN.Add("UnlockAll","Unlock All");
		
		
		// Food category labels. The "vegetables" key starts with a lowercase letter, so a lookup
		// for "Vegetables" would return "-".
		_dLangEN.Add("Meat","Meat");
		_dLangEN.Add("Pizza","Pizza");
		_dLangEN.Add("Sushi","Sushi");
		_dLangEN.Add("Dessert","Desserts");
		_dLangEN.Add("vegetables","Vegetables");
		_dLangEN.Add("Beverages","Beverages");
		_dLangEN.Add("Chocolate","Chocolate");
		_dLangEN.Add("Fruit","Fruit");
		_dLangEN.Add("Food","Food");
		
		
		// The displayed text comes from the value, not the key name: "Soaps" and the later
		// "Sponge" both yield "Sponges", and "Shower" yields "Showers".
		_dLangEN.Add("Bathroom","Bathroom");
		_dLangEN.Add("Soaps","Sponges");
		_dLangEN.Add("Shower","Showers");
		_dLangEN.Add("Lamps","Lamps");
		
		
		_dLangEN.Add("Balls","Balls");
		
		_dLangEN.Add("Clothes","Clothes");
		
		_dLangEN.Add("Plants","Plants");
		
		
		// Store prompts come in numbered halves (LevelRequst1/2, OpenStoreIap1/2) that are looked
		// up separately. The key spelling "LevelRequst" has to be passed exactly as written here.
		_dLangEN.Add("HaveIt","Already got it!");
		_dLangEN.Add("LevelRequst1","Your level is too low to buy this item.");
		_dLangEN.Add("LevelRequst2","Would you like to UNLOCK and PURCHASE this item?");
		_dLangEN.Add("OpenStoreIap1","You do not have enough coins.");
		_dLangEN.Add("OpenStoreIap2","Would you like to go to the store?");
		// "Yes" and "No" are plain shared keys, so changing their values changes the text for
		// every lookup of those keys in this language.
		_dLangEN.Add("Yes","Yes");
		_dLangEN.Add("No","No");
		
		
		
		// Stat and settings labels. The key "Languague" is spelled this way in all four loaders,
		// so a lookup for "Language" returns "-".
		_dLangEN.Add("Stats","Stats");
		_dLangEN.Add("Fun","Fun");
		_dLangEN.Add("Hungry","Hunger");
		_dLangEN.Add("Health","Health");
		_dLangEN.Add("Energy","Energy");
		_dLangEN.Add("Languague","Language");
		_dLangEN.Add("Sound","Sounds");
		_dLangEN.Add("Notifications","Notifications");
		_dLangEN.Add("Tutorial","Tutorial");
		
		
		_dLangEN.Add("EnergyMinigames","Your pet is too tired to play");
		
		
		// Each mini-game has Title_, Description_ and GameOver_Description_ keys built from one
		// suffix. Food Drop has two game-over texts, suffixed _1 and _2, and each other game has
		// one.
		_dLangEN.Add("Title_FoodDrop","Food Drop");
		_dLangEN.Add("Description_FoodDrop","Feed Chobi! Skip other objects and do not miss too much food!");
		
		_dLangEN.Add("GameOver_Description_FoodDrop_1","You missed too much food!");
		_dLangEN.Add("GameOver_Description_FoodDrop_2","Your pet ate a bad thing!");
		
		// Memo Pet and Pet Sort both end with "Time is up!" under separate GameOver_Description_
		// keys, so either can be reworded without touching the other.
		_dLangEN.Add("Title_MemoPet","Memo Pet");
		_dLangEN.Add("Description_MemoPet","Pair the Cards!");
		_dLangEN.Add("GameOver_Description_MemoPet","Time is up!");
		
		_dLangEN.Add("Title_PetFall","Pet Fall");
		_dLangEN.Add("Description_PetFall","Your pet likes to fall! Avoid all obstacles!");
		_dLangEN.Add("GameOver_Description_PetFall","You hit too many obstacles!");
		
		_dLangEN.Add("Title_PetSort","Pet Sort");
		_dLangEN.Add("Description_PetSort","Sort the cards! Same card, same direction. Different card, different direction.");
		_dLangEN.Add("GameOver_Description_PetSort","Time is up!");
		
		_dLangEN.Add("Title_SimonPet","Simon Pet");
		_dLangEN.Add("Description_SimonPet","Repeat the color sequence!");
		_dLangEN.Add("GameOver_Description_SimonPet","Wrong sequence!");
		
		// Shared mini-game labels. "SoundMG" is separate from the settings key "Sound": in English
		// they give "Sound" and "Sounds" respectively.
		_dLangEN.Add("Score","Score");
		_dLangEN.Add("Best_Score","Best Score");
		_dLangEN.Add("Play","Play!");
		_dLangEN.Add("Play_Again","Play Again!");
		_dLangEN.Add("Pause","Pause");
		_dLangEN.Add("Resume","Resume");
		_dLangEN.Add("Restart","Restart");
		_dLangEN.Add("SoundMG","Sound");
		_dLangEN.Add("Quit","Quit");
		_dLangEN.Add("Game_Over","Game Over");
		// Every Title_ key holds the same English game name in all four loaders; only the
		// descriptions and game-over texts differ by language.
		_dLangEN.Add("Title_PetSwim","Pet Swim");
		_dLangEN.Add("Description_PetSwim","Tap to avoid obstacles!");
		
		_dLangEN.Add("GameOver_Description_PetSwim","You hit an obstacle");
		_dLangEN.Add("Title_PetTumble","Pet Tumble");
		_dLangEN.Add("Description_PetTumble","Tumble your way down!");
		_dLangEN.Add("GameOver_Description_PetTumble","You got smashed!");
		_dLangEN.Add("Your_Turn","Your Turn!");
		_dLangEN.Add("Excellent","Excellent!");
		_dLangEN.Add("Missed","Missed");
		_dLangEN.Add("Hits","Hits");
		// SmallHealth and BigHealth start with a space, and getTextValue keeps it, so the returned
		// text begins with that space.
		_dLangEN.Add("SmallHealth"," +25 % health");
		_dLangEN.Add("BigHealth"," +50% health");
		// EnergyPot has no leading space in English, while the Portuguese value starts with one;
		// the spacing is set per language in each value.
		_dLangEN.Add("EnergyPot", "100% Energy");
		_dLangEN.Add("MaxPot","All stats 100%");
		
		
		
		_dLangEN.Add("Hunger","Lose weight!");
		
		
		
		// Closet categories. As elsewhere, the key name differs from the text: "Customes" yields
		// "Costumes" and "Eyelash" yields "Eyelashes".
		_dLangEN.Add("Hair","Hair");
		_dLangEN.Add("Hats","Hats");
		_dLangEN.Add("Glasses","Glasses");
		_dLangEN.Add("Eyelash","Eyelashes");
		_dLangEN.Add("Customes","Costumes");
		_dLangEN.Add("Moustaches","Moustaches");
		
		
		// "Closet", "GeneralStore" and the earlier "Store" are separate keys. "GeneralStore" and
		// "Store" give the same text in each of the four languages, yet each can still be changed
		// on its own.
		_dLangEN.Add("Closet","Closet");
		
		_dLangEN.Add("GeneralStore","Store");
		
		// "Ball" and "Balls" both yield "Balls" in English, but they remain two entries, so both
		// must be kept in step in every loader.
		_dLangEN.Add("Ball","Balls");
		
		
		_dLangEN.Add("Sponge","Sponges");
		
		_dLangEN.Add("Backgrounds","Backgrounds");
		
		
		_dLangEN.Add("Settings","Settings");
		
		
		
		// "ReachedLevel" contains no {0} slot, unlike the share_mini texts, so getTextValue alone
		// never returns a level number with it.
		_dLangEN.Add("Congratulations","Congratulations!");
		_dLangEN.Add("Level","Level");
		_dLangEN.Add("ReachedLevel","You reached level");
		_dLangEN.Add("GrowUp","You are a grown up now");
		// "Login", "ButtonFacebookTitleLogin" and "PopupLoginFacebook1" are three independent keys
		// for related texts; editing one leaves the others unchanged.
		_dLangEN.Add("Login","Login facebook");
		_dLangEN.Add("Accept","Accept");
		_dLangEN.Add("Send","Send");
		_dLangEN.Add("Invite","Invite");
		_dLangEN.Add("Share","Share");
		
		// Texts in numbered pairs (GiftText1/2, Photo1/2, Invita1/2) are independent entries.
		// Fetching one half never returns the other, so each half needs its own lookup.
		_dLangEN.Add("GiftText1","Accept and send");
		_dLangEN.Add("GiftText2","Facebook gifts!");
		_dLangEN.Add("Photo1","Take a picture and");
		_dLangEN.Add("Photo2","share it on Facebook!");
		_dLangEN.Add("Invita1","Invite");
		_dLangEN.Add("Invita2","Facebook friends!");
		_dLangEN.Add("ShareFacebook","Share Chobi!");
		_dLangEN.Add("Cancel","Cancel");
		_dLangEN.Add("TakePicture","Take a picture");
		_dLangEN.Add("ShareSuccess","Share success");
		_dLangEN.Add("ShareFailed","Error");
		
		// One message per reward category, each fixed text with no placeholder. The suffixes
		// (Clothe, Glass, Custom) must match exactly when looked up.
		_dLangEN.Add("GiftFood","You got some food!");
		_dLangEN.Add("GiftBalls","You got a new ball!");
		_dLangEN.Add("GiftClothe","You got new clothe!");
		_dLangEN.Add("GiftGlass","You got new glasses!");
		_dLangEN.Add("GiftHair","You got a new hair style!");
		_dLangEN.Add("GiftMoustaches","You got a new moustache!");
		_dLangEN.Add("GiftShower","You got a new shower!");
		_dLangEN.Add("GiftSoaps","You got a new sponge!");
		_dLangEN.Add("GiftHat","You got a new hat!");
		_dLangEN.Add("GiftCustom","You got a new costume!");
		_dLangEN.Add("GiftEyelash","You got new eyelashes!");
		_dLangEN.Add("GiftBackground","You got a new backgroud!");
		_dLangEN.Add("GiftPlant","You got a new plant!");
		
		_dLangEN.Add("share_mini_1","I scored {0} points playing Food Drop");
		// The values for share_mini_2 and share_mini_3 end with a space, and that space stays in
		// the formatted result.
		_dLangEN.Add("share_mini_2","I scored {0} points playing Memo Pet ");
		_dLangEN.Add("share_mini_3","I scored {0} points playing Pet Fall ");
		_dLangEN.Add("share_mini_4","I scored {0} points playing Pet Sort");
		_dLangEN.Add("share_mini_5","I scored {0} points playing Simon Pet");
		_dLangEN.Add("share_mini_6","I scored {0} points playing Pet Swim");
		_dLangEN.Add("share_mini_7","I scored {0} points playing Pet Tumble");
		
		// "Share_successful" and "ShareSuccess" differ in case and spelling, so they are distinct
		// keys with different values.
		_dLangEN.Add("Share_successful","Share Successful");
		_dLangEN.Add("Share_failed","Share Failed");
		// "Ok_button" holds "Ok" in all four loaders, but it is still read through the
		// per-language table like any other key.
		_dLangEN.Add("Ok_button","Ok");
		_dLangEN.Add("PopupLoginFacebook1","Login to Facebook");
		_dLangEN.Add("PopupLoginFacebook2","and get awesome Gifts");
		_dLangEN.Add("PopupSharePhoto","Share a picture of Chobi");
		_dLangEN.Add("PopupSharePhotoButton","Share now!");
		_dLangEN.Add("PopupSendGifts","Send Gifts to your friends!");
		_dLangEN.Add("PopupSendGiftsButton","Send now!");
		_dLangEN.Add("PopupInviteFriends","Invite your friends");
		_dLangEN.Add("PopupInviteFriendsButton","Invite now!");
		
		_dLangEN.Add("ButtonFacebookTitle","Facebook rewards");
		_dLangEN.Add("ButtonFacebookTitleLogin","Login");
		_dLangEN.Add("SendGiftSuccess","Gift sent successfully");
		_dLangEN.Add("SendGiftFailed","Gift send failed");
		
		
		// OpenStoreIap3 continues the numbered OpenStoreIap group but has no {0} slot, so any
		// amount shown with it is not inserted by this class.
		_dLangEN.Add("OpenStoreIap3","Would you like to watch a video for");
		_dLangEN.Add("OpenRewardFailed","No video available, try again later");
		
		
		_dLangEN.Add("TutorialTakePicture","Every picture you take will be shared on Facebook!");
		
		
		
		
		_dLangEN.Add("Experience","Experience");
		
		// Keys beginning with "not" hold pet-status alerts, and the key names do not match the
		// texts: "notfun" gives "Your Pet is sick!". The right key has to be chosen by its value
		// here, not by its name.
		_dLangEN.Add("nothambre","Your Pet is hungry!");
		_dLangEN.Add("notfun","Your Pet is sick!");
		_dLangEN.Add("notsleep","Your Pet is tired!");
		_dLangEN.Add("notbored","Your Pet is bored!");
		// The key "achievements" is lowercase, unlike most keys, so "Achievements" would return
		// "-".
		_dLangEN.Add("achievements","Achievements");

		
        
    }

	/// <summary>
	/// Fills _dLangES. It is called from loadTextsByLang after a fresh dictionary is created.
	/// Because it is public it can also be called elsewhere, but on a table that is already filled
	/// its first Add throws.
	/// </summary>
	public static void loadEStexts(){
		
		// Values are returned exactly as stored, with no fallback between languages, so the
		// English text in this sign-in block is what Spanish lookups of these keys return.
		_dLangES.Add("sign_out_button_name", "Sing out");
		_dLangES.Add("revoke_access_button_name", "Revoke access");
		_dLangES.Add("default_status", "");
		_dLangES.Add("signing_in_status", "Signing in with Google+");
		_dLangES.Add("plus_generic_error", "Sign in with Google is not available.");
		_dLangES.Add("revoke_access_status", "Revoked access.");
		_dLangES.Add("revoke_access_error_status", "Unable to revoke access.");
		_dLangES.Add("unknown_person", "Unknown");
		_dLangES.Add("signed_in_status", "Signed in as ");
		_dLangES.Add("loading_status", "Loading…");
		_dLangES.Add("signed_out_status", "Signed out.");
		
		_dLangES.Add("plus_one_medium_name", "Medium +1 button");
		_dLangES.Add("share_title", "Compartir");
		_dLangES.Add("share_message", "Te gustaría compartir?");
		
		
		
		_dLangES.Add("NoPotions", "No hay más pociones");
		_dLangES.Add("Nevera_Vacia","La nevera está vacía!");
		
		// The Spanish tutorial texts put their \n breaks at different points from the English
		// ones. Each language stores its own breaks, so changing line layout in one loader leaves
		// the others alone.
		_dLangES.Add("Tuto_Kitchen","Alimenta a Chobi\narrastrando la comida\nhasta su boca.");
		_dLangES.Add("Tuto_KitchenTitle","Cocina");
		
		_dLangES.Add("Tuto_Bathroom","Limpia a Chobi.\nusa la esponja y\nrocíalo con agua.");
		_dLangES.Add("Tuto_BathroomTitle","Baño");
		
		
		_dLangES.Add("Tuto_Lab","Suministra a Chobi\nde diferentes pociones,\nque le ayudaran\na sentirse mejor.");
		_dLangES.Add("Tuto_LabTitle","Laboratorio");
		
		_dLangES.Add("Tuto_Playroom","Accede al menú de\nminijuegos desde\nel joystik o juega\na la pelota con Chobi.");
		_dLangES.Add("Tuto_PlayroomTitle","Sala de juegos");
		
		_dLangES.Add("Tuto_Bedroom","Duerme a Chobi\ncuando esté cansado.\n¡Apágale la luz!");
		_dLangES.Add("Tuto_BedroomTitle","Dormitorio");
		
		_dLangES.Add("Tuto_Hall","Chobi repetira\ntodo lo que digas\nmientras presionas\nel micrófono.");
		_dLangES.Add("Tuto_HallTitle","Vestíbulo");
		
		_dLangES.Add("Potions","Pociones");
		
		_dLangES.Add("Games","Juegos");
		
		_dLangES.Add("Store","Tienda");
		_dLangES.Add("AnyPurchase","Cualquier compra quita los ads");
		_dLangES.Add("removeAds","Quitar Ads");
		_dLangES.Add("UnlockAll","Desbloquear todo");
		
		
		_dLangES.Add("Meat","Carnes");
		_dLangES.Add("Pizza","Pizzas");
		_dLangES.Add("Sushi","Sushis");
		_dLangES.Add("Dessert","Postres");
		_dLangES.Add("vegetables","Vegetales");
		_dLangES.Add("Beverages","Bebidas");
		_dLangES.Add("Chocolate","Chocolates");
		_dLangES.Add("Fruit","Fruta");
		_dLangES.Add("Food","Comida");
		
		
		_dLangES.Add("Bathroom","Baño");
		_dLangES.Add("Soaps","Esponjas");
		_dLangES.Add("Shower","Duchas");
		_dLangES.Add("Lamps","Lámparas");
		
		
		_dLangES.Add("Balls","Pelotas");
		
		_dLangES.Add("Clothes","Ropa");
		
		_dLangES.Add("Plants","Plantas");
		
		
		_dLangES.Add("HaveIt","Lo tengo!");
		_dLangES.Add("LevelRequst1","Tu nivel es demasiado bajo para comprar este ítem.");
		_dLangES.Add("LevelRequst2","Te gustaría desbloquearlo y comprarlo?");
		_dLangES.Add("OpenStoreIap1","No tienes suficientes monedas.");
		_dLangES.Add("OpenStoreIap2","Te gustaría ir al store?");
		_dLangES.Add("Yes","Si");
		_dLangES.Add("No","No");
		
		
		_dLangES.Add("Stats","Estadísticas");
		_dLangES.Add("Fun","Diversión");
		_dLangES.Add("Hungry","Hambre");
		_dLangES.Add("Health","Salud");
		_dLangES.Add("Energy","Energía");
		_dLangES.Add("Languague","Lenguaje");
		_dLangES.Add("Sound","Sonidos");
		_dLangES.Add("Notifications","Notificaciones");
		_dLangES.Add("Tutorial","Tutorial");
		
		_dLangES.Add("EnergyMinigames","Chobi está muy cansado para jugar");
		
		
		_dLangES.Add("Title_FoodDrop","Food Drop");
		_dLangES.Add("Description_FoodDrop","Esquiva los obstaculos y no dejes caer la comida!");
		
		_dLangES.Add("GameOver_Description_FoodDrop_1","Has dejado caer demasiada comida!");
		_dLangES.Add("GameOver_Description_FoodDrop_2","Has comido algo malo!");
		
		_dLangES.Add("Title_MemoPet","Memo Pet");
		_dLangES.Add("Description_MemoPet","Encuentra las cartas iguales!");
		_dLangES.Add("GameOver_Description_MemoPet","El tiempo se ha terminado!");
		
		_dLangES.Add("Title_PetFall","Pet Fall");
		_dLangES.Add("Description_PetFall","Esquiva los obstaculos!");
		_dLangES.Add("GameOver_Description_PetFall","Golpeaste muchos obstaculos!");
		
		_dLangES.Add("Title_PetSort","Pet Sort");
		_dLangES.Add("Description_PetSort","Ordena las Fichas! Misma ficha, misma dirección. Ficha distinta, dirección distinta.");
		_dLangES.Add("GameOver_Description_PetSort","El tiempo se ha terminado!");
		
		_dLangES.Add("Title_SimonPet","Simon Pet");
		_dLangES.Add("Description_SimonPet","Repite la secuencia!");
		_dLangES.Add("GameOver_Description_SimonPet","Secuencia incorrecta!");
		
		_dLangES.Add("Score","Puntos");
		_dLangES.Add("Best_Score","Mayor Puntaje");
		_dLangES.Add("Play","Jugar!");
		_dLangES.Add("Play_Again","Reintentar!");
		_dLangES.Add("Pause","Pausado");
		_dLangES.Add("Resume","Continuar");
		_dLangES.Add("Restart","Reiniciar");
		_dLangES.Add("SoundMG","Sonido");
		_dLangES.Add("Quit","Salir");
		_dLangES.Add("Game_Over","Fin del juego");
		
		_dLangES.Add("Title_PetSwim","Pet Swim");
		_dLangES.Add("Description_PetSwim","Toca para esquivar los obstáculos");
		
		_dLangES.Add("GameOver_Description_PetSwim","Has chocado un obstáculo");
		_dLangES.Add("Title_PetTumble","Pet Tumble");
		_dLangES.Add("Description_PetTumble","Rueda y encuentra el camino para seguir bajando");
		
		_dLangES.Add("GameOver_Description_PetTumble","Has sido aplastado");
		_dLangES.Add("Your_Turn","Tu turno");
		_dLangES.Add("Excellent","Excelente");
		_dLangES.Add("Missed","Perdidos");
		_dLangES.Add("Hits","Golpes");
		_dLangES.Add("SmallHealth"," +25 % Salud");
		_dLangES.Add("BigHealth"," +50% Salud");
		_dLangES.Add("EnergyPot","100% Energía");
		_dLangES.Add("MaxPot","Atributos al 100%");
		
		
		
		_dLangES.Add("Hunger","Perder peso!");
		
		
		
		_dLangES.Add("Hair","Pelo");
		_dLangES.Add("Hats","Sombreros");
		_dLangES.Add("Glasses","Gafas");
		_dLangES.Add("Eyelash","Pestañas");
		_dLangES.Add("Customes","Disfraces");
		_dLangES.Add("Moustaches","Bigotes");
		
		
		_dLangES.Add("Closet","Ropero");
		
		_dLangES.Add("GeneralStore","Tienda");
		
		_dLangES.Add("Ball","Pelotas");
		
		
		_dLangES.Add("Sponge","Esponjas");
		
		_dLangES.Add("Backgrounds","Fondos");
		
		
		_dLangES.Add("Settings","Configuración");
		
		
		
		_dLangES.Add("Congratulations","Felicitaciones!");
		_dLangES.Add("Level","Nivel");
		_dLangES.Add("ReachedLevel","Pasaste de nivel");
		_dLangES.Add("GrowUp","Ahora eres adulto!");
		_dLangES.Add("Login","Login Facebook");
		_dLangES.Add("Accept","Aceptar");
		_dLangES.Add("Send","Enviar");
		_dLangES.Add("Invite","Invitar");
		_dLangES.Add("Share","Compartir");
		
		_dLangES.Add("GiftText1","Aceptar y enviar");
		_dLangES.Add("GiftText2","Regalos de Facebook");
		_dLangES.Add("Photo1","Saca una foto y ");
		_dLangES.Add("Photo2","compártela en Facebook");
		_dLangES.Add("Invita1","Invitar amigos");
		_dLangES.Add("Invita2","de Facebook");
		_dLangES.Add("ShareFacebook","Compartir Chobi!");
		_dLangES.Add("Cancel","Cancelar");
		_dLangES.Add("TakePicture","Sacar foto");
		_dLangES.Add("ShareSuccess","compartido");
		_dLangES.Add("ShareFailed","Error");
		
		_dLangES.Add("GiftFood","Te regalaron comida!");
		_dLangES.Add("GiftBalls","Te regalaron una pelota nueva!");
		_dLangES.Add("GiftClothe","Te regalaron ropa nueva!");
		_dLangES.Add("GiftGlass","Te regalaron gafas nuevos!");
		_dLangES.Add("GiftHair","Te regalaron peinados nuevos!");
		_dLangES.Add("GiftMoustaches","Te regalaron un bigote nuevo!");
		_dLangES.Add("GiftShower","Te regalaron una ducha nueva!");
		_dLangES.Add("GiftSoaps","Te regalaron una esponja nueva!");
		_dLangES.Add("GiftHat","Te regalaron un sombrero nuevo!");
		_dLangES.Add("GiftCustom","Te regalaron un disfraz nuevo!");
		_dLangES.Add("GiftEyelash","Te regalaron nuevas pestañas!");
		_dLangES.Add("GiftBackground","Te regalaron un nuevo fondo!");
		_dLangES.Add("GiftPlant","Te regalaron una planta nueva!");
		
		// The {0} slot sits mid-sentence in these values. string.Format fills the slot by index,
		// not by position, so each language may place the score wherever its wording needs.
		_dLangES.Add("share_mini_1","Alcancé un puntaje de {0} puntos en el Food Drop");
		_dLangES.Add("share_mini_2","Alcancé un puntaje de {0} puntos en el Memo Pet");
		_dLangES.Add("share_mini_3","Alcancé un puntaje de {0} puntos en el Pet Fall");
		_dLangES.Add("share_mini_4","Alcancé un puntaje de {0} puntos en el Pet Sort");
		_dLangES.Add("share_mini_5","Alcancé un puntaje de {0} puntos en el Simon Pet");
		_dLangES.Add("share_mini_6","Alcancé un puntaje de {0} puntos en el Pet Swim");
		_dLangES.Add("share_mini_7","Alcancé un puntaje de {0} puntos en el Pet Tumble");
		
		_dLangES.Add("Share_successful","Has compartido!");
		_dLangES.Add("Share_failed","Imposible compartir!");
		_dLangES.Add("Ok_button","Ok");
		_dLangES.Add("PopupLoginFacebook1","Conéctate a Facebook");
		_dLangES.Add("PopupLoginFacebook2","y obtén regalos");
		_dLangES.Add("PopupSharePhoto","Comparte una foto de Chobi!");
		_dLangES.Add("PopupSharePhotoButton","Compartir!");
		_dLangES.Add("PopupSendGifts","Envia regalos a tus amigos!");
		_dLangES.Add("PopupSendGiftsButton","Enviar!");
		_dLangES.Add("PopupInviteFriends","Invita amigos!");
		_dLangES.Add("PopupInviteFriendsButton","Invitar!");
		
		_dLangES.Add("ButtonFacebookTitle","Premios Facebook");
		_dLangES.Add("ButtonFacebookTitleLogin","Conectar");
		_dLangES.Add("SendGiftSuccess","Regalo enviado exitosamente");
		_dLangES.Add("SendGiftFailed","Fallo envio");
		
		
		_dLangES.Add("OpenStoreIap3","Te gustaría ver un video por");
		_dLangES.Add("OpenRewardFailed","No hay video disponible, inténtalo más tarde");
		_dLangES.Add("TutorialTakePicture","Tus fotos se compartiran en Facebook!");
		
		
		
		_dLangES.Add("Experience","Experiencia");
		_dLangES.Add("nothambre","Chobi tiene hambre!");
		_dLangES.Add("notfun","Chobi está enfermo!");
		_dLangES.Add("notsleep","Chobi está cansado!");
		_dLangES.Add("notbored","Chobi está aburrido!");
		_dLangES.Add("achievements","Logros");
		
	}

	/// <summary>
	/// Fills _dLangPT, under the same precondition that loadTextsByLang created the table first.
	/// Several values here end with a space, and getTextValue returns them with that space.
	/// </summary>
	public static void loadPTtexts(){
		
		_dLangPT.Add("sign_out_button_name", "Sign out");
		_dLangPT.Add("revoke_access_button_name", "Revogar acesso");
		_dLangPT.Add("default_status", "");
		_dLangPT.Add("signing_in_status", "Entrar no Google+");
		_dLangPT.Add("plus_generic_error", "Entrar no Google+ não esta disponível");
		_dLangPT.Add("revoke_access_status", "Acesso revogado");
		_dLangPT.Add("revoke_access_error_status", "Não é possível revogar o acesso");
		_dLangPT.Add("unknown_person", "Desconhecido");
		_dLangPT.Add("signed_in_status", "Entrou como ");
		_dLangPT.Add("loading_status", "Carregando...");
		_dLangPT.Add("signed_out_status", "Signed out.");
		
		_dLangPT.Add("plus_one_medium_name", "Médio +1 botão");
		_dLangPT.Add("share_title", "Compartilhar");
		_dLangPT.Add("share_message", "Gostaria de compartilhar?");


		_dLangPT.Add("NoPotions","Não há mais posições");
		_dLangPT.Add("Nevera_Vacia","A geladeira está vazia");
		
		
		_dLangPT.Add("Tuto_Kitchen","Alimentar Chobi\narrastando a comida\naté sua boca.");
		_dLangPT.Add("Tuto_KitchenTitle","Cozinha");
		
		_dLangPT.Add("Tuto_Bathroom","Limpe Chobi\nensaboando com esponja\ne lavando");
		_dLangPT.Add("Tuto_BathroomTitle","Banheiro");
		
		
		_dLangPT.Add("Tuto_Lab","Dê a Chobi\ndiferente poções\npara fazê-lo\nse sentir melhor.");
		_dLangPT.Add("Tuto_LabTitle","Laboratório");
		
		_dLangPT.Add("Tuto_Playroom","Acesse o menu\nde mini games\nou jogue bola\ncom Chobi");
		_dLangPT.Add("Tuto_PlayroomTitle","Sala de jogos");
		
		_dLangPT.Add("Tuto_Bedroom","Deixe o Chobi descansar.\nApague a luz.");
		_dLangPT.Add("Tuto_BedroomTitle","Dormitório");
		
		_dLangPT.Add("Tuto_Hall","Chobi irá repetir\ntudo que você diz\nenquanto pressiona\no microfone.");
		// "Tuto_HallTitle" yields "Sala " with a trailing space, and "OpenStoreIap1" also ends in
		// one.
		_dLangPT.Add("Tuto_HallTitle","Sala ");
		
		_dLangPT.Add("Potions","Poção");
		
		_dLangPT.Add("Games","Jogos");
		
		_dLangPT.Add("Store","Loja");
		_dLangPT.Add("AnyPurchase","Qualquer compra remove os anúncios");
		_dLangPT.Add("removeAds","Remover anúncios");
		_dLangPT.Add("UnlockAll","Desbloquear tudo");
		
		
		_dLangPT.Add("Meat","Carnes");
		_dLangPT.Add("Pizza","Pizzas");
		_dLangPT.Add("Sushi","Sushis");
		_dLangPT.Add("Dessert","Sobremesas");
		_dLangPT.Add("vegetables","Vegetais");
		_dLangPT.Add("Beverages","Bebidas");
		_dLangPT.Add("Chocolate","Chocolates");
		_dLangPT.Add("Fruit","Fruta");
		_dLangPT.Add("Food","Comida");

		
		_dLangPT.Add("Bathroom","Banheiro");
		_dLangPT.Add("Soaps","Esponjas");
		_dLangPT.Add("Shower","Chuveiros");
		_dLangPT.Add("Lamps","Lâmpadas");

		
		_dLangPT.Add("Balls","Bolas");
		
		_dLangPT.Add("Clothes","Roupas");
		
		_dLangPT.Add("Plants","Plantas");

		
		_dLangPT.Add("HaveIt","Já conseguimos!");
		_dLangPT.Add("LevelRequst1","Seu nível é muito baixo para comprar este item. ");
		_dLangPT.Add("LevelRequst2","Não tem moedas suficientes. Você gostaria de desbloquear e comprar?");
		_dLangPT.Add("OpenStoreIap1","Não tem moedas suficientes. ");
		_dLangPT.Add("OpenStoreIap2","Você gostaria de ir até loja?");
		_dLangPT.Add("Yes","Sim");
		_dLangPT.Add("No","Não");

		
		_dLangPT.Add("Stats","Estatísticas");
		_dLangPT.Add("Fun","Diversão");
		_dLangPT.Add("Hungry","Fome");
		_dLangPT.Add("Health","Saúde");
		_dLangPT.Add("Energy","Energia");
		_dLangPT.Add("Languague","Idioma");
		_dLangPT.Add("Sound","Sons");
		_dLangPT.Add("Notifications","Notificações");
		_dLangPT.Add("Tutorial","Tutorial");

		
		_dLangPT.Add("EnergyMinigames","Chobi esta muito cansado para jogar");

		
		_dLangPT.Add("Title_FoodDrop","Food Drop");
		_dLangPT.Add("Description_FoodDrop","Alimente Chobi. Desvie dos obstáculos e não deixe cair a comida!");
		
		_dLangPT.Add("GameOver_Description_FoodDrop_1","Você deixou cair muita comida!");
		_dLangPT.Add("GameOver_Description_FoodDrop_2","Comeu algo estragado!");

		_dLangPT.Add("Title_MemoPet","Memo Pet");
		_dLangPT.Add("Description_MemoPet","Encontre as cartas iguais!");
		_dLangPT.Add("GameOver_Description_MemoPet","Terminou o tempo!");

		_dLangPT.Add("Title_PetFall","Pet Fall");
		_dLangPT.Add("Description_PetFall","Seu animal gosta de cair! Evite todos os obstáculos!");
		_dLangPT.Add("GameOver_Description_PetFall","Você bateu muitos obstáculos!");

		_dLangPT.Add("Title_PetSort","Pet Sort");
		_dLangPT.Add("Description_PetSort","Ordene as fichas! Mesma ficha, mesma direção. Diferente ficha, diferentes direção.");
		_dLangPT.Add("GameOver_Description_PetSort","Terminou o tempo!");

		
		_dLangPT.Add("Title_SimonPet","Simon Pet");
		_dLangPT.Add("Description_SimonPet","Repita a sequência de cores!");
		_dLangPT.Add("GameOver_Description_SimonPet","Sequência incorreta!");

		
		_dLangPT.Add("Score","Pontos");
		_dLangPT.Add("Best_Score","Maior pontuação");
		_dLangPT.Add("Play","Jogar!");
		// "Play" and "Play_Again" hold the same text in this language, but stay separate keys so
		// each language can word them differently.
		_dLangPT.Add("Play_Again","Jogar!");
		_dLangPT.Add("Pause","Pausa");
		_dLangPT.Add("Resume","Continuar");
		_dLangPT.Add("Restart","Reiniciar");
		_dLangPT.Add("SoundMG","Som");
		_dLangPT.Add("Quit","Sair");
		_dLangPT.Add("Game_Over","Fim de jogo");

		
		_dLangPT.Add("Title_PetSwim","Pet Swim");
		_dLangPT.Add("Description_PetSwim","Toque para evitar os obstáculos");
		
		_dLangPT.Add("GameOver_Description_PetSwim","Você bate um obstáculo");
		_dLangPT.Add("Title_PetTumble","Pet Tumble");
		_dLangPT.Add("Description_PetTumble","Rode e encontre o caminho para seguir baixando");
		
		_dLangPT.Add("GameOver_Description_PetTumble","Você foi esmagado");
		_dLangPT.Add("Your_Turn","Sua vez!");
		_dLangPT.Add("Excellent","Excelente!");
		_dLangPT.Add("Missed","Perdidos");
		_dLangPT.Add("Hits","Golpes");
		_dLangPT.Add("SmallHealth"," +25 % de Saúde");
		_dLangPT.Add("BigHealth"," +50 % de Saúde");
		_dLangPT.Add("EnergyPot", " +100 % de Energia");
		_dLangPT.Add("MaxPot","Atributos 100%");

		
		
		_dLangPT.Add("Hunger","Perder peso!");

		
		
		_dLangPT.Add("Hair","Pelo");
		_dLangPT.Add("Hats","Chapéus");
		_dLangPT.Add("Glasses","Óculos");
		_dLangPT.Add("Eyelash","Pestanas");
		_dLangPT.Add("Customes","Disfarces");
		_dLangPT.Add("Moustaches","Bigodes");

		
		_dLangPT.Add("Closet","Closet");

		
		_dLangPT.Add("GeneralStore","Loja");

		
		_dLangPT.Add("Ball","Bolas");

		
		_dLangPT.Add("Sponge","Esponjas");
		
		_dLangPT.Add("Backgrounds","Fundos");

		
		_dLangPT.Add("Settings","Configurações");

		
		_dLangPT.Add("Congratulations","Parabéns!");
		_dLangPT.Add("Level","Nível");
		_dLangPT.Add("ReachedLevel","Você passou de nível");
		_dLangPT.Add("GrowUp","Agora você é adulto!");
		_dLangPT.Add("Login","Login Facebook");
		_dLangPT.Add("Accept","Aceitar");
		_dLangPT.Add("Send","Enviar");
		_dLangPT.Add("Invite","Convidar");
		_dLangPT.Add("Share","Compartilhar");

		_dLangPT.Add("GiftText1","Aceitar e enviar");
		_dLangPT.Add("GiftText2","Presentes do Facebook!");
		_dLangPT.Add("Photo1","Tire uma foto e ");
		_dLangPT.Add("Photo2","compartilhe no Facebook!");
		_dLangPT.Add("Invita1","Convidar amigos");
		_dLangPT.Add("Invita2","do Facebook!");
		_dLangPT.Add("ShareFacebook","Compartilhar Chobi!");
		_dLangPT.Add("Cancel","Cancelar");
		_dLangPT.Add("TakePicture","Tire uma foto");
		_dLangPT.Add("ShareSuccess","Compartilhar sucesso");
		_dLangPT.Add("ShareFailed","Erro");

		
		_dLangPT.Add("GiftFood","Deram-lhe comida!");
		_dLangPT.Add("GiftBalls","Você ganhou uma bola nova!");
		_dLangPT.Add("GiftClothe","Você ganhou nova roupa!");
		_dLangPT.Add("GiftGlass","Você ganhou novo óculos!");
		_dLangPT.Add("GiftHair","Você ganhou um novo estile de cabelo!");
		_dLangPT.Add("GiftMoustaches","Você ganhou um bigode novo!");
		_dLangPT.Add("GiftShower","Você ganhou um chuveiro novo!");
		_dLangPT.Add("GiftSoaps","Você ganhou uma esponja nova!");
		_dLangPT.Add("GiftHat","Você ganhou um chapéu novo!");
		_dLangPT.Add("GiftCustom","Você ganhou um novo figurino!");
		_dLangPT.Add("GiftEyelash","Você ganhou novas pestanas!");
		_dLangPT.Add("GiftBackground","Você ganhou um novo fundo!");
		_dLangPT.Add("GiftPlant","Você ganhou uma nova planta!");
		
		// The same {0} slot appears here: string.Format of share_mini_1 with 120 gives "Marquei
		// placar de 120 jogando Food Drop".
		_dLangPT.Add("share_mini_1","Marquei placar de {0} jogando Food Drop");
		_dLangPT.Add("share_mini_2","Marquei placar de {0} jogando Memo Pet");
		_dLangPT.Add("share_mini_3","Marquei placar de {0} jogando Pet Fall");
		_dLangPT.Add("share_mini_4","Marquei placar de {0} jogando Pet Sort");
		_dLangPT.Add("share_mini_5","Marquei placar de {0} jogando Simon Pet");
		_dLangPT.Add("share_mini_6","Marquei placar de {0} jogando Pet Swim");
		_dLangPT.Add("share_mini_7","Marquei placar de {0} jogando Pet Tumble");

		
		_dLangPT.Add("Share_successful","Convite bem sucedido");
		_dLangPT.Add("Share_failed","Convite falhou");
		_dLangPT.Add("Ok_button","Ok");
		_dLangPT.Add("PopupLoginFacebook1","Entrar no Facebook");
		_dLangPT.Add("PopupLoginFacebook2","e consiga presentes impressionantes");
		_dLangPT.Add("PopupSharePhoto","Compartilhe uma foto do Chobi!");
		_dLangPT.Add("PopupSharePhotoButton","Compartilhe!");
		_dLangPT.Add("PopupSendGifts","Envie presentes aos seus amigos!");
		_dLangPT.Add("PopupSendGiftsButton","Enviar!");
		_dLangPT.Add("PopupInviteFriends","Convidar amigos!");
		_dLangPT.Add("PopupInviteFriendsButton","Convidar!");
		_dLangPT.Add("ButtonFacebookTitle","Prêmios Facebook");
		_dLangPT.Add("ButtonFacebookTitleLogin","Conectar");
		_dLangPT.Add("SendGiftSuccess","Presente enviado com sucesso");
		_dLangPT.Add("SendGiftFailed","Falha no envio");
		
		
		_dLangPT.Add("OpenStoreIap3","Você gostaria de assistir um vídeo ");
		_dLangPT.Add("OpenRewardFailed","Não há vídeo disponível, tente mais tarde");
		
		
		_dLangPT.Add("TutorialTakePicture","Suas fotos serão compartilhadas no Facebook!");

		
		_dLangPT.Add("Experience","Experiência");
		_dLangPT.Add("nothambre","Seu Chobi está com fome!");
		_dLangPT.Add("notfun","Seu Chobi está doente!");
		_dLangPT.Add("notsleep","Seu Chobi está cansado!");
		_dLangPT.Add("notbored","Seu Chobi é furado!");
		_dLangPT.Add("achievements","Conquistas");

	}
	
	/// <summary>
	/// Fills _dLangRU with Cyrillic values under the same Latin keys. A single key therefore works
	/// for any language; only the value that comes back changes with _lang.
	/// </summary>
	public static void loadRUtexts(){
		
		_dLangRU.Add("sign_out_button_name", "Выйти");
		_dLangRU.Add("revoke_access_button_name", "Отменить доступ");
		_dLangRU.Add("default_status", "");
		_dLangRU.Add("signing_in_status", "Вход через Google+");
		_dLangRU.Add("plus_generic_error", "Вход через Google+ недоступен");
		_dLangRU.Add("revoke_access_status", "Отмененный доступ");
		_dLangRU.Add("revoke_access_error_status", "Невозможно отменить доступ");
		_dLangRU.Add("unknown_person", "Неизвестный");
		_dLangRU.Add("signed_in_status", "Зарегистрирован как ");
		_dLangRU.Add("loading_status", "Загрузка…");
		_dLangRU.Add("signed_out_status", "Выход");

		_dLangRU.Add("plus_one_medium_name", "Medium +1 button");
		_dLangRU.Add("share_title", "Поделиться");
		_dLangRU.Add("share_message", "Хотите поделиться?");


		_dLangRU.Add("NoPotions","Нет лекарств");
		_dLangRU.Add("Nevera_Vacia","Холодильник пуст!");
		
		
		_dLangRU.Add("Tuto_Kitchen","Покорми Чоби,\nположи еду ему в рот");
		_dLangRU.Add("Tuto_KitchenTitle","Кухня");
		
		_dLangRU.Add("Tuto_Bathroom","Помой Чоби\nмылом и водой");
		_dLangRU.Add("Tuto_BathroomTitle","Ванна");
		
		
		_dLangRU.Add("Tuto_Lab","Дай Чоби лекарства,\nчтобы ему стало лучше");
		_dLangRU.Add("Tuto_LabTitle","Лаборатория");
		
		_dLangRU.Add("Tuto_Playroom","Зайди в меню\nмини-игр или поиграй\nс Чоби в мяч");
		_dLangRU.Add("Tuto_PlayroomTitle","Игровая");
		
		_dLangRU.Add("Tuto_Bedroom","Дай Чоби отдохнуть.\nВыключи свет!");
		_dLangRU.Add("Tuto_BedroomTitle","Спальня");
		
		_dLangRU.Add("Tuto_Hall","Чоби повторит всё,\nчто ты скажешь,\nнажав на микрофон");
		_dLangRU.Add("Tuto_HallTitle","Прихожая");
		
		_dLangRU.Add("Potions","Лекарства");
		
		_dLangRU.Add("Games","Игры");
		
		_dLangRU.Add("Store","Магазин");
		_dLangRU.Add("AnyPurchase","Любая покупка убирает рекламу");
		_dLangRU.Add("removeAds","Убрать рекламу");
		_dLangRU.Add("UnlockAll","Разблокировать всё");
		
		
		_dLangRU.Add("Meat","Мясо");
		_dLangRU.Add("Pizza","Пицца");
		_dLangRU.Add("Sushi","Суши");
		_dLangRU.Add("Dessert","Десерт");
		_dLangRU.Add("vegetables","Овощи");
		_dLangRU.Add("Beverages","Напитки");
		_dLangRU.Add("Chocolate","Шоколад");
		_dLangRU.Add("Fruit","Фрукты");
		_dLangRU.Add("Food","Еда");
		
		
		_dLangRU.Add("Bathroom","Ванная комната");
		_dLangRU.Add("Soaps","Мочалки");
		_dLangRU.Add("Shower","Душевые");
		_dLangRU.Add("Lamps","Лампы");
		
		
		_dLangRU.Add("Balls","Мячи");
		
		_dLangRU.Add("Clothes","Одежда");
		
		_dLangRU.Add("Plants","Растения");
		
		
		_dLangRU.Add("HaveIt","Уже есть!");
		_dLangRU.Add("LevelRequst1","Слишком низкий уровень для приобретения этого предмета. ");
		_dLangRU.Add("LevelRequst2","Хочешь разблокировать и купить его?");
		_dLangRU.Add("OpenStoreIap1","Слишком мало монет. Хочешь перейти в магазин?");
		_dLangRU.Add("OpenStoreIap2","Хочешь перейти в магазин?");
		_dLangRU.Add("Yes","Да");
		_dLangRU.Add("No","Нет");
		
		
		_dLangRU.Add("Stats","Статистика");
		_dLangRU.Add("Fun","Досуг");
		_dLangRU.Add("Hungry","Голод");
		_dLangRU.Add("Health","Здоровье");
		_dLangRU.Add("Energy","Энергия");
		_dLangRU.Add("Languague","Язык");
		_dLangRU.Add("Sound","Звук");
		_dLangRU.Add("Notifications","Сообщения");
		_dLangRU.Add("Tutorial","Обучение");
		
		
		_dLangRU.Add("EnergyMinigames","Твой питомец слишком устал для игр");
		
		
		_dLangRU.Add("Title_FoodDrop","Food Drop");
		_dLangRU.Add("Description_FoodDrop","Покорми Чоби! Пропусти ненужные предметы и не упусти еду!");
		
		_dLangRU.Add("GameOver_Description_FoodDrop_1","Ты упустил слишком много еды!");
		_dLangRU.Add("GameOver_Description_FoodDrop_2","Твой питомец съел что-то несъедобное!");
		
		_dLangRU.Add("Title_MemoPet","Memo Pet");
		_dLangRU.Add("Description_MemoPet","Собери карты попарно!");
		_dLangRU.Add("GameOver_Description_MemoPet","Время вышло!");
		
		_dLangRU.Add("Title_PetFall","Pet Fall");
		_dLangRU.Add("Description_PetFall","Твоему питомцу нравится падать! Избегай препятствий!");
		_dLangRU.Add("GameOver_Description_PetFall","Ты задел слишком много препятствий!");
		
		_dLangRU.Add("Title_PetSort","Pet Sort");
		_dLangRU.Add("Description_PetSort","Упорядочи карты! Карта соответствует направлению. ");

		_dLangRU.Add("GameOver_Description_PetSort","Время вышло!");
		
		_dLangRU.Add("Title_SimonPet","Simon Pet");
		_dLangRU.Add("Description_SimonPet","Повтори последовательность цветов!");

		_dLangRU.Add("GameOver_Description_SimonPet","Неправильная последовательность!");
		
		_dLangRU.Add("Score","Счёт");
		_dLangRU.Add("Best_Score","Лучший счёт");
		_dLangRU.Add("Play","Играть!");
		_dLangRU.Add("Play_Again","Играть!");
		_dLangRU.Add("Pause","Пауза");
		_dLangRU.Add("Resume","Продолжить");
		_dLangRU.Add("Restart","Перезапустить!");
		_dLangRU.Add("SoundMG","Звук");
		_dLangRU.Add("Quit","Выйти");
		_dLangRU.Add("Game_Over","Конец игры");
		
		_dLangRU.Add("Title_PetSwim","Pet Swim");
		_dLangRU.Add("Description_PetSwim","Нажми, чтобы избежать препятствий!");
		
		_dLangRU.Add("GameOver_Description_PetSwim","Ты задел препятствие");
		_dLangRU.Add("Title_PetTumble","Pet Tumble");
		_dLangRU.Add("Description_PetTumble","Скользи и падай!");
		
		_dLangRU.Add("GameOver_Description_PetTumble","Ты разбился!");
		_dLangRU.Add("Your_Turn","Твоя очередь!");
		_dLangRU.Add("Excellent","Отлично!");
		_dLangRU.Add("Missed","Пропущенные");
		_dLangRU.Add("Hits","Сбитые");
		_dLangRU.Add("SmallHealth"," +25 % здоровья");
		_dLangRU.Add("BigHealth"," +50% здоровья");
		_dLangRU.Add("EnergyPot","100% энергии");
		_dLangRU.Add("MaxPot","Статистика 100 %");
		
		
		
		_dLangRU.Add("Hunger","Худеть!");
		
		
		
		_dLangRU.Add("Hair","Волосы");
		_dLangRU.Add("Hats","Шляпы");
		_dLangRU.Add("Glasses","Очки");
		_dLangRU.Add("Eyelash","Ресницы");
		_dLangRU.Add("Customes","Костюмы");
		_dLangRU.Add("Moustaches","Усы");
		
		
		_dLangRU.Add("Closet","Шкаф");
		
		_dLangRU.Add("GeneralStore","Магазин");
		
		_dLangRU.Add("Ball","Мячи");
		
		
		_dLangRU.Add("Sponge","Мочалки");
		
		_dLangRU.Add("Backgrounds","Фон");
		
		
		_dLangRU.Add("Settings","Настройки");
		
		
		
		_dLangRU.Add("Congratulations","Поздравляем!");
		_dLangRU.Add("Level","Уровень");
		_dLangRU.Add("ReachedLevel","Ты открыл уровень");
		_dLangRU.Add("GrowUp","Ты повзрослел");
		_dLangRU.Add("Login","Войти в Facebook");
		_dLangRU.Add("Accept","Принять");
		_dLangRU.Add("Send","Отправить");
		_dLangRU.Add("Invite","Пригласить");
		_dLangRU.Add("Share","Поделиться");
		
		
		_dLangRU.Add("GiftText1","Принять и отправить");
		_dLangRU.Add("GiftText2","Подарки Facebook");
		_dLangRU.Add("Photo1","Сделать фото и");
		_dLangRU.Add("Photo2","поделиться на Facebook!");
		_dLangRU.Add("Invita1","Пригласи");
		_dLangRU.Add("Invita2","друзей из Facebook");
		_dLangRU.Add("ShareFacebook","Поделись Чоби!");
		_dLangRU.Add("Cancel","Отменить ");
		_dLangRU.Add("TakePicture","Сделать фото");
		_dLangRU.Add("ShareSuccess","Поделиться достижением");
		_dLangRU.Add("ShareFailed","Ошибка");
		
		
		_dLangRU.Add("GiftFood","Появилась еда!");
		_dLangRU.Add("GiftBalls","У тебя новый мяч!");
		_dLangRU.Add("GiftClothe","У тебя новая одежда!");
		_dLangRU.Add("GiftGlass","У тебя новые очки!");
		_dLangRU.Add("GiftHair","У тебя новая прическа!");
		_dLangRU.Add("GiftMoustaches","У тебя новые усы!");
		_dLangRU.Add("GiftShower","У тебя новая душевая!");
		_dLangRU.Add("GiftSoaps","У тебя новая мочалка!");
		_dLangRU.Add("GiftHat","У тебя новая шляпа!");
		_dLangRU.Add("GiftCustom","У тебя новый костюм!");
		_dLangRU.Add("GiftEyelash","У тебя новые ресницы!");
		_dLangRU.Add("GiftBackground","У тебя новый фон!");
		_dLangRU.Add("GiftPlant","У тебя новое растение!");
		
		_dLangRU.Add("share_mini_1","Я заработал {0} очков в игре Food Drop");
		_dLangRU.Add("share_mini_2","Я заработал {0} очков в игре Memo Pet ");
		_dLangRU.Add("share_mini_3","Я заработал {0} очков в игре Pet Fall ");
		_dLangRU.Add("share_mini_4","Я заработал {0} очков в игре Pet Sort");
		_dLangRU.Add("share_mini_5","Я заработал {0} очков в игре Simon Pet");
		_dLangRU.Add("share_mini_6","Я заработал {0} очков в игре Pet Swim");
		_dLangRU.Add("share_mini_7","Я заработал {0} очков в игре Pet Tumble");
		
		_dLangRU.Add("Share_successful","Поделиться успехом");
		_dLangRU.Add("Share_failed","Не удалось поделиться");
		_dLangRU.Add("Ok_button","Ok");
		_dLangRU.Add("PopupLoginFacebook1","Войlи в Facebook");
		_dLangRU.Add("PopupLoginFacebook2","и получить замечательные подарки");
		_dLangRU.Add("PopupSharePhoto","Поделиться фото Чоби");
		_dLangRU.Add("PopupSharePhotoButton","Поделиться сейчас!");
		_dLangRU.Add("PopupSendGifts","Отправить подарки друзьям!");
		_dLangRU.Add("PopupSendGiftsButton","Отправить сейчас!");
		_dLangRU.Add("PopupInviteFriends","Пригласи друзей");
		_dLangRU.Add("PopupInviteFriendsButton","Пригласить сейчас!");
		
		_dLangRU.Add("ButtonFacebookTitle","Награды Facebook ");
		_dLangRU.Add("ButtonFacebookTitleLogin","Регистрация");
		_dLangRU.Add("SendGiftSuccess","Подарок отправлен успешно");
		_dLangRU.Add("SendGiftFailed","Не удалось отправить подарок");
		
		
		_dLangRU.Add("OpenStoreIap3","Хочешь просмотреть видео ");
		_dLangRU.Add("OpenRewardFailed","Видео недоступно, попробуй позже");
		
		
		_dLangRU.Add("TutorialTakePicture","Все фото будут размещены на Facebook!");
		
		
		
		
		_dLangRU.Add("Experience","опыт");
		_dLangRU.Add("nothambre","Ваш питомец голоден !");
		_dLangRU.Add("notfun","Ваш питомец болен !");
		_dLangRU.Add("notsleep","Ваш питомец устал!");
		_dLangRU.Add("notbored","Ваш питомец скучно!");
		_dLangRU.Add("achievements","достижения");
		
	}
	/// <summary>
	/// Writes English texts into PlayerPrefs under the same keys the dictionaries use, instead of
	/// into _dLangEN. getTextValue never reads PlayerPrefs, so these values are reachable only
	/// through the PlayerPrefs API. SetString replaces an existing value, so unlike the Add-based
	/// loaders this routine can run any number of times without error. None of its keys is
	/// "defaultLanguage", so the saved language code is left untouched.
	/// </summary>
	public static void loadEnglishTexts()
    {
        PlayerPrefs.SetString("sign_out_button_name", "Sing out");
        PlayerPrefs.SetString("revoke_access_button_name", "Revoke access");
        PlayerPrefs.SetString("default_status", "");
        PlayerPrefs.SetString("signing_in_status", "Signing in with Google+");
        PlayerPrefs.SetString("plus_generic_error", "Sign in with Google is not available.");
        PlayerPrefs.SetString("revoke_access_status", "Revoked access.");
        PlayerPrefs.SetString("revoke_access_error_status", "Unable to revoke access.");
        PlayerPrefs.SetString("unknown_person", "Unknown");
        PlayerPrefs.SetString("signed_in_status", "Signed in as ");
        PlayerPrefs.SetString("loading_status", "Loading…");
        PlayerPrefs.SetString("signed_out_status", "Signed out.");

        PlayerPrefs.SetString("plus_one_medium_name", "Medium +1 button");
        PlayerPrefs.SetString("share_title", "Share");
        PlayerPrefs.SetString("share_message", "Would you like to share?");



        PlayerPrefs.SetString("NoPotions", "No potions left");
        PlayerPrefs.SetString("Nevera_Vacia", "The fridge is empty!");


        // These tutorial values have no \n breaks, unlike the same keys in loadENtexts, so
        // PlayerPrefs.GetString returns each as a single line.
        PlayerPrefs.SetString("Tuto_Kitchen", "Feed Chobi dragging food to its mouth.");
        PlayerPrefs.SetString("Tuto_KitchenTitle", "Kitchen");

        PlayerPrefs.SetString("Tuto_Bathroom", "Clean Chobi by soaking and washing it");
        PlayerPrefs.SetString("Tuto_BathroomTitle", "Bathroom");


        PlayerPrefs.SetString("Tuto_Lab", "Give Chobi different potions to make him feel better");
        PlayerPrefs.SetString("Tuto_LabTitle", "Lab");

        PlayerPrefs.SetString("Tuto_Playroom", "Access the mini game menu or play ball with Chobi");
        PlayerPrefs.SetString("Tuto_PlayroomTitle", "Playroom");

        PlayerPrefs.SetString("Tuto_Bedroom", "Let Chobi get some rest. Turn the lights off!");
        PlayerPrefs.SetString("Tuto_BedroomTitle", "Bedroom");

        PlayerPrefs.SetString("Tuto_Hall", "Chobi will repeat whatever you say while tapping the microphone");
        PlayerPrefs.SetString("Tuto_HallTitle", "Hall");

        PlayerPrefs.SetString("Potions", "Potions");

        PlayerPrefs.SetString("Games", "Games");

        PlayerPrefs.SetString("Store", "Store");
        PlayerPrefs.SetString("AnyPurchase", "Any purchase removes ads");
        PlayerPrefs.SetString("removeAds", "Remove Ads");
        PlayerPrefs.SetString("UnlockAll", "Unlock All");


        PlayerPrefs.SetString("Meat", "Meat");
        PlayerPrefs.SetString("Pizza", "Pizza");
        PlayerPrefs.SetString("Sushi", "Sushi");
        PlayerPrefs.SetString("Dessert", "Desserts");
        PlayerPrefs.SetString("vegetables", "Vegetables");
        PlayerPrefs.SetString("Beverages", "Beverages");
        PlayerPrefs.SetString("Chocolate", "Chocolate");
        PlayerPrefs.SetString("Fruit", "Fruit");
        PlayerPrefs.SetString("Food", "Food");


        PlayerPrefs.SetString("Bathroom", "Bathroom");
        PlayerPrefs.SetString("Soaps", "Sponges");
        PlayerPrefs.SetString("Shower", "Showers");
        PlayerPrefs.SetString("Lamps", "Lamps");


        PlayerPrefs.SetString("Balls", "Balls");

        PlayerPrefs.SetString("Clothes", "Clothes");

        PlayerPrefs.SetString("Plants", "Plants");


        PlayerPrefs.SetString("HaveIt", "Already got it!");
        PlayerPrefs.SetString("LevelRequst1", "Your level is too low to buy this item.");
        PlayerPrefs.SetString("LevelRequst2", "Would you like to UNLOCK and PURCHASE this item?");
        PlayerPrefs.SetString("OpenStoreIap1", "You do not have enough coins.");
        PlayerPrefs.SetString("OpenStoreIap2", "Would you like to go to the store?");
        PlayerPrefs.SetString("Yes", "Yes");
        PlayerPrefs.SetString("No", "No");


        PlayerPrefs.SetString("Stats", "Stats");
        PlayerPrefs.SetString("Fun", "Fun");
        PlayerPrefs.SetString("Hungry", "Hunger");
        PlayerPrefs.SetString("Health", "Health");
        PlayerPrefs.SetString("Energy", "Energy");
        PlayerPrefs.SetString("Languague", "Language");
        PlayerPrefs.SetString("Sound", "Sounds");
        PlayerPrefs.SetString("Notifications", "Notifications");
        PlayerPrefs.SetString("Tutorial", "Tutorial");


        PlayerPrefs.SetString("EnergyMinigames", "Your pet is too tired to play");


        PlayerPrefs.SetString("Title_FoodDrop", "Food Drop");
        PlayerPrefs.SetString("Description_FoodDrop", "Feed Chobi! Skip other objects and do not miss too much food!");

        PlayerPrefs.SetString("GameOver_Description_FoodDrop_1", "You missed too much food!");
        PlayerPrefs.SetString("GameOver_Description_FoodDrop_2", "Your pet ate a bad thing!");

        PlayerPrefs.SetString("Title_MemoPet", "Memo Pet");
        PlayerPrefs.SetString("Description_MemoPet", "Pair the Cards!");
        PlayerPrefs.SetString("GameOver_Description_MemoPet", "Time is up!");

        PlayerPrefs.SetString("Title_PetFall", "Pet Fall");
        PlayerPrefs.SetString("Description_PetFall", "Your pet likes to fall! Avoid all obstacles!");
        PlayerPrefs.SetString("GameOver_Description_PetFall", "You hit too many obstacles!");

        PlayerPrefs.SetString("Title_PetSort", "Pet Sort");
        PlayerPrefs.SetString("Description_PetSort", "Sort the cards! Same card, same direction. Different card, different direction.");
        PlayerPrefs.SetString("GameOver_Description_PetSort", "Time is up!");

        PlayerPrefs.SetString("Title_SimonPet", "Simon Pet");
        PlayerPrefs.SetString("Description_SimonPet", "Repeat the color sequence!");
        PlayerPrefs.SetString("GameOver_Description_SimonPet", "Wrong sequence!");


        PlayerPrefs.SetString("Score", "Score");
        PlayerPrefs.SetString("Best_Score", "Best Score");
        PlayerPrefs.SetString("Play", "Play!");
        PlayerPrefs.SetString("Play_Again", "Play Again!");
        PlayerPrefs.SetString("Pause", "Pause");
        PlayerPrefs.SetString("Resume", "Resume");
        PlayerPrefs.SetString("Restart", "Restart");
        PlayerPrefs.SetString("SoundMG", "Sound");
        PlayerPrefs.SetString("Quit", "Quit");
        PlayerPrefs.SetString("Game_Over", "Game Over");

        PlayerPrefs.SetString("Title_PetSwim", "Pet Swim");
        PlayerPrefs.SetString("Description_PetSwim", "Tap to avoid obstacles!");

        PlayerPrefs.SetString("GameOver_Description_PetSwim", "You hit an obstacle");
        PlayerPrefs.SetString("Title_PetTumble", "Pet Tumble");
        PlayerPrefs.SetString("Description_PetTumble", "Tumble your way down!");

        PlayerPrefs.SetString("GameOver_Description_PetTumble", "You got smashed!");
        PlayerPrefs.SetString("Your_Turn", "Your Turn!");
        PlayerPrefs.SetString("Excellent", "Excellent!");
        PlayerPrefs.SetString("Missed", "Missed");
        PlayerPrefs.SetString("Hits", "Hits");
        PlayerPrefs.SetString("SmallHealth", " +25 % health");
        PlayerPrefs.SetString("BigHealth", " +50% health");
        PlayerPrefs.SetString("EnergyPot", "100% Energy");
        PlayerPrefs.SetString("MaxPot", "All stats 100%");

        PlayerPrefs.SetString("Hunger", "Lose weight!");

        PlayerPrefs.SetString("Hair", "Hair");
        PlayerPrefs.SetString("Hats", "Hats");
        PlayerPrefs.SetString("Glasses", "Glasses");
        PlayerPrefs.SetString("Eyelash", "Eyelashes");
        PlayerPrefs.SetString("Customes", "Costumes");
        PlayerPrefs.SetString("Moustaches", "Moustaches");

        PlayerPrefs.SetString("Closet", "Closet");

        PlayerPrefs.SetString("GeneralStore", "Store");

        PlayerPrefs.SetString("Ball", "Balls");


        PlayerPrefs.SetString("Sponge", "Sponges");

        PlayerPrefs.SetString("Backgrounds", "Backgrounds");


        PlayerPrefs.SetString("Settings", "Settings");



        PlayerPrefs.SetString("Congratulations", "Congratulations!");
        PlayerPrefs.SetString("Level", "Level");
        PlayerPrefs.SetString("ReachedLevel", "You reached level");
        PlayerPrefs.SetString("GrowUp", "You are a grown up now");
        PlayerPrefs.SetString("Login", "Login facebook");
        PlayerPrefs.SetString("Accept", "Accept");
        PlayerPrefs.SetString("Send", "Send");
        PlayerPrefs.SetString("Invite", "Invite");
        PlayerPrefs.SetString("Share", "Share");

        PlayerPrefs.SetString("GiftText1", "Accept and send");
        PlayerPrefs.SetString("GiftText2", "Facebook gifts!");
        PlayerPrefs.SetString("Photo1", "Take a picture and");
        PlayerPrefs.SetString("Photo2", "share it on Facebook!");
        PlayerPrefs.SetString("Invita1", "Invite");
        PlayerPrefs.SetString("Invita2", "Facebook friends!");
        PlayerPrefs.SetString("ShareFacebook", "Share Chobi!");
        PlayerPrefs.SetString("Cancel", "Cancel");
        PlayerPrefs.SetString("TakePicture", "Take a picture");
        PlayerPrefs.SetString("ShareSuccess", "Share success");
        PlayerPrefs.SetString("ShareFailed", "Error");

        PlayerPrefs.SetString("GiftFood", "You got some food!");
        PlayerPrefs.SetString("GiftBalls", "You got a new ball!");
        PlayerPrefs.SetString("GiftClothe", "You got new clothe!");
        PlayerPrefs.SetString("GiftGlass", "You got new glasses!");
        PlayerPrefs.SetString("GiftHair", "You got a new hair style!");
        PlayerPrefs.SetString("GiftMoustaches", "You got a new moustache!");
        PlayerPrefs.SetString("GiftShower", "You got a new shower!");
        PlayerPrefs.SetString("GiftSoaps", "You got a new sponge!");
        PlayerPrefs.SetString("GiftHat", "You got a new hat!");
        PlayerPrefs.SetString("GiftCustom", "You got a new costume!");
        PlayerPrefs.SetString("GiftEyelash", "You got new eyelashes!");
        PlayerPrefs.SetString("GiftBackground", "You got a new backgroud!");
        PlayerPrefs.SetString("GiftPlant", "You got a new plant!");

        // PlayerPrefs stores the {0} slots literally, so text read back for these keys still needs
        // string.Format to place the score.
        PlayerPrefs.SetString("share_mini_1", "I scored {0} points playing Food Drop");
        PlayerPrefs.SetString("share_mini_2", "I scored {0} points playing Memo Pet ");
        PlayerPrefs.SetString("share_mini_3", "I scored {0} points playing Pet Fall ");
        PlayerPrefs.SetString("share_mini_4", "I scored {0} points playing Pet Sort");
        PlayerPrefs.SetString("share_mini_5", "I scored {0} points playing Simon Pet");
        PlayerPrefs.SetString("share_mini_6", "I scored {0} points playing Pet Swim");
        PlayerPrefs.SetString("share_mini_7", "I scored {0} points playing Pet Tumble");

        PlayerPrefs.SetString("Share_successful", "Share Successful");
        PlayerPrefs.SetString("Share_failed", "Share Failed");
        PlayerPrefs.SetString("Ok_button", "Ok");
        PlayerPrefs.SetString("PopupLoginFacebook1", "Login to Facebook");
        PlayerPrefs.SetString("PopupLoginFacebook2", "and get awesome Gifts");
        PlayerPrefs.SetString("PopupSharePhoto", "Share a picture of Chobi");
        PlayerPrefs.SetString("PopupSharePhotoButton", "Share now!");
        PlayerPrefs.SetString("PopupSendGifts", "Send Gifts to your friends!");
        PlayerPrefs.SetString("PopupSendGiftsButton", "Send now!");
        PlayerPrefs.SetString("PopupInviteFriends", "Invite your friends");
        PlayerPrefs.SetString("PopupInviteFriendsButton", "Invite now!");

        PlayerPrefs.SetString("ButtonFacebookTitle", "Facebook rewards");
        PlayerPrefs.SetString("ButtonFacebookTitleLogin", "Login");
        PlayerPrefs.SetString("SendGiftSuccess", "Gift sent successfully");
        PlayerPrefs.SetString("SendGiftFailed", "Gift send failed");


        PlayerPrefs.SetString("OpenStoreIap3", "Would you like to watch a video for");
        PlayerPrefs.SetString("OpenRewardFailed", "No video available, try again later");


        PlayerPrefs.SetString("TutorialTakePicture", "Every picture you take will be shared on Facebook!");




        PlayerPrefs.SetString("Experience", "Experience");

        PlayerPrefs.SetString("nothambre", "Your Pet is hungry!");
        PlayerPrefs.SetString("notfun", "Your Pet is sick!");
        PlayerPrefs.SetString("notsleep", "Your Pet is tired!");
        PlayerPrefs.SetString("notbored", "Your Pet is bored!");
        // This list is kept separately from loadENtexts; adding or changing a key in one of them
        // does not affect the other.
        PlayerPrefs.SetString("achievements", "Achievements");


    }
}
