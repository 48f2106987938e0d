// Stand-in for the game engine's object model (UnityEngine is not on these machines): own code written
// from what the scripts call, with Unity 3's meaning (per-object `active`, SendMessage, Instantiate).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;
		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		/// <summary>False for null and for a destroyed object.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal Object CloneShallow() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		/// <summary>Destroyed at the end of the frame, or once t more seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) { Host.s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		/// <summary>The scene is never unloaded here, so every object already survives.</summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		bool m_Active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_GO = this;
			m_Components.Add(t);
			Host.s_Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)m_Components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>This object only, as in Unity 3: children keep their own flag.</summary>
		public bool active
		{
			get { return m_Active; }
			set { m_Active = value; if (value) Host.AwakeObject(this); }
		}
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.m_Children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		/// <summary>Depth first through active objects only.</summary>
		public Component GetComponentInChildren(Type type)
		{
			if (!m_Active) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.m_Children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GO = this;
			m_Components.Add(c);
			if (Host.s_Loaded && m_Active && c is MonoBehaviour) Host.Awake((MonoBehaviour)c);
			return c;
		}

		/// <summary>Calls the method of that name, of any visibility, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null) { Message(methodName, value, true); }
		internal void Message(string methodName, object value, bool requireReceiver)
		{
			if (!m_Active) return;
			bool found = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && Host.Call((MonoBehaviour)c, methodName, value)) found = true;
			if (!found && requireReceiver) Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// This matches the whole name only, where Unity's Find also takes a path with slashes
		/// between parent and child names.
		/// </summary>
		public static GameObject Find(string name) { return Host.s_Objects.FirstOrDefault(g => g.m_Active && g.name == name); }
	}

	public class Component : Object
	{
		internal GameObject m_GO;
		public GameObject gameObject { get { return m_GO; } }
		public Transform transform { get { return m_GO.transform; } }
		public override string name { get { return m_GO.name; } set { m_GO.name = value; } }
		public Renderer renderer { get { return m_GO.renderer; } }
		public Collider collider { get { return m_GO.collider; } }
		public Animation animation { get { return m_GO.animation; } }
		public Camera camera { get { return m_GO.camera; } }
		public Component GetComponent(Type type) { return m_GO.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GO.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return m_GO.GetComponentInChildren(type); }
		public void SendMessage(string methodName, object value = null) { m_GO.SendMessage(methodName, value); }
		/// <summary>Called on each copy made by Instantiate, with the map from originals to copies.</summary>
		internal virtual void OnClone(Dictionary<object, object> map) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so changing it sends no OnEnable or OnDisable message, which
		/// Unity's enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		public void Invoke(string methodName, float time) { Host.s_Invokes.Add(new Host.Pending { m_Target = this, m_Method = methodName, m_Time = Time.time + time }); }
		public void CancelInvoke(string methodName) { Host.s_Invokes.RemoveAll(p => p.m_Target == this && p.m_Method == methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, System.Collections.IEnumerable
	{
		/// <summary>The children.</summary>
		public System.Collections.IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
	}

	/// <summary>
	/// Not part of Unity's API: the host side of this stand-in. The example builds objects, then calls
	/// Load (Awake on the active scripts) and Step (one frame of FrameTime seconds of game time).
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static bool s_Loaded;
		internal class Pending { public MonoBehaviour m_Target; public string m_Method; public float m_Time; }
		internal static List<Pending> s_Invokes = new List<Pending>();
		internal static List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static List<KeyValuePair<MonoBehaviour, System.Collections.IEnumerator>> s_Coroutines = new List<KeyValuePair<MonoBehaviour, System.Collections.IEnumerator>>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		/// <summary>A GUI click (GUI coordinates, y down) to be seen by this frame's OnGUI.</summary>
		public static Vector2? Click;
		/// <summary>Names of the clips played, oldest first.</summary>
		public static List<string> Sounds = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return s_Objects; } }

		/// <summary>Forgets the scene and every global setting, for a new scene.</summary>
		public static void Reset()
		{
			s_Objects.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Coroutines.Clear(); Sounds.Clear();
			s_Loaded = false; Click = null;
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0f; Time.timeScale = 1f;
			Input.Reset(); RenderSettings.fog = true; Physics.s_Ignored.Clear(); PlayerPrefs.Load(null);
		}

		/// <summary>Takes an object and its children out of the scene, as an asset to Instantiate.</summary>
		public static void Prefab(GameObject go)
		{
			s_Objects.Remove(go);
			foreach (Transform child in go.transform.m_Children) Prefab(child.gameObject);
		}

		public static void Load()
		{
			s_Loaded = true;
			foreach (GameObject go in s_Objects.ToArray()) AwakeObject(go);
		}

		internal static void AwakeObject(GameObject go)
		{
			if (!s_Loaded || !s_Objects.Contains(go)) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour) Awake((MonoBehaviour)c);
		}
		internal static void Awake(MonoBehaviour b)
		{
			if (b.m_Awoken) return;
			b.m_Awoken = true;
			Call(b, "Awake", null);
		}

		static bool Live(Component c) { return c && c.m_GO.active && (!(c is Behaviour) || ((Behaviour)c).enabled); }

		static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in s_Objects.ToArray())
				if (go.active && !go.m_Destroyed)
					foreach (Component c in go.m_Components)
						if (c is T && Live(c)) list.Add((T)c);
			return list;
		}

		/// <summary>One frame: Start, Update, coroutines, animation, LateUpdate, Invoke, triggers, OnGUI, cameras, Destroy.</summary>
		public static void Step()
		{
			// Every frame lasts exactly FrameTime seconds of game time, scaled by timeScale,
			// unlike Unity, where deltaTime is the measured length of the last frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad = Time.time;
			List<MonoBehaviour> scripts = Live<MonoBehaviour>();
			foreach (MonoBehaviour b in scripts)
			{
				Awake(b);
				if (!b.m_Started && Live(b)) { b.m_Started = true; Call(b, "Start", null); }
			}
			foreach (MonoBehaviour b in scripts) if (Live(b)) Call(b, "Update", null);
			// A coroutine started in Start or Update this frame is already in this list, so it
			// resumes again in the same frame rather than the next as in Unity. A yielded WWW is
			// waited for on the spot. Any other yielded value resumes after one frame, with no
			// timed waits.
			foreach (KeyValuePair<MonoBehaviour, System.Collections.IEnumerator> co in s_Coroutines.ToArray())
			{
				if (!co.Key) { s_Coroutines.Remove(co); continue; }
				if (co.Value.Current is WWW) ((WWW)co.Value.Current).Wait();
				if (!co.Value.MoveNext()) s_Coroutines.Remove(co);
			}
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			foreach (MonoBehaviour b in scripts) if (Live(b)) Call(b, "LateUpdate", null);
			foreach (Pending p in s_Invokes.ToArray())
				if (p.m_Time <= Time.time && s_Invokes.Remove(p) && p.m_Target) Call(p.m_Target, p.m_Method, null);
			// Triggers are checked once per frame, after LateUpdate and Invoke, where Unity steps
			// physics on its fixed timestep before Update.
			Physics.Step();
			// OnGUI runs once per frame, before the cameras, where Unity calls it after rendering,
			// once per GUI event.
			foreach (MonoBehaviour b in scripts) if (Live(b)) Call(b, "OnGUI", null);
			Click = null;
			foreach (Camera cam in Live<Camera>())
			{
				cam.m_GO.Message("OnPreRender", null, false);
				cam.m_GO.Message("OnPostRender", null, false);
			}
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
				if (d.Value <= Time.time && s_Destroys.Remove(d)) DestroyNow(d.Key);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
		}

		static void DestroyNow(Object o)
		{
			if (!o) return;
			o.m_Destroyed = true;
			if (o is Component)
			{
				((Component)o).m_GO.m_Components.Remove((Component)o);
				return;
			}
			GameObject go = o as GameObject;
			if (ReferenceEquals(go, null)) return;
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
			if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
			// No OnDisable or OnDestroy message is sent to the scripts, unlike Unity.
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			s_Methods[key] = m;
			return m;
		}

		/// <summary>Calls a script's method by name; an IEnumerator it returns runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg))
					arg = pt.IsEnum ? Enum.ToObject(pt, Convert.ToInt32(arg)) : Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture);
				args = new object[] { arg };
			}
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			System.Collections.IEnumerator co = result as System.Collections.IEnumerator;
			if (co != null && co.MoveNext()) s_Coroutines.Add(new KeyValuePair<MonoBehaviour, System.Collections.IEnumerator>(b, co));
			return true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Component comp = original as Component;
			GameObject source = comp != null ? comp.m_GO : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.m_Parent = null;
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (object o in map.Values.ToArray())
			{
				if (!(o is Component)) continue;
				((Component)o).OnClone(map);
				if (o is MonoBehaviour) Repoint(o, map);
			}
			foreach (object o in map.Values.ToArray())
				if (o is GameObject && ((GameObject)o).active) AwakeObject((GameObject)o);
			return comp != null ? (Object)map[comp] : copy;
		}

		static GameObject CloneTree(GameObject g, Dictionary<object, object> map)
		{
			GameObject c = (GameObject)g.CloneShallow();
			c.m_Components = new List<Component>();
			map[g] = c;
			s_Objects.Add(c);
			foreach (Component comp in g.m_Components)
			{
				// MemberwiseClone copies every field, private ones too, and shares lists and other
				// reference values with the original, where Unity's Instantiate copies serialized
				// fields only.
				Component cc = (Component)comp.CloneShallow();
				cc.m_GO = c;
				if (cc is MonoBehaviour) { ((MonoBehaviour)cc).m_Awoken = false; ((MonoBehaviour)cc).m_Started = false; }
				c.m_Components.Add(cc);
				map[comp] = cc;
			}
			Transform t = c.transform;
			t.m_Children = new List<Transform>();
			foreach (Transform child in g.transform.m_Children)
			{
				GameObject cg = CloneTree(child.gameObject, map);
				cg.transform.m_Parent = t;
				t.m_Children.Add(cg.transform);
			}
			return c;
		}

		/// <summary>Points a copied script's references to objects inside the copy at their copies.</summary>
		static void Repoint(object script, Dictionary<object, object> map)
		{
			for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(script), n;
					if (v is Object && map.TryGetValue(v, out n)) f.SetValue(script, n);
					else if (v is Object[])
					{
						Object[] arr = (Object[])((Object[])v).Clone();
						for (int i = 0; i < arr.Length; i++)
							if (arr[i] != null && map.TryGetValue(arr[i], out n)) arr[i] = (Object)n;
						f.SetValue(script, arr);
					}
				}
		}
	}
}
