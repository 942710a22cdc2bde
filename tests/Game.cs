// Test helpers: every test starts from nothing, with its own saved-data file, and builds its scenes
// with play/'s builders; tests run one at a time because the engine's state is shared.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "bus-tests-" + Environment.ProcessId + ".prefs"));
		Scenes.Register();
	}

	protected GameTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
	}

	public void Dispose() { Host.Reset(); }

	// Boots as the player does (the Soundmanager is made in company_logo), then opens the scene.
	protected static void Open(string scene)
	{
		Host.Load("company_logo");
		if (scene != "company_logo") Host.Load(scene);
		Host.Frames(1);
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }
	protected static bool Logged(string start) { return Host.Log.Any(l => l.StartsWith(start)); }
}
