using UnityEngine;
using Xunit;

/// <summary>One test a job of the design map, each driven as a user would through the example.</summary>
public class JobTests {
	[Fact]
	public void Start_shows_the_main_menu_with_its_music() {
		string screen = Play.Start();
		Assert.Contains("buttons: ABOUT | SETTINGS | PLAY | ACHIEVEMENTS | LEADERBOARD", screen);
		Assert.Contains("song: menu", screen);
		Assert.Contains("Play Games: signed in", screen);
		Assert.StartsWith(PlayerPrefs.GetString("Audio_Level").Substring(0, 4), System.IO.File.ReadAllText(Play.prefs).Substring("Audio_Level=".Length));
	}
}
