/*
 * Tests the tutorial flow by building scenes and components by hand, then driving them through the
 * GameTest harness: Boot resets the game, Player.pointerDown fakes a touch, and Player.Step and
 * Player.Run advance simulated frames and seconds. Each test checks only what shows afterwards,
 * such as scene names, spawner and finger state, logged messages and tutorial progress.
 */
using StandIn;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests : GameTest {
	[Fact]
	public void TouchesOnTheTutorialStartOpenTheTutorialOnce() {
		Boot();
		new GameObject("TutorialStart").AddComponent<FPTutorialStart>();
		// Stepping once before subscribing keeps any load started during setup out of the count.
		Player.Step();
		int loads = 0;
		SceneManager.sceneLoaded += (s, mode) => loads++;

		// The presses alternate true, false, true, false, giving two separate touches; the test
		// expects the second to open nothing more.
		for (int i = 0; i < 4; i++) {
			Player.pointerDown = i % 2 == 0;
			Player.Step();
		}
		Player.Run(3f);

		Assert.Equal("LevelTutorial", SceneManager.GetActiveScene().name);
		// Exactly one load shows that repeated touches do not reload the tutorial.
		Assert.Equal(1, loads);
	}

	[Fact]
	public void TutorialGuidesTheFingerSpawnsThenShowsItsEndAndIsDone() {
		Boot();
		new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
		new GameObject("Scripts") { tag = "Scripts" };
		GameObject pools = new GameObject("Balls");
		pools.AddComponent<PathologicalGames.SpawnPool>();
		GameObject ball = Player.Prefab("Ball");
		ball.AddComponent<Rigidbody2D>();

		GameObject spawnerObject = new GameObject("Spawner");
		// Unity defers Awake and OnEnable of components added to an inactive object, so every
		// reference is assigned before the spawner first runs.
		spawnerObject.SetActive(false);
		FPSpawnBalls spawner = spawnerObject.AddComponent<FPSpawnBalls>();
		spawner.transformPrefabBall = ball.transform;
		spawner.transformSpawnLocation = spawnerObject.transform;
		spawner.transformSpawnDirection = new GameObject("Direction").transform;
		spawner.transformSpawnDirection.position = new Vector3(0f, -1f, 0f);
		spawner.maskProgress = new GameObject("Mask").AddComponent<FPMaskProgress>();
		GameObject pivot = new GameObject("SpawnerPivot");
		pivot.transform.parent = spawnerObject.transform;
		// The pivot and exit children exist before reactivation so the spawner can find them when
		// it starts.
		new GameObject("SpawnerExit").transform.parent = pivot.transform;
		spawnerObject.SetActive(true);

		GameObject runnerObject = new GameObject("Runner");
		runnerObject.SetActive(false);
		FPTutorialRunner runner = runnerObject.AddComponent<FPTutorialRunner>();
		runner.finger = new GameObject("Finger").transform;
		runner.fingerAdjustSizeScript = runner.finger.gameObject.AddComponent<FPFingerAdjustSize>();
		runner.fpSpawnBallScript = spawner;
		runner.btn1 = new GameObject("Again").AddComponent<BoxCollider>();
		runner.btn2 = new GameObject("Exit").AddComponent<BoxCollider>();
		runner.btn1.enabled = runner.btn2.enabled = false;
		runnerObject.SetActive(true);
		Transform overlay = new GameObject("Overlay").transform;
		// The overlay tween carries the id "EnterTutorialOverlay"; after the overlay is reset to
		// zero, the test expects it back at (0, 1, 0).
		HOTween.To(overlay, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0f, 1f, 0f)).Id("EnterTutorialOverlay"));

		// At 3.9 seconds nothing has spawned yet; by 8 seconds more, spawning has begun.
		Player.Run(3.9f);
		Assert.Equal(0, spawner.currSpawn);
		Player.Run(8f);
		Assert.True(spawner.currSpawn > 0);
		// The expected x is -unitSize × cos(-0.785) × 0.45, about -0.318 × unitSize, since
		// cos(-0.785) is about 0.707; it is compared to two decimal places.
		Assert.Equal(-runner.fingerAdjustSizeScript.unitSize * Mathf.Cos(-0.785f) * 0.45f, runner.finger.position.x, 2);
		Assert.Equal(-1.7f, runner.finger.position.y, 2);
		Assert.Equal(1.5f, runner.finger.localScale.x);
		Assert.False(FPProgressManager.IsTutorialDone());
		overlay.localPosition = Vector3.zero;
		// The tutorial is not marked done before this restart, but it is after the 7 seconds that
		// follow.
		runner.StartTutorial();

		Player.Run(7f);

		Assert.False(spawner.shouldSpawn);
		Assert.True(runner.finger.position.x < 0f && runner.finger.position.y == 0f);
		Assert.Equal(new Vector3(0f, 1f, 0f), overlay.localPosition);
		Assert.True(FPProgressManager.IsTutorialDone());
		Assert.True(runner.btn1.enabled && runner.btn2.enabled);
		// Restart and exit each get 1.5 seconds to finish loading their scene.
		runner.RestartTutorial();
		Player.Run(1.5f);
		Assert.Equal("LevelTutorialStart", SceneManager.GetActiveScene().name);
		runner.ExitTutorial();
		Player.Run(1.5f);
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
		AssertNoErrors();
	}

	[Fact]
	public void AGoalFilledInTheTutorialBurstsWithNoLevelManager() {
		Boot();
		SceneManager.LoadScene("LevelTutorial");
		Player.Step();
		GameObject goalObject = new GameObject("Goal");
		goalObject.SetActive(false);
		FPGoalLimitBallInside goal = goalObject.AddComponent<FPGoalLimitBallInside>();
		// With both flags off and maxBalls at 3, the goal fills on the third ball.
		goal.useDefaultBallsCount = goal.explodeOnMax = false;
		goal.maxBalls = 3;
		goal.textLeft = goalObject.AddComponent<tk2dTextMesh>();
		goalObject.AddComponent<CircleCollider2D>();
		goalObject.AddComponent<EdgeCollider2D>();
		goalObject.AddComponent<tk2dSpriteAnimator>();
		goalObject.AddComponent<MeshRenderer>();
		goalObject.SetActive(true);
		Player.Step();

		for (int i = 0; i < 3; i++) {
			// Balls are entered directly, so no physics contact is needed.
			goal.OnBallEnter(new GameObject("Ball").AddComponent<CircleCollider2D>().transform);
		}
		Player.Step();

		// The burst sound is logged and the renderer hidden even though this scene has no level
		// manager.
		Assert.True(Logged("PlaySFX goalBurst"));
		Assert.False(goalObject.GetComponent<MeshRenderer>().enabled);
		AssertNoErrors();
	}

	[Fact]
	public void LevelTutorialSpriteHoldsTheIntroUntilATouchAfterItFadesIn() {
		Boot();
		LevelScene scene = null;
		GameObject tip = null;
		// Creating the tagged tip on every load means it exists when the level looks for it.
		SceneManager.sceneLoaded += (s, mode) => {
			tip = new GameObject("Tip") { tag = "TutorialSprite" };
			tip.AddComponent<tk2dSprite>();
		};
		scene = LevelScene.Load("Level01", 2, 2);

		// A touch at 0.5 seconds, before the tip has faded in, must not release the intro.
		Player.Run(0.5f);
		Player.pointerDown = true;
		Player.Step();
		Player.pointerDown = false;
		Player.Run(4f);
		Assert.False(scene.levelManager.isEnterAnimationCompleted);

		Player.pointerDown = true;
		Player.Step();
		Player.pointerDown = false;
		Player.Run(1f);
		// After the second touch the tip fades to zero alpha within a second, and the enter
		// animation completes within two more.
		Assert.Equal(0f, tip.GetComponent<tk2dSprite>().color.a, 2);
		Assert.False(scene.levelManager.isEnterAnimationCompleted);
		Player.Run(2f);
		Assert.True(scene.levelManager.isEnterAnimationCompleted);
	}
}
