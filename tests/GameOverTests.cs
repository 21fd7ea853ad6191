/*
 * Plays levels to their end and checks the screens that follow. A loss in the first packs shows
 * the lose screen and counts toward the interstitial. A loss in a later pack first offers a refill
 * pop-up. A win short of three stars offers the pop-up before the win screen, and a tutorial
 * level's pop-up leads to the win screen. Play fixes the star thresholds at 1, 2 and 3, so the
 * score alone decides the stars. The last test checks that a saved completion never drops back.
 */
using System.Linq;
using Priretro.Ads;
using StandIn;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest {
	/// <summary>
	/// Uses the same ball count for both arguments of Load. Tweening the named objects begins
	/// before the touch, and they are rewound only after spawning. A later localPosition.y of 1
	/// therefore shows that the animation ran after that point.
	/// </summary>
	static LevelScene Play(string levelName, int balls, params string[] tweens) {
		Boot();
		FPLevelData level = FPSceneManager.GetLevelDataByName(levelName);
		level.star1Score = 1;
		level.star2Score = 2;
		level.star3Score = 3;
		LevelScene scene = LevelScene.Load(levelName, balls, balls);
		foreach (string id in tweens) {
			scene.Tween(id);
		}
		scene.TouchToStart();
		scene.RunSpawning();
		scene.RewindTweens();
		return scene;
	}

	/// <summary>
	/// Every spawned ball hits a hazard, then two seconds let the level settle its loss.
	/// </summary>
	static void LoseAll(LevelScene scene) {
		foreach (GameObject ball in scene.spawned) {
			scene.HitHazard(ball);
		}
		Player.Run(2f);
	}

	[Fact]
	public void LoseInTheFirstPacksShowsTheLoseScreenAndCountsTowardTheInterstitial() {
		LevelScene scene = Play("Level01", 2, "EnterGameOverLoseOverlay", "EnterGameOverLoseButton");
		// With adsRate 2, the first loss only records one real game play.
		AdsController.instance.adsRate = 2;

		LoseAll(scene);

		Assert.True(scene.loseButton.enabled);
		Assert.True(Player.bannerShowing);
		Assert.Equal(1f, GameObject.Find("EnterGameOverLoseOverlay").transform.localPosition.y, 3);
		Assert.Equal(1f, GameObject.Find("EnterGameOverLoseButton").transform.localPosition.y, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("realGamePlays"));
		Assert.Equal(0, PlayerPrefs.GetInt("numInterstitials"));

		// A second ShowGameOverLose counts as another play and reaches the rate. One interstitial
		// is recorded and realGamePlays starts again at 0.
		scene.levelManager.ShowGameOverLose();

		Assert.Equal(0, PlayerPrefs.GetInt("realGamePlays"));
		Assert.Equal(1, PlayerPrefs.GetInt("numInterstitials"));
		AssertNoErrors();
	}

	[Fact]
	public void LoseInALaterPackOffersTheRefillPopUpFirst() {
		LevelScene scene = Play("Level21", 2, "EnterPopUp");

		LoseAll(scene);

		Assert.Equal(1f, GameObject.Find("EnterPopUp").transform.localPosition.y, 3);
		// star3Score is 3 and no ball scored, so 3 more are needed for the third star.
		Assert.Equal("3", scene.orbsNeededText.text);
		// The lose button stays off until the pop-up gives way to ShowGameOverLose.
		Assert.False(scene.loseButton.enabled);

		scene.levelManager.ShowGameOverLose();

		Assert.True(scene.loseButton.enabled);
		AssertNoErrors();
	}

	[Fact]
	public void RefillVideoRefillsTheSpawnerAndTheNextTouchSpawnsAgain() {
		LevelScene scene = Play("Level21", 2, "ExitPopUp");
		LoseAll(scene);

		// RefillSpawner sets 20 balls, none spawned yet, and unmutes sound. The half second
		// without a touch shows that spawning waits for the next touch.
		scene.levelManager.GetComponent<FPPopUpEvents>().RefillSpawner();

		Assert.Equal(20, scene.spawner.maxSpawn);
		Assert.Equal(0, scene.spawner.currSpawn);
		Assert.False(SoundManager.IsMuted());
		Player.Run(0.5f);
		Assert.Equal(1f, GameObject.Find("ExitPopUp").transform.localPosition.y, 3);
		Assert.Equal(0, scene.spawner.currSpawn);

		Player.pointerDown = true;
		Player.Run(1f);

		Assert.True(scene.spawner.currSpawn > 0);
		AssertNoErrors();
	}

	[Fact]
	public void RefillBallsStillRollingWhenSpawningEndsAreWaitedForAndCanWin() {
		Boot();
		// The completion minimum is 20 here, so the first two balls can never win and only the
		// refill can.
		LevelScene scene = LevelScene.Load("Level21", 2, 20);
		scene.TouchToStart();
		scene.RunSpawning();
		LoseAll(scene);
		scene.levelManager.GetComponent<FPPopUpEvents>().RefillSpawner();

		Player.pointerDown = true;
		Player.Run(4.5f);
		Player.pointerDown = false;
		Assert.True(scene.spawner.IsSpawnEnded());
		// Lost balls are inactive and FindGameObjectsWithTag returns only active objects, so the
		// 20 found are the refill.
		GameObject[] refill = GameObject.FindGameObjectsWithTag("Ball").OrderBy(ball => !scene.spawned.Contains(ball)).ToArray();
		Assert.Equal(20, refill.Length);
		// Twelve balls enter, then a second passes before the other eight. The level must wait for
		// balls still rolling after spawning ended instead of judging at once.
		foreach (GameObject ball in refill.Take(12)) {
			scene.EnterGoal(ball);
		}
		Player.Run(1f);
		foreach (GameObject ball in refill.Skip(12)) {
			scene.EnterGoal(ball);
		}
		Player.Run(2f);

		Assert.False(scene.levelManager.isGameLose);
		Assert.Equal(FPLevelData.FPStageStatus.Unlocked_Completed, FPSceneManager.GetLevelDataByName("Level21").status);
		AssertNoErrors();
	}

	[Fact]
	public void CoinsVideoGivesFiftyCoinsAndClosingThePopUpEnablesPlay() {
		Boot();
		// 120 coins are saved first; the video adds 50, giving 170 in storage and on the text.
		FPProgressManager.singleton.SaveCoins(120);
		new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
		new GameObject("Scripts") { tag = "Scripts" }.AddComponent<FPPopUpEvents>();
		tk2dTextMesh coins = new GameObject("Coins") { tag = "TextScoreInGame" }.AddComponent<tk2dTextMesh>();
		GameObject play = new GameObject("Play") { tag = "Play" };
		play.AddComponent<CircleCollider2D>();
		play.AddComponent<tk2dSprite>();
		FPSpriteButton playButton = play.AddComponent<FPSpriteButton>();
		Player.Step();
		FPPopUpEvents popUp = Object.FindObjectsOfType(typeof(FPPopUpEvents))[0] as FPPopUpEvents;

		popUp.ShowPopUpCoinsMain();
		// The play button stays off while the pop-up is open.
		Assert.False(playButton.enabled);
		popUp.GetCoins();

		Assert.Equal(170, ES2.Load<int>("totalCoins"));
		Assert.Equal("170", coins.text);
		Assert.True(playButton.enabled);
		Assert.False(SoundManager.IsMuted());
		AssertNoErrors();
	}

	[Fact]
	public void WinShortOfThreeStarsOffersTheRefillThenTheWinScreen() {
		LevelScene scene = Play("Level01", 2, "EnterPopUp", "EnterGameOverWinButton");
		// A star hit adds nothing to the score, so two balls in the goal score 2. That gives two
		// stars and leaves 1 needed for the third.
		scene.HitStar(scene.spawned[0]);
		foreach (GameObject ball in scene.spawned) {
			scene.EnterGoal(ball);
		}
		Player.Run(2f);

		Assert.Equal(2, FPSceneManager.GetLevelDataByName("Level01").StarsAcquired());
		// Even with two stars, the win unlocks Level02 and pays 10 coins before the pop-up closes.
		Assert.Equal(FPLevelData.FPStageStatus.Unlocked_NotPlayed, FPSceneManager.GetLevelDataByName("Level02").status);
		Assert.Equal(10, ES2.Load<int>("totalCoins"));
		Assert.Equal("1", scene.orbsNeededText.text);
		Assert.Equal(1f, GameObject.Find("EnterPopUp").transform.localPosition.y, 3);
		Assert.False(scene.winButton.enabled);

		scene.levelManager.GetComponent<FPPopUpEvents>().RemovePopUp();
		Player.Run(1f);

		Assert.True(scene.winButton.enabled);
		Assert.True(Player.bannerShowing);
		Assert.Equal(1f, GameObject.Find("EnterGameOverWinButton").transform.localPosition.y, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("realGamePlays"));
		// Closing the pop-up adds no more coins.
		Assert.Equal(10, ES2.Load<int>("totalCoins"));
		AssertNoErrors();
	}

	[Fact]
	public void TutorialLevelShowsItsPopUpAndClosingItShowsTheWinScreen() {
		LevelScene scene = Play("Level01", 3, "EnterPopUp");
		// isTutorial is set after spawning but before any ball scores, so the win takes the
		// tutorial branch.
		scene.levelManager.isTutorial = true;
		foreach (GameObject ball in scene.spawned) {
			scene.EnterGoal(ball);
		}
		Player.Run(2f);

		Assert.Equal(1f, GameObject.Find("EnterPopUp").transform.localPosition.y, 3);
		Assert.False(scene.winButton.enabled);

		scene.levelManager.GetComponent<FPPopUpEvents>().RemovePopUp();

		// Removing the pop-up clears isTutorial and enables the win button.
		Assert.False(scene.levelManager.isTutorial);
		Assert.True(scene.winButton.enabled);
	}

	[Fact]
	public void CompletionKeepsTheBestScoreAndNeverGoesBack() {
		Boot();
		FPLevelData level = FPSceneManager.GetLevelDataByName("Level05");

		// A score of 5 marks Level05 played but not completed, so Level06 stays locked.
		FPProgressManager.SetLevelCompletedWithScore("Level05", 5);
		Assert.Equal(FPLevelData.FPStageStatus.Unlocked_Played, level.status);
		Assert.Equal(FPLevelData.FPStageStatus.Locked, FPSceneManager.GetLevelDataByName("Level06").status);

		FPProgressManager.SetLevelCompletedWithScore("Level05", 30);
		// The lower 12 after 30 leaves the highscore at 30 and the status at completed.
		FPProgressManager.SetLevelCompletedWithScore("Level05", 12);

		Assert.Equal(FPLevelData.FPStageStatus.Unlocked_Completed, level.status);
		Assert.Equal(30, ES2.Load<int>("Level05highscore"));
		Assert.Equal(3, level.StarsAcquired());
		// Group 0 holds Level05, and its three stars are the only ones earned in that group.
		Assert.Equal(3, FPProgressManager.GetStarsEarnedForGroup(0));
		Assert.Equal(FPLevelData.FPStageStatus.Unlocked_NotPlayed, FPSceneManager.GetLevelDataByName("Level06").status);
	}
}
