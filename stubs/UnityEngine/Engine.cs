// Stand-in of the Unity player's loop: the scene's objects, script messages called by reflection,
// coroutines, Invoke, Instantiate, Destroy at frame end and scene loading through the host's
// builders. Host is the host-side API (not Unity's) that play/ and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int loading;
		internal static string pendingLoad;

		class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static List<GameObject> Objects() { return objects; }

		internal static void Log(string line)
		{
			Host.Log.Add(line);
			if (Host.OnLog != null) Host.OnLog(line);
		}

		static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length == args) { m = c; break; }
			methods[key] = m;
			return m;
		}

		// Calls one script message; an exception is logged and the frame goes on, as in Unity.
		internal static bool Call(Component target, string name, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), name, args.Length);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(target, args);
				if (r is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { Fail(target, name, e.InnerException); }
			catch (ArgumentException e) { Fail(target, name, e); }
			return true;
		}

		static void Fail(Component target, string name, Exception e)
		{
			Log("Exception in " + target.GetType().Name + "." + name + ": " + e.GetType().Name + ": " + e.Message);
		}

		// As in Unity, a receiver may leave out the message's argument by having no parameter.
		internal static bool Send(GameObject go, string name, object[] args)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && (Call(c, name, args) || (args.Length > 0 && Call(c, name)))) found = true;
			return found;
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		// A script's public lists, arrays and strings start empty, as Unity's serialization leaves them.
		internal static void Added(Component c)
		{
			if (c.GetType().Assembly != typeof(Engine).Assembly)
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (f.GetValue(c) == null && f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.GetValue(c) == null && f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			if (c is MonoBehaviour && loading == 0 && c.gameObject.activeInHierarchy) Wake((Behaviour)c);
		}

		static void Subtree(Transform t, List<Transform> all)
		{
			all.Add(t);
			foreach (Transform c in t.children) Subtree(c, all);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (loading > 0) return;
			List<Transform> all = new List<Transform>();
			Subtree(go.transform, all);
			foreach (Transform t in all)
			{
				if (!t.gameObject.activeSelf) continue;
				foreach (Component c in t.gameObject.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					if (nowActive) { if (t.gameObject.activeInHierarchy) Wake(b); }
					else
					{
						if (b.awoken && b.enabled) Call(b, "OnDisable");
						StopCoroutines(b);
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !doomed.Contains(obj)) doomed.Add(obj);
		}

		/// <summary>
		/// No OnDestroy message reaches any script here, whether a single component or a whole
		/// hierarchy is destroyed, or a scene load removes it; Unity sends OnDestroy to each
		/// destroyed script.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).awoken && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			if (go.activeInHierarchy) ActiveChanged(go, false);
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			List<Transform> all = new List<Transform>();
			Subtree(go.transform, all);
			foreach (Transform t in all)
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			loading++;
			GameObject copy;
			try
			{
				copy = CloneTree(src.transform, null, map).gameObject;
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { loading--; }
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy) ActiveChanged(copy, true);
			return map[original];
		}

		static Transform CloneTree(Transform t, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject src = t.gameObject;
			GameObject go = t is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			if (!src.activeSelf) go.SetActive(false);
			go.transform.parentT = parent;
			if (parent != null) parent.children.Add(go.transform);
			map[t] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in t.children) CloneTree(child, go.transform, map);
			return go.transform;
		}

		// Copies what Unity would serialize: every field of the engine's own components, the public
		// fields of scripts; references into the cloned hierarchy point into the clone.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Of a script's own fields, only public ones of plain, string, enum, Object or
					// array and list types are copied; unlike Unity, private fields marked
					// SerializeField and fields of serializable classes are not copied and keep
					// the values the copy's constructor gave them.
					if (f.IsNotSerialized || (!engine && (!f.IsPublic || !Serializable(f.FieldType)))) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null) && map.ContainsKey(o)) return map[o];
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Map(e, map));
				return n;
			}
			return v;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner) co.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Fail(co.owner, "coroutine", e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.readyFrame = Time.frameCount + 1;
			co.waitUntil = 0;
			if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WWW) ((WWW)y).Wait();
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
		}

		// Every component of type T on an active object, in the order the objects were made.
		internal static List<T> Active<T>() where T : Component
		{
			List<T> all = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) all.Add((T)c);
			return all;
		}

		static List<MonoBehaviour> Running() { return Active<MonoBehaviour>().FindAll(b => b.awoken); }

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Running())
			{
				if (!Live(b)) continue;
				if (!b.started) { b.started = true; Call(b, "Start"); }
				if (message != null && Live(b)) Call(b, message);
			}
		}

		internal static void Frame()
		{
			Time.frameCount++;
			// Each frame advances the clock by a fixed 0.02 seconds times timeScale, unlike Unity,
			// where the step is the measured frame time; at timeScale 1, 50 frames make one second
			// of game time.
			Time.time += 0.02f * Time.timeScale;
			Input.BeginFrame();
			Each(null);
			if (Time.timeScale > 0)
			{
				Time.inFixed = true;
				// FixedUpdate runs exactly once per frame here whenever timeScale is above zero,
				// unlike Unity, which runs it zero, one or several times per frame to keep a fixed
				// rate against real time.
				Each("FixedUpdate");
				Physics.Step();
				Time.inFixed = false;
			}
			Each("Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Time.frameCount >= co.readyFrame && Time.time >= co.waitUntil) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.time < inv.at) continue;
				if (inv.rate < 0) invokes.Remove(inv); else inv.at += inv.rate;
				// A method name with no match is skipped in silence here, while Unity logs an
				// error when an Invoke target can't be called.
				Call(inv.owner, inv.method);
			}
			Each("LateUpdate");
			GUI.BeginFrame();
			// OnGUI is called once per frame here, while Unity calls it several times per frame,
			// once for each GUI event such as layout and repaint.
			Each("OnGUI");
			Input.EndFrame();
			EndFrame();
		}

		internal static void EndFrame()
		{
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			if (pendingLoad != null) Load(pendingLoad);
		}

		internal static void Load(string name)
		{
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parentT == null && !go.persistent) DestroyNow(go);
			Action build;
			// A scene name with no registered builder throws here, while Unity logs an error and
			// leaves the current scene in place.
			if (!Host.builders.TryGetValue(name, out build)) throw new ArgumentException("No scene named " + name);
			Application.loadedLevelName = name;
			Log("Loaded scene " + name);
			loading++;
			try { build(); }
			finally { loading--; }
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && !((MonoBehaviour)c).awoken && go.activeInHierarchy) Wake((Behaviour)c);
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parentT == null) DestroyNow(go);
			objects.Clear();
			doomed.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingLoad = null;
		}
	}

	// Host-side API (not Unity's): used by play/ and the tests only.
	public static class Host
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly Dictionary<int, string> buildList = new Dictionary<int, string>();
		public static readonly List<string> Log = new List<string>();
		public static Action<string> OnLog;

		// Registers a scene builder by name and build index (-1: loaded by name only).
		public static void Scene(string name, int index, Action build)
		{
			if (index >= 0) buildList[index] = name;
			builders[name] = build;
		}

		// Leaves the object out of the scene, as a prefab that Instantiate copies.
		public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

		public static void Load(string name) { Engine.Load(name); }
		public static void Frames(int n)
		{
			for (int i = 0; i < n && !Application.quit; i++) Engine.Frame();
		}

		public static void Key(KeyCode key) { Input.pending.Add(key); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }
		public static void Mouse(float x, float y, bool down) { Input.Mouse(x, y, down); }
		public static void Gui(string label) { GUI.pendingClick = label; }
		public static void Type(string text) { TouchScreenKeyboard.Type(text); }

		// The phone leaving the game (false) or coming back (true), sent to every active object as the player does.
		public static void Focus(bool focus)
		{
			foreach (GameObject go in Engine.Objects().ToArray())
				if (go.activeInHierarchy)
				{
					Engine.Send(go, "OnApplicationFocus", new object[] { focus });
					Engine.Send(go, "OnApplicationPause", new object[] { !focus });
				}
		}

		// A tap on a control: the named object's handler gets the typed argument in its own type;
		// the frame of the tap ends with it, so a scene it loads is there at once.
		public static bool Call(string objectName, string method, string arg)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) { Engine.Log("No active object named " + objectName); return false; }
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				foreach (MethodInfo m in c.GetType().GetMethods())
				{
					if (m.Name != method || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
					object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
					Engine.Call(c, method, args);
					Engine.EndFrame();
					return true;
				}
			}
			Engine.Log("No handler " + method + " on " + objectName);
			return false;
		}

		// The loaded scene, then each active Text, each active Image's fill and the last frame's OnGUI labels.
		public static List<string> Screen()
		{
			List<string> lines = new List<string> { "scene " + Application.loadedLevelName };
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is UnityEngine.UI.Text && ((UnityEngine.UI.Text)c).enabled) lines.Add(go.name + ": " + ((UnityEngine.UI.Text)c).text);
						else if (c is UnityEngine.UI.Image) lines.Add(go.name + ": fill " + ((UnityEngine.UI.Image)c).fillAmount.ToString("F2"));
			foreach (string label in GUI.labels) lines.Add("gui: " + label);
			return lines;
		}

		public static bool Quit { get { return Application.quit; } }

		// Clears every object, the clock, input and the log, so a test starts from nothing.
		public static void Reset()
		{
			Engine.Clear();
			Log.Clear();
			Application.quit = false;
			Application.loadedLevelName = "";
			Time.Reset();
			Input.Reset();
			GUI.pendingClick = null;
			Random.seed = 1;
		}
	}
}
