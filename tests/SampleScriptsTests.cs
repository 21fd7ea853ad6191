/*
 * Drives small sample scripts with simulated presses, keys, axes and frames, then checks what they
 * did: the exit button, the monster that swaps touched objects for enemies, bullet flight and
 * lifetime, keyboard axes feeding a joystick, coin keys and the next-scene label. Scene() reads
 * the active scene's name so that scene loads can be asserted.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SampleScriptsTests : GameTest {
	static string Scene() {
		return SceneManager.GetActiveScene().name;
	}

	[Fact]
	public void ExitButtonLoadsTheMenuOnAnyReleaseOnlyWhileEnabled() {
		ExitButton exit = Make<ExitButton>("Exit");
		// The EasyButton covers the press point, and the menu must load on its release only while
		// the ExitButton is enabled.
		Make<EasyButton>("Button").rect = new Rect(0f, 0f, 100f, 100f);
		exit.enabled = false;
		// A second ExitButton is destroyed before the first frame, and the press must still work
		// with it gone.
		Object.Destroy(Make<ExitButton>("Gone").gameObject);
		Player.Step();
		Press(50f, 50f);
		Assert.NotEqual("StartMenu", Scene());

		exit.enabled = true;
		Press(50f, 50f);
		Assert.Equal("StartMenu", Scene());
	}

	[Fact]
	public void MonsterSwapsATouchedObjectForOneEnemyAtTheTop() {
		Make<Camera>("Camera", "MainCamera");
		GameObject target = Make<CircleCollider2D>("Target").gameObject;
		Monster monster = Make<Monster>("Monster");
		monster.enemy = Player.Prefab("Enemy");
		// A press at (5, 5) hits nothing, so the target stays and no enemy is made.
		Press(5f, 5f);
		Assert.True(target != null);
		Assert.Null(GameObject.Find("Enemy(Clone)"));

		// The press at (320, 480) hits the target: it is destroyed and exactly one clone appears,
		// at y 5 with x within ±3.34.
		Press(320f, 480f);
		Assert.True(target == null);
		Transform enemy = Assert.Single(Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>(), t => t.name == "Enemy(Clone)");
		Assert.Equal(5f, enemy.position.y, 3);
		Assert.InRange(enemy.position.x, -3.34f, 3.34f);

		GameObject second = Make<CircleCollider2D>("Second").gameObject;
		// While Monster is disabled a press does nothing; once it is enabled again, the second
		// target is swapped and there are two clones in all.
		monster.enabled = false;
		Press(320f, 480f);
		Assert.True(second != null);
		monster.enabled = true;
		Press(320f, 480f);
		Assert.True(second == null);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Enemy(Clone)"));
		AssertNoErrors();
	}

	[Fact]
	public void BulletFliesAlongZThenExpiresAfterTwoRealSeconds() {
		Transform bullet = Make<Bullet>("Bullet").transform;
		Player.Run(1f);
		// After one second the bullet sits at z 0.8, so it moves 0.8 units a second along z.
		Assert.Equal(0.8f, bullet.position.z, 2);

		// With timeScale 0 the bullet stops moving, but its lifetime keeps running: 1 + 0.9 s
		// keeps it alive, and 0.2 s more passes 2 s and destroys it.
		Time.timeScale = 0f;
		Player.Run(0.9f);
		Assert.True(bullet != null);
		Assert.Equal(0.8f, bullet.position.z, 2);
		Player.Run(0.2f);
		Assert.True(bullet == null);
	}

	[Fact]
	public void ManualControlFeedsTheKeyboardAxesOnlyInTheWindowsPlayer() {
		EasyJoystick joystick = Make<EasyJoystick>("Joystick");
		Make<ManualControl>("Control").Joystick = joystick;
		Player.axes["Horizontal"] = 0.5f;
		Player.axes["Vertical"] = -0.25f;
		// Outside WindowsPlayer the joystick stays visible and gets no axis input.
		Player.Step();
		Assert.True(joystick.visible);
		Assert.Equal(Vector2.zero, joystick.JoystickAxis);

		// On WindowsPlayer the joystick is hidden and JoystickAxis copies the Horizontal and
		// Vertical axes on every frame.
		Player.platform = RuntimePlatform.WindowsPlayer;
		Player.Step();
		Assert.False(joystick.visible);
		Assert.Equal(new Vector2(0.5f, -0.25f), joystick.JoystickAxis);
		Player.axes["Horizontal"] = -1f;
		Player.Step();
		Assert.Equal(new Vector2(-1f, -0.25f), joystick.JoystickAxis);
	}

	[Fact]
	public void CoinKeysAddAndTakeTenAndLogTheTotal() {
		Make<test>("Coins");
		Player.keys.Add("z");
		Player.Step();
		Player.keys.Add("x");
		Player.Step();
		// The log reads 20 then 10: z added ten to a total of 10, and x took ten back.
		Assert.Equal(new[] { "20", "10" }, Player.log.Select(line => line.message));
	}

	[Fact]
	public void GoToNextShowsTheSceneAndSpaceLoadsTheNextInTheBuildList() {
		// StartMenu is loaded first so the label has a known scene name to show.
		SceneManager.LoadScene("StartMenu");
		Player.Step();
		tk2dTextMesh label = Make<tk2dTextMesh>("Label");
		label.gameObject.AddComponent<GoToNext>();
		Player.Step();
		Assert.Equal("StartMenu", label.text);

		Player.keys.Add("space");
		Player.Step();
		Assert.Equal("Level01", Scene());
	}
}
