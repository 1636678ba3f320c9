// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip, WrapMode.
// No curves are evaluated: a clip that is played plays during the frame of the Play call and the
// next one (code that polls it from its next Update sees it playing), and has ended after that.
// A clip's state is made the first time it is named; the clips a prefab names (m_Animations) are found by GetClip.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default, Once }

	public sealed class AnimationClip : Object
	{
		public float length { get { return 0f; } }
		public WrapMode wrapMode { get; }
	}

	public sealed class AnimationState
	{
		internal int m_PlayFrame = -1;

		internal AnimationState(AnimationClip clip)
		{
			this.clip = clip;
			speed = 1f;
		}

		public AnimationClip clip { get; private set; }
		public string name { get { return clip.name; } }
		public float time { get; set; }
		public float speed { get; set; }
		public float length { get { return clip.length; } }
		public bool enabled
		{
			get { return m_PlayFrame >= 0 && Time.frameCount - m_PlayFrame <= 1; }
			set { m_PlayFrame = value ? Time.frameCount : -1; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		[SerializeField] List<string> m_Animations = new List<string>();
		AnimationClip m_Clip;

		AnimationState _State(string name)
		{
			foreach (AnimationState s in m_States)
				if (s.name == name) return s;
			var state = new AnimationState(new AnimationClip { name = name });
			m_States.Add(state);
			return state;
		}

		public AnimationState this[string name] { get { return _State(name); } }

		// The default clip (a blank one named after the object unless one is set).
		public AnimationClip clip
		{
			get { return m_Clip ?? (m_Clip = _State(name).clip); }
			set { m_Clip = value; }
		}

		public AnimationClip GetClip(string name)
		{
			foreach (AnimationState s in m_States)
				if (s.name == name) return s.clip;
			return m_Animations.Contains(name) ? _State(name).clip : null;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States)
					if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			return GetClip(name) != null && _State(name).enabled;
		}

		public bool Play() { return Play(clip.name); }

		public bool Play(string animation)
		{
			foreach (AnimationState s in m_States) s.enabled = false;
			_State(animation).enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in m_States) s.time = 0f;
		}

		public void Sample() { }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}
}
