/*
 * Drives the built example program with scripted input (touches, clicks, held buttons, frame
 * waits, screen and prefs dumps) to check stage progress: game over and retry, grading and record
 * saving at the goal, the boss and ending flow, one-time dialogue scripts, and saves that last
 * across runs. The static arrays and helpers are building blocks that Cat joins in order: NewGame
 * or Continue reach a map, then Enter, Play and Clear chain the portal, stars, goal and grade
 * screen. Assertions split the output on "scene: ", so each `screen` dump is found by its order.
 * Prepared writes the prefs file before the first run, and every run of one Save reads and writes
 * that same file.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 19-25 (damage, goal, boss, ending, dialogues, lasting saves), played through the example
/// program.
/// </summary>
public class ProgressJobsTests
{
	/// <summary>
	/// From the title: a new game in slot 1, the openings skipped with the right button, to "1_0".
	/// </summary>
	static readonly string[] NewGame = { "frames 60", "click 2", "frames 90", "click 1", "down 1", "frames 600", "up 1", "frames 30" };

	/// <summary>
	/// From the title: continue slot 1.
	/// </summary>
	static readonly string[] Continue = { "frames 60", "click 2", "frames 90", "click 1", "frames 90" };

	/// <summary>
	/// From a map: into stage n through its portal and panel, ready to play.
	/// </summary>
	static string[] Enter(int n)
	{
		// The panel click comes 30 frames after the portal touch, and the closing 150 frames must
		// pass before the stage takes play input.
		return new[] { "touch Player Portal" + n, "frames 30", "click 1201", "frames 150" };
	}

	/// <summary>
	/// From a map: stage n played with its first `stars` stars taken, to the grade screen.
	/// </summary>
	static string[] Play(int n, int stars)
	{
		// Stars are named Star1 to StarN, so stars = 3 touches Star1, Star2 and Star3; stars = 0
		// gives an empty range, so only the goal is touched.
		return Enter(n).Concat(Enumerable.Range(1, stars).Select(i => "touch Player Star" + i)).Concat(Goal).ToArray();
	}

	/// <summary>
	/// Stage n played and its grade screen clicked away, back on the map.
	/// </summary>
	static string[] Clear(int n, int stars)
	{
		return Play(n, stars).Concat(Back).ToArray();
	}

	/// <summary>
	/// The 150 frames after the goal touch carry the stage on to its grade screen.
	/// </summary>
	static readonly string[] Goal = { "touch Player Goal", "frames 150" };

	/// <summary>
	/// Part 503 is listed among the parts shown on the GRADE step, and clicking it returns to the
	/// world map.
	/// </summary>
	static readonly string[] Back = { "click 503", "frames 150" };

	/// <summary>
	/// Holds button 1 for 300 frames, the same long press NewGame uses to skip the openings, and
	/// here skips a dialogue.
	/// </summary>
	static readonly string[] Skip = { "down 1", "frames 300", "up 1", "frames 100" };

	static string[] Clicks(int n)
	{
		// Repeat yields the same four-command array n times and SelectMany flattens them, so
		// Clicks(2) gives eight commands: two one-frame presses of button 0, each followed by a
		// 60-frame wait.
		return Enumerable.Repeat(new[] { "down 0", "frames 1", "up 0", "frames 60" }, n).SelectMany(c => c).ToArray();
	}

	static string[] Cat(params string[][] parts)
	{
		return parts.SelectMany(p => p).ToArray();
	}

	/// <summary>
	/// A save whose prefs file holds slot 1 with the given int keys ("key=value").
	/// </summary>
	static Save Prepared(params string[] keys)
	{
		Save save = new Save();
		// Each "key=value" becomes one "key\tint\tvalue" line, so "d0g=1" is written as
		// "d0g\tint\t1". The file sits in save.Dir, where every Run of this Save points the prefs
		// file.
		File.WriteAllText(Path.Combine(save.Dir, "playerprefs.txt"), string.Concat(keys.Select(k => k.Replace("=", "\tint\t") + "\n")));
		return save;
	}

	[Theory]
	[InlineData("add EnemyDamage Foe 0 1 2 effect=ShotEffect damage=5;touch Player Foe", "1 2 3 4 5 1300 1500 1502")]
	[InlineData("add GameoverLine Line 0 5 0", "1 2 3 4 5 701 702 703 704 705 1300")]
	public void Job19_hp_zero_or_the_game_over_line_retries_the_stage(string hit, string shown)
	{
		// The ';' in the data splits one case into separate commands (add the enemy, then touch
		// it). screens[0] holds the output before the first dump.
		string[] screens = Example.Run(Cat(NewGame, Enter(1), hit.Split(';'), new[] { "frames 5", "screen", "frames 100", "screen" })).Split("scene: ");
		Assert.Contains("step: 15 GAMEOVER\nshown: " + shown + "\n", screens[1]);
		// The second dump, 100 frames later, is back in 1_1 at START, so the stage has restarted
		// instead of leaving.
		Assert.Contains("1_1\nstep: 7 START\nshown: 1 2 3 4 5 302 701 702 703 704 705\n", screens[2]);
	}

	[Fact]
	public void Job20_goal_shows_the_grade_and_saves_the_record()
	{
		string output = Example.Run(Cat(NewGame, Enter(1), new[] { "touch Player Star1", "touch Player Star2", "touch Player Star3", "touch Player Goal", "frames 5", "screen", "frames 150", "screen", "click 503", "frames 150", "screen", "prefs" }));
		Assert.Matches(@"step: 9 GOAL\nshown: [^\n]* 401 (?s:.*)step: 11 GRADE\nshown: [^\n]* 501 503 [^\n]*\nhit: \nlabel: [^\n]*""星集め、始まりよ！""", output);
		Assert.Contains("scene: 1_0\nstep: 1 NOMAL\n", Example.Last(output));
		// The prefs dump holds slot 0's stage 1-1 score of 100 and s0_0 = 1, the flag
		// SaveRulesTests sees set by a clear without shots.
		Assert.Matches(@"\nd0f1e1m = 100\n(?s:.*)\ns0_0 = 1\n", output);
	}

	[Fact]
	public void Job21_boss_stage_opens_with_enough_stars_and_leads_to_the_next_world()
	{
		// Portal7 is touched after stages 1 to 3 are cleared but before stage 4, so it must not
		// exist yet. In the boss stage Star1 is taken by the boss first, so the player's touch
		// finds no Star1.
		string output = Example.Run(Cat(NewGame, Clear(1, 3), Clear(2, 5), Clear(3, 4), new[] { "touch Player Portal7" }, Clear(4, 4),
			Enter(7), new[] { "screen" }, Skip, new[] { "touch Boss Star1", "frames 1", "touch Player Star1" }, Goal, Back, Skip, new[] { "screen" }));
		Assert.Matches(@"no object Portal7\n(?s:.*)scene: 1_7\nstep: 13 COMMUNICATION\n(?s:.*)""\[1w_boss\] 1-1""(?s:.*)no object Star1\n", output);
		Assert.StartsWith("scene: 2_0\n", Example.Last(output));
	}

	[Fact]
	public void Job22_the_world_7_boss_leads_to_the_ending_choice_and_back_to_the_title()
	{
		// With these seeded keys Continue reaches world 7's map with its stage 7 reachable, as the
		// first dump showing scene 7_7 confirms.
		Save save = Prepared("d0g=1", "d0i=7", "d0p7w_op=1", "d0f7e1o=30");
		string output = save.Run(Cat(Continue, Enter(7), Skip, new[] { "screen" }, Goal, Back, Skip, new[] { "screen", "click 1407" }, Skip, new[] { "screen", "click 1401" },
			Clicks(4), new[] { "screen" }, Clicks(36), new[] { "screen", "prefs" }));
		Assert.Matches("^scene: 7_7\nstep: 1 NOMAL\nshown: [^\n]*\nhit: [^\n]*\n(label: [^\n]*\n)*sounds: [^\n]* SE:orihime_shutugen BGM:stage_lastboss ", output);
		Assert.Matches(@"step: 21 Ending_Run\nshown: [^\n]* 1400 1407\nhit: 1400 1407\n(?s:.*)hit: 1401 1402\n(?s:.*)""\[ed_yuru_01\] 2-1""", output);
		Assert.StartsWith("scene: Title\n", Example.Last(output));
		// u is one of the three ending keys (t, u, v) that SecretPass.ALLENDShow checks.
		Assert.Contains("\nu = 1\n", output);
	}

	[Fact]
	public void Job23_a_tutorial_zone_starts_its_script_once_per_slot()
	{
		// After "key r" and 150 frames the player is in 1_1 again, and a second Talk1 touch must
		// leave the step at NOMAL.
		string[] screens = Example.Run(Cat(NewGame, Enter(1), new[] { "touch Player Talk1", "frames 5", "screen" }, Skip, new[] { "key r", "frames 150", "touch Player Talk1", "frames 5", "screen" })).Split("scene: ");
		Assert.Matches(@"step: 13 COMMUNICATION\n(?s:.*)label: [^\n]*""\[t", screens[1]);
		Assert.Contains("1_1\nstep: 1 NOMAL\n", screens[2]);
	}

	[Fact]
	public void Job24_the_trial_note_plays_once_after_world_2_stage_6()
	{
		// d0f2e5l holds world 2 stage 5's clear count, so stage 6 can be entered at once.
		Save save = Prepared("d0g=1", "d0i=2", "d0p2w_op=1", "d0f2e5l=1");
		string output = save.Run(Cat(Continue, Clear(6, 0), new[] { "screen" }, Skip, Clear(6, 0), new[] { "screen" }));
		// Stage 6 is cleared twice in one run, but the trial note may appear only once in the
		// whole output.
		Assert.Single(Regex.Matches(output, @"""\[2_6trial\] 1-1"""));
		Assert.Contains("scene: 2_0\nstep: 1 NOMAL\n", Example.Last(output));
	}

	[Fact]
	public void Job25_a_stage_cleared_in_one_run_is_open_in_the_next()
	{
		Save save = new Save();
		// The first run stops on stage 1's grade screen without clicking it away. The second run
		// shares the prefs file, so Continue finds Portal2 and touching it starts a Warp.
		Assert.Contains("no object Portal2", save.Run(Cat(NewGame, new[] { "touch Player Portal2" }, Play(1, 0))));
		Assert.Contains("scene: 1_0\nstep: 17 Warp\n", Example.Last(save.Run(Cat(Continue, new[] { "touch Player Portal2", "frames 30", "screen" }))));
	}
}
