/*
 * Plays title-screen scripts through the example program and checks its output and prefs: loading
 * the Load scene, quitting with the play time saved, the volume bars, the record pages and the
 * secrets tab. ClearedWorld1 seeds the all-slots record before the first run, so records and
 * medals have data to show.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 1-5 (the title scene), played through the example program.
/// </summary>
public class TitleJobsTests
{
	/// <summary>
	/// A save whose all-slots record (slot 3) holds a cleared world-1 boss stage: 2 plays, 1 clear,
	/// score 95, 12.5 s (the keys a boss clear writes).
	/// </summary>
	static Save ClearedWorld1()
	{
		Save save = new Save();
		// Each line is name, type and value split by tabs; the d3 keys belong to slot 3, the
		// all-slots record.
		File.WriteAllText(Path.Combine(save.Dir, "playerprefs.txt"), "d3f1e7k\tint\t2\nd3f1e7l\tint\t1\nd3f1e7m\tint\t95\nd3f1e7n\tfloat\t12.5\n");
		return save;
	}

	[Fact]
	public void Job01_touch_to_start_fades_out_and_loads_Load()
	{
		string screen = Example.Last(Example.Run("frames 60", "click 2", "frames 90", "screen"));
		Assert.Contains("scene: Load\nstep: 1 Load_Run", screen);
		Assert.Contains("hit: 1 2 3 4 5 6\n", screen);
		Assert.Matches("\nsounds: \\w+_act_titlecall BGM:title ", screen);
	}

	[Theory]
	[InlineData("click 3")]
	[InlineData("key escape")]
	public void Job02_end_or_escape_quits_and_saves_the_play_time(string quit)
	{
		Save save = new Save();
		// Quitting ends the process before "screen" runs, so the output is empty. A second run
		// dumps the saved prefs: 120 frames give about 2 s, so w is checked between 1.9 and 2.1.
		Assert.Equal("", save.Run("frames 120", quit, "frames 600", "screen"));
		string time = Regex.Match(save.Run("prefs"), @"(?m)^w = (\S+)").Groups[1].Value;
		Assert.InRange(float.Parse(time, CultureInfo.InvariantCulture), 1.9f, 2.1f);
	}

	[Fact]
	public void Job03_options_bars_set_volumes_and_leaving_saves_them()
	{
		Save save = new Save();
		// Each drag moves along one bar at a fixed y (390, 270, 150); clicking 101 again leaves
		// options, which stores the values as a, b and c.
		string screen = Example.Last(save.Run("frames 60", "click 101", "frames 60", "drag 710 390 1090 390", "drag 710 270 900 270", "drag 900 150 800 150", "click 101", "frames 60", "screen"));
		Assert.Contains("step: 1 Title_Run", screen);
		Assert.Matches(@"a = 0\.975\nb = 0\.5\nc = 0\.25\n", save.Run("prefs"));
	}

	[Fact]
	public void Job04_records_show_the_all_slots_table_by_world_pages()
	{
		string output = ClearedWorld1().Run("frames 60", "click 201", "frames 60", "screen", "click 202", "screen");
		string[] screens = output.Split("scene: ");
		Assert.Contains("label: 100,605 \"7 ほしげっとバトル！\"", screens[1]);
		// The record row's columns at x 540, 680, 820 and 960 hold plays, clears, score and time.
		Assert.Matches("540,605 \"   2\"[\\s\\S]*680,605 \"   1\"[\\s\\S]*820,605 \" 95\"[\\s\\S]*960,605 \" 12.50\"[\\s\\S]*540,655 \" 1   2\"", screens[1]);
		// Clicking 202 turns to the next world's page.
		Assert.Matches("100,215 \"1 この打ち心地は…！\"[\\s\\S]*540,655 \" 2   2\"", screens[2]);
	}

	[Fact]
	public void Job05_secrets_tab_shows_unlocked_hint_or_locked_text_of_the_focused_medal()
	{
		// Each pointer move focuses a different medal, and three frames pass before its text is
		// dumped.
		string output = ClearedWorld1().Run("frames 60", "click 201", "frames 60", "click 223", "frames 10", "screen",
			"move 335 376", "frames 3", "screen", "move 821 465", "frames 3", "screen");
		string[] screens = output.Split("scene: ");
		Assert.Contains("step: 9 SecretShow_Run", screens[1]);
		Assert.Contains("label: 100,575 \"「ワールド1 クリアメダル」を獲得しました。\"", screens[1]);
		Assert.Contains("label: 100,575 \"ヒント：「ワールド1 スターメダル」", screens[2]);
		Assert.Contains("label: 100,575 \"「まだナイショです。」\"", screens[3]);
	}
}
