// Stand-in for HOTween (Holoville.HOTween): a small working tweener, only the members the scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween {

	public enum UpdateType {
		Update,
		LateUpdate,
		FixedUpdate,
		TimeScaleIndependentUpdate,
	}

	public enum EaseType {
		Linear,
	}

	public interface IHOTweenComponent {
		void Restart ();
		void Play ();
	}

	public class TweenParms {

		internal List<string> propNames = new List<string>();
		internal List<object> endValues = new List<object>();
		internal bool hasUpdateType;
		internal UpdateType updateType;
		internal string id;

		public TweenParms Prop (string propName, object endValue) {
			propNames.Add(propName);
			endValues.Add(endValue);
			return this;
		}

		public TweenParms UpdateType (UpdateType updateType) {
			hasUpdateType = true;
			this.updateType = updateType;
			return this;
		}

		/// <summary>
		/// A tween with an id is kept when done, so that it can be found and restarted.
		/// </summary>
		public TweenParms Id (string id) {
			this.id = id;
			return this;
		}
	}

	public static class HOTween {

		/// <summary>
		/// The update type of tweens that do not set one.
		/// </summary>
		public static UpdateType defUpdateType;

		static List<Tweener> tweens = new List<Tweener>();
		static TweenDriver driver;

		public static Tweener To (object target, float duration, TweenParms parms) {
			UpdateType updateType = parms.hasUpdateType ? parms.updateType : defUpdateType;
			Tweener tweener = new Tweener(target, duration, updateType, parms.id, false, 0);
			for (int i = 0; i < parms.propNames.Count; i++) {
				tweener.AddProp(parms.propNames[i], parms.endValues[i]);
			}
			Add(tweener);
			return tweener;
		}

		public static Tweener To (object target, float duration, string propName, object endValue) {
			return To(target, duration, propName, endValue, false, EaseType.Linear, 0);
		}

		public static Tweener To (object target, float duration, string propName, object endValue, bool isRelative, EaseType easeType, float delay) {
			Tweener tweener = new Tweener(target, duration, defUpdateType, null, isRelative, delay);
			tweener.AddProp(propName, endValue);
			Add(tweener);
			return tweener;
		}

		/// <summary>
		/// The running and kept tweens with this id; there are no nested tweens.
		/// </summary>
		public static List<IHOTweenComponent> GetTweensById (string id, bool includeNested) {
			List<IHOTweenComponent> found = new List<IHOTweenComponent>();
			foreach (Tweener tweener in tweens) {
				if (tweener.id == id && !tweener.IsTargetDestroyed()) {
					found.Add(tweener);
				}
			}
			return found;
		}

		internal static void Add (Tweener tweener) {
			if (!tweens.Contains(tweener)) {
				tweens.Add(tweener);
			}
			if (driver == null) {
				GameObject go = new GameObject("HOTween");
				Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<TweenDriver>();
			}
		}

		/// <summary>
		/// Advances the tweens of one update type; drops finished tweens without an id and tweens
		/// whose target was destroyed.
		/// </summary>
		internal static void Advance (UpdateType updateType, float deltaTime) {
			foreach (Tweener tweener in tweens.ToArray()) {
				if (tweener.IsTargetDestroyed()) {
					tweens.Remove(tweener);
				} else if (tweener.updateType == updateType && !tweener.complete) {
					tweener.Advance(deltaTime);
					if (tweener.complete && tweener.id == null) {
						tweens.Remove(tweener);
					}
				}
			}
		}
	}
}
