using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Priretro.Ads;
using Xunit;

public class AdsTests : GameTest {
	/// <summary>
	/// The purchase log lines and Player.OwnProduct both use this constant, so the tests follow
	/// whatever product id the button declares.
	/// </summary>
	const string sku = FPCardDisplayRestorePurchase.removeAdsSku;

	/// <summary>
	/// Each call counts as one game over; the first test shows that these calls move realGamePlays
	/// toward the interstitial rate.
	/// </summary>
	static void GameOvers(int count) {
		for (int i = 0; i < count; i++) {
			FPProgressManager.singleton.PriretroShowInterstitial();
		}
	}

	[Fact]
	public void ControllerResetsAStrayCountReadsTheRemoteRateAndShowsAtThatRate() {
		PlayerPrefs.SetInt("realGamePlays", 7);
		PlayerPrefs.Save();
		Player.adsRemoteData = "{\"AdsCount\":2}";
		Boot();
		Player.Run(5f);
		List<string> states = AdsScenes.Interstitials();

		GameOvers(1);
		Assert.Equal(1, PlayerPrefs.GetInt("realGamePlays"));
		Assert.Empty(states);

		GameOvers(1);
		Assert.Contains("show " + AdsController.TagGameOver, states);
		Assert.Equal(0, PlayerPrefs.GetInt("realGamePlays"));
		Assert.Equal(1, PlayerPrefs.GetInt("numInterstitials"));
		AssertNoErrors();
	}

	[Fact]
	public void AnEmptyRemoteAnswerKeepsTheRate() {
		Boot();
		Player.Run(5f);
		List<string> states = AdsScenes.Interstitials();

		GameOvers(3);
		Assert.Empty(states);
		GameOvers(1);
		Assert.Contains("show " + AdsController.TagGameOver, states);
	}

	[Fact]
	public void WithoutAnIdTheControllerWarnsAndStartsNothing() {
		// Created before Boot so that AdsController.instance exists to have its id cleared first.
		new GameObject("SingletonEnsure").AddComponent<SingletonEnsure>();
		AdsController.instance.HeyzapID = string.Empty;
		Boot();
		Player.Run(5f);
		List<string> states = AdsScenes.Interstitials();

		FPProgressManager.DisplayFullAd();

		// A missing id gives the publisher-ID warning, no interstitial, and realGamePlays is never
		// written.
		Assert.True(Logged("Publisher ID needs to be set"));
		Assert.Empty(states);
		Assert.False(PlayerPrefs.HasKey("realGamePlays"));
	}

	[Fact]
	public void RewardedVideoNeedsAListenerAndNoAdsStopsInterstitialsAndBanners() {
		Boot();
		AdsController ads = AdsController.instance;
		List<string> videos = new List<string>();

		ads.showReviveRewardedVideo();
		Assert.Equal(0, PlayerPrefs.GetInt("numVideos"));
		ads.setRewardVideoListener((state, tag) => videos.Add(state));
		ads.showReviveRewardedVideo();
		Assert.Contains("incentivized_result_complete", videos);
		Assert.Equal(1, PlayerPrefs.GetInt("numVideos"));

		List<string> states = AdsScenes.Interstitials();
		ads.setPurchasedNoAds(true);
		ads.showGameOverInterstitial();
		ads.ShowBannerBottom();
		ads.ShowBannerTop();
		Assert.Empty(states);
		Assert.False(Player.bannerShowing);
	}

	[Fact]
	public void ExampleButtonsAndLabelsWorkThroughTheController() {
		Boot();
		AdsExample example = Make<AdsExample>("AdsExample");
		Text plays = example.realGamePlaysText = example.Add<Text>();
		Text rate = example.AdsRateText = Make<Text>("Rate");
		Player.Step();
		Assert.Equal("0", plays.text);
		Assert.Equal("4", rate.text);

		example.CallGameOver();
		Player.Step();
		Assert.Equal("1", plays.text);
		example.ShowBannerBottom();
		Assert.True(Player.bannerShowing);
		example.HideBanner();
		Assert.False(Player.bannerShowing);
		example.ShowInterstitial();
		example.ShowRewardVideo();
		Player.Step();
		Assert.Equal("0", plays.text);
		Assert.True(Logged("Example with state:show"));
		Assert.True(Logged("Example with state:incentivized_result_complete"));
		AssertNoErrors();
	}

	[Fact]
	public void MainScreenSettingsAndLevelSelectShowTheBannerAndHidingHidesIt() {
		FPScreenMain main = null;
		AdsScenes.OnLoad(scene => {
			if (scene == "Main") {
				main = Make<FPScreenMain>("FPScreenMain");
			} else if (scene == "MainPageSetting") {
				Make<FPPageSetting>("FPPageSetting");
			} else if (scene == "LevelSelectPack01") {
				Make<FPScreenSelectLevel>("FPScreenSelectLevel");
			}
		});
		AdsScenes.BootScene();
		Player.Run(3f);
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
		Assert.True(Player.bannerShowing);

		FPProgressManager.singleton.HideAdBanner();
		Assert.False(Player.bannerShowing);
		main.SettingButtonPressed();
		Player.Run(1f);
		Assert.Equal("MainPageSetting", SceneManager.GetActiveScene().name);
		Assert.True(Player.bannerShowing);

		FPProgressManager.singleton.HideAdBanner();
		FPSceneManager.TransitionToLevel("LevelSelectPack01");
		Player.Run(1f);
		Assert.True(Player.bannerShowing);
		AssertNoErrors();
	}

	[Fact]
	public void FullAdShowsTheMainMenuInterstitialButNoAdReachesAPremiumUser() {
		Boot();
		List<string> states = AdsScenes.Interstitials();
		FPProgressManager.DisplayFullAd();
		Assert.Contains("show " + AdsController.TagMainMenu, states);

		states.Clear();
		FPProgressManager.singleton.isPremiumUser = true;
		FPProgressManager.DisplayFullAd();
		FPProgressManager.singleton.ShowAdBannerTop();
		Assert.Empty(states);
		Assert.False(Player.bannerShowing);
		AssertNoErrors();
	}

	[Fact]
	public void RemoveAdsAsksBillingWhichAnswersUnpaidSoAdsStay() {
		Boot();
		FPNoAdsBtn button = Make<FPNoAdsBtn>("BtnNoAds");
		tk2dSprite sprite = button.Add<tk2dSprite>();
		BoxCollider collider = button.Add<BoxCollider>();
		Player.Step();

		button.RemoveAds();
		new GameObject("Menu").AddComponent<FPMenu>().RemoveAds();

		Assert.Equal(2, Player.log.FindAll(line => line.message.Contains("purchase of " + sku)).Count);
		Assert.False(collider.enabled);
		Assert.Equal(1f, sprite.color.a);
		Assert.False(ES2.Load<bool>("removeAds"));
		FPProgressManager.singleton.ShowAdBannerBtm();
		Assert.True(Player.bannerShowing);
		AssertNoErrors();
	}

	[Fact]
	public void AnOwnedRemoveAdsPurchaseIsRestoredAtStart() {
		Player.OwnProduct(sku);
		Boot();
		FPNoAdsBtn button = Make<FPNoAdsBtn>("BtnNoAds");
		tk2dSprite sprite = button.Add<tk2dSprite>();
		BoxCollider collider = button.Add<BoxCollider>();
		FPNoAdsHide hide = Make<FPNoAdsHide>("NoAdsHide");
		FPCheckBanner check = Make<FPCheckBanner>("Buttons");
		tk2dCameraAnchor anchor = check.Add<tk2dCameraAnchor>();
		check.whitoutAds = new Vector2(0, -40);
		Make<PriretroAddBanner>("AdBanner", "AdBanner").showBannerOnStart = true;
		List<string> states = AdsScenes.Interstitials();
		Player.Run(3.1f);

		Assert.True(ES2.Load<bool>("removeAds"));
		Assert.True(AdsController.instance.PurchasedNoAds);
		Assert.Equal(0f, sprite.color.a);
		Assert.False(collider.enabled);
		Assert.True(hide == null);
		Assert.Equal(new Vector2(0, -40), anchor.AnchorOffsetPixels);
		FPProgressManager.singleton.ShowAdBannerBtm();
		FPProgressManager.DisplayFullAd();
		Assert.False(Player.bannerShowing);
		Assert.Empty(states);
		AssertNoErrors();
	}

	[Fact]
	public void CrossPromoShowsOnLaterStartsOnlyWhileAdsAreOn() {
		Boot();
		FPCrossPromo promo = Make<FPCrossPromo>("CrossPromo");
		Player.Run(2.1f);
		Assert.True(Logged("Game First Start!"));
		Assert.False(Logged("Cross Promotion"));

		Relaunch();
		Boot();
		promo = Make<FPCrossPromo>("CrossPromo");
		Player.Run(2.1f);
		Assert.True(Logged("Show Cross Promotion"));
		Assert.False(promo.enabled);

		Relaunch();
		Player.OwnProduct(sku);
		Boot();
		Make<FPCrossPromo>("CrossPromo");
		Player.Run(2.1f);
		Assert.False(Logged("OnTapdaqConfigLoaded"));
		Assert.False(Logged("Cross Promotion"));
		AssertNoErrors();
	}
}
