// Stand-in for the Unity engine: the player loop. EngineHost is the stand-in's own API for the host program
// and tests: build settings, scene loading, frame stepping, taps and swipes, messages, coroutines, deferred destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float frameStep = 1f / 60f;
		public static bool quitRequested;
		public static readonly List<string> log = new List<string>();

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();	// objects in the scene, in creation order
		static readonly List<Object> s_ToDestroy = new List<Object>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();

		class Scene { public int index; public string name, rootName; public object[] parts; }
		static readonly List<Scene> s_Scenes = new List<Scene>();
		static Scene s_NextScene;
		static readonly List<AsyncOperation> s_LoadOperations = new List<AsyncOperation>();
		internal static string s_LoadedLevelName = "";
		static bool s_QuitSent;

		// --- build settings and scenes ---

		// parts: the component types of the root object; a string names a child path under the root
		// (made as needed), and the types after it go on that child.
		public static void RegisterScene(int index, string sceneName, string rootObjectName, params object[] parts)
		{
			s_Scenes.RemoveAll(s => s.index == index);
			s_Scenes.Add(new Scene { index = index, name = sceneName, rootName = rootObjectName, parts = parts });
		}

		public static void ClearScenes() { s_Scenes.Clear(); }

		public static void LoadScene(int index) { Load(FindScene(index, null) ?? throw new ArgumentException("no scene " + index)); }
		public static void LoadScene(string name) { Load(FindScene(-1, name) ?? throw new ArgumentException("no scene " + name)); }

		static Scene FindScene(int index, string name)
		{
			return s_Scenes.Find(s => name == null ? s.index == index : s.name == name);
		}

		// Application.LoadLevel/LoadLevelAsync: the switch happens at the end of the frame.
		internal static AsyncOperation RequestLoad(int index, string name, bool async)
		{
			Scene scene = FindScene(index, name);
			if (scene == null)
			{
				Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			s_NextScene = scene;
			if (!async) return null;
			var op = new AsyncOperation();
			s_LoadOperations.Add(op);
			return op;
		}

		// Destroys everything not kept by DontDestroyOnLoad, then creates the scene's root object.
		static void Load(Scene scene)
		{
			s_NextScene = null;
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.m_Parent == null && !go.m_Kept) DestroyNow(go, true);
			FlushDestroys();
			s_LoadedLevelName = scene.name;
			var root = new GameObject(scene.rootName, false);
			AddParts(root, scene.parts);
			Spawn(root);
			foreach (AsyncOperation op in s_LoadOperations) { op.isDone = true; op.progress = 1f; }
			s_LoadOperations.Clear();
		}

		// Builds a scene's or prefab's objects: types go on the root, a string names a child path under
		// the root ("" is the root itself; made as needed), and the types after it go on that child; a
		// string "Type.member = value" is a value of that object's, set once all objects are made.
		internal static void AddParts(GameObject root, IEnumerable<object> parts)
		{
			GameObject target = root;
			var values = new List<KeyValuePair<GameObject, string>>();
			foreach (object part in parts)
			{
				if (!(part is string path)) { target.AddComponentRaw((Type)part); continue; }
				if (path.Contains("=")) { values.Add(new KeyValuePair<GameObject, string>(target, path)); continue; }
				target = root;
				foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Transform child = target.transform.Find(name);
					if (child == null) { child = new GameObject(name, false).transform; child.parent = target.transform; }
					target = child.gameObject;
				}
			}
			foreach (KeyValuePair<GameObject, string> value in values) Resources.SetValue(root, value.Key, value.Value);
		}

		// --- frames ---

		// A tap or a swipe at screen positions, played by Input over the frames after.
		public static void Tap(Vector2 screenPosition) { Input.Tap(screenPosition); }
		public static void Swipe(Vector2 from, Vector2 to) { Input.Swipe(from, to); }

		public static void Step()
		{
			Time.BeginFrame(frameStep);
			Input.NextFrame();
			CallStarts();
			Time.s_InFixedUpdate = true;
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours())
					if (b.m_Started && Runs(b)) Call(b, "FixedUpdate");
			}
			Time.s_InFixedUpdate = false;
			CallStarts();
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_Started && Runs(b)) Call(b, "Update");
			ResumeCoroutines(false);
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_Started && Runs(b)) Call(b, "LateUpdate");
			ResumeCoroutines(true);
			FlushDestroys();
			if (s_NextScene != null) Load(s_NextScene);
			if (quitRequested) Quit();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !s_QuitSent; i++) Step();
		}

		public static bool RunUntil(Func<bool> cond, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (cond()) return true;
				Step();
			}
			return cond();
		}

		// Sends OnApplicationQuit once (Application.Quit asks for it at the end of the frame).
		public static void Quit()
		{
			quitRequested = true;
			if (s_QuitSent) return;
			s_QuitSent = true;
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy) Call(b, "OnApplicationQuit");
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy) Call(b, "OnApplicationPause", paused);
		}

		// Destroys every object at once without messages and clears the frame state; registered scenes stay.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) DestroyNow(go, false);
			s_Objects.Clear();
			s_ToDestroy.Clear();
			s_Coroutines.Clear();
			s_NextScene = null;
			s_LoadOperations.Clear();
			s_LoadedLevelName = "";
			quitRequested = false;
			s_QuitSent = false;
			Time.Reset();
			Input.Reset();
			Resources.ClearCache();
			lock (log) log.Clear();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects)
				foreach (Component c in go.m_Components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runs(MonoBehaviour b) { return !b.m_Destroyed && b.m_Enabled && b.gameObject.activeInHierarchy; }

		static void CallStarts()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_Awoken && !b.m_Started && Runs(b))
				{
					b.m_Started = true;
					Call(b, "Start");
				}
		}

		// --- object life ---

		// Puts a finished tree into the scene and wakes it when active.
		internal static void Spawn(GameObject go)
		{
			Enter(go);
			if (go.activeInHierarchy) SetActiveTree(go, true);
		}

		static void Enter(GameObject go)
		{
			go.m_InScene = true;
			s_Objects.Add(go);
			foreach (Transform child in go.transform.m_Children) Enter(child.gameObject);
		}

		// Awake/OnEnable (or OnDisable and stopping coroutines) for the behaviours of the objects that change.
		internal static void SetActiveTree(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				if (active) b.Activate();
				else
				{
					b.Disable();
					StopCoroutines(b, null);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf) SetActiveTree(child.gameObject, active);
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj != null && !s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
		}

		static void FlushDestroys()
		{
			while (s_ToDestroy.Count > 0)
			{
				Object[] list = s_ToDestroy.ToArray();
				s_ToDestroy.Clear();
				foreach (Object o in list) DestroyNow(o, true);
			}
		}

		static void DestroyNow(Object obj, bool messages)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				go.transform.Attach(null);
				DestroyTree(go, messages);
			}
			else if (c is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (c != null)
			{
				DestroyComponent(c, messages);
				c.gameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go, bool messages)
		{
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject, messages);
			foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, messages);
			s_Objects.Remove(go);	// while alive: Equals makes all destroyed objects equal
			go.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool messages)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && messages)
			{
				b.Disable();
				if (b.m_Awoken) Call(b, "OnDestroy");
			}
			if (b != null) StopCoroutines(b, null);
			c.m_Destroyed = true;
		}

		// --- messages ---

		// The method by name on the most derived type that has one, private ones included; one taking a
		// parameter is preferred when a value is given, else one without.
		static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			MethodInfo found;
			if (s_Methods.TryGetValue((type, name, withValue), out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1 || m.ContainsGenericParameters) continue;
					if (found == null || n == (withValue ? 1 : 0)) found = m;
				}
			s_Methods[(type, name, withValue)] = found;
			return found;
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object value, bool runRoutine)
		{
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				if (runRoutine && result is IEnumerator) StartCoroutine(b, (IEnumerator)result, m.Name);
				return result;
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
				return null;
			}
		}

		// A message (Awake, Update, SendMessage ...); false when the behaviour has no such method.
		internal static bool Call(MonoBehaviour b, string name, object value = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name, value != null);
			if (m == null) return false;
			Invoke(b, m, value, true);
			return true;
		}

		internal static IEnumerator GetRoutine(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name, value != null);
			if (m != null) return Invoke(b, m, value, false) as IEnumerator;
			Debug.LogError("Coroutine '" + name + "' couldn't be started!");
			return null;
		}

		// --- coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = owner, m_Name = name };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine until it yields something to wait for, or ends. A yielded IEnumerator runs nested.
		static void Advance(Coroutine co)
		{
			while (co.m_Stack.Count > 0)
			{
				IEnumerator e = co.m_Stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex)
				{
					Debug.LogException(ex);
					break;
				}
				if (co.m_Done) return;
				if (!more) { co.m_Stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { co.m_Stack.Push((IEnumerator)y); continue; }
				co.m_Wait = y;
				co.m_Frame = Time.frameCount;
				if (y is WaitForSeconds) co.m_Until = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
			Stop(co);
			// A coroutine waiting on this one goes on at once.
			foreach (Coroutine w in s_Coroutines.ToArray())
				if (ReferenceEquals(w.m_Wait, co) && !w.m_Done) Advance(w);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.m_Wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || co.m_Frame >= Time.frameCount) return false;
			if (co.m_Wait is WaitForSeconds) return Time.time >= co.m_Until;
			YieldInstruction y = co.m_Wait as YieldInstruction;
			return y == null || !y.keepWaiting;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (!co.m_Done && Ready(co, endOfFrame)) Advance(co);
		}

		internal static void Stop(Coroutine co)
		{
			co.m_Done = true;
			co.m_Stack.Clear();
			s_Coroutines.Remove(co);
		}

		// All coroutines of a behaviour (name null), or those started by that name.
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (ReferenceEquals(co.m_Owner, owner) && (name == null || co.m_Name == name)) Stop(co);
		}
	}
}
