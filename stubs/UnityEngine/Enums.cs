// Stand-in for the Unity engine: enums of Application and WWW.
namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public enum ThreadPriority { Low, Normal, High }
}
