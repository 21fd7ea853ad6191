using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine and an empty save folder for each test.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Relaunch();
	}

	/// <summary>
	/// A new start of the game over the same saves.
	/// </summary>
	protected void Relaunch() {
		Player.Reset();
		Player.echo = false;
		Player.persistentDataPath = saveFolder;
	}

	public void Dispose() {
		Player.Reset();
		if (Directory.Exists(saveFolder)) {
			Directory.Delete(saveFolder, true);
		}
	}

	/// <summary>
	/// What the first scene's SingletonEnsure does, then frames until progress is loaded.
	/// </summary>
	protected static void Boot() {
		new GameObject("SingletonEnsure").AddComponent<SingletonEnsure>();
		for (int i = 0; i < 50 && !FPProgressManager.singleton.isReady; i++) {
			Player.Step();
		}
		Assert.True(FPProgressManager.singleton.isReady);
	}

	protected static T Make<T>(string name, string tag = "Untagged", Transform parent = null) where T : Component {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The pointer at a world point of the tk2d camera's view, held or not, for one frame.
	/// </summary>
	protected static void Point(Vector2 world, bool down) {
		Rect extents = tk2dCamera.Instance.ScreenExtents;
		Player.pointer = new Vector2((world.x - extents.x) * 100f, (world.y - extents.y) * 100f);
		Player.pointerDown = down;
		Player.Step();
	}

	/// <summary>
	/// A press and release at a world point of the tk2d camera's view.
	/// </summary>
	protected static void Tap(Vector2 world) {
		Point(world, true);
		Point(world, false);
	}

	/// <summary>
	/// A press and release at a screen point, in pixels.
	/// </summary>
	protected static void Press(float x, float y) {
		Player.pointer = new Vector2(x, y);
		Player.pointerDown = true;
		Player.Step();
		Player.pointerDown = false;
		Player.Step();
	}

	/// <summary>
	/// A press at the screen's centre that moves sideways by dx pixels, then lifts.
	/// </summary>
	protected static void Swipe(float dx) {
		Player.pointer = new Vector2(320, 480);
		Player.pointerDown = true;
		Player.Step();
		Player.pointer = new Vector2(320 + dx, 480);
		Player.Step();
		Player.pointerDown = false;
		Player.Step();
	}

	protected static void AssertNoErrors() {
		string[] errors = Player.log.Where(line => line.type == "Error" || line.type == "Exception").Select(line => line.message).ToArray();
		Assert.True(errors.Length == 0, string.Join("\n", errors));
	}

	protected static bool Logged(string text) {
		return Player.log.Any(line => line.message.Contains(text));
	}
}
