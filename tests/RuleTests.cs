/*
 * Tests for the game's rules. Each test restarts the program with Play.Start, often stores records
 * with Play.Saved, and enters a track by clicking menu buttons. It then forces static game fields
 * such as the score, spawn delay or ring counter, and either steps frames or calls methods
 * directly. Finally it asserts on shown labels, colours, saved keys or object states. The helpers
 * read private state by reflection and walk the linked animation pool, and every test depends on
 * Play.Start resetting all static fields first.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests {
	/// <summary>
	/// A throwaway Scaletta is built only to reach getRing; the tests compare the ring at index 0
	/// before and after an obstacle acts.
	/// </summary>
	static GameObject Ring(int i) { return new Scaletta().getRing(i); }
	static int Pool() { return PoolList().Length; }
	/// <summary>
	/// Reads the private static cubi_di_riserva array by reflection; if the field is renamed,
	/// GetField returns null and this line throws.
	/// </summary>
	static GameObject[] Reserve() { return (GameObject[])typeof(AbstractObstacle).GetField("cubi_di_riserva", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
	/// <summary>
	/// A ring counts as walled only when its first eight children are all active.
	/// </summary>
	static bool Walls(GameObject ring) { return Enumerable.Range(0, 8).All(i => ring.transform.GetChild(i).gameObject.activeSelf); }
	/// <summary>
	/// Enters a track from the main menu by its button label, then runs 40 frames before the test
	/// goes on.
	/// </summary>
	static void Run(string track) { Play.Run("click PLAY", "click TOUCH", "click " + track, "frames 40"); }

	[Fact]
	public void Saved_record_is_DES_encrypted_read_back_and_refused_under_another_password() {
		DESEncryption des = new DESEncryption();
		string cipher = des.Encrypt("1_2_3", "key");
		string plain;
		Assert.True(des.TryDecrypt(cipher, "key", out plain));
		Assert.Equal("1_2_3", plain);
		Assert.False(des.TryDecrypt(cipher, "other", out plain));
		Assert.False(des.TryDecrypt("not a cipher text", "key", out plain));
		// Replacing the last four characters corrupts the final cipher block, and TryDecrypt must
		// report failure instead of returning text.
		Assert.False(des.TryDecrypt(cipher.Substring(0, cipher.Length - 4) + "AAAA", "key", out plain));
		Play.Start();
		// A fresh prefs file gives volume 1, colore 0, bar 1 and best 0.
		Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { Keys.volume, Keys.colore, Keys.bar, Keys.best }.Select(k => SecurePlayerPrefs.GetInt(k)));
		SecurePlayerPrefs.SetInt(Keys.hyper_best2, 42);
		SecurePlayerPrefs.SetInt(Keys.best, 7);
		// OpenChannel reloads from storage, so the unwritten 42 set just above must be gone.
		SecurePlayerPrefs.OpenChannel();
		Assert.Equal(0, SecurePlayerPrefs.GetInt(Keys.hyper_best2));
		SecurePlayerPrefs.SetInt(Keys.hyper_best2, 42);
		SecurePlayerPrefs.WriteChannel();
		SecurePlayerPrefs.SetInt(Keys.hyper_best2, 0);
		SecurePlayerPrefs.OpenChannel();
		Assert.Equal(42, SecurePlayerPrefs.GetInt(Keys.hyper_best2));
	}

	/// <summary>
	/// Maelstrom needs best 500, Hyper Superluminal needs best 750 and Hyper Maelstrom needs best2
	/// 750. For example, in the first row best 499 and best2 749 leave all three locked with their
	/// score shown. Locked labels are compared case-insensitively.
	/// </summary>
	[Theory]
	[InlineData(499, 749, "MAELSTROM score 500", "Hyper Superluminal score 750", "Hyper maelstrom score 750")]
	[InlineData(500, 750, "maelstrom", "Hyper Superluminal score 750", "Hyper Maelstrom")]
	[InlineData(750, 0, "maelstrom", "Hyper superluminal", "Hyper maelstrom score 750")]
	public void Tracks_unlock_at_their_records(int best, int best2, string mael, string super2, string mael2) {
		Play.Start();
		Play.Saved((Keys.best, best), (Keys.best2, best2));
		Play.Run("click PLAY", "click TOUCH");
		string[] labels = Host.buttons.Select(b => Session.Label(b.label)).ToArray();
		Assert.StartsWith(mael, labels[2]);
		Assert.StartsWith(super2, labels[3], StringComparison.OrdinalIgnoreCase);
		Assert.StartsWith(mael2, labels[4], StringComparison.OrdinalIgnoreCase);
		// The drag scrolls the track row left so the Hyper Maelstrom button can be clicked; the
		// run starts only if it is unlocked.
		Play.Run("drag 400 50 -3000 50 30", "click " + labels[4], "frames 40");
		Assert.Equal(best2 >= 750, Move.play);
	}

	/// <summary>
	/// Three taps step the colour toggle to the third colour, which needs best 450. At 449 it shows
	/// LOCKED and new_color stays 0; at 450 it shows CYAN and 3 is saved after the tap at (100, 50)
	/// and one frame.
	/// </summary>
	[Theory]
	[InlineData(449, "LOCKED", 0)]
	[InlineData(450, "CYAN", 3)]
	public void Menu_colour_n_needs_a_best_of_150_n_and_a_locked_one_is_not_saved(int best, string shown, int saved) {
		Play.Start();
		Play.Saved((Keys.best, best));
		string screen = Play.Run("click SETTINGS", "tap 700 276", "tap 700 276", "tap 700 276");
		Assert.Contains("Toggle_2 at (776, 276): < " + shown + " >", screen);
		Play.Run("tap 100 50", "frames 1");
		Assert.Equal(saved, SecurePlayerPrefs.GetInt(Keys.new_color));
	}

	/// <summary>
	/// With a saved best of 10, a score of 10 shows the old best and keeps it, while 11 shows NEW
	/// RECORD and becomes the saved best.
	/// </summary>
	[Theory]
	[InlineData(10, "BEST: 10", 10)]
	[InlineData(11, "NEW RECORD", 11)]
	public void The_record_is_checked_before_the_score_is_saved(int score, string notice, int best) {
		Play.Start();
		Play.Saved((Keys.best, 10));
		Run("superluminal");
		Menu_GUI.punteggio = score;
		// Lifting the current ring 20 units away from the ball makes the run end.
		Global.rings[Global.array_index].transform.position += Vector3.up * 20;
		Assert.Contains("Avviso at (400, 115): " + notice, Play.UntilDeath());
		Assert.Equal(best, SecurePlayerPrefs.GetInt(Keys.best));
	}

	/// <summary>
	/// The score starts one below the band value and the ring counter at 10. The ball is then held
	/// until the ring index advances once. For example, at 800 the material is about (0.67, 0,
	/// 0.67) and the score text about (1, 0.33, 1), compared within 0.01.
	/// </summary>
	[Theory]
	[InlineData(75, 1f, 0.46f, 0f, 1f, 0.46f, 0f)]
	[InlineData(225, 0.5f, 0.96f, 0.01f, 0.5f, 0.96f, 0.01f)]
	[InlineData(800, 0.67f, 0f, 0.67f, 1f, 0.33f, 1f)]
	[InlineData(950, 1f, 0f, 0f, 1f, 1f, 1f)]
	public void Every_ten_rings_the_colour_follows_the_score_band(int score, float r, float g, float b, float tr, float tg, float tb) {
		Play.Start();
		Run("superluminal");
		Global.after_delay = 1000;
		Menu_GUI.punteggio = score - 1;
		global::Ring.counter = 10;
		int index = Global.array_index;
		while (Global.array_index == index) Play.Unhurt(1);
		Color c = Global.m2.color, t = Menu_GUI.score.guiText.color;
		Assert.Equal(new[] { r, g, b, tr, tg, tb }, new[] { c.r, c.g, c.b, t.r, t.g, t.b }, (x, y) => Math.Abs(x - y) < 0.01f);
	}

	[Fact]
	public void Score_stops_at_5000_and_the_bar_turns_red_at_the_best_and_yellow_at_1000() {
		Play.Start();
		// With best 20, a score of 19 plus AddScore turns the bar red. At 999 the bar turns yellow
		// and is 796 pixels wide, and a score of 5000 does not grow.
		Play.Saved((Keys.bar, 0), (Keys.best, 20));
		Run("superluminal");
		GUITexture bar = GameObject.Find("bar_score").guiTexture;
		Menu_GUI.punteggio = 19;
		Menu_GUI.AddScore();
		Assert.Equal(Color.red, bar.color);
		Menu_GUI.punteggio = 999;
		Menu_GUI.AddScore();
		Assert.Equal(new Color(1, 1, 0), bar.color);
		Assert.Equal(796f, bar.pixelInset.width, 1);
		Menu_GUI.punteggio = 5000;
		Menu_GUI.AddScore();
		Assert.Equal(5000, Menu_GUI.punteggio);
	}

	/// <summary>
	/// Each pass clears the delay, the curve length and pending_animation, then calls the private
	/// Update. The new after_delay must equal the table entry at the pending_animation that Update
	/// chose; for example, entry 4 is 13 in superluminal and 17 in practice.
	/// </summary>
	[Theory]
	[InlineData("superluminal", new[] { 5, 3, 4, 7, 13, 4, 8, 6, 4 })]
	[InlineData("practice", new[] { 6, 4, 5, 11, 17, 5, 9, 7, 5 })]
	public void Spacing_after_a_spawn_follows_the_delay_table_and_practice_adds_its_own(string track, int[] row) {
		Play.Start();
		Run(track);
		Tunnel tunnel = Global.tunnel.GetComponent<Tunnel>();
		for (int i = 0; i < 20; i++) {
			Global.after_delay = -1;
			Global.lunghezza_curva = 0;
			Tunnel.pending_animation = 0;
			typeof(Tunnel).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tunnel, null);
			Assert.Equal(row[Tunnel.pending_animation], Global.after_delay);
		}
	}

	/// <summary>
	/// Each row gives the active reserve cubes, the new pool entries, the walled rings among the
	/// first 23, and how far ring 0 moved. For example, Curva moves ring 0 by 18 units and
	/// GradinoAngolo by about 14.14.
	/// </summary>
	[Theory]
	[InlineData("Scaletta", 0, 4, 2, 0f)]
	[InlineData("Pezzo_Che_Sporge", 0, 1, 1, 0f)]
	[InlineData("Pezzo_Che_Rientra", 0, 1, 1, 0f)]
	[InlineData("Proiettili_Lenti", 4, 1, 0, 0f)]
	[InlineData("Proiettile_Veloce", 3, 1, 0, 0f)]
	[InlineData("Curva", 0, 0, 0, 18f)]
	[InlineData("Croce", 0, 4, 2, 0f)]
	[InlineData("Rotatore", 3, 1, 0, 0f)]
	[InlineData("Gradino", 0, 0, 0, 10f)]
	[InlineData("Colonna_Che_Sporge", 0, 2, 1, 0f)]
	[InlineData("Criss_Cross", 2, 2, 0, 0f)]
	[InlineData("Pezzo_Centrale", 1, 1, 0, 0f)]
	[InlineData("Tre_In_Fila", 3, 1, 0, 0f)]
	[InlineData("GradinoAngolo", 1, 0, 0, 14.14f)]
	[InlineData("Pezzi_Che_Rientrano", 0, 2, 1, 0f)]
	[InlineData("ZigZagPiece", 1, 1, 0, 0f)]
	[InlineData("RollingPiece", 2, 1, 0, 0f)]
	public void Each_obstacle_takes_its_reserve_cubes_pools_its_animations_and_shapes_its_rings(string name, int cubes, int animations, int walled, float shift) {
		Play.Start();
		Play.Run("frames 30");
		int pool = Pool();
		Vector3 ring = Ring(0).transform.position;
		((AbstractObstacle)Activator.CreateInstance(typeof(Tunnel).Assembly.GetType(name))).invoke();
		Assert.Equal(cubes, Reserve().Count(c => c.activeSelf));
		Assert.Equal(animations, Pool() - pool);
		Assert.Equal(walled, Enumerable.Range(0, 23).Count(i => Walls(Global.rings[i])));
		Assert.Equal(shift, (Ring(0).transform.position - ring).magnitude, 2);
	}

	/// <summary>
	/// Counts ring-index changes while the ball is kept unhurt, stopping when until holds or after
	/// 60 changes. It returns 0 if until already holds.
	/// </summary>
	static int Steps(Func<bool> until) {
		int steps = 0;
		for (int index = Global.array_index; !until() && steps < 60; Play.Unhurt(1))
			if (Global.array_index != index) { steps++; index = Global.array_index; }
		return steps;
	}

	[Fact]
	public void A_pooled_animation_starts_after_its_ring_steps_and_goes_with_reset_cube() {
		Play.Start();
		Run("superluminal");
		Global.after_delay = 1000;
		new Pezzo_Che_Sporge().invoke();
		GameObject ring = Ring(0);
		LinearTranslation slide = Enumerable.Range(0, 8).Select(i => ring.transform.GetChild(i).GetComponent<LinearTranslation>()).Single(l => l != null);
		GameObject cube = slide.gameObject;
		Vector3 start = cube.transform.localPosition;
		LinearTranslation[] later = { cube.AddComponent<LinearTranslation>(), cube.AddComponent<LinearTranslation>() };
		// setup(11) should delay these two animations by 11 ring steps, and the asserts below
		// check that the cube starts moving after exactly 11 steps.
		foreach (LinearTranslation l in later) l.setup(11);
		Assert.Equal(11, Steps(() => (cube.transform.localPosition - start).magnitude > 0));
		Assert.Empty(PoolList().Intersect(later.Append(slide)));
		Play.Unhurt(90);
		// After 90 more frames the slide has covered its full 10 units.
		Assert.Equal(10f, (cube.transform.localPosition - start).magnitude, 3);
		Steps(() => !cube.activeSelf);
		Assert.Null(cube.GetComponent<LinearTranslation>());
	}

	static BaseAnimation[] PoolList() {
		var list = new System.Collections.Generic.List<BaseAnimation>();
		// Unity's bool test on a component is false for null or a destroyed object, so the walk
		// ends at either one.
		for (BaseAnimation a = BaseAnimation.first_of_pool; a; a = a.next_animation_pointer) list.Add(a);
		return list.ToArray();
	}

	[Theory]
	[InlineData("superluminal")]
	[InlineData("maelstrom")]
	public void Reserve_cubes_come_back_over_a_long_run(string track) {
		Play.Start();
		Play.Saved((Keys.best, 500));
		Run(track);
		Play.Unhurt(20000);
		Assert.True(Menu_GUI.punteggio > 1000, "score " + Menu_GUI.punteggio);
		// After 20000 unhurt frames the score must pass 1000, and at least one of the first 16
		// reserve cubes must be inactive again.
		Assert.Contains(Reserve().Take(16), c => !c.activeSelf);
	}

	[Fact]
	public void Tunnel_turns_end_on_whole_quarter_turns_and_are_counted() {
		Play.Start();
		Play.Saved((Keys.best, 500));
		Run("maelstrom");
		Global.after_delay = 1000;
		TunnelRotation turn = Global.tunnelRotation;
		// A queued quarter-turn rotation starts after two ring steps, counts one rotation and ends
		// within two to four steps. A maelstrom starts at once and ends within seven to nine
		// steps.
		turn.addRotationInQueue(2);
		Assert.False(turn.canMaelstromGo());
		Assert.Equal(2, Steps(() => Global.is_rotating));
		Assert.Equal(1, Menu_GUI.rotazioni);
		Assert.InRange(Steps(() => !Global.is_rotating), 2, 4);
		turn.maelstrom(0);
		Assert.Equal(0, Steps(() => Global.is_rotating));
		Assert.Equal(1, Menu_GUI.maelstrom_counter);
		Assert.InRange(Steps(() => !Global.is_rotating), 7, 9);
		Assert.True(turn.canMaelstromGo());
		Transform wall = Ring(0).transform.GetChild(0);
		Vector3 offset = wall.position - Ring(0).transform.position;
		float[] sides = new[] { Math.Abs(offset.x), Math.Abs(offset.y) }.OrderBy(v => v).ToArray();
		// Wall offsets of 5 and 15 on the two axes show the ring ended square to them, on a whole
		// quarter turn.
		Assert.Equal(5f, sides[0], 3);
		Assert.Equal(15f, sides[1], 3);
	}
}
