/*
 * Drives the achievements screen through saved counters and calls by name. It covers progress rows
 * read from ObscuredPrefs counters, the earned popup with its sound and timed removal, and the
 * claim flag. It also checks that each title is awarded once, that the aggregate title waits for
 * every other one, that unknown titles throw, and that a counter edited outside ObscuredPrefs is
 * caught.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : GameTest
{
	/// <summary>
	/// Text of one child of an achievement row; the tests read child 1 as the title and child 2 as
	/// the reward.
	/// </summary>
	static string Row(Transform row, int child) { return row.GetChild(child).GetComponent<Text>().text; }

	[Fact]
	public void Achievements_list_progress_popup_with_sound_and_claim()
	{
		ObscuredPrefs.SetFloat("TotalCrahCount", 5);
		ObscuredPrefs.SetFloat("TotalDis", 25000);
		Open("Achievments");
		Assert.Equal(24, GameObject.Find("General").transform.childCount);
		Transform crash = Achievement_manager.Instance.Achievments["Crash"].AchievmentRef.transform;
		Assert.Equal("Crash for 20 Times", Row(crash, 1));
		Assert.Equal("100", Row(crash, 2));
		// Five crashes of the twenty named give 5 / 20 = 0.25 on the row's fill image, child 4.
		Assert.Equal(0.25f, crash.GetChild(4).GetComponent<Image>().fillAmount, 3);
		Assert.Equal(0.5f, Achievement_manager.Instance.Achievments["Distance2"].AchievmentRef.transform.GetChild(4).GetComponent<Image>().fillAmount, 3);
		Host.Call("Achievement_manager", "EarnedAcheivments", "Crash");
		Transform popups = GameObject.Find("EarnedCanvas").transform;
		Assert.Equal("Crash", Row(popups.GetChild(0), 0));
		Assert.True(Soundmanager.instance.AchievmentSound.isPlaying);
		Host.Frames(110);
		Assert.Equal(1, popups.childCount);
		Host.Frames(5);
		Assert.Equal(0, popups.childCount);
		Host.Call("Achievement_manager", "claim_Btn", null);
		Assert.True(Achievement_manager.Instance.claim_cash);
	}

	[Fact]
	public void Award_once_aggregate_waits_for_all_and_unknown_title_throws()
	{
		Open("Achievments");
		// Every title but these three is marked earned, so earning Distance and then Crash
		// completes the set.
		foreach (string title in Achievement_manager.Instance.Achievments.Keys.Except(new[] { "Distance", "Crash", "All Achievments" }))
			ObscuredPrefs.SetInt(title, 1);
		Transform popups = GameObject.Find("EarnedCanvas").transform;
		Host.Call("Achievement_manager", "EarnedAcheivments", "Distance");
		Assert.Equal(1, popups.childCount);
		Assert.Equal(0, ObscuredPrefs.GetInt("All Achievments"));
		// Stopped here so that the later isPlaying check shows whether a second award of the same
		// title starts the sound again.
		Soundmanager.instance.AchievmentSound.Stop();
		Assert.False(Achievement_manager.Instance.Achievments["Distance"].EarnedAchievment());
		Host.Call("Achievement_manager", "EarnedAcheivments", "Distance");
		Assert.Equal(1, popups.childCount);
		Assert.False(Soundmanager.instance.AchievmentSound.isPlaying);
		Host.Call("Achievement_manager", "EarnedAcheivments", "Crash");
		Assert.Equal(1, ObscuredPrefs.GetInt("All Achievments"));
		// Crash and then the aggregate title add two popups to the one left by Distance.
		Assert.Equal(3, popups.childCount);
		Host.Call("Achievement_manager", "EarnedAcheivments", "Nope");
		Assert.True(Logged("Exception in Achievement_manager.EarnedAcheivments: KeyNotFoundException"));
		Host.Key(KeyCode.W);
		Host.Frames(1);
		Assert.True(Logged("Exception in Ach_ingame.Update: KeyNotFoundException"));
	}

	[Fact]
	public void Counter_altered_outside_ObscuredPrefs_flags_cheater()
	{
		ObscuredPrefs.SetFloat("TotalDis", 5);
		// The saved-data file is a JSON map of strings, and after the base class's DeleteAll it
		// holds only the TotalDis entry, so Single finds it. Appending "0" to the stored value
		// changes it behind ObscuredPrefs.
		Dictionary<string, string> saved = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(System.Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")));
		PlayerPrefs.SetString(saved.Keys.Single(), saved.Values.Single() + "0");
		Open("Achievments");
		Host.Frames(1);
		Assert.True(Logged("Cheater!!!!"));
	}
}
