// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (enable state, lifecycle flags, coroutines).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		/// <summary>
		/// After the component is destroyed this still returns its object, unlike Unity, which
		/// throws a MissingReferenceException.
		/// </summary>
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		internal override string GetName() { return ReferenceEquals(m_GameObject, null) ? base.GetName() : m_GameObject.name; }
		internal override void SetName(string value) { if (ReferenceEquals(m_GameObject, null)) base.SetName(value); else m_GameObject.name = value; }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b == null) return;
				if (value) b.Activate();
				else b.Disable();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnableCalled;

		// Awake on first activation, then OnEnable when enabled.
		internal void Activate()
		{
			if (m_Destroyed || !gameObject.activeInHierarchy) return;
			if (!m_Awoken)
			{
				m_Awoken = true;
				EngineHost.Call(this, "Awake");
			}
			if (m_Enabled && !m_OnEnableCalled && !m_Destroyed && gameObject.activeInHierarchy)
			{
				m_OnEnableCalled = true;
				EngineHost.Call(this, "OnEnable");
			}
		}

		internal void Disable()
		{
			if (!m_OnEnableCalled) return;
			m_OnEnableCalled = false;
			EngineHost.Call(this, "OnDisable");
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			return EngineHost.StartCoroutine(this, EngineHost.GetRoutine(this, methodName, value), methodName);
		}

		// Stops the coroutines of this behaviour that were started by name.
		public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, methodName); }

		// Stops the one coroutine that StartCoroutine returned.
		public void StopCoroutine(Coroutine routine) { if (routine != null && ReferenceEquals(routine.m_Owner, this)) EngineHost.Stop(routine); }

		public static void print(object message) { Debug.Log(message); }
	}
}
