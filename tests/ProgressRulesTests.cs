/*
 * Checks the progress rules kept by FPProgressManager and the level data: the first start,
 * tutorial and coin flags that stay with the save folder, when the share invite is offered, how
 * stars and level status follow completions, and which saves survive a relaunch. A Relaunch
 * followed by Boot stands for a fresh start of the game on the same save folder. Levels are always
 * looked up by name through FPSceneManager, so the asserts read the same objects the managers
 * change.
 */
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;
using Stage = FPLevelData.FPStageStatus;

public class ProgressRulesTests : GameTest {
	static FPLevelData Level(string name) {
		return FPSceneManager.GetLevelDataByName(name);
	}

	[Fact]
	public void FirstStartTutorialAndCoinsKeepToTheSaveFolder() {
		Boot();
		// IsFirstStart is true only on the first query and already false on the second, so asking
		// is what records the start.
		Assert.True(FPProgressManager.IsFirstStart());
		Assert.False(FPProgressManager.IsFirstStart());
		Assert.False(FPProgressManager.IsTutorialDone());
		FPProgressManager.SetTutorialDone();
		Assert.True(FPProgressManager.IsTutorialDone());
		FPProgressManager.accumulateCoins(40);
		// The negative amount leaves the total at 40, so accumulateCoins is expected to ignore it
		// rather than subtract.
		FPProgressManager.accumulateCoins(-5);
		Assert.Equal(40, FPProgressManager.singleton.totalCoins);

		Relaunch();
		Boot();
		Assert.False(FPProgressManager.IsFirstStart());
		Assert.True(FPProgressManager.IsTutorialDone());
		// Pointing the save path at a new subfolder makes it a first start again, which shows the
		// flag lives in the save folder and not in memory.
		Player.persistentDataPath = Path.Combine(saveFolder, "other");
		Assert.True(FPProgressManager.IsFirstStart());
	}

	[Fact]
	public void ShareInviteAsksAtSessionFiveEveryTenthAndADayAfterTheLastPrompt() {
		// Ten sessions, each a relaunch: the invite is due only at sessions 5 and 10, and never
		// before Boot.
		for (int session = 1; session <= 10; session++) {
			Relaunch();
			new GameObject("SingletonEnsure").AddComponent<SingletonEnsure>();
			Assert.False(FPProgressManager.ShouldPromptShareInvite());
			Boot();
			Assert.Equal(session % 5 == 0, FPProgressManager.ShouldPromptShareInvite());
		}
		FPProgressManager progress = FPProgressManager.singleton;
		// Asking again right after the session-10 prompt gives false, because the last prompt is
		// too recent.
		Assert.False(FPProgressManager.ShouldPromptShareInvite());
		progress.didSayYes = false;
		progress.sessionCount = 11;
		Assert.False(FPProgressManager.ShouldPromptShareInvite());
		// Moving lastPromptTime back 25 hours (25 * 3600 seconds) clears the one-day gap, so at
		// session 11 only isPremiumUser still blocks the prompt.
		progress.lastPromptTime -= 25 * 3600;
		progress.isPremiumUser = true;
		Assert.False(FPProgressManager.ShouldPromptShareInvite());
		progress.isPremiumUser = false;
		Assert.True(FPProgressManager.ShouldPromptShareInvite());
	}

	[Fact]
	public void StarsCountCompletedLevelsPerGroupUnlockOnlyMovesFromLockedResetLocks() {
		Boot();
		Assert.Equal(Stage.Locked, Level("Level02").status);
		FPProgressManager.SetLevelCompletedWithScore("Level01", 25);
		// Completing Level01 moves Level02 from Locked to Unlocked_NotPlayed.
		Assert.Equal(Stage.Unlocked_NotPlayed, Level("Level02").status);
		FPProgressManager.SetLevelCompletedWithScore("Level02", 5);
		// A score of 5 leaves Level02 at Unlocked_Played, and Unlock keeps it there because Unlock
		// only moves a level out of Locked.
		Level("Level02").Unlock();
		Assert.Equal(Stage.Unlocked_Played, Level("Level02").status);
		Level("Level02").highScore = 30;
		// A highScore written straight onto a level that was not completed earns no stars.
		Assert.Equal(0, Level("Level02").StarsAcquired());
		FPProgressManager.SetLevelCompletedWithScore("Level11", 30);

		// 25 on Level01 gives 2 stars and 30 on Level11 gives 3, so the total is 5: 2 in group 0
		// and 3 in group 1.
		Assert.Equal(5, FPProgressManager.GetTotalStarsEarned());
		Assert.Equal(2, FPProgressManager.GetStarsEarnedForGroup(0));
		Assert.Equal(3, FPProgressManager.GetStarsEarnedForGroup(1));

		Level("Level11").Reset();
		// Reset writes Locked under the level's "status" save key at once.
		Assert.Equal((int)Stage.Locked, ES2.Load<int>("Level11status"));
		Level("Level11").Unlock();
		Assert.Equal(Stage.Unlocked_NotPlayed, Level("Level11").status);
		// ResetData locks every level in the level order, Level01 included, in memory and in the
		// save.
		FPSceneManager.ResetData();
		foreach (string name in FPSceneManager.GetLevelOrders()) {
			Assert.Equal(Stage.Locked, Level(name).status);
		}
		Assert.Equal((int)Stage.Locked, ES2.Load<int>("Level01status"));
	}

	[Fact]
	public void SavesCarryAcrossRelaunchUntilTheEditorDeletesThem() {
		Boot();
		Assert.Equal(Stage.Unlocked_NotPlayed, Level("Level01").status);
		FPProgressManager.SetLevelCompletedWithScore("Level02", 30);
		FPSceneManager.GetGroupDataForId(1).SetUnlockAnimateCompleted();

		// Run 0 keeps the saves, run 1 sets deleteSaveData outside the editor and run 2 sets it
		// inside the editor, so only run 2 removes the saved keys. The level and group states
		// still read the same in every run.
		for (int run = 0; run < 3; run++) {
			Relaunch();
			Player.isEditor = run == 2;
			new GameObject("SingletonEnsure").AddComponent<SingletonEnsure>();
			FPSceneManager.singleton.deleteSaveData = run > 0;
			// Held back, as its first Update saves every group again.
			FPProgressManager.singleton.enabled = false;
			// One frame lets the managers wake and load before the asserts.
			Player.Step();
			Assert.Equal(run < 2, ES2.Exists("Level02highscore"));
			Assert.Equal(run < 2, ES2.Exists("groupStatus1"));
			Assert.NotEqual(Stage.Locked, Level("Level01").status);
			Assert.Equal(Stage.Unlocked_Completed, Level("Level02").status);
			Assert.Equal(FPGroupData.FPGroupStatus.Unlocked, FPSceneManager.GetGroupDataForId(1).status);
			Assert.Equal(Stage.Unlocked_NotPlayed, Level("Level11").status);
		}
	}
}
