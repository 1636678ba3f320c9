// Stand-in for the Unity engine: Application (platform, paths, scene loading, quit).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static ThreadPriority backgroundLoadingPriority { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		// The folder named by GAME_PERSISTENT_DATA_PATH (read at each call), else ~/.local/share/coinpusher; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/coinpusher");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); } }

		public static string loadedLevelName { get { return EngineHost.s_LoadedLevelName; } }

		// The switch happens at the end of the frame.
		public static void LoadLevel(int index) { EngineHost.RequestLoad(index, null, false); }
		public static void LoadLevel(string name) { EngineHost.RequestLoad(-1, name, false); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return EngineHost.RequestLoad(-1, levelName, true); }

		public static void OpenURL(string url) { }

		// OnApplicationQuit is sent at the end of the frame; the host stops running frames.
		public static void Quit() { EngineHost.quitRequested = true; }
	}
}
