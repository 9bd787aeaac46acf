// Stand-in for the Unity engine: Object, GameObject, Component and Transform, as the game's scripts and the host use them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name;
		internal bool m_IsDestroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		// Unity's bool test: false for null and for destroyed objects.
		public static implicit operator bool(Object o) { return null != (object)o && !o.m_IsDestroyed; }

		public static Object Instantiate(Object original) { return Scene.Clone(original); }
		public static void Destroy(Object obj) { Scene.Destroy(obj); }
	}

	// Marks a private field of a component that Instantiate copies.
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute
	{
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_tCom = new List<Component>();
		internal bool m_IsActive = true;
		// A scene object (not a prefab asset); only scene objects run the lifecycle.
		internal bool m_IsScene;
		// Active in hierarchy as the lifecycle last saw it (Awake/OnEnable ran for it).
		internal bool m_IsLive;

		public int layer { get; set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool isScene)
		{
			m_Name = name;
			m_IsScene = isScene;
			m_IsLive = isScene;
			Transform pTr = new Transform();
			pTr.m_pGO = this;
			m_tCom.Add(pTr);
			if (isScene) Scene.ms_tRoots.Add(this);
		}

		public Transform transform { get { return (Transform)m_tCom[0]; } }
		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }

		public bool activeInHierarchy
		{
			get { Transform p = transform.m_pParent; return m_IsActive && (null == p || p.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_IsActive == value) return;
			m_IsActive = value;
			Scene.Refresh(this);
		}

		public Component AddComponent(System.Type componentType)
		{
			Component c = (Component)System.Activator.CreateInstance(componentType, true);
			c.m_pGO = this;
			m_tCom.Add(c);
			if (m_IsScene)
			{
				Scene.Register(c);
				if (m_IsLive) Scene.Activate(c);
			}
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(System.Type type)
		{
			foreach (Component c in m_tCom) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component[] GetComponentsInChildren(System.Type type, bool includeInactive = false)
		{
			List<Component> tOut = new List<Component>();
			Collect(this, type, includeInactive, tOut);
			return tOut.ToArray();
		}

		static void Collect(GameObject g, System.Type type, bool includeInactive, List<Component> tOut)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.m_tCom) if (type.IsInstanceOfType(c)) tOut.Add(c);
			foreach (Transform ch in g.transform.m_tChild) Collect(ch.gameObject, type, includeInactive, tOut);
		}

		// Calls the named method (private too) on every component; a method with one parameter gets value.
		public void SendMessage(string methodName) { Send(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, options); }

		void Send(string methodName, object value, SendMessageOptions options)
		{
			bool IsReceived = false;
			foreach (Component c in m_tCom.ToArray())
			{
				if (Scene.Invoke(c, methodName, value, null != value)) IsReceived = true;
			}
			if (!IsReceived && SendMessageOptions.RequireReceiver == options)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Active scene roots by name.
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Scene.ms_tRoots) if (g.m_IsActive && g.name == name) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_pGO;

		public GameObject gameObject { get { return m_pGO; } }
		public Transform transform { get { return m_pGO.transform; } }
		public override string name { get { return m_pGO.name; } set { m_pGO.name = value; } }

		public Component GetComponent(System.Type type) { return m_pGO.GetComponent(type); }
		public Component[] GetComponentsInChildren(System.Type type, bool includeInactive = false) { return m_pGO.GetComponentsInChildren(type, includeInactive); }
	}

	// World position is parent.position + localPosition; rotation and scale are not composed, and
	// rotation is not simulated (Rotate changes nothing, the axes are the world's).
	public class Transform : Component
	{
		internal Transform m_pParent;
		internal List<Transform> m_tChild = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public void Rotate(Vector3 axis, float angle) { }

		public Vector3 position
		{
			get { return null == m_pParent ? localPosition : m_pParent.position + localPosition; }
			set { localPosition = null == m_pParent ? value : value - m_pParent.position; }
		}

		// Reparents keeping the world position; lifecycle follows the change of activeInHierarchy.
		public Transform parent
		{
			get { return m_pParent; }
			set
			{
				Vector3 vWorld = position;
				if (null != m_pParent) m_pParent.m_tChild.Remove(this);
				else if (m_pGO.m_IsScene) Scene.ms_tRoots.Remove(m_pGO);
				m_pParent = value;
				if (null != value) value.m_tChild.Add(this);
				else if (m_pGO.m_IsScene) Scene.ms_tRoots.Add(m_pGO);
				position = vWorld;
				Scene.Refresh(m_pGO);
			}
		}

		public int GetChildCount() { return m_tChild.Count; }
		public Transform GetChild(int index) { return m_tChild[index]; }
	}
}
