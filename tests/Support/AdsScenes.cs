using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Priretro.Ads;

/// <summary>
/// What the ad and settings tests share: scene builders, a relaunch, the ad listeners' record.
/// </summary>
public static class AdsScenes {
	/// <summary>
	/// Builds what a scene holds each time one loads; the boot scene gets the splash and the
	/// singletons, as at the first start.
	/// </summary>
	public static void OnLoad(Action<string> build) {
		SceneManager.sceneLoaded += (scene, mode) => {
			if (scene.name == "MainLoading") {
				BootScene();
			}
			build(scene.name);
		};
	}

	public static void BootScene() {
		new GameObject("SingletonEnsure").AddComponent<SingletonEnsure>();
		new GameObject("FPMainLoading").AddComponent<FPMainLoading>();
	}

	/// <summary>
	/// Every interstitial state the controller passes on, as "state tag".
	/// </summary>
	public static List<string> Interstitials() {
		List<string> states = new List<string>();
		AdsController.instance.setInterstitialListener((state, tag) => states.Add(state + " " + tag));
		return states;
	}

	public static T Add<T>(this Component on) where T : Component {
		return on.gameObject.AddComponent<T>();
	}
}
