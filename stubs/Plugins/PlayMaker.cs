// Stand-in for PlayMaker (HutongGames): action base class, attributes, variables, Fsm, PlayMakerFSM.
// An Fsm runs its states in order: entering a state calls OnEnter on its actions, then OnUpdate each
// frame on those not finished; when all have called Finish() the next state is entered. The last
// state stays active. The state graphs are assets: the plain prefab form gives a PlayMakerFSM its
// states (PlayMakerFSM.m_States lines), and its Fsm is built from them on first use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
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
		public bool IsNone { get { return UseVariable && string.IsNullOrEmpty(Name); } }	// set to use a variable, and none named
	}

	public class FsmGameObject : NamedVariable
	{
		public GameObject Value;
	}

	public class FsmVector3 : NamedVariable
	{
		public Vector3 Value;
	}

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
	// The graph, a line each in the plain prefab form ("PlayMakerFSM.m_States = line"): "state: Action ..."
	// adds actions to a state (states in the order first named; "state:" alone, one with none);
	// "state: Action.field = value" sets a field of the state's first action of that type: a string as it
	// is, numbers, bools and enums, a FsmOwnerDefault by "/child/path" from this FSM's object ("/" is
	// the object itself), an asset (Texture ...) by its Resources path.
	[SerializeField] List<string> m_States = new List<string>();
	HutongGames.PlayMaker.Fsm mFsm;

	public HutongGames.PlayMaker.Fsm Fsm
	{
		get
		{
			if (mFsm == null) mFsm = new HutongGames.PlayMaker.Fsm { Owner = this, States = _ReadStates() };
			return mFsm;
		}
	}

	public string ActiveStateName { get { return Fsm.ActiveStateName; } }

	void Start()
	{
		if (!Fsm.Started) Fsm.Start();
	}

	void Update() { Fsm.Update(); }

	HutongGames.PlayMaker.FsmState[] _ReadStates()
	{
		var states = new List<HutongGames.PlayMaker.FsmState>();
		foreach (string line in m_States)
		{
			int colon = line.IndexOf(':');
			string stateName = line.Substring(0, colon).Trim(), rest = line.Substring(colon + 1).Trim();
			int equals = rest.IndexOf('=');
			var state = states.Find(x => x.Name == stateName);
			if (state == null) states.Add(state = new HutongGames.PlayMaker.FsmState { Name = stateName });
			var actions = new List<HutongGames.PlayMaker.FsmStateAction>(state.Actions);
			if (equals < 0)
				foreach (string typeName in rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Type type = _FindType(typeName);
					if (type == null) Debug.LogError("PlayMakerFSM: unknown action '" + typeName + "' on " + stateName);
					else actions.Add(_NewAction(type));
				}
			else
			{
				string target = rest.Substring(0, equals).Trim(), text = rest.Substring(equals + 1).Trim();
				int dot = target.LastIndexOf('.');
				Type type = _FindType(target.Substring(0, dot));
				var action = actions.Find(a => type != null && type.IsInstanceOfType(a));
				FieldInfo f = action == null ? null : type.GetField(target.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f == null) Debug.LogError("PlayMakerFSM: no action field for '" + line + "' on " + stateName);
				else f.SetValue(action, _Value(f.FieldType, text));
			}
			state.Actions = actions.ToArray();
		}
		return states.ToArray();
	}

	// An action as the editor adds it (Reset); as PlayMaker loads it, its variable fields are never null.
	static HutongGames.PlayMaker.FsmStateAction _NewAction(Type type)
	{
		var action = (HutongGames.PlayMaker.FsmStateAction)Activator.CreateInstance(type);
		action.Reset();
		foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.GetValue(action) == null && (typeof(HutongGames.PlayMaker.NamedVariable).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(HutongGames.PlayMaker.FsmOwnerDefault)))
				f.SetValue(action, Activator.CreateInstance(f.FieldType));
		return action;
	}

	object _Value(Type type, string text)
	{
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		if (type == typeof(HutongGames.PlayMaker.FsmOwnerDefault))
		{
			Transform t = text == "/" ? transform : transform.Find(text.Substring(1));
			if (t == null) Debug.LogError("PlayMakerFSM: no object '" + text + "' under " + name);
			var go = new HutongGames.PlayMaker.FsmGameObject { Name = text, Value = t != null ? t.gameObject : null };
			return new HutongGames.PlayMaker.FsmOwnerDefault { GameObject = go };
		}
		return Resources.Load(text, type);
	}

	// The game's actions (HutongGames.PlayMaker.Actions), by their name.
	static Type _FindType(string name)
	{
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type t = a.GetType("HutongGames.PlayMaker.Actions." + name) ?? a.GetType(name);
			if (t != null && typeof(HutongGames.PlayMaker.FsmStateAction).IsAssignableFrom(t)) return t;
		}
		return null;
	}
}
