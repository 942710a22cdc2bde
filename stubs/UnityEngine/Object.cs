// Stand-in of the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and the attributes the scripts carry. The scene itself runs in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			// Any object is kept across loads by marking the root of its hierarchy, whereas Unity
			// applies DontDestroyOnLoad only to root objects and warns when given a child.
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.persistent = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			// Unlike Unity, which also finds inactive objects when told to, this search always
			// covers only components that are active in the hierarchy.
			return Engine.Active<Component>().Find(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool persistent, prefab;
		[NonSerialized] Transform trans;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			trans = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			trans.gameObject = this;
			components.Add(trans);
			Engine.Register(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !prefab && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || typeof(UnityEngine.UI.Graphic).IsAssignableFrom(type)) MakeRect();
			if (type == typeof(RectTransform)) return trans;
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		// UI components live on a RectTransform, as in Unity: the plain Transform is swapped for one.
		void MakeRect()
		{
			if (trans is RectTransform) return;
			RectTransform r = new RectTransform();
			r.gameObject = this;
			r.localPosition = trans.localPosition; r.localRotation = trans.localRotation; r.localScale = trans.localScale;
			r.parentT = trans.parentT;
			if (r.parentT != null) r.parentT.children[r.parentT.children.IndexOf(trans)] = r;
			r.children = trans.children;
			foreach (Transform c in r.children) c.parentT = r;
			components[components.IndexOf(trans)] = r;
			trans = r;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return trans.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return trans.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Send(this, methodName, value == null ? new object[0] : new[] { value }))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only a whole name is compared, so a path with slashes finds nothing here, while Unity's
		/// Find also follows such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no active object carries gives null whether it is defined or not, whereas
			// Unity throws for a tag that is not defined in the project.
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Objects())
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public void SetParent(Transform p)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			// Only position and rotation are carried over, so the world scale follows the new
			// parent; Unity also changes localScale so that the world scale stays.
			position = pos; rotation = rot;
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string n)
		{
			foreach (Transform c in children)
				if (c.name == n) return c;
			return null;
		}

		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Translate(Vector3 v) { position += rotation * v; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		public new T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public new T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
				if (c is T) found.Add((T)(object)c);
			foreach (Transform child in t.children) Collect(child, found);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal bool started, awoken;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float waitUntil;
		internal int readyFrame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class HideInInspector : Attribute { }
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
