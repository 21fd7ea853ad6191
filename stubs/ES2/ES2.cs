// Stand-in for Easy Save 2: keys and values kept in one JSON file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2 {

	public static void Save<T> (T value, string key) {
		JObject data = Read();
		data[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
		Write(data);
	}

	public static T Load<T> (string key) {
		JToken token = Read()[key];
		if (token == null) {
			throw new KeyNotFoundException("ES2: nothing saved under " + key);
		}
		return token.ToObject<T>();
	}

	public static bool Exists (string key) {
		return Read().ContainsKey(key);
	}

	public static void Delete (string key) {
		JObject data = Read();
		if (data.Remove(key)) {
			Write(data);
		}
	}

	static string FilePath {
		get { return Path.Combine(Application.persistentDataPath, "ES2.json"); }
	}

	/// <summary>
	/// Read fresh on every call, as the data path can change.
	/// </summary>
	static JObject Read () {
		if (!File.Exists(FilePath)) {
			return new JObject();
		}
		return JObject.Parse(File.ReadAllText(FilePath));
	}

	static void Write (JObject data) {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, data.ToString());
	}
}
