/*
 * Lists a group's levels. Tapping an unlocked level hides both banners and loads that level's
 * scene.
 */
using UnityEngine;

using TORVONO;
using Priretro.Ads;

public class FPScreenSelectLevel : MonoBehaviour {
	
	public bool isReady;
	
	private FPGroupData groupData;
	
	public int groupIndex = -1;



	// Use this for initialization
	void Start () {
		
			if (groupIndex != -1) {
				FPSceneManager.GetGroupDataForId(groupIndex);
			}
		
		
			// A banner is requested every time this screen opens.
			FPProgressManager.singleton.ShowAdBannerBtm();

			SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("Entered " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " Screen");
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if (!isReady) {
			isReady = true;
		}
	}
	
	public void BackBtnPressed() {
		FPSceneManager.TransitionToLevel("Main_Packs_Select");
	}
	
	public void LevelBtnPressed(GameObject go) {
		// A tap does nothing if the object is null, has no FPLevelDisplay, maps to no level data,
		// or maps to a locked level.
		if (go == null) {
			return;
		}
		
		FPLevelDisplay fpLevelDisplay = go.GetComponent<FPLevelDisplay>();
		
		if (fpLevelDisplay == null)
			return;
		
		int levelIndex = fpLevelDisplay.levelIndex;
		

		FPLevelData levelData = FPSceneManager.GetLevelDataByIndex(levelIndex);
		
		if (levelData == null) {
			return;
		}
		
		if (levelData.status == FPLevelData.FPStageStatus.Locked) {
			return;
		}
		
		// The scene must contain an object tagged "AdBanner" with a PriretroAddBanner component,
		// or this line throws.
		var adBannerController = GameObject.FindWithTag("AdBanner").GetComponent<PriretroAddBanner>();
		adBannerController.HideBanner();
		
		FPSceneManager.TransitionToLevel(levelData.name);
		FPProgressManager.singleton.HideAdBanner();

	}
}
