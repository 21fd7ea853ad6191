/*
 * Drives the in-level menu: pause and resume with their tweens, buttons, ad banner and time scale,
 * plus restart, next level, exit and the buy window. It also covers the interstitial counter and
 * the pack-level label. Open loads the level with two balls and steps once so the menu has started
 * before use.
 */
using Priretro.Ads;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelMenuTests : GameTest {
	static LevelScene Open(string levelName) {
		Boot();
		LevelScene scene = LevelScene.Load(levelName, 2, 2);
		Player.Step();
		return scene;
	}

	static void RunUntilScene(string name) {
		// Steps at most 100 frames waiting for the named scene, then asserts it. A stalled
		// transition therefore fails instead of hanging.
		for (int i = 0; i < 100 && SceneManager.GetActiveScene().name != name; i++) {
			Player.Step();
		}
		Assert.Equal(name, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PauseFreezesTheLevelAndResumeGivesTimeBackWhenItsAnimationEnds() {
		LevelScene scene = Open("Level01");
		Transform enter = scene.Tween("EnterPause");
		Transform exit = scene.Tween("ExitPause");
		// Both tweens run 0.2 s and are rewound, so the later y = 1 checks come only from pause
		// and resume.
		Player.Run(0.2f);
		scene.RewindTweens();

		scene.menu.PauseLevel();
		Player.Run(0.2f);

		// Pausing stops time and swaps the pause button for the pause menu's buttons.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(scene.menu.pauseButtons[0].enabled);
		Assert.False(scene.pauseButton.enabled);
		Assert.True(scene.levelManager.isGamePaused);
		Assert.Equal(1f, enter.localPosition.y, 3);
		Assert.True(Player.bannerShowing);

		scene.menu.ResumeLevel();
		Player.Run(0.2f);

		Assert.Equal(1f, exit.localPosition.y, 3);
		Assert.False(scene.menu.pauseButtons[0].enabled);
		Assert.False(Player.bannerShowing);
		// Resume hides the menu and banner but leaves time stopped. Only
		// ResumeGameAnimationCompleted restores scale 1 and the pause button.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(scene.pauseButton.enabled);

		scene.menu.ResumeGameAnimationCompleted();

		Assert.Equal(1f, Time.timeScale);
		Assert.True(scene.pauseButton.enabled);

		scene.menu.ShowAdBanner();
		Assert.True(Player.bannerShowing);
		scene.menu.HideAdBanner();
		Assert.False(Player.bannerShowing);
		AssertNoErrors();
	}

	[Fact]
	public void PauseIsIgnoredOnceTheLevelHasEnded() {
		LevelScene scene = Open("Level01");
		// With isGameEnded set, PauseLevel returns without touching time or the pause button.
		scene.levelManager.isGameEnded = true;

		scene.menu.PauseLevel();

		Assert.Equal(1f, Time.timeScale);
		Assert.True(scene.pauseButton.enabled);
	}

	[Fact]
	public void RestartReloadsTheLevelWithTimeRestored() {
		LevelScene scene = Open("Level01");
		string loaded = null;
		SceneManager.sceneLoaded += (s, mode) => loaded = s.name;
		scene.menu.PauseLevel();

		scene.menu.RestartLevel();
		Player.Step();

		// Restarting from pause puts the time scale back to 1 before the reload. The old menu goes
		// with its scene.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Level01", loaded);
		Assert.True(scene.menu == null);
	}

	[Fact]
	public void NextLevelFollowsTheLevelOrderAndLeavesAPackForPackSelect() {
		LevelScene scene = Open("Level01");
		scene.menu.GoNextLevel();
		RunUntilScene("Level02");

		// Level10 is the last of pack 1, so the next level is pack select, with "Pack1" as its
		// parameter.
		scene = LevelScene.Load("Level10", 2, 2);
		Player.Step();
		scene.menu.GoNextLevel();
		RunUntilScene("Main_Packs_Select");
		Assert.Equal("Pack1", FPSceneManager.GetParamForLevel("Main_Packs_Select"));
	}

	[Fact]
	public void ExitGoesToThePacksLevelSelect() {
		LevelScene scene = Open("Level21");
		scene.menu.ExitLevel();
		// Level21 belongs to pack 3, so exit opens that pack's level select.
		RunUntilScene("LevelSelectPack03");
	}

	[Fact]
	public void BuyWindowShowsAndClosingItMovesOn() {
		LevelScene scene = Open("Level01");

		scene.menu.displayBuyWindow();
		Assert.True(scene.menu.buyWindow.activeSelf);

		scene.menu.hideBuyWindow();
		Assert.False(scene.menu.buyWindow.activeSelf);
		// Closing the buy window moves on to the next level.
		RunUntilScene("Level02");
	}

	[Fact]
	public void EverySeventhMoveShowsAFullScreenAdAndExitingStartsTheCountAgain() {
		LevelScene scene = Open("Level01");
		// Three restarts come first, and the exit then restarts the count. Six more restarts bring
		// it to 6, so GoNextLevel is the seventh move and shows the ad. Without the reset, the
		// count would already be past seven.
		for (int i = 0; i < 3; i++) {
			scene.menu.RestartLevel();
		}
		scene.menu.ExitLevel();
		for (int i = 0; i < 6; i++) {
			scene.menu.RestartLevel();
		}
		Assert.Equal(0, PlayerPrefs.GetInt("numInterstitials"));

		scene.menu.GoNextLevel();

		Assert.Equal(1, PlayerPrefs.GetInt("numInterstitials"));
	}

	[Fact]
	public void LevelLabelShowsPackAndLevelWithTheFifthPackAsS() {
		LevelScene scene = Open("Level13");
		// Level13 is pack 2, level 3: (13 − 1) / 10 + 1 = 2 and (13 − 1) % 10 + 1 = 3.
		Assert.Equal("2-3", scene.menu.textLevels[0].text);

		scene = LevelScene.Load("Level41", 2, 2);
		// Level41 falls in the fifth pack, labelled S.
		Assert.Equal("S-1", scene.menu.textLevels[0].text);

		scene.menu.IsTurnedOn = false;
		Assert.False(scene.menu.textLevels[0].gameObject.activeSelf);
		scene.menu.IsTurnedOn = true;
		Assert.True(scene.menu.textLevels[0].gameObject.activeSelf);
	}
}
