// Stand-in for the Unity engine's Ray (math only): written for this build, not Unity's code.
namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin
		{
			get => m_Origin;
		}

		public Vector3 direction
		{
			get => m_Direction;
		}

		public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
	}
}
