using System.Collections.Generic;
using GlobalScripts;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as the example host does, after resetting the static state.
public abstract class Game
{
	protected Game()
	{
		GlobalInfo.levelnumber = 0;
		GlobalInfo.isPeopleshoot = GlobalInfo.isShipArrived = GlobalInfo.isPause = GlobalInfo.isNext = GlobalInfo.isRangeShoot = false;
		GlobalInfo.isSound = GlobalInfo.isMusic = true;
		Screen.width = 800;
		Screen.height = 480;
		SystemInfo.supportsImageEffects = true;
		AudioListener.volume = 1;
		Host.Start();
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Host.Command(line);
	}

	protected static bool Shown(string path) { return GameObject.Find(path) != null; }
	protected static T Get<T>(string path) where T : Component { return Host.Find(path).GetComponent<T>(); }
	protected static GameManager Manager { get { return Get<GameManager>("GameManager"); } }
	protected static PlayerControl Heli { get { return Get<PlayerControl>("Player"); } }
	protected static List<string> Ads { get { return ConsoliAds.Instance.asked; } }

	// Plays the menu into level n with the levels before it won; play ends the intro.
	protected static void Level(int n, bool play = true)
	{
		PlayerPrefs.SetInt("HelicopterMotorbike", n - 1);
		Do("press ClickPlay", "wait 5", "press ClickLevel " + n, "wait 0.05");
		if (play)
			Do("press skipClick");
	}
}
