// Stand-in for the Unity engine: Input (a machine with no touches, no buttons and no keys pressed),
// Touch, TouchPhase, KeyCode, TouchScreenKeyboard.
namespace UnityEngine
{
	public static class Input
	{
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { throw new System.ArgumentOutOfRangeException("index", "Index out of bounds."); }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public struct Touch
	{
		public int fingerId { get; private set; }
		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum KeyCode { A, Escape, F1, F7 }

	public enum TouchScreenKeyboardType { NumberPad, NumbersAndPunctuation }

	// No on-screen keyboard is shown.
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return new TouchScreenKeyboard(); }
	}
}
