/*
 * Backs the in-level menu: pause and resume, restart, next level or pack select, exit, and ad
 * banners. Setting IsTurnedOn, which Json.NET serializes because members are opt-in, shows or
 * hides every child. In play mode Awake turns the menu on and writes a "group-level" label. Start
 * caches the pause script, level manager and this scene's level and group data, which the
 * navigation methods read. A static counter shows a full-screen ad on every seventh restart or
 * next-level load, and exiting resets it.
 */
using FullInspector;
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;
using Holoville.HOTween;
using TORVONO;

[JsonObject(MemberSerialization.OptIn)]
public class FPMenu : BaseBehavior {
	
	const int adShowAtCount = 7;
	/// <summary>
	/// Being static, the count carries over between scene loads.
	/// </summary>
	static int adTriggerCount = 0;
	
	FPPauseGame pauseGameScript;
	public GameObject adBanner;
	[HideInInspector]
	public PriretroAddBanner adBannerScript;

	public GameObject buyWindow;

	int levelIndex = -1;

	public List<tk2dTextMesh> textLevels = new List<tk2dTextMesh>();

	FPLevelData levelData;
	FPGroupData groupData;
	FPLevelManager levelManager;

	public List<BoxCollider> pauseButtons = new List<BoxCollider>();
	public List<BoxCollider> WinButtons = new List<BoxCollider>();
	public List<BoxCollider> LoseButtons = new List<BoxCollider>();

	bool _isTurnedOn;

	[JsonProperty]
	public bool IsTurnedOn {
		get { return _isTurnedOn; }
		set { 
			_isTurnedOn = value; 
			this.SetChildrenActive(_isTurnedOn);
		}
	}
	
	private void SetChildrenActive(bool isActive) {
		// Enumerating a Transform yields only its direct children.
		foreach (Transform child in this.transform) {
			if (child == this.transform) {
				continue;
			}
			child.gameObject.SetActive(isActive);
		}
	}
	
	protected override void Awake() {
		base.Awake();

		if (Application.isPlaying) {
			this.SetChildrenActive(true);
			this.IsTurnedOn = true;
		}

		SetLevelText();
	}
	
	private void OnDestroy() {
	}
	
	// Use this for initialization
	void Start () {
		pauseGameScript = GameObject.FindGameObjectWithTag("Scripts").GetComponent<FPPauseGame>();
		levelManager = GameObject.FindGameObjectWithTag("Scripts").GetComponent<FPLevelManager>();

		adBannerScript = adBanner.GetComponent<PriretroAddBanner>();

		string activeSceneName = SceneManager.GetActiveScene().name;
		// Without an FPLevelManager, levelIndex stays -1 and levelData stays null, so
		// IsLevelLastInPack returns false.
		if (levelManager != null) {
			levelIndex = FPSceneManager.GetLevelIndex(activeSceneName);
			levelData = FPSceneManager.GetLevelDataByName(activeSceneName);
			groupData = FPSceneManager.GetGroupDataForId(levelData.group);
		}
	}

	public void HideAdBanner() {
		Debug.Log("adBannerScript: " + adBannerScript);
		adBannerScript.HideBanner();
	}

	public void ShowAdBanner() {
		adBannerScript.ShowBanner();
	}

	void SetLevelText() {
		if (!IsTurnedOn) {
			return;
		}

		if (textLevels.Count == 0) {
			return;
		}
		
		string activeSceneName = SceneManager.GetActiveScene().name;
		
		FPLevelData levelData = FPSceneManager.GetLevelDataByName(activeSceneName);
		if (levelData == null) {
			return;
		}

		FPGroupData groupData = FPSceneManager.GetGroupDataForId(levelData.group);
		
		int levelIndex = FPSceneManager.GetLevelIndex(activeSceneName);
		// For example, levelIndex 12 with indexStart 10 gives level 3, and groupId 1 gives group
		// 2, so the label is "2-3". Group 5 is shown as "S".
		int level = levelIndex + 1 - groupData.indexStart;
		
		int group = groupData.groupId + 1;

		string groupText = string.Empty + group;

		if (group == 5) {
			groupText = "S";
		}

		// separate group and level
		string text = string.Empty + groupText + "-" + level;
		
		for (int i = 0; i < textLevels.Count; i++) {
			textLevels[i].text = text;
		}
	}

	// Update is called once per frame
	void Update () {

	}

	// called from level
	public void RestartLevel() {
		FlurryAnalytics.Instance.LogEvent ("Level Restarted");

		Time.timeScale = 1f;

		ShowAdIfNeeded(false);
		// LoadScene completes later, so the banner-hiding calls below still run in this scene.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);

		adBannerScript.HideBanner();
		FPProgressManager.singleton.HideAdBanner();
	}
	
	// called from level
	public void GoNextLevel() {
		Time.timeScale = 1f;
		
		if (IsLevelLastInPack()) {
			int groupId = levelData.group;
			// Pack names are one-based: group 2 becomes "Pack3".
			string groupName = "Pack" + (groupId + 1);

			FPProgressManager.singleton.HideAdBanner();
			adBannerScript.HideBanner();
			FPSceneManager.TransitionToLevelWithParam("Main_Packs_Select", groupName);
		} else {
			ShowAdIfNeeded(false);
			FPProgressManager.singleton.HideAdBanner();

			adBannerScript.HideBanner();
			FPSceneManager.LoadNextLevel();
		}
	}

	// pause game from level
	public void PauseLevel() {
		// Pausing is ignored once the level has ended.
		if(levelManager.isGameEnded){
			return;
		}

		for (int i = 0; i < pauseButtons.Count; i++) {
			pauseButtons[i].enabled = true;
		}

		pauseGameScript.PauseGame();

		FPProgressManager.singleton.ShowAdBannerBtm();
		adBannerScript.ShowBanner();
	}

	//remove ads pressed in pause menu
	public void RemoveAds(){
		Debug.Log("remove ads");
		TORVONO.FlurryAnalytics.Instance.LogEvent ("Remove Ads");
		FPProgressManager.singleton.RemoveAds();
	}
	
	// resume game from level
	public void ResumeLevel() {
		FPProgressManager.singleton.HideAdBanner();

		pauseGameScript.ResumeGame();

		for (int i = 0; i < pauseButtons.Count; i++) {
			pauseButtons[i].enabled = false;
		}

		adBannerScript.HideBanner();
	}
	
	public void EnableWinButtons() {
		for (int i = 0; i < WinButtons.Count; i++) {
			WinButtons[i].enabled = true;
		}

		adBannerScript.ShowBanner();
	}
	
	public void EnableLoseButtons() {
		for (int i = 0; i < LoseButtons.Count; i++) {
			LoseButtons[i].enabled = true;
		}

		adBannerScript.ShowBanner();
	}
	
	// called from pause game
	// exit level
	public void ExitLevel() {		
		Time.timeScale = 1f;

		FPProgressManager.singleton.HideAdBanner();

		// Passing true zeroes the ad counter without showing an ad.
		ShowAdIfNeeded (true);

		Debug.Log (groupData.groupId);

		adBannerScript.HideBanner();

		// Only groupIds 0 to 4 map to a select scene; any other id leaves the scene unchanged.
		switch (groupData.groupId) {
		case 0: 
			FPSceneManager.TransitionToLevel("LevelSelectPack01");
			break;
		case 1:
			FPSceneManager.TransitionToLevel("LevelSelectPack02");
			break;
		case 2:
			FPSceneManager.TransitionToLevel("LevelSelectPack03");
			break;
		case 3:
			FPSceneManager.TransitionToLevel("LevelSelectPack04");
			break;
		case 4:
			FPSceneManager.TransitionToLevel("LevelSelectPack05");
			break;
		}
	}
	
	// called from level
	public void ResumeGameAnimationCompleted() {
		pauseGameScript.ResumeGameAnimationCompleted();
	}

	bool IsLevelLastInPack() {
		bool isLevelLast = false;

		if (levelIndex < 0) {
			return isLevelLast;
		}

		if (levelData == null) {
			return isLevelLast;
		}
		
		if (groupData == null) {
			Debug.LogError("GroupData NotFound: " + levelData.group);
		}

		// differs when last level is from previous group
		if (levelIndex == groupData.indexEnd) {
			isLevelLast = true;
		}
		
		return isLevelLast;
	}

	void ShowAdIfNeeded(bool reset) {
		if (reset) {
			adTriggerCount = 0;
			return;
		}

		// For example, a count of 6 becomes 7, which reaches adShowAtCount, so the ad shows and
		// the count returns to 0.
		adTriggerCount += 1;
		
		if (adTriggerCount >= adShowAtCount) {
			adTriggerCount = 0;

			FPProgressManager.DisplayFullAd();

			return;
		} 
	}



	public void displayBuyWindow()
	{
		buyWindow.SetActive (true);
	}

	public void hideBuyWindow()
	{
		// After closing the window this runs the same navigation as GoNextLevel.
		buyWindow.SetActive (false);
		Time.timeScale = 1f;

		if (IsLevelLastInPack()) {
			int groupId = levelData.group;
			string groupName = "Pack" + (groupId + 1);

			FPProgressManager.singleton.HideAdBanner();
			adBannerScript.HideBanner();
			FPSceneManager.TransitionToLevelWithParam("Main_Packs_Select", groupName);
		} else {
			ShowAdIfNeeded(false);

			FPProgressManager.singleton.HideAdBanner();

			adBannerScript.HideBanner();
			FPSceneManager.LoadNextLevel();
		}
	}

	public void unlockAll()
	{
	}
}
