/*
 * Works the menu and its screens through button calls, key presses and frames. It checks where
 * each button leads, the outside links and share, quitting and Escape. It also checks the music
 * and sound toggles saved in ObscuredPrefs and read back at launch, the settings bar slide, which
 * sounds play in each scene, and the track player.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuButtons_open_their_screens_links_share_and_exit()
	{
		Open("menu");
		// Each row holds the scene to load, the object and method called, and the scene expected
		// after; the start scene is loaded again before each call.
		foreach (var (from, obj, button, to) in new[] { ("menu", "menu_input", "start_btn", "car"), ("menu", "menu_input", "About_btn", "about"), ("menu", "menu_input", "help_btn", "help"), ("menu", "menu_input", "Achievments", "Achievments"), ("menu", "menu_input", "submit_btn", "leaderBoard"), ("menu", "menu_input", "IAP_btn", "shop"), ("about", "MenuUI", "About_btn", "menu"), ("help", "MenuUI", "help_back", "menu") })
		{
			Host.Load(from);
			Assert.True(Host.Call(obj, button, null));
			Assert.Equal(to, Application.loadedLevelName);
		}
		Host.Call("menu_input", "More_games", null);
		Host.Call("menu_input", "Rate_us", null);
		Host.Call("menu_input", "Share_btn", null);
		// Only the start of each URL is checked.
		Assert.True(Logged("OpenURL https://play.google.com/store/apps/developer?id="));
		Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id="));
		Assert.True(Logged("AndroidJavaObject android.content.Intent.putExtra(EXTRA_TEXT, I Played"));
		Assert.True(Logged("AndroidJavaObject currentActivity.startActivity("));
		Assert.False(Host.Quit);
		Host.Call("menu_input", "Exit_btn", null);
		Assert.True(Host.Quit);
	}

	[Fact]
	public void Escape_goes_back_to_the_menu_from_each_screen()
	{
		Open("menu");
		foreach (string scene in new[] { "about", "help", "Achievments", "submit_screen", "leaderBoard", "shop" })
		{
			Host.Load(scene);
			Host.Key(KeyCode.Escape);
			Host.Frames(1);
			Assert.Equal("menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void Escape_on_the_menu_quits_only_on_the_second_press()
	{
		Open("menu");
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		// The first press logs a line starting with ADS and leaves the game running.
		Assert.True(Logged("ADS"));
		Assert.False(Host.Quit);
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.True(Host.Quit);
	}

	[Fact]
	public void Settings_toggles_save_and_gate_the_music_and_the_bar_slides_down_and_up()
	{
		Open("menu");
		Soundmanager sm = Soundmanager.instance;
		Assert.True(sm.Bg_audio.isPlaying);
		Host.Call("menu_input", "Music_btn", null);
		Host.Call("menu_input", "Sound_btn", null);
		Host.Frames(1);
		// Each toggle stores 2 for off, and the M_in and S_in objects show while it is off.
		Assert.Equal(2, ObscuredPrefs.GetInt("Music"));
		Assert.Equal(2, ObscuredPrefs.GetInt("Sound"));
		Assert.False(menu_input.gamemusic || menu_input.gamesounds);
		Assert.True(GameObject.Find("M_in") && GameObject.Find("S_in"));
		// Turning music off stops the background track that was already playing.
		Assert.False(sm.Bg_audio.isPlaying);
		Transform bar = GameObject.Find("SettingBar").transform;
		Host.Call("menu_input", "SettingPopShow", null);
		Host.Frames(60);
		// Sixty frames slide the bar to y -100 when shown and back to y 100 when hidden.
		Assert.Equal(-100, bar.position.y, 1);
		Host.Call("menu_input", "SettingPopHide", null);
		Host.Frames(60);
		Assert.Equal(100, bar.position.y, 1);
	}

	[Fact]
	public void Music_and_sound_off_are_read_back_at_a_new_launch()
	{
		ObscuredPrefs.SetInt("Music", 2);
		ObscuredPrefs.SetInt("Sound", 2);
		// Reload reads the saved data back from the file, as a new launch would.
		PlayerPrefs.Reload();
		Open("menu");
		Assert.False(menu_input.gamemusic || menu_input.gamesounds);
		Assert.True(GameObject.Find("M_in") && GameObject.Find("S_in"));
		Assert.False(Soundmanager.instance.Bg_audio.isPlaying);
		Host.Call("menu_input", "Music_btn", null);
		Assert.True(menu_input.gamemusic);
		// Toggled on again, music is saved as 1.
		Assert.Equal(1, ObscuredPrefs.GetInt("Music"));
	}

	[Fact]
	public void Sound_music_per_scene_ambient_and_engine_in_car_scenes_effects_only_with_sounds_on()
	{
		Open("car");
		Soundmanager sm = Soundmanager.instance;
		Assert.True(sm.Bg_audio.isPlaying && sm.DayAmbient_Sound.isPlaying && sm.BusEngine_sound.isPlaying);
		Assert.False(sm.NightAmbient_Sound.isPlaying);
		Host.Load("about");
		Host.Frames(1);
		// On the about screen neither music nor day ambience plays; night_car plays the night
		// ambience instead of the day one.
		Assert.False(sm.Bg_audio.isPlaying || sm.DayAmbient_Sound.isPlaying);
		Host.Load("night_car");
		Host.Frames(1);
		Assert.True(sm.Bg_audio.isPlaying && sm.NightAmbient_Sound.isPlaying);
		Assert.False(sm.DayAmbient_Sound.isPlaying);
		Host.Load("menu");
		Host.Frames(1);
		menu_input.gamesounds = false;
		Host.Call("menu_input", "Settings_btn", null);
		// The button sound follows menu_input.gamesounds as it stands when the button is pressed.
		Assert.False(sm.ButtonSound.isPlaying);
		menu_input.gamesounds = true;
		Host.Call("menu_input", "Settings_btn", null);
		Assert.True(sm.ButtonSound.isPlaying);
	}

	[Fact]
	public void Audio_plays_a_random_track_and_the_next_when_one_ends()
	{
		Open("game_screen");
		// keeps the title screen up: its timer would move on to the menu
		GameObject.Find("menu_input").SetActive(false);
		Audio audio = Find<Audio>("Audio");
		HashSet<string> heard = new HashSet<string>();
		for (int n = 0; n < 400; n++)
		{
			// Checked every frame, so a gap between tracks would fail.
			Assert.True(audio.As.isPlaying);
			heard.Add(audio.As.clip.name);
			Host.Frames(1);
		}
		// Two different clips over 400 frames show that the end of one track starts another.
		Assert.Equal(2, heard.Count);
	}
}
