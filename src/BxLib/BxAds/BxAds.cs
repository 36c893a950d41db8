using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using BxLib.BxAds.CrossPromotion;

namespace BxLib.BxAds
{
	public class BxAds : MonoBehaviour 
	{

		private const string XML_RESOURCES_PATH = "/Plugins/Android/res/";
		private string _xmlFolder = string.Empty;
		private string _defaultLanguage = string.Empty;
		private string _data = string.Empty;
		private const string XML_FILENAME = "strings.xml";
		private static BxAds s_instance = null;
		private XmlDocument _xmlDocument;
		
		[SerializeField]
		private bool m_debug = false;

		public string strCardAchievement1;
		
		private Action<bool> m_promptCallback = null;
		private Action<bool> m_getCoinsAdClosedCallback = null;
		
		private List<IBXListener> _bxListeners = null;
		
		private bool _crossPromotionInitialized = false;
		
		public static BxAds GetInstance()
		{
			return s_instance;
		}
		
		public bool Debugging
		{
			get{ return m_debug;}
			set{ m_debug = value;}
		}
		
		void Awake()
		{
			if(s_instance == null)
			{
				s_instance = this;
				DontDestroyOnLoad(gameObject);
				this.Initialize();
			}
			else
			{
				Destroy(gameObject);
			}
		}
		
		void Initialize()
		{
			_bxListeners = new List<IBXListener>();
			_defaultLanguage = string.Empty;
			_xmlFolder = string.Empty;
			_data = string.Empty;
			_xmlDocument = null;
			_crossPromotionInitialized = false;
			
#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
#endif
		}
		
		void Start()
		{
			InitCrossPromotion();
		}
		
		public void EnterGame()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("EnterInGame");
			#endif
		}
		
		public void ExitGame()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ExitInGame");
			#endif
		}
		
		public bool IsBannerShowing()
		{
			bool bannerShowing = false;
#if UNITY_IOS
			bannerShowing = BxadsIOSPlugin.BxAdsIsBannerShowing();
#elif UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			bannerShowing = aJclass.CallStatic<bool>("IsBannerShowing");
#endif
			return bannerShowing;
		}
		
		public void OnWin()
		{
			#if UNITY_IOS 
			
			BxadsIOSPlugin.BxAdsOnWin(1, 1);
			
			#elif UNITY_ANDROID
			
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("OnWin", 1, 1);
			
			#endif
		}
		
		public void OnLose()
		{
			Debug.Log("BxAds.OnLose()");
			#if UNITY_IOS
			
			BxadsIOSPlugin.BxAdsOnLose(1, 1);
			
			#elif UNITY_ANDROID
			
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("OnDie", 1, 1);
			
			#endif
		}
		
		public void OnLoaded()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("OnLoaded");
			#endif
		}
		
		
		public void SetBannerPosition(int position)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("SetBannerPosition", position);
			#endif
		}
		
		public void OnCustomEvent()
		{
			#if UNITY_IOS
			BxadsIOSPlugin.BxAdsOnCustomEvent();
			#elif UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("OnCustomEvent");
			#endif    
		}
		
		public void OnExitGame()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("OnExit");
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsOnExit();
			#endif
		}
		
		public void OnMoreGames()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("OnMoreGames");
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsOnMoreGames();
			#endif
		}
		
		public void OnPurchaseCompleted()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("SetAdsEnabled", false);
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsSetAdsEnabled(false);
			#endif
		}
		
		public void SaveEvent(string aScreen, string aCategory, string aAction, string aLabel)
		{	
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("SaveEvent", aScreen, aCategory, aAction, aLabel);
			#endif
		}
		
		public void OnRate(string url)
		{
			UnityEngine.Application.OpenURL(url);
		}
		
		public void OnShare (string msg)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("Share", msg, msg, GetInstance().GetStringProperty("market_url", string.Empty));
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsOnShare(msg, msg, GetInstance().GetStringProperty("url_share", "http://bxgames.example"));
			#endif
		}
		
		public void Prompt(string title, string msg, Action<bool> callback)
		{
			m_promptCallback = callback;
			
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ShowMsgWithCB", title, msg, "BxAds", "OnPromptResult");			
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsShowMsgWithCB("BxAds", "OnPromptResult", title, msg);
			#endif
		}
		
		private void OnPromptResult(string param)
		{
			if(m_promptCallback != null)
			{
				m_promptCallback(bool.Parse(param));
			}
		}
		
		public bool IsGetCoinsAvailable()
		{
			bool getCoinsAdAvailable = false;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			getCoinsAdAvailable = aJclass.CallStatic<bool>("IsGetCoinsAvailable");
			#elif UNITY_IOS
			getCoinsAdAvailable = BxadsIOSPlugin.BxAdsIsAdRewardAvailable();
			#endif
			
			return getCoinsAdAvailable;
		}
		
		
		
		public void GetCoinsPressed(Action<bool> callback)
		{
			m_getCoinsAdClosedCallback = callback;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ShowGetCoinsAd");		
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsShowRewardedAd();
			#endif
		}
		
		private void OnGetCoinsAdClosed(string param)
		{
			if(m_getCoinsAdClosedCallback != null)
			{
				m_getCoinsAdClosedCallback(bool.Parse(param));
			}
		}
		
		public void ShowGooglePlus()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ShowGooglePlusOne");		
			#elif UNITY_IOS
			#endif
		}
		
		public void HideGooglePlus()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("HideGooglePlusOne");		
			#elif UNITY_IOS
			#endif
		}
		
		public void GPGLogin()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("InitGooglePlayServices");		
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsInitGameCenterServices();
			#endif
		}
		
		public bool IsGPGAuthenticated()
		{
			bool isAuthenticated = false;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			isAuthenticated = aJclass.CallStatic<bool>("IsGooglePlayServicesConnected");
			#endif
			
			return isAuthenticated;
		}
		
		public void GPGShowLeaderboard(string id)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ShowLeaderboard", id);		
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsShowLeaderboards();
			#endif
		}
		
		public void GPGShowLeaderboards()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ShowLeaderboards");		
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsShowLeaderboards();
			#endif
		}
		
		public void GPGReportScore(long score, string id)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("SubmitScore", id, score);		
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsSubmitLeaderboard(id, score);
			#endif
		}
		
		public void GPShowAchievements()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ShowAchievements");		
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsShowAchievements();
			#endif
		}
		
		public void GPUnlockAchievement (string aAchievementId)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("UnlockAchievement", aAchievementId);		
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsSubmitAchievement(aAchievementId, 100);
			#endif
		}
		
		public void GPUnlockIncrementalAchievement(string aAchievementId, int aIncrement)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("UnlockIncrementalAchievement", aAchievementId, aIncrement);		
			#endif
		}
		
		public bool ShowRate()
		{		
			bool shouldShow = true;
			
			#if UNITY_ANDROID
			
			shouldShow = true;
			
			#elif UNITY_IOS	
			
			shouldShow = true;
			
			#endif
			
			return shouldShow;
		}
		
		public int GetIntProperty(string property, int defaultValue)
		{
			int serverData = defaultValue;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			serverData = aJclass.CallStatic<int>("GetIntProperty", property, defaultValue);
			#elif UNITY_IOS
			serverData = BxadsIOSPlugin.BxAdsGetIntProperty(property, defaultValue);
			#endif
			
			return serverData;
		}
		
		public string GetStringProperty(string property, string defaultValue)
		{
			string serverData = defaultValue;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			serverData = aJclass.CallStatic<string>("GetStringProperty", property, defaultValue);
			#elif UNITY_IOS
			serverData = BxadsIOSPlugin.BxAdsGetStringProperty(property, defaultValue);
			#endif
			
			return serverData;
		}
		
		
		public void SetAdReward(int reward)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("SetAdReward", reward);
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsSetAdReward(reward);
			#endif
			
		}
		
		public bool IsRewardedAdAvailableToShow()
		{
			bool shouldShow = false;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			shouldShow = aJclass.CallStatic<bool>("IsRewardedAdAvailableToShow");
			#elif UNITY_IOS
			shouldShow = BxadsIOSPlugin.BxAdsIsRewardedAdAvailableToShow();
			#endif
			
			return shouldShow;
		}
		
		public void ShowRewardedAd()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ShowRewardedAd");
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsShowRewardedAd();
			#endif
		}
		
		public bool IsAdRewardAvailable()
		{
			bool adRewardAvailable = false;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			adRewardAvailable = aJclass.CallStatic<bool>("IsAdRewardAvailable");
			#elif UNITY_IOS
			adRewardAvailable = BxadsIOSPlugin.BxAdsIsAdRewardAvailable();
			#endif
			
			return adRewardAvailable;
		}
		
		public int GetAdReward()
		{
			int reward = -1;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			reward = aJclass.CallStatic<int>("GetAdReward");
			#elif UNITY_IOS
			reward = BxadsIOSPlugin.BxAdsGetAdReward();
			#endif
			
			return reward;
		}
		
		
		public string GetLanguageValue(string property)
		{
			string value = string.Empty;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			value = aJclass.CallStatic<string>("getBXvalues", property, "-");
			#elif UNITY_IOS
			value = BxadsIOSPlugin.BxAdsGetStringLanguage(property);
			#endif
			
			return value;
		}

		public string GetApplicationLanguage()
		{
			string value = string.Empty;
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			value = aJclass.CallStatic<string>("Getapplicationlanguage");
			#elif UNITY_IOS
			value = BxadsIOSPlugin.BxAdsGetApplicationLanguage();
			#endif

			return value;
		}

		public void SetApplicationLanguage(string aLanguage)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("Setapplicationlanguage", aLanguage);
			#elif UNITY_IOS
			BxadsIOSPlugin.BxAdsSetApplicationLanguage(aLanguage);
			#endif
		}
		
		//***********************************************
		//CROSS PROMOTION SECTION					    *
		//***********************************************
		
		private void InitCrossPromotion()
		{
			if(!_crossPromotionInitialized)
			{
				string crossPromotionAds = string.Empty;
				#if UNITY_ANDROID
				AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
				crossPromotionAds = aJclass.CallStatic<string>("GetCrossPromotionAds");
				#endif
				
				if(crossPromotionAds != string.Empty)
				{
					UnityEngine.Debug.Log("BxAds - Setting crossPromotionAds with line: " + crossPromotionAds);
					if(CrossPromotionManager.GetInstance() != null)
					{
						CrossPromotionManager.GetInstance().SetAds(crossPromotionAds);
					}

					_crossPromotionInitialized = true;
				}
			}
		}
		
		
		
		
		public void SetGameNotification(string title, string description, int time, int priority, int repeats, string iconName)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("AddGameNotification", title, description, time, priority, repeats, iconName);
			#endif
		}
		
		public void SetGameNotification(string title, string description, int time, int priority)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("AddGameNotification", title, description, time, priority, 0, string.Empty);
			#endif
		}
		
		public void SetGameNotificationActive(bool aActive)
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("SetGameNotificationActive", aActive);
			#endif
		}
		
		public void ClearGameNotifications()
		{
			#if UNITY_ANDROID
			AndroidJavaObject aJclass = new AndroidJavaClass("com.norrirex.ISAds");
			aJclass.CallStatic("ClearGameNotifications");
			#endif
		}
		
		//LISTENERS
		public void AddListener(IBXListener aListener)
		{
			_bxListeners.Add(aListener);
		}
		
		public void RemoveListener(IBXListener aListener)
		{
			foreach(IBXListener item in _bxListeners)
			{
				if(item == aListener)
				{
					_bxListeners.Remove(item);
					break;
				}
			}
		}

		public void RemoveAllListener()
		{
			_bxListeners.Clear();
		}
		
		
		//PRIVATE LISTENERS METHODS
		private void onAdLoadClosedResult()
		{
			foreach(IBXListener item in _bxListeners)
			{
				item.onAdLoadClosed();
			}
		}
		
		private void onAdWinClosedResult()
		{
			foreach(IBXListener item in _bxListeners)
			{
				item.onAdWinClosed();
			}
		}
		
		private void onAdLoseClosedResult()
		{
			foreach(IBXListener item in _bxListeners)
			{
				item.onAdLoseClosed();
			}
		}
		
		private void onAdExitClosedResult()
		{
			foreach(IBXListener item in _bxListeners)
			{
				item.onAdExitClosed();
			}
		}
		
		private void onAdRewardedClosedResult()
		{
			foreach(IBXListener item in _bxListeners)
			{
				item.onAdRewardedClosed();
			}
		}
		
		private void onAdsServerRequestCompleted()
		{
			InitCrossPromotion();
		}
	}
}
