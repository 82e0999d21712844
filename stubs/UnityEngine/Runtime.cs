// Stand-in for the Unity engine's runtime services: Time, Debug, Application, PlayerPrefs (kept in
// one file), Resources (prefabs the host registers), WWW (a real HTTP GET, done when made; an error
// while Native.network is off), Texture2D, Camera, Screen and Input (set by the host).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance()
		{
			deltaTime = Engine.FrameTime * timeScale;
			realtimeSinceStartup += Engine.FrameTime;
		}
		internal static void Reset() { timeScale = 1f; deltaTime = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// Only prints the URL, where Unity's OpenURL opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields the host can set; in Unity, width and height are read-only properties of
		/// the real screen.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public static class PlayerPrefs
	{
		/// <summary>Stand-in API: the file the keys are kept in.</summary>
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dango-game", "playerprefs.json");
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		/// <summary>Stand-in API: the host registers the prefabs that stand for the project's resource files.</summary>
		public static void Register(string path, Object prefab) { prefabs[path] = prefab; }
		public static Object Load(string path) { return prefabs.TryGetValue(path, out var o) ? o : null; }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		/// <summary>A phone with no network (Native.network false) answers every request with an error.</summary>
		public WWW(string url)
		{
			try {
				if (!Native.network) throw new HttpRequestException("No network connection");
				// The stub waits for the whole response inside the constructor, whereas Unity's
				// WWW downloads in the background and is read once isDone is true.
				var response = client.GetAsync(url).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.FromBytes(bytes); } }
		public void Dispose() { bytes = null; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Reads the size of a PNG; data that is no image gives 8x8, as the engine does.</summary>
		internal static Texture2D FromBytes(byte[] data)
		{
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature)) return new Texture2D(8, 8);
			Func<int, int> int32 = i => data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3];
			return new Texture2D(int32(16), int32(20));
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 8f;
		/// <summary>
		/// Takes the first active scene object that has a Camera, whatever its tag; Unity's
		/// Camera.main looks for an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}
	}

	public static class Input
	{
		static bool held, down, up;
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 is ever reported pressed, unlike Unity, which tracks the other mouse
		/// buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		/// <summary>Stand-in API: the host's touch, in screen pixels.</summary>
		public static void Touch(Vector3 position, bool pressed)
		{
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
			mousePosition = position;
		}
		internal static void EndFrame() { down = up = false; }
		internal static void Reset() { held = down = up = false; }
	}
}
