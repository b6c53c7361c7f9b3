/*
 * Calls the game's static save, medal and scene code directly in this process, with a temporary
 * prefs file. Fresh empties that file and rebuilds what the game loads at start: three slots plus
 * HighScore as the all-slots record at index 3, the EnZero flags, the medal table, the selected
 * slot and the current stage. Tests then set records and call StageResult, MakeRank, the
 * SecretPass checks, or copy and delete, reading results from memory or, after Host.Reset, from
 * the file. The last tests run the Load scene's step machine through Click. Medal values read as
 * the assertions show: 0 unlocked, 1 hinted, 2 locked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Prefs = UnityEngine.PlayerPrefs;
using S = Load_Main.GDTID;

/// <summary>
/// In-process rules behind the records, medals, slot copy/delete and the step table.
/// </summary>
public class SaveRulesTests
{
	/// <summary>
	/// Indexed [page, n] with eight entries per page; [4,7] is the collect-all medal.
	/// </summary>
	static int[,] Medal { get { return SecretPass.SecretData; } }

	/// <summary>
	/// The process id keeps test processes that run at the same time from sharing one prefs file.
	/// </summary>
	static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "saverules-" + Environment.ProcessId + ".txt");

	// An empty prefs file for each test.
	static void NewPrefs()
	{
		File.Delete(PrefsPath);
		Host.PrefsFile = PrefsPath;
	}

	// What ALLDataLoad reads, from an empty prefs file, without the volumes.
	static void Fresh(int world = 1, int stage = 1)
	{
		NewPrefs();
		// The reset comes after the file is deleted, so prefs start empty.
		Host.Reset();
		for (int i = 0; i < 3; i++) SaveData.playdata[i] = new SaveData.PlayData(i);
		SaveData.HighScore = new SaveData.PlayData(3);
		// Indexed [world - 1, stage - 1]: stage 2-3's flag is EnZero[1, 2].
		SaveData.EnZero = new bool[8, 7];
		SecretPass.SecretRoad();
		SaveData.SelectPlayData = 0;
		Boss(world, stage);
		PlayerStatus.ShotCount = 0;
		PlayerStatus.HP = PlayerStatus.MaxHP;
	}

	/// <summary>
	/// Stage 7 is each world's boss stage, whose clear the hint checks look for.
	/// </summary>
	static void Boss(int world, int stage = 7) { SaveData.NowStage.world = world; SaveData.NowStage.stage = stage; }

	static void Clear(int slot, float time, int stars, int shots)
	{
		SaveData.SelectPlayData = slot;
		// The time, stars and shots are set between StageInit and StageResult, which writes them
		// for the selected slot and NowStage's stage.
		SaveData.StageInit();
		SaveData.PlayingStageData.time = time;
		SaveData.PlayingStageData.getstar = stars;
		PlayerStatus.ShotCount = shots;
		SaveData.StageResult();
	}

	static void Record(SaveData.StageData d, int plays, int clears, int result, float time, int stars)
	{
		// Boxing all five fields into arrays checks them in one assert, and the float time is
		// compared exactly.
		Assert.Equal(new object[] { plays, clears, result, time, stars }, new object[] { d.playcount, d.clearcount, d.result, d.time, d.getstar });
	}

	[Fact]
	public void StageResultKeepsTheBestRecordPerSlotAndInTheAllClearSlot()
	{
		Fresh();
		Clear(0, 50f, 3, 0);	// 100
		// Score 51 loses to 100 and 60 s loses to 50 s, so slot 0 keeps 100, 50 s and 3 stars
		// while its play and clear counts rise to 2.
		Clear(0, 60f, 1, 5);	// worse in all: 10 + 25 + 16
		Clear(1, 60f, 1, 5);
		Record(new SaveData.StageData(0, 1, 1), 2, 2, 100, 50f, 3);
		Record(new SaveData.StageData(1, 1, 1), 1, 1, 51, 60f, 1);
		// Slot 3 gathers all three plays from both slots and keeps the best record.
		Record(new SaveData.StageData(3, 1, 1), 3, 3, 100, 50f, 3);
		Record(SaveData.playdata[0].world[1].state[1], 2, 2, 100, 50f, 3);
	}

	[Fact]
	public void ScoreIsShotsFlooredAtZeroPlusDamagePlusStarShare()
	{
		Fresh(2, 1);	// 4 stars
		SaveData.PlayingStageData.getstar = 4;
		SaveData.MakeRank();
		Assert.Equal(100, SaveData.PlayingStageData.result);
		PlayerStatus.ShotCount = 9;
		PlayerStatus.HP = PlayerStatus.MaxHP - 1;
		SaveData.PlayingStageData.getstar = 3;
		SaveData.MakeRank();
		// Nine shots floor their share at 0, one lost HP leaves 20 of the damage share, and 3 of 4
		// stars give 37.
		Assert.Equal(0 + 20 + 37, SaveData.PlayingStageData.result);
	}

	[Fact]
	public void RankBandsOfResultAndUnclearedIsFive()
	{
		int[] results = { 100, 90, 75, 60, 0, -1 };
		// Results 100, 90, 75, 60 and 0 give ranks 0 to 4; -1 falls below them all and gets 5.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, results.Select(r => new SaveData.StageData { clearcount = 1, result = r }.Rank));
		Assert.Equal(5, new SaveData.StageData { clearcount = 0, result = 100 }.Rank);
	}

	[Fact]
	public void OnlyAClearWithoutShotsMarksEnZero()
	{
		Fresh(2, 3);
		Clear(0, 10f, 1, 1);
		Assert.False(SaveData.EnZero[1, 2]);
		Clear(0, 10f, 1, 0);
		Assert.True(SaveData.EnZero[1, 2]);
		// The flag is also written to prefs under "s1_2", its world and stage indices.
		Assert.Equal(1, Prefs.GetInt("s1_2", 0));
	}

	[Fact]
	public void WorldMedalsUnlockWhenEveryStageQualifiesAndStayUnlocked()
	{
		Fresh(2, 1);
		SaveData.WorldData w = SaveData.HighScore.world[2];
		for (int s = 1; s <= 6; s++)
		{
			// Each stage gets a clear, a score of 100, its full star count and a shot-free flag,
			// so only stage 7 is missing.
			w.state[s] = new SaveData.StageData { clearcount = 1, result = 100, getstar = StageSubData.GetStarData(1, s - 1) };
			SaveData.EnZero[1, s - 1] = true;
		}
		SecretPass.SecretChack();	// stage 7 not yet: none of clear, star, zero, god
		Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { Medal[0, 4], Medal[0, 5], Medal[0, 6], Medal[0, 7] });
		Assert.False(SecretPass.GetSecretMedaru);
		w.state[7] = new SaveData.StageData { clearcount = 1, result = 99, getstar = StageSubData.GetStarData(1, 6) };
		SecretPass.SecretChack();	// clear and star; not zero (no EnZero) nor god (rank 1)
		Assert.Equal(new[] { 0, 0, 2, 2 }, new[] { Medal[0, 4], Medal[0, 5], Medal[0, 6], Medal[0, 7] });
		w.state[7].result = 100;
		SaveData.EnZero[1, 6] = true;
		SecretPass.SecretChack();
		Assert.Equal(new[] { 0, 0 }, new[] { Medal[0, 6], Medal[0, 7] });
		Assert.True(SecretPass.GetSecretMedaru);
		// The unlock is stored as "r0_6"; the default 2 would show if no key had been written.
		Assert.Equal(0, Prefs.GetInt("r0_6", 2));
		// Page 0 entry 0 is not world 2's, so it stays locked.
		Assert.Equal(2, Medal[0, 0]);
		w.state[7].clearcount = 0;
		// The medal stays unlocked after the clear count drops back to 0, and GetSecretMedaru is
		// true only on a check that unlocks something new.
		SecretPass.SecretChack();
		Assert.Equal(0, Medal[0, 4]);
		Assert.False(SecretPass.GetSecretMedaru);
	}

	[Fact]
	public void BossClearHintsItsWorldsLockedMedalsOnly()
	{
		// World 3 stage 6 is not a boss stage, so the first check hints nothing.
		Fresh(3, 6);
		Medal[1, 1] = 0;
		SecretPass.SecretChack();
		Assert.Equal(2, Medal[1, 0]);
		Boss(3);
		SecretPass.SecretChack();
		// World 3's four medals are page 1 entries 0 to 3. Those still locked become hints (1),
		// the unlocked entry 1 keeps 0, and entry 4 belongs to another world, so it stays 2.
		Assert.Equal(new[] { 1, 0, 1, 1, 2 }, Enumerable.Range(0, 5).Select(n => Medal[1, n]));
		SaveData.HighScore.world[7].state[7].clearcount = 1;	// ALL_Hint: world 7 hints page 3 and half of page 4
		SecretPass.ALL_Hint();
		Assert.All(Enumerable.Range(0, 8), n => Assert.Equal(1, Medal[3, n]));
		Assert.Equal(new[] { 1, 2 }, new[] { Medal[4, 3], Medal[4, 4] });
	}

	[Fact]
	public void BossMissAndTimeMedalsNeedTheirLimitsOnTheirOwnWorld()
	{
		Fresh();
		SaveData.PlayData p = SaveData.playdata[0];
		p.world[8].state[7].playcount = 51;	// world 8 misses do not count for world 7
		p.world[7].state[7].playcount = 11;
		p.PlayTime = 4201f;
		Boss(7);
		SecretPass.SecretChack();
		// At 11 plays of the world 7 boss and 4201 s, both limits are exceeded, so the medals are
		// only hinted.
		Assert.Equal(new[] { 1, 1 }, new[] { Medal[3, 5], Medal[3, 6] });
		p.world[7].state[7].playcount = 10;
		p.PlayTime = 4200f;
		SecretPass.SecretChack();
		// Exactly 10 plays and 4200 s unlock both, so the limits are inclusive; world 8's medals
		// stay locked while the boss is world 7's.
		Assert.Equal(new[] { 0, 0, 2, 2 }, new[] { Medal[3, 5], Medal[3, 6], Medal[4, 5], Medal[4, 6] });
		Boss(8);
		p.PlayTime = 7201f;
		// For world 8 the misses of both bosses add up: 10 + 51 = 61 is too many, and 7201 s is
		// too long.
		SecretPass.SecretChack();	// 61 misses
		Assert.Equal(new[] { 1, 1 }, new[] { Medal[4, 5], Medal[4, 6] });
		p.world[7].state[7].playcount = 0;
		p.world[8].state[7].playcount = 50;
		p.PlayTime = 7200f;
		SecretPass.SecretChack();
		// 0 + 50 misses and exactly 7200 s unlock both world 8 medals.
		Assert.Equal(new[] { 0, 0 }, new[] { Medal[4, 5], Medal[4, 6] });
	}

	[Fact]
	public void CrossWorldMedalsNeedEveryPart()
	{
		Fresh();
		int[][] god = { new[] { 0, 3 }, new[] { 0, 7 }, new[] { 1, 3 }, new[] { 1, 7 }, new[] { 2, 3 }, new[] { 2, 7 }, new[] { 3, 3 } };
		int[][] star = { new[] { 0, 1 }, new[] { 0, 5 }, new[] { 1, 1 }, new[] { 1, 5 }, new[] { 2, 1 }, new[] { 2, 5 } };
		// Unlocks every listed god and star medal except world 8's god medal [4,3] and world 7's
		// star medal [3,1].
		foreach (int[] c in god.Concat(star)) Medal[c[0], c[1]] = 0;
		SecretPass.ALLGod();
		SecretPass.GetStar7();
		Assert.Equal(new[] { 2, 2 }, new[] { Medal[4, 4], Medal[3, 4] });
		Medal[4, 3] = 0;	// world 8 god
		Medal[3, 1] = 0;	// world 7 star; world 8's is not needed
		SecretPass.ALLGod();
		SecretPass.GetStar7();
		Assert.Equal(new[] { 0, 0 }, new[] { Medal[4, 4], Medal[3, 4] });

		// n from 0 to 38 covers every entry but [4,7].
		for (int n = 0; n < 39; n++) Medal[n / 8, n % 8] = 0;
		// ALLCollect unlocks [4,7] only when every other entry is 0, so one locked entry keeps it
		// at 2.
		Medal[4, 6] = 2;
		SecretPass.ALLCollect();
		Assert.Equal(2, Medal[4, 7]);
		Medal[4, 6] = 0;
		SecretPass.ALLCollect();
		Assert.Equal(0, Medal[4, 7]);

		// ALLENDShow unlocks [3,7] only once t, u and v are all 1.
		Medal[3, 7] = 2;
		Prefs.SetInt("t", 1);
		Prefs.SetInt("u", 1);
		SecretPass.ALLENDShow();
		Assert.Equal(2, Medal[3, 7]);
		Prefs.SetInt("v", 1);
		SecretPass.ALLENDShow();
		Assert.Equal(0, Medal[3, 7]);
	}

	static void FillSlot(int slot, int value)
	{
		// Writes the same value into four kinds of keys (a stage record, play time, a dialogue
		// flag, a tutorial flag), so Slot reads back four equal numbers.
		SaveData.PlayData.MakeData(slot);
		string key = SaveDataFileName.StageData(slot, 8, 7);
		Prefs.SetInt(key + SaveDataFileName.clearcount, value);
		Prefs.SetFloat(SaveDataFileName.PlayerData_PlayTime(slot), value);
		Prefs.SetInt(SaveDataFileName.PlayerData_Communication(slot) + "ed_yuru_02", value);
		Prefs.SetInt(SaveDataFileName.PlayerData_Tutorial(slot) + "808", value);
	}

	static int[] Slot(int slot)
	{
		// The dialogue and tutorial keys default to -1, so -1 shows that a key was deleted rather
		// than set to 0.
		return new[] { new SaveData.StageData(slot, 8, 7).clearcount, (int)Prefs.GetFloat(SaveDataFileName.PlayerData_PlayTime(slot)), Prefs.GetInt(SaveDataFileName.PlayerData_Communication(slot) + "ed_yuru_02", -1), Prefs.GetInt(SaveDataFileName.PlayerData_Tutorial(slot) + "808", -1) };
	}

	[Fact]
	public void CopyAndDeleteCoverTheWholeSlotAndAreWrittenToTheFile()
	{
		Fresh();
		FillSlot(0, 3);
		FillSlot(2, 5);
		SaveData.CopyData(0, 2);
		Assert.Equal(3, SaveData.playdata[2].world[8].state[7].clearcount);
		Host.Reset();	// what is in the file
		// After Host.Reset these values come from the file, so the copy was written there and not
		// only to memory.
		Assert.Equal(new[] { 3, 3, 3, 3 }, Slot(2));
		SaveData.DeleteData(0);
		Assert.False(SaveData.playdata[0].DataMakeFlage);
		SaveData.HighScore.world[1].state[7].clearcount = 1;
		// Index 3 is the all-slots record, which deletion clears too.
		SaveData.DeleteData(3);
		Assert.Equal(0, SaveData.HighScore.world[1].state[7].clearcount);
		Host.Reset();
		Assert.Equal(new[] { 0, 0, -1, -1 }, Slot(0));
		// Deleting slot 0 leaves slot 2's make flag in place.
		Assert.Equal(1, Prefs.GetInt(SaveDataFileName.PlayerData_DataMakeFlage(2)));
	}

	// The save screen as the example builds it, after its first frame (step Load_Run).
	static void LoadScene()
	{
		NewPrefs();
		Scenes.Start();
		// The Load scene is entered after a first frame of the start scene, and its own first
		// frame must run before the clicks.
		Host.Frame();
		Application.LoadLevel("Load");
		Host.Frame();
		FadeFront.Ins.Input(0f);
	}

	// A click on the part, then the frame's step (the next step's Init).
	static void Click(int id)
	{
		// HitStay together with Up stands for a click released over the part.
		SceneManager.Search_Hit_Data(new ClickState.SendData { ID = id, now = ClickState.MouseState.HitStay | ClickState.MouseState.Up });
		SceneManager.Update();
	}

	/// <summary>
	/// First throws if no part has that ID.
	/// </summary>
	static bool Hit(int id) { return GDTManager.Ins.SetTex.First(t => t.ID == id).Hit; }

	[Fact]
	public void CopyAsksYesNoOnlyWhenTheTargetHoldsData()
	{
		LoadScene();
		SaveData.PlayData.MakeData(0);
		SaveData.PlayData.MakeData(1);
		Prefs.SetInt(SaveDataFileName.PlayerData_World(0), 5);
		Click(S.Copy);
		// Only slots holding data can be chosen as the copy source.
		Assert.Equal(new[] { true, true, false }, new[] { Hit(S.Dara1), Hit(S.Dara2), Hit(S.Dara3) });
		Click(S.Dara1);
		// The source itself can no longer be picked, and slot 3 now can as a target.
		Assert.Equal(new[] { false, true, true }, new[] { Hit(S.Dara1), Hit(S.Dara2), Hit(S.Dara3) });
		Click(S.Dara2);
		// Slot 2 holds data, so the copy waits for yes or no.
		Assert.Equal(Load_Main.STEP.Define_Run, SceneManager.NowNumber);
		Click(S.NoButton);
		Assert.Equal(Load_Main.STEP.PasteSelect_Run, SceneManager.NowNumber);
		Assert.Equal(0, SaveData.WorldShow(1));
		// Slot 3 is empty, so the copy runs at once and the scene goes back to Load_Run.
		Click(S.Dara3);
		Assert.Equal(Load_Main.STEP.Load_Run, SceneManager.NowNumber);
		// Slot 3 now shows the same 4 as slot 0, whose stored world value is 5.
		Assert.Equal(4, SaveData.WorldShow(2));
		Click(S.Copy);
		Click(S.Dara1);
		Click(S.Dara2);
		Click(S.YesButton);
		Assert.Equal(Load_Main.STEP.Load_Run, SceneManager.NowNumber);
		Assert.Equal(4, SaveData.WorldShow(1));
	}

	[Fact]
	public void DeleteHappensOnlyAfterYes()
	{
		LoadScene();
		SaveData.PlayData.MakeData(0);
		SaveData.PlayData.MakeData(1);
		Click(S.Delete);
		Click(S.Dara2);
		Assert.Equal(Load_Main.STEP.Define_Run, SceneManager.NowNumber);
		Click(S.NoButton);
		Assert.Equal(Load_Main.STEP.Select_Run, SceneManager.NowNumber);
		Assert.True(SaveData.playdata[1].DataMakeFlage);
		Click(S.Dara2);
		Click(S.YesButton);
		Assert.Equal(Load_Main.STEP.Load_Run, SceneManager.NowNumber);
		Assert.Equal(new[] { true, false }, new[] { SaveData.playdata[0].DataMakeFlage, SaveData.playdata[1].DataMakeFlage });
	}

	[Fact]
	public void StepTableRunsTheStepAndThePairsHandlerAndTheSceneMoveOnceClosed()
	{
		LoadScene();
		List<string> log = new List<string>();
		SceneManager.Step_Array(
			Enumerable.Range(0, 6).Select(i => (SceneManager.STEP)(() => log.Add("step" + i))).ToArray(),
			() => log.Add("move"),
			Enumerable.Range(0, 3).Select(i => (SceneManager.STEP_SEARCH_HIT_DATA)(d => log.Add("hit" + i))).ToArray());
		ClickState.SendData data = new ClickState.SendData();
		SceneManager.Change(3);
		// BackNumber keeps the step before the change, Load_Run (1).
		Assert.Equal(new[] { 3, 1 }, new[] { SceneManager.NowNumber, SceneManager.BackNumber });
		SceneManager.Update();
		SceneManager.Search_Hit_Data(data);	// input stays off until Next
		SceneManager.SelectTextureID = 7;
		// Next also clears the selected part, so SelectRangeImageOut(7) no longer answers true.
		SceneManager.Next();
		Assert.False(SceneManager.SelectRangeImageOut(7));
		// Step n uses hit handler n / 2 with integer division: step 4 uses handler 2, step 3 uses
		// handler 1.
		SceneManager.Search_Hit_Data(data);	// step 4: pair 2
		SceneManager.throughIn(2, 5);
		Assert.Equal(5, SceneManager.NowNumber);
		SceneManager.throughOut();
		Assert.Equal(2, SceneManager.NowNumber);
		SceneManager.Next();
		FadeFront.Ins.Input(1f);
		SceneManager.Search_Hit_Data(data);	// fade closed: no input
		FadeFront.Ins.Input(0f);
		SceneManager.Search_Hit_Data(data);	// step 3: pair 1
		SceneManager.ReadySceneMove(S.Back);
		FadeFront.Ins.Input(0.5f);
		// With the scene move pending, Update runs the move handler instead of the step, and only
		// once the fade reaches 1.
		SceneManager.Update();
		FadeFront.Ins.Input(1f);
		SceneManager.Update();
		Assert.Equal(new[] { "step3", "hit2", "hit1", "move" }, log);
	}

	[Fact]
	public void SelectRangeImageOutAnswersOnceForTheSelectedPart()
	{
		SceneManager.SelectTextureID = 7;
		// True only for the selected ID and only on its first query.
		Assert.Equal(new[] { false, true, false }, new[] { SceneManager.SelectRangeImageOut(8), SceneManager.SelectRangeImageOut(7), SceneManager.SelectRangeImageOut(7) });
	}
}
