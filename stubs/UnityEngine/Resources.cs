// Stand-in for the Unity engine: Resources, TextAsset and the prefab layouts, read from the output
// folder's Resources/ (<path>.prefab layouts, <path>.wav clips, <path>.xml or .txt text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
	public sealed class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> ms_tCache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// A GameObject comes back as a prefab: not in the scene, no lifecycle until instantiated.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string tBase = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			bool IsAny = typeof(Object) == systemTypeInstance;
			Object o = null;
			if (IsAny || typeof(GameObject) == systemTypeInstance) o = Get(tBase + ".prefab", f => Layout.Load(f));
			if (null == o && (IsAny || typeof(AudioClip) == systemTypeInstance)) o = Get(tBase + ".wav", f => new AudioClip { name = Path.GetFileNameWithoutExtension(f) });
			if (null == o && (IsAny || typeof(TextAsset) == systemTypeInstance)) o = Get(tBase + ".xml", f => new TextAsset(File.ReadAllText(f))) ?? Get(tBase + ".txt", f => new TextAsset(File.ReadAllText(f)));
			return o;
		}

		static Object Get(string tFile, Func<string, Object> fnMake)
		{
			Object o;
			if (!ms_tCache.TryGetValue(tFile, out o) && File.Exists(tFile)) ms_tCache[tFile] = o = fnMake(tFile);
			return o;
		}
	}

	// The XML prefab layout: nested <GameObject name=".." active="false">, any other
	// element a component whose attributes set its public fields/properties; GameObject, Transform and
	// component references name an object of the same layout and are resolved once it is built.
	static class Layout
	{
		internal static GameObject Load(string tFile)
		{
			List<Action<GameObject>> tRefs = new List<Action<GameObject>>();
			GameObject pRoot = Build(XElement.Load(tFile), null, tRefs);
			foreach (Action<GameObject> fn in tRefs) fn(pRoot);
			return pRoot;
		}

		static GameObject Build(XElement e, Transform pParent, List<Action<GameObject>> tRefs)
		{
			GameObject g = new GameObject((string)e.Attribute("name"), false);
			g.m_IsActive = "false" != (string)e.Attribute("active");
			if (null != pParent) { g.transform.m_pParent = pParent; pParent.m_tChild.Add(g.transform); }
			foreach (XElement c in e.Elements())
			{
				if ("GameObject" == c.Name.LocalName) { Build(c, g.transform, tRefs); continue; }
				Assembly a = typeof(GameObject).Assembly;
				Type t = a.GetType(c.Name.LocalName) ?? a.GetType("UnityEngine." + c.Name.LocalName);
				if (null == t) throw new Exception("layout " + g.name + ": no component type " + c.Name.LocalName);
				Component com = typeof(Transform) == t ? g.transform : g.AddComponent(t);
				foreach (XAttribute at in c.Attributes())
				{
					string tValue = at.Value;
					FieldInfo f = t.GetField(at.Name.LocalName);
					PropertyInfo p = null == f ? t.GetProperty(at.Name.LocalName) : null;
					if (null == f && null == p) throw new Exception("layout " + g.name + ": no member " + t.Name + "." + at.Name.LocalName);
					Type mt = null != f ? f.FieldType : p.PropertyType;
					Action<object> fnSet = v => { if (null != f) f.SetValue(com, v); else p.SetValue(com, v); };
					if (!typeof(Object).IsAssignableFrom(mt)) { fnSet(Parse(tValue, mt)); continue; }
					tRefs.Add(pRoot =>
					{
						GameObject pObj = FindIn(pRoot, tValue);
						if (null == pObj) throw new Exception("layout " + pRoot.name + ": no object " + tValue);
						fnSet(typeof(GameObject) == mt ? pObj : pObj.GetComponent(mt));
					});
				}
			}
			return g;
		}

		static object Parse(string s, Type t)
		{
			if (t.IsEnum) return Enum.Parse(t, s);
			if (typeof(Vector3) != t && typeof(Color) != t) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			float[] v = Array.ConvertAll(s.Split(','), x => float.Parse(x, CultureInfo.InvariantCulture));
			return typeof(Vector3) == t ? (object)new Vector3(v[0], v[1], v[2]) : new Color(v[0], v[1], v[2], v[3]);
		}

		// Depth-first from the root, root included.
		static GameObject FindIn(GameObject g, string tName)
		{
			if (g.name == tName) return g;
			foreach (Transform ch in g.transform.m_tChild)
			{
				GameObject r = FindIn(ch.m_pGO, tName);
				if (null != r) return r;
			}
			return null;
		}
	}
}
