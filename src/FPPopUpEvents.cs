/*
 * Handles popup buttons and rewarded-video outcomes. Start finds the FPLevelManager on the object
 * tagged "Scripts" and registers one reward listener with the ads controller. The button methods
 * start revive or coins videos, and the listener applies the reward when a video is reported
 * complete. A revive reward closes the popup, marks it passed and refills the spawner. A coins
 * reward adds 50 coins, updates the in-game coin text and closes the popup.
 */
using UnityEngine;
using Priretro.Ads;
using TORVONO;

public class FPPopUpEvents : MonoBehaviour {

	FPLevelManager levelManager;
	private AdsController.InterstitialDelegate myInterstitialListener;
	private AdsController.RewardedVideoDelegate myRewardVideoListener;

	void Start () {

		// Requires an object tagged "Scripts" with FPLevelManager when Start runs, since scripts
		// is dereferenced without a check.
		GameObject scripts = GameObject.FindGameObjectWithTag ("Scripts");
		levelManager = scripts.GetComponent<FPLevelManager>();

		SetListeners ();

		if (SoundManager.IsMuted ()) {
			SoundManager.Mute ();
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void SetListeners(){
		myRewardVideoListener = delegate(string adState, string tag) {
			if (adState.Equals ("incentivized_result_complete")) {

				// The tag tells which rewarded video completed.
				if (tag == AdsController.TagReviveVideo) {
					FlurryAnalytics.Instance.LogEvent ("Watched full video for refill");
					StartCoroutine (FPCommonUtil.RunTweensWithName ("ExitPopUp", 0f));
					levelManager.passPopUp = true;

					levelManager.RefillSpawner ();
				} else if (tag == AdsController.TagGiveCoins) {
					FlurryAnalytics.Instance.LogEvent ("Watched full video for 50 coins");
					GameObject textInGame = GameObject.FindGameObjectWithTag ("TextScoreInGame");
					// SaveCoins runs before totalCoins is read, so the text shows the stored
					// total.
					FPProgressManager.singleton.SaveCoins (50);
					textInGame.GetComponent<tk2dTextMesh> ().text = FPProgressManager.singleton.totalCoins.ToString();
					StartCoroutine (FPCommonUtil.RunTweensWithName ("ExitPopUp", 0f));

					// Also re-enables the Play button and starts the "ExitPopUp" tween a second
					// time.
					RemovePopUpMain ();

				}

				SoundManager.Mute ();
			}

			if (adState.Equals ("incentivized_result_incomplete")) {
				FlurryAnalytics.Instance.LogEvent ("Watched incomplete video");
				SoundManager.Mute ();
			}
		};

		// Without an ads controller the listener is built but never registered, so completed
		// videos do nothing here.
		if (AdsController.instance != null) {
			AdsController.instance.setRewardVideoListener (myRewardVideoListener);
		}
	}

	public void RemovePopUp(){
		levelManager.isTutorial = false;
		StartCoroutine (FPCommonUtil.RunTweensWithName ("ExitPopUp", 0f));
		levelManager.passPopUp = true;

		// After closing, isGameLose picks which game-over screen follows.
		if(levelManager.isGameLose){
			levelManager.ShowGameOverLose();
		}else{
			levelManager.ShowGameOverWin();
		}

		if (SoundManager.IsMuted ()) {
			SoundManager.Mute ();
		}
	}

	public void RefillSpawner(){
		FlurryAnalytics.Instance.LogEvent ("Refill spanwer");

		SoundManager.Mute ();
		// Requires AdsController.instance to exist, as it is called without a null check.
		AdsController.instance.showReviveRewardedVideo ();
	}

	public void GetCoins(){

		Debug.Log ("Get Coins");

		FlurryAnalytics.Instance.LogEvent ("Coins PopUps");

		SoundManager.Mute ();

		if (AdsController.instance != null) {
			AdsController.instance.showGiveCoinsRewardedVideo ();
		}


	}

	public void RemovePopUpMain(){
		GameObject playButton = GameObject.FindGameObjectWithTag ("Play");
		if (playButton) {
			playButton.GetComponent<FPSpriteButton> ().enabled = true;
		}
		StartCoroutine (FPCommonUtil.RunTweensWithName ("ExitPopUp", 0f));
	}

	public void ShowPopUpCoinsMain(){
		// The Play button is disabled while the coins popup is open and re-enabled in
		// RemovePopUpMain; if no object has the tag, only the tween runs.
		GameObject playButton = GameObject.FindGameObjectWithTag ("Play");
		if (playButton) {
			playButton.GetComponent<FPSpriteButton> ().enabled = false;
		}
		StartCoroutine (FPCommonUtil.RunTweensWithName ("EnterPopUp", 0f));
	}
}
