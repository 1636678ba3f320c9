// Stand-in for the Unity engine: the legacy Network (no peer-to-peer networking here: a
// connection attempt fails).
namespace UnityEngine
{
	public enum NetworkConnectionError { ConnectionFailed }

	public static class Network
	{
		public static NetworkConnectionError Connect(string IP, int remotePort) { return NetworkConnectionError.ConnectionFailed; }
	}
}
