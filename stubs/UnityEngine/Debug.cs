// Stand-in for the Unity engine's Debug: written for this build, not Unity's code.
// Logs go to the console; errors and exceptions are also kept in Engine.Errors.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
			Engine.Errors.Add(Convert.ToString(message));
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception);
			Engine.Errors.Add(exception.ToString());
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
