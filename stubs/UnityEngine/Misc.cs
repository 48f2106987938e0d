// Stand-in for the rest of the game engine's API that the scripts use (UnityEngine is not on these
// machines): rendering state, GUI clicks, logging, saved preferences, host-set input, time and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
		internal override void OnClone(Dictionary<object, object> map) { materials = (Material[])materials.Clone(); }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		/// <summary>One shader object per name.</summary>
		public static Shader Find(string name)
		{
			Shader s;
			// An unknown name makes a new shader here, where Unity's Find returns null.
			if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// The clip is not played; only its name is appended to Host.Sounds.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Host.Sounds.Add(clip.name); }
	}

	public class Camera : Behaviour
	{
		public float aspect = 4f / 3f;
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Host.s_Objects.Where(g => g.active && g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	public static class RenderSettings
	{
		public static bool fog = true;
	}

	/// <summary>
	/// Button draws nothing and ignores its text; it only tests the host's click point against the
	/// rectangle.
	/// </summary>
	public static class GUI
	{
		/// <summary>True when the host clicked inside the rectangle this frame.</summary>
		public static bool Button(Rect position, string text) { return Host.Click.HasValue && position.Contains(Host.Click.Value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad;
		public static float timeScale = 1f;
	}

	public enum RuntimePlatform { WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		/// <summary>Set by the host; a desktop player unless told otherwise.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
	}

	public enum KeyCode { None, A, D }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Every value here is set by the host.</summary>
	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Buttons other than 0 always read false here.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		internal static void Reset() { mouseDown = false; touches = new Touch[0]; acceleration = mousePosition = Vector3.zero; keys.Clear(); }
	}

	/// <summary>Kept in the file named by Load, one "key, type, value" line each; in memory when none is named.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_Path;

		public static void Load(string path)
		{
			s_Path = path;
			s_Values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				s_Values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[1] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
			}
		}
		static void Set(string key, object value)
		{
			s_Values[key] = value;
			// Every change is written to the file at once, where Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}
		public static void Save()
		{
			if (s_Path == null) return;
			File.WriteAllLines(s_Path, s_Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
		static T Get<T>(string key, T defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Values.Remove(key); Save(); }
		public static void DeleteAll() { s_Values.Clear(); Save(); }
	}

	/// <summary>A real HTTP GET, through the proxy that http_proxy names.</summary>
	public class WWW
	{
		Task<string[]> m_Request;
		public WWW(string url) { m_Request = Get(url); }

		static async Task<string[]> Get(string url)
		{
			try
			{
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
				if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
				using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpResponseMessage response = await client.GetAsync(url);
					string body = await response.Content.ReadAsStringAsync();
					return new[] { body, response.IsSuccessStatusCode ? null : ((int)response.StatusCode).ToString() };
				}
			}
			catch (Exception e)
			{
				return new[] { "", e.Message };
			}
		}

		public bool isDone { get { return m_Request.IsCompleted; } }
		public string text { get { return m_Request.Result[0]; } }
		public string error { get { return m_Request.Result[1]; } }
		internal void Wait() { m_Request.Wait(); }
	}
}
