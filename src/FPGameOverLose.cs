/*
 * Shows the lose screen for the current level. Start finds the level manager, the level data for
 * the loaded scene's name and, outside tutorials, the orbs-needed label. ShowRefillPopUp either
 * shows a pop-up with the orbs still missing for three stars, noting this on
 * levelManager.passPopUp, or falls through to ShowGameOverLose. That method enables the lose
 * buttons, runs named tween groups at staggered delays and requests an interstitial.
 */
using UnityEngine;

public class FPGameOverLose : MonoBehaviour {

	private FPLevelData levelData;
	private FPLevelManager levelManager;
	private int iOrbsNeeded;
	public tk2dTextMesh orbsNeeded;
	// Use this for initialization
	void Start () {
		
		GameObject script = GameObject.FindGameObjectWithTag("Scripts");
		levelManager = script.GetComponent<FPLevelManager>();

		if (!levelManager.isTutorial) {
			// In tutorials the label keeps whatever reference the inspector gave it.
			orbsNeeded = GameObject.Find ("TextOrbsNeeded").GetComponent<tk2dTextMesh>();
		}
		
		levelData = FPSceneManager.GetLevelDataByName(Application.loadedLevelName);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowGameOverLose(FPMenu menu) {

		menu.EnableLoseButtons();

		// Delays of 0, 0.3, 0.3, 0.4 and 0.5 s bring in the overlay, then logo and text together,
		// then button backgrounds, then buttons.
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverLoseOverlay", 0));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverLoseLogo", 0.3f));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverLoseText", 0.3f));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverLoseBtnBg", 0.4f));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverLoseButton", 0.5f));

		SingletonMonoBehaviour<FPProgressManager>.singleton.PriretroShowInterstitial();


	}

	public void ShowRefillPopUp(FPMenu menu, bool passPopUp)
	{		
		
		TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("Show Refill");
		var currentScore = levelManager.CurrentScore;
		Debug.Log("currentScore: "+currentScore);
		Debug.Log("levelData.star3Score: "+levelData.star3Score);
		// Example: star3Score 50 and score 38 show the pop-up with 12; passPopUp true skips
		// straight to the lose screen.
		if(currentScore < levelData.star3Score && !passPopUp)
		{
			StartCoroutine(FPCommonUtil.RunTweensWithName("EnterPopUp", 0));
			iOrbsNeeded = levelData.star3Score - currentScore;
			orbsNeeded.text = iOrbsNeeded.ToString();
			levelManager.passPopUp = true;

		}
		else
		{
			ShowGameOverLose(menu);
		}


	}
	
}
