// Stand-in for the Unity engine's core: the objects in play, the script life cycle, coroutines, invokes, copies, scene loads and the build settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	internal static class Engine {
		internal class PendingInvoke {
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
			internal float repeatRate;
		}

		internal class BuildSettings {
			public List<string> scenes = new List<string>();
			public Dictionary<string, int> layers = new Dictionary<string, int>();
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static List<int> pendingLoads = new List<int>();
		internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		internal static int activeScene;

		internal static double time;
		internal static double realtime;
		internal static float deltaTime;
		internal static int frameCount;
		internal static double fixedTimeLeft;

		internal static bool pointerWentDown;
		internal static bool pointerWentUp;
		internal static bool pointerWasDown;
		internal static HashSet<string> keysWentDown = new HashSet<string>();
		internal static HashSet<string> keysWereDown = new HashSet<string>();

		static BuildSettings settings;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static BuildSettings Settings {
			get {
				if (settings == null) {
					string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "ProjectSettings.json");
					// Scenes and layers come from a JSON file beside the program. With no file,
					// both are empty and every scene name is unknown.
					settings = File.Exists(file) ? JsonConvert.DeserializeObject<BuildSettings>(File.ReadAllText(file)) : new BuildSettings();
				}
				return settings;
			}
		}

		internal static int SceneIndex(string name) {
			int index = Settings.scenes.IndexOf(name);
			if (index < 0) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			}
			return index;
		}

		internal static Scene SceneAt(int index) {
			Scene scene = new Scene();
			scene.buildIndex = index;
			scene.name = index >= 0 && index < Settings.scenes.Count ? Settings.scenes[index] : string.Empty;
			return scene;
		}

		internal static List<GameObject> LiveObjects() {
			return objects.Where(go => go.live).ToList();
		}

		static List<MonoBehaviour> LiveBehaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects()) {
				list.AddRange(go.components.OfType<MonoBehaviour>());
			}
			return list;
		}

		static bool Running(MonoBehaviour b) {
			return !b.destroyed && b.enabled && b.started && b.go.live;
		}

		/// <summary>
		/// The named method of the script's class or of a base class, private ones included.
		/// </summary>
		static MethodInfo Find(Type type, string name, int parameterCount) {
			string key = type.FullName + ":" + name + ":" + parameterCount;
			MethodInfo method;
			if (methods.TryGetValue(key, out method)) {
				return method;
			}
			for (Type t = type; t != null && method == null; t = t.BaseType) {
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
			}
			methods[key] = method;
			return method;
		}

		static object Invoke(MonoBehaviour b, MethodInfo method, object[] arguments) {
			try {
				return method.Invoke(b, arguments);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return null;
		}

		internal static void Call(MonoBehaviour b, string name) {
			// A message method that returns an IEnumerator is run as a coroutine whatever its
			// name. Unity allows this only for Start and some event messages and reports an error
			// for Update.
			MethodInfo method = Find(b.GetType(), name, 0);
			if (method == null) {
				return;
			}
			IEnumerator routine = Invoke(b, method, null) as IEnumerator;
			if (routine != null) {
				b.StartCoroutine(routine);
			}
		}

		/// <summary>
		/// A message with a value goes to a one-parameter method that takes it, else to one with
		/// none. Returns whether a method was found.
		/// </summary>
		internal static bool CallWith(MonoBehaviour b, string name, object value) {
			MethodInfo withValue = Find(b.GetType(), name, 1);
			if (withValue != null && (value == null ? !withValue.GetParameters()[0].ParameterType.IsValueType : withValue.GetParameters()[0].ParameterType.IsInstanceOfType(value))) {
				Invoke(b, withValue, new object[] { value });
				return true;
			}
			MethodInfo without = Find(b.GetType(), name, 0);
			if (without != null) {
				Invoke(b, without, null);
				return true;
			}
			return false;
		}

		internal static void Wake(MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.go.live) {
				Call(b, "OnEnable");
			}
		}

		internal static void BecameLive(GameObject go) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				if (go.live) {
					Wake(b);
				}
			}
		}

		internal static void BecameNotLive(GameObject go) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				if (b.awoken && b.enabled) {
					Call(b, "OnDisable");
				}
				StopCoroutines(b);
			}
		}

		static void StopCoroutines(MonoBehaviour b) {
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)b)) {
				c.done = true;
			}
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToList()) {
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components.ToList()) {
					DestroyComponent(c, go.live);
				}
				if (go.transform.parent != null) {
					go.transform.parent = null;
				}
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component component = (Component)obj;
			DestroyComponent(component, component.go.live);
			component.go.components.Remove(component);
		}

		static void DestroyComponent(Component c, bool wasLive) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken) {
				if (wasLive && b.enabled) {
					Call(b, "OnDisable");
				}
				Call(b, "OnDestroy");
				StopCoroutines(b);
			}
			c.destroyed = true;
		}

		/// <summary>
		/// Copies an object with its children. Serialized fields (public or [SerializeField]) are
		/// copied; references into the copied tree point at the copies.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (position.HasValue) {
				copy.transform.position = position.Value;
			}
			copy.building = false;
			foreach (GameObject go in copy.SelfAndDescendants().ToList()) {
				if (go.live) {
					BecameLive(go);
				}
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.building = parent == null;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				Component cc = copy.AddComponent(c.GetType());
				Behaviour b = c as Behaviour;
				if (b != null) {
					((Behaviour)cc).enabled = b.enabled;
				}
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map) {
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
					if (serialized && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)) {
						field.SetValue(target, Remap(field.GetValue(source), map));
					}
				}
			}
		}

		/// <summary>
		/// The engine's serializer never leaves a serialized list or array null.
		/// </summary>
		internal static void FillSerializedCollections(Component c) {
			foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
				if (!serialized || field.IsInitOnly || field.GetValue(c) != null) {
					continue;
				}
				if (field.FieldType.IsArray) {
					field.SetValue(c, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				} else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
					field.SetValue(c, Activator.CreateInstance(field.FieldType));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object reference = value as Object;
			if (!ReferenceEquals(reference, null)) {
				Object copy;
				return map.TryGetValue(reference, out copy) ? copy : reference;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			// Any other value, including an instance of a plain serializable class or a
			// dictionary, is assigned as the same reference, so the original and the copy share
			// it. Unity gives the copy its own instance of a serializable class, and a field it
			// cannot serialize keeps the new object's initializer.
			return value;
		}

		/// <summary>
		/// One frame, in the engine's order.
		/// </summary>
		internal static void Frame(float seconds) {
			frameCount++;
			realtime += seconds;
			deltaTime = seconds * Time.timeScale;
			time += deltaTime;

			pointerWentDown = StandIn.Player.pointerDown && !pointerWasDown;
			pointerWentUp = !StandIn.Player.pointerDown && pointerWasDown;
			pointerWasDown = StandIn.Player.pointerDown;
			keysWentDown = new HashSet<string>(StandIn.Player.keys.Where(k => !keysWereDown.Contains(k)));
			keysWereDown = new HashSet<string>(StandIn.Player.keys);

			foreach (MonoBehaviour b in LiveBehaviours()) {
				if (!b.started && b.awoken && b.enabled && !b.destroyed && b.go.live) {
					b.started = true;
					Call(b, "Start");
				}
			}

			float frameDelta = deltaTime;
			fixedTimeLeft += frameDelta;
			// Fixed steps run for as long as a whole step fits, with no cap, whereas Unity limits
			// this catch-up by Time.maximumDeltaTime.
			while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6) {
				fixedTimeLeft -= Time.fixedDeltaTime;
				deltaTime = Time.fixedDeltaTime;
				EachRunning("FixedUpdate");
				foreach (GameObject go in LiveObjects()) {
					Rigidbody2D body = go.GetComponent<Rigidbody2D>();
					if (body != null) {
						body.Simulate(Time.fixedDeltaTime);
					}
				}
			}
			deltaTime = frameDelta;

			EachRunning("Update");

			foreach (Coroutine c in coroutines.ToList()) {
				if (c.owner.destroyed || !c.owner.go.live) {
					c.done = true;
				} else if (c.Ready) {
					c.Advance();
				}
			}
			coroutines.RemoveAll(c => c.done);

			foreach (PendingInvoke invoke in invokes.ToList()) {
				if (invoke.owner.destroyed) {
					invokes.Remove(invoke);
				} else if (time >= invoke.at - 1e-6) {
					if (invoke.repeatRate > 0f) {
						invoke.at += invoke.repeatRate;
					} else {
						invokes.Remove(invoke);
					}
					Call(invoke.owner, invoke.method);
				}
			}

			EachRunning("LateUpdate");
			// OnGUI runs once per frame here, while Unity calls it once for each GUI event, which
			// means at least a layout pass and a repaint pass.
			EachRunning("OnGUI");
			EndOfFrame();
		}

		static void EachRunning(string message) {
			foreach (MonoBehaviour b in LiveBehaviours()) {
				if (Running(b)) {
					Call(b, message);
				}
			}
		}

		static void EndOfFrame() {
			while (pendingDestroy.Count > 0) {
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
			foreach (AsyncOperation operation in asyncLoads.ToList()) {
				// Progress jumps to 0.9 after one frame, whereas Unity raises it as loading
				// proceeds.
				operation.progress = 0.9f;
				if (operation.allowSceneActivation) {
					asyncLoads.Remove(operation);
					pendingLoads.Add(operation.sceneIndex);
					operation.progress = 1f;
					operation.isDone = true;
				}
			}
			while (pendingLoads.Count > 0) {
				int index = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				LoadNow(index);
			}
		}

		/// <summary>
		/// Everything not kept by DontDestroyOnLoad goes, then the scene's builders are told.
		/// </summary>
		static void LoadNow(int index) {
			foreach (GameObject go in objects.ToList()) {
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroy && !go.isAsset) {
					DestroyNow(go);
				}
			}
			activeScene = index;
			SceneManager.RaiseLoaded(SceneAt(index));
		}

		internal static void Quit() {
			foreach (MonoBehaviour b in LiveBehaviours()) {
				Call(b, "OnApplicationQuit");
			}
		}

		internal static void DestroyAll() {
			foreach (GameObject go in objects.ToList()) {
				if (!go.destroyed && go.transform.parent == null) {
					DestroyNow(go);
				}
			}
		}
	}
}
