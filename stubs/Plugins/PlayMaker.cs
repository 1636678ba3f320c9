// Stand-in for PlayMaker (HutongGames): action base class, attributes, variables, Fsm, PlayMakerFSM.
// An Fsm runs its states in order: entering a state calls OnEnter on its actions, then OnUpdate each
// frame on those not finished; when all have called Finish() the next state is entered. The last
// state stays active. The state graphs are assets, so a test gives the states.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory { Audio, GameObject, UI }

	public enum UIHint { Variable }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(ActionCategory category) { }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint) { }
	}

	public abstract class NamedVariable
	{
		public string Name;
		public bool UseVariable;
	}

	public class FsmGameObject : NamedVariable
	{
		public GameObject Value;
	}

	public class FsmVector3 : NamedVariable { }

	public class FsmOwnerDefault
	{
		public FsmGameObject GameObject = new FsmGameObject();
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }
		public bool Finished { get; internal set; }

		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }
		public void Finish() { Finished = true; }
	}

	public class FsmState
	{
		public string Name;
		public FsmStateAction[] Actions = new FsmStateAction[0];
	}

	public class Fsm
	{
		public FsmState[] States = new FsmState[0];
		public MonoBehaviour Owner { get; internal set; }
		public bool Started { get; private set; }
		int mActive = -1;

		public string ActiveStateName { get { return mActive >= 0 ? States[mActive].Name : null; } }

		// The object named by ownerDefault, or the owner's object when none is named.
		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null) return null;
			GameObject go = ownerDefault.GameObject != null ? ownerDefault.GameObject.Value : null;
			if (go != null) return go;
			return Owner != null ? Owner.gameObject : null;
		}

		public void Start()
		{
			Started = true;
			if (States.Length > 0) Enter(0);
		}

		// Leaves the active state; the FSM starts again from its first state on Start.
		public void Stop()
		{
			Started = false;
			mActive = -1;
		}

		public void Update()
		{
			if (mActive < 0) return;
			int state = mActive;
			foreach (FsmStateAction a in States[state].Actions)
			{
				if (!a.Finished) a.OnUpdate();
				if (mActive != state) return;
			}
			Next();
		}

		void Enter(int index)
		{
			mActive = index;
			foreach (FsmStateAction a in States[index].Actions)
			{
				a.Fsm = this;
				a.Finished = false;
			}
			foreach (FsmStateAction a in States[index].Actions)
			{
				a.OnEnter();
				if (mActive != index) return;
			}
			Next();
		}

		void Next()
		{
			if (mActive + 1 >= States.Length) return;
			foreach (FsmStateAction a in States[mActive].Actions)
				if (!a.Finished) return;
			Enter(mActive + 1);
		}
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	HutongGames.PlayMaker.Fsm mFsm;

	public HutongGames.PlayMaker.Fsm Fsm
	{
		get
		{
			if (mFsm == null) mFsm = new HutongGames.PlayMaker.Fsm { Owner = this };
			return mFsm;
		}
	}

	public string ActiveStateName { get { return Fsm.ActiveStateName; } }

	void Start()
	{
		if (!Fsm.Started) Fsm.Start();
	}

	void Update() { Fsm.Update(); }
}
