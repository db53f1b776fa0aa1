using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player on a cleared engine and plays through the example's scenes with a
/// player's lines (tap, drag, hold, wait...). The log is kept for the assertions.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		Program.Do("lift");
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		GoogleIAB.ResetForTest();
		Social.Scores.Clear();
		Social.Achievements.Clear();
		Constants.reset();
		Constants.totalSpawn = Constants.totalEnemies = Constants.RATEUS_COUNTER = 0;
		Constants.isGotHit = false;
		Constants.IsFirstTime = true;
		TopBarScript.ShouldUpdateLevelBar = TopBarScript.ShouldShowLevelUp = false;
		Application.logMessageReceived = (message, stack, type) => log.Add(type == LogType.Log ? message : type + ": " + message);
	}

	public void Dispose()
	{
		Application.logMessageReceived = null;
		Engine.Reset();
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Program.Do(line);
	}

	/// <summary>A new player (or one with the prefs a test saved) launches the app and waits.</summary>
	protected static void Launch(float seconds = 4)
	{
		Scenes.Launch();
		Engine.Run(seconds);
	}

	/// <summary>A player whose tutorials are done, at the given level: the game opens on the store.</summary>
	protected static void LaunchReturning(int level = 1)
	{
		PreferenceManager.setGameTutorialShowin();
		PreferenceManager.setStoreTutorialShowin();
		PreferenceManager.setLevelNumber(level);
		Launch();
	}

	/// <summary>The first round: the game tutorial's steps, then holding fire until the wave is down.</summary>
	protected static void PlayFirstRound()
	{
		Launch();
		Do("tap BtnTutorialContinue", "wait 2.5", "tap BtnAirstrike", "tap BtnPowerRefill", "drag 0 1", "hold 40", "lift", "wait 3");
	}

	protected static GameObject Find(string name)
	{
		foreach (GameObject go in Engine.Objects)
			if (go.name == name) return go;
		return null;
	}

	/// <summary>The text shown by the named object, or null when it is not on screen.</summary>
	protected static string Text(string name)
	{
		GameObject go = Find(name);
		if (go == null || !go.activeInHierarchy) return null;
		TextMesh mesh = go.GetComponent<TextMesh>();
		return mesh != null ? mesh.text : go.GetComponent<tk2dTextMesh>().text;
	}

	protected static bool Shown(string name)
	{
		GameObject go = Find(name);
		return go != null && go.activeInHierarchy;
	}

	protected static T Get<T>(string name) where T : class
	{
		return Find(name).GetComponent<T>();
	}

	protected bool Logged(string text)
	{
		return log.Exists(line => line.Contains(text));
	}
}
