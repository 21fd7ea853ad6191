using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelPiecesAndSamplesTests : GameTest {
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

	[Fact]
	public void SampleScriptsReactToButtonsTouchesKeysAndAxes() {
		Camera camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject target = new GameObject("Target");
		target.AddComponent<CircleCollider2D>();
		Monster monster = new GameObject("Monster").AddComponent<Monster>();
		monster.enemy = Player.Prefab("Enemy");
		EasyJoystick joystick = new GameObject("Joystick").AddComponent<EasyJoystick>();
		ManualControl control = new GameObject("Control").AddComponent<ManualControl>();
		control.Joystick = joystick;
		Player.platform = RuntimePlatform.WindowsPlayer;
		Player.axes["Horizontal"] = 0.5f;
		Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();

		Player.pointer = new Vector2(320f, 480f);
		Player.pointerDown = true;
		Player.Step();
		Player.pointerDown = false;
		Player.Run(1f);

		Assert.True(target == null);
		Assert.NotNull(GameObject.Find("Enemy(Clone)"));
		Assert.False(joystick.visible);
		Assert.Equal(new Vector2(0.5f, 0f), joystick.JoystickAxis);
		Assert.InRange(bullet.transform.position.z, 0.8f, 0.83f);
		Player.Run(1.1f);
		Assert.True(bullet == null);

		new GameObject("Exit").AddComponent<ExitButton>();
		EasyButton button = new GameObject("Button").AddComponent<EasyButton>();
		button.rect = new Rect(0f, 0f, 100f, 100f);
		Player.pointer = new Vector2(50f, 50f);
		Player.pointerDown = true;
		Player.Step();
		Player.pointerDown = false;
		Player.Step();
		Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);

		tk2dTextMesh label = new GameObject("Label").AddComponent<tk2dTextMesh>();
		label.gameObject.AddComponent<GoToNext>();
		Player.Step();
		Assert.Equal("StartMenu", label.text);
		Player.keys.Add("space");
		Player.Step();
		Assert.Equal(15, SceneManager.GetActiveScene().buildIndex);
	}
}
