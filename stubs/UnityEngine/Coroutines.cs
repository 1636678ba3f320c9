// Stand-in for the Unity engine: yield instructions, Coroutine and AsyncOperation (the scheduler is in Engine.cs).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// The scheduler keeps a coroutine waiting while the yielded instruction's keepWaiting is true.
	public class YieldInstruction
	{
		internal virtual bool keepWaiting { get { return false; } }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();	// nested IEnumerators on top
		internal object m_Wait;		// what the coroutine yielded last
		internal int m_Frame;		// the frame it yielded in
		internal float m_Until;		// end time of a WaitForSeconds
		internal bool m_Done;
		internal override bool keepWaiting { get { return !m_Done; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		internal override bool keepWaiting { get { return !isDone; } }
	}
}
