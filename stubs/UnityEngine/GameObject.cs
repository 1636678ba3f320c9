// Stand-in for the Unity engine: GameObject (components, active flags, tags, Find by name or path, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_InScene;	// false for prefab templates and copies being built
		internal bool m_Kept;		// DontDestroyOnLoad
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			tag = "Untagged";
			m_Transform = (Transform)AddComponentRaw(typeof(Transform));
			if (inScene) EngineHost.Spawn(this);
		}

		public string tag { get; set; }
		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_InScene && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == m_ActiveSelf) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy) EngineHost.SetActiveTree(this, !was);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		// Searches this object and its children that are active (as Unity does by default).
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list)
		{
			if (!go.m_ActiveSelf) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_Transform.m_Children) Collect(child.gameObject, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentRaw(componentType);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy) b.Activate();
			return c;
		}

		internal Component AddComponentRaw(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		// Calls the method on every MonoBehaviour of this object, private ones included; an IEnumerator result runs as a coroutine.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && EngineHost.Call((MonoBehaviour)c, methodName, value)) received = true;
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Finds an active object by name, or by a path matched from its end: the object's own name, then
		// its parent's and so on up, a '/' between two names optional ("a/b/c", "a/bc"); a leading "/"
		// ties the path's first name to a root object.
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			foreach (GameObject go in EngineHost.s_Objects)
				if (!go.m_Destroyed && go.activeInHierarchy && Matches(go.m_Transform, path, rooted)) return go;
			return null;
		}

		static bool Matches(Transform t, string path, bool rooted)
		{
			for (; t != null; t = t.m_Parent)
			{
				if (!path.EndsWith(t.gameObject.name, StringComparison.Ordinal)) return false;
				path = path.Substring(0, path.Length - t.gameObject.name.Length);
				if (path.Length == 0) return !rooted || t.m_Parent == null;
				if (path.EndsWith("/", StringComparison.Ordinal)) path = path.Substring(0, path.Length - 1);
			}
			return false;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in EngineHost.s_Objects)
				if (go.tag == tag && !go.m_Destroyed && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}
}
