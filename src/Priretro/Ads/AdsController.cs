/*
 * Wraps the Heyzap SDK as a singleton that persists across scene loads. Awake keeps the first
 * instance and destroys any later duplicate. Start then initializes the SDK with the publisher ID
 * and option flags, installs display listeners, and optionally fetches ads and schedules a read of
 * the remote ads rate. Interstitial and banner show methods return early once no-ads has been
 * purchased, while rewarded videos require a caller delegate. SDK callbacks are logged, forwarded
 * to optional static caller delegates, and update counters in PlayerPrefs. A games-played count is
 * persisted and range-checked against adsRate when it is loaded.
 */
using UnityEngine;
using Heyzap;

namespace Priretro.Ads
{
	/// <summary>
	/// Ads controller.
	/// Add this component to a GameObject in your scene and provide the Heyzap Publisher ID
	/// </summary>
	public class AdsController : MonoBehaviour
	{
		[Header ("Priretro Ads Settings")]
		[Tooltip("Enter here the Heyzap Publisher ID")]
		public string HeyzapID = string.Empty;

		[Header ("Ads Rate Settings")]
		[Tooltip("Display Ads every X times. Default: 4")]
		public int adsRate = 4;
		[Tooltip("Get Ads Rate From Remote Config in Heyzap Servers? Default: true.")]
		public bool getRemoteConfig = true;
		[Tooltip("Determines if we are going to use real game play counts that last through sessions or not. Default: true")]
		public bool useRealGamePlaysCount = true;

		[Header ("Ads Extra Settings")]
		[Tooltip("Fetch Ads on Start (Mostly for Rewarded videos)? Default: false")]
		public bool fetchAdsOnStart = false;
		[Tooltip("Heyzap Flag Options on Start. Default: FLAG_NO_OPTIONS")]
		public InitOptions HeyzapAdsOptions;

		[Header ("Ads Debug")]
		[Tooltip("Verbose? If true then logs will be shown in console. Useful for debugging. Default: false")]
		public bool verbose = false;

		public static AdsController instance; // singleton instance

		/**
		 * Listeners
		 */ 
		HZInterstitialAd.AdDisplayListener InterstitialListener;
		HZIncentivizedAd.AdDisplayListener RewardedVideoListener;
		HZBannerAd.AdDisplayListener BannerListener;


		/// <summary>
		/// Each caller callback receives the same state and tag strings that the SDK reports. Each
		/// delegate is stored statically, so setting it through any instance replaces the previous
		/// value instead of adding to it.
		/// </summary>
		public delegate void InterstitialDelegate(string adState, string tag);
		static InterstitialDelegate interstitialListener; // if you want your own callback

		public delegate void RewardedVideoDelegate(string adState, string tag);
		static RewardedVideoDelegate rewardedVideoListener; // if you want your own callback

		public delegate void BannerDelegate(string adState, string tag);
		static BannerDelegate bannerListener; // if you want your own callback

		/// <summary>
		/// Every value is a distinct bit, so combined integer values stay unambiguous.
		/// </summary>
		public enum InitOptions : int
		{
			FLAG_NO_OPTIONS = 0,
			FLAG_DISABLE_AUTOMATIC_FETCHING = 1,
			FLAG_INSTALL_TRACKING_ONLY = 2,
			FLAG_AMAZON = 4,
			FLAG_DISABLE_MEDIATION = 8,
			FLAG_DISABLE_AUTOMATIC_IAP_RECORDING = 16,
			FLAG_NATIVE_ADS_ONLY = 32,
			FLAG_CHILD_DIRECTED_ADS = 64,
		}

		public static string version = "1.0.1";

		// Add your ad tags below.
		public const string TagGameOver = "GameOverInterstitial";
		public const string TagMainMenu = "MainMenuInterstitial";
		public const string TagReviveVideo = "ReviveRewardedVideo";
		public const string TagGiveCoins = "CoinsRewardedVideo";
		public const string TagBanners = "Banner";

		public bool PurchasedNoAds{
			get {
				return purchasedNoAds;
			}
		}

		/// <summary>
		/// The flag is not persisted: it starts false on each run and changes only through
		/// setPurchasedNoAds. It blocks interstitials and banners but not rewarded videos.
		/// </summary>
		private bool purchasedNoAds = false;
		private int realGamePlays = 0;

		void Awake ()
		{
			if (instance == null) {
				DontDestroyOnLoad (gameObject);
				instance = this;
			} else if (instance != this) {
				Destroy (gameObject);
			}
		}
			
		void Start ()
		{
			InitAds ();
		}


		//Initialize Ads Setup
		void InitAds ()
		{
			// Without a publisher ID, the method returns before listeners, fetching, debug logs,
			// counters or remote config are set up, so realGamePlays stays 0.
			if (HeyzapID.Length > 0) {
				// This is optional. Can be used for debugging.
				HeyzapAds.NetworkCallbackListener networkListener = (network, callback) =>
				{
					if (verbose) {
						Debug.Log ("Heyzap [" + network + "]: " + callback);
					}
				};
				HeyzapAds.SetNetworkCallbackListener(networkListener);

				int options = (int)HeyzapAdsOptions;
				HeyzapAds.Start (HeyzapID, options);
			} else {
				Debug.LogWarning ("Heyzap Publisher ID needs to be set in AdsController to Initialize the SDK.");
				return;
			}



			SetListeners ();

			if (fetchAdsOnStart)
				FetchAds ();

			if (verbose) {
				HeyzapAds.ShowDebugLogs ();
				HeyzapAds.ShowThirdPartyDebugLogs ();
			} else {
				HeyzapAds.HideDebugLogs ();
				HeyzapAds.HideThirdPartyDebugLogs ();
			}

			// The count is reset before the saved value is optionally loaded, so with
			// useRealGamePlaysCount off every session starts at 0.
			realGamePlays = 0;

			if (useRealGamePlaysCount)
				CheckPlayerPrefs ();
				
			// Invoke calls the private method by its name after 5 seconds, so renaming
			// getRemoteconfig would break this call without any compile error.
			if (getRemoteConfig)
				Invoke ("getRemoteconfig", 5f); // let ads initialize

		}

		/// <summary>
		/// Fetches the Ads from the server and caches them
		/// </summary>
		public void FetchAds()
		{
			// Only rewarded videos and interstitials are fetched here; banners are not.
			HZIncentivizedAd.Fetch();
			HZInterstitialAd.Fetch();
		}
			
		public void ShowTestSuite(){
			HeyzapAds.ShowMediationTestSuite ();
		}

		public void setPurchasedNoAds (bool purchased)
		{
			purchasedNoAds = purchased;
		}

		public int getRealGamePlays ()
		{
			return realGamePlays;
		}

		/// <summary>
		/// The count is saved immediately after each increment. This class compares the count with
		/// adsRate only when it loads the count in CheckPlayerPrefs.
		/// </summary>
		public void IncreaseRealGamePlays ()
		{
			realGamePlays++;
			PlayerPrefs.SetInt ("realGamePlays", realGamePlays);
			PlayerPrefs.Save ();

			if (verbose)
				Debug.Log ("Real GamePlays:" + realGamePlays);
		}

		public void resetGamePlays ()
		{
			realGamePlays = 0;
			PlayerPrefs.SetInt ("realGamePlays", realGamePlays);
			PlayerPrefs.Save ();

			if (verbose)
				Debug.Log ("Real GamePlays:" + realGamePlays);
		}

		public bool InterstitialAvailable ()
		{
			return HZInterstitialAd.IsAvailable ();
		}

		/// <summary>
		/// The count is reset even when the show was skipped because of purchasedNoAds.
		/// </summary>
		public void showGameOverInterstitial ()
		{
			HZShowOptions options = new HZShowOptions ();
			options.Tag = TagGameOver;
			ShowInterstitial (options);
			resetGamePlays ();
		}

		public void showMainMenuInterstitial ()
		{
			HZShowOptions options = new HZShowOptions ();
			options.Tag = TagMainMenu;
			ShowInterstitial (options);
		}

		/// <summary>
		/// A missing ad is only logged; Show is still called, and a Fetch follows each show to
		/// refill the cache.
		/// </summary>
		public void ShowInterstitial ()
		{
			if (purchasedNoAds)
				return;

			if (!InterstitialAvailable ())
				Debug.LogWarning ("No interstitial available. Check Settings and Dashboard and that publisher ID and Bundle id match. If this persists please contact us or Heyzap.");

			HZInterstitialAd.Show();	// Show ad
			HZInterstitialAd.Fetch();	// Request fresh ad

		}

		public void ShowInterstitial(HZShowOptions options)
		{
			if (purchasedNoAds)
				return;

			// The availability warning runs before the null check, so a null options can log two
			// warnings before the method returns.
			if (!InterstitialAvailable ())
				Debug.LogWarning ("No interstitial available. Check Settings and Dashboard and that publisher ID and Bundle id match. If this persists please contact us or Heyzap.");

			if (options == null)
			{
				Debug.LogWarning("Options can't be null. For that use ShowIntertitial instead.");
				return;
			}

			HZInterstitialAd.ShowWithOptions(options);
			HZInterstitialAd.Fetch();   // Request fresh ad
		}

		public bool RewardedVideoAvailable ()
		{
			return HZIncentivizedAd.IsAvailable ();
		}
			
		public void showReviveRewardedVideo ()
		{
			HZIncentivizedShowOptions options = new HZIncentivizedShowOptions ();
			options.Tag = TagReviveVideo;
			ShowRewardVideo (options);
		}

		public void showGiveCoinsRewardedVideo ()
		{
			HZIncentivizedShowOptions options = new HZIncentivizedShowOptions ();
			options.Tag = TagGiveCoins;
			ShowRewardVideo (options);
		}


		/// <summary>
		/// purchasedNoAds is not checked here. The video is refused unless a delegate was set
		/// through setRewardVideoListener, which is the only way a caller can learn that the video
		/// completed.
		/// </summary>
		public void ShowRewardVideo()
		{
			if (!RewardedVideoAvailable ())
				Debug.LogWarning ("No reward video available. Check Settings and Dashboard and that publisher ID and Bundle id match. If this persists please contact us or Heyzap.");

			if (rewardedVideoListener == null)
				Debug.LogWarning ("Can't show a rewarded video without a listener. Please Assign a listener to AdsController.instance.RewardedVideoListener so you can know when the video finished to give the reward.");
			else {
				HZIncentivizedAd.Show();		// Show ad
				HZIncentivizedAd.Fetch();		// Request fresh ad
			}

		}

		/// <summary>
		/// Same rules as the parameterless overload, with an added null check on the options; a
		/// null options returns after logging.
		/// </summary>
		public void ShowRewardVideo(HZIncentivizedShowOptions options)
		{
			if (!RewardedVideoAvailable ())
				Debug.LogWarning ("No reward video available. Check Settings and Dashboard and that publisher ID and Bundle id match. If this persists please contact us or Heyzap.");

			if (options == null)
			{
				Debug.LogWarning("Options can't be null. For that use ShowRewardVideo() instead.");
				return;
			}


			if (rewardedVideoListener == null)
				Debug.LogWarning ("Can't show a rewarded video without a listener. Please Assign a listener to AdsController.instance.RewardedVideoListener so you can know when the video finished to give the reward.");
			else {
				HZIncentivizedAd.ShowWithOptions(options);
				HZIncentivizedAd.Fetch();		// Request fresh ad
			}

		}

		public void ShowBannerTop()
		{
			if (purchasedNoAds)
				return;
			
			if (BannerListener != null) {

			}

			// The SDK receives the position as the string "top"; ShowBannerBottom passes "bottom".
			HZBannerAd.ShowWithOptions(new HZBannerShowOptions
				{
					Position = "top",
					Tag = TagBanners
				});


		}

		public void ShowBannerBottom()
		{
			if (purchasedNoAds)
				return;
			
			HZBannerAd.ShowWithOptions (new HZBannerShowOptions {
				Position = "bottom", 
				Tag = TagBanners				
			});
		}

		/// <summary>
		/// Callers supply their own position and tag here; null options are refused with a warning.
		/// </summary>
		public void ShowBanner(HZBannerShowOptions options)
		{
			if (purchasedNoAds)
				return;
			
			if (options == null)
			{
				Debug.LogWarning("Options can't be null. For that use ShowBannerTop() or ShowBannerBottom() instead.");
				return;
			}
			HZBannerAd.ShowWithOptions (options);
		}

		//Hide Banner
		public void HideBanner ()
		{
			HZBannerAd.Hide ();
		}

		//Destroy Banner
		public void DestroyBanner ()
		{
			HZBannerAd.Destroy ();
		}

		//Set Listeners
		void SetListeners()
		{
			// The SDK receives these methods and calls them back with ad states; caller delegates
			// are invoked from inside them.
			InterstitialListener = InterstitialDisplayListener;
			RewardedVideoListener = RewardedVideoDisplayListener;
			BannerListener = BannerDisplayListener;

			HZInterstitialAd.SetDisplayListener (InterstitialListener);
			HZIncentivizedAd.SetDisplayListener (RewardedVideoListener);
			HZBannerAd.SetDisplayListener (BannerListener);

			if (verbose)
				Debug.Log ("Added AdsController Listeners to Heyzap");

		}

		/// <summary>
		/// Each setter replaces the stored delegate, and passing null removes the callback.
		/// </summary>
		public void setInterstitialListener(InterstitialDelegate listener){
			interstitialListener = listener;
		}

		public void setRewardVideoListener(RewardedVideoDelegate listener){
			rewardedVideoListener = listener;
		}

		public void setBannerListener(BannerDelegate listener){
			bannerListener = listener;
		}

		/// <summary>
		/// Zeroes the per-session interstitial and video counters, then loads realGamePlays,
		/// creating the key with value 0 when it is absent.
		/// </summary>
		private void CheckPlayerPrefs(){

			//reset playerPrefs
			PlayerPrefs.SetInt ("numInterstitials", 0);
			PlayerPrefs.SetInt ("numVideos", 0);

			//use "realGamePlays" as prefs string
			if (!PlayerPrefs.HasKey ("realGamePlays")) {
				PlayerPrefs.SetInt ("realGamePlays", 0);
				PlayerPrefs.Save ();
				realGamePlays = 0;
			} else {
				realGamePlays = PlayerPrefs.GetInt ("realGamePlays");
			}

			// check game plays weird values
			if (realGamePlays < 0 || realGamePlays > adsRate)
				realGamePlays = 0;
		
			PlayerPrefs.Save ();

			if (verbose)
				Debug.Log ("Real GamePlays:" + realGamePlays);
		}


		//Save data
		private void IncreaseInterstitialCounter ()
		{ 
			// GetInt returns 0 for a missing key, so the first recorded show stores 1.
			int _numInterstitials = PlayerPrefs.GetInt ("numInterstitials");
			_numInterstitials++;
			PlayerPrefs.SetInt ("numInterstitials", _numInterstitials);
			PlayerPrefs.Save ();
		}

		//Save data
		private void IncreaseVideoRewardCounter ()
		{ 
			int _numVideos = PlayerPrefs.GetInt ("numVideos");
			_numVideos++;
			PlayerPrefs.SetInt ("numVideos", _numVideos);
			PlayerPrefs.Save ();
		}

			
		//Get Data from Heyzap Servers
		private void getRemoteconfig ()
		{	
			// Any exception from the SDK call or from parsing is caught and logged, and adsRate
			// keeps its previous value in that case.
			try {
				string remoteconfig = HeyzapAds.GetRemoteData ();
			
				// A response of two characters or fewer, such as "{}", is treated as not
				// configured.
				if (remoteconfig != null && remoteconfig.Length > 2) {
					var response = JsonUtility.FromJson<RemoteConfig> (remoteconfig);
					// JSON without an AdsCount field leaves it at its default 0, which then
					// becomes adsRate. The clamp in CheckPlayerPrefs has already run by now, so
					// the new value affects only later readers of adsRate.
					adsRate = response.AdsCount;

					if (verbose)
						Debug.Log ("New Ads Count from Heyzap Servers is:" + response.AdsCount);
				
				} else {
					Debug.LogWarning ("Ads Had not been setup on Heyzap. Please contact us to setup Ads count of server. This can be ignored. Remoteconfig Response:" + remoteconfig);
				}

			} catch (System.Exception e) {
				Debug.LogWarning ("Exception getting ads count:" + e);
			}


		}

		//Display callbacks
		void InterstitialDisplayListener (string adState, string adTag)
		{
			if (verbose)
				Debug.Log ("Interstitial Listener CallBack with state:" + adState);
			
			if (interstitialListener != null)
				interstitialListener (adState, adTag);
		

			if (adState.Equals ("show")) {
				//Ad has been shown
				IncreaseInterstitialCounter ();
			}
			if (adState.Equals ("hide")) {
				//Ad has been closed by user
			}
			if (adState.Equals ("failed")) {
				//Ad failed to be displayed
			}
			if (adState.Equals ("available")) {
				//Ad is available to be displayed
			}
			if (adState.Equals ("fetch_failed")) {
				//Ad has failed to be fetched. Call Fetch to repeat the process
			}
			if (adState.Equals ("audio_starting")) {
				//Ad audio starting play back
			}
			if (adState.Equals ("audio_finished")) {
				//Ad audio finished playing back
			}
		}



		/// <summary>
		/// Only a complete result increments numVideos; granting the actual reward is left to the
		/// delegate set through setRewardVideoListener.
		/// </summary>
		void RewardedVideoDisplayListener (string adState, string tag)
		{
			if (verbose)
				Debug.Log ("Rewarded Video Listener CallBack with state:" + adState);

			if (rewardedVideoListener != null)
				rewardedVideoListener (adState, tag);


			if (adState.Equals ("incentivized_result_complete")) {
				//Ad viewed completely

				//Give reward to the gamer
				IncreaseVideoRewardCounter ();

			}
			if (adState.Equals ("incentivized_result_incomplete")) {
				//Ad not viewed completely
			}
		}


		/// <summary>
		/// == on strings compares values, the same as Equals. With verbose on, a loaded banner logs
		/// the position and size that the SDK reports.
		/// </summary>
		void BannerDisplayListener (string adState, string adTag)
		{
			if (verbose)
				Debug.Log ("Banner Listener CallBack with state:" + adState);

			if (bannerListener != null) {
				bannerListener (adState, adTag);
			}
				
			if (adState == "loaded") {
				if (verbose) {
					Rect rect = new Rect ();
					HZBannerAd.GetCurrentBannerDimensions (ref rect);
					Debug.Log (string.Format ("Banner (x,y): ({0},{1}) - WxH: {2}x{3}", rect.x, rect.y, rect.width, rect.height));
				}
			}

			if (adState == "error") {
				//Banner has an error
			}
			if (adState == "click") {
				//Banner has been clicked
			}
		}
	}
}
