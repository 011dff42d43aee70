// Stand-in for the Unity engine's runtime services: Time, Debug (to the console), Application,
// PlayerPrefs (kept in a file so values survive a restart), Resources (assets read from JSON files
// under Resources/ beside the program), WaitForSeconds, SceneManager and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		LinuxEditor,
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");
	}

	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, int> Read ()
		{
			return File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>> (File.ReadAllText (FilePath)) : new Dictionary<string, int> ();
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return Read ().TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> values = Read ();
			values[key] = value;
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (values));
		}

		/// <summary>
		/// SetInt already writes the file on each call, so Save does nothing here. Unity keeps
		/// changes in memory until Save is called or the application quits.
		/// </summary>
		public static void Save () { }
	}

	public static class Resources
	{
		// el asset es un JSON con "script" (su clase) y los valores de sus campos
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists (file)) {
				return null;
			}
			JsonElement root = JsonDocument.Parse (File.ReadAllText (file)).RootElement;
			string script = root.GetProperty ("script").GetString ();
			Type type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (script)).First (t => t != null);
			Object asset = (Object)Activator.CreateInstance (type, true);
			asset.name = path;
			foreach (JsonProperty p in root.EnumerateObject ().Where (p => p.Name != "script")) {
				FieldInfo f = type.GetField (p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				f.SetValue (asset, p.Value.Deserialize (f.FieldType));
			}
			return asset;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent (Type type) { this.type = type; }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max) { }
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height = 8f) { }
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName;
		public string menuName;
		public int order;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static string active = "Level";

		public static Scene GetActiveScene () { return new Scene { name = active }; }

		// la carga ocurre al final del frame, como en Unity
		public static void LoadScene (string sceneName)
		{
			// The new name is returned by GetActiveScene at once. In Unity the active scene stays
			// the old one until the load completes.
			active = sceneName;
			Host.LoadScene (sceneName);
		}
	}
}
