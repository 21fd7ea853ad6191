using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Priretro.Ads;

/// <summary>
/// The start: plays the first scene of the build list as the engine would. It makes that scene's
/// boot objects, runs frames until the splash has loaded Main, then quits, which prints the profile.
/// </summary>
public static class Program {

	// Ten seconds of 20 ms frames; the splash holds for one second.
	const int frameCap = 500;

	public static int Main () {
		Console.WriteLine("host: playing " + SceneManager.GetActiveScene().name);

		// The boot scene's objects. SingletonEnsure wakes inside AddComponent and makes the
		// singletons; the app manager is kept across loads so it is still there to print the
		// profile when the player quits.
		new GameObject("SingletonEnsure").AddComponent<SingletonEnsure>();
		GameObject appManager = new GameObject("FPAppManager");
		appManager.AddComponent<FPAppManager>();
		UnityEngine.Object.DontDestroyOnLoad(appManager);
		new GameObject("FPMainLoading").AddComponent<FPMainLoading>();

		FPSceneManager sceneManager = FPSceneManager.singleton;
		Console.WriteLine("host: singletons made: FPSceneManager (" + sceneManager.levelOrders.Count + " levels, "
			+ sceneManager.groupDatas.Count + " groups), FPProgressManager ("
			+ FPProgressManager.singleton.supportedLanguages.Count + " languages), AdsController ("
			+ (AdsController.instance != null ? AdsController.instance.HeyzapID : "missing") + ")");

		bool progressLoaded = false;
		int frame = 0;
		while (SceneManager.GetActiveScene().name != "Main") {
			if (frame >= frameCap) {
				Console.WriteLine("host: Main was not loaded after " + frameCap + " frames; the active scene is "
					+ SceneManager.GetActiveScene().name);
				StandIn.Player.Quit();
				return 1;
			}

			StandIn.Player.Step();
			frame++;

			if (!progressLoaded && FPProgressManager.singleton != null && FPProgressManager.singleton.isReady) {
				progressLoaded = true;
				Console.WriteLine("host: progress loaded: session " + FPProgressManager.singleton.sessionCount
					+ ", " + FPProgressManager.GetTotalStarsEarned() + " stars, " + FPProgressManager.singleton.totalCoins + " coins");
			}
		}

		Console.WriteLine("host: Main loaded after " + frame + " frames");

		StandIn.Player.Quit();
		return 0;
	}
}
