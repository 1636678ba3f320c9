// Stand-in for the Unity engine: Camera (viewport rect, orthographic or perspective projection
// between screen pixels and world points; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> s_Cameras = new List<Camera>();

		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		[SerializeField] int m_CullingMask = -1;
		[SerializeField] Color m_BackgroundColor = Color.black;

		public Camera() { s_Cameras.Add(this); }

		// The enabled cameras of active objects, in the order they were made.
		public static Camera[] allCameras
		{
			get
			{
				s_Cameras.RemoveAll(c => c.m_Destroyed);
				return s_Cameras.FindAll(c => c.enabled && !ReferenceEquals(c.gameObject, null) && c.gameObject.activeInHierarchy).ToArray();
			}
		}

		// The camera tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera[] all = allCameras;
				foreach (Camera c in all)
					if (c.gameObject.tag == "MainCamera") return c;
				return all.Length > 0 ? all[0] : null;
			}
		}

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
		public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }

		public Rect pixelRect
		{
			get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		// Half the view's height at distance z in front of the camera.
		float _HalfHeight(float z)
		{
			return m_Orthographic ? m_OrthographicSize : z * (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad * 0.5f);
		}

		// position.z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float h = _HalfHeight(position.z);
			float nx = (position.x - r.x) / r.width * 2f - 1f;
			float ny = (position.y - r.y) / r.height * 2f - 1f;
			Vector3 local = new Vector3(nx * h * r.width / r.height, ny * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = _HalfHeight(local.z);
			float nx = h == 0f ? 0f : local.x / (h * r.width / r.height);
			float ny = h == 0f ? 0f : local.y / h;
			return new Vector3(r.x + (nx + 1f) * 0.5f * r.width, r.y + (ny + 1f) * 0.5f * r.height, local.z);
		}
	}
}
