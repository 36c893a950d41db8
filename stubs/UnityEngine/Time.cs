// Stand-in for the Unity engine's Time: written for this build, not Unity's code.
// The frame loop of Engine advances it; timeScale scales deltaTime and time. A frame runs one fixed
// step once fixedDeltaTime of scaled time has passed since the last, so none while time stands still.
namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;
		static float s_SinceFixedStep;
		/// <summary>Whether this frame runs FixedUpdate.</summary>
		internal static bool s_FixedStep;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * s_TimeScale;
			smoothDeltaTime = deltaTime;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
			frameCount++;
			s_SinceFixedStep += deltaTime;
			s_FixedStep = s_SinceFixedStep >= fixedDeltaTime;
			if (s_FixedStep)
				s_SinceFixedStep = 0f;
		}

		internal static void LevelLoaded()
		{
			timeSinceLevelLoad = 0f;
		}

		internal static void Reset()
		{
			s_TimeScale = 1f;
			time = deltaTime = unscaledTime = unscaledDeltaTime = smoothDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
			s_SinceFixedStep = 0f;
		}
	}
}
