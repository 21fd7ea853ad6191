using UnityEngine;
using Priretro.Ads;

/// <summary>
/// Gives a behaviour one live instance, found in the loaded scenes on first use and cached until
/// it is destroyed.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T singleton {
		get {
			// A destroyed instance compares equal to null, so the cache is refreshed after a
			// load that removed it. Returns null while no instance exists.
			if (instance == null) {
				Object[] found = Object.FindObjectsOfType(typeof(T));
				if (found.Length > 0) {
					instance = (T)found[0];
				}
			}

			return instance;
		}
	}
}

/// <summary>
/// Creates the singletons that live for the whole session. Every scene may hold a SingletonEnsure,
/// so whatever already exists is left as it is.
/// </summary>
public static class SingletonMonoBehaviour {

	/// <summary>
	/// Creates each missing singleton on its own object, kept across loads and filled from its
	/// settings file in Resources. Filling runs right after AddComponent, so Awake and OnEnable
	/// see the defaults and Start, on the next frame, sees the settings.
	/// </summary>
	public static void Ensure () {

		FPSceneManager sceneManager = SingletonMonoBehaviour<FPSceneManager>.singleton;
		if (sceneManager == null) {
			sceneManager = Create<FPSceneManager>("FPSceneManager");
		}

		// The overlay FPSceneManager fades in every transition: white, and clear until a fade.
		if (sceneManager.whiteOverlay == null) {
			GameObject overlay = new GameObject("WhiteOverlay");
			Object.DontDestroyOnLoad(overlay);
			sceneManager.whiteOverlay = overlay.AddComponent<tk2dTiledSprite>();
			sceneManager.whiteOverlay.color = new Color(1f, 1f, 1f, 0f);
		}

		if (SingletonMonoBehaviour<FPProgressManager>.singleton == null) {
			Create<FPProgressManager>("FPProgressManager");
		}

		if (AdsController.instance == null) {
			Create<AdsController>("AdsController");
		}
	}

	/// <summary>
	/// The object and the settings file share the component's name.
	/// </summary>
	static T Create<T> (string name) where T : MonoBehaviour {
		GameObject go = new GameObject(name);
		Object.DontDestroyOnLoad(go);

		T component = go.AddComponent<T>();
		JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>(name).text, component);

		return component;
	}
}
