/*
 * Runs the world select screen. Start requests a full-screen ad, hides the banner, logs an
 * analytics event and reads the group list. Button handlers load pack scenes, open the invite
 * page, or buy packs 1 to 4 with coins. A purchase spends the coins, unlocks and saves the group,
 * marks and saves its first level as Unlocked_Completed, then opens that pack.
 */
using UnityEngine;
using System.Collections.Generic;


using TORVONO;

public class FPGroupSelect : MonoBehaviour {
	
	public FPPacksDisplayTouchControl displayTouchControl;
	
	private List<FPGroupData> groupDatas;
	
	private void Awake()
	{
		
	}
	
	private void OnDestroy()
	{

	}

	// Use this for initialization
	private void Start () {
		
		FPProgressManager.DisplayFullAd();
		
		SingletonMonoBehaviour<FPProgressManager>.singleton.HideAdBanner();
		
		FlurryAnalytics.Instance.LogEvent("Entered World Select Screen");
		
		groupDatas = FPSceneManager.GetGroupDatas();
	}
	
	private void Update () {
	
	}
	
	public void BackBtnPressed()
	{
		FPSceneManager.TransitionToLevel("Main");
	}
	
	public void LoadLevelSelect0()
	{
		Debug.LogWarning("Load1");
		FPSceneManager.TransitionToLevel("LevelSelectPack01");
	}
	
	public void LoadLevelSelect1()
	{
		Debug.LogWarning("Load1");
		FPSceneManager.TransitionToLevel("LevelSelectPack02");
	}
	
	public void LoadLevelSelect2()
	{
		Debug.LogWarning("Load2");
		FPSceneManager.TransitionToLevel("LevelSelectPack03");
	}
	
	public void LoadLevelSelect3()
	{
		Debug.LogWarning("Load3");
		FPSceneManager.TransitionToLevel("LevelSelectPack04");
	}
	
	public void LoadLevelSelect4()
	{
		Debug.LogWarning("Load4");
		FPSceneManager.TransitionToLevel("LevelSelectPack05");
	}
	
	public void BuyLevelSelect1()
	{
		// The price is read by group id but the unlock by list position, so this assumes group 1
		// sits at index 1 of the list.
		int coinsRequired = FPSceneManager.GetGroupDataForId(1).numberOfCoinsRequired;
		
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins >= coinsRequired)
		{
			// Coins are spent only after the check passes; with too few coins the button does
			// nothing.
			SingletonMonoBehaviour<FPProgressManager>.singleton.BuyCardsPack(coinsRequired);
			
			FPSceneManager.GetGroupDatas()[1].status = FPGroupData.FPGroupStatus.Unlocked;
			FPSceneManager.GetGroupDatas()[1].Save();
			FPSceneManager.GetGroupDatas()[1].UpdateStatus();
			
			FPSceneManager.GetLevelDataByIndex(FPSceneManager.GetGroupDatas()[1].indexStart).status = FPLevelData.FPStageStatus.Unlocked_Completed;
			FPSceneManager.GetLevelDataByIndex(FPSceneManager.GetGroupDatas()[1].indexStart).Save();
			
			LoadLevelSelect1();
		}
		
	}
	
	public void BuyLevelSelect2()
	{
		// Same steps as BuyLevelSelect1, for group 2.
		int coinsRequired = FPSceneManager.GetGroupDataForId(2).numberOfCoinsRequired;
		
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins >= coinsRequired)
		{
			SingletonMonoBehaviour<FPProgressManager>.singleton.BuyCardsPack(coinsRequired);
			
			FPSceneManager.GetGroupDatas()[2].status = FPGroupData.FPGroupStatus.Unlocked;
			FPSceneManager.GetGroupDatas()[2].Save();
			FPSceneManager.GetGroupDatas()[2].UpdateStatus();
			
			FPSceneManager.GetLevelDataByIndex(FPSceneManager.GetGroupDatas()[2].indexStart).status = FPLevelData.FPStageStatus.Unlocked_Completed;
			FPSceneManager.GetLevelDataByIndex(FPSceneManager.GetGroupDatas()[2].indexStart).Save();
			
			LoadLevelSelect2();
		}
		
	}
	
	public void BuyLevelSelect3()
	{
		// Same steps as BuyLevelSelect1, for group 3.
		int coinsRequired = FPSceneManager.GetGroupDataForId(3).numberOfCoinsRequired;
		
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins >= coinsRequired)
		{
			SingletonMonoBehaviour<FPProgressManager>.singleton.BuyCardsPack(coinsRequired);
			
			FPSceneManager.GetGroupDatas()[3].status = FPGroupData.FPGroupStatus.Unlocked;
			FPSceneManager.GetGroupDatas()[3].Save();
			FPSceneManager.GetGroupDatas()[3].UpdateStatus();
			
			FPSceneManager.GetLevelDataByIndex(FPSceneManager.GetGroupDatas()[3].indexStart).status = FPLevelData.FPStageStatus.Unlocked_Completed;
			FPSceneManager.GetLevelDataByIndex(FPSceneManager.GetGroupDatas()[3].indexStart).Save();
			
			LoadLevelSelect3();
		}
		
	}
	
	public void BuyLevelSelect4()
	{
		// Same steps as BuyLevelSelect1, for group 4.
		int coinsRequired = FPSceneManager.GetGroupDataForId(4).numberOfCoinsRequired;
		
		if (SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins >= coinsRequired)
		{
			SingletonMonoBehaviour<FPProgressManager>.singleton.BuyCardsPack(coinsRequired);
			
			FPSceneManager.GetGroupDatas()[4].status = FPGroupData.FPGroupStatus.Unlocked;
			FPSceneManager.GetGroupDatas()[4].Save();
			FPSceneManager.GetGroupDatas()[4].UpdateStatus();
			
			FPSceneManager.GetLevelDataByIndex(FPSceneManager.GetGroupDatas()[4].indexStart).status = FPLevelData.FPStageStatus.Unlocked_Completed;
			FPSceneManager.GetLevelDataByIndex(FPSceneManager.GetGroupDatas()[4].indexStart).Save();
			
			LoadLevelSelect4();
		}
		
	}
	
	
	public void UpgradePack2()
	{
		Upgrade();
	}
	
	public void UpgradePack3()
	{
		Upgrade();
	}
	
	public void UpgradePack4()
	{
		Upgrade();
	}
	
	/// <summary>
	/// Opens the same scene as LoadLevelSelect4, with no coin check.
	/// </summary>
	public void PlayPackSecret()
	{
		FPSceneManager.TransitionToLevel("LevelSelectPack05");
	}
	
	public void EnterInvite()
	{
		// FPCardsDisplayTouchControl maps the "Card2" parameter to card index 2; SendInvite's
		// empty parameter falls through to card 0.
		FPSceneManager.TransitionToLevelWithParam("MainInvitepage", "Card2");
	}
	
	public void SendInvite()
	{
		FPSceneManager.TransitionToLevelWithParam("MainInvitepage", string.Empty);
	}
	
	private void Upgrade()
	{
	}
	
	public void UpgradeCallbackOK(string msg)
	{
	}
	
	public void UpgradeCallbackCancel(string msg)
	{
	}
	
	public void PurchaseOKReload(string msg)
	{
		// Has the pack display reload its current pack after a purchase reply.
		displayTouchControl.ReloadCurrentDisplayPack();
	}
}
