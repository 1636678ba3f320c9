// Stand-in for the Unity engine: GUIUtility (the clipboard is a string held in this process).
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}
}
