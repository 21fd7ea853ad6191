// Stand-in for the Flurry analytics wrapper (TORVONO): a cross-scene singleton that writes events to the log.
using System.Collections.Generic;
using UnityEngine;

namespace TORVONO {

	/// <summary>
	/// The instance is made on first use on a new GameObject kept across scene loads, and made
	/// again once the kept one has been destroyed.
	/// </summary>
	public class SingletonCrossSceneAutoCreate<T> : MonoBehaviour where T : MonoBehaviour {

		static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}

	public class FlurryAnalytics : SingletonCrossSceneAutoCreate<FlurryAnalytics> {

		public void LogEvent (string eventName) {
			Debug.Log("FlurryAnalytics LogEvent " + eventName);
		}

		public void LogEvent (string eventName, bool timed) {
			Debug.Log("FlurryAnalytics LogEvent " + eventName + (timed ? " (timed)" : string.Empty));
		}

		public void EndTimedEvent (string eventName, Dictionary<string, string> parameters = null) {
			Debug.Log("FlurryAnalytics EndTimedEvent " + eventName);
		}
	}
}
