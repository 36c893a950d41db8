// Stand-in for the Unity engine's bridge to Android Java classes: written for this build, not
// Unity's code. CallStatic goes to the stand-in registered under the Java class name: its
// public method of the same name and number of arguments. With none registered it returns the
// type's default.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly object m_Target;

		public AndroidJavaObject(string className, params object[] args)
		{
			AndroidJavaClass.s_Registered.TryGetValue(className, out m_Target);
		}

		internal object Send(string methodName, object[] args)
		{
			if (m_Target == null)
				return null;
			Type type = m_Target as Type ?? m_Target.GetType();
			BindingFlags flags = BindingFlags.Public | BindingFlags.Static | (m_Target is Type ? 0 : BindingFlags.Instance);
			foreach (MethodInfo m in type.GetMethods(flags))
				if (m.Name == methodName && m.GetParameters().Length == args.Length)
					return m.Invoke(m.IsStatic ? null : m_Target, args);
			return null;
		}

		static T As<T>(object value)
		{
			return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Send(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return As<T>(Send(methodName, args));
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		internal static readonly Dictionary<string, object> s_Registered = new Dictionary<string, object>();

		public AndroidJavaClass(string className) : base(className)
		{
		}

		/// <summary>Host side: the object (or, for static methods, the Type) that answers for a Java class.</summary>
		public static void Register(string className, object standIn)
		{
			s_Registered[className] = standIn;
		}
	}
}
