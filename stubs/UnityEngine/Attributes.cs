// Stand-in for the Unity engine's attributes and small types: written for this build, not Unity's code.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// Unity's RangeAttribute keeps min and max as fields, but this one drops both.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type type)
		{
			m_Type0 = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object found;
			return Engine.Resources.TryGetValue(path, out found) ? found : null;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}
}

namespace UnityEngine.UI
{
}

namespace UnityEngine.SocialPlatforms
{
}
