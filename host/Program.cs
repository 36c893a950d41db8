using System;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would: the ad SDK is there, the home scene is loaded and runs
/// until the pet, its room and the HUD are set up; then the game quits, which saves it.
/// </summary>
static class Program
{
	public static void Main()
	{
		AndroidJavaClass.Register("com.norrirex.ISAds", new ISAds());
		HomeScene.Load();
		Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<GuiHud>() != null);
		Engine.Frame();

		Configuration config = Configuration.Instance;
		Console.WriteLine("PlayerPrefs: " + PlayerPrefs.path);
		Console.WriteLine("room:   " + config.getScene());
		Console.WriteLine("pet:    " + config.getPetState() + "  hungry " + config.getHungry() + "  fun " + config.getFun() + "  health " + config.getHealth() + "  energy " + config.getEnergy() + "  clean " + config.getClean());
		Console.WriteLine("level:  " + PlayerPrefs.GetInt("level", 1) + " (" + config.getPercentageExp() + "% to the next)");
		Console.WriteLine("coins:  " + MyStore.Instance.getCoins().Stock);
		foreach (string error in Engine.Errors)
		{
			Console.WriteLine("error:  " + error);
		}
		Application.Quit();
	}
}
