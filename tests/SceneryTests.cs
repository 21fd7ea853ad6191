/*
 * Builds small scenes of level pieces and layout helpers under an inactive root, switches the root
 * on, steps frames, and then checks the positions, angles, scales and velocities the pieces
 * produce. The first test covers force fields, the ceiling freeze, moving tiles, rotation,
 * spinning, following and velocity limits. The second fits sprites, bounds and screen-relative
 * movers to a 320 by 480 screen. At makes the waypoints and anchor points.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest {
	/// <summary>
	/// An inactive scene root, so every piece under it wakes with its fields set.
	/// </summary>
	static Transform Scene() {
		GameObject scene = new GameObject("Scene");
		scene.SetActive(false);
		return scene.transform;
	}

	static Transform At(float x, float y, Transform parent = null) {
		Transform point = new GameObject("Point").transform;
		point.position = new Vector3(x, y, 0f);
		// The position is set before parenting, and the parent setter keeps world position, so a
		// parented point still sits at (x, y).
		point.parent = parent;
		return point;
	}

	[Fact]
	public void LevelPiecesMoveTurnAndHoldBodies() {
		Transform scene = Scene();
		Rigidbody2D ball = Make<Rigidbody2D>("Ball", parent: scene);
		ball.gameObject.AddComponent<CircleCollider2D>();
		ball.gameObject.AddComponent<FPHitCeilingKinematic>();
		FPForceField field = Make<FPForceField>("Field", parent: scene);
		field.velocityVector = new Vector3(3f, 4f, 0f);
		Rigidbody2D held = Make<Rigidbody2D>("Held", parent: scene);
		held.velocity = new Vector2(5f, 5f);
		held.gameObject.AddComponent<FPLimitVel>();
		FPMovingTile moving = Make<FPMovingTile>("Moving", parent: scene);
		moving.wayPoint1 = At(1f, 0f);
		moving.wayPoint2 = At(-1f, 0f);
		moving.movingTile = moving.transform;
		FPMovingTileVel lift = Make<FPMovingTileVel>("Lift", parent: scene);
		lift.wayPoint1 = At(0f, 1f);
		lift.wayPoint2 = At(0f, -1f);
		lift.movingTile = lift.transform;
		lift.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
		FPTileRotate rotating = Make<FPTileRotate>("Rotating", parent: scene);
		rotating.transform.position = new Vector3(1f, 0f, 0f);
		rotating.rotatePoint = At(0f, 0f);
		rotating.rotateSpeed = 90f;
		rotating.gameObject.AddComponent<FPFixRotation>();
		FPRotateObject spinner = Make<FPRotateObject>("Spinner", parent: scene);
		spinner.rpmXYZ = new Vector3(5f, 0f, 10f);
		FPFollowPositionTarget follower = Make<FPFollowPositionTarget>("Follower", parent: scene);
		follower.target = moving.transform;
		FPCollectibleCounterAnimatorHelper arrow = Make<FPCollectibleCounterAnimatorHelper>("Arrow", parent: At(3f, 5f, scene));
		arrow.transform.localPosition = new Vector3(0f, 1f, 0f);
		arrow.moveY = true;
		scene.gameObject.SetActive(true);
		Player.Step();

		// The expected velocity is the field's (3, 4) plus one 0.02 s step of gravity: (3, 4 -
		// 0.1962).
		field.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
		Player.Run(0.04f);
		Assert.Equal(new Vector2(3f, 4f) + new Vector2(0f, -9.81f) * 0.02f, ball.velocity);

		GameObject wall = new GameObject("Wall") { tag = "WallAnimateTop" };
		// Leaving a wall tagged WallAnimateTop freezes the ball: it becomes kinematic with zero
		// velocity.
		ball.SendMessage("OnCollisionExit2D", new Collision2D { transform = wall.transform });
		Assert.True(ball.isKinematic);
		Assert.Equal(Vector2.zero, ball.velocity);

		float left = 0f, right = 0f, low = 0f, high = 0f;
		// 48 frames track the furthest point each mover reaches, and the asserts need both tiles
		// to touch both waypoints: ±1 on x for the tile and ±1 on y for the lift.
		for (int i = 0; i < 48; i++) {
			Player.Step();
			left = System.Math.Min(left, moving.transform.position.x);
			right = System.Math.Max(right, moving.transform.position.x);
			low = System.Math.Min(low, lift.transform.position.y);
			high = System.Math.Max(high, lift.transform.position.y);
		}
		Assert.Equal(1f, right, 2);
		Assert.Equal(-1f, left, 2);
		Assert.Equal(1f, high, 2);
		Assert.Equal(-1f, low, 2);
		// The follower ends exactly on the moving tile it targets.
		Assert.Equal(moving.transform.position, follower.transform.position);
		// Turning about the origin at 90 degrees a second carries the tile from (1, 0) to about
		// (0, 1), while FPFixRotation keeps its own angles at zero.
		Assert.Equal(0f, rotating.transform.position.x, 1);
		Assert.Equal(1f, rotating.transform.position.y, 1);
		Assert.Equal(Vector3.zero, rotating.transform.eulerAngles);
		// 5 rpm is 30 degrees a second, so 30.6 degrees means 1.02 s have passed: 51 frames of
		// 0.02 s (one step, the 0.04 s run, then 48). At 10 rpm the same time gives 61.2 on z.
		Assert.Equal(30.6f, spinner.transform.eulerAngles.x, 2);
		Assert.Equal(61.2f, spinner.transform.eulerAngles.z, 2);
		// FPLimitVel brings the held body's (5, 5) down to zero.
		Assert.Equal(Vector2.zero, held.velocity);
		Assert.Equal(new Vector3(-2f, 6f, 2f), arrow.transform.position);
	}

	[Fact]
	public void LayoutFitsSpritesAndBoundsToTheScreen() {
		Player.screenWidth = 320;
		Player.screenHeight = 480;
		new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
		Transform scene = Scene();
		FPAutoAdjust strip = Make<FPAutoAdjust>("Strip", parent: scene);
		tk2dTiledSprite tiled = strip.gameObject.AddComponent<tk2dTiledSprite>();
		strip.transform.position = new Vector3(5f, 5f, 0f);
		strip.fitWidth = strip.fitHeight = strip.anchorMidScreen = strip.shouldOffsetX = true;
		strip.offsetXPercent = 0.25f;
		FPAutoAdjust panel = Make<FPAutoAdjust>("Panel", parent: scene);
		tk2dSprite plain = panel.gameObject.AddComponent<tk2dSprite>();
		panel.transform.position = new Vector3(5f, 5f, 0f);
		panel.fitWidth = panel.fitHeight = panel.anchorLeftScreen = panel.shouldOffsetY = true;
		panel.offsetYPercent = 0.5f;
		FPBounds bounds = Make<FPBounds>("Bounds", parent: scene);
		bounds.spriteBound = bounds.gameObject.AddComponent<tk2dSprite>();
		bounds.transformBoundsBtm = At(0f, 0f);
		bounds.transformBoundsTop = At(0f, 0f);
		bounds.transformBoundsLeft = At(0f, 0f);
		bounds.transformBoundsRight = At(0f, 0f);
		FPMoveByScreenSize mover = Make<FPMoveByScreenSize>("Mover", parent: scene);
		mover.ignoreX = false;
		mover.posRelativeToScreen = new Vector3(0.5f, 0.25f, 0f);
		mover.transform.position = new Vector3(1f, 2f, 3f);
		scene.gameObject.SetActive(true);
		Player.Step();

		// The tiled strip is resized through dimensions with its scale left at 1, while the plain
		// sprite in the panel is resized through its scale.
		Assert.Equal(new Vector2(675f, 960f), tiled.dimensions);
		Assert.Equal(new Vector3(1f, 1f, 1f), tiled.scale);
		Assert.Equal(new Vector3(160f, 0f, 0f), strip.transform.position);
		Assert.Equal(6.4f, plain.scale.x, 3);
		Assert.Equal(9.6f, plain.scale.y, 3);
		Assert.Equal(new Vector3(-3.2f, 480f, 0f), panel.transform.position);
		// ±5.3 and ±3.7 are half of the fitted 9.6 by 6.4 size plus 0.5, and the top and side
		// bounds are scaled to that size.
		Assert.Equal(new Vector3(0f, -5.3f, 0f), bounds.transformBoundsBtm.position);
		Assert.Equal(new Vector3(0f, 5.3f, 0f), bounds.transformBoundsTop.position);
		Assert.Equal(new Vector3(-3.7f, 0f, 0f), bounds.transformBoundsLeft.position);
		Assert.Equal(new Vector3(3.7f, 0f, 0f), bounds.transformBoundsRight.position);
		Assert.Equal(6.4f, bounds.transformBoundsTop.localScale.x, 3);
		Assert.Equal(9.6f, bounds.transformBoundsLeft.localScale.y, 3);
		// Only x is driven: y and z keep what the transform had, and a later frame writes x again
		// after the transform is zeroed.
		Assert.Equal(new Vector3(320f, 2f, 3f), mover.transform.position);
		mover.transform.position = Vector3.zero;
		Player.Step();
		Assert.Equal(new Vector3(320f, 0f, 0f), mover.transform.position);
	}
}
