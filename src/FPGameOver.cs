using UnityEngine;

public class FPGameOver : MonoBehaviour {

	private FPLevelData levelData;
	private FPLevelManager levelManager;
	private int iOrbsNeeded;
	public tk2dTextMesh orbsNeeded;
	// Use this for initialization
	void Start () {
		
		GameObject script = GameObject.FindGameObjectWithTag("Scripts");
		levelManager = script.GetComponent<FPLevelManager>();

		if (!levelManager.isTutorial) {
			orbsNeeded = GameObject.Find ("TextOrbsNeeded").GetComponent<tk2dTextMesh>();
		}
		
		levelData = FPSceneManager.GetLevelDataByName(Application.loadedLevelName);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Plays the win screen with the same timing as the lose screen: the overlay at once, logo and
	/// text at 0.3s, the button backing at 0.4s and the buttons at 0.5s.
	/// </summary>
	public void ShowGameOverWin(FPMenu menu) {

		menu.EnableWinButtons();

		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverWinOverlay", 0));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverWinLogo", 0.3f));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverWinText", 0.3f));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverWinBtnBg", 0.4f));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterGameOverWinButton", 0.5f));

		SingletonMonoBehaviour<FPProgressManager>.singleton.PriretroShowInterstitial();


	}

	/// <summary>
	/// A win short of three stars first offers the refill pop-up, once per level; closing it
	/// (FPPopUpEvents.RemovePopUp) comes back here with passPopUp set and shows the win screen.
	/// </summary>
	public void ShowRefillPopUp(FPMenu menu, bool passPopUp)
	{		
		
		TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("Show Refill");
		var currentScore = levelManager.CurrentScore;
		// Example: star3Score 30 and currentScore 24 shows 6 orbs needed.
		if(currentScore < levelData.star3Score && !passPopUp)
		{
			StartCoroutine(FPCommonUtil.RunTweensWithName("EnterPopUp", 0));
			iOrbsNeeded = levelData.star3Score - currentScore;
			orbsNeeded.text = iOrbsNeeded.ToString();
			levelManager.passPopUp = true;

		}
		else
		{
			ShowGameOverWin(menu);
		}


	}

	/// <summary>
	/// The tutorial level ends on its own pop-up; RemovePopUp's "ExitPopUp" closes it and clears
	/// isTutorial, so the next call goes through ShowRefillPopUp.
	/// </summary>
	public void ShowTutorialPopUp(FPMenu menu)
	{
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterPopUp", 0));
	}
	
}
