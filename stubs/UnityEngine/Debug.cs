// Stand-in for the Unity engine: Debug, writing to the console and to EngineHost.log.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogException(Exception exception) { Write("Exception", exception); }

		static void Write(string level, object message)
		{
			string line = level + ": " + (message ?? "Null");
			lock (EngineHost.log)
			{
				Console.Out.WriteLine(line);
				EngineHost.log.Add(line);
			}
		}
	}
}
