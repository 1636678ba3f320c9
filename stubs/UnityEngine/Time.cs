// Stand-in for the Unity engine: Time, advanced by EngineHost.frameStep each frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_DeltaTime, s_FixedTime, s_Realtime;
		internal static int s_FrameCount;
		internal static bool s_InFixedUpdate;

		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float deltaTime { get { return s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime; } }
		public static float time { get { return s_InFixedUpdate ? s_FixedTime : s_Time; } }
		/// <summary>
		/// Unlike Unity, which reads the real clock, this value only adds up each frame's unscaled
		/// step in BeginFrame.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_Realtime; } }
		public static int frameCount { get { return s_FrameCount; } }

		internal static void BeginFrame(float step)
		{
			s_FrameCount++;
			s_DeltaTime = step * timeScale;
			s_Time += s_DeltaTime;
			s_Realtime += step;
		}

		internal static void Reset()
		{
			s_Time = s_DeltaTime = s_FixedTime = s_Realtime = 0f;
			s_FrameCount = 0;
			s_InFixedUpdate = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
