// Stand-in of the Unity engine's services: Application, Time, Input, Screen, PlayerPrefs (kept in a
// file), Debug, WWW over real HTTP, immediate-mode GUI, the touch keyboard, the phone's Java side
// (AndroidJavaObject/Class: calls are logged, answers are plain defaults), Handheld and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static bool quit;
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		public static void LoadLevel(int index) { Engine.pendingLoad = Host.buildList[index]; }
		public static void Quit() { quit = true; Engine.Log("Application.Quit"); PlayerPrefs.Save(); }
		/// <summary>
		/// Only logged, where Unity hands the address to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
		public static NetworkReachability internetReachability
		{
			get
			{
				// Any running interface other than loopback counts as a local network, so carrier
				// data is never reported, unlike a Unity build on a phone.
				foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
					if (n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
						return NetworkReachability.ReachableViaLocalAreaNetwork;
				return NetworkReachability.NotReachable;
			}
		}
	}

	public static class Time
	{
		static float fixedStep = 0.02f;
		internal static bool inFixed;
		internal static float realtime;
		public static int frameCount { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
		/// <summary>
		/// A frame always lasts 0.02 seconds scaled by timeScale, whereas Unity measures the real
		/// time between frames.
		/// </summary>
		public static float deltaTime { get { return inFixed ? fixedStep : 0.02f * timeScale; } }
		public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value; } }
		internal static void Reset() { frameCount = 0; time = 0; realtime = 0; timeScale = 1; fixedStep = 0.02f; }
	}

	public enum KeyCode { None, Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow, A, D, S, W }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly List<KeyCode> pending = new List<KeyCode>();
		static readonly List<KeyCode> pressed = new List<KeyCode>();
		static bool button, pressNow;
		public static Vector3 acceleration;
		public static Vector3 mousePosition;

		public static float GetAxis(string name)
		{
			float v;
			axes.TryGetValue(name, out v);
			return v;
		}
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		/// <summary>
		/// True for a key the host pressed in this frame, just as GetKeyDown is; Unity's GetKeyUp
		/// is true in the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButton(int b) { return b == 0 && button; }

		internal static void Mouse(float x, float y, bool down)
		{
			mousePosition = new Vector3(x, y, 0);
			pressNow = down && !button;
			button = down;
		}

		internal static void BeginFrame()
		{
			Time.realtime += 0.02f;
			pressed.Clear();
			pressed.AddRange(pending);
			pending.Clear();
			if (pressNow && Camera.main != null)
			{
				Camera cam = Camera.main;
				RaycastHit hit;
				if (Physics.Raycast(cam.transform.position, cam.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, 1)) - cam.transform.position, out hit, 1000))
					Engine.Send(hit.collider.gameObject, "OnMouseDown", new object[0]);
			}
			pressNow = false;
		}
		internal static void EndFrame() { pressed.Clear(); }
		internal static void Reset() { axes.Clear(); pending.Clear(); pressed.Clear(); button = pressNow = false; acceleration = mousePosition = Vector3.zero; }
	}

	public enum SleepTimeout { NeverSleep = -1 }

	public static class Screen
	{
		/// <summary>
		/// Fixed numbers that nothing here updates, where Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width = 1280, height = 720;
		public static SleepTimeout sleepTimeout;
	}

	// Saved in a JSON file: the path in UNITY_PLAYERPREFS, else PlayerPrefs.prefs in the working folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string Path { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.prefs"; } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
				return values;
			}
		}
		/// <summary>
		/// Every change is written to the file at once, while Unity keeps changes in memory until
		/// Save or a normal quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(Path, JsonSerializer.Serialize(Values)); }
		// Forgets what was read, so the next use reads the file as a new launch would.
		public static void Reload() { values = null; }

		public static string GetString(string key, string defaultValue) { return HasKey(key) ? Values[key] : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { int v; return HasKey(key) && int.TryParse(Values[key], out v) ? v : 0; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
		/// <summary>
		/// Draws nothing; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Log("Handheld.Vibrate"); }
	}

	public class AsyncOperation : YieldInstruction { }

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();
		public Hashtable headers = new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } };
		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
	}

	// Real HTTP through HttpClient (which honours http_proxy); a coroutine yielding it waits for the answer.
	public class WWW
	{
		readonly System.Threading.Tasks.Task<string> request;
		string failure;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Hashtable headers) { request = Fetch(url, postData, headers); }

		async System.Threading.Tasks.Task<string> Fetch(string url, byte[] postData, Hashtable headers)
		{
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpRequestMessage msg = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (postData != null) msg.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (DictionaryEntry h in headers)
							if (!msg.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value) && msg.Content != null)
								msg.Content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
					HttpResponseMessage resp = await client.SendAsync(msg);
					string text = await resp.Content.ReadAsStringAsync();
					if (!resp.IsSuccessStatusCode) failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					return text;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
				return "";
			}
		}

		internal void Wait() { request.Wait(); }
		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { Wait(); return request.Result; } }
		public string data { get { return text; } }
		public string error { get { Wait(); return failure; } }
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), textField = new GUIStyle();
	}

	// Immediate-mode GUI: each call records its label; the host's click on a label answers true once.
	public static class GUI
	{
		internal static string pendingClick;
		static string clickNow;
		static TouchScreenKeyboard field;
		internal static List<string> labels = new List<string>();
		public static GUISkin skin = new GUISkin();

		internal static void BeginFrame() { labels = new List<string>(); clickNow = pendingClick; pendingClick = null; }
		static bool Clicked(string text)
		{
			labels.Add(text);
			if (clickNow != text) return false;
			clickNow = null;
			return true;
		}
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(text); }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Clicked(text) ? !value : value; }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
		// As on a phone, tapping the field opens the touch keyboard (empty, as the host has no delete
		// key); what is typed there comes back.
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			if (field != null && field.done) { text = field.text; field = null; }
			if (Clicked(text)) field = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
			return text;
		}
	}

	public enum TouchScreenKeyboardType { Default, NamePhonePad }

	// The host's typing goes after the text that the keyboard opened with, and closes it.
	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;
		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			open = new TouchScreenKeyboard { text = text };
			return open;
		}
		internal static void Type(string typed)
		{
			if (open == null) { Engine.Log("No keyboard open"); return; }
			open.text += typed;
			open.done = true;
			open = null;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Engine.Log("AndroidJavaObject " + className + "(" + string.Join(", ", args) + ")");
		}
		public void Call(string methodName, params object[] args)
		{
			Engine.Log("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return Answer<T>(methodName);
		}
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }
		static T Answer<T>(string name)
		{
			// A string answer is the requested method or field name itself, and an object answer
			// is a new logged object named after it, not a value from Java.
			if (typeof(T) == typeof(string)) return (T)(object)name;
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
