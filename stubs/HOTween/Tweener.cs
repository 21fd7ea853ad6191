// Stand-in for HOTween's tweener and its driver (Holoville.HOTween): moves fields or properties linearly over time.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {

	public class Tweener : IHOTweenComponent {

		internal object target;
		internal float duration;
		internal UpdateType updateType;
		internal string id;
		internal bool isRelative;
		internal float delay;
		internal bool complete;

		List<MemberInfo> members = new List<MemberInfo>();
		List<object> endValues = new List<object>();
		List<object> startValues;
		float elapsed;

		internal Tweener (object target, float duration, UpdateType updateType, string id, bool isRelative, float delay) {
			this.target = target;
			this.duration = duration;
			this.updateType = updateType;
			this.id = id;
			this.isRelative = isRelative;
			this.delay = delay;
		}

		/// <summary>
		/// Puts the target back to the start value and plays from the beginning.
		/// </summary>
		public void Restart () {
			if (startValues != null) {
				for (int i = 0; i < members.Count; i++) {
					SetValue(members[i], startValues[i]);
				}
			}
			elapsed = 0;
			complete = false;
			HOTween.Add(this);
		}

		public void Play () {
			if (!complete) {
				HOTween.Add(this);
			}
		}

		internal void AddProp (string propName, object endValue) {
			MemberInfo member = FindMember(target.GetType(), propName);
			if (member == null) {
				Debug.LogWarning("HOTween: " + target.GetType().Name + " has no field or property " + propName);
				return;
			}
			members.Add(member);
			endValues.Add(endValue);
		}

		internal bool IsTargetDestroyed () {
			Object unityObject = target as Object;
			return target is Object && unityObject == null;
		}

		internal void Advance (float deltaTime) {
			elapsed += deltaTime;
			if (elapsed < delay) {
				return;
			}
			if (startValues == null) {
				startValues = new List<object>();
				foreach (MemberInfo member in members) {
					startValues.Add(GetValue(member));
				}
			}
			// Progress runs linearly here, whereas HOTween shapes it with the tween's ease type.
			float t = duration > 0 ? (elapsed - delay) / duration : 1;
			if (t >= 1) {
				t = 1;
				complete = true;
			}
			for (int i = 0; i < members.Count; i++) {
				object end = isRelative ? Add(startValues[i], endValues[i]) : endValues[i];
				SetValue(members[i], Lerp(startValues[i], end, t));
			}
		}

		static MemberInfo FindMember (System.Type type, string name) {
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			for (System.Type t = type; t != null; t = t.BaseType) {
				PropertyInfo property = t.GetProperty(name, flags);
				if (property != null) {
					return property;
				}
				FieldInfo field = t.GetField(name, flags);
				if (field != null) {
					return field;
				}
			}
			return null;
		}

		object GetValue (MemberInfo member) {
			if (member is PropertyInfo) {
				return ((PropertyInfo)member).GetValue(target);
			}
			return ((FieldInfo)member).GetValue(target);
		}

		void SetValue (MemberInfo member, object value) {
			if (member is PropertyInfo) {
				((PropertyInfo)member).SetValue(target, value);
			} else {
				((FieldInfo)member).SetValue(target, value);
			}
		}

		static object Add (object a, object b) {
			if (a is float) {
				return (float)a + System.Convert.ToSingle(b);
			}
			if (a is Vector2) {
				return (Vector2)a + (Vector2)b;
			}
			if (a is Vector3) {
				return (Vector3)a + (Vector3)b;
			}
			Color x = (Color)a;
			Color y = (Color)b;
			return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		/// <summary>
		/// Only float, Vector2, Vector3 and Color are handled. Any other value type reaches the
		/// Color cast and throws InvalidCastException, whereas HOTween has plug-ins for more types
		/// such as int and Quaternion.
		/// </summary>
		static object Lerp (object a, object b, float t) {
			if (a is float) {
				float from = (float)a;
				return from + (System.Convert.ToSingle(b) - from) * t;
			}
			if (a is Vector2) {
				return (Vector2)a + ((Vector2)b - (Vector2)a) * t;
			}
			if (a is Vector3) {
				return Vector3.Lerp((Vector3)a, (Vector3)b, t);
			}
			return Color.Lerp((Color)a, (Color)b, t);
		}
	}

	/// <summary>
	/// The hidden object that advances the tweens each frame.
	/// </summary>
	internal class TweenDriver : MonoBehaviour {

		float lastRealtime;

		void Awake () {
			lastRealtime = Time.realtimeSinceStartup;
		}

		void Update () {
			float realtime = Time.realtimeSinceStartup;
			float realDelta = realtime - lastRealtime;
			lastRealtime = realtime;
			HOTween.Advance(UpdateType.Update, Time.deltaTime);
			HOTween.Advance(UpdateType.TimeScaleIndependentUpdate, realDelta);
		}

		void LateUpdate () {
			HOTween.Advance(UpdateType.LateUpdate, Time.deltaTime);
		}

		void FixedUpdate () {
			HOTween.Advance(UpdateType.FixedUpdate, Time.deltaTime);
		}
	}
}
