/*
 * Boots the game from its first scene and checks what that boot leaves behind. The scene and
 * progress singletons are ready, and the 50-level order is built. Level01 starts unlocked, both in
 * memory and under its saved key. The session counter goes up once per launch, and the game ends
 * on Main. A later SingletonEnsure adds no second copy of any manager.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Priretro.Ads;
using Xunit;

public class BootTests : GameTest {
	static void BootFirstScene() {
		AdsScenes.BootScene();
		// Three seconds give the boot scene time to finish its move into Main.
		Player.Run(3f);
	}

	[Fact]
	public void FirstSceneMakesTheSingletonsLoadsProgressAndOpensMain() {
		BootFirstScene();

		Assert.True(FPSceneManager.singleton.isReady);
		Assert.Equal(50, FPSceneManager.GetLevelOrders().Count);
		Assert.Equal(FPLevelData.FPStageStatus.Unlocked_NotPlayed, FPSceneManager.GetLevelDataByName("Level01").status);
		Assert.Equal((int)FPLevelData.FPStageStatus.Unlocked_NotPlayed, ES2.Load<int>("Level01status"));
		Assert.True(FPProgressManager.singleton.isReady);
		Assert.Equal(1, ES2.Load<int>("sessionCount"));
		Assert.NotNull(AdsController.instance);
		Assert.NotNull(FPSceneManager.singleton.whiteOverlay);
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
		AssertNoErrors();

		// Saved data survives the relaunch, so the second boot reads sessionCount 1 and stores 2.
		Relaunch();
		BootFirstScene();

		Assert.Equal(2, ES2.Load<int>("sessionCount"));
		Assert.Equal(2, FPProgressManager.singleton.sessionCount);
	}

	[Fact]
	public void SingletonEnsureInALaterSceneMakesNoSecondCopy() {
		BootFirstScene();
		FPSceneManager sceneManager = FPSceneManager.singleton;

		new GameObject("SingletonEnsure").AddComponent<SingletonEnsure>();
		Player.Step();

		Assert.Single(Object.FindObjectsOfType(typeof(FPSceneManager)));
		Assert.Single(Object.FindObjectsOfType(typeof(FPProgressManager)));
		Assert.Single(Object.FindObjectsOfType(typeof(AdsController)));
		Assert.Same(sceneManager, FPSceneManager.singleton);
	}
}
