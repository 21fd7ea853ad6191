// Stand-in for the Unity engine's runtime services: time, input, screen, application, logging, saved preferences, JSON, resources, layers, scenes, GUI and inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using StandIn;

namespace UnityEngine {

	public static class Time {
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;

		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	/// <summary>
	/// The mouse is finger 0; there is no touch screen.
	/// </summary>
	public static class Input {
		/// <summary>
		/// Always 0 in this stub, unlike Unity, which counts the current touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get { return new Vector3(Player.pointer.x, Player.pointer.y, 0f); } }

		/// <summary>
		/// Only button 0 can be down in this stub, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Player.pointerDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.pointerWentDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.pointerWentUp; }
		public static bool GetKeyDown(string name) { return Engine.keysWentDown.Contains(name); }

		/// <summary>
		/// An axis that is not set gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis missing from the input settings.
		/// </summary>
		public static float GetAxis(string axisName) {
			float value;
			return Player.axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	public static class Screen {
		public static int width { get { return Player.screenWidth; } }
		public static int height { get { return Player.screenHeight; } }
		public static float dpi { get { return Player.dpi; } }
	}

	public enum RuntimePlatform {
		OSXEditor,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
		LinuxEditor
	}

	public static class QualitySettings {
		public static int vSyncCount = 1;
	}

	public static class Application {
		public static int targetFrameRate = -1;

		public static bool isEditor { get { return Player.isEditor; } }
		/// <summary>
		/// Always true in this stub, unlike Unity, where it is false in the editor outside play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return Player.platform; } }
		public static string persistentDataPath { get { return Player.persistentDataPath; } }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

		public static void LoadLevel(string name) {
			SceneManagement.SceneManager.LoadScene(name);
		}

		/// <summary>
		/// The level is read by the end of the frame; it becomes active at the end of a frame in
		/// which allowSceneActivation is true. Null for a level not in the build list.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) {
			int index = Engine.SceneIndex(name);
			if (index < 0) {
				return null;
			}
			AsyncOperation operation = new AsyncOperation();
			operation.sceneIndex = index;
			Engine.asyncLoads.Add(operation);
			return operation;
		}
	}

	public class AsyncOperation {
		internal int sceneIndex;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) { Player.Write("Log", message); }
		public static void LogWarning(object message) { Player.Write("Warning", message); }
		public static void LogError(object message) { Player.Write("Error", message); }
		public static void LogException(Exception exception) { Player.Write("Exception", exception); }
	}

	/// <summary>
	/// Kept in PlayerPrefs.json in persistentDataPath, written on Save.
	/// </summary>
	public static class PlayerPrefs {
		static string loadedFrom;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (values == null || loadedFrom != file) {
					loadedFrom = file;
					values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static int GetInt(string key) {
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		/// <summary>
		/// Nothing reaches the file unless this is called, unlike Unity, which also saves
		/// preferences when the application quits.
		/// </summary>
		public static void Save() {
			Dictionary<string, int> current = Values;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllText(loadedFrom, JsonConvert.SerializeObject(current));
		}
	}

	/// <summary>
	/// Hands on to Newtonsoft.Json with the engine's rules: public and [SerializeField] fields,
	/// whatever Json.NET attributes the class carries.
	/// </summary>
	public static class JsonUtility {
		class FieldsOnlyResolver : DefaultContractResolver {
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization) {
				List<JsonProperty> properties = new List<JsonProperty>();
				for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType) {
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
						if (!serialized || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false)) {
							continue;
						}
						JsonProperty property = base.CreateProperty(field, MemberSerialization.Fields);
						property.PropertyName = field.Name;
						property.Readable = true;
						property.Writable = true;
						property.Ignored = false;
						property.Required = Required.Default;
						properties.Add(property);
					}
				}
				return properties;
			}
		}

		static JsonSerializerSettings settings = new JsonSerializerSettings {
			ContractResolver = new FieldsOnlyResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		public static T FromJson<T>(string json) {
			return JsonConvert.DeserializeObject<T>(json, settings);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite) {
			JsonConvert.PopulateObject(json, objectToOverwrite, settings);
		}
	}

	/// <summary>
	/// Loads text assets from the Resources folder beside the assembly.
	/// </summary>
	public static class Resources {
		/// <summary>
		/// Only text assets load in this stub, and any other type gives null, while Unity loads any
		/// asset type found at the path.
		/// </summary>
		public static T Load<T>(string path) where T : Object {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null || !typeof(T).IsAssignableFrom(typeof(TextAsset))) {
				return null;
			}
			TextAsset asset = new TextAsset();
			asset.name = Path.GetFileName(path);
			asset.text = File.ReadAllText(file);
			return (T)(Object)asset;
		}
	}

	public static class LayerMask {
		public static int NameToLayer(string layerName) {
			int layer;
			return Engine.Settings.layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class GUI {
		/// <summary>
		/// True when the pointer is released inside the rectangle this frame; y counts from the top.
		/// </summary>
		public static bool Button(Rect position, string text) {
			Vector2 pointer = new Vector2(Player.pointer.x, Screen.height - Player.pointer.y);
			return Engine.pointerWentUp && position.Contains(pointer);
		}
	}

	public static class Gizmos {
		public static Color color;

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the wire box in the scene view.
		/// </summary>
		public static void DrawWireCube(Vector3 center, Vector3 size) {
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute {
		public TooltipAttribute(string tooltip) {
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public enum LoadSceneMode {
		Single,
		Additive
	}

	public static class SceneManager {
		/// <summary>
		/// Raised after a load; whoever runs the scene builds its objects here.
		/// </summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// A name not in the build list is ignored silently here, while the index overload and
		/// Unity both log an error.
		/// </summary>
		public static void LoadScene(string sceneName) {
			int index = Engine.SceneIndex(sceneName);
			if (index >= 0) {
				Engine.pendingLoads.Add(index);
			}
		}

		public static void LoadScene(int sceneBuildIndex) {
			if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.Settings.scenes.Count) {
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingLoads.Add(sceneBuildIndex);
		}

		public static Scene GetActiveScene() {
			return Engine.SceneAt(Engine.activeScene);
		}

		internal static void RaiseLoaded(Scene scene) {
			if (sceneLoaded != null) {
				sceneLoaded(scene, LoadSceneMode.Single);
			}
		}
	}
}
