// Test helpers: every test starts from nothing, with its own saved-data file, and builds its scenes
// with play/'s builders; tests run one at a time because the engine's state is shared.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static Process server;
	static WebProxy proxy;

	static GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "bus-tests-" + Environment.ProcessId + ".prefs"));
		Scenes.Register();
	}

	protected GameTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Offline();
	}

	public void Dispose() { Host.Reset(); }

	// The score server stand-in, started once on a free port of 127.0.0.1 and used as the proxy.
	protected static void Online()
	{
		if (server == null)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = Process.Start(new ProcessStartInfo("dotnet", "ScoreServer.dll " + port) { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true });
			AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
			server.StandardOutput.ReadLine();
			proxy = new WebProxy("http://127.0.0.1:" + port);
		}
		HttpClient.DefaultProxy = WebRequest.DefaultWebProxy = proxy;
	}

	// No proxy: the game's addresses do not resolve, as on a phone without internet.
	protected static void Offline() { HttpClient.DefaultProxy = WebRequest.DefaultWebProxy = new WebProxy(); }

	// Boots as the player does (the Soundmanager is made in company_logo), then opens the scene.
	protected static void Open(string scene)
	{
		Host.Load("company_logo");
		if (scene != "company_logo") Host.Load(scene);
		Host.Frames(1);
	}

	// The scripts' statics as a new run of the game leaves them.
	protected static void Fresh()
	{
		menu_input.isSessionStart = false;
		menu_input.gamesounds = true;
		shop_script.active_bus = 0;
		carCamera.switchCamera = false;
		ui.button = false;
		playercontroller.saveMeCount = 0;
		playercontroller.fuelEmpty_bool = false;
		fuelPickUp.PetrolPickBool = false;
		repair_pickup.repair_pickupBool = false;
		damagemeter.damagemeter_bool = damagemeter.damgerepair_bool = false;
		environmentloop.count = 0;
		environmentloop.once = environmentloop.parent_gameobj = false;
		environmentloop.prt_obj = null;
		EnvironmentGenerate.middle = EnvironmentGenerate.lst = false;
		Aigenerator.timebool = false;
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }
	protected static bool Logged(string start) { return Host.Log.Any(l => l.StartsWith(start)); }
}
