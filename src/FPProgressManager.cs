/*
 * Keeps the player's saved progress and monetization state in one scene singleton. ES2 keys hold
 * coins, session count, the premium and remove-ads flags, the last prompt time and the preferred
 * language. Google Play billing through Prime31 restores or buys the remove-ads product, and
 * AdsController shows banners and interstitials. Start loads saved values, counts one session and
 * saves them back. Update then waits for FPSceneManager to be ready before it counts stars,
 * refreshes group status, reloads and raises isReady. Most members are static and act on
 * SingletonMonoBehaviour<FPProgressManager>.singleton, so that instance must exist before they are
 * called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using TORVONO;
using I2.Loc;
using Priretro.Ads;
using Prime31;


public class FPProgressManager : SingletonMonoBehaviour<FPProgressManager> {
		
	public string lastPlayedLevel; 
	
	public bool isPremiumUser;
	
	public bool isReady;
	

	public int sessionCount;
	public double lastPromptTime;
	
	public bool everplayEnabled;
	
	public int totalCoins; //////////////////// Coins
	
	/// <summary>
	/// -1 marks the star total as not yet computed. GetTotalStarsEarned and GetStarsEarnedForGroup
	/// run UpdateStarsEarned the first time they see it.
	/// </summary>
	public int totalStars = -1;
	
	public int coinValue = 10;
	public bool removeAds;
	public bool billingSupported;
	public int ballsInGoal;
	
	
	public bool star1achieved;
	public bool star2achieved;
	public bool star3achieved;
	
	/// <summary>
	/// Set whenever ShouldPromptShareInvite grants a prompt. Save never writes it, so it blocks
	/// further prompts only for the rest of this run.
	/// </summary>
	public bool didSayYes;
	//Language Selection
	public List<string> supportedLanguages = new List<string>();
	bool isLanguageLoaded;
	bool _firstTime;
	
    /// <summary>
    /// Set only by IsFirstStart, on the call that creates the FirstTimeStartUp key, and it stays
    /// true for the rest of the run.
    /// </summary>
    public static bool isFirstStart = false;
	
	void Start() {
		
		InitAd();
	
		ballsInGoal = 0;
		
		star1achieved = false;
		star2achieved = false;
		star3achieved = false;
		
		// In the editor, with the scene manager's deleteSaveData flag set, stored progress is
		// erased and this launch is not counted. Otherwise the saved values are loaded, and
		// sessionCount is bumped and written back straight away so every launch is counted on
		// disk.
		if (FPSceneManager.singleton.deleteSaveData && Application.isEditor) {
			DeleteSaveData();
		}
		else {
			Load();
			sessionCount ++;
			Save();
		}

		
		SingletonMonoBehaviour<FPProgressManager>.singleton.everplayEnabled = false;
		
		string appId1 = "YOUR_GOOGLE_PLAY_BILLING_PUBLIC_KEY";
		
		// Billing starts here. If the device supports it, billingSupportedEvent fires later, and
		// that is what lets RemoveAds start a purchase.
		Prime31.GoogleIAB.init(appId1);
		
		everplayEnabled = false;
	}

	
	
	#region Coins

	/// <summary>
	/// Replaces totalCoins with the given value instead of adding to it. Negative values are
	/// ignored, and nothing is written to storage here.
	/// </summary>
	public static void accumulateCoins(int _totalCoins) {
		if (_totalCoins < 0) {
			
			return;
		}
		SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins = _totalCoins;
	}
	
	public void RemoveAds() {
		
		// A purchase starts only after billingSupportedEvent has set billingSupported. The outcome
		// arrives later in purchaseSucceededEvent.
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.billingSupported) {
			Prime31.GoogleIAB.purchaseProduct("com.callazo.bouncefillandroid.removeads", "Remove ADs");
		}
	}
	
	public void BuyCardsPack(int cost) {
		// The cost is passed as a negative delta. The balance is not checked here, so callers
		// decide whether the player can afford it.
		SaveCoins(-cost);
	}
	
	public void SaveCoins(int coins) {
		// Adds the signed delta and writes only the totalCoins key. Example: 50 coins followed by
		// SaveCoins(-30) stores 20.
		SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins += coins;
		
		ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins, "totalCoins");
	}
	
	
	void restoreTransactionsFinishedEvent() {
	}
	
	#endregion
	
	#region Friend Invitation
	/// <summary>
	/// Raised through OnCoinsLoaded at the end of Load, once the loaded values are in memory. It is
	/// static, so one list of listeners is shared by every instance.
	/// </summary>
	public static event CoinsLoaded Coinsload;
	
    public delegate void CoinsLoaded();
	
	public void OnCoinsLoaded() {
		if(Coinsload!=null) {
			Coinsload();
		}
	}
	
	/// <summary>
	/// The checks run in order: a prompt already granted this run, the manager not ready yet, or a
	/// premium user each return false. Otherwise a prompt is allowed when more than 86400 seconds
	/// have passed since lastPromptTime, on session 5, or on any session that is a multiple of 10.
	/// Example: a prompt 2 hours ago with sessionCount 20 returns true through the modulo check.
	/// </summary>
	public static bool ShouldPromptShareInvite() {
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.didSayYes)
			return false;
		
		if (!SingletonMonoBehaviour<FPProgressManager>.singleton.isReady)
			return false;
		
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.isPremiumUser)
			return false;
		
		double lastPromptTime = SingletonMonoBehaviour<FPProgressManager>.singleton.lastPromptTime;
		
		double now = FPCommonUtil.DateTimeToUnixTimestamp(DateTime.Now);
		
		double timeDelta = now - lastPromptTime;
		
		if (timeDelta > 24 * 60 * 60) {
			SingletonMonoBehaviour<FPProgressManager>.singleton.didSayYes = true;
			return true;			
		}
		
		Debug.Log("ShouldPromptShareInvite 4");
		
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.sessionCount == 5) {
			Debug.Log("ShouldPromptShareInvite 5");
			SingletonMonoBehaviour<FPProgressManager>.singleton.didSayYes = true;
			return true;
		}
		
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.sessionCount % 10 == 0) {
			Debug.Log("ShouldPromptShareInvite 6");
			SingletonMonoBehaviour<FPProgressManager>.singleton.didSayYes = true;
			return true;
		}
		
		Debug.Log("ShouldPromptShareInvite 7: " + SingletonMonoBehaviour<FPProgressManager>.singleton.sessionCount);
		
		return false;
	}
	
	/// <summary>
	/// Stores the current time as a Unix timestamp, restarting the 24-hour window, then saves all
	/// persisted fields.
	/// </summary>
	public static void SetLastPromptInviteTime() {
		SingletonMonoBehaviour<FPProgressManager>.singleton.lastPromptTime = FPCommonUtil.DateTimeToUnixTimestamp(DateTime.Now);
		Save();
		
	}
	
	#endregion
	
	
	void Update () {
		// Runs once, on the first frame after FPSceneManager reports ready. Stars are counted,
		// groups refresh their status and saved values are reloaded. Only then is isReady set,
		// which ShouldPromptShareInvite and FPScreenMain wait on.
		if (!isReady && FPSceneManager.singleton.isReady) {
				
			Debug.Log("Goint to calculate total stars earned");
			GetTotalStarsEarned();
			UpdateGroupStatus();
			Load();
			isReady = true;
		}
		
		// The stored language preference is applied once, and only when I2 reports the current
		// language as "English (United States)". If the app starts in any other language, the
		// preference is not applied here.
		if (!isLanguageLoaded && LocalizationManager.CurrentLanguage.Equals("English (United States)")) {
			isLanguageLoaded = true;
			LoadLanguage();
		}
	}
	
	
	
	/// <summary>
	/// Writes all six persisted fields from memory on every call, so coins, flags, counts and times
	/// are overwritten together.
	/// </summary>
	public static void Save() {
		ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.lastPlayedLevel, "lastPlayedLevel");
		ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.isPremiumUser, "isPremiumUser");
		ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.sessionCount, "sessionCount");
		ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.lastPromptTime, "lastPromptTime");
		ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins, "totalCoins");
		ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds, "removeAds");
		
	}
	
	/// <summary>
	/// On a fresh install the first call creates FirstTimeStartUp and returns true. Every later
	/// call, even in the same run, returns false.
	/// </summary>
	public static bool IsFirstStart() {
		if(!ES2.Exists("FirstTimeStartUp")){
			ES2.Save(true,"FirstTimeStartUp");
            isFirstStart = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only checks whether the key exists; the stored value is never read.
	/// </summary>
	public static bool IsTutorialDone() {
	
		if(!ES2.Exists("TutorialCompleted")){
			return false;
		}
		return true;
	}
	
	public static void SetTutorialDone() {
		ES2.Save(true,"TutorialCompleted");
	}
	
	public static void Load() {		
		// A missing isPremiumUser key is treated as a fresh save. Defaults are written and the
		// method returns early, so the Coinsload event and the ad sync below are skipped on this
		// path.
		if(!ES2.Exists("isPremiumUser")){
			SingletonMonoBehaviour<FPProgressManager>.singleton.lastPlayedLevel = string.Empty;
			SingletonMonoBehaviour<FPProgressManager>.singleton.isPremiumUser = false;
			SingletonMonoBehaviour<FPProgressManager>.singleton.lastPromptTime = FPCommonUtil.DateTimeToUnixTimestamp(DateTime.Now);
			SingletonMonoBehaviour<FPProgressManager>.singleton.sessionCount=0;
			Save();
			return;
		}
		
		// Each missing key gets a default and triggers Save. Because Save writes all six fields,
		// keys that already exist are also overwritten with whatever is in memory at that moment.
		if (!ES2.Exists("lastPromptTime")) {
			SingletonMonoBehaviour<FPProgressManager>.singleton.lastPromptTime = FPCommonUtil.DateTimeToUnixTimestamp(DateTime.Now);
			SingletonMonoBehaviour<FPProgressManager>.singleton.sessionCount=0;
			Save();
			
		}
		
		if (!ES2.Exists("totalCoins")) {
			SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins = 0;
			Save();
			
		}
		
		if (!ES2.Exists("removeAds")) {
			SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds = false;
			Save();
		}
		
		Debug.Log("Load");
		
		// Every key read from here on exists, because the checks above created any that were
		// missing.
		SingletonMonoBehaviour<FPProgressManager>.singleton.lastPlayedLevel = ES2.Load<string>("lastPlayedLevel");
		SingletonMonoBehaviour<FPProgressManager>.singleton.isPremiumUser = ES2.Load<bool>("isPremiumUser");
		SingletonMonoBehaviour<FPProgressManager>.singleton.sessionCount = ES2.Load<int>("sessionCount");
		SingletonMonoBehaviour<FPProgressManager>.singleton.lastPromptTime = ES2.Load<double>("lastPromptTime");
		SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins = ES2.Load<int>("totalCoins");
		SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds = ES2.Load<bool>("removeAds");
		
		// AdsController learns the remove-ads state before anything below hides the banner.
		if (AdsController.instance != null) {
			AdsController.instance.setPurchasedNoAds(SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds);
		}
		
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds) {
			AdsController.instance.HideBanner();
		}
		
		SingletonMonoBehaviour<FPProgressManager>.singleton.OnCoinsLoaded();
	}
	
	/// <summary>
	/// Does nothing when lastPlayedLevel is missing. sessionCount, lastPromptTime, removeAds,
	/// prefLang and the tutorial keys are never deleted here.
	/// </summary>
	public static void DeleteSaveData() {		
		if (!ES2.Exists("lastPlayedLevel")) {
			return;
		}
		ES2.Delete("lastPlayedLevel");
		ES2.Delete("friendInvitationCode");
		ES2.Delete("myInvitationCode");
		ES2.Delete("friendsInvitedCount");
		ES2.Delete("isPremiumUser");
		ES2.Delete("totalCoins");
	}
	
	public static void SetLevelCompletedWithScore(string levelName, int score) {
		FPLevelData levelData = FPSceneManager.GetLevelDataByName(levelName);
		if (levelData == null) {
			return;
		}
		
		// The score is recorded first, star totals are recounted from it, and then the groups
		// refresh their status.
		levelData.SetLevelCompleted(score);
		UpdateStarsEarned();
		
		
		UpdateGroupStatus();
	}
	
	public static int GetTotalStarsEarned() {
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.totalStars == -1) {
			UpdateStarsEarned();
		}
		
		return SingletonMonoBehaviour<FPProgressManager>.singleton.totalStars;
	}
	
	public static int GetStarsEarnedForGroup(int group) {
		// Makes sure UpdateStarsEarned has run at least once, so every group's starsEarned is set
		// before the group is queried.
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.totalStars == -1) {
			UpdateStarsEarned();
		}
		
		FPGroupData fpGroup = FPSceneManager.GetGroupDataForId(group);
		
		return fpGroup.GetTotalStars();
	}
	
	
	
	/// <summary>
	/// Adds up StarsAcquired for every level in levelOrders, into a grand total and into one slot
	/// per group indexed by levelData.group. Each slot is then copied into starsEarned of the group
	/// with that id. Every name in levelOrders must be a key of the level dictionary, or the
	/// indexer throws. Every group value must lie between 0 and the group count minus 1. Example:
	/// levels giving 3 stars in group 0, 2 in group 1 and 1 in group 0 produce groupStars [4, 2]
	/// and totalStars 6.
	/// </summary>
	public static void UpdateStarsEarned() {
		Profile.StartProfile("GetStarsEarned()");
		int stars = 0;

		List<FPGroupData> groupDatas = FPSceneManager.GetGroupDatas();
		
		List<int> groupStars = new List<int>();

		for (int j = 0; j < groupDatas.Count; j++) {
			groupStars.Add(0);
		}
		
		List<string> levelOrders = FPSceneManager.GetLevelOrders();
		Dictionary<string, FPLevelData> levelDataDict = FPSceneManager.GetLevelDataDict();
		
		
		for (int i = 0; i < levelOrders.Count; i++) {
			FPLevelData levelData = levelDataDict[levelOrders[i]];
			
			// Dictionary entries with a null value are skipped and add no stars.
			if (levelData == null) {
				continue;
			}
			
			int starsAcq = levelData.StarsAcquired();
			
			stars += starsAcq;
			groupStars[levelData.group] = groupStars[levelData.group] + starsAcq;
		}
		
		for (int k = 0; k < groupStars.Count; k++) {
			FPGroupData groupData = FPSceneManager.GetGroupDataForId(k);
			groupData.starsEarned = groupStars[k];
		}
		
		Profile.EndProfile("GetStarsEarned()");
		SingletonMonoBehaviour<FPProgressManager>.singleton.totalStars = stars;
		
	}
	
	
	public static void UpdateGroupStatus() {
		List<FPGroupData> groupDatas = FPSceneManager.GetGroupDatas();
		
		for (int j = 0; j < groupDatas.Count; j++) {
			groupDatas[j].UpdateStatus();
		}
		
	}
	
	#region Language

	/// <summary>
	/// Names that LocalizationManager does not have are ignored. The stored preference changes only
	/// when the switch succeeds.
	/// </summary>
	public static void ChangeLanguage(string lang) {
		if (LocalizationManager.HasLanguage(lang)) {
			LocalizationManager.CurrentLanguage = lang;
			SetPrefferedLang(lang);
		}
	}
	
	public void LoadLanguage() {
		string lang = GetPrefferedLang();
		ChangeLanguage(lang);
	}
	
	/// <summary>
	/// Returns an empty string when no preference has been saved.
	/// </summary>
	public static string GetPrefferedLang() {
		if (!ES2.Exists("prefLang")) {
			return string.Empty;
		}
		
		string lang = ES2.Load<string>("prefLang");
		
		return lang;
	}
	
	public static void SetPrefferedLang(string lang) {
		ES2.Save(lang, "prefLang");
	}
	
	#endregion
	
	
	// -----------------------------
	// Ads
	// -----------------------------
	bool isAdInit;

	string mopubAdUnitIdBanner = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	string mopubAdUnitIdInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	
	bool shouldShowInterstitial;
	bool isInterstitialReady;
	
	bool isAdBannerShowingBtm;
	bool isAdBannerShowingTop;
	
	bool shouldShowBanner;
	
	bool isBannerAdReady;
	
	int timesPlayed= 0;

	/// <summary>
	/// Requests for a top banner are shown at the bottom.
	/// </summary>
	public void ShowAdBannerTop () {
            ShowAdBannerBtm();
    }

    public void ShowAdBannerBtm() {
		
		if(SingletonMonoBehaviour<FPProgressManager>.singleton.isPremiumUser)
			return;
		
		// While no banner has loaded, the request is remembered in shouldShowBanner so
		// receivedAdEvent can show the banner once it arrives.
		if(!isBannerAdReady) {
			shouldShowBanner = true;
			InitAd();
			if(!isAdInit)
				return;
		}
		if (AdsController.instance != null)
			AdsController.instance.ShowBannerBottom();
	}
	
	/// <summary>
	/// Clearing shouldShowBanner means a banner that finishes loading later is hidden by
	/// receivedAdEvent instead of shown.
	/// </summary>
	public void HideAdBanner(){
		isAdBannerShowingBtm = false;
		isAdBannerShowingTop = false;
		shouldShowBanner = false;
		if (AdsController.instance != null)
			AdsController.instance.HideBanner();
	}
	
	/// <summary>
	/// Both pausing and resuming reset the showing flags.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		isAdBannerShowingBtm = false;
		isAdBannerShowingTop = false;
	}
		
	
	public static void DisplayFullAd() {
		SingletonMonoBehaviour<FPProgressManager>.singleton.DisplayAd();
	}

	void DisplayAd ()
    {
        if(SingletonMonoBehaviour<FPProgressManager>.singleton.isPremiumUser)
        {
        return;
        }
        if (AdsController.instance != null)
            AdsController.instance.showMainMenuInterstitial();
    }

    void OnEnable() {
        // These subscriptions are paired with the removals in OnDisable, so the static billing
        // events stop calling a disabled instance.
        Prime31.GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;

    }
	
    void OnDisable() {
        Prime31.GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		
    }
	
	void billingSupportedEvent() {
		UnityEngine.Debug.Log("Billing Supported");
		billingSupported = true;

			// The inventory query asks only for the remove-ads product.
			string[] productNames = {
				"com.callazo.bouncefillandroid.removeads",
			};
			GoogleIAB.queryInventory(productNames);
			
	}
	
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		UnityEngine.Debug.Log("QueryInvetorySucceededEvent");
		Utils.logObject(purchases);
		Utils.logObject(skus);
		foreach (GooglePurchase purchase in purchases) {
			// Restores an earlier remove-ads purchase, and is skipped when removeAds is already
			// true. It writes only the removeAds key and hides the banner.
			if (purchase.productId == "com.callazo.bouncefillandroid.removeads" && !SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds) {
				Debug.Log("RestoredPurchases");

				var flurryAnalytics = SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance;
            	flurryAnalytics.LogEvent("Purchase Successful Event: Removed Ads");
				var adsController = AdsController.instance;
				adsController.setPurchasedNoAds(true);
				SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds = true;
				ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds, "removeAds");
				adsController.HideBanner();
			}
		}
		
	}
	
	void purchaseSucceededEvent(GooglePurchase purchase) {
		UnityEngine.Debug.Log("purchaseSuccessfulEvent");
		// The analytics event is logged for every successful purchase, before the product id is
		// checked.
		var flurryAnalytics = SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance;
            flurryAnalytics.LogEvent("Purchase Successful Event: Removed Ads");
		Utils.logObject(purchase);
		if (purchase.productId == "com.callazo.bouncefillandroid.removeads") {
			var adsController = AdsController.instance;
			var progressManagerInstance = SingletonMonoBehaviour<FPProgressManager>.singleton;
			adsController.setPurchasedNoAds(true);
			progressManagerInstance.removeAds = true;
			ES2.Save(progressManagerInstance.removeAds, "removeAds");
			adsController.HideBanner();
		}
	}
	
	// When an ad request successfully loads, the following delegate method is called.
    void receivedAdEvent() {
        isBannerAdReady = true;
		
		// A freshly loaded banner is shown only if something asked for it while it was loading;
		// otherwise it is hidden.
		if (shouldShowBanner) {
			ShowAdBannerBtm();
		}
		else {
			HideAdBanner();
		}
		
    }

    // When an ad request fails to load, the following delegate method is called.
    void failedToReceiveAdEvent() {
        isBannerAdReady = false;
    }
	
	void interstitialReceivedAdEvent() {
		isInterstitialReady = true;
		
		if (shouldShowInterstitial) {
		}
	}
	
	void interstitialFailedToReceiveAdEvent() {
		isInterstitialReady = false;
	}
	
	void interstitialDidDismiss() {
	}


	
	void interstitialDidExpire() {
		
	}
	
	/// <summary>
	/// Counts one finished game with AdsController and shows the game-over interstitial once the
	/// count reaches adsRate. With adsRate 3, the first two calls show nothing and the third
	/// reaches the threshold.
	/// </summary>
	public void PriretroShowInterstitial(){
		UnityEngine.Debug.Log ("Game Over Called");
		if (AdsController.instance != null) {
			AdsController.instance.IncreaseRealGamePlays();
			timesPlayed = AdsController.instance.getRealGamePlays();
			if (timesPlayed >= AdsController.instance.adsRate) {
				AdsController.instance.showGameOverInterstitial();
			}
		}
	}
	
	/// <summary>
	/// Only sets isAdInit; every call after the first returns at once.
	/// </summary>
	void InitAd() {
		if(isAdInit)
			return;
		
		isAdInit = true;
	}
}
