/*
 * Exposes the iOS native ads, sharing, Game Center, language and settings functions to C#. Each
 * private extern is bound with DllImport("__Internal") to a symbol linked into the app binary, and
 * each public static method forwards its arguments unchanged to one extern. The BxAds component
 * reaches these wrappers only from its UNITY_IOS branches. The three string-returning wrappers
 * turn a native char pointer into a managed string with Marshal.PtrToStringAnsi.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Holds no fields or instance state, so there is nothing to set up or reset on the C# side; every
/// call goes straight to native code.
/// </summary>
public class BxadsIOSPlugin
{
	
	//BxAds
	[DllImport("__Internal")]
	private static extern void BxAds_Init(int aCountShowOnWin, int aCountShowOnDie, int aCountShowOnPlay, int aCountShowOnCustomEvent, bool aTestmode);
	
	/// <summary>
	/// Each extern name must match the exported native symbol exactly, including case: for example,
	/// BxAds_onLoaded and Bxads_OnInsideGame are cased differently from their neighbours. A
	/// mismatch only fails when the symbol is resolved.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void BxAds_OnWin (int level, int world);
	
	[DllImport("__Internal")]
	private static extern void BxAds_OnLose (int level, int world);
	
	[DllImport("__Internal")]
	private static extern void BxAds_CacheInterstitial ();
	
	[DllImport("__Internal")]
	private static extern void BxAds_ExitStoreMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterStoreMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterExitSettingsMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterSettingsMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_ExitSelectLevelMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterSelectLevelMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_ExitSelectWorldMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterSelectWorldMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_ExitMainMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterMainMenu();
	
	[DllImport("__Internal")]
	private static extern void BxAds_ExitInGame();
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterInGame();
	
	[DllImport("__Internal")]
	private static extern void BxAds_ExitPause();
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterPause();
	
	[DllImport("__Internal")]
	private static extern void BxAds_ExitCustomPlace(string aPlace);
	
	[DllImport("__Internal")]
	private static extern void BxAds_EnterCustomPlace(string aPlace);
	
	[DllImport("__Internal")]
	private static extern void BxAds_OnExit();
	
	[DllImport("__Internal")]
	private static extern void BxAds_BeforeExit();

	[DllImport("__Internal")]
	private static extern void BxAds_ShouldExit();
	
	[DllImport("__Internal")]
	private static extern void BxAds_OnMoreGames();
	
	[DllImport("__Internal")]
	private static extern void BxAds_OnPurchaseItem(string aItemCode);
	
	[DllImport("__Internal")]
	private static extern void BxAds_OnCustomPlace(string aPlace, string aParameter);
	
	[DllImport("__Internal")]
	private static extern void Bxads_OnInsideGame();

	[DllImport("__Internal")]
	private static extern void BxAds_OnCustomEvent();
	
	/// <summary>
	/// Bool returns and parameters use the default P/Invoke bool marshaling, a 4-byte integer, so
	/// the native signatures must use a matching size.
	/// </summary>
	[DllImport("__Internal")]
	private static extern bool BxAds_IsBannerShowing();
	
	[DllImport("__Internal")]
	private static extern bool BxAds_IsP2Available();
	
	[DllImport("__Internal")]
	private static extern bool BxAds_IsP1Available();
	
	[DllImport("__Internal")]
	private static extern bool BxAds_IsAdsEnabled();
	
	[DllImport("__Internal")]
	private static extern void BxAds_SetAdsEnabled (bool aEnabled);
	
	[DllImport("__Internal")]
	private static extern void BxAds_SetTestCommands (string aCommands);
	
	[DllImport("__Internal")]
	private static extern int BxAds_GetServerVariables (string aName, int aDefaultValue);
	
	[DllImport("__Internal")]
	private static extern bool BxAds_IsServerRequestCompleted ();
	
	[DllImport("__Internal")]
	private static extern void BxAds_onLoaded();
	
	[DllImport("__Internal")]
	private static extern void BxAds_onShare(string aSubject, string aMessage, string aUrl);
	
	[DllImport("__Internal")]
	private static extern void BxAds_initGameCenterServices();
	
	[DllImport("__Internal")]
	private static extern void BxAds_showLeaderboards();
	
	[DllImport("__Internal")]
	private static extern void BxAds_showAchievements();
	
	/// <summary>
	/// The score crosses as a 64-bit long, so the native parameter must be 64-bit too.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void BxAds_submitLeaderboard(string aIDLeaderboar, long aScore);
	
	[DllImport("__Internal")]
	private static extern void BxAds_submitAchievement(string aIDAchievement, double aPercent);
	
	/// <summary>
	/// Returns a raw pointer rather than a string so the managed wrapper performs the conversion
	/// itself.
	/// </summary>
	[DllImport("__Internal")]
	private static extern System.IntPtr BxAds_getStringProperty(string aProperty, string aDefault);
	
	[DllImport("__Internal")]
	private static extern int BxAds_getIntProperty(string aProperty, int aDefault);
	
	[DllImport("__Internal")]
	private static extern bool BxAds_shouldShowonrate();
	
	/// <summary>
	/// Argument order is object name, callback method, title, message, which differs from the
	/// Android call in BxAds.Prompt.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void BxAds_ShowMsgWithCB(string aGameobject, string aCallbackMethod, string aTitle, string aMessage);	
	
	[DllImport("__Internal")]
	private static extern void BxAds_setAdReward(int aReward);
	
	[DllImport("__Internal")]
	private static extern bool BxAds_isRewardedAdAvailableToShow();
	
	[DllImport("__Internal")]
	private static extern void BxAds_showRewardedAd();
	
	[DllImport("__Internal")]
	private static extern bool BxAds_isAdRewardAvailable();
	
	[DllImport("__Internal")]
	private static extern int BxAds_getAdReward();
	
	[DllImport("__Internal")]
	private static extern System.IntPtr BxAds_getApplicationLanguage();

	[DllImport("__Internal")]
	private static extern void BxAds_setApplicationLanguage(string aLanguage);
	
	[DllImport("__Internal")]
	private static extern System.IntPtr BxAds_getStringLanguage(string aValue);
	
	//METODOS PUBLICOS
	//BXADS
	public static void BxAdsInit(int aCountShowOnWin, int aCountShowOnDie, int aCountShowOnPlay, int aCountShowOnCustomEvent, bool aTestmode)
	{
		BxAds_Init(aCountShowOnWin, aCountShowOnDie, aCountShowOnPlay, aCountShowOnCustomEvent, aTestmode);
	}
	
	public static void BxAdsOnWin(int level, int world)
	{
		// BxAds.OnWin always passes 1 for both level and world, so that path sends (1, 1).
		BxAds_OnWin(level, world);
	}
	
	public static void BxAdsOnLose(int level, int world)
	{
		// BxAds.OnLose also always passes (1, 1).
		BxAds_OnLose(level, world);
	}
	
	public static void BxAdsCacheInterstitial()
	{
		BxAds_CacheInterstitial();
	}
	
	public static void BxAdsExitStoreMenu()
	{
		BxAds_ExitStoreMenu();
	}
	
	public static void BxAdsEnterStoreMenu()
	{
		BxAds_EnterStoreMenu();
	}
	
	public static void BxAdsEnterExitSettingsMenu()
	{
		BxAds_EnterExitSettingsMenu();
	}
	
	public static void BxAdsEnterSettingsMenu()
	{
		BxAds_EnterSettingsMenu();
	}
	
	public static void BxAdsExitSelectLevelMenu()
	{
		BxAds_ExitSelectLevelMenu();
	}
	
	public static void BxAdsEnterSelectLevelMenu()
	{
		BxAds_EnterSelectLevelMenu();
	}
	
	public static void BxAdsExitSelectWorldMenu()
	{
		BxAds_ExitSelectWorldMenu();
	}
	
	public static void BxAdsEnterSelectWorldMenu()
	{
		BxAds_EnterSelectWorldMenu();
	}
	
	public static void BxAdsExitMainMenu()
	{
		BxAds_ExitMainMenu();
	}
	
	public static void BxAdsEnterMainMenu()
	{
		BxAds_EnterMainMenu();
	}
	
	public static void BxAdsExitInGame()
	{
		BxAds_ExitInGame();
	}
	
	public static void BxAdsEnterInGame()
	{
		BxAds_EnterInGame();
	}
	
	public static void BxAdsExitPause()
	{
		BxAds_ExitPause();
	}
	
	public static void BxAdsEnterPause()
	{
		BxAds_EnterPause();
	}
	
	public static void BxAdsExitCustomPlace(string aPlace)
	{
		BxAds_ExitCustomPlace(aPlace);
	}
	
	public static void BxAdsEnterCustomPlace(string aPlace)
	{
		BxAds_EnterCustomPlace(aPlace);
	}
	
	public static void BxAdsOnExit()
	{
		BxAds_OnExit();
	}
	
	public static void BxAdsBeforeExit()
	{
		BxAds_BeforeExit();
	}

	public static void BxAdsShouldExit()
	{
		BxAds_ShouldExit();
	}
	
	public static void BxAdsOnMoreGames()
	{
		BxAds_OnMoreGames();
	}
	
	public static void BxAdsOnPurchaseItem(string aItemCode)
	{
		BxAds_OnPurchaseItem(aItemCode);
	}
	
	public static void BxAdsOnCustomPlace(string aPlace, string aParameter)
	{
		BxAds_OnCustomPlace(aPlace, aParameter);
	}
	
	public static void BxadsOnInsideGame()
	{
		Bxads_OnInsideGame();
	}

	public static void BxAdsOnCustomEvent()
	{
		BxAds_OnCustomEvent();
	}
	
	public static bool BxAdsIsBannerShowing()
	{
		// BxAds.IsBannerShowing returns this value directly on iOS.
		return BxAds_IsBannerShowing();
	}
	
	public static bool BxAdsIsP2Available()
	{
		return BxAds_IsP2Available();
	}
	
	public static bool BxAdsIsP1Available()
	{
		return BxAds_IsP1Available();
	}
	
	public static bool BxAdsIsAdsEnabled()
	{
		return BxAds_IsAdsEnabled();
	}
	
	public static void BxAdsSetAdsEnabled(bool aEnabled)
	{
		// BxAds.OnPurchaseCompleted calls this with false.
		BxAds_SetAdsEnabled(aEnabled);
	}
	
	public static void BxAdsSetTestCommands(string aCommands)
	{
		BxAds_SetTestCommands(aCommands);
	}
	
	public static int BxAdsGetServerVariables(string aName, int aDefaultValue)
	{
		return BxAds_GetServerVariables(aName, aDefaultValue);
	}
	
	public static bool BxAdsIsServerRequestCompleted()
	{
		return BxAds_IsServerRequestCompleted();
	}
	
	public static void BxAdsOnLoaded()
	{
		BxAds_onLoaded();
	}
	
	public static void BxAdsOnShare(string subject, string message, string url)
	{
		// BxAds.OnShare passes the same text as both subject and message, and takes the url from
		// GetStringProperty("url_share", ...).
		BxAds_onShare(subject, message, url);
	}
	
	public static void BxAdsInitGameCenterServices()
	{
		BxAds_initGameCenterServices();
	}
	
	public static void BxAdsShowLeaderboards()
	{
		// BxAds sends both GPGShowLeaderboard(id) and GPGShowLeaderboards here; this call takes no
		// leaderboard id.
		BxAds_showLeaderboards();
	}
	
	public static void BxAdsShowAchievements()
	{
		BxAds_showAchievements();
	}
	
	public static void BxAdsSubmitLeaderboard(string aIDLeaderboard, long aScore)
	{
		BxAds_submitLeaderboard(aIDLeaderboard, aScore);
	}
	
	public static void BxAdsSubmitAchievement(string aIDAchievement, double aPercent)
	{
		// BxAds.GPUnlockAchievement always passes 100 as the percent.
		BxAds_submitAchievement(aIDAchievement, aPercent);
	}
	
	public static string BxAdsGetStringProperty(string aProperty, string aDefault)
	{
		// PtrToStringAnsi copies the bytes up to the first null into a new managed string. A zero
		// pointer yields null, and BxAds.GetStringProperty passes that null on to its caller
		// unchanged.
		return Marshal.PtrToStringAnsi(BxAds_getStringProperty(aProperty, aDefault));
	}
	
	public static int BxAdsGetIntProperty(string aProperty, int aDefault)
	{
		return BxAds_getIntProperty(aProperty, aDefault);
	}
	
	public static bool BxAdsShouldShowonrate()
	{
		return BxAds_shouldShowonrate();
	}
	
	public static void BxAdsShowMsgWithCB(string aGameobject, string aCallbackMethod, string aTitle, string aMessage)
	{
		// BxAds.Prompt passes "BxAds" and "OnPromptResult" here. OnPromptResult reads the reply
		// with bool.Parse, so any reply other than true or false text, in any letter case, makes
		// it throw.
		BxAds_ShowMsgWithCB(aGameobject, aCallbackMethod,  aTitle, aMessage);
	}
	
	public static void BxAdsSetAdReward(int aReward)
	{
		BxAds_setAdReward(aReward);
	}
	
	public static bool BxAdsIsRewardedAdAvailableToShow()
	{
		return BxAds_isRewardedAdAvailableToShow();
	}
	
	public static void BxAdsShowRewardedAd()
	{
		// BxAds.ShowRewardedAd and BxAds.GetCoinsPressed both reach this same call on iOS.
		BxAds_showRewardedAd();
	}
	
	public static bool BxAdsIsAdRewardAvailable()
	{
		// BxAds.IsAdRewardAvailable and BxAds.IsGetCoinsAvailable both return this value on iOS.
		return BxAds_isAdRewardAvailable();
	}
	
	public static int BxAdsGetAdReward()
	{
		// BxAds.GetAdReward starts from -1, but on iOS it returns whatever this call gives.
		return BxAds_getAdReward();
	}
	
	public static string BxAdsGetApplicationLanguage()
	{
		// Uses the same pointer-to-string conversion as BxAdsGetStringProperty, so a zero pointer
		// also yields null here.
		return Marshal.PtrToStringAnsi(BxAds_getApplicationLanguage());
	}
	
	public static void BxAdsSetApplicationLanguage(string aLanguage)
	{
		BxAds_setApplicationLanguage(aLanguage);
	}

	public static string BxAdsGetStringLanguage(string aValue)
	{
		// BxAds.GetLanguageValue uses this on iOS. Unlike the Android path, which supplies "-" as
		// a default, no fallback is sent, so a zero pointer reaches the caller as null.
		return Marshal.PtrToStringAnsi(BxAds_getStringLanguage(aValue));
	}
}
