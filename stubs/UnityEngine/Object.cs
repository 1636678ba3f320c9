// Stand-in for the Unity engine: Object, the base of every engine object
// (destroyed objects equal null, deferred Destroy, Instantiate copies, DontDestroyOnLoad).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		/// <summary>
		/// Unity returns the object's instance ID here. This stub uses the default reference hash,
		/// which still agrees with ==, since both go by reference identity.
		/// </summary>
		public override int GetHashCode() { return base.GetHashCode(); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.m_Kept = true;
		}

		public static Object Instantiate(Object original)
		{
			return Copy(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Copy(original, true, position, rotation);
		}

		static Object Copy(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
			{
				Object o = (Object)original.MemberwiseClone();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Behaviour) ((Behaviour)pair.Value).m_Enabled = ((Behaviour)pair.Key).m_Enabled;
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = place ? position : source.transform.position;
			copy.transform.localRotation = place ? rotation : source.transform.rotation;
			EngineHost.Spawn(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform, s = source.transform;
			t.m_LocalPosition = s.m_LocalPosition;
			t.m_LocalRotation = s.m_LocalRotation;
			t.m_LocalScale = s.m_LocalScale;
			if (parent != null) t.Attach(parent.transform);
			foreach (Component c in source.m_Components)
				if (!(c is Transform)) map[c] = go.AddComponentRaw(c.GetType());
			foreach (Transform child in s.m_Children) CopyTree(child.gameObject, go, map);
			return go;
		}

		// Copies what Unity serializes: public or [SerializeField] fields (not readonly or [NonSerialized]).
		// Lists, arrays and [Serializable] classes are copied deeply; references into the copied tree are re-pointed.
		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value;
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (CopyValue(f.GetValue(source), map, depth, out value)) f.SetValue(target, value);
				}
		}

		static bool CopyValue(object value, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			// A null field is copied as null. Unity's serializer does not keep null in a field of
			// a [Serializable] class type; it gives that field a new empty instance instead.
			if (value == null || value is string || value.GetType().IsValueType) return true;
			if (value is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)value, out mapped)) result = mapped;
				return true;
			}
			Type type = value.GetType();
			if (depth > 7) return false;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				var source = (Array)value;
				Array array = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object item;
					CopyValue(source.GetValue(i), map, depth + 1, out item);
					array.SetValue(item, i);
				}
				result = array;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value)
				{
					object item;
					CopyValue(e, map, depth + 1, out item);
					list.Add(item);
				}
				result = list;
				return true;
			}
			if (type.IsGenericType || !type.IsDefined(typeof(SerializableAttribute), false) || type.FullName.StartsWith("System.")) return false;
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : FormatterServices.GetUninitializedObject(type);
			CopyFields(value, copy, map, depth + 1);
			result = copy;
			return true;
		}
	}
}
