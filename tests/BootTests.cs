/*
 * Starts the game as a player does. One test goes from company_logo through its timed scenes to
 * the menu. The other runs Program.Main with a scene name and typed commands fed on standard
 * input, then checks what it printed and the saved counters.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void Boot_company_logo_reaches_game_screen_then_menu_and_keeps_the_Soundmanager()
	{
		Host.Load("company_logo");
		GameObject sound = GameObject.FindGameObjectWithTag("soundManager");
		Host.Frames(95);
		Assert.Equal("game_screen", Application.loadedLevelName);
		Host.Frames(95);
		Assert.Equal("menu", Application.loadedLevelName);
		// The Soundmanager made in company_logo outlives both scene loads, and no second one is
		// made.
		Assert.Same(sound, GameObject.FindGameObjectWithTag("soundManager"));
		Assert.Single(GameObject.FindGameObjectsWithTag("soundManager"));
	}

	// The start as a user runs it: the scene named, then the typed commands; what it printed.
	static string[] Play(string scene, params string[] commands)
	{
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		StringWriter printed = new StringWriter();
		// Commands go in one per line; input and output are put back in finally even if Main
		// throws, and the log handler is cleared.
		Console.SetIn(new StringReader(string.Join("\n", commands)));
		Console.SetOut(printed);
		try { Program.Main(new[] { scene }); }
		finally
		{
			Console.SetIn(input);
			Console.SetOut(output);
			Host.OnLog = null;
		}
		return printed.ToString().Split('\n');
	}

	[Fact]
	public void Start_named_scene_after_boot_call_takes_the_rest_of_the_line_and_focus_pauses()
	{
		Fresh();
		string[] ride = Play("night_car", "axis Vertical 1", "frames 300", "focus false", "frames 1", "screen", "frames 50", "screen");
		Assert.DoesNotContain(ride, l => l.Contains("Exception"));
		Assert.Equal(1f, ObscuredPrefs.GetFloat("NightModeCount"));
		string[] scores = ride.Where(l => l.StartsWith("score: ")).ToArray();
		Assert.Equal(2, scores.Length);
		// "focus false" pauses the run: the score printed 50 frames later matches the first, which
		// was not zero.
		Assert.NotEqual("score:  0", scores[0]);
		Assert.Equal(scores[0], scores[1]);
		Assert.Contains("pause_menu: Paused: continue, retry or menu", ride);
		Host.Axis("Vertical", 0);

		Play("Achievments", "frames 1", "call Achievement_manager EarnedAcheivments Green Bus");
		Assert.Equal("Green Bus", GameObject.Find("EarnedCanvas").transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
	}
}
