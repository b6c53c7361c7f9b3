/*
 * Places each stage gimmick in a running example game and checks its effect in the printed output.
 * Every case replays a fixed prefix, either Map to reach the world map or Stage to reach play in
 * stage 1_1, and then runs its own semicolon-separated commands. The commands add objects with
 * fields, touch two objects on enter, stay or exit, advance frames, drag or press input and print
 * a screen. Assertions look for lines such as the ball's position and velocity, the shown and hit
 * lists, the sounds, or "no object" when a touch names an object that no longer exists.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 26-35 (the stage gimmicks), played through the example program: each gimmick is placed
/// with `add` as "G" and touched with `touch` in normal play, and its effect read from the output.
/// </summary>
public class GimmickJobsTests
{
	/// <summary>
	/// A new game in slot 1, the openings skipped: the map "1_0" in play.
	/// </summary>
	static readonly string[] Map = { "frames 60", "click 2", "frames 90", "click 1", "down 1", "frames 600", "up 1", "frames 60" };

	/// <summary>
	/// From the map through Portal1 and Play into stage "1_1", past READY and GO.
	/// </summary>
	static readonly string[] Stage = Map.Concat(new[] { "touch Player Portal1", "frames 60", "click 1201", "frames 300" }).ToArray();

	/// <summary>
	/// The whole output of the commands (separated by ';') run after the prefix.
	/// </summary>
	static string Play(string[] prefix, string commands)
	{
		// The whole prefix is replayed on every call, so each case starts from the same state.
		// Splitting on ';' lets one InlineData string carry several commands.
		return Example.Run(prefix.Concat(commands.Split(';')).ToArray());
	}

	[Theory]
	[InlineData("add BeltConveyor G 0 0 0 AddWay=5", "position (0, 1, 10) velocity (0, 0, 0)")]
	[InlineData("add BeltConveyorP G 0 0 0 AddWay=0,0,5", "position (0, 1, 10) velocity (0, 0, 0)")]
	[InlineData("add BeltConveyorP_Trigger G 0 0 0 AddWay=0,0,5", "position (0, 1, 10) velocity (0, 0, 0)")]
	[InlineData("add BeltConveyorPlV G 0 0 0 AddWay=0,0,5 PlugIn.z=true", "position (0, 1, 0) velocity (0, 0, 5)")]
	[InlineData("add BeltConveyorV G 0 0 0 AddWay=0,0,5", "position (0, 1, 0) velocity (0, 0, 10)")]
	[InlineData("add BeltConveyorV_Triger G 0 0 0 AddWay=0,0,5", "position (0, 1, 0) velocity (0, 0, 10)")]
	public void Job26_belt_conveyors_carry_the_ball(string belt, string ball)
	{
		// The ball is touched once on enter and once on stay. The expected 10 matches 5 from each
		// of the two touches, moving the position on the first three conveyors and adding to the
		// velocity on the V kinds. BeltConveyorPlV with z plugged in sets z to 5 instead, as
		// Velocity.Add does.
		Assert.Contains("ball: " + ball + "\n", Play(Stage, belt + ";frames 1;touch Player G;touch Player G stay;screen"));
	}

	[Theory]
	[InlineData("add JumpBoard G 0 0 0 Y=10 wakka=Wakka", "(0, 10, 0)")]
	[InlineData("add PlugInBoard G 0 0 0 AddWay=1,2,3 wakka=Wakka", "(1, 2, 3)")]
	[InlineData("add Cannon G 0 5 0 speed=30 wakka=Wakka", "(0, 30, 0)")]
	[InlineData("add AddSelectMoveObject G 0 0 0 AddWay=0,0,5", "(0, 0, 5)")]
	public void Job27_boards_and_cannon_launch_the_ball(string board, string velocity)
	{
		// After 40 frames each board's velocity still equals its setting: Y or AddWay for the
		// boards, speed straight up for the cannon.
		Assert.Contains(" velocity " + velocity + "\n", Play(Stage, board + ";frames 1;touch Player G;touch Player G stay;frames 40;screen"));
	}

	[Fact]
	public void Job28_wind_lifts_the_ball_and_sends_rings()
	{
		// Ring sits far below the play area as the template. The exit touch on "Ring(Clone)"
		// prints "no object" unless the wind has spawned a copy.
		string output = Play(Stage, "add WindRing Ring 0 -50 0;add WindObject G 0 0 0 Add=1 ring=Ring;frames 1;touch Player G;frames 100;touch Player Ring(Clone) exit;screen");
		Assert.Contains(" velocity (0, 0.02, 0)\n", output);
		Assert.DoesNotContain("no object", output);
	}

	[Fact]
	public void Job29_switch_turns_the_block_solid_around_the_ball_and_shows_the_time_bar()
	{
		// The three objects share one tag suffix. The ball touches B before the switch fires, so
		// the block turning solid around it ends the run (step 15 GAMEOVER), while the shown list
		// ends with the time bar's 1506 and 1509.
		string screen = Example.Last(Play(Stage, "add Switch_Manager M 0 -50 0 type=3 tag=SWITCH_MANAGER_TouchAddTimeChange_OFF;"
			+ "add Switch_Block B 0 0 0 tag=SWITCH_Box_TouchAddTimeChange_OFF;"
			+ "add Switch_Object G 5 0 0 hold_up_time=2 Effect=Wakka tag=SWITCH_Object_TouchAddTimeChange_OFF;"
			+ "frames 1;touch Player B;touch Player G;frames 30;screen"));
		Assert.Contains("step: 15 GAMEOVER", screen);
		Assert.Matches("shown: .* 1506 1509\n", screen);
	}

	[Theory]
	[InlineData("add ReflectAdd G 0 1 -5 repel=10", "(-6, -0, -8)")]
	[InlineData("add ReflectCenter G 0 1 -5 repel=10", "(0, 0, 10)")]
	[InlineData("add RepelConstant G 0 1 -5 repel=10", "(6, 0, 8)")]
	[InlineData("add RepelPower G 0 1 -5 repel=3", "(9, 0, 12)")]
	public void Job30_reflect_and_repel_cubes_turn_the_ball(string cube, string velocity)
	{
		// The Push conveyor first gives the ball (3, 0, 4), length 5, and the cube sits 5 units
		// behind it on z. ReflectAdd reverses that direction at length 10, giving (-6, -0, -8).
		// ReflectCenter points from the cube's centre to the ball at length 10. RepelConstant
		// keeps the direction at length 10, and RepelPower multiplies the velocity by 3.
		Assert.Contains(" velocity " + velocity + "\n", Play(Stage, "add BeltConveyorV_Triger Push 0 -20 0 AddWay=3,0,4;" + cube + ";frames 1;touch Player Push;touch Player G;screen"));
	}

	[Fact]
	public void Job30_reflect_center_sends_a_free_body_away_from_its_centre_not_toward_the_ball()
	{
		Host.Reset();
		GameObject cube = new GameObject("G");
		cube.AddComponent<Collider>().isTrigger = true;
		cube.AddComponent<ReflectCenter>().repel = 10;
		GameObject body = new GameObject("Body");
		body.transform.position = new Vector3(3, 0, 4);
		body.AddComponent<Collider>();
		body.AddComponent<Rigidbody>();
		// The body starts at rest at (3, 0, 4) with the cube at the origin. Away from the centre
		// at repel 10 is (0.6, 0, 0.8) × 10 = (6, 0, 8).
		Host.Touch(body, cube, "enter");
		Assert.InRange((body.rigidbody.velocity - new Vector3(6, 0, 8)).magnitude, 0f, 0.001f);
	}

	[Theory]
	[InlineData("add TranslateMove G 0 0 0 Range=10,0,0 RangeTime=2", "(0.93, 1, 0)")]
	[InlineData("add TranslateHitMove G 0 0 0 Range=10,0,0 RangeTime=2", "(-0.285, 1, 0)")]
	[InlineData("add GearObject G 5 0 0 Roll=0,0,900", "(0.955, 1, 2.939)")]
	[InlineData("add RollObject G 5 0 0 Roll=0,900,0", "(0.955, 1, 2.939)")]
	[InlineData("add YaxisRollObject G 5 0 0 Roll=900", "(0.955, 1, 2.939)")]
	public void Job31_moving_and_turning_platforms_carry_the_rider(string platform, string position)
	{
		// The three turning platforms give one expected position. It lies (4.045² + 2.939²)^0.5 =
		// 5 from G's centre at (5, 0, 0), the distance the ball started at, so they carry the
		// rider along one circle.
		Assert.Contains("ball: position " + position + " ", Play(Stage, platform + ";frames 10;touch Player G;frames 10;touch Player G stay;screen"));
	}

	[Theory]
	[InlineData("add FallObject G 0 0 0 breaktime=0.5", "sounds: (none)\n")]
	[InlineData("add BreakObject G 0 0 0 breaktime=0.5 Effect=Fx", "no object G\n")]
	public void Job32_touched_platforms_fall_or_break_after_their_time(string platform, string seen)
	{
		// Fx is the effect template, placed far below. Forty frames exceed the 0.5 breaktime: the
		// falling platform plays no sound, and the breaking one is gone before the exit touch.
		Assert.Contains(seen, Play(Stage, "add VectorMove Fx 0 -50 0;" + platform + ";frames 1;touch Player G;screen;frames 40;touch Player G exit;screen"));
	}

	[Theory]
	[InlineData("add Enemy1 G 0 1 10;frames 70;touch Player G", " velocity (0, 0, -40)\n")]
	[InlineData("add EnemyDamage G 0 1 10 effect=Wakka damage=2;frames 1;touch Player G", "shown: 1 2 3 4 5 703 704 705 ")]
	[InlineData("add EnemyDamage Bullet 0 -50 0 effect=Wakka;add MakeObject G 0 1 10 BulletObject=Bullet InitTime=0.5 CoolTime=0.5;frames 70;touch Player Bullet(Clone)", "shown: 1 2 3 4 5 702 703 704 705 ")]
	[InlineData("drag 100 300 1100 300;add EnemyOutPutClear G 5 1 0;touch Player G;frames 30", " velocity (90.72, 0, 0)\n")]
	public void Job33_enemies_hurt_push_or_stop_the_ball(string enemy, string seen)
	{
		// The full health row is 701 to 705. damage=2 removes two icons, while the bullet, with
		// its default damage, removes one.
		Assert.Contains(seen, Play(Stage, enemy + ";frames 1;screen"));
	}

	[Theory]
	[InlineData("touch Player Portal1;frames 60;screen", "step: 17 Warp")]
	[InlineData("touch Player Portal2", "no object Portal2")]
	[InlineData("touch Player World0", "no object World0")]
	public void Job34_open_portal_offers_its_stage_and_locked_portals_are_gone(string touch, string seen)
	{
		// Map stops on the world map, not in a stage. The open Portal1 leads to step 17 Warp,
		// while the locked portals are already removed.
		Assert.Contains(seen, Play(Map, touch));
	}

	[Theory]
	[InlineData("add TimedObjectDestructor G 0 -50 0 timeOut=0.5;frames 40;touch Player G", "no object G")]
	[InlineData("add Make_Wakka G 0 -50 0 DestorayTime=0.5;frames 40;touch Player G", "no object G")]
	[InlineData("add GameoverLine G 0 5 0;frames 5;screen", "step: 15 GAMEOVER")]
	[InlineData("add fps G 0 -50 0;frames 70;screen", "label: 0,0 \"60\"")]
	public void Job35_helpers_time_out_end_the_run_or_show_the_frame_rate(string helper, string seen)
	{
		// Forty frames is about 0.67 s at 60 per second, past the 0.5 s timeouts. The fps helper
		// labels "60" after 70 frames.
		Assert.Contains(seen, Play(Stage, helper));
	}

	[Fact]
	public void Job35_the_shadow_finds_a_floor_under_the_ball_landing_once_and_lifting_a_weapon_2_stroke()
	{
		string[] s = Play(Stage, "add PlugInBoard Up 0 -50 0 AddWay=0,5,0 wakka=Wakka;add PlugInBoard Down 0 -60 0 AddWay=0,-5,0 wakka=Wakka;frames 1;touch Player Up;frames 30;"
			+ "add VectorMove Floor 0 0 0;frames 1;touch Player GroundEffect(Clone);screen;touch Player Down;frames 40;screen;touch Player GroundEffect(Clone)").Split("scene: ");
		// Split on "scene: ", s[0] holds everything up to the first screen and s[1] that screen.
		// While rising over the floor, no shadow exists yet. s[2] shows one landing sound after
		// the downward push, and the last touch finds the shadow.
		Assert.EndsWith("no object GroundEffect(Clone)\n", s[0]);
		Assert.DoesNotContain("GroundEffect", s[1]);
		Assert.Contains("sounds: (none) SE:GroundEffect\n", s[2]);
		Assert.DoesNotContain("no object", s[2]);
		string stroke = Play(Stage, "add VectorMove Floor 0 0 0;touch Player Weapon;frames 2;drag 400 300 800 400;screen");
		// The regex captures the velocity's y component, which a stroke with weapon 2 must make
		// positive.
		Assert.True(float.Parse(Regex.Match(stroke, @"velocity \(\S+, (\S+),").Groups[1].Value, CultureInfo.InvariantCulture) > 0);
	}
}
