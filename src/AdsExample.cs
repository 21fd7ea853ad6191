/*
 * Shows how game code drives the shared AdsController singleton. Start registers three listener
 * lambdas with the controller. Update copies the controller's play count and ad rate into two UI
 * Text fields every frame. OnGameOver counts a finished game and shows an interstitial once that
 * count reaches the rate. The public methods hand button presses straight to the matching
 * controller calls.
 */
using UnityEngine;
using Priretro.Ads;
using UnityEngine.UI;

public class AdsExample : MonoBehaviour {
	/// <summary>
	/// The lambdas are kept in fields as well as handed to the controller, so this component holds
	/// its own references to them.
	/// </summary>
	private AdsController.InterstitialDelegate myInterstitialListener;
	private AdsController.RewardedVideoDelegate myRewardVideoListener;
	private AdsController.BannerDelegate myBannerListener;
	private int timesPlayed;

	public Text realGamePlaysText,AdsRateText;

	// Use this for initialization
	void Start () 
	{
		SetListeners();
	}

	void Update() 
	{
		// Runs every frame, so the labels pick up changes to the count or the rate without any
		// event. It needs AdsController.instance to be set before the first frame.
		realGamePlaysText.text = AdsController.instance.getRealGamePlays().ToString();	
		AdsRateText.text = AdsController.instance.adsRate.ToString();	
	}

	private void OnGameOver()
	{	//play when you are out
		// The count must be raised before it is read back, so the game that just ended is included
		// in the comparison.
		AdsController.instance.IncreaseRealGamePlays();
		timesPlayed = AdsController.instance.getRealGamePlays();		
		// With adsRate 3, the third game over reads 3, and 3 >= 3 shows the ad. Nothing here
		// resets the count, so every later call also passes while the rate stays the same.
		if (timesPlayed >= AdsController.instance.adsRate)
		{
			AdsController.instance.showGameOverInterstitial();
		}		
	}
	
	private void SetListeners()
	{
		// Each listener gets the ad state as a string plus a tag. Equals and == both compare the
		// strings by value, so the checks match the literals exactly.
		myInterstitialListener = (adState, adTag) =>
		{
			Debug.Log("Interstitial Listener CallBack in Example with state:" + adState);
			if (adState.Equals("show")) { }
			if (adState.Equals("hide")){ }
			if (adState.Equals("failed")) { }
			if (adState.Equals("available")) { }
			if (adState.Equals("fetch_failed")) { }
			if (adState.Equals("audio_starting")) { }
			if (adState.Equals("audio_finished")) { }
		};

		myRewardVideoListener = (adState, tag) => {
			Debug.Log("Rewarded Video Listener CallBack in Example with state:" + adState);
			if (adState.Equals("incentivized_result_complete"))
			{
			}
			if (adState.Equals("incentivized_result_incomplete")) {}
		};
				
		myBannerListener = (adState, adTag) =>
		{
			Debug.Log("Banner Listener CallBack in Example with state:" + adState);
			if (adState == "loaded")
			{}				
			if (adState == "error")
			{}				
			if (adState == "click")
			{}				
		};

		AdsController.instance.setInterstitialListener(myInterstitialListener);
		AdsController.instance.setRewardVideoListener (myRewardVideoListener);
		AdsController.instance.setBannerListener(myBannerListener);
	}

	public void ShowInterstitial()
	{
		AdsController.instance.showGameOverInterstitial();
	}

	public void ShowRewardVideo()
	{
		AdsController.instance.showGiveCoinsRewardedVideo();
	}

	public void ShowBannerTop()
	{
		AdsController.instance.ShowBannerTop();
	}

	public void ShowBannerBottom()
	{
		AdsController.instance.ShowBannerBottom();
	}

	public void HideBanner()
	{
		AdsController.instance.HideBanner();
	}

	public void DestroyBanner()
	{
		AdsController.instance.DestroyBanner();
	}

	/// <summary>
	/// This public entry point lets outside callers, such as a UI button, reach the private
	/// OnGameOver.
	/// </summary>
	public void CallGameOver()
	{
		OnGameOver();
	}
}
