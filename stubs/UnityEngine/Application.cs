// Stand-in for the Unity engine's Application and Screen: written for this build, not Unity's code.
// LoadLevel clears the scene and records the level at the end of the frame, as Unity loads it after the
// frame; Quit runs OnApplicationQuit and ends the frame loop.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static string s_LoadedLevelName = "";

		/// <summary>The URLs the game asked to open, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static string loadedLevelName
		{
			get { return s_LoadedLevelName; }
		}

		public static string persistentDataPath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "VirtualPet"); }
		}

		internal static Action s_PendingLoad;

		public static void LoadLevel(string name)
		{
			s_PendingLoad = delegate
			{
				Engine.UnloadScene();
				s_LoadedLevelName = name;
				Time.LevelLoaded();
			};
		}

		public static void Quit()
		{
			Engine.ApplicationQuit();
		}

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
		}
	}

	public static class Screen
	{
		static int s_Width = 480, s_Height = 800;

		public static int width
		{
			get { return s_Width; }
		}

		public static int height
		{
			get { return s_Height; }
		}
	}
}
