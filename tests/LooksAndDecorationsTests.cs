/*
 * Checks the small look components. The goal, label and spawner helpers copy their animated values
 * onto sprites and transforms. Tile helpers start displaced and tween back. FPPropertySetter hides
 * its sprite. Backgrounds pass gradient settings to their material, the camera shakes and settles,
 * and the spawner arrow points along its launch direction. The last test covers menu decorations:
 * one pool set however many managers ask, the global coin text, bodies released in turn, and a
 * menu spawner that sways and respawns.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LooksAndDecorationsTests : GameTest {
	/// <summary>
	/// The component sits on an inactive object so its fields can be set before it wakes; callers
	/// activate it afterwards.
	/// </summary>
	static T Inactive<T>(string name) where T : Component {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	static tk2dSprite Sprite(string name, Transform parent = null) {
		return Make<tk2dSprite>(name, "Untagged", parent);
	}

	[Fact]
	public void TweenHelpersCopyTheirLooksAndTilesTweenBackFromTheirStart() {
		new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
		FPGoalAnimationHelper goal = Make<FPGoalAnimationHelper>("Goal");
		goal.goalSprite = goal.gameObject.AddComponent<tk2dSprite>();
		// A z scale of 3 shows that the helper scales only x and y.
		goal.transform.localScale = new Vector3(1f, 1f, 3f);
		FPGoalAnimationHelper label = Make<FPGoalAnimationHelper>("Label");
		label.textMesh = label.gameObject.AddComponent<tk2dTextMesh>();
		FPSpawnerAnimationHelper spawner = Make<FPSpawnerAnimationHelper>("Spawner");
		spawner.spriteArrow = Sprite("Arrow", spawner.transform);
		spawner.spriteArrow.transform.localPosition = new Vector3(0f, 2f, 0f);
		spawner.spriteArrowFill = Sprite("ArrowFill", spawner.transform);
		spawner.spriteCircle = Sprite("Circle", spawner.transform);
		spawner.spriteCircleFill = Sprite("CircleFill", spawner.transform);

		FPTileAnimationHelper move = Make<FPTileAnimationHelper>("Move");
		move.animationType = FPTileAnimationHelper.FPTileAnimationType.move;
		move.moveVector = new Vector3(1f, -0.5f, 0f);
		FPTileAnimationHelper scale = Make<FPTileAnimationHelper>("Scale");
		scale.transform.localScale = new Vector3(2f, 2f, 1f);
		scale.sizeVector = Vector3.zero;
		FPTileAnimationHelper fade = Make<FPTileAnimationHelper>("Fade");
		fade.animationType = FPTileAnimationHelper.FPTileAnimationType.opacity;
		tk2dSprite fadeSprite = fade.gameObject.AddComponent<tk2dSprite>();
		// Built inactive so _spriteSetTransparent is set before the setter starts.
		FPPropertySetter setter = Inactive<FPPropertySetter>("Setter");
		tk2dSprite setterSprite = setter.gameObject.AddComponent<tk2dSprite>();
		setter._spriteSetTransparent = true;
		setter.gameObject.SetActive(true);
		Player.Step();

		// The values are set between frames, and the helpers copy them on the next step.
		goal.scale = label.scale = 0.5f;
		goal.opacity = label.opacity = 0.25f;
		spawner.opacityCircle = 0.5f;
		spawner.opactiyArrow = 0.75f;
		spawner.arrowOffsetX = -1f;
		Player.Step();
		// Scale 0.5 changes x and y only; z stays 3.
		Assert.Equal(new Vector3(0.5f, 0.5f, 3f), goal.transform.localScale);
		Assert.Equal(0.25f, goal.goalSprite.color.a);
		Assert.Equal(0.25f, label.textMesh.color.a);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1f), label.transform.localScale);
		Assert.Equal(0.75f, spawner.spriteArrowFill.color.a);
		Assert.Equal(0.5f, spawner.spriteCircle.color.a);
		// The arrow fill ends at (-1, 2, 0): the arrow's height of 2 with x taken from
		// arrowOffsetX -1.
		Assert.Equal(new Vector3(-1f, 2f, 0f), spawner.spriteArrowFill.transform.localPosition);

		// The move tile starts displaced along moveVector (1, -0.5, 0), here at (6.4, -4.8, 0),
		// and tweens back to the origin.
		Assert.Equal(new Vector3(6.4f, -4.8f, 0f), move.transform.position);
		// A zero sizeVector starts x and y at 0; z stays 1.
		Assert.Equal(new Vector3(0f, 0f, 1f), scale.transform.localScale);
		Assert.Equal(0f, fadeSprite.color.a);
		// The fade tile and the setter both start fully transparent, and the setter keeps white as
		// its colour.
		Assert.Equal(0f, setterSprite.color.a);
		Assert.Equal(Color.white, setter.originalColor);

		move.Play();
		scale.Play();
		fade.Play();
		// At 0.3 s each tile is about halfway: x 3.2 of 6.4, scale 1 of 2, alpha 0.5.
		Player.Run(0.3f);
		Assert.Equal(3.2f, move.transform.position.x, 1);
		Assert.Equal(1f, scale.transform.localScale.x, 1);
		Assert.Equal(0.5f, fadeSprite.color.a, 1);
		// By 0.62 s each tile is back at its start position, scale and white colour.
		Player.Run(0.32f);
		Assert.Equal(Vector3.zero, move.transform.position);
		Assert.Equal(new Vector3(2f, 2f, 1f), scale.transform.localScale);
		Assert.Equal(Color.white, fadeSprite.color);
		AssertNoErrors();
	}

	[Fact]
	public void BackgroundsCameraAndSpawnerArrowTakeTheirSetting() {
		// Background 0 stays still; background 1 animates its range.
		Color green = new Color(0f, 1f, 0f, 1f), blue = new Color(0f, 0f, 1f, 1f);
		FPBGColor[] backgrounds = new FPBGColor[2];
		for (int i = 0; i < 2; i++) {
			backgrounds[i] = Make<FPBGColor>("Background" + i);
			backgrounds[i].gameObject.AddComponent<SpriteRenderer>();
			backgrounds[i].colorTop = i == 0 ? Color.red : green;
			backgrounds[i].colorBottom = blue;
			backgrounds[i].range = 1f;
			backgrounds[i].rotation = 30f;
			// With range 1 and offsets of 0.2, the moving range is checked from 0.8 and later
			// within 0.8 to 1.2.
			backgrounds[i].rangeOffsetStart = backgrounds[i].rangeOffsetEnd = 0.2f;
			backgrounds[i].floatSpeed = 1f;
		}
		backgrounds[1].animate = true;
		// Built inactive so its tag, position and shake duration are set before the camera starts.
		Camera camera = Inactive<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(1f, 2f, -10f);
		FPCameraShake shake = camera.gameObject.AddComponent<FPCameraShake>();
		shake.shakeDuration = 0.5f;
		camera.gameObject.SetActive(true);
		FPGetCamera getCamera = Make<FPGetCamera>("GetCamera");
		getCamera.anchorSet = Make<tk2dCameraAnchor>("Anchor");
		FPSpawnerView view = Make<FPSpawnerView>("SpawnerView");
		view.arrowPivot = new GameObject("Pivot").transform;
		view.spawnLocation = new GameObject("Location").transform;
		view.spawnLocation.localPosition = new Vector3(1f, 0f, 0f);
		view.spawnLocationDirection = new GameObject("Direction").transform;
		view.spawnLocationDirection.localPosition = new Vector3(0f, 1f, 0f);
		Player.Step();

		Material still = backgrounds[0].GetComponent<SpriteRenderer>().material;
		Material moving = backgrounds[1].GetComponent<SpriteRenderer>().material;
		Assert.Equal(Color.red, Player.MaterialColor(still, "_ColorTop"));
		// The still background's middle colour equals its top, red.
		Assert.Equal(Color.red, Player.MaterialColor(still, "_ColorMiddle"));
		Assert.Equal(green, Player.MaterialColor(moving, "_ColorTop"));
		Assert.Equal(blue, Player.MaterialColor(moving, "_ColorBottom"));
		Assert.Equal(30f, Player.MaterialFloat(still, "_RotationDegrees"));
		Assert.Equal(0.8f + Time.time, Player.MaterialFloat(moving, "_Range"), 4);
		Assert.NotEqual(new Vector3(1f, 2f, -10f), camera.transform.position);
		// While shaking, the camera moves off its start but stays within 0.05 of it.
		Assert.True(Vector3.Distance(new Vector3(1f, 2f, -10f), camera.transform.position) <= 0.05f);
		Assert.Same(camera, getCamera.anchorSet.AnchorCamera);
		// Direction (0, 1) minus location (1, 0) is (-1, 1), whose angle is 135 degrees, so the
		// pivot turns to z 135.
		Assert.Equal(new Vector3(0f, 0f, 135f), view.arrowPivot.localEulerAngles);

		Player.Run(0.3f);
		// The still background keeps _Range at its range of 1.
		Assert.Equal(1f, Player.MaterialFloat(still, "_Range"));
		Assert.Equal(0.8f + Time.time, Player.MaterialFloat(moving, "_Range"), 4);
		// Once shakeDuration reaches 0, the camera is back exactly at its starting position.
		Assert.Equal(new Vector3(1f, 2f, -10f), camera.transform.position);
		Assert.Equal(0f, shake.shakeDuration);
		Player.Run(0.2f);
		Assert.InRange(Player.MaterialFloat(moving, "_Range"), 0.8f, 1.2f);
		AssertNoErrors();
	}

	[Fact]
	public void MenuDecorationsDropSwayRespawnShowCoinsAndMakePoolsOnce() {
		Boot();
		new GameObject("Scripts") { tag = "Scripts" };
		new GameObject("Balls").AddComponent<PathologicalGames.SpawnPool>();
		GameObject poolsPrefab = Player.Prefab("Pools");
		poolsPrefab.tag = "Pools";
		// Two managers share one prefab, and the Pools check below shows it is made only once.
		for (int i = 0; i < 2; i++) {
			Make<FPPoolsManager>("PoolsManager").poolsPrefab = poolsPrefab;
		}
		FPGetGlobalCoins coins = Make<tk2dTextMesh>("Coins").gameObject.AddComponent<FPGetGlobalCoins>();
		FPSelectLevelBallTimer timer = Inactive<FPSelectLevelBallTimer>("BallTimer");
		// All three bodies start kinematic, and the timer releases them one at a time.
		timer.spritesBody = new System.Collections.Generic.List<Rigidbody2D>();
		for (int i = 0; i < 3; i++) {
			timer.spritesBody.Add(Make<Rigidbody2D>("Body" + i));
			timer.spritesBody[i].isKinematic = true;
		}
		timer.gameObject.SetActive(true);

		FPSpawnBalls spawner = Inactive<FPSpawnBalls>("Spawner");
		spawner.transformPrefabBall = Player.Prefab("Ball").AddComponent<Rigidbody2D>().transform;
		spawner.transformSpawnLocation = new GameObject("Location").transform;
		spawner.transformSpawnDirection = new GameObject("Direction").transform;
		spawner.transformSpawnDirection.position = new Vector3(0f, -1f, 0f);
		spawner.maskProgress = Make<FPMaskProgress>("Mask");
		spawner.maxSpawn = 3;
		new GameObject("SpawnerExit").transform.parent = new GameObject("SpawnerPivot") { transform = { parent = spawner.transform } }.transform;
		FPMainMenuSpawner menuSpawner = spawner.gameObject.AddComponent<FPMainMenuSpawner>();
		menuSpawner.oSprite = new GameObject("Sprite");
		// With timeLeft 1, spawning has not begun 0.8 s later but has after four more seconds.
		menuSpawner.timeLeft = 1f;
		spawner.gameObject.SetActive(true);
		Player.Step();

		Assert.Single(GameObject.FindGameObjectsWithTag("Pools"));
		Assert.Equal("0", coins.GetComponent<tk2dTextMesh>().text);
		FPProgressManager.singleton.SaveCoins(25);
		// Load refreshes the coin text, so the saved 25 shows without another frame.
		FPProgressManager.Load();
		Assert.Equal("25", coins.GetComponent<tk2dTextMesh>().text);
		Player.Step();
		// After one more frame the first body falls, 0.1 s later the second, and the third is
		// still held.
		Assert.Equal(new[] { false, true, true }, timer.spritesBody.Select(body => body.isKinematic));
		Player.Run(0.1f);
		Assert.Equal(new[] { false, false, true }, timer.spritesBody.Select(body => body.isKinematic));

		Player.Run(0.8f);
		Assert.False(spawner.shouldSpawn);
		Assert.Empty(spawner.transformSpawnLocation.Cast<Transform>());
		// The sprite sways on x between -0.4 and 0.4: PingPong over 0.8, shifted down by 0.4.
		Assert.Equal(Mathf.PingPong(Time.time, 0.8f) - 0.4f, menuSpawner.oSprite.transform.position.x, 4);
		Player.Run(4f);
		Assert.True(spawner.shouldSpawn);
		// More than 3 × maxSpawn children means the spawner has refilled past a single batch of 3.
		Assert.True(spawner.transformSpawnLocation.Cast<Transform>().Count() > 3 * spawner.maxSpawn);
		Assert.Equal(Mathf.PingPong(Time.time, 0.8f) - 0.4f, menuSpawner.oSprite.transform.position.x, 4);
		AssertNoErrors();
	}
}
