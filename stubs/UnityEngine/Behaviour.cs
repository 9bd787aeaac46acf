// Stand-in for the Unity engine: Behaviour, MonoBehaviour, coroutines and the scene lifecycle
// (Awake, OnEnable, OnDisable, OnDestroy in Unity's order; Instantiate and Destroy).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool m_IsAwake;
		internal bool m_IsOnEnabled;
		internal bool m_IsStarted;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (!m_IsAwake || !m_pGO.m_IsLive) return;
				if (value && !m_IsOnEnabled) { m_IsOnEnabled = true; Scene.Invoke(this, "OnEnable"); }
				else if (!value && m_IsOnEnabled) { m_IsOnEnabled = false; Scene.Invoke(this, "OnDisable"); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the routine to its first yield now; the rest runs after the frames' Updates.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_pGO.m_IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_pOwner = this;
			co.m_tStack.Push(routine);
			Scene.ms_tCo.Add(co);
			Scene.Step(co);
			return co;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSec;
		public WaitForSeconds(float seconds) { m_fSec = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_pOwner;
		internal Stack<IEnumerator> m_tStack = new Stack<IEnumerator>();
		internal int m_iFrame;
		internal double m_dUntil;
		internal bool m_IsDone;

		internal Coroutine() { }
	}

	internal static class Scene
	{
		internal static List<GameObject> ms_tRoots = new List<GameObject>();
		internal static List<Behaviour> ms_tBehaviours = new List<Behaviour>();
		internal static List<Coroutine> ms_tCo = new List<Coroutine>();
		static Dictionary<(System.Type, string, bool), MethodInfo> ms_tMethod = new Dictionary<(System.Type, string, bool), MethodInfo>();

		// The method named n (private too, base classes too): with one parameter when hasArg, else without.
		static MethodInfo Method(System.Type t, string n, bool hasArg)
		{
			MethodInfo m;
			if (ms_tMethod.TryGetValue((t, n, hasArg), out m)) return m;
			for (System.Type b = t; null != b && null == m; b = b.BaseType)
			{
				foreach (MethodInfo i in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (i.Name != n) continue;
					int iCount = i.GetParameters().Length;
					if (1 == iCount && hasArg) { m = i; break; }
					if (0 == iCount) m = i;
				}
			}
			ms_tMethod[(t, n, hasArg)] = m;
			return m;
		}

		// Calls it if present; exceptions are logged, as Unity does. Returns whether it was present.
		internal static bool Invoke(Object o, string n, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Method(o.GetType(), n, hasArg);
			if (null == m) return false;
			try
			{
				m.Invoke(o, 0 == m.GetParameters().Length ? null : new object[] { arg });
			}
			catch (System.Exception e)
			{
				Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		internal static void Register(Component c)
		{
			if (c is Behaviour) ms_tBehaviours.Add((Behaviour)c);
		}

		internal static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (null == b || b.m_IsDestroyed) return;
			if (!b.m_IsAwake) { b.m_IsAwake = true; Invoke(b, "Awake"); }
			if (b.enabled && !b.m_IsOnEnabled && b.m_pGO.m_IsLive && !b.m_IsDestroyed) { b.m_IsOnEnabled = true; Invoke(b, "OnEnable"); }
		}

		static void Deactivate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (null != b && b.m_IsOnEnabled) { b.m_IsOnEnabled = false; Invoke(b, "OnDisable"); }
			// Unity stops an object's coroutines when it goes inactive.
			foreach (Coroutine co in ms_tCo) if (co.m_pOwner == c) co.m_IsDone = true;
		}

		// Brings the subtree's lifecycle in line with activeInHierarchy after a change at g.
		internal static void Refresh(GameObject g)
		{
			Transform p = g.transform.m_pParent;
			bool IsLive = g.m_IsScene && !g.m_IsDestroyed && g.m_IsActive && (null == p || p.m_pGO.m_IsLive);
			if (IsLive == g.m_IsLive) return;
			g.m_IsLive = IsLive;
			foreach (Component c in g.m_tCom.ToArray())
			{
				if (IsLive) Activate(c);
				else Deactivate(c);
			}
			foreach (Transform ch in g.transform.m_tChild.ToArray()) Refresh(ch.m_pGO);
		}

		/// <summary>
		/// Destruction here happens at once: OnDisable, then OnDestroy, then the object is unlinked
		/// from its parent or the root list. Unity's Object.Destroy waits until the end of the
		/// current frame.
		/// </summary>
		internal static void Destroy(Object o)
		{
			if (null == (object)o || o.m_IsDestroyed) return;
			GameObject g = o as GameObject;
			if (null != g)
			{
				g.m_IsDestroyed = true;
				Refresh(g);
				Kill(g);
				Transform p = g.transform.m_pParent;
				if (null != p) p.m_tChild.Remove(g.transform);
				else ms_tRoots.Remove(g);
				return;
			}
			Component c = o as Component;
			if (null != c)
			{
				Deactivate(c);
				Kill(c);
				c.m_pGO.m_tCom.Remove(c);
				return;
			}
			o.m_IsDestroyed = true;
		}

		static void Kill(Component c)
		{
			Behaviour b = c as Behaviour;
			if (null != b && b.m_IsAwake) Invoke(b, "OnDestroy");
			c.m_IsDestroyed = true;
			foreach (Coroutine co in ms_tCo) if (co.m_pOwner == c) co.m_IsDone = true;
		}

		static void Kill(GameObject g)
		{
			g.m_IsDestroyed = true;
			foreach (Component c in g.m_tCom.ToArray()) Kill(c);
			foreach (Transform ch in g.transform.m_tChild.ToArray()) Kill(ch.m_pGO);
		}

		// Copies the GameObject with its children and components: public and [SerializeField] fields of
		// serializable types, references into the copied subtree pointing at the copies.
		internal static Object Clone(Object original)
		{
			// Only a GameObject can be cloned here, because a component passed as original fails
			// this cast. Unity's Instantiate also takes a component, copies its GameObject and
			// returns the copied component.
			GameObject pSrc = (GameObject)original;
			Dictionary<Object, Object> tMap = new Dictionary<Object, Object>();
			GameObject pDst = CloneTree(pSrc, tMap);
			pDst.name = pSrc.name + "(Clone)";
			// The root clone gets the original's world position but keeps the local rotation
			// copied in CloneTree. Unity's Instantiate gives the clone the original's world
			// rotation as well.
			pDst.transform.localPosition = pSrc.transform.position;
			foreach (KeyValuePair<Object, Object> kv in tMap)
			{
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, tMap);
			}
			foreach (Object o in tMap.Values)
			{
				if (o is GameObject) ((GameObject)o).m_IsScene = true;
				else Register((Component)o);
			}
			ms_tRoots.Add(pDst);
			Refresh(pDst);
			return pDst;
		}

		static GameObject CloneTree(GameObject pSrc, Dictionary<Object, Object> tMap)
		{
			GameObject pDst = new GameObject(pSrc.name, false);
			pDst.m_IsActive = pSrc.m_IsActive;
			pDst.layer = pSrc.layer;
			Transform s = pSrc.transform, d = pDst.transform;
			d.localPosition = s.localPosition;
			d.localRotation = s.localRotation;
			d.localScale = s.localScale;
			tMap[pSrc] = pDst;
			tMap[s] = d;
			for (int i = 1; i < pSrc.m_tCom.Count; ++i)
			{
				Component c = (Component)System.Activator.CreateInstance(pSrc.m_tCom[i].GetType(), true);
				c.m_pGO = pDst;
				pDst.m_tCom.Add(c);
				tMap[pSrc.m_tCom[i]] = c;
			}
			foreach (Transform ch in s.m_tChild)
			{
				Transform pCh = CloneTree(ch.m_pGO, tMap).transform;
				pCh.m_pParent = d;
				d.m_tChild.Add(pCh);
			}
			return pDst;
		}

		static bool IsSerializable(System.Type t)
		{
			// Fields of List types and of [Serializable] classes are not copied here and keep the
			// clone's defaults, while Unity copies both. Every struct is copied here, including
			// ones Unity would not serialize.
			return t.IsValueType || typeof(string) == t || typeof(Object).IsAssignableFrom(t) || (t.IsArray && IsSerializable(t.GetElementType()));
		}

		static object Remap(object v, Dictionary<Object, Object> tMap)
		{
			Object o = v as Object;
			Object r;
			if (null != o) return tMap.TryGetValue(o, out r) ? r : o;
			System.Array a = v as System.Array;
			if (null == a || !typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) return v;
			System.Array b = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; ++i) b.SetValue(Remap(a.GetValue(i), tMap), i);
			return b;
		}

		static void CopyFields(Object pSrc, Object pDst, Dictionary<Object, Object> tMap)
		{
			for (System.Type t = pSrc.GetType(); typeof(Component) != t; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(System.NonSerializedAttribute), false) || !IsSerializable(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(pDst, Remap(f.GetValue(pSrc), tMap));
				}
			}
		}

		// Runs the coroutine until its next yield; a yielded IEnumerator runs nested.
		internal static void Step(Coroutine co)
		{
			while (!co.m_IsDone)
			{
				IEnumerator e = co.m_tStack.Peek();
				bool IsMore;
				try
				{
					IsMore = e.MoveNext();
				}
				catch (System.Exception x)
				{
					Debug.LogError(x);
					co.m_IsDone = true;
					return;
				}
				if (!IsMore)
				{
					co.m_tStack.Pop();
					if (0 == co.m_tStack.Count) co.m_IsDone = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) { co.m_tStack.Push((IEnumerator)y); continue; }
				co.m_iFrame = Time.frameCount;
				co.m_dUntil = y is WaitForSeconds ? Time.ms_dTime + ((WaitForSeconds)y).m_fSec : 0;
				return;
			}
		}
	}
}
