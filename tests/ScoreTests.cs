/*
 * Checks score submission, the leaderboard and the start-up checks. An encrypted game-over score
 * is placed in a static, scenes are opened through the host, typing and button handlers are
 * driven, and results are read from screen text, log lines and preferences. The leaderboard test
 * first posts scores over HTTP so that the scene has data to rank.
 */
using System.Net.Http;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
	[Fact]
	public void SubmitScore_cuts_name_and_phone_refuses_short_sends_and_goes_to_leaderboard()
	{
		distance_display.gameover_score = TripleDESEncryptor.Encrypt("1234", true);
		Online();
		Open("submit_screen");
		Assert.Equal("1234", Text("player_score"));
		Host.Call("touch_script", "InputPlayer_name", null);
		Host.Type("Submitter12345");
		Host.Frames(1);
		Host.Call("touch_script", "PhoneNum_name", null);
		Host.Type("12345");
		Host.Frames(1);
		// Names are cut to ten characters, so "Submitter12345" becomes "Submitter1".
		Assert.Equal("Submitter1", Text("player_name"));
		// A five-digit phone number is refused: the scene stays, a warning shows after 35 frames
		// and is gone 5 frames later, and nothing is sent.
		Host.Call("touch_script", "Submit", null);
		Assert.Equal("submit_screen", Application.loadedLevelName);
		Host.Frames(35);
		Assert.NotNull(GameObject.Find("EnterValid"));
		Host.Frames(5);
		Assert.Null(GameObject.Find("EnterValid"));
		Assert.False(Logged("SUBMITED TO SERVER"));
		Host.Call("touch_script", "PhoneNum_name", null);
		// A twelve-digit number is cut to its first ten digits and sent within three frames of
		// typing, with no further Submit; a second Submit then opens the leaderboard.
		Host.Type("987654321099");
		Host.Frames(3);
		Assert.Equal("9876543210", Text("player_phone"));
		Assert.True(Logged("SUBMITED TO SERVER"));
		Assert.True(Logged("WWW OK:{\"status\":\"ok\"}"));
		Host.Call("touch_script", "Submit", null);
		Assert.Equal("leaderBoard", Application.loadedLevelName);
	}

	[Fact]
	public async System.Threading.Tasks.Task Leaderboard_shows_todays_top_ten_best_first_with_masked_phones()
	{
		Online();
		// Eleven players are posted with rising scores. Only the top ten are shown, best first:
		// Top11 in row 1, Top2 in row 10, and Top1 is left out.
		using (HttpClient web = new HttpClient())
			for (int i = 1; i <= 11; i++)
				await web.GetStringAsync("http://zenmelio.example/advanced/frontend/web/index.php?r=webservice/submittodayscore&username=Top" + i + "&mobilenumber=98765432" + (i + 10) + "&score=" + (900000000000L + i));
		Open("leaderBoard");
		Host.Frames(2);
		Assert.Equal("Top11", Text("name1"));
		Assert.Equal("900000000011", Text("score1"));
		// A phone number shows only its first two and last two digits, so "9876543221" becomes
		// "98xxxxxx21".
		Assert.Equal("98xxxxxx21", Text("phone1"));
		Assert.Equal("Top2", Text("name10"));
		Assert.Equal("98xxxxxx12", Text("phone10"));
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void Leaderboard_offline_logs_no_internet_and_goes_back()
	{
		Open("leaderBoard");
		Host.Frames(1);
		// Offline, the leaderboard logs the failure and leaves the rows empty.
		Assert.True(Logged("No Internet"));
		Assert.Equal("", Text("name1"));
		Host.Call("LeaderBoard_script", "Back_button", null);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void RootCheck_InternetCheck_and_ClearData()
	{
		distance_display.gameover_score = TripleDESEncryptor.Encrypt("0", true);
		Open("company_logo");
		Assert.True(Logged("Is Game Roote4d :::::: False"));
		Host.Load("submit_screen");
		Host.Frames(1);
		// The submit screen shows the no-internet panel while offline and hides it once the
		// network is on.
		Assert.NotNull(GameObject.Find("no_internet_check"));
		Online();
		Host.Load("submit_screen");
		Host.Frames(2);
		Assert.True(Logged("GOOGLE+"));
		Assert.Null(GameObject.Find("no_internet_check"));
		ObscuredPrefs.SetFloat("TotalDis", 5);
		// ClearData wipes the preferences on its first frame, and the reload confirms that storage
		// itself was cleared.
		new GameObject("wipe").AddComponent<ClearData>();
		Host.Frames(1);
		PlayerPrefs.Reload();
		Assert.Equal(0, ObscuredPrefs.GetFloat("TotalDis"));
	}
}
