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
	/// A press and release at a world point of the tk2d camera's view.
	/// </summary>
	protected static void Tap(Vector2 world) {
		Rect extents = tk2dCamera.Instance.ScreenExtents;
		Player.pointer = new Vector2((world.x - extents.x) * 100f, (world.y - extents.y) * 100f);
		Player.pointerDown = true;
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
