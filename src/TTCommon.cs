using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using TabTale.Plugins.PSDK;

using Prime31;

using Unibill;

[RequireComponent(typeof(AudioSource))]
public class TTCommon : MonoBehaviour
{	
	private const double minAdDelay = 30;	//Minimum number of seconds after an ad before an interstitial can be shown.
	
	public const string kHasPurchasedAdsRemoval = "Ads IAP Done";
	private const string kLaunchCount = "LaunchCount";

	public const string kSessionStartKey = "sessionStart";
	public const string kInterstitialKey = "interstitial";
	public const string kMoreAppsKey = "moreApps";

	public static TTCommon Instance;
	
	DateTime lastAdDateTime;

	private bool hasShownBanner;
	private bool _isPSDKInitialized;
	private bool _isInterstitialShown;
	private bool _isBannerShown;

	public bool IsPSDKInitialized
	{
		get { return _isPSDKInitialized; }
	}

	public bool IsInterstitialShown
	{
		get { return _isInterstitialShown; }
	}

	public bool IsBannerShown
	{
		get { return _isBannerShown; }
	}

	/// <summary>
	/// Helper method for logging events.
	/// </summary>
	/// <param name="eventName">Name of the event to log.</param>
	/// <param name="isTimed">If set to <c>true</c> logs a timed event.  End must be called to get duration info.</param>
	/// <param name="keyValuePairs">Variable number of key-value pair inputs to log.</param>
	public static void LogEvent(string eventName, bool isTimed, params string[] keyValuePairs)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		
		// Arguments are read as alternating key and value, for example ("level", "3", "mode",
		// "easy"). An odd count makes the last key read past the array and throw. A repeated key
		// makes Dictionary.Add throw.
		for(int i=0; i<keyValuePairs.Length; i+=2) {
			dictionary.Add(keyValuePairs[i], keyValuePairs[i+1]);
		}

		StartSGFCoroutine(LogEventRoutine(eventName, dictionary, isTimed));
	}

	private static IEnumerator LogEventRoutine(string eventName, Dictionary<string,string> eventParams, bool isTimed)
	{
		// Waits one frame at a time until the analytics service exists, so events logged before
		// the PSDK is up are delayed, not dropped.
		while(PSDKMgr.Instance.GetAnalyticsService(true) == null)
			yield return null;

		Debug.Log("<color=white>Logging event = " + eventName + "</color>");

		PSDKMgr.Instance.GetAnalyticsService(true).LogEvent(eventName, eventParams, isTimed);
	}
	
	/// <summary>
	/// Ends logging the event.
	/// </summary>
	/// <param name="eventName">Name of the event to end logging.</param>
	/// <param name="keyValuePairs">Variable number of key-value pair inputs to log.</param>
	public static void EndLogEvent(string eventName, params string[] keyValuePairs)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		
		for(int i=0; i<keyValuePairs.Length; i+=2) {
			dictionary.Add(keyValuePairs[i], keyValuePairs[i+1]);
		}

		StartSGFCoroutine(EndLogEventRoutine(eventName, dictionary));
	}

	private static IEnumerator EndLogEventRoutine(string eventName, Dictionary<string,string> eventParams)
	{
		while(PSDKMgr.Instance.GetAnalyticsService(true) == null)
			yield return null;

		Debug.Log("<color=white>End logging event = " + eventName + "</color>");

		PSDKMgr.Instance.GetAnalyticsService(true).EndLogEvent(eventName, eventParams);
	}

	/// <summary>
	/// Starts a coroutine which can be stopped by calling SGFCoroutine.stopCoroutine.
	/// </summary>
	public static SGFCoroutine StartSGFCoroutine(IEnumerator routine)
	{
		// Returns null and starts nothing when no TTCommon has woken yet, so callers must allow
		// for a null result.
		if(Instance != null)
		{
			SGFCoroutine s = new SGFCoroutine(routine);
			s.Coroutine = Instance.StartCoroutine(s.Run());
			return s;
		}
		
		return null;
	}

	/// <summary>
	/// Unlike the non-generic overload, this one needs Instance to be set. It dereferences Instance
	/// without a check.
	/// </summary>
	public static SGFCoroutine<T> StartSGFCoroutine<T>(IEnumerator routine)
	{
		SGFCoroutine<T> s = new SGFCoroutine<T>(routine);
		s.Coroutine = Instance.StartCoroutine(s.Run());
		return s;
	}

	void Awake()
	{
		// Instance is set in Awake so that other scripts' Start methods and the static helpers can
		// reach it. DontDestroyOnLoad keeps the coroutine host alive across scene loads.
		Instance = this;

		DontDestroyOnLoad(gameObject);

		//Keep track of number of launches for timing of custom events.
		int launchCount = ValPlayerPrefs.GetInt(TTCommon.kLaunchCount);
		// The launch count is read, incremented and saved before anything else, so the first
		// launch stores 1.
		ValPlayerPrefs.SetInt(TTCommon.kLaunchCount, ++launchCount);
		ValPlayerPrefs.Save();

		//If the AudioSource component hasn't been added then add it.
		if(GetComponent<AudioSource>() == null) {
			gameObject.AddComponent<AudioSource>();
		}
	}

	void OnDestroy()
	{

	}

	void Start()
	{	
		// Lifecycle parameters are only set when the PSDK setup succeeds.
		if(PSDKMgr.Instance.Setup(null, null)) {
			PSDKMgr.Instance.GetAppLifecycleManager().SetConfigParams(300, 3600);
		}

		Game.LoadGameSettings();

		// Unibill is initialised after the game settings are loaded, so Game.soundStatus and other
		// settings exist before any purchase callbacks arrive.
		Unibiller.Initialise(null);
	}

	void OnLevelWasLoaded(int level) 
	{
		// Scene loads create new audio sources at full volume, so they are muted again when the
		// sound setting is 0.
		if(Game.soundStatus == 0) {
			foreach(AudioSource audioSource in FindObjectsOfType<AudioSource>()) {
				audioSource.volume = 0;
			}
		}
	}
	
	void Update()
	{
		if(Application.platform == RuntimePlatform.Android) {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				// On Android the back key closes the shelf only while a full-screen location or
				// rewarded video is flagged as shown.
				if(_isInterstitialShown) {
					Debug.Log("AndroidBackButtonPressed:: AppShelf shown closing it");
					CloseAppShelf();
				}
			}
		}
	}

	void OnEnable() {

		// Every handler added here is removed in OnDisable. Keep the two lists paired so a
		// disabled or destroyed object is never called by the PSDK singletons.
		PsdkSingleton<PsdkStartupListnerService>.Instance.onPsdkReady += PSDKReady;
		PsdkSingleton<PsdkEventSystem>.Instance.onResumeEvent += PSDKResumeEvent;

		PsdkSingleton<PsdkAppShelfListnerService>.Instance.onPlaySoundEvent += HandleAppShelfPlaySound;
		PsdkSingleton<PsdkAppShelfListnerService>.Instance.onStartAnimationEndedEvent += HandleAppShelfStartAnimationEnded;

		PsdkSingleton<PsdkLocationListnerService>.Instance.onShownEvent += HandleShownEvent;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onClosedEvent += HandleClosedEvent;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onConfigurationLoadedEvent += HandleConfigurationLoaded;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onLocationFailedEvent += HandleLocationFailed;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onLocationLoadedEvent += HandleLocationLoaded;

		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adWillShowEvent += HandleRewardedVideoAdWillShow;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adDidClosedWithResultEvent += HandleRewardedVideoAdDidClose;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adIsNotReadyEvent += HandleRewardedVideoAdIsNotReady;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adIsReadyEvent += HandleRewardedVideoAdIsReady;

		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerShownEvent += HandleBannerShownEvent;
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerFailedEvent += HandleBannerFailedEvent;
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerConfigurationUpdateEvent += HandleBannerConfigurationUpdateEvent;

		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
	}

	void OnDisable() {

		PsdkSingleton<PsdkStartupListnerService>.Instance.onPsdkReady -= PSDKReady;
		PsdkSingleton<PsdkEventSystem>.Instance.onResumeEvent -= PSDKResumeEvent;

		PsdkSingleton<PsdkAppShelfListnerService>.Instance.onPlaySoundEvent -= HandleAppShelfPlaySound;
		PsdkSingleton<PsdkAppShelfListnerService>.Instance.onStartAnimationEndedEvent -= HandleAppShelfStartAnimationEnded;

		PsdkSingleton<PsdkLocationListnerService>.Instance.onShownEvent -= HandleShownEvent;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onClosedEvent -= HandleClosedEvent;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onConfigurationLoadedEvent -= HandleConfigurationLoaded;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onLocationFailedEvent -= HandleLocationFailed;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onLocationLoadedEvent -= HandleLocationLoaded;

		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adWillShowEvent -= HandleRewardedVideoAdWillShow;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adDidClosedWithResultEvent -= HandleRewardedVideoAdDidClose;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adIsNotReadyEvent -= HandleRewardedVideoAdIsNotReady;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adIsReadyEvent -= HandleRewardedVideoAdIsReady;

		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerShownEvent -= HandleBannerShownEvent;
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerFailedEvent -= HandleBannerFailedEvent;
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerConfigurationUpdateEvent -= HandleBannerConfigurationUpdateEvent;

		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
	}

	public void DebugLog(string info) 
	{
		if(Debug.isDebugBuild) {
			Debug.Log(info);
		}
	}
	
	public void ShowRewardedVideo()
	{
		IPsdkRewardedAds rewardedAds = PSDKMgr.Instance.GetRewardedAdsService();
		
		if(rewardedAds != null) {
			if(rewardedAds.IsAdReady()) {
				rewardedAds.ShowAd();
			}
		}
	}
	
	public void ShowInterstitial(string location = kInterstitialKey) 
	{
		// The session-start location is shown even after the ads removal has been bought. Every
		// other location is skipped once the purchase flag is nonzero.
		if(location != kSessionStartKey) {
			if(PlayerPrefs.GetInt(kHasPurchasedAdsRemoval) != 0) {
				return;
			}
		}

		LocationMgrStatus status = PSDKMgr.Instance.GetLocationManagerService().Show(location);
		
		if(status == LocationMgrStatus.SUCCESS)
		{
			// Only a successful show records the time and hides the banner.
			lastAdDateTime = DateTime.Now;
			
			// Hide banner ads when the interstitial is shown.
			HideBannerAds();
		}
	}
	
	/// <summary>
	/// Shows the banner ads if they haven't been shown once in the current cached session.
	/// </summary>
	public void ShowBannerAds()
	{
		if(PlayerPrefs.GetInt(kHasPurchasedAdsRemoval) != 0) {
			return;
		}

		IPsdkBanners banners = PSDKMgr.Instance.GetBannersService();
		
		// _isBannerShown stops repeated Show calls. It only turns true when the banners service
		// reports that Show succeeded.
		if(!_isBannerShown && banners != null && banners.Show()) {
			_isBannerShown = true;

			if(!hasShownBanner) {
				hasShownBanner = true;
			}
		}
	}

	/// <summary>
	/// Hides the banner ads.
	/// </summary>
	public void HideBannerAds() {

		IPsdkBanners banners = PSDKMgr.Instance.GetBannersService();

		// Hide is asked only of an active banner; the flag is cleared even when the PSDK hid the
		// banner itself, so the next ShowBannerAds shows it again.
		if(_isBannerShown && banners != null && banners.IsActive()) {
			PSDKMgr.Instance.GetBannersService().Hide();
		}
		_isBannerShown = false;
	}

	/// <summary>
	/// Shows the app shelf.
	/// </summary>
	public void ShowAppShelf(string location = kMoreAppsKey) {

		IPsdkAppShelf appShelf = PSDKMgr.Instance.GetAppShelf();

		// Shows the shelf only when its location has loaded. Otherwise the call does nothing and
		// the banner stays up.
		if(appShelf != null && appShelf.IsLocationReady(location)) {
			PSDKMgr.Instance.GetLocationManagerService().Show(location);
			
			HideBannerAds();
		}
	}

	/// <summary>
	/// Closes the displayed app shelf.
	/// </summary>
	public void CloseAppShelf()
	{
		// Assumes the app shelf service exists. There is no null check, unlike ShowAppShelf.
		PSDKMgr.Instance.GetAppShelf().Close();
	}

	//*** PSDK LISTENERS AND EVENTS ***
	
	private void PSDKReady()
	{
		// The ready event may fire more than once, so AppIsReady is only called for the first one
		// here. Resumes call it separately below.
		if(!_isPSDKInitialized) {
			DebugLog("PSDK is Ready");
			
			_isPSDKInitialized = true;
			
			// Notifies PSDK that the app is ready to start asking for ads and configurations, a session is starting and location load delivery is ready.
			// This method will send configuration and latest stat to server, and analytics events for application start and session start, amongst others.
			PSDKMgr.Instance.AppIsReady();			
		}
	}

	private void PSDKResumeEvent(AppLifeCycleResumeState rs){
		
		DebugLog("PSDK resumed with state: " + rs);
		
		// Notifies PSDK that the app is ready to start asking for ads and configurations, a session is starting and location load delivery is ready.
		// This method will send configuration and latest stat to server, and analytics events for application start and session start, amongst others.
		PSDKMgr.Instance.AppIsReady();
	}

	private void HandleShownEvent(string location)
	{
		DebugLog("Handle Shown Event for location");

		// Shared flag for any full-screen location. The Android back key and the rewarded video
		// handlers also read and write it.
		_isInterstitialShown = true;
		
		foreach(AudioSource audioSource in FindObjectsOfType<AudioSource>()) {
			audioSource.volume = 0;
		}
		
		HideBannerAds();
	}
	
	private void HandleClosedEvent(string location)
	{
		DebugLog("Handle Closed Event for location");
		
		_isInterstitialShown = false;
		
		// Volume is restored only when the sound setting is 1. Any other value keeps every source
		// muted.
		if(Game.soundStatus == 1) {
			foreach(AudioSource audioSource in FindObjectsOfType<AudioSource>()) {
				audioSource.volume = 1;
			}
		} else {
			foreach(AudioSource audioSource in FindObjectsOfType<AudioSource>()) {
				audioSource.volume = 0;
			}
		}
		
		ShowBannerAds();
	}

	private void HandleConfigurationLoaded()
	{
		DebugLog("Handle Configuration Loaded");
	}

	private void HandleLocationFailed(string location, string psdkError)
	{
		DebugLog("Handle Location Failed.  Location: " + location + " psdkError: " + psdkError);
		
		// When the session-start ad fails to load, the banner is shown straight away, because no
		// close event will follow to show it.
		if(location == kSessionStartKey) {
			ShowBannerAds();
		}
	}
	
	private void HandleLocationLoaded(string location)
	{
		DebugLog("Handle Location Loaded.  Location: " + location);
		
		if(location == kSessionStartKey) {
			// The session-start location is shown as soon as it loads, bypassing the purchase
			// check in ShowInterstitial.
			ShowInterstitial(kSessionStartKey);
		}
	}
	
	private void HandleRewardedVideoAdIsReady()
	{
		DebugLog("Handle Rewarded Video Ad Is Ready");
	}
	
	private void HandleRewardedVideoAdIsNotReady()
	{
		DebugLog("Handle Rewarded Video Ad Is Not Ready");
	}
	
	private void HandleRewardedVideoAdWillShow()
	{
		DebugLog("Handle Rewarded Video Ad Will Show");
		
		_isInterstitialShown = true;
		
		foreach(AudioSource audioSource in FindObjectsOfType<AudioSource>()) {
			audioSource.volume = 0;
		}
		
		HideBannerAds();
	}
	
	private void HandleRewardedVideoAdDidClose(bool rewarded)
	{
		DebugLog("Handle Rewarded Video Ad Did Close");
		
		if(rewarded) {
			// A granted reward reloads the current scene before the flag and volume are reset. The
			// volume loop therefore runs over the reloading scene's sources, and OnLevelWasLoaded
			// mutes again if sound is off.
			Application.LoadLevel(Application.loadedLevel);
		}
		
		_isInterstitialShown = false;
		
		if(Game.soundStatus == 1) {
			foreach(AudioSource audioSource in FindObjectsOfType<AudioSource>()) {
				audioSource.volume = 1;
			}
		} else {
			foreach(AudioSource audioSource in FindObjectsOfType<AudioSource>()) {
				audioSource.volume = 0;
			}
		}
		
		ShowBannerAds();
	}

	private void HandleBannerConfigurationUpdateEvent()
	{
		DebugLog("Handle Banner Configuration Update Event.");
	}

	private void HandleBannerFailedEvent()
	{
		DebugLog("Handle Banner Failed Event.");
	}

	private void HandleBannerShownEvent()
	{
		DebugLog("Handle Banner Shown Event");
	}

	private void HandleAppShelfPlaySound(AudioClip ac)
	{
		DebugLog("Handle App Shelf Play Sound");

		// Plays shelf sounds through the AudioSource that RequireComponent and Awake ensure is on
		// this object.
		audio.clip = ac;
		audio.Play();
	}

	private void HandleAppShelfStartAnimationEnded()
	{
		DebugLog("Handle App Shelf Start Animation Ended");

		// Stop the sound otherwise it will continue after the animation ends.
		audio.Stop();
	}

	private void HandlePurchaseCompleteEvent(PurchaseEvent purchaseEvent) 
	{
		DebugLog("Handle Purchase Complete Event");

		PurchasableItem p = purchaseEvent.PurchasedItem;
		if (p != null) {
			
			//Apps Flyer
			IPsdkAppsFlyer appsFlyer = PSDKMgr.Instance.GetAppsFlyerService();
			if(appsFlyer != null) {
				// A failure while reading or reporting the price is logged and swallowed, so the
				// ads-removal check below still gets scheduled.
				try {
					string price = p.localizedPriceString;
					// Keeps only digits and dots, so a localized price such as "$1.99" is reported
					// as "1.99", with the currency passed separately as its ISO code.
					string localPriceString = new string(price.Where(itemc => (char.IsDigit(itemc) || itemc == '.')).ToArray());
					appsFlyer.ReportPurchase(localPriceString, p.isoCurrencySymbol);
					DebugLog("AppsFlyer::ReportPurchase ­" + localPriceString + " " + p.isoCurrencySymbol);
				} catch(Exception exc) {
					Debug.LogException(exc);
				}
			}

			// Check whether to remove ads.
			Invoke("CheckAdsRemoval", 1.0f);
		}
	}

	private void CheckAdsRemoval()
	{
		// Any completed purchase removes the ads: the flag is saved and the banner hidden.
		PlayerPrefs.SetInt(kHasPurchasedAdsRemoval, 1);
		PlayerPrefs.Save();

		HideBannerAds();
	}
}
