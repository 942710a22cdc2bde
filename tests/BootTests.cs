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
		Assert.Same(sound, GameObject.FindGameObjectWithTag("soundManager"));
		Assert.Single(GameObject.FindGameObjectsWithTag("soundManager"));
	}

}
