/*
 * Runs the game's ads as one persistent component. Start initializes AppLovin and Unity Ads, loads
 * AdMob ads, and applies any banner or interstitial pause saved in PlayerPrefs. DisableAds saves
 * an end time for each ad kind, and EnabledAds lifts the pause for this run only. ShowInterstitial
 * rotates through AppLovin, Unity Ads and AdMob on repeated calls, throttled by a timer that
 * Update advances. ShowRewardedVideo stores a callback that DidComplete runs once when AppLovin or
 * Unity Ads report a finished reward.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour {
	public enum AdType{Banner, Interstitial, ALL};
	public enum PeriodType{Session, Day, Week, Forever, Custom};
	//초기화 할때 할당하기
	public string AdMobBannerIdANDROID;
	public string AdMobInterstitialIdANDROID;
	public string AdMobBannerIdIOS;
	public string AdMobInterstitialIdIOS;
	public string UnityAdsIdANDROID;
	public string UnityAdsIdIOS;
	[HideInInspector]
	public bool exitAds = false;
	//리워드 비디오 메서드
	public delegate void RewardedVideoDelegate();

	public static AdsManager Instance {get;set;}
	public bool showAds = true;
	/// <summary>
	/// Seconds counted by Update since the last interstitial attempt; it starts equal to maxDelay,
	/// so the first call is not delayed.
	/// </summary>
	private float delay = 2.0f;
	private float maxDelay = 2.0f;


	private BannerView bannerView;
	private InterstitialAd interstitial;

	private string keyDisableTimeBanner = "AdsManager_DisableAd_Time_Banner";
	private string keyDisableTimeInter = "AdsManager_DisableAd_Time_Inter";

	/// <summary>
	/// Rotation flags for ShowInterstitial: a set flag means that provider has had its turn in the
	/// current round.
	/// </summary>
	private bool admobInterShown = false;
	private bool unityadsInterShown = false;
	private bool adbuddizInterShown = false;
	private bool applovingInterShown = false;

	/// <summary>
	/// Pending reward callback, kept until DidComplete runs it or DidFail or DidNotComplete drops
	/// it; a newer ShowRewardedVideo call replaces it.
	/// </summary>
	RewardedVideoDelegate rewarededVideoComplete;

	/// <summary>
	/// The first instance becomes the singleton and survives scene loads; in the editor it turns
	/// off ads and its own Update. A later duplicate removes only this component, not its
	/// GameObject.
	/// </summary>
	void Awake(){
		if (Instance == null) {
			DontDestroyOnLoad (gameObject);
			Instance = this;
			if(Application.isEditor)
			{
				showAds = false; 
				enabled = false;
			}
		} else {
			Destroy (this);
		}
	}

	void Start(){
		AppLovin.InitializeSdk();
		AppLovin.SetUnityAdListener("Main Camera");
		AppLovin.PreloadInterstitial();
		AppLovin.LoadRewardedInterstitial();
		// A missing key loads as now, so the difference is about 0 and the banner is requested;
		// after a one-day disable it is about 86400 seconds and no banner is created this run.
		if ((LoadTimeDisableAds(keyDisableTimeBanner) - DateTime.Now).TotalSeconds < 10) {
			RequestAdMobBanner();
		} 
		// Same rule for interstitials: only a saved end time at least 10 seconds ahead turns them
		// off for this run.
		if ((LoadTimeDisableAds (keyDisableTimeInter) - DateTime.Now).TotalSeconds >= 10) {
			showAds = false;
		}
		RequestAdmobInter();
		UnityEngine.Advertisements.Advertisement.Initialize(UnityAdsIdANDROID);
	}
	/// <summary>
	/// Включает объявления заданного типа
	/// </summary>
	/// <param name="adTypes">Тип объявления</param>
	public void EnabledAds(AdType adTypes = AdType.Banner){
		switch (adTypes) {
		case AdType.Banner:
			SetEnableBanner ();
			break;
		case AdType.Interstitial:
			SetEnableInterstitial ();
			break;
		case AdType.ALL:
			SetEnableBanner ();
			SetEnableInterstitial ();
			break;
		}
	}

	/// <summary>
	/// Отключает показ объявления указанного типа на постоянной основе на некоторую сессию | на 1 день | на неделю
	/// </summary>
	/// <param name="adTypes">Тип объявления</param>
	/// <param name="periodType">Тип периода</param>
	/// <param name="customPeriod">Пользовательский промежуток, если он был включен в periodType</param>
	public void DisableAds(AdType adTypes = AdType.Banner, PeriodType periodType = PeriodType.Session, TimeSpan customPeriod = new TimeSpan()){

		// Session leaves the span at zero, so the saved end time is now and the next Start treats
		// it as passed; the pause lasts only for the current run. Custom keeps whole seconds, e.g.
		// 90.7 s becomes 90 s; Forever is 730 days.
		TimeSpan period = new TimeSpan ();
		switch (periodType) {
		case PeriodType.Custom:
			period = new TimeSpan (0, 0, (int)customPeriod.TotalSeconds);
			break;
		case PeriodType.Session:
			period = new TimeSpan ();
			break;
		case PeriodType.Day:
			period = new TimeSpan (1, 0, 0, 0);
			break;
		case PeriodType.Week:
			period = new TimeSpan (7, 0, 0, 0);
			break;
		case PeriodType.Forever:
			period = new TimeSpan (730, 0, 0, 0, 0);
			break;
		}
		switch (adTypes) {
		case AdType.Banner:
			SetDisableBanner (period);
			break;
		case AdType.Interstitial:			
			SetDisableInterstitial (period);
			break;
		case AdType.ALL:
			SetDisableBanner (period);
			SetDisableInterstitial (period);
			break;
		}
	}

	/// <summary>
	/// The saved end time is left as it is, so the next Start still applies any pause that has not
	/// run out.
	/// </summary>
	private void SetEnableBanner(){
		if(bannerView != null)
			bannerView.Show ();
	}

	private void SetEnableInterstitial(){
		showAds = true;
	}

	private void SetDisableBanner(TimeSpan customPeriod = new TimeSpan()){
		if(bannerView != null)
			bannerView.Hide ();
		SaveTimeDisableAds (keyDisableTimeBanner, DateTime.Now.Add (customPeriod));
	}

	private void SetDisableInterstitial(TimeSpan customPeriod = new TimeSpan()){
		showAds = false;
		SaveTimeDisableAds (keyDisableTimeInter, DateTime.Now.Add (customPeriod));
	}

	/// <summary>
	/// Stored as text with DateTime.ToString and read back by LoadTimeDisableAds with
	/// DateTime.Parse; both use the current culture's format.
	/// </summary>
	private void SaveTimeDisableAds(string key, DateTime endTime){
		PlayerPrefs.SetString (key, endTime.ToString ());
		PlayerPrefs.Save ();
	}

	private DateTime LoadTimeDisableAds(string key){
		return  DateTime.Parse(PlayerPrefs.GetString (key, DateTime.Now.ToString()));
	}

	/// <summary>
	/// Each allowed call resets the timer even if nothing is shown. It then tries AppLovin, Unity
	/// Ads and AdMob in that order, skips any provider already tried this round, and falls through
	/// to the next one when a provider is not ready. With all ready and calls 2 s apart: call 1
	/// shows AppLovin, call 2 Unity Ads, call 3 AdMob. Call 4 finds all flags set, shows nothing
	/// and resets them for call 5.
	/// </summary>
	public void ShowInterstitial(){		
		if (!showAds)
			return;
		if (delay < maxDelay)
			return;
		delay = 0;		
		if (!applovingInterShown) {
			applovingInterShown = true;
			if (AppLovin.HasPreloadedInterstitial ()) {
				AppLovin.ShowInterstitial ();
				return;
			}
		} 
		if (!unityadsInterShown) {
			unityadsInterShown = true;
			if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
				UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions ();
				options.resultCallback = UnityAdsComplete;
				UnityEngine.Advertisements.Advertisement.Show (null, options);
				return;
			}
		}
		if (!admobInterShown) {
			admobInterShown = true;
			if (interstitial.IsLoaded ()) {				
				interstitial.Show ();
				// A shown AdMob interstitial is used up, so a fresh one is requested right away
				// for the next round.
				RequestAdmobInter ();
				return;
			} else {
				RequestAdmobInter ();
			}			
		} 
		// Reached only when this call showed no ad, so the next call starts a new round from
		// AppLovin.
		admobInterShown = false;
		unityadsInterShown = false;
		adbuddizInterShown = false;
		applovingInterShown = false;

	}

	/// <summary>
	/// If neither provider is ready, nothing is shown and the callback simply stays stored.
	/// </summary>
	public void ShowRewardedVideo(RewardedVideoDelegate complete){
		rewarededVideoComplete = complete;
		if (AppLovin.IsIncentInterstitialReady ()) {
			AppLovin.ShowRewardedInterstitial ();
		} else if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions ();
			options.resultCallback = UnityAdsRewardedComplete;
			UnityEngine.Advertisements.Advertisement.Show ("rewardedVideo", options);
		} 
	}

	void Update(){
		if (!showAds)
			return;
		// The timer advances only while interstitials are allowed, so time spent with them
		// disabled does not count toward maxDelay.
		delay += Time.deltaTime;
	}

	void RequestAdMobBanner(){
		bannerView = new BannerView (AdMobBannerIdANDROID, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd (createAdRequest ());
	}

	void RequestAdmobInter(){
		// Each call builds a new InterstitialAd and attaches the close handler to it; the previous
		// object is no longer referenced here.
		interstitial = new InterstitialAd (AdMobInterstitialIdANDROID);
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.LoadAd (createAdRequest ());
	}

	AdRequest createAdRequest(){
		return new AdRequest.Builder ().Build ();
	}

	void OnEnable(){
	}
	void OnDisable(){
	}

	#region AppLovin
	/// <summary>
	/// Matches AppLovin event strings in order, and the first match wins. After an ad is hidden,
	/// that kind of ad is loaded again, and an approved reward pays out through DidComplete.
	/// </summary>
	void onAppLovinEventReceived(string ev) {
		if(ev.Contains("DISPLAYEDINTER")){
		} else if(ev.Contains("HIDDENINTER")){
			AppLovin.PreloadInterstitial();
		} else if(ev.Contains("LOADEDINTER")){
		}else if(ev.Equals("LOADINTERFAILED")){
		}else if(ev.Contains("REWARDAPPROVEDINFO")){
			DidComplete();
		}else if(ev.Contains("LOADEDREWARDED")){
		}else if(ev.Contains("LOADREWARDEDFAILED")){
		}else if(ev.Contains("HIDDENREWARDED")){
			AppLovin.LoadRewardedInterstitial ();
		}
	}
	void onAdStartedEvent() {
		Debug.Log("onAdStartedEvent");
	}
		
	void onAdEndedEvent() {
		Debug.Log ("onAdEndedEvent");
		if (exitAds)
			Application.Quit ();
	}

	void onAdViewedEvent(double watched, double length) {
		Debug.Log("onAdViewedEvent. watched: " + watched + ", length: " + length);
	}
	void onCachedAdAvailableEvent(){
		Debug.Log ("onCachedAdAvailableEvent");
	}
	#endregion

	#region Admob
	public void HandleInterstitialClosed (object sender, EventArgs args)
	{		
		if (exitAds)
			Application.Quit ();	
	}
	#endregion

	#region Adbuddiz
	void DidHideAd(){
		if (exitAds)
			Application.Quit ();
	}

	void DidFetch(){
	}
	void DidFail(string adBuddizRewardedVideo)
	{
		rewarededVideoComplete = null;
	}

	void DidNotComplete()
	{
		rewarededVideoComplete = null;
	}

	void DidComplete(){
		if (rewarededVideoComplete != null) {
			// The field is cleared before the call, so the callback runs at most once and may
			// itself start another rewarded video.
			RewardedVideoDelegate f = rewarededVideoComplete;
			rewarededVideoComplete = null;
			f();
		}
	}
	#endregion

	#region UnityAds
	/// <summary>
	/// Only a Finished result pays the reward; a skipped or failed result leaves the callback
	/// stored.
	/// </summary>
	void UnityAdsRewardedComplete (UnityEngine.Advertisements.ShowResult result){
		if (result == UnityEngine.Advertisements.ShowResult.Finished)
			DidComplete ();
	}
		void UnityAdsComplete (UnityEngine.Advertisements.ShowResult result){
			if (exitAds)
				Application.Quit ();
		}
	#endregion
}
