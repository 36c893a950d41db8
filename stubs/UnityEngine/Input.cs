// Stand-in for the Unity engine's Input: written for this build, not Unity's code.
// A host or a test sets the input of the next frame through Engine; presses last one frame, and
// the first touch is also the mouse while no mouse is set.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Touch[] s_Touches = new Touch[0];
		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		internal static Vector3 s_Acceleration;
		static Vector3 s_MousePosition;
		static bool s_MouseHeld, s_MouseDown, s_MouseUp;
		static bool s_MouseFromTouch;

		public static bool multiTouchEnabled = true;

		public static Touch[] touches
		{
			get { return (Touch[])s_Touches.Clone(); }
		}

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static Vector3 acceleration
		{
			get { return s_Acceleration; }
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_MouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_MouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_MouseUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return s_Axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		/// <summary>As Unity simulates the mouse with touches: while the host sets touches and no
		/// mouse, the first touch is the mouse, down in its Began frame, up in its Ended or Canceled one.</summary>
		internal static void SetTouches(Touch[] touches)
		{
			s_Touches = touches;
			if (touches.Length == 0 || (s_MouseHeld && !s_MouseFromTouch))
				return;
			SetMouse(touches[0].position, touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled);
			s_MouseFromTouch = true;
		}

		internal static void SetMouse(Vector3 position, bool held)
		{
			s_MouseFromTouch = false;
			s_MousePosition = position;
			if (held && !s_MouseHeld)
				s_MouseDown = true;
			if (!held && s_MouseHeld)
				s_MouseUp = true;
			s_MouseHeld = held;
		}

		internal static void EndFrame()
		{
			s_Touches = new Touch[0];
			s_KeysDown.Clear();
			s_MouseDown = s_MouseUp = false;
		}

		internal static void Reset()
		{
			EndFrame();
			s_Axes.Clear();
			s_Acceleration = Vector3.zero;
			s_MousePosition = Vector3.zero;
			s_MouseHeld = s_MouseFromTouch = false;
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
