// Stand-in for the engine's Resources.Load, written from the game's callers: <app dir>/Resources/<path>.json, public fields only.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		// A new T (ScriptableObjects through CreateInstance) with the file's public fields; null when there
		// is no such file. Components and GameObjects are not loaded this way.
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(GameObject) || !File.Exists(file)) return null;
			var obj = typeof(ScriptableObject).IsAssignableFrom(typeof(T)) ? (T)(Object)ScriptableObject.CreateInstance(typeof(T)) : (T)Activator.CreateInstance(typeof(T), true);
			using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
				foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (!f.IsInitOnly && doc.RootElement.TryGetProperty(f.Name, out var el))
						f.SetValue(obj, el.Deserialize(f.FieldType, options));
			obj.name = Path.GetFileName(path);
			return obj;
		}
	}
}
