// Stand-in for the Unity engine's Animator and AnimationCurve: written for this build, not Unity's
// code. The clips and the controller are engine data the sources don't hold: a state played lasts
// one second of game time, then the animator is back in the controller's default state, as a
// controller's transition takes it when a clip ends; the host sets that state (none by default).

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		/// <summary>The controller's default state: set by the host, as the controller asset would.</summary>
		public string defaultState = "";
		[System.NonSerialized] string m_State;
		[System.NonSerialized] float m_PlayedAt;

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_State = stateName;
			m_PlayedAt = Time.time;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(m_State != null && Time.time - m_PlayedAt < 1f ? m_State : defaultState);
		}

		public void SetTrigger(string name)
		{
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string m_Name;

		internal AnimatorStateInfo(string name)
		{
			m_Name = name;
		}

		public bool IsName(string name)
		{
			return m_Name == name;
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
	}

	[System.Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve()
		{
		}

		public int length
		{
			get { return keys == null ? 0 : keys.Length; }
		}

		public Keyframe this[int index]
		{
			get { return keys[index]; }
		}

		/// <summary>Hermite interpolation between the keys, clamped to the first and last.</summary>
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0)
				return 0f;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time > b.time)
					continue;
				float dt = b.time - a.time;
				if (dt <= 0f)
					return b.value;
				float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
					+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
			}
			return keys[keys.Length - 1].value;
		}
	}
}
