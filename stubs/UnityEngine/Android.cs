// Stand-in for the Unity engine's Java bridge: AndroidJavaObject and AndroidJavaClass reach the C#
// classes under stubs/Android whose full name is the Java class name, by reflection; AndroidJNI's
// thread calls do nothing.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal Type m_pType;
		internal object m_pObj;

		protected AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args)
		{
			m_pType = FindClass(className);
			m_pObj = Activator.CreateInstance(m_pType, Unwrap(args));
		}

		internal static Type FindClass(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className);
				if (null != t) return t;
			}
			throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		static object[] Unwrap(object[] args)
		{
			object[] tOut = new object[args.Length];
			for (int i = 0; i < args.Length; ++i) tOut[i] = args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).m_pObj : args[i];
			return tOut;
		}

		internal static T Wrap<T>(object v)
		{
			if (typeof(AndroidJavaObject) != typeof(T)) return (T)v;
			AndroidJavaObject j = new AndroidJavaObject();
			j.m_pObj = v;
			j.m_pType = v.GetType();
			return (T)(object)j;
		}

		object Invoke(string methodName, object[] args)
		{
			MethodInfo m = Array.Find(m_pType.GetMethods(), i => i.Name == methodName && i.GetParameters().Length == args.Length);
			return m.Invoke(m.IsStatic ? null : m_pObj, Unwrap(args));
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args)); }

		// A public static field or property; wrapped when T is AndroidJavaObject.
		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = m_pType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			return Wrap<T>(null != f ? f.GetValue(null) : m_pType.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { m_pType = FindClass(className); }
	}

	// Reflection needs no Java VM, so a thread has nothing to attach to; 0 is success.
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
		public static int DetachCurrentThread() { return 0; }
	}
}
