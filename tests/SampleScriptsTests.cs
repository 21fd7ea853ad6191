using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SampleScriptsTests : GameTest {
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
