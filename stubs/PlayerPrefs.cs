// Stand-in for the engine's PlayerPrefs, written from the game's callers: kept in a JSON file so progress lasts between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
		}

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static Store store;

		// env JEWELS_PREFS, else <LocalApplicationData>/Jewels/PlayerPrefs.json
		static string FilePath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("JEWELS_PREFS");
				return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jewels", "PlayerPrefs.json") : p;
			}
		}

		static Store S { get { if (store == null) Reload(); return store; } }

		// Stand-in only: re-reads the file (read lazily on first use otherwise).
		public static void Reload()
		{
			var f = FilePath;
			store = File.Exists(f) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(f), options) : new Store();
		}

		public static int GetInt(string key, int defaultValue) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static int GetInt(string key) => GetInt(key, 0);

		// Every change is written at once, so nothing is lost when the host stops.
		public static void SetInt(string key, int value) { S.ints[key] = value; Save(); }

		public static void Save()
		{
			var f = Path.GetFullPath(FilePath);
			Directory.CreateDirectory(Path.GetDirectoryName(f));
			File.WriteAllText(f, JsonSerializer.Serialize(S, options));
		}
	}
}
