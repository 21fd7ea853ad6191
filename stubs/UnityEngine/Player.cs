// Stand-in for the engine's own part, for the host and tests only: frames, quitting, a fresh start, the pointer, keys, screen and platform, the log, prefabs, and what the plug-in stand-ins let a test set or read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace StandIn {

	public static class Player {
		public class LogLine {
			public string type;
			public string message;
		}

		/// <summary>
		/// Everything Debug wrote since the last Reset.
		/// </summary>
		public static List<LogLine> log = new List<LogLine>();
		public static bool echo = true;

		public static Vector2 pointer;
		public static bool pointerDown;
		public static HashSet<string> keys = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int screenWidth = 640;
		public static int screenHeight = 960;
		public static float dpi = 160f;
		public static bool isEditor;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		/// <summary>
		/// What the ad service's remote settings answer.
		/// </summary>
		public static string adsRemoteData = "{}";
		public static bool bannerShowing { get; internal set; }
		internal static List<string> ownedProducts = new List<string>();

		/// <summary>
		/// Records a product as bought, so the billing stand-in reports it owned.
		/// </summary>
		public static void OwnProduct(string sku) {
			ownedProducts.Add(sku);
		}

		/// <summary>
		/// A colour a script set on a material, by property name.
		/// </summary>
		public static Color MaterialColor(Material material, string propertyName) {
			return material.colors[propertyName];
		}

		/// <summary>
		/// A float a script set on a material, by property name.
		/// </summary>
		public static float MaterialFloat(Material material, string propertyName) {
			return material.floats[propertyName];
		}

		public static void Step(float seconds = 0.02f) {
			Engine.Frame(seconds);
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Ceiling(seconds / 0.02f - 1e-4);
			for (int i = 0; i < frames; i++) {
				Step();
			}
		}

		public static void Quit() {
			Engine.Quit();
		}

		/// <summary>
		/// A prefab: an object outside every scene, which the engine does not run and a load does
		/// not destroy. Parent its children to it before adding their components.
		/// </summary>
		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		/// <summary>
		/// Destroys everything and puts the engine, every stand-in and the game's scripts
		/// (Assembly-CSharp) back to their first state, as a relaunch would. The first state is
		/// taken at the first Reset, so call it before anything else.
		/// </summary>
		public static void Reset() {
			Engine.DestroyAll();
			if (firstState.Count == 0) {
				List<Assembly> assemblies = new List<Assembly> { typeof(Player).Assembly };
				try {
					assemblies.Add(Assembly.Load("Assembly-CSharp"));
				} catch (FileNotFoundException) {
				}
				foreach (Type type in assemblies.SelectMany(a => a.GetTypes())) {
					if (type.IsGenericTypeDefinition || type.IsInterface || type.Name.Contains('<')) {
						continue;
					}
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!field.IsLiteral && !field.IsInitOnly) {
							firstState[field] = Fresh(field.GetValue(null));
						}
					}
				}
			}
			foreach (KeyValuePair<FieldInfo, object> pair in firstState) {
				pair.Key.SetValue(null, Fresh(pair.Value));
			}
		}

		static readonly Dictionary<FieldInfo, object> firstState = new Dictionary<FieldInfo, object>();

		/// <summary>
		/// A new collection with the same items; any other value as it is.
		/// </summary>
		static object Fresh(object value) {
			if (value == null || value is string || value is Delegate || value.GetType().IsValueType || !(value is IEnumerable) || value.GetType().GetConstructor(Type.EmptyTypes) == null) {
				return value;
			}
			object copy = Activator.CreateInstance(value.GetType());
			IDictionary dictionary = value as IDictionary;
			if (dictionary != null) {
				foreach (DictionaryEntry entry in dictionary) {
					((IDictionary)copy).Add(entry.Key, entry.Value);
				}
				return copy;
			}
			MethodInfo add = value.GetType().GetMethods().First(m => m.Name == "Add" && m.GetParameters().Length == 1);
			foreach (object item in (IEnumerable)value) {
				add.Invoke(copy, new object[] { item });
			}
			return copy;
		}

		internal static void Write(string type, object message) {
			string text = message == null ? "Null" : message.ToString();
			log.Add(new LogLine { type = type, message = text });
			if (echo) {
				Console.WriteLine(type == "Log" ? text : type + ": " + text);
			}
		}
	}
}
