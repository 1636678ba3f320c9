// Stand-in for the Unity engine: AudioSource and AudioClip (holders; no sound is played).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public float time { get; set; }
		/// <summary>
		/// Always false, even after Play, unlike Unity, where it is true while the clip plays.
		/// </summary>
		public bool isPlaying { get { return false; } }

		public void Play() { }
		public void Pause() { }
		public void Stop() { time = 0f; }
	}
}
