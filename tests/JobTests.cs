/*
 * Plays the game as a user would and checks both the text of the screen and the static state of
 * the game's classes. Each test begins with Play.Start, then feeds Play.Run command strings
 * (clicks on button labels, taps and holds at pixel positions, drags, keys, tilts and frame
 * counts) and reads the screen text that Run returns. Play.Saved writes settings or records before
 * a step, and SecurePlayerPrefs reads them back after one. The stub's Time.deltaTime is a fixed
 * 1/60 s, so 60 frames are one second of game time.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the design map, each played as a user would through the example.</summary>
public class JobTests {
	/// <summary>
	/// The object named Main Camera moves as the ball, so its position shows forward motion and
	/// steering; Find gives null once that object is inactive, which would throw here.
	/// </summary>
	static Transform Ball { get { return GameObject.Find("Main Camera").transform; } }
	/// <summary>
	/// Matches the text Session.Label gives for each button; First throws when no button matches,
	/// which fails the test.
	/// </summary>
	static Rect ButtonRect(string label) { return Host.buttons.First(b => Session.Label(b.label) == label).rect; }

	[Fact]
	public void Start_creates_the_encrypted_record_signs_in_and_shows_the_menu_drifting_in_its_colour() {
		string screen = Play.Start();
		Assert.Contains("buttons: ABOUT | SETTINGS | PLAY | ACHIEVEMENTS | LEADERBOARD", screen);
		Assert.Contains("song: menu", screen);
		Assert.True(Social.localUser.authenticated);
		string saved = File.ReadAllText(Play.prefs);
		Assert.StartsWith("Audio_Level=", saved);
		Assert.DoesNotContain("_0_", saved);
		// Sixty frames are one second, so at speed 5 the ball should move about 5 units forward;
		// the test asks for more than 4.
		float z = Ball.position.z;
		Play.Run("frames 60");
		Assert.Equal(5f, Move.speed);
		Assert.True(Ball.position.z > z + 4);
		Assert.Equal(Color.red, Global.m2.color);
		// With the saved colour setting at 2, the tunnel material is expected to turn from red to
		// green.
		Play.Saved((Keys.new_color, 2));
		Assert.Equal(Color.green, Global.m2.color);
	}

	[Fact]
	public void Main_menu_row_drags_within_its_limits_and_Escape_quits() {
		Play.Start();
		// Drags far past the left edge; the row must stop with its last button centred on x 400,
		// half the stub's 800-pixel screen width, to one decimal place.
		Play.Run("drag 400 50 -3000 50 30");
		Rect last = ButtonRect("LEADERBOARD");
		Assert.Equal(400f, last.x + last.width / 2, 1);
		Play.Run("drag 400 50 3000 50 30");
		Rect first = ButtonRect("ABOUT");
		Assert.Equal(400f, first.x + first.width / 2, 1);
		Assert.False(Application.quit);
		Play.Run("key Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void Play_with_input_NONE_asks_for_the_input_and_a_stored_input_goes_to_the_tracks() {
		Play.Start();
		string screen = Play.Run("click PLAY");
		Assert.Contains("buttons: TOUCH Use only one finger. | TILT rotate the device. | MIXED L-R : touch and U-D : rotate.", screen);
		Assert.Contains("SELECT INPUT Tip: ", screen);
		// Escape leaves the input choice, and 20 frames pass before the main menu row is checked.
		screen = Play.Run("key Escape", "frames 20");
		Assert.Contains("buttons: ABOUT | SETTINGS | PLAY", screen);
		// With an input stored, PLAY skips the choice and goes straight to the track list; a
		// stored 2 is expected to read as input_system 1.
		Play.Saved((Keys.input, 2));
		screen = Play.Run("click PLAY");
		Assert.Contains("buttons: practice | superluminal | MAELSTROM", screen);
		Assert.Equal(1, Menu_GUI.input_system);
	}

	[Fact]
	public void Locked_tracks_are_gray_with_their_hint_and_do_not_start() {
		Play.Start();
		string screen = Play.Run("click PLAY", "click TOUCH");
		Assert.Contains("MAELSTROM score 500 in superluminal to unlock | Hyper Superluminal score 750 in superluminal to unlock | Hyper maelstrom score 750 in maelstrom to unlock", screen);
		Assert.Same(Menu_GUI.style_gray, Menu_GUI.mael_style);
		Play.Run("click MAELSTROM", "frames 40");
		Assert.False(Menu_GUI.starting || Move.play);
		// A best of 500 meets the MAELSTROM threshold from the hint, so the track is then listed
		// in lower case and starts.
		Play.Saved((Keys.best, 500));
		screen = Play.Run("click PLAY", "click TOUCH");
		Assert.Contains("| maelstrom |", screen);
		Play.Run("click maelstrom", "frames 40");
		Assert.True(Move.play);
		Assert.Equal(TRACK.MAELSTROM, Global.current_track);
	}

	[Fact]
	public void Superluminal_run_ramps_up_scores_a_point_a_ring_and_speeds_up_every_ten() {
		Play.Start();
		string screen = Play.Run("click PLAY", "click TOUCH", "click superluminal", "frames 40");
		Assert.Contains("speed 67.0, view 100.0, tunnel " + Color.red, screen);
		Assert.Contains("song: superluminal", screen);
		// 600 frames are ten seconds of play, after which the score must lie between 50 and 80.
		Play.Unhurt(600);
		int score = Menu_GUI.punteggio;
		Assert.InRange(score, 50, 80);
		Assert.True(Move.speed > 67 && Ball.GetComponent<Camera>().fieldOfView > 100);
		Assert.NotEqual(Color.red, Global.m2.color);
		Assert.Contains("Score: " + score + " Best: " + score, Session.Screen());
		// Rings the ball has passed are expected not to stay behind it: none may lie more than 6
		// units behind the ball.
		Assert.All(Global.rings, r => Assert.True(r.transform.position.z > Ball.position.z - 6));
		Assert.Contains(Global.rings, r => Enumerable.Range(0, 8).Any(i => r.transform.GetChild(i).gameObject.activeSelf));
	}

	[Fact]
	public void Practice_run_has_no_score_and_ends_with_practice_session_completed() {
		Play.Start();
		Play.Run("click PLAY", "click TOUCH", "click practice", "frames 40");
		Assert.Equal(45f, Move.speed);
		string screen = Play.UntilDeath();
		Assert.Equal(0, Menu_GUI.punteggio);
		Assert.Contains("ScoreMenu at (400, 485): PRACTICE SESSION", screen);
		Assert.Contains("Avviso at (400, 115): COMPLETED", screen);
	}

	[Fact]
	public void Maelstrom_run_starts_in_a_random_colour_turns_the_tunnel_and_saves_its_own_record() {
		Play.Start();
		Play.Saved((Keys.best, 500));
		string screen = Play.Run("click PLAY", "click TOUCH", "click maelstrom", "frames 40");
		Assert.Contains("song: maelstrom", screen);
		Color[] colours = { Color.red, Color.yellow, Color.green, Color.cyan, Color.blue, Color.magenta };
		Assert.Contains(Global.m2.color, colours);
		Assert.NotNull(Global.tunnel.GetComponent<TunnelRotation>());
		// 3000 frames are fifty seconds, long enough to expect at least one tunnel rotation.
		Play.Unhurt(3000);
		Assert.True(Menu_GUI.rotazioni > 0);
		Play.UntilDeath();
		// A maelstrom run saves its record under best2 and leaves the superluminal best of 500
		// untouched.
		Assert.Equal(Menu_GUI.punteggio, SecurePlayerPrefs.GetInt(Keys.best2));
		Assert.Equal(500, SecurePlayerPrefs.GetInt(Keys.best));
	}

	[Fact]
	public void Hyper_mode_starts_faster_and_wider_and_keeps_its_own_record() {
		Play.Start();
		Play.Saved((Keys.best, 750));
		string screen = Play.Run("click PLAY", "click TOUCH", "click Hyper Superluminal", "frames 40");
		Assert.Contains("speed 80.0, view 130.0", screen);
		Assert.True(Global.hyper_mode);
		Play.UntilDeath();
		Assert.Equal(Menu_GUI.punteggio, SecurePlayerPrefs.GetInt(Keys.hyper_best));
		Assert.Equal(750, SecurePlayerPrefs.GetInt(Keys.best));
		Assert.Equal(Menu_GUI.punteggio, (int)((PlayGamesPlatform)Social.Active).scores["CgkI3IuC1qgKEAIQIQ"]);
	}

	/// <summary>
	/// Starts a superluminal run with the given input, lets 35 frames pass, runs the steering
	/// commands and returns the sum of the absolute x and y moves of the ball. If the ball is still
	/// alive, Escape and 3 frames leave the run, so the next call starts from the menu again.
	/// </summary>
	static float Steer(string input, params string[] commands) {
		Play.Run("click PLAY", "click " + input, "click superluminal", "frames 35");
		float x = Ball.position.x, y = Ball.position.y;
		Play.Run(commands);
		float moved = System.Math.Abs(Ball.position.x - x) + System.Math.Abs(Ball.position.y - y);
		if (!Move.morte) Play.Run("key Escape", "frames 3");
		return moved;
	}

	[Fact]
	public void Touch_tilt_and_mixed_steer_the_ball_and_leaving_the_ring_ends_the_run() {
		Play.Start();
		Assert.True(Steer("TOUCH", "drag 400 300 500 300 6") > 3);
		Assert.True(Steer("TILT", "tilt 0.2 0", "frames 6") > 3);
		Assert.True(Steer("MIXED", "hold 700 300 6") > 3);
		// Holding at (400, 300), the centre of the 800 by 600 screen, must not steer in TOUCH, so
		// the distance is exactly 0.
		Assert.Equal(0f, Steer("TOUCH", "hold 400 300 6"));
		Play.Run("click PLAY", "click TOUCH", "click superluminal", "frames 35");
		// Pushing the current ring 20 units sideways leaves the ball outside it, and one frame is
		// enough to end the run.
		Global.rings[Global.array_index].transform.position += Vector3.right * 20;
		Play.Run("frames 1");
		Assert.True(Move.morte);
	}

	[Fact]
	public void Death_flashes_saves_the_records_reports_trophies_and_offers_the_post_run_menu() {
		Play.Start();
		Play.Run("click PLAY", "click TOUCH", "click superluminal", "frames 40");
		while (!Move.morte) Host.Frame();
		// Samples the _Power shader value on 20 frames after death; both 1.3 and 0.3 must appear,
		// so the tunnel flashes between them.
		float[] power = Enumerable.Range(0, 20).Select(i => { Host.Frame(); return Global.m.GetFloat("_Power"); }).ToArray();
		Assert.Contains(1.3f, power);
		Assert.Contains(0.3f, power);
		string screen = Play.UntilDeath();
		int score = Menu_GUI.punteggio;
		Assert.Contains("SCORE: " + score, screen);
		Assert.Contains("Avviso at (400, 115): NEW RECORD", screen);
		// score / 100 is integer division: a score of 250 gives (2).
		Assert.Contains("> Ad: interstitial asked (" + score / 100 + ")", screen);
		Assert.Contains("buttons: EXIT | RETURN TO THE MENU | PLAY AGAIN | SHARE ON FACEBOOK | RATE THIS GAME", screen);
		// After the first death the best and the total both equal this run's score, and the death
		// count is 1.
		Assert.Equal(new[] { score, 1, score }, new[] { SecurePlayerPrefs.GetInt(Keys.best), SecurePlayerPrefs.GetInt(Keys.morti), SecurePlayerPrefs.GetInt(Keys.passi) });
		Assert.Equal(1, ((PlayGamesPlatform)Social.Active).increments["CgkI3IuC1qgKEAIQDg"]);
		Assert.Contains("> Facebook: standard post", Play.Run("click SHARE"));
		Assert.Contains("> OpenURL: https://play.google.com/store/apps/details?id=", Play.Run("click RATE"));
		Play.Run("click PLAY AGAIN", "frames 3");
		Assert.True(Menu_GUI.starting);
		Assert.Equal(TRACK.SUPERLUMINAL, Global.current_track);
		screen = Play.UntilDeath();
		// The second run either sets a new record or shows the first run's score as the best.
		Assert.Contains(Menu_GUI.punteggio > score ? "NEW RECORD" : "BEST: " + score, screen);
		Assert.Equal(2, SecurePlayerPrefs.GetInt(Keys.morti));
		Play.Run("click EXIT");
		Assert.True(Application.quit);
	}

	[Fact]
	public void Achievements_and_leaderboard_show_what_was_reported_or_toast_when_reporting_fails() {
		Play.Start();
		Play.Saved((Keys.best, 321), (Keys.best2, 123));
		Assert.Contains("> Achievements UI:", Play.Run("click ACHIEVEMENTS"));
		Assert.Contains("> Leaderboard UI: YOUR_LEADERBOARD_ID_1 321, YOUR_LEADERBOARD_ID_2 123", Play.Run("click LEADERBOARD"));
		// Restarting offline makes the leaderboard report fail, which must show a toast instead of
		// the board.
		Play.Start(offline: true);
		Assert.Contains("> Toast: The leaderboard is not currently available", Play.Run("click LEADERBOARD"));
	}

	[Fact]
	public void Settings_cycle_and_are_saved_by_Back_and_show_in_the_menu_and_the_runs() {
		Play.Start();
		Play.Saved((Keys.best, 300));
		Play.Run("click SETTINGS");
		// The settings toggles sit at y 444, 360, 276 and 192; two taps on the first give GRAPHIC
		// and one on the last gives TOUCH.
		string screen = Play.Run("tap 700 444", "tap 700 444", "tap 700 192");
		Assert.Contains("Toggle_0 at (776, 444): < GRAPHIC >", screen);
		Assert.Contains("Toggle_3 at (776, 192): < TOUCH >", screen);
		screen = Play.Run("tap 700 360");
		Assert.Contains("< OFF >", screen);
		Assert.Contains("song: none", screen);
		screen = Play.Run("tap 700 360");
		Assert.Contains("song: menu", screen);
		Assert.Contains("< YELLOW >", Play.Run("tap 700 276"));
		Assert.Contains("< GREEN >", Play.Run("tap 700 276"));
		Assert.Contains("< LOCKED >", Play.Run("tap 700 276"));
		// Tapping (100, 50) leaves the settings and loads GameScene, which shows the main menu one
		// frame later.
		Assert.StartsWith("== GameScene", Play.Run("tap 100 50"));
		Assert.Contains("buttons: ABOUT", Play.Run("frames 1"));
		// After three colour taps ending on LOCKED, new_color is expected back at 0, and the input
		// chosen above is saved as 1.
		Assert.Equal(new[] { 0, 1, 0 }, new[] { SecurePlayerPrefs.GetInt(Keys.bar), SecurePlayerPrefs.GetInt(Keys.input), SecurePlayerPrefs.GetInt(Keys.new_color) });
		// One colour tap gives YELLOW, and leaving with Escape must still apply it to the tunnel.
		Play.Run("click SETTINGS", "tap 700 276", "key Escape", "frames 2");
		Assert.Equal(Color.yellow, Global.m2.color);
		// No input click is needed because input was saved, and with bar at 0 the run shows the
		// score bar instead of the Score text.
		screen = Play.Run("click PLAY", "click superluminal", "frames 40", "frames 120");
		Assert.Contains("score bar", screen);
		Assert.DoesNotContain("Score at", screen);
	}

	[Fact]
	public void Back_during_the_intro_a_run_or_the_post_run_menu_returns_to_the_menu() {
		Play.Start();
		// 5 frames fall in the intro, 60 in the run, and 3000 are expected to reach the post-run
		// menu after the practice run ends.
		foreach (int frames in new[] { 5, 60, 3000 }) {
			Play.Run("click PLAY", "click TOUCH", "click practice", "frames " + frames);
			Play.Run("key Escape");
			Assert.Equal("LoadingScene", Application.loadedLevelName);
			Assert.Contains("buttons: ABOUT | SETTINGS | PLAY", Play.Run("frames 2"));
			Assert.False(Move.play || Move.morte);
		}
	}

	[Fact]
	public void About_opens_the_about_scene() {
		Play.Start();
		Assert.StartsWith("== AboutScene", Play.Run("click ABOUT", "frames 1"));
	}

	[Fact]
	public void Web_build_hides_mobile_buttons_downloads_from_the_page_and_steers_with_keys() {
		string screen = Play.Start(web: true);
		// The line must end after PLAY, so the web build shows only three buttons.
		Assert.Contains("buttons: ABOUT | SETTINGS | PLAY\n", screen);
		// With three buttons the row is centred, putting PLAY at x 400.
		Assert.Equal(400f, ButtonRect("PLAY").x + ButtonRect("PLAY").width / 2, 1);
		Play.Run("click PLAY", "click superluminal", "frames 40");
		// The web build starts superluminal at 85 instead of 67.
		Assert.Equal(85f, Move.speed);
		float x = Ball.position.x;
		Play.Run("key LeftArrow 5");
		Assert.True(Ball.position.x < x - 3);
		screen = Play.UntilDeath();
		Assert.Contains("buttons: RETURN TO THE MENU | PLAY AGAIN | DOWNLOAD for android\n", screen);
		Assert.Contains("> ExternalEval: window.open('https://play.google.com/store/apps/details?id=", Play.Run("click DOWNLOAD"));
	}

	[Fact]
	public void Saved_record_survives_a_restart_under_one_encrypted_key() {
		Play.Start();
		Play.Run("click PLAY", "click TOUCH", "click superluminal");
		Play.UntilDeath();
		int best = Menu_GUI.punteggio;
		Assert.True(best > 0);
		Play.Start(keep_prefs: true);
		Assert.Equal(best, SecurePlayerPrefs.GetInt(Keys.best));
		// The whole saved file is a single line, so the record and settings sit under one
		// encrypted key.
		Assert.Single(File.ReadAllLines(Play.prefs));
		// The record read back after the restart is shown as the best from the start of the next
		// run.
		Assert.Contains("Score: 0 Best: " + best, Play.Run("click PLAY", "click TOUCH", "click superluminal", "frames 5"));
	}
}
