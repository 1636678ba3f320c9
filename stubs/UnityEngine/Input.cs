// Stand-in for the Unity engine: Input (one finger, which is also the mouse: the taps and swipes given
// through EngineHost.Tap/Swipe play over the frames after; no keys pressed), Touch, TouchPhase, KeyCode,
// TouchScreenKeyboard.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		const float SWIPE_HOLD = 0.3f, SWIPE_MOVE = 0.1f;	// seconds a swipe rests at its start, then moves

		static readonly Queue<Touch> s_Given = new Queue<Touch>();	// the finger's state in each coming frame
		static bool s_Touching;
		static Touch s_Touch;
		static Vector3 s_MousePosition;

		public static int touchCount { get { return s_Touching ? 1 : 0; } }
		public static Touch[] touches { get { return s_Touching ? new[] { s_Touch } : new Touch[0]; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || !s_Touching) throw new System.ArgumentOutOfRangeException("index", "Index out of bounds.");
			return s_Touch;
		}

		// Where the finger is, or last was.
		public static Vector3 mousePosition { get { return s_MousePosition; } }

		// "Fire1" is the finger (the first mouse button).
		public static bool GetButton(string buttonName) { return Fire1(buttonName) && s_Touch.phase != TouchPhase.Ended; }
		public static bool GetButtonDown(string buttonName) { return Fire1(buttonName) && s_Touch.phase == TouchPhase.Began; }
		public static bool GetButtonUp(string buttonName) { return Fire1(buttonName) && s_Touch.phase == TouchPhase.Ended; }
		public static bool GetKeyDown(KeyCode key) { return false; }

		static bool Fire1(string buttonName) { return s_Touching && buttonName == "Fire1"; }

		// A tap: down in the next frame, up in the one after (after the taps and swipes given before).
		internal static void Tap(Vector2 position)
		{
			s_Given.Enqueue(new Touch(position, TouchPhase.Began));
			s_Given.Enqueue(new Touch(position, TouchPhase.Ended));
		}

		// A swipe: down at from, resting there a while (a press held), then moving to to, and up there.
		internal static void Swipe(Vector2 from, Vector2 to)
		{
			int hold = Mathf.CeilToInt(SWIPE_HOLD / EngineHost.frameStep), move = Mathf.CeilToInt(SWIPE_MOVE / EngineHost.frameStep);
			s_Given.Enqueue(new Touch(from, TouchPhase.Began));
			for (int i = 0; i < hold; i++) s_Given.Enqueue(new Touch(from, TouchPhase.Stationary));
			for (int i = 1; i < move; i++) s_Given.Enqueue(new Touch(new Vector2(from.x + (to.x - from.x) * i / move, from.y + (to.y - from.y) * i / move), TouchPhase.Moved));
			s_Given.Enqueue(new Touch(to, TouchPhase.Ended));
		}

		// At the start of each frame: the finger's next given state, or none.
		internal static void NextFrame()
		{
			s_Touching = s_Given.Count > 0;
			if (!s_Touching) return;
			s_Touch = s_Given.Dequeue();
			s_MousePosition = s_Touch.position;
		}

		internal static void Reset()
		{
			s_Given.Clear();
			s_Touching = false;
			s_Touch = default(Touch);
			s_MousePosition = Vector3.zero;
		}
	}

	public struct Touch
	{
		internal Touch(Vector2 position, TouchPhase phase) : this()
		{
			this.position = position;
			this.phase = phase;
		}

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
