/*
 * Plays the example program from the title through a new game, world 1 and stage 1_1, and checks
 * scenes, steps, shown and hit lists, labels, sounds and saved prefs. Each prefix extends the one
 * above it through At, so a test replays the whole chain before its own commands. Screens splits
 * the output at every "scene: ", and s[i] is the i-th screen, starting with its scene name.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 11-18 (playing a game scene), played through the example program.
/// </summary>
public class PlayJobsTests
{
	/// <summary>
	/// Title start, new game in slot 1: "0_0" on the opening dialogue.
	/// </summary>
	static readonly string[] NewGame = { "frames 60", "click 2", "frames 90", "click 1", "frames 30" };

	/// <summary>
	/// The opening and world 1's opening skipped with the right button: "1_0" in normal play.
	/// </summary>
	static readonly string[] ToWorld1 = At(NewGame, "down 1", "frames 600", "up 1", "frames 30");

	/// <summary>
	/// Stage 1's portal and Play: "1_1" loading.
	/// </summary>
	static readonly string[] ToStage1 = At(ToWorld1, "touch Player Portal1", "frames 10", "click 1201");

	/// <summary>
	/// On "1_1" in normal play, READY and GO gone.
	/// </summary>
	static readonly string[] Play = At(ToStage1, "frames 150");

	static string[] At(string[] prefix, params string[] more)
	{
		// The prefix fields call At on fields declared above them. C# runs static initialisers in
		// textual order, so moving one above its source would hand null to Concat, which throws.
		return prefix.Concat(more).ToArray();
	}

	static string[] Screens(string output)
	{
		// Index 0 is the text printed before the first screen, so screens are numbered from 1.
		return output.Split("scene: ");
	}

	/// <summary>
	/// The ball's velocity x / z on a screen.
	/// </summary>
	static float XByZ(string screen)
	{
		// Only a velocity with y exactly 0 matches. The drag from (400, 300) to (800, 400) is 400
		// by 100 pixels, giving a ratio of 4 when the camera is unmoved.
		Match v = Regex.Match(screen, @"velocity \((\S+), 0, (\S+)\)");
		return float.Parse(v.Groups[1].Value, CultureInfo.InvariantCulture) / float.Parse(v.Groups[2].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void Job11_opening_types_letters_clicks_advance_and_holding_right_skips_to_world_1()
	{
		string[] s = Screens(Example.Run(At(NewGame, "screen", "frames 40", "click 1406", "screen", "click 1406", "frames 120", "screen",
			"down 1", "frames 140", "screen", "frames 400", "up 1", "frames 30", "screen")));
		// After 40 frames only part of the first line is typed, so the label holds "[OP" and up to
		// five more characters.
		Assert.Matches("^0_0\nstep: 13 COMMUNICATION\n[\\s\\S]*label: 80,540 \"\\[OP[^\"]{0,5}\"\n", s[1]);
		Assert.Contains("label: 80,684.4 \"[OP_01] 1-3\"", s[2]);
		Assert.Contains("label: 80,540 \"[OP_01] 2-1\"", s[3]);
		// s[4] and s[5] are joined because both are on 1_0. The first is still world 1's opening,
		// and the second is normal play with timeScale 1.
		Assert.Matches("^1_0\nstep: 13 COMMUNICATION\n[\\s\\S]*label: 80,10 \"\\[1w[\\s\\S]*\n1_0\nstep: 1 NOMAL\n[\\s\\S]*timeScale: 1\n", s[4] + "\n" + s[5]);
	}

	[Fact]
	public void Job12_portal_opens_the_stage_panel_and_play_loads_the_stage()
	{
		string[] s = Screens(Example.Run(At(ToWorld1, "touch Player Portal1", "frames 10", "screen", "click 1202", "frames 30", "screen",
			"touch Player Portal1", "frames 10", "click 1201", "frames 120", "screen")));
		// The Warp panel offers 1201 and 1202. Clicking 1202 returns to NOMAL, and 1201 loads 1_1.
		Assert.Matches("^1_0\nstep: 17 Warp\n[\\s\\S]*hit: 1201 1202\nlabel: 520,90 \"星集め、始まりよ！\"", s[1]);
		Assert.StartsWith("1_0\nstep: 1 NOMAL\n", s[2]);
		Assert.StartsWith("1_1\n", s[3]);
	}

	[Fact]
	public void Job13_stage_starts_on_READY_then_GO_and_play()
	{
		string[] s = Screens(Example.Run(At(ToStage1, "frames 40", "screen", "frames 60", "screen", "frames 60", "screen")));
		// At 40 frames READY (302) is shown. By 100 frames GO (301) is shown with the stagestart
		// sound, and then only the health row remains.
		Assert.Matches("^1_1\nstep: 7 START\nshown: [^\n]* 302 ", s[1]);
		Assert.Matches("^1_1\nstep: 1 NOMAL\nshown: [^\n]* 301 [\\s\\S]*sounds: [^\n]*SE:stagestart", s[2]);
		Assert.Contains("step: 1 NOMAL\nshown: 1 2 3 4 5 701 702 703 704 705\n", s[3]);
	}

	[Fact]
	public void Job14_a_stroke_moves_the_ball_along_it_spending_energy_and_counts_the_next_shot()
	{
		string[] s = Screens(Example.Run(At(Play, "drag 400 300 800 400", "screen",
			"drag 100 100 1000 600", "drag 1000 600 100 100", "drag 100 100 1000 600", "drag 1000 600 100 100", "screen",
			"frames 60", "drag 400 300 800 400", "screen")));
		// 3.9 to 4.1 is the 4:1 drag ratio.
		Assert.InRange(XByZ(s[1]), 3.9f, 4.1f);
		Assert.Contains("SE:energyempty", s[2]);
		// Four long strokes empty the energy, and 1507 shows on the next stroke after 60 frames.
		Assert.Matches("shown: [^\n]* 1507\n", s[3]);
	}

	[Fact]
	public void Job15_weapon_pickup_gives_weapon_2_and_c_or_part_4_toggles_it()
	{
		string[] s = Screens(Example.Run(At(Play, "touch Player Weapon", "frames 2", "drag 400 300 800 400", "screen",
			"key c", "drag 400 300 800 400", "screen", "click 4", "drag 400 300 800 400", "screen")));
		Assert.Matches(" SE:itemget mr_act_get_\\d+ WeaponSE:2\n", s[1]);
		Assert.Contains("sounds: SE:soubi WeaponSE:0\n", s[2]);
		Assert.Contains("sounds: SE:soubi WeaponSE:2\n", s[3]);
	}

	[Fact]
	public void Job16_part_5_opens_camera_mode_with_the_zoom_bar_and_a_drag_orbits_the_camera()
	{
		string[] s = Screens(Example.Run(At(Play, "click 5", "frames 30", "screen",
			"drag 400 300 580 300", "key v", "frames 30", "drag 400 300 800 400", "screen")));
		Assert.Matches("^1_1\nstep: 3 CameraMode\nshown: [^\n]* 102 103 [^\n]*\nhit: 5 103\n", s[1]);
		// The 180-pixel drag orbits the camera, so the same stroke that gives 4 before now gives
		// about -0.25.
		Assert.InRange(XByZ(s[2]), -0.26f, -0.24f);
	}

	[Fact]
	public void Job17_pause_offers_return_retry_stage_select_and_title()
	{
		string output = Example.Run(At(Play, "key p", "frames 10", "screen", "click 214", "frames 10", "screen",
			"drag 400 300 800 400", "key p", "frames 10", "click 213", "frames 60", "screen",
			"frames 120", "key p", "frames 10", "click 211", "frames 60", "screen", "key p", "frames 10", "click 212", "frames 60", "screen"));
		string[] s = Screens(output);
		Assert.Contains("hit: 211 212 213 214\n", s[1]);
		// Expected order: pause, return (214) to play, retry (213) to START, stage select (211) to
		// the world map, and title (212) from there.
		Assert.Equal(new[] { "1_1 5 PAUSE", "1_1 1 NOMAL", "1_1 7 START", "1_0 1 NOMAL", "Title 1 Title_Run" },
			Regex.Matches(output, "scene: (\\S+)\nstep: ([^\n]*)").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value));
		// The retry screen has the ball back at its start despite the stroke made before pausing.
		Assert.Contains("ball: position (0, 1, 0)", s[3]);
	}

	[Fact]
	public void Job18_touched_stars_are_counted_shown_by_the_all_stars_bubble_and_saved()
	{
		string output = Example.Run(At(Play, "touch Player Star1", "frames 2", "touch Player Star2", "frames 2", "screen",
			"touch Player Star3", "frames 2", "screen", "touch Player Goal", "frames 200", "down 0", "frames 1", "up 0", "frames 100", "prefs"));
		string[] s = Screens(output);
		Assert.Contains("shown: 1 2 3 4 5 701 702 703 704 705\n", s[1]);
		Assert.Contains("shown: 1 2 3 4 5 701 702 703 704 705 1501 1503\n", s[2]);
		// The saved pref for the stage holds the star count of 3.
		Assert.Contains("d0f1e1o = 3\n", output);
	}
}
