using System.Linq;
using Xunit;

/// <summary>
/// Jobs 6-10 (the save-slot scene), played through the example program.
/// </summary>
public class LoadJobsTests
{
	/// <summary>
	/// From the title to the save-slot scene, then the given commands.
	/// </summary>
	static string[] InLoad(params string[] commands)
	{
		return new[] { "frames 60", "click 2", "frames 90" }.Concat(commands).ToArray();
	}

	/// <summary>
	/// A save whose first run started a new game in slot 1 and quit in the opening.
	/// </summary>
	static Save SlotOneMade()
	{
		Save save = new Save();
		save.Run(InLoad("click 1", "frames 90"));
		return save;
	}

	[Fact]
	public void Job06_new_game_in_an_empty_slot_creates_it_and_loads_the_opening()
	{
		Save save = new Save();
		Assert.Contains("scene: 0_0\n", Example.Last(save.Run(InLoad("click 2", "frames 90", "screen"))));
		Assert.Contains("\nd1g = 1\n", save.Run("prefs"));
	}

	[Fact]
	public void Job07_continue_a_slot_loads_its_saved_world_map()
	{
		Assert.Contains("scene: 1_0\n", Example.Last(SlotOneMade().Run(InLoad("click 1", "frames 90", "screen"))));
	}

	[Fact]
	public void Job08_copy_a_slot_asks_yes_no_only_when_the_target_holds_data()
	{
		string[] screens = SlotOneMade().Run(InLoad("click 4", "click 1", "click 2", "screen", "click 4", "click 2", "click 1", "screen", "click 7", "screen")).Split("scene: ");
		Assert.Matches(@"step: 1 Load_Run\nshown: .* 201 202 204 205 301 ", screens[1]);
		Assert.Matches(@"step: 5 Define_Run\nshown: .* 404 500\nhit: 7 8\n", screens[2]);
		Assert.Contains("step: 1 Load_Run", screens[3]);
	}

	[Fact]
	public void Job09_delete_a_slot_after_yes()
	{
		Save save = SlotOneMade();
		string screen = Example.Last(save.Run(InLoad("click 5", "click 1", "click 7", "screen")));
		Assert.Matches(@"step: 1 Load_Run\nshown: 1 2 3 4 5 6 101 102 103 201 ", screen);
		Assert.DoesNotContain("d0g", save.Run("prefs"));
	}

	[Theory]
	[InlineData("click 6")]
	[InlineData("down 1;frames 1;up 1")]
	public void Job10_back_or_cancel_returns_to_the_title(string back)
	{
		string output = Example.Run(InLoad(new[] { "screen" }.Concat(back.Split(';')).Concat(new[] { "frames 90", "screen" }).ToArray()));
		Assert.StartsWith("scene: Load\n", output);
		Assert.Contains("scene: Title\nstep: 1 Title_Run", Example.Last(output));
	}
}
