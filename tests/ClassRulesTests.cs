/*
 * Checks single rules of the game's classes in-process, without the scripted example run. Most
 * tests call Host.Reset first. They then set the screen size, mouse buttons, keys or the pointer
 * through Host, advance one frame with Host.Frame, and call the game's static members directly.
 * Because these classes are reached through static members, values such as SecretPass.SecretData,
 * SaveData.HighScore and PlayerStatus.HP carry over between tests unless a test sets them again.
 */
using System;
using System.Collections.Generic;
using My;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules with branches in the game's own classes and members that the jobs rest on,
/// called in-process.
/// </summary>
public class ClassRulesTests
{
	/// <summary>
	/// The data fit a 1280 by 720 design screen. For 1920 by 900 the height limits, so the scale is
	/// 900/720 = 1.25, the area is 1600 by 900 and the side bars are (1920-1600)/2 = 160. For 640
	/// by 720 the width limits, so the scale is 640/1280 = 0.5, the area is 640 by 360 and the top
	/// and bottom bars are (720-360)/2 = 180.
	/// </summary>
	[Theory]
	[InlineData(1920, 900, 1.25f, 1600f, 900f, 160f, 0f)]   // wide window: bars left and right
	[InlineData(640, 720, 0.5f, 640f, 360f, 0f, 180f)]      // tall window: bars top and bottom
	public void AspectFix_fits_the_design_screen_with_bars_and_clamps_points_into_it(int w, int h, float scale, float fixW, float fixH, float blackW, float blackH)
	{
		Host.Reset();
		Host.SetScreen(w, h);
		AspectFix.ScreenFix();
		Assert.Equal(scale, AspectFix.Scale);
		Assert.Equal(new Rect(blackW, blackH, fixW, fixH), AspectFix.Now_Screen_Rect());

		// OutRangeControl clamps each coordinate into the fitted area. The origin moves to its
		// near corner, (5000, 5000) moves to the far corner at bar plus size, and a point already
		// inside is left unchanged.
		float x = 0, y = 0;
		AspectFix.OutRangeControl(ref x, ref y);
		Assert.Equal((blackW, blackH), (x, y));
		x = 5000; y = 5000;
		AspectFix.OutRangeControl(ref x, ref y);
		Assert.Equal((blackW + fixW, blackH + fixH), (x, y));
		x = blackW + 10; y = blackH + 10;
		AspectFix.OutRangeControl(ref x, ref y);
		Assert.Equal((blackW + 10, blackH + 10), (x, y));
	}

	[Fact]
	public void AspectFix_inside_flag_drops_once_the_pointer_enters_a_bar_until_init()
	{
		Host.Reset();
		Host.SetScreen(1920, 900);
		AspectFix.ScreenFix();
		AspectFix.InsideChackFlage_Init();
		Host.MousePosition = new Vector3(960, 450, 0);
		AspectFix.InsideChack();
		Assert.True(AspectFix.GetInsideChackFlage);
		// x = 100 lies inside the 160-wide left bar. The flag stays down after the pointer returns
		// to the centre, and only InsideChackFlage_Init raises it again.
		Host.MousePosition = new Vector3(100, 450, 0);
		AspectFix.InsideChack();
		Assert.False(AspectFix.GetInsideChackFlage);
		Host.MousePosition = new Vector3(960, 450, 0);
		AspectFix.InsideChack();
		Assert.False(AspectFix.GetInsideChackFlage);
		AspectFix.InsideChackFlage_Init();
		Assert.True(AspectFix.GetInsideChackFlage);
	}

	[Fact]
	public void ImageMove_slides_in_a_third_of_a_second_of_unscaled_time_and_ends_at_its_target()
	{
		Host.Reset();
		// With timeScale at 0 the slide still advances. ImageMove's step must therefore come from
		// _Time's delta, which is started before one frame and updated after it. Only one frame
		// runs, so every later Up and Down call reuses that delta.
		Time.timeScale = 0f;
		_Time.StartDeltaTime();
		Host.Frame();
		_Time.UpdateDeltaTime();
		var move = new ImageMove();
		move.SceneInit(100f);
		move.STEPInit();
		Assert.InRange(move.Up().y, 90f, 99f);
		Assert.False(move.END);
		int n = 1;
		Vector3 p = Vector3.zero;
		// n ends equal to the total number of Up calls, the first included, so 18 or 19 calls take
		// the image from 100 to exactly 0. Further calls keep it at 0.
		for (; !move.END && n < 100; n++) { p = move.Up(); }
		Assert.InRange(n, 18, 19);
		Assert.Equal(0f, p.y);
		Assert.Equal(0f, move.Up().y);

		move.STEPInit();
		// Down mirrors Up, starting near 0 and ending exactly at the scene size of 100.
		Assert.InRange(move.Down().y, 1f, 10f);
		Assert.False(move.END);
		while (!move.END) { p = move.Down(); }
		Assert.Equal(100f, p.y);
	}

	[Fact]
	public void Velocity_Add_sets_plugged_in_axes_and_adds_to_the_others()
	{
		var now = new Vector3(10, 20, 30);
		var add = new Vector3(1, 2, 3);
		// An axis set to true in the PlugInVector3 takes the added value; any other axis is
		// summed. With x and z plugged in, the result is x = 1, y = 20 + 2 = 22 and z = 3.
		Assert.Equal(new Vector3(1, 22, 3), Velocity.Add(new PlugInVector3 { x = true, z = true }, add, now));
		Assert.Equal(new Vector3(11, 2, 3), Velocity.Add(new PlugInVector3 { y = true, z = true }, add, now));
		Assert.Equal(new Vector3(11, 22, 33), Velocity.Add(new PlugInVector3(), add, now));
	}

	[Fact]
	public void OSChange_cancel_fires_once_per_right_press_and_camera_pause_keys_map_apart()
	{
		Host.Reset();
		Host.SetButton(1, true);
		Host.Frame();
		// Cancel is true only on the first frame button 1 is held, not while it stays down. Button
		// 0 never raises it.
		Assert.True(OSChange.Cancel);
		Host.Frame();
		Assert.False(OSChange.Cancel);
		Host.SetButton(1, false);
		Host.SetButton(0, true);
		Host.Frame();
		Assert.False(OSChange.Cancel);

		Host.PressKey("v");
		Host.Frame();
		Assert.True(OSChange.Camera());
		Assert.False(OSChange.Pause());
		Host.PressKey("p");
		Host.Frame();
		Assert.True(OSChange.Pause());
		Assert.False(OSChange.Camera());
	}

	static void MouseFrame(int button, bool held)
	{
		// The order matters: the button is set, the frame is advanced, and only then does
		// FixedUpdateMouse.Update sample the new state.
		Host.SetButton(button, held);
		Host.Frame();
		FixedUpdateMouse.Update();
	}

	[Fact]
	public void FixedUpdateMouse_latches_events_until_a_fixed_step_has_read_them()
	{
		Host.Reset();
		FixedUpdateMouse.Play();
		// Two unread fixed steps drop any latched event, as the end of the next test shows, so the
		// test starts from an empty latch.
		FixedUpdateMouse.Last_FixedUpdate();
		FixedUpdateMouse.Last_FixedUpdate();

		MouseFrame(0, true);
		MouseFrame(0, true);                    // a frame with no fixed step loses nothing
		FixedUpdateMouse.Last_FixedUpdate();    // nor does one whole step nobody read
		Assert.True(FixedUpdateMouse.ButtonDown(0));
		Assert.True(FixedUpdateMouse.Button(0));
		FixedUpdateMouse.Last_FixedUpdate();
		Assert.False(FixedUpdateMouse.ButtonDown(0));

		MouseFrame(0, false);
		Assert.True(FixedUpdateMouse.ButtonUp(0));
		FixedUpdateMouse.Last_FixedUpdate();    // read in this step: gone after it
		Assert.False(FixedUpdateMouse.ButtonUp(0));

		MouseFrame(1, true);
		FixedUpdateMouse.Last_FixedUpdate();
		FixedUpdateMouse.Last_FixedUpdate();    // two steps unread: dropped
		Assert.False(FixedUpdateMouse.ButtonDown(1));
	}

	[Fact]
	public void FixedUpdateMouse_stop_hides_input_and_play_does_not_hand_on_a_press_made_while_stopped()
	{
		Host.Reset();
		FixedUpdateMouse.Play();
		MouseFrame(0, true);
		FixedUpdateMouse.Stop();
		Assert.False(FixedUpdateMouse.ButtonDown(0));
		Assert.False(FixedUpdateMouse.Button(0));
		MouseFrame(0, false);
		MouseFrame(0, true);
		// Play does not report the down or up made while stopped, but Button still shows the
		// button as held.
		FixedUpdateMouse.Play();
		Assert.False(FixedUpdateMouse.ButtonDown(0));
		Assert.False(FixedUpdateMouse.ButtonUp(0));
		Assert.True(FixedUpdateMouse.Button(0));
	}

	[Fact]
	public void SecretChackRoad_runs_the_whole_table_checks_and_shows_unlocked_hint_and_locked_text()
	{
		Host.Reset();
		foreach (string key in new[] { "t", "u", "v" })
		{
			UnityEngine.PlayerPrefs.SetInt(key, 1);
		}
		// Every count is zeroed, so the only progress the check can see is the world 1 boss clear
		// set below.
		Array.Clear(SaveData.EnZero);
		SaveData.HighScore = new SaveData.PlayData(3);
		foreach (var world in SaveData.HighScore.world)
		{
			foreach (var stage in world.state)
			{
				stage.playcount = stage.clearcount = stage.result = stage.getstar = 0;
			}
		}
		SaveData.HighScore.world[1].state[7].clearcount = 1;   // world 1's boss is beaten
		for (int page = 0; page < 5; page++)
		{
			for (int num = 0; num < 8; num++) { SecretPass.SecretData[page, num] = 2; }
		}

		// The TextWrite results show three states after the check: the world 1 clear medal as
		// unlocked, the star medal as a hint only, and other entries as locked. With every entry
		// at 2, page 4 stays locked. With only [4, 7] at 2 and the rest at 0, the complete medal
		// shows as unlocked.
		SecretPass.SecretChackRoad();
		Assert.Equal("「ワールド1 クリアメダル」を獲得しました。", SecretPass.TextWrite(0, 244, 244));
		Assert.Equal("ヒント：「ワールド1 スターメダル」ワールド1の全ステージで星をすべて集める。", SecretPass.TextWrite(0, 245, 244));
		Assert.Equal("「まだナイショです。」", SecretPass.TextWrite(0, 248, 244));
		Assert.Equal("「エンディングメダル」を獲得しました。", SecretPass.TextWrite(3, 251, 244));
		Assert.Equal("「まだナイショです。」", SecretPass.TextWrite(4, 251, 244));

		for (int page = 0; page < 5; page++)
		{
			for (int num = 0; num < 8; num++) { SecretPass.SecretData[page, num] = 0; }
		}
		SecretPass.SecretData[4, 7] = 2;
		SecretPass.SecretChackRoad();
		Assert.Equal("「コンプリートメダル」を獲得しました。", SecretPass.TextWrite(4, 251, 244));
	}

	[Fact]
	public void Time_Do_Count_fires_each_period_and_carries_the_remainder()
	{
		Host.Reset();
		Host.Frame();   // Time.deltaTime = 1/60
		var timer = new Time_Do();
		timer.Init(0.045f);
		var fired = new List<int>();
		// With a delta of 1/60 (about 0.0167) and a period of 0.045, the total reaches 0.05 on
		// call 3, which fires and keeps 0.005. Calls 6 and 9 fire in the same way, carrying 0.01
		// and then 0.015. On call 11 the total is 0.015 + 2/60 = 0.048, so it fires early. Without
		// the carry, the fourth firing would fall on call 12.
		for (int i = 1; i <= 12; i++)
		{
			if (timer.Count()) { fired.Add(i); }
		}
		Assert.Equal(new[] { 3, 6, 9, 11 }, fired);
	}

	[Fact]
	public void SoundManager_WallSE_overload_reaches_the_int_sound()
	{
		Scenes.Start();   // the example's persistent managers, on the title
		var sound = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		// The recorded sounds are cleared after setup, so only the entry from PlaySE remains.
		// WallSE.zansuu is expected to play the energyempty sound.
		Host.Sounds.Clear();
		sound.PlaySE(WallSE.zansuu);
		Assert.Equal(new[] { "SE:energyempty" }, Host.Sounds);
	}

	[Fact]
	public void PlayerStatus_DamageString_shows_the_damage_taken_not_the_HP()
	{
		PlayerStatus.HP = PlayerStatus.MaxHP;
		// DamageString is MaxHP minus HP, padded to three characters. HP 3 giving "  2" means
		// MaxHP is 5 here.
		Assert.Equal("  0", PlayerStatus.DamageString);
		PlayerStatus.HP = 3;
		Assert.Equal("  2", PlayerStatus.DamageString);
	}
}
