// Stand-in for the Unity engine: Resources and TextAsset. Assets are read from the folder "Resources" beside the
// built game (GAME_RESOURCES_PATH overrides): text files are TextAssets, "<path>.prefab" lists a prefab's component
// types, a line "child/path: Type ..." for each child, and its values, a line "[child/path:] Type.member = value"
// each; an (empty) "<path>.mat" is a material; a missing prefab, texture or sound is a blank placeholder, a missing text is null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".tsv", ".csv", ".xml", ".bytes", "" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		static string Folder
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") : path;
			}
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// The same asset object is handed out for the same path and type.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object asset;
			if (s_Cache.TryGetValue(key, out asset) && asset != null) return asset;
			asset = Read(path, systemTypeInstance);
			if (asset != null) s_Cache[key] = asset;
			return asset;
		}

		static Object Read(string path, Type type)
		{
			string file = Path.Combine(Folder, path), name = Path.GetFileName(path);
			bool wantsObject = type.IsAssignableFrom(typeof(GameObject));
			if (wantsObject && File.Exists(file + ".prefab")) return Prefab(file + ".prefab", name);
			if (type.IsAssignableFrom(typeof(Material)) && File.Exists(file + ".mat")) return new Material((Shader)null) { name = name };
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in s_TextExtensions)
					if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = name };
			Object blank = null;
			if (wantsObject) blank = new GameObject(name, false);
			else if (typeof(Texture).IsAssignableFrom(type)) blank = new Texture2D();
			else if (typeof(AudioClip).IsAssignableFrom(type)) blank = new AudioClip();
			if (blank != null) blank.name = name;
			return blank;
		}

		// A template outside the scene: Instantiate puts copies of it into the scene. Each line is
		// "[child/path:] Type Type ...": component types of the root, or of the child that the path names,
		// or "[child/path:] Type.member = value": a value (SetValue).
		static GameObject Prefab(string file, string name)
		{
			var go = new GameObject(name, false);
			var parts = new List<object>();
			foreach (string line in File.ReadAllLines(file))
			{
				int colon = line.IndexOf(':'), equals = line.IndexOf('=');
				if (equals >= 0 && colon > equals) colon = -1;
				parts.Add(colon < 0 ? "" : line.Substring(0, colon).Trim());
				if (equals >= 0) { parts.Add(line.Substring(colon + 1).Trim()); continue; }
				foreach (string typeName in line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Type type = FindType(typeName);
					if (type == null) Debug.LogError("Resources: unknown component type '" + typeName + "' in " + file);
					else if (type != typeof(Transform)) parts.Add(type);
				}
			}
			EngineHost.AddParts(go, parts);
			return go;
		}

		// A value "Type.member = value" on target's first component of Type (GameObject: target itself), set
		// through the member's field or property, public or not. The text is read by the member's type: a
		// string as it is; numbers, bools and enums; structs (vectors, colours, rects) as numbers separated by
		// spaces; an engine object by its Resources path, or by "/child/path" in root's tree ("/" is root); a
		// list or array gets the value appended.
		internal static void SetValue(GameObject root, GameObject target, string line)
		{
			int equals = line.IndexOf('='), dot = line.LastIndexOf('.', equals);
			string typeName = line.Substring(0, dot).Trim(), member = line.Substring(dot + 1, equals - dot - 1).Trim(), text = line.Substring(equals + 1).Trim();
			object owner = typeName == "GameObject" ? target : null;
			Type type = owner == null ? FindType(typeName) : null;
			if (type != null) owner = target.m_Components.Find(c => type.IsInstanceOfType(c));
			for (Type t = owner == null ? null : owner.GetType(); t != null; t = t.BaseType)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo f = t.GetField(member, flags);
				if (f != null) { f.SetValue(owner, Parse(f.FieldType, text, f.GetValue(owner), root)); return; }
				PropertyInfo p = t.GetProperty(member, flags);
				if (p != null && p.CanWrite) { p.SetValue(owner, Parse(p.PropertyType, text, p.CanRead ? p.GetValue(owner) : null, root)); return; }
			}
			Debug.LogError("Resources: no member for '" + line + "' on " + target.name);
		}

		static object Parse(Type type, string text, object current, GameObject root)
		{
			if (type == typeof(string)) return text;
			if (type.IsArray)
			{
				var list = new ArrayList((ICollection)current ?? new object[0]) { Parse(type.GetElementType(), text, null, root) };
				return list.ToArray(type.GetElementType());
			}
			if (typeof(IList).IsAssignableFrom(type))
			{
				var list = (IList)(current ?? Activator.CreateInstance(type));
				list.Add(Parse(type.GetGenericArguments()[0], text, null, root));
				return list;
			}
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			if (type.IsValueType)
			{
				string[] numbers = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				var args = Array.ConvertAll(numbers, n => (object)float.Parse(n, CultureInfo.InvariantCulture));
				return type.GetConstructor(Array.ConvertAll(args, a => typeof(float))).Invoke(args);
			}
			if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)) return Load(text, type);
			Transform found = !text.StartsWith("/") ? ((GameObject)Load(text, typeof(GameObject))).transform
				: text == "/" ? root.transform : root.transform.Find(text.Substring(1));
			if (type == typeof(GameObject)) return found.gameObject;
			return found.gameObject.m_Components.Find(c => type.IsInstanceOfType(c));
		}

		static Type FindType(string name)
		{
			for (int pass = 0; pass < 2; pass++)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
					if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
				}
				// Assemblies not loaded yet (e.g. plug-ins nothing has touched): load what the loaded ones reference.
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					foreach (AssemblyName r in a.GetReferencedAssemblies())
						try { Assembly.Load(r); } catch (Exception) { }
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

		internal static void ClearCache() { s_Cache.Clear(); }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text { get { using (var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true)) return r.ReadToEnd(); } }
		public byte[] bytes { get { return m_Bytes; } }
	}
}
