// Stand-in for the Android ad SDK com.norrirex.ISAds: written for this build, not its maker's code.
// Registered with AndroidJavaClass.Register("com.norrirex.ISAds", new ISAds()), it answers each
// CallStatic of BxAds. Whether a get-coins or a rewarded ad is ready is the ad network's state, kept
// in getCoinsReady and rewardedReady (ready unless the host sets them). An ad asked for is shown at
// once and closed, and the closing comes back on the next frame as the SDK's message to the "BxAds"
// object. The opening ad shows once a launch. No banner shows; server properties answer with the
// default given; texts come from the game's own tables (DefaultTexts) for the application language,
// kept in PlayerPrefs under "defaultLanguage". Notifications, achievements, scores, shares and the
// rest are recorded and logged.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ISAds
{
	public class Notification
	{
		public string title, description;
		public int time, priority;
	}

	bool _loadAdShown;
	int _adReward;
	bool _rewardEarned;

	/// <summary>The calls that reached the SDK, as "Method arg1 arg2 …", in order.</summary>
	public readonly List<string> calls = new List<string>();
	public readonly List<Notification> notifications = new List<Notification>();
	public bool notificationsActive = true;
	/// <summary>Whether the ad network has a get-coins ad and a rewarded ad ready: set by the host.</summary>
	public bool getCoinsReady = true, rewardedReady = true;

	void Record(string method, params object[] args)
	{
		string line = method;
		foreach (object arg in args)
			line += " " + arg;
		calls.Add(line);
		Debug.Log("ISAds." + line);
	}

	/// <summary>The SDK answers the game by a message to one of its objects, delivered on the next frame.</summary>
	static void Send(string objectName, string method, string param)
	{
		GameObject target = GameObject.Find(objectName);
		if (target == null)
			return;
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
		{
			mb.StartCoroutine(Deliver(target, method, param));
			return;
		}
	}

	static IEnumerator Deliver(GameObject target, string method, string param)
	{
		yield return null;
		target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}

	static void ShowAd(string closedMessage, string param)
	{
		Send("BxAds", closedMessage, param);
	}

	public void EnterInGame() { Record("EnterInGame"); }
	public void ExitInGame() { Record("ExitInGame"); }
	public bool IsBannerShowing() { return false; }
	public void SetBannerPosition(int position) { Record("SetBannerPosition", position); }
	public void OnCustomEvent() { Record("OnCustomEvent"); }
	public void OnMoreGames() { Record("OnMoreGames"); }
	public void SetAdsEnabled(bool enabled) { Record("SetAdsEnabled", enabled); }
	public void SaveEvent(string screen, string category, string action, string label) { Record("SaveEvent", screen, category, action, label); }
	public void Share(string subject, string text, string url) { Record("Share", subject, text, url); }
	public void ShowGooglePlusOne() { Record("ShowGooglePlusOne"); }
	public void HideGooglePlusOne() { Record("HideGooglePlusOne"); }
	public void InitGooglePlayServices() { Record("InitGooglePlayServices"); }
	public bool IsGooglePlayServicesConnected() { return true; }
	public void ShowLeaderboard(string id) { Record("ShowLeaderboard", id); }
	public void ShowLeaderboards() { Record("ShowLeaderboards"); }
	public void SubmitScore(string id, long score) { Record("SubmitScore", id, score); }
	public void ShowAchievements() { Record("ShowAchievements"); }
	public void UnlockAchievement(string id) { Record("UnlockAchievement", id); }
	public void UnlockIncrementalAchievement(string id, int increment) { Record("UnlockIncrementalAchievement", id, increment); }
	public int GetIntProperty(string property, int defaultValue) { return defaultValue; }
	public string GetStringProperty(string property, string defaultValue) { return defaultValue; }
	public string GetCrossPromotionAds() { return string.Empty; }

	public void OnLoaded()
	{
		Record("OnLoaded");
		if (!_loadAdShown)
		{
			_loadAdShown = true;
			ShowAd("onAdLoadClosedResult", "");
		}
	}

	public void OnWin(int a, int b)
	{
		Record("OnWin", a, b);
		ShowAd("onAdWinClosedResult", "");
	}

	public void OnDie(int a, int b)
	{
		Record("OnDie", a, b);
		ShowAd("onAdLoseClosedResult", "");
	}

	public void OnExit()
	{
		Record("OnExit");
		ShowAd("onAdExitClosedResult", "");
	}

	/// <summary>A message box with a callback: the player answers yes.</summary>
	public void ShowMsgWithCB(string title, string msg, string objectName, string method)
	{
		Record("ShowMsgWithCB", title, msg);
		Send(objectName, method, "true");
	}

	public bool IsGetCoinsAvailable() { return getCoinsReady; }

	public void ShowGetCoinsAd()
	{
		Record("ShowGetCoinsAd");
		ShowAd("OnGetCoinsAdClosed", "true");
	}

	public void SetAdReward(int reward)
	{
		Record("SetAdReward", reward);
		_adReward = reward;
	}

	public bool IsRewardedAdAvailableToShow() { return rewardedReady; }

	public void ShowRewardedAd()
	{
		Record("ShowRewardedAd");
		_rewardEarned = true;
		ShowAd("onAdRewardedClosedResult", "");
	}

	public bool IsAdRewardAvailable() { return _rewardEarned; }

	public int GetAdReward()
	{
		_rewardEarned = false;
		return _adReward;
	}

	public string getBXvalues(string property, string defaultValue)
	{
		string language = Getapplicationlanguage();
		if (DefaultTexts._lang != language)
			DefaultTexts.loadTextsByLang();
		// With no language set, DefaultTexts reads none: the English table is the one answered.
		if (DefaultTexts._lang != language)
		{
			DefaultTexts._lang = language;
			DefaultTexts._dLangEN = new Dictionary<string, string>();
			DefaultTexts.loadENtexts();
		}
		string value = DefaultTexts.getTextValue(property);
		return value == "-" ? defaultValue : value;
	}

	public string Getapplicationlanguage()
	{
		return PlayerPrefs.GetString("defaultLanguage", "en");
	}

	public void Setapplicationlanguage(string language)
	{
		Record("Setapplicationlanguage", language);
		PlayerPrefs.SetString("defaultLanguage", language);
	}

	public void AddGameNotification(string title, string description, int time, int priority, int repeats, string iconName)
	{
		Record("AddGameNotification", title, time);
		notifications.Add(new Notification { title = title, description = description, time = time, priority = priority });
	}

	public void SetGameNotificationActive(bool active)
	{
		Record("SetGameNotificationActive", active);
		notificationsActive = active;
	}

	public void ClearGameNotifications()
	{
		Record("ClearGameNotifications");
		notifications.Clear();
	}
}
