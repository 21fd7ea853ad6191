/*
 * Plays Level01 through its win and loss paths. It checks spawning, score, stars, coins and saved
 * status, the idle and ball timeouts, a bursting goal and the bounce sound. StartLevel sets the
 * star scores to 1, 2 and 3, so each ball in the goal is worth one star.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LevelPlayTests : GameTest {
	static LevelScene StartLevel(int balls, int minBallComplete) {
		Boot();
		FPLevelData level = FPSceneManager.GetLevelDataByName("Level01");
		level.star1Score = 1;
		level.star2Score = 2;
		level.star3Score = 3;
		LevelScene scene = LevelScene.Load("Level01", balls, minBallComplete);
		scene.TouchToStart();
		scene.RunSpawning();
		return scene;
	}

	[Fact]
	public void BallsInTheGoalWinTheLevel() {
		LevelScene scene = StartLevel(3, 3);
		Assert.Equal(3, scene.spawned.Count);
		Assert.Equal(3, scene.spawner.currSpawn);
		// The spawn progress mask reaches y 1 once all balls are out.
		Assert.Equal(1f, scene.spawner.maskProgress.transform.localPosition.y, 3);

		// Star hits add nothing to the score: two hits and three goals give "3", and the repeated
		// goal for ball 0 is not counted twice.
		scene.HitStar(scene.spawned[0]);
		scene.HitStar(scene.spawned[1]);
		foreach (GameObject ball in scene.spawned) {
			scene.EnterGoal(ball);
		}
		scene.EnterGoal(scene.spawned[0]);
		Player.Run(2f);

		Assert.Equal("3", scene.scoreText.text);
		// The goal's remaining text is empty once enough balls have entered.
		Assert.Equal(string.Empty, scene.goal.textLeft.text);
		Assert.True(scene.starHud.filledStars.All(s => s.activeSelf));
		// A win pays 10 coins, shown on screen and saved.
		Assert.Equal("10", scene.coinsText.text);
		Assert.False(scene.levelManager.isGameLose);
		Assert.True(scene.winButton.enabled);
		Assert.Equal((int)FPLevelData.FPStageStatus.Unlocked_Completed, ES2.Load<int>("Level01status"));
		Assert.Equal(3, FPSceneManager.GetLevelDataByName("Level01").StarsAcquired());
		Assert.Equal(3, ES2.Load<int>("Level01highscore"));
		Assert.Equal((int)FPLevelData.FPStageStatus.Unlocked_NotPlayed, ES2.Load<int>("Level02status"));
		Assert.Equal(10, ES2.Load<int>("totalCoins"));
		Assert.True(Logged("PlaySFX levelWin"));
		Assert.True(Logged("PlaySFX ballEnterGoal"));
		AssertNoErrors();
	}

	[Fact]
	public void ABallAtRestOutsideTheGoalEndsTheLevelAfterFifteenSecondsWithoutATouch() {
		LevelScene scene = StartLevel(2, 2);
		// One ball scores and the other rests frozen outside the goal, so balls alone can neither
		// win nor lose.
		scene.EnterGoal(scene.spawned[0]);
		Rigidbody2D resting = scene.spawned[1].GetComponent<Rigidbody2D>();
		resting.velocity = Vector2.zero;
		resting.isKinematic = true;

		// At 13 s the 15 s idle limit has not passed; three more seconds cross it.
		Player.Run(13f);
		Assert.False(scene.loseButton.enabled);

		Player.Run(3f);
		Assert.True(scene.loseButton.enabled);
		Assert.True(scene.levelManager.isGameLose);
		AssertNoErrors();
	}

	[Fact]
	public void BallsLostToHazardsLoseTheLevel() {
		LevelScene scene = StartLevel(3, 3);

		scene.HitStar(scene.spawned[0]);
		foreach (GameObject ball in scene.spawned) {
			scene.HitHazard(ball);
		}
		Player.Run(2f);

		Assert.All(scene.spawned, ball => Assert.False(ball.activeSelf));
		Assert.Equal("0", scene.scoreText.text);
		Assert.True(scene.levelManager.isGameLose);
		Assert.True(scene.loseButton.enabled);
		Assert.False(scene.winButton.enabled);
		// A loss leaves Level01 unplayed, keeps Level02 locked and pays no coins.
		Assert.Equal(FPLevelData.FPStageStatus.Unlocked_NotPlayed, FPSceneManager.GetLevelDataByName("Level01").status);
		Assert.Equal(FPLevelData.FPStageStatus.Locked, FPSceneManager.GetLevelDataByName("Level02").status);
		Assert.Equal(0, ES2.Load<int>("totalCoins"));
		AssertNoErrors();
	}

	[Fact]
	public void TouchBeforeTheEnterAnimationEndsStartsNothing() {
		Boot();
		LevelScene scene = LevelScene.Load("Level01", 3, 3);
		// The touch falls in the second after loading, during the enter animation. No ball appears
		// even a second after release.
		Player.Run(1f);
		Player.pointerDown = true;
		Player.Run(1f);
		Player.pointerDown = false;
		Player.Run(1f);

		Assert.Equal(0, scene.spawner.currSpawn);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Ball"));
	}

	[Fact]
	public void FullGoalBurstsGivesItsBonusAndTakesNoMoreBalls() {
		LevelScene scene = StartLevel(3, 2);
		// With maxBalls 3 the third ball fills the goal and it bursts. Its collider and renderer
		// turn off, that ball is removed and the camera shakes for 1 s.
		scene.goal.maxBalls = 3;

		foreach (GameObject ball in scene.spawned) {
			scene.EnterGoal(ball);
		}
		Player.Step();

		Assert.False(scene.goal.GetComponent<CircleCollider2D>().enabled);
		Assert.False(scene.goal.GetComponent<MeshRenderer>().enabled);
		Assert.False(scene.spawned[2].activeSelf);
		Assert.Equal(1f, Camera.main.GetComponent<FPCameraShake>().shakeDuration, 1);
		Assert.True(Logged("PlaySFX goalBurst"));
		Player.Run(2f);
		// The burst bonus brings the coins to 100, against 10 for a plain win.
		Assert.Equal(100, ES2.Load<int>("totalCoins"));
	}

	[Fact]
	public void BallPastItsTimeoutExplodesUnlessTouchingAGoal() {
		LevelScene scene = StartLevel(2, 2);
		GameObject detector = new GameObject("GoalDetector");
		// A trigger tagged GoalDetector marks ball 1 as touching a goal.
		detector.tag = "GoalDetector";
		scene.spawned[1].SendMessage("OnTriggerEnter2D", detector.AddComponent<CircleCollider2D>());
		// A fixed step of 1 s and one step of 1000 push both balls past their timeout. Only the
		// ball not touching a goal explodes.
		Time.fixedDeltaTime = 1f;

		Player.Step(1000f);

		Assert.False(scene.spawned[0].activeSelf);
		Assert.True(scene.spawned[1].activeSelf);
		AssertNoErrors();
	}

	[Fact]
	public void BounceSoundPlaysForFastHitsOnTheTopEdge() {
		LevelScene scene = StartLevel(1, 1);
		GameObject edge = new GameObject("TopEdge");
		Collision2D collision = new Collision2D();
		collision.transform = edge.transform;
		collision.collider = edge.AddComponent<EdgeCollider2D>();
		// The edge is named TopEdge and has friction 0.22; the sound is checked against this
		// setup.
		collision.collider.sharedMaterial = new PhysicsMaterial2D { friction = 0.22f };

		// A relative speed of 1 is too slow for the sound, while 3 below is fast enough.
		collision.relativeVelocity = new Vector2(0f, 1f);
		scene.spawned[0].SendMessage("OnCollisionEnter2D", collision);
		Assert.False(Logged("PlaySFX ballBounce"));

		collision.relativeVelocity = new Vector2(0f, 3f);
		scene.spawned[0].SendMessage("OnCollisionEnter2D", collision);
		Assert.True(Logged("PlaySFX ballBounce"));
	}
}
