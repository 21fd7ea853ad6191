/*
 * Drives the main menu buttons. Each button leads to another scene through
 * FPSceneManager.TransitionToLevel.
 */
using UnityEngine;


using TORVONO;

public class FPScreenMain : MonoBehaviour {
	
	public tk2dSprite titleSprite;
	
	private static bool startup=true;
	
	private static bool hasReloadOnce;
	
	private bool isReady;
	
	// Use this for initialization
	void Start () {


		SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("Entered Main Screen");
		
		// hasReloadOnce is static, so only the first visit in a run redirects to "MainLoading".
		// Later visits show the bottom banner instead.
		if (! hasReloadOnce) {
			hasReloadOnce = true;
			Application.LoadLevel("MainLoading");
		}
		else {
			SingletonMonoBehaviour<FPProgressManager>.singleton.ShowAdBannerBtm();
			startup = false;
		}
	}
	
	void Update () {
		// Copies the progress manager's isReady once it becomes true.
		if (!isReady && SingletonMonoBehaviour<FPProgressManager>.singleton.isReady) {
			isReady = true;
		}
	}
		
	void CheckShouldPromptInvite() {
		
	}
	

	public void PromptInviteOK() {
		
		
	}
	
	public void PromptInviteCancel() {
		
		
	}
	
	public void PlayButtonPressed() {
		// pressedButton blocks repeat taps on Play, Reward and Settings until the scene changes.
		// Help and Achievement skip this guard.
		if (pressedButton) {
			return;
		}
		pressedButton = true;
		
		FPSceneManager.TransitionToLevel("Main_Packs_Select");
	}
	
	bool pressedButton = false;
	
	public void RewardButtonPressed() {
		if (pressedButton) {
			return;
		}
		pressedButton = true;
		
		FPSceneManager.TransitionToLevel("MainInvitepage");
	}


	public void SettingButtonPressed() {
		if (pressedButton) {
			return;
		}
		pressedButton = true;
		FPSceneManager.TransitionToLevel("MainPageSetting");
	}
	
	public void HelpButtonPressed() {
		FPSceneManager.TransitionToLevel("MainPageHelp");
	}
	
	public void AchievementButtonPressed() {
		FPSceneManager.TransitionToLevel("MainInvitepage");
	}
	

	public void ShowEverplayDashboard() {		
		if (pressedButton) {
			return;
		}
	}
}
