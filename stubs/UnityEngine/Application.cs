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
		internal static int s_LoadedLevel;

		/// <summary>The URLs the game asked to open, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static string loadedLevelName
		{
			get { return s_LoadedLevelName; }
		}

		public static int loadedLevel
		{
			get { return s_LoadedLevel; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isMobilePlatform
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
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

		public static void LoadLevel(int index)
		{
			s_PendingLoad = delegate
			{
				Engine.UnloadScene();
				s_LoadedLevel = index;
				s_LoadedLevelName = index.ToString();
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

		public static float dpi
		{
			get { return 160f; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		English = 10,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Unknown = 42
	}
}
