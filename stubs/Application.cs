// Stand-in for the engine's Application and Debug, written from the game's callers.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13 }

	public enum SystemLanguage { Dutch, English, French, German, Italian, Portuguese, Russian, Slovak, Spanish }

	public class Application
	{
		/// <summary>
		/// Always LinuxPlayer in this stub, whereas Unity reports the platform the player actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate { get; set; } = -1;

		// From the LANG environment variable, read on each call.
		public static SystemLanguage systemLanguage
		{
			get
			{
				var l = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
				switch (l.Length >= 2 ? l.Substring(0, 2) : l)
				{
					case "de": return SystemLanguage.German;
					case "ru": return SystemLanguage.Russian;
					case "fr": return SystemLanguage.French;
					case "pt": return SystemLanguage.Portuguese;
					case "es": return SystemLanguage.Spanish;
					case "it": return SystemLanguage.Italian;
					case "sk": return SystemLanguage.Slovak;
					case "nl": return SystemLanguage.Dutch;
					default: return SystemLanguage.English;
				}
			}
		}

		// Ends the host's loop.
		public static void Quit() => Engine.quitRequested = true;
	}

	public class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
