// Stand-in for UnityEngine's runtime services (Time, Input, Application, Screen, Debug, PlayerPrefs) and its blank render/audio components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public enum KeyCode { None, Escape, Space, Return, Menu }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		/// <summary>Set by the start program: the key reads as pressed for the coming frame.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		internal static void EndFrame() { down.Clear(); }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		/// <summary>
		/// Unity gives each platform its own data folder, but this stub uses the working directory,
		/// so PlayerPrefs.txt is written there.
		/// </summary>
		public static string persistentDataPath = Directory.GetCurrentDirectory();
		/// <summary>
		/// Fixed to Android here, while Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index)); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestAdditive(name); }
		/// <summary>
		/// Unity opens the address in the system browser, but this stub only prints it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width = 960, height = 640;
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception ex) { Console.WriteLine("Exception: " + ex); }
	}

	/// <summary>Key-value settings kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				values = new Dictionary<string, object>();
				loadedFrom = FilePath;
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						var key = Uri.UnescapeDataString(p[1]);
						var v = Uri.UnescapeDataString(p[2]);
						values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		static T Get<T>(string key, T fallback) { object v; return Values.TryGetValue(key, out v) && v is T t ? t : fallback; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).ToArray());
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	[Serializable]
	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// This is a plain shared field here, whereas Unity's Renderer.material makes a copy of the
		/// material for this renderer when it is first read.
		/// </summary>
		public Material material = new Material();
	}
	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets the flag and plays no sound, so isPlaying stays true until Stop, while Unity
		/// clears it once a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f, aspect = 1.5f, depth;
		public static Camera main
		{
			get { return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
		Vector3 Extent { get { return new Vector3(orthographicSize * aspect, orthographicSize, 1); } }
		/// <summary>Orthographic mapping: the screen spans the camera's view rectangle around its position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * Extent.x, c.y + (p.y / Screen.height - 0.5f) * 2 * Extent.y, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3(((w.x - c.x) / (2 * Extent.x) + 0.5f) * Screen.width, ((w.y - c.y) / (2 * Extent.y) + 0.5f) * Screen.height, w.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class GUIStyle { }
	/// <summary>
	/// Draws nothing here, unlike Unity's GUI.Label.
	/// </summary>
	public static class GUI { public static void Label(Rect r, string text, GUIStyle style) { } }

	public sealed class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string name, string value) { fields[name] = value; }
	}

	/// <summary>No network here: a request ends at once with an error, as an offline device's does.</summary>
	public sealed class WWW : YieldInstruction
	{
		public readonly string url;
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) { this.url = url; }
		public bool isDone { get { return true; } }
		public string text { get { return ""; } }
		public string error { get { return "Could not resolve host: no network"; } }
	}
}
