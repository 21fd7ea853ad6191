// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour and the plain asset types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		/// <summary>
		/// Only references are compared, so a destroyed object is not Equal to null here even
		/// though == treats it as null. Unity's Equals treats the two cases alike.
		/// </summary>
		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}

		/// <summary>
		/// Takes effect at the end of the frame, as in the engine.
		/// </summary>
		public static void Destroy(Object obj) {
			if (IsNull(obj)) {
				return;
			}
			if (obj is GameObject || obj is Component) {
				Engine.pendingDestroy.Add(obj);
			} else {
				obj.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) {
				go.Root().dontDestroy = true;
			}
		}

		public static Object Instantiate(Object original) {
			return Engine.Clone(original, null);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Engine.Clone(original, null);
		}

		/// <summary>
		/// The rotation argument is ignored, so the copy keeps the original's rotation, while Unity
		/// applies the given one.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position);
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects()) {
				if (type.IsInstanceOfType(go)) {
					found.Add(go);
				}
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c) && !c.destroyed) {
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool dontDestroy;
		internal bool isAsset;
		internal bool building;
		readonly Transform ownTransform;

		/// <summary>
		/// Any string is accepted here, whereas Unity throws when a tag that is not defined in the
		/// project is assigned or searched for.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			ownTransform = new Transform();
			ownTransform.go = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Active, not destroyed, and in a scene rather than in a prefab or a copy being built.
		/// </summary>
		internal bool live {
			get {
				GameObject root = Root();
				return !destroyed && activeInHierarchy && !root.isAsset && !root.building;
			}
		}

		internal GameObject Root() {
			Transform t = transform;
			while (t.parent != null) {
				t = t.parent;
			}
			return t.gameObject;
		}

		internal IEnumerable<GameObject> SelfAndDescendants() {
			yield return this;
			foreach (Transform child in transform.children.ToList()) {
				foreach (GameObject go in child.gameObject.SelfAndDescendants()) {
					yield return go;
				}
			}
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			List<GameObject> tree = SelfAndDescendants().ToList();
			List<bool> wasLive = tree.Select(go => go.live).ToList();
			active = value;
			for (int i = 0; i < tree.Count; i++) {
				bool isLive = tree[i].live;
				if (isLive && !wasLive[i]) {
					Engine.BecameLive(tree[i]);
				} else if (!isLive && wasLive[i]) {
					Engine.BecameNotLive(tree[i]);
				}
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			Engine.FillSerializedCollections(c);
			c.go = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && live) {
				Engine.Wake(b);
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			foreach (GameObject go in SelfAndDescendants()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					if (c is T && !c.destroyed) {
						found.Add((T)(object)c);
					}
				}
			}
			return found.ToArray();
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		/// <summary>
		/// Calls the method on every script of this object, private ones included.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			// Scripts receive the message even while their object is inactive, unlike Unity, which
			// sends no messages to inactive objects.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				if (b.destroyed) {
					continue;
				}
				if (Engine.CallWith(b, methodName, value)) {
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name) {
			// Only a whole name matches here, whereas Unity also accepts a path with slashes to
			// reach a child.
			return Engine.LiveObjects().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.LiveObjects().FirstOrDefault(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.LiveObjects().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public override string name {
			get { return go.name; }
			set { go.name = value; }
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b == null || go == null || !go.live) {
					return;
				}
				if (value) {
					Engine.Wake(b);
				} else {
					Engine.Call(b, "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Runs to the first yield at once; the rest is resumed by the engine's frames.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (go == null || !go.live) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, at = Engine.time + time, repeatRate = 0f });
		}

		/// <summary>
		/// A repeat rate of 0 gives a single call here, whereas Unity throws when the repeat rate
		/// is not above a small minimum.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, at = Engine.time + time, repeatRate = repeatRate });
		}
	}

	public class ScriptableObject : Object {
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class AudioClip : Object {
		internal AudioClip(string name) {
			this.name = name;
		}
	}

	public class Material : Object {
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		Material ownMaterial;

		public Material material {
			get {
				if (ownMaterial == null) {
					ownMaterial = new Material();
				}
				return ownMaterial;
			}
		}
	}

	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		int readyFrame;
		double readyTime;
		Coroutine waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready {
			get {
				return !done && Engine.frameCount >= readyFrame && Engine.time >= readyTime - 1e-6 && (waitingFor == null || waitingFor.done);
			}
		}

		internal void Advance() {
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) {
				done = true;
				return;
			}
			object yielded = routine.Current;
			readyFrame = Engine.frameCount + 1;
			readyTime = 0;
			waitingFor = null;
			// Any other yielded value resumes on the next frame's coroutine pass, so Unity yield
			// instructions not listed here, such as WaitForFixedUpdate, get no timing of their
			// own.
			if (yielded is WaitForSeconds) {
				readyTime = Engine.time + ((WaitForSeconds)yielded).seconds;
			} else if (yielded is Coroutine) {
				waitingFor = (Coroutine)yielded;
			} else if (yielded is IEnumerator) {
				waitingFor = owner.StartCoroutine((IEnumerator)yielded);
			}
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
