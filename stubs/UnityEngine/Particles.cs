// Stand-in for the Unity engine: ParticleSystem (a holder with no particles; a system that is
// played plays during the frame of the Play call and has ended by the next frame).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		int m_PlayFrame = -1;
		[SerializeField] bool m_Loop = true;
		[SerializeField] float m_PlaybackSpeed = 1f;
		[SerializeField] bool m_EnableEmission = true;

		public bool isPlaying { get { return m_PlayFrame == Time.frameCount; } }
		public float time { get; set; }
		public float duration { get { return 0f; } }
		public int particleCount { get { return 0; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float playbackSpeed { get { return m_PlaybackSpeed; } set { m_PlaybackSpeed = value; } }
		public bool enableEmission { get { return m_EnableEmission; } set { m_EnableEmission = value; } }

		public void Play() { m_PlayFrame = Time.frameCount; }
		public void Pause() { m_PlayFrame = -1; }
		public void Stop() { m_PlayFrame = -1; time = 0f; }
	}
}
