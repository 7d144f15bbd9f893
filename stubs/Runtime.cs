// Stand-in for the Unity engine: time, touches, the application, saved preferences, resources and
// scene loading, as far as the scripts and the host use them.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Set by the host each frame.
		/// </summary>
		public static float deltaTime;
	}

	public enum TouchPhase
	{
		Began,
		Moved
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
		public int tapCount;
	}

	public static class Input
	{
		/// <summary>
		/// This frame's touches, set by the host.
		/// </summary>
		public static Touch[] touches = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}
	}

	public static class Application
	{
		static string dataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "GarageGame");
		public static bool isQuitRequested;

		/// <summary>
		/// The folder for the progress file and the preferences; the host or a test may choose
		/// another. It is made when first asked for.
		/// </summary>
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static void Quit ()
		{
			isQuitRequested = true;
		}
	}

	/// <summary>
	/// Integers kept by key in a small file in the persistent data path, lines of key=value.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
		}

		static Dictionary<string, int> Read ()
		{
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			string file = FilePath;
			if (File.Exists(file)) {
				foreach (string line in File.ReadAllLines(file)) {
					int split = line.LastIndexOf('=');
					prefs [line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
				}
			}
			return prefs;
		}

		public static int GetInt (string key, int defaultValue)
		{
			return Read().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs [key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pref in prefs) {
				lines.Add(pref.Key + "=" + pref.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The asset at path, with any extension, in the Resources folder beside the program, named
		/// after its file; null where there is none.
		/// </summary>
		public static T Load<T> (string path) where T : Object, new()
		{
			string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0) {
				return null;
			}
			return new T { name = name };
		}
	}

	public class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	public class AsyncOperation
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Set by the host: ends the current scene's objects and builds the named scene.
		/// </summary>
		public static System.Action<string> buildScene;
		static string requested;

		/// <summary>
		/// The named scene takes the current one's place once this frame is over.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			requested = sceneName;
		}

		internal static void LoadRequested ()
		{
			if (requested != null) {
				string sceneName = requested;
				requested = null;
				buildScene(sceneName);
			}
		}
	}
}
