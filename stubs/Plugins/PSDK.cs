// Stand-in for the TabTale PSDK (ads and analytics, not rebuilt): setup succeeds, analytics print, and no ad, banner, shelf or video is ever ready.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public enum LocationMgrStatus { SUCCESS, NOT_READY }
	public enum AppLifeCycleResumeState { Resumed, Restarted }

	public static class PsdkSingleton<T> where T : new()
	{
		public static readonly T Instance = new T();
	}

	public class PsdkStartupListnerService { public Action onPsdkReady; }
	public class PsdkEventSystem { public Action<AppLifeCycleResumeState> onResumeEvent; }
	public class PsdkAppShelfListnerService { public Action<AudioClip> onPlaySoundEvent; public Action onStartAnimationEndedEvent; }
	public class PsdkLocationListnerService
	{
		public Action<string> onShownEvent, onClosedEvent, onLocationLoadedEvent;
		public Action onConfigurationLoadedEvent;
		public Action<string, string> onLocationFailedEvent;
	}
	public class PsdkRewardedAdsListnerService { public Action adWillShowEvent, adIsNotReadyEvent, adIsReadyEvent; public Action<bool> adDidClosedWithResultEvent; }
	public class PsdkBannersListnerService { public Action onBannerShownEvent, onBannerFailedEvent, onBannerConfigurationUpdateEvent; }

	public interface IPsdkAnalytics
	{
		void LogEvent(string name, Dictionary<string, string> parameters, bool timed);
		void EndLogEvent(string name, Dictionary<string, string> parameters);
	}
	public interface IPsdkBanners { bool Show(); bool IsActive(); void Hide(); }
	public interface IPsdkAppShelf { bool IsLocationReady(string location); void Close(); }
	public interface IPsdkRewardedAds { bool IsAdReady(); void ShowAd(); }
	public interface IPsdkAppsFlyer { void ReportPurchase(string price, string currency); }

	public class PsdkAppLifecycleManager { public void SetConfigParams(int a, int b) { } }
	public class PsdkLocationManager
	{
		public LocationMgrStatus Show(string location)
		{
			Debug.Log("[ads] location " + location + ": no ad");
			return LocationMgrStatus.NOT_READY;
		}
	}

	class NoAds : IPsdkAnalytics, IPsdkBanners, IPsdkAppShelf, IPsdkRewardedAds, IPsdkAppsFlyer
	{
		public void LogEvent(string name, Dictionary<string, string> parameters, bool timed) { Debug.Log("[analytics] " + name); }
		public void EndLogEvent(string name, Dictionary<string, string> parameters) { Debug.Log("[analytics] end " + name); }
		public bool Show() { return false; }
		public bool IsActive() { return false; }
		public void Hide() { }
		public bool IsLocationReady(string location) { Debug.Log("[ads] app shelf " + location + ": no ad"); return false; }
		public void Close() { }
		public bool IsAdReady() { Debug.Log("[ads] rewarded video: none ready"); return false; }
		public void ShowAd() { }
		public void ReportPurchase(string price, string currency) { Debug.Log("[appsflyer] purchase " + price + " " + currency); }
	}

	public class PSDKMgr
	{
		public static readonly PSDKMgr Instance = new PSDKMgr();
		readonly NoAds none = new NoAds();
		readonly PsdkLocationManager locations = new PsdkLocationManager();
		bool ready;

		public bool Setup(object config, object language)
		{
			if (!ready) { ready = true; PsdkSingleton<PsdkStartupListnerService>.Instance.onPsdkReady?.Invoke(); }
			return true;
		}
		public void AppIsReady() { }
		public PsdkAppLifecycleManager GetAppLifecycleManager() { return new PsdkAppLifecycleManager(); }
		public IPsdkAnalytics GetAnalyticsService(bool create) { return none; }
		public PsdkLocationManager GetLocationManagerService() { return locations; }
		public IPsdkBanners GetBannersService() { return none; }
		public IPsdkAppShelf GetAppShelf() { return none; }
		public IPsdkRewardedAds GetRewardedAdsService() { return none; }
		public IPsdkAppsFlyer GetAppsFlyerService() { return none; }
	}
}
