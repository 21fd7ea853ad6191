using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneryTests : GameTest {
	static T Inactive<T>(string name, Vector3 position) where T : Component {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	[Fact]
	public void LevelPiecesMoveTilesAndSetBallVelocities() {
		Rigidbody2D ball = new GameObject("Ball").AddComponent<Rigidbody2D>();
		ball.gameObject.AddComponent<CircleCollider2D>();
		FPForceField field = new GameObject("Field").AddComponent<FPForceField>();
		field.velocityVector = new Vector3(3f, 4f, 0f);
		FPHitCeilingKinematic ceiling = ball.gameObject.AddComponent<FPHitCeilingKinematic>();
		FPMovingTile moving = Inactive<FPMovingTile>("Moving", Vector3.zero);
		moving.wayPoint1 = new GameObject("A") { transform = { position = new Vector3(1f, 0f, 0f) } }.transform;
		moving.wayPoint2 = new GameObject("B") { transform = { position = new Vector3(-1f, 0f, 0f) } }.transform;
		moving.movingTile = moving.transform;
		moving.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		moving.gameObject.SetActive(true);
		FPTileRotate rotating = Inactive<FPTileRotate>("Rotating", new Vector3(1f, 0f, 0f));
		rotating.rotatePoint = new GameObject("Pivot").transform;
		rotating.rotateSpeed = 90f;
		rotating.gameObject.SetActive(true);
		Player.Step();

		field.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
		Player.Run(0.04f);
		Assert.Equal(new Vector2(3f, 4f) + new Vector2(0f, -9.81f) * 0.02f, ball.velocity);

		GameObject wall = new GameObject("Wall") { tag = "WallAnimateTop" };
		ball.SendMessage("OnCollisionExit2D", new Collision2D { transform = wall.transform });
		Assert.True(ball.isKinematic);
		Assert.Equal(Vector2.zero, ball.velocity);

		float left = 0f, right = 0f;
		for (int i = 0; i < 48; i++) {
			Player.Step();
			left = System.Math.Min(left, moving.transform.position.x);
			right = System.Math.Max(right, moving.transform.position.x);
		}
		Assert.Equal(1f, right, 2);
		Assert.Equal(-1f, left, 2);
		Assert.Equal(0f, rotating.transform.position.x, 1);
		Assert.Equal(1f, rotating.transform.position.y, 1);
	}

	[Fact]
	public void LayoutFitsSpritesAndBoundsToTheScreen() {
		new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
		FPAutoAdjust adjust = Inactive<FPAutoAdjust>("Strip", Vector3.zero);
		tk2dSprite strip = adjust.gameObject.AddComponent<tk2dSprite>();
		adjust.fitWidth = true;
		adjust.shouldOffsetX = true;
		adjust.offsetXPercent = 0.25f;
		adjust.gameObject.SetActive(true);
		FPBounds bounds = Inactive<FPBounds>("Bounds", Vector3.zero);
		bounds.spriteBound = bounds.gameObject.AddComponent<tk2dSprite>();
		bounds.transformBoundsBtm = new GameObject("Bottom").transform;
		bounds.transformBoundsTop = new GameObject("Top").transform;
		bounds.transformBoundsLeft = new GameObject("Left").transform;
		bounds.transformBoundsRight = new GameObject("Right").transform;
		bounds.gameObject.SetActive(true);
		Player.Step();

		Assert.Equal(6.4f, strip.scale.x, 3);
		Assert.Equal(160f, adjust.transform.position.x, 3);
		Assert.Equal(new Vector3(0f, -5.3f, 0f), bounds.transformBoundsBtm.position);
		Assert.Equal(new Vector3(3.7f, 0f, 0f), bounds.transformBoundsRight.position);
		Assert.Equal(6.4f, bounds.transformBoundsTop.localScale.x, 3);
		Assert.Equal(9.6f, bounds.transformBoundsLeft.localScale.y, 3);
	}
}
