/*
 * Drives the bus scene through a test host that loads scenes, steps frames, presses keys, calls UI
 * handlers and switches the network on or off, then checks screen text, saved preferences and
 * static game flags. Car resets statics that outlive a scene load, opens the car scene with
 * traffic off and keeps one traffic prefab. Traffic then places a still copy of that prefab near
 * the bus. Drive moves the bus forward between frames, and EndRun empties the fuel to end the
 * ride. Saved reads an encrypted preference back and checks that it was not stored as plain text.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	/// <summary>
	/// Prefab taken from the traffic generator in Car; Traffic clones it, so Car must run before
	/// any Traffic call.
	/// </summary>
	static GameObject trafficCar;

	// Traffic off and the session not started: the bus stands still until the test moves it.
	static playercontroller Car()
	{
		Fresh();
		// These statics survive scene loads, so without the reset a previous test's save-me or
		// crack state would carry into this run.
		playercontroller.saveMeNow = false;
		playercontroller.disSaveMeNowScore = 0;
		camera_effects.crack = false;
		textmesh_enable.timebool = false;
		Open("car");
		// The prefab is read before the generators are switched off, because GameObject.Find does
		// not return inactive objects.
		trafficCar = Find<Aigenerator>("Aigenerator").carList[0];
		GameObject.Find("Aigenerator").SetActive(false);
		GameObject.Find("NewAIGenerator").SetActive(false);
		return Find<playercontroller>("Player");
	}

	// A standing traffic car, dx and dz from the bus body.
	static void Traffic(float dx, float dz)
	{
		Vector3 body = GameObject.Find("body_collider").transform.position;
		GameObject car = (GameObject)Object.Instantiate(trafficCar);
		// With AIMovement off, the copy keeps its place, so only the bus's own motion brings the
		// two together.
		car.GetComponent<AIMovement>().enabled = false;
		car.transform.position = new Vector3(body.x + dx, 0, body.z + dz);
	}

	static playercontroller Drive(float metres)
	{
		// One frame before and one after the jump let the game's per-frame code run on both sides
		// of it, so distance is counted from the moved position.
		Host.Frames(1);
		playercontroller pc = Find<playercontroller>("Player");
		pc.transform.position += Vector3.forward * metres;
		Host.Frames(1);
		return pc;
	}

	static void EndRun(int frames)
	{
		// Sets the same static flag the game uses for running out of fuel; the given frames let
		// the end-of-ride screens appear.
		playercontroller.fuelEmpty_bool = true;
		Host.Frames(frames);
	}

	static string Saved(string key)
	{
		// Both key and value are encrypted, so the key is encrypted with the same call to find the
		// entry.
		string stored = ObscuredPrefs.GetString(TripleDESEncryptor.Encrypt(key, true));
		string value = TripleDESEncryptor.Decrypt(stored, true);
		// The stored text must differ from its decrypted form, which shows the value was not
		// written in plain text.
		Assert.NotEqual(value, stored);
		return value;
	}

	[Fact]
	public void Distance_and_score_km_banner_cash_and_close_call_bonus()
	{
		Car();
		Drive(2450);
		// Next lane: its bonus collider reaches the bus, its body does not.
		Traffic(4, 0);
		Host.Frames(2);
		Assert.True(Soundmanager.instance.closeCall_sound.isPlaying);
		// After paying out, no active bonus collider remains, so the same car cannot give the
		// close call twice.
		Assert.Null(GameObject.Find("bonuscollider"));
		Assert.Equal("+100", Text("txtmesh"));
		Assert.Equal(100, Find<text_animation>("txtmesh").i);
		Host.Frames(30);
		// The expected figures give a score of twice the distance plus bonuses: 2 × 2450 + 100
		// close call = 5000, and 2450 metres shows as " 2".
		Assert.Equal(" 2", Text("distance"));
		Assert.Equal(" 5000", Text("score"));
		Assert.Equal("1000M", Text("travelled"));
		Assert.Equal(440, playerCash_script.Totalcash);
		Assert.Equal("440", Saved("Cash"));
		// After 250 more frames the popup text is off, the banner has moved to 2000M and cash is
		// still 440, so passing the banner adds no further cash.
		Host.Frames(250);
		Assert.False(Find<UnityEngine.UI.Text>("txtmesh").enabled);
		Assert.Equal("2000M", Text("travelled"));
		Assert.Equal(440, playerCash_script.Totalcash);
	}

	[Fact]
	public void Cameras_follow_rear_camera_shake_particles_and_horn()
	{
		playercontroller pc = Car();
		Transform cam = Camera.main.transform;
		Vector3 scale = GameObject.Find("switchCamera_btn").transform.localScale;
		// One frame later the main camera should trail the bus by 6.4 in z, and the particle
		// camera and speed lines should follow at the same z.
		float z = Drive(100).transform.position.z - 6.4f;
		Host.Frames(1);
		Assert.Equal(z, cam.position.z, 3);
		Assert.Equal(z, GameObject.Find("ParticleCamera").transform.position.z, 3);
		Assert.Equal(z, GameObject.Find("SpeedLines").transform.position.z, 3);
		// The camera button's scale changes while driving in the normal view, but it stays fixed
		// while the rear camera is on.
		Assert.NotEqual(scale, GameObject.Find("switchCamera_btn").transform.localScale);

		Host.Call("ui", "switchCamera_Bn", null);
		Host.Frames(1);
		Assert.True(pc.RearCamera.activeInHierarchy);
		// The rear camera sits 10 ahead of the bus, and the mirror is hidden until the view is
		// switched back.
		Assert.Equal(pc.transform.position.z + 10, pc.RearCamera.transform.position.z, 3);
		Assert.Null(GameObject.Find("rearviewMirror"));
		scale = GameObject.Find("switchCamera_btn").transform.localScale;
		Host.Frames(5);
		Assert.Equal(scale, GameObject.Find("switchCamera_btn").transform.localScale);
		Host.Call("ui", "switchCamera_Bn", null);
		Host.Frames(1);
		Assert.False(pc.RearCamera.activeInHierarchy);
		Assert.NotNull(GameObject.Find("rearviewMirror"));

		// Just ahead in the bus's lane: a front crash.
		Traffic(0, 6);
		// The crash is counted in met and shakes the camera away from x 0, y 5; 40 frames later
		// the camera rests there again at the earlier z.
		Host.Frames(3);
		Assert.Equal(1, pc.met);
		Assert.NotEqual(new Vector2(0, 5), new Vector2(cam.position.x, cam.position.y));
		Host.Frames(40);
		Assert.Equal(new Vector3(0, 5, z), cam.position);

		Host.Call("Player", "btn_horn", null);
		Assert.True(Soundmanager.instance.Horn_sound.isPlaying);
	}

	[Fact]
	public void Pause_button_escape_and_focus_loss_pause_continue_retry_menu()
	{
		playercontroller pc = Car();
		Host.Call("pause", "pause_btn", null);
		Host.Frames(1);
		// The pause button stops time and swaps itself for the pause menu.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("pause_menu"));
		Assert.Null(GameObject.Find("pause_btn"));
		// Continue restores time at once, with no frame needed.
		Host.Call("pause", "con_btn", null);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pause_menu"));
		Assert.NotNull(GameObject.Find("pause_btn"));
		Assert.NotNull(GameObject.Find("switchCamera_btn"));

		// Escape toggles the pause on and then off again.
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.Equal(0, Time.timeScale);
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pause_menu"));
		Assert.NotNull(GameObject.Find("switchCamera_btn"));

		// Regaining focus leaves the game running; losing it pauses the game and opens the menu.
		Host.Focus(true);
		Host.Frames(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("TransBGImage"));
		Host.Focus(false);
		Host.Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("pause_menu"));

		// Retry reloads the car scene with a new player and time running again.
		Host.Call("pause", "retry_btn", null);
		Assert.Equal("car", Application.loadedLevelName);
		Assert.NotSame(pc, Find<playercontroller>("Player"));
		Assert.Equal(1, Time.timeScale);
		Host.Frames(1);
		Host.Call("pause", "pause_btn", null);
		Host.Frames(1);
		Host.Call("pause", "menu_btn", null);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Game_over_saves_shows_best_and_high_only_when_higher_and_its_buttons()
	{
		Car();
		EndRun(10);
		Assert.NotNull(GameObject.Find("gameover"));
		// A ride that ends with no distance shows a best of " 0".
		Assert.Equal(" 0", Text("best_distance"));

		Car();
		Drive(300);
		EndRun(10);
		Assert.NotNull(GameObject.Find("gameover"));
		Assert.Equal(" 300", Text("dis_travelled"));
		Assert.Equal(" 300", Text("best_distance"));
		// The high score is twice the 300 metres driven, and both bests are saved encrypted.
		Assert.Equal("600", Text("high_score"));
		Assert.NotNull(GameObject.Find("Highscore_img"));
		Assert.Equal("300", Saved("bestDistance"));
		Assert.Equal("600", Saved("HighScore"));
		Assert.True(Logged("Advertisement.Show video"));

		Host.Call("ui", "PlayagainButton", null);
		Assert.Equal("car", Application.loadedLevelName);
		// A 100-metre ride is below the best, so the best stays at 300, the high score stays at
		// 600 and the high-score image is not shown.
		Drive(100);
		EndRun(10);
		Assert.Equal(" 100", Text("dis_travelled"));
		Assert.Equal(" 300", Text("best_distance"));
		Assert.Equal("600", Text("high_score"));
		Assert.Null(GameObject.Find("Highscore_img"));
		// Reload rereads the preferences from storage, so the values checked are the persisted
		// ones and not cached copies.
		PlayerPrefs.Reload();
		Assert.Equal("300", Saved("bestDistance"));
		Assert.Equal("600", Saved("HighScore"));
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);

		// Each pair is a game-over button and the scene it must load.
		foreach (string[] button in new[] { new[] { "Playagain", "car" }, new[] { "menu_Bn", "menu" }, new[] { "Shop_Btn", "shop" }, new[] { "Submit_btn", "submit_screen" } })
		{
			Car();
			EndRun(2);
			Host.Call("ui", button[0], null);
			Assert.Equal(button[1], Application.loadedLevelName);
		}
	}

	[Fact]
	public void Save_me_offered_once_online_yes_keeps_distance_no_ends()
	{
		// A network that never answers does not hold the ride's start.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		// Both HttpClient and WebRequest go through the listener, which accepts connections but
		// never replies, and Car must still return within five seconds.
		HttpClient.DefaultProxy = WebRequest.DefaultWebProxy = new WebProxy("http://" + silent.LocalEndpoint);
		Stopwatch clock = Stopwatch.StartNew();
		Car();
		Assert.True(clock.Elapsed < System.TimeSpan.FromSeconds(5));
		silent.Stop();

		// With the network off, no save-me offer appears and the ride goes straight to game over.
		Offline();
		Car();
		Drive(200);
		Host.Frames(100);
		EndRun(30);
		Assert.Null(GameObject.Find("saveme"));
		Assert.NotNull(GameObject.Find("gameover"));

		Car();
		Drive(500);
		Host.Frames(100);
		// The network is switched on before the ride ends, so the offer shows and the game pauses.
		Online();
		EndRun(30);
		Assert.NotNull(GameObject.Find("saveme"));
		Assert.Null(GameObject.Find("gameover"));
		Assert.Equal(0, Time.timeScale);
		Host.Call("ui", "yes_btn", null);
		Assert.Equal("car", Application.loadedLevelName);
		// Yes reloads the car scene with the flag set and the 500 metres carried over; the score
		// becomes 2 × (500 + 300) = 1600.
		Assert.True(playercontroller.saveMeNow);
		Assert.Equal(500, playercontroller.disSaveMeNowScore);
		Drive(300);
		Assert.Equal(" 1600", Text("score"));
		Host.Frames(100);
		EndRun(30);
		// The offer is not made a second time in the same ride, and the distance shown is 500 +
		// 300 = 800.
		Assert.Null(GameObject.Find("saveme"));
		Assert.Equal(" 800", Text("dis_travelled"));

		// A fresh ride started with play again is offered save-me again, and No goes to game over
		// with time running.
		Host.Call("ui", "PlayagainButton", null);
		Drive(200);
		Host.Frames(100);
		EndRun(30);
		Assert.NotNull(GameObject.Find("saveme"));
		Host.Call("ui", "No_btn", null);
		Host.Frames(5);
		Assert.Null(GameObject.Find("saveme"));
		Assert.NotNull(GameObject.Find("gameover"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Cheating_altered_obscured_cash_quits()
	{
		Car();
		Host.Frames(5);
		Assert.False(Host.Quit);
		ui u = Find<ui>("ui");
		FieldInfo savecash = typeof(ui).GetField("savecash");
		object cash = savecash.GetValue(u);
		// Changes the private field named fake on the value held in savecash.
		cash.GetType().GetField("fake", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cash, 99999);
		// The value is written back because, if the field holds a struct, GetValue returns a boxed
		// copy.
		savecash.SetValue(u, cash);
		// Within three frames the altered value must make the game quit, which the host records
		// and logs.
		Host.Frames(3);
		Assert.True(Host.Quit);
		Assert.True(Logged("Application.Quit"));
	}
}
