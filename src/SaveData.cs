/*
 * Keeps the game's save data in memory and mirrors it to Unity PlayerPrefs: three selectable
 * slots, a fourth slot that takes results from whichever slot is playing, volume settings,
 * zero-shot clear flags and total play time. ALLDataLoad, or EDITORDataLoad once, must run first
 * to fill playdata, HighScore and EnZero. Building a PlayData also resets the shared NowStage and
 * BackStageNumber from that slot's keys. During play, WorldMove and StageMove track the position,
 * StageInit counts a try, StageTimeCount adds up time, and StageResult scores the clear with
 * MakeRank, keeping the best time, stars and score in both the selected slot and the high-score
 * slot. Most methods only set PlayerPrefs values; WriteSaveData calls PlayerPrefs.Save to write
 * them to disk.
 */
using UnityEngine;

public static class SaveData {
	/// <summary>
	/// Index of the active slot in playdata (0 to 2). GetSaveData, StageResult, the play-time
	/// methods and the text checks all go through it, so DataSelect must set it before play.
	/// </summary>
	public static int 							SelectPlayData = 0;												//選択しているデータの番号
	
	/// <summary>
	/// Slots 0 to 2. The entries stay null until ALLDataLoad builds them, so DataSelect and the
	/// accessors need that call first.
	/// </summary>
	public static SaveData.PlayData[]			playdata = new SaveData.PlayData[3];							//プレイデータ

	/// <summary>
	/// Slot number 3 sits just past playdata's indices, so its PlayerPrefs keys never overlap a
	/// regular slot's.
	/// </summary>
	private const int 							HighScoreNumber = 3;											//すべてクリアしたデータのみ登録できる特別枠のセーブデータ
	/// <summary>
	/// Built from slot 3's keys. StageInit and HighScoreMake update it alongside the selected slot
	/// on every try and every clear.
	/// </summary>
	public static SaveData.PlayData 			HighScore;														//すべてクリアのデータ置き場
	/// <summary>
	/// Whole-game play time, kept under its own key by WriteSaveData and shown by PlayTimeShow. It
	/// is separate from each slot's PlayData.PlayTime.
	/// </summary>
	public static float							PlayingTime = 0f;												//そのプレイ時間
	
	public static bool[]						record = new bool[1000];
	public static bool							GameClear = false;
	
	/// <summary>
	/// Cleared after the first call, so later calls in the editor keep the state already in memory.
	/// </summary>
	private static bool							EDITORDataLoadFlage = true;										//エディタ用の読み込みを一度だけ行うフラグ


	/// <summary>
	/// Sets only the global play time, but PlayerPrefs.Save writes every key changed since the last
	/// save, so DeleteData and CopyData call this to commit their edits.
	/// </summary>
	public static void WriteSaveData(){																			//セーブデータを書く際に呼び出す
		PlayerPrefs.SetFloat(SaveDataFileName.PlayingTime, PlayingTime);
		PlayerPrefs.Save();
	}


	/// <summary>
	/// Must run before anything reads playdata, HighScore or EnZero. Each PlayData constructor
	/// overwrites NowStage and BackStageNumber, and HighScore is built last, so afterwards those
	/// hold slot 3's saved position.
	/// </summary>
	public static void ALLDataLoad(){
		for (int i = 0; i < playdata.Length; i++) {																//セーブデータのロードをここで行う
			playdata[i] = new SaveData.PlayData(i);															//すべてのセーブデータの取得
		}
		HighScore = new SaveData.PlayData(HighScoreNumber);																	//すべてクリアのデータ
		for (int w = 0; w < 8; w++) {																			//ステージを０でクリアしたフラグの取得
			for (int s = 0; s < 7; s++) {
				// Keys are ENZERO + world + "_" + stage, e.g. world 2, stage 4 gives "s2_4". A
				// missing key reads 0, so a stage with no record loads as false.
				EnZero[w, s] = PlayerPrefs.GetInt(SaveDataFileName.ENZERO + w.ToString() + "_" + s.ToString(), 0) != 0;
			}
		}
		// Dereferences SoundManager.Ins, so that instance must exist when this runs.
		SoundDataLoad();																						//音量などのデータの読み込み
		SecretPass.SecretRoad();																				//シークレットパス（チートパス）のデータの取得
		PlayingTime = PlayerPrefs.GetFloat(SaveDataFileName.PlayingTime, 0f);									//プレイ時間の取得
	}
	
	public static void EDITORDataLoad(){																		//エディタから直接起動した際のデータ読み込み
		if (EDITORDataLoadFlage) {
			ALLDataLoad();
			// ALLDataLoad left BackStageNumber at slot 3's value, so it is read again here for the
			// selected slot.
			BackStageNumber = PlayerPrefs.GetInt(SaveDataFileName.PlayerData_Stage(SelectPlayData), 0);
			EDITORDataLoadFlage = false;
		}
	}
	
	public static void SoundDataLoad(){																			//保存されている音量のデータを読み込む
		// If no volume was ever saved, the defaults are 0.4 for BGM, 0.3 for SE and 1 for voice.
		SoundManager.Ins.volume.BGM = 	PlayerPrefs.GetFloat(SaveDataFileName.VolumeBGM,	0.4f);
		SoundManager.Ins.volume.SE = 	PlayerPrefs.GetFloat(SaveDataFileName.VolumeSE,		0.3f);
		SoundManager.Ins.volume.Voice = PlayerPrefs.GetFloat(SaveDataFileName.VolumeVoice,	1f);
	}
	/// <summary>
	/// Only sets the keys; they reach disk with the next PlayerPrefs.Save, such as the one in
	/// WriteSaveData.
	/// </summary>
	public static void SoundDataSave(){																			//音量のデータの書き込みを行う
		PlayerPrefs.SetFloat(SaveDataFileName.VolumeBGM,	SoundManager.Ins.volume.BGM);
		PlayerPrefs.SetFloat(SaveDataFileName.VolumeSE,		SoundManager.Ins.volume.SE);
		PlayerPrefs.SetFloat(SaveDataFileName.VolumeVoice,	SoundManager.Ins.volume.Voice);
	}
	/// <summary>
	/// Relies on the DataMakeFlage loaded by ALLDataLoad. An empty slot gets default keys through
	/// MakeData, which rebuilds the entry, and an existing slot is reloaded from PlayerPrefs.
	/// Either way the new PlayData moves NowStage and BackStageNumber to this slot's saved
	/// position.
	/// </summary>
	public static void DataSelect(int _SelectPlayData){															//選択したセーブデータの処理
		if (playdata[_SelectPlayData].DataMakeFlage == false) {
			PlayData.MakeData(_SelectPlayData);																	//データが無い場合は新しいデータの作成
		} else {
			playdata[_SelectPlayData] = new SaveData.PlayData(_SelectPlayData);									//データがある場合はデータを取得
		}
		SelectPlayData = _SelectPlayData;																		//選択しているセーブデータの番号を保存
	}
	/// <summary>
	/// Accepts 0 to 3, where 3 clears the high-score slot. After removing the keys, the slot is
	/// rebuilt from defaults (DataMakeFlage false, time 999.99, counts 0), which also resets
	/// NowStage and BackStageNumber, and WriteSaveData commits the deletion.
	/// </summary>
	public static void DeleteData(int _Number){																	//セーブデータを削除
		PlayerPrefs.DeleteKey (SaveDataFileName.PlayerData_DataMakeFlage(_Number));
		PlayerPrefs.DeleteKey (SaveDataFileName.PlayerData_PlayTime(_Number));									//プレイ時間
		PlayerPrefs.DeleteKey (SaveDataFileName.PlayerData_World(_Number));										//プレイ時に表示するワールドのマップ番号
		PlayerPrefs.DeleteKey (SaveDataFileName.PlayerData_Stage(_Number));										//プレイ時に表示するステージのマップ番号
		// The 9 by 8 ranges match the WorldData and StageData array sizes, so every stage record
		// of the slot is covered.
		for (int w = 0; w < 9; w++) {																			//ワールドマップ番号
			for (int s = 0; s < 8; s++) {																		//ステージマップ番号
				string	key = SaveDataFileName.StageData (_Number, w, s);										//キーを作る
				PlayerPrefs.DeleteKey (key + SaveDataFileName.playcount);										//プレイ回数
				PlayerPrefs.DeleteKey (key + SaveDataFileName.clearcount);										//クリアした回数
				PlayerPrefs.DeleteKey (key + SaveDataFileName.result);											//ランク評価
				PlayerPrefs.DeleteKey (key + SaveDataFileName.time);											//クリアまでに掛かった時間
				PlayerPrefs.DeleteKey (key + SaveDataFileName.GetStar);											//クリアした際のステージで獲得したスター数
			}
		}
		Delete_TextData(_Number);																				//会話データを消去
		if (_Number == HighScoreNumber) {																		//すくリアした際に取れるスコア用のセーブデータの処理
			HighScore = new SaveData.PlayData(HighScoreNumber);													//すべてクリアのデータ
		}else{
			playdata[_Number] = new SaveData.PlayData (_Number);												//普通のデータの処理
		}
		WriteSaveData();																						//データを書き込む
	}
	
	//コピー＋ペースト
	public static void CopyData(int _Copy, int _Paste){															//セーブデータのコピー
		// Copies each key of the slot from _Copy to _Paste, one field at a time. The reads pass no
		// default, so a key missing in the source is written as 0 in the destination.
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_DataMakeFlage(_Paste),		PlayerPrefs.GetInt (SaveDataFileName.PlayerData_DataMakeFlage(_Copy)));
		PlayerPrefs.SetFloat (SaveDataFileName.PlayerData_PlayTime(_Paste),			PlayerPrefs.GetFloat (SaveDataFileName.PlayerData_PlayTime(_Copy)) );				//プレイ時間
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_World(_Paste),				PlayerPrefs.GetInt (SaveDataFileName.PlayerData_World(_Copy)));						//プレイ時に表示するワールドのマップ番号
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Stage(_Paste),				PlayerPrefs.GetInt (SaveDataFileName.PlayerData_Stage(_Copy)));						//プレイ時に表示するステージのマップ番号
		for (int w = 0; w < 9; w++) {																			//ワールドマップ番号
			for (int s = 0; s < 8; s++) {																		//ステージマップ番号
				string	copykey = SaveDataFileName.StageData (_Copy, w, s);										//コピー元のキーを作る
				string	pastekey = SaveDataFileName.StageData (_Paste, w, s);									//ペースト先のキーを作る
				PlayerPrefs.SetInt (pastekey + SaveDataFileName.playcount,		PlayerPrefs.GetInt (copykey + SaveDataFileName.playcount));				//プレイ回数
				PlayerPrefs.SetInt (pastekey + SaveDataFileName.clearcount,		PlayerPrefs.GetInt (copykey + SaveDataFileName.clearcount));			//クリアした回数
				PlayerPrefs.SetInt (pastekey + SaveDataFileName.result,			PlayerPrefs.GetInt (copykey + SaveDataFileName.result));				//ランク評価
				PlayerPrefs.SetFloat (pastekey + SaveDataFileName.time,			PlayerPrefs.GetFloat (copykey + SaveDataFileName.time));				//クリアまでに掛かった時間
				PlayerPrefs.SetInt (pastekey + SaveDataFileName.GetStar,		PlayerPrefs.GetInt (copykey + SaveDataFileName.GetStar));				//クリアした際のステージで獲得したスター数
			}
		}
		Copy_TextData(_Copy, _Paste);																			//会話データのコピー
		// Rebuilding the destination slot also moves NowStage and BackStageNumber to that slot's
		// saved position.
		playdata[_Paste] = new SaveData.PlayData(_Paste);														//ペースト先のセーブデータを読み込む
		WriteSaveData();																						//データを書き込む
	}
	/// <summary>
	/// Fills slot index 2, the third slot, as fully cleared: saved world 7, and every stage played
	/// and cleared once with score 100, time 1 and the stage's star count. The keys reach disk only
	/// with a later PlayerPrefs.Save.
	/// </summary>
	public static void Data3Clear(){																			//セーブデータ番号3を全クリア状態にして保存
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_DataMakeFlage(2), 1);																		//データ作成フラグ
		PlayerPrefs.SetFloat (SaveDataFileName.PlayerData_PlayTime(2), 0);																			//プレイ時間
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_World(2), 7);																				//プレイ時に表示するワールドのマップ番号
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Stage(2), 0);																				//プレイ時に表示するステージのマップ番号
		for (int w = 0; w < 9; w++) {																												//ワールドマップ番号
			for (int s = 0; s < 8; s++) {																											//ステージマップ番号
				string	key = SaveDataFileName.StageData (2, w, s);																				//キーを作る
				PlayerPrefs.SetInt (key + SaveDataFileName.playcount,	1);																			//プレイ回数
				PlayerPrefs.SetInt (key + SaveDataFileName.clearcount,	1);																			//クリアした回数
				PlayerPrefs.SetInt (key + SaveDataFileName.result,		100);																		//ランク評価
				PlayerPrefs.SetFloat (key + SaveDataFileName.time,		1f);																			//クリアまでに掛かった時間
				// Record w, s takes the star count at w-1, s-1, the same one-lower indexing
				// MakeRank uses through world_mainasu_1 and stage_mainasu_1.
				PlayerPrefs.SetInt (key + SaveDataFileName.GetStar,		StageSubData.GetStarData(w - 1, s - 1));										//クリアした際のステージで獲得したスター数
			}
		}
		playdata[2] = new SaveData.PlayData(2);																										//セーブデータを読み込む
	}
	
	/// <summary>
	/// Writes the same values as Data3Clear, but for slot 3. Only PlayerPrefs change; the HighScore
	/// object keeps its old values until a new PlayData(HighScoreNumber) is built, as in
	/// ALLDataLoad or DeleteData.
	/// </summary>
	public static void HighScoreClear(){																					//全クリア状態のデータを作成
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_DataMakeFlage(HighScoreNumber), 1);																		//データ作成フラグ
		PlayerPrefs.SetFloat (SaveDataFileName.PlayerData_PlayTime(HighScoreNumber), 0);																			//プレイ時間
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_World(HighScoreNumber), 7);																				//プレイ時に表示するワールドのマップ番号
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Stage(HighScoreNumber), 0);																				//プレイ時に表示するステージのマップ番号
		for (int w = 0; w < 9; w++) {																												//ワールドマップ番号
			for (int s = 0; s < 8; s++) {																											//ステージマップ番号
				string	key = SaveDataFileName.StageData (HighScoreNumber, w, s);																				//キーを作る
				PlayerPrefs.SetInt (key + SaveDataFileName.playcount,	1);																			//プレイ回数
				PlayerPrefs.SetInt (key + SaveDataFileName.clearcount,	1);																			//クリアした回数
				PlayerPrefs.SetInt (key + SaveDataFileName.result,		100);																		//ランク評価
				PlayerPrefs.SetFloat (key + SaveDataFileName.time,		1f);																			//クリアまでに掛かった時間
				PlayerPrefs.SetInt (key + SaveDataFileName.GetStar,		StageSubData.GetStarData(w - 1, s - 1));										//クリアした際のステージで獲得したスター数
			}
		}
	}
	
	/// <summary>
	/// A missing key counts as world 1. A stored world n maps to n-1, held at 0: MakeData's 0 and
	/// the default 1 both give 0, and 7 gives 6.
	/// </summary>
	public static int WorldShow(int _playdata_num){																			//プレイした際に表示するワールドを返す
		if(PlayerPrefs.GetInt (SaveDataFileName.PlayerData_World(_playdata_num), 1) <= 0)	return 0;					//ワールドの数値が０以下の場合は、ワールドは０を返す
		return PlayerPrefs.GetInt (SaveDataFileName.PlayerData_World(_playdata_num), 1) - 1;					//選んだデータのワールド-1を返す
	}
	
	public static string PlayTimeShow {																					//プレイした時間を表示
		get{
			// Example: 3725 seconds gives 01:02:05. The cast applies to PlayingTime before
			// dividing, so all three parts use integer arithmetic. Past PlayTimeMax the fixed
			// 99:59:59 keeps the hours at two digits.
			if(PlayingTime<=SaveDataFileName.PlayTimeMax){
				return string.Format("{0:D2}:{1:D2}:{2:D2}" , (int)PlayingTime/3600 , (int)(PlayingTime/60 )%60 , (int)PlayingTime%60);
			}
			return string.Format("{0:D2}:{1:D2}:{2:D2}" ,	99, 		59, 		  59);											//単位を過ぎた場合は切り捨て
		}
	}
	
	//ゲームスタート時に呼ばれる
	public static void StartSetting(){																					//初めて遊ぶ時の設定	
		// Puts the selected slot at world 1, stage 0 (the world map), so SelectPlayData must be
		// set first.
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_World(SelectPlayData), 1);										//プレイ時に表示するワールドのマップ番号
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Stage(SelectPlayData), 0);										//プレイ時に表示するステージのマップ番号
	}
	
	//--------セーブデータに情報を求める
	public static SaveData.StageData GetSaveData{																	//プレイしているステージの記録
		// Returns the live StageData object, so assignments through it, as in StageResult, change
		// the record in memory. NowStage.world indexes 0 to 8 directly and NowStage.stage 0 to 7.
		get{ return playdata[SelectPlayData].world[NowStage.world].state[NowStage.stage]; }
	}
	public static SaveData.StageData GetHighScore{																	//すべてをクリアしとした記録（エクストラクリア時に得られるステージ記録）
		// Same lookup in the high-score slot. StageInit and HighScoreMake write through it.
		get{ return HighScore.world[NowStage.world].state[NowStage.stage]; }
	}
	
	public static SaveData.StageData GetStageData(int _StageNumber){												//ワールドを渡して、ステージの記録を求める
		// Takes the current world of the selected slot with any stage index from 0 to 7.
		return playdata[SelectPlayData].world[NowStage.world].state[_StageNumber];
	}
	
	
	//--------画面を動かした際のプレイしているステージ情報の更新
	
	public static void WorldMove(int _WoredNumber){																	//ワールド画面からの呼び出し操作
		NowStage.world = _WoredNumber;																				//現在のデータの保存
		BackStageNumber = 0;																						//世界地図を開いたとき省略を表示
		PlayerPrefs.SetInt(SaveDataFileName.PlayerData_Stage(SelectPlayData), BackStageNumber);						//セーブデーターにも保存
		// A move to world 0 leaves the saved world unchanged; only nonzero worlds are written,
		// while the stage is always reset to 0.
		if(_WoredNumber != 0) PlayerPrefs.SetInt(SaveDataFileName.PlayerData_World(SelectPlayData), _WoredNumber);	//ワールドの番号を保存
	}
	
	public static void StageMove(int _StageNumber){																	//ステージ画面から呼び出す操作
		// Updates the stage in memory and in the stage key. The world stays as WorldMove set it.
		NowStage.stage = _StageNumber;																				//プレイ中のデータの保存
		BackStageNumber = _StageNumber;																				//世界地図開いた時用データの保存
		PlayerPrefs.SetInt(SaveDataFileName.PlayerData_Stage (SelectPlayData), _StageNumber);						//セーブデーターにも保存
	}
	
	public static void StageInit(){																					//時間・減点・取得スターの初期化
		// The key is the stage-record prefix plus the play-count letter, e.g. slot 0, world 2,
		// stage 3 gives "d0f2e3k".
		string	key = SaveDataFileName.StageData (SelectPlayData, NowStage.world, NowStage.stage) + SaveDataFileName.playcount;
		// The += updates the record in memory first and passes the new count, so memory and
		// PlayerPrefs stay equal.
		PlayerPrefs.SetInt (key, GetSaveData.playcount+=1);															//プレイ回数をセーブデータに記録
		string	key_HighScore = SaveDataFileName.StageData (HighScoreNumber, NowStage.world, NowStage.stage) + SaveDataFileName.playcount;
		// Every try is counted in slot 3 too, whichever slot is selected.
		PlayerPrefs.SetInt (key_HighScore, GetHighScore.playcount+=1);												//全クリアデータのプレイ回数もセーブデータに記録
		
		// Resets only result, time and getstar; PlayingStageData.clearcount keeps adding up across
		// stages.
		PlayingStageData.result = 0;																				//ステージ情報のランク評価についての初期化
		PlayingStageData.time=0;																					//時間を初期化
		PlayingStageData.getstar=0;																					//獲得スター
	}
	
	/// <summary>
	/// Call after StageInit once the stage is cleared, with NowStage.world and NowStage.stage at
	/// least 1, since EnZero is indexed by those minus 1. Each record keeps its best: a lower time,
	/// more stars or a higher score replaces the stored value, while clearcount always rises by
	/// one.
	/// </summary>
	public static void StageResult(){																				//リザルト状態になった際に呼ばれる、リザルト状態でセーブを行う
		string	key = SaveDataFileName.StageData (SelectPlayData, NowStage.world, NowStage.stage);
		// A record that was never cleared holds 999.99, so the first clear replaces it unless that
		// clear took longer.
		if (GetSaveData.time > PlayingStageData.time) {																//今回の時間が記録より早い場合記録を上書き
			GetSaveData.time = PlayingStageData.time;																//時間
			PlayerPrefs.SetFloat (key + SaveDataFileName.time, GetSaveData.time);									//セーブデータに保存
		}
		if (GetSaveData.getstar < PlayingStageData.getstar) {														//今回獲得したスターが過去のものと比べて多い場合は記録更新
			GetSaveData.getstar = PlayingStageData.getstar;															//獲得スター数の更新
			PlayerPrefs.SetInt (key + SaveDataFileName.GetStar, GetSaveData.getstar);								//セーブデータに保存
		}
		
		// Recorded once per stage; a later zero-shot clear writes nothing.
		if (PlayerStatus.ShotCount == 0 && EnZero [NowStage.world_mainasu_1, NowStage.stage_mainasu_1] == false) {	//攻撃を０回でクリアした場合は記録
			EnZero [NowStage.world_mainasu_1, NowStage.stage_mainasu_1] = true;										//０でクリアした記録
			// The literal "s" equals SaveDataFileName.ENZERO, so this writes the same key that
			// ALLDataLoad reads.
			PlayerPrefs.SetInt ("s" + NowStage.world_mainasu_1.ToString () + "_" + NowStage.stage_mainasu_1.ToString (), 1);	//セーブデータに保存
		}
		
		// MakeRank recomputes the score from scratch, so the second call inside HighScoreMake
		// gives the same value.
		MakeRank();																									//ランクを元にリザルトの計算
		if (GetSaveData.result < PlayingStageData.result) {															//今回の価値が過去を元に高い場合は、記録を更新
			GetSaveData.result = PlayingStageData.result;															//ランクに反映
			PlayerPrefs.SetInt (key + SaveDataFileName.result, GetSaveData.result);									//セーブデータに保存
		}
		PlayerPrefs.SetInt (key + SaveDataFileName.clearcount, GetSaveData.clearcount+=1);							//クリア回数記録
		
		// Runs before PlayingStageData.clearcount goes up; it compares only time, stars and score.
		HighScoreMake();																							//すべてクリアデータのセーブデータを更新を反映
		
		PlayingStageData.clearcount ++;																				//クリアした場合は記録
		SecretPass.SecretChack();																					//シークレットパスの解放
	}
	
	/// <summary>
	/// Applies StageResult's best-record rules to slot 3, so HighScore keeps the best results of
	/// clears made in any slot.
	/// </summary>
	private static void HighScoreMake(){																			//全クリア状態データを更新
		string	key = SaveDataFileName.StageData (HighScoreNumber, NowStage.world, NowStage.stage);
		if (GetHighScore.time > PlayingStageData.time) {															//今回の時間が記録より早い場合記録を上書き
			GetHighScore.time = PlayingStageData.time;																//時間
			PlayerPrefs.SetFloat (key + SaveDataFileName.time, GetHighScore.time);									//セーブデータに保存
		}
		if (GetHighScore.getstar < PlayingStageData.getstar) {														//今回獲得したスターが過去のものと比べて多い場合は記録更新
			GetHighScore.getstar = PlayingStageData.getstar;														//獲得スター数の更新
			PlayerPrefs.SetInt (key + SaveDataFileName.GetStar, GetHighScore.getstar);								//セーブデータに保存
		}
		
		MakeRank();																									//ランクを元にリザルトの計算
		if (GetHighScore.result < PlayingStageData.result) {														//今回の価値が過去を元に高い場合は、記録を更新
			GetHighScore.result = PlayingStageData.result;															//ランクに反映
			PlayerPrefs.SetInt (key + SaveDataFileName.result, GetHighScore.result);								//セーブデータに保存
		}
		PlayerPrefs.SetInt (key + SaveDataFileName.clearcount, GetHighScore.clearcount+=1);							//クリア回数記録
	}
	//リザルトを計算
	public static void MakeRank(){																					//ステージ内のクリア時の採点を行う	ここで調整する
		// Score = max(0, 25 - 3 x shots) + (25 - 5 x damage) + 50 x stars collected / stage stars,
		// cut to an int. Example: 2 shots, 1 damage and 3 of 4 stars give 19 + 20 + 37 = 76, which
		// Rank maps to 2. No shots, no damage and all stars give 100.
		PlayingStageData.result = 0;																				//初期値に戻す
		PlayingStageData.result += 25 - PlayerStatus.ShotCount * 3;													//最大25 = 攻撃をしないでクリア
		if(PlayingStageData.result < 0) PlayingStageData.result= 0;													//最低でも０の低評価になるように
		PlayingStageData.result += 25 - PlayerStatus.Damage * 5;													//最大25 = ダメージ受けないでクリア
		if(StageSubData.GetStarData(NowStage.world_mainasu_1, NowStage.stage_mainasu_1) <= 0f)Debug.Log("MakeRank ERROR");	//エラー
		// The stage star total comes from StageSubData at world-1, stage-1, matching the EnZero
		// indexing.
		PlayingStageData.result += (int)(50f * PlayingStageData.getstar / StageSubData.GetStarData(NowStage.world_mainasu_1, NowStage.stage_mainasu_1));	//最大50 = スターの取得比率を計算
	}
	
	//変わり続ける
	public static void StageTimeCount(){																				//経過時間を計算
		// Adds the frame's Time.deltaTime, so it must be called once per frame while a stage runs.
		// The slot's PlayTime grows in memory and is stored by PlayTimeSave.
		PlayingStageData.time += Time.deltaTime;																		//ステージの時間
		playdata[SelectPlayData].PlayTime += Time.deltaTime;															//選択しているセーブデータのプレイ時間
	}
	
	public static void PlayTimeSave(){																					//プレイ時間を上限で切り捨てて保存
		// Only the stored value is capped at PlayTimeMax; PlayTime in memory keeps counting.
		if (playdata[SelectPlayData].PlayTime > SaveDataFileName.PlayTimeMax) {
			PlayerPrefs.SetFloat(SaveDataFileName.PlayerData_PlayTime(SelectPlayData), SaveDataFileName.PlayTimeMax);
		} else {
			PlayerPrefs.SetFloat(SaveDataFileName.PlayerData_PlayTime(SelectPlayData), playdata[SelectPlayData].PlayTime);
		}
	}
	
	//-------------会話データのやり取り
	public static bool SaveData_Text_Chack(){																			//会話データを見たかどうかのチェック
		// Test-and-set: the first call for the current TextData.TextName marks it seen and returns
		// true, and later calls return false. The flag is kept per slot.
		if (PlayerPrefs.GetInt (SaveDataFileName.PlayerData_Communication(SelectPlayData) + TextData.TextName, 0) == 0) {
			PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Communication(SelectPlayData) + TextData.TextName, 1);		//会話データを見たフラグを立てる
			return true;																								//初めて見る場合は
		}else{
			return false;																								//もう見ている場合は
		}
	}
	public static bool SaveData_Tutorial_Chack(int textnumber){														//一度読んだか読んでいないかの会話
		// Three-digit suffix, e.g. 7 gives "007" and 205 gives "205", the same format
		// Delete_TextData and Copy_TextData build as world x 100 + stage.
		if (PlayerPrefs.GetInt (SaveDataFileName.PlayerData_Tutorial(SelectPlayData) + textnumber.ToString("D3"), 0) == 0) {
			PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Tutorial(SelectPlayData) + textnumber.ToString("D3"), 1);	//一度読んだかチェック
			return true;																								//初めてよむ場合は
		}else{
			return false;																								//もう読んでいる場合は
		}
	}
	
	//--セーブデータの削除
	public static void Delete_TextData(int _selectplaydata){															//会話のセーブデータを削除（選択したデータの）
		// Removes every scene and number pair listed in TextData for the slot.
		foreach (string scene in TextData.Scene) {																		//アルファベット部分
			foreach (string num in TextData.Number) {																	//数字部分
				PlayerPrefs.DeleteKey (SaveDataFileName.PlayerData_Communication(_selectplaydata) + scene + num);
			}
		}
		PlayerPrefs.DeleteKey (SaveDataFileName.PlayerData_Communication(_selectplaydata) + SaveDataFileName.Trial_Version);	//2_6の体験版のデータ

		int	index=0;
		for (int w = 0; w < 9; w++) {																					//世界地図
			for (int s = 0; s < 9; s++) {																				//ステージ
				// Example: world 2, stage 6 gives 206, written "206". Tutorial flags with numbers
				// outside this pattern are not touched by this loop.
				index = w*100 + s;
				PlayerPrefs.DeleteKey (SaveDataFileName.PlayerData_Tutorial(_selectplaydata) + index.ToString("D3"));
			}
		}
	}
	//--セーブデータのコピー
	public static void Copy_TextData(int _Copy, int _Paste){															//データをコピーペースト
		foreach (string scene in TextData.Scene) {																		//アルファベット部分
			foreach (string num in TextData.Number) {																	//数字部分
				// A missing source flag copies as 0, which reads as not yet seen.
				PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Communication(_Paste)  + scene + num,	PlayerPrefs.GetInt (SaveDataFileName.PlayerData_Communication(_Copy) + scene + num, 0));
			}
		}
		PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Communication(_Paste) + SaveDataFileName.Trial_Version,	PlayerPrefs.GetInt (SaveDataFileName.PlayerData_Communication(_Copy) + SaveDataFileName.Trial_Version));	//2_6の体験版のデータ
		
		int	index=0;
		for (int w = 0; w < 9; w++) {																					//世界地図
			for (int s = 0; s < 9; s++) {																				//ステージ
				index = w*100 + s;
				PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Tutorial(_Paste) + index.ToString("D3"),	PlayerPrefs.GetInt (SaveDataFileName.PlayerData_Tutorial(_Copy) + index.ToString("D3"), 0));
			}
		}
	}
	//--------------------------データその物に関するデータ
	
	public class PlayData{
		/// <summary>
		/// True only when the stored flag is exactly 1, the value MakeData writes.
		/// </summary>
		public bool									DataMakeFlage;												//プレイヤーデータがない場合はfalseを返す
		public float								PlayTime;													//プレイするための時間表示用
		/// <summary>
		/// One entry per world from 0 to 8, each holding 8 stage records.
		/// </summary>
		public 		WorldData[]						world = new SaveData.WorldData[9];							//ワールドデータ
		
		
		public PlayData(int _playdata_num){																			//コンストルクタ
			DataMakeFlage = PlayerPrefs.GetInt(SaveDataFileName.PlayerData_DataMakeFlage(_playdata_num)) == 1 ? true : false;	//初期値は偽 １で真
			PlayTime = PlayerPrefs.GetFloat(SaveDataFileName.PlayerData_PlayTime(_playdata_num) , 0);						//プレイ時間
			// Changes shared state: building any PlayData moves NowStage to stage 0 of this slot's
			// saved world (default 1) and restores BackStageNumber, so the order of construction
			// decides whose position remains.
			NowStage.stage = 0;
			NowStage.world = PlayerPrefs.GetInt(SaveDataFileName.PlayerData_World(_playdata_num) , 1);
			BackStageNumber = PlayerPrefs.GetInt(SaveDataFileName.PlayerData_Stage(_playdata_num) , 0);					//一度戻ってきたときにステージの場所を記載しているので必須データ
			for(int i=0;i<world.Length;i++){																			//ゲーム体値の読み込み
				world[i] = new SaveData.WorldData(_playdata_num , i) ;													//ワールドのステージの評価とかプレイ回数とか
			}
		}
		
		public string PlayTimeShow {																				//プレイ時間を表示
			get{
				if(DataMakeFlage){
					// Example: 90 seconds gives 00:01:30. Unlike SaveData.PlayTimeShow, this has
					// no cap.
					return string.Format("{0:D2}:{1:D2}:{2:D2}" , (int)PlayTime/3600 , (int)(PlayTime/60 )%60 , (int)PlayTime%60);//秒を時間に直す
				}
				return string.Format("00:00:00" );																//セーブデータがない場合はセーブデータ作成予定地
			}
		}
		/// <summary>
		/// Writes defaults for every key of the slot: world 0, stage 0, and time 999.99 so that any
		/// first clear counts as a best time. It then rebuilds the playdata entry, so the index
		/// must be 0 to 2.
		/// </summary>
		public static void MakeData(int _number){																//選択したセーブデータのデータを作成する								
			PlayerPrefs.SetInt (SaveDataFileName.PlayerData_DataMakeFlage(_number), 1);							//もしデータがセーブされていない場合は、作成する
			PlayerPrefs.SetFloat (SaveDataFileName.PlayerData_PlayTime(_number), 0);							//プレイ時間
			PlayerPrefs.SetInt (SaveDataFileName.PlayerData_World(_number), 0);									//プレイ時に表示するワールドのマップ番号
			PlayerPrefs.SetInt (SaveDataFileName.PlayerData_Stage(_number), 0);									//プレイ時に表示するステージのマップ番号
			for (int w = 0; w < 9; w++) {																		//ワールドマップ番号
				for (int s = 0; s < 8; s++) {																	//ステージマップ番号
					string	key = SaveDataFileName.StageData (_number, w, s);									//キーを作る
					PlayerPrefs.SetInt (key + SaveDataFileName.playcount,	0);										//プレイ回数
					PlayerPrefs.SetInt (key + SaveDataFileName.clearcount,	0);										//クリアした回数
					PlayerPrefs.SetInt (key + SaveDataFileName.result,		0);										//ランク評価
					PlayerPrefs.SetFloat (key + SaveDataFileName.time,		999.99f);									//クリアまでに掛かった時間
					PlayerPrefs.SetInt (key + SaveDataFileName.GetStar,		0);										//クリアした際のステージで獲得したスター数
				}
			}
			SaveData.playdata[_number] = new SaveData.PlayData(_number);										//データを読み込みなおす
			SaveData.playdata[_number].DataMakeFlage = true;													//データが作成されたことを記録
		}
	}
	
	
	public class WorldData{
		/// <summary>
		/// Stage indices 0 to 7. Index 0 matches NowStage.stage 0, which ThisIsWorld treats as the
		/// world map.
		/// </summary>
		public StageData[]							state = new SaveData.StageData[8];							//ステージごとのデータ
		
		public WorldData(int playdata_num , int world_num){															//コンストルクタ
			for (int i = 0; i < state.Length; i++) {																//セーブデータのロードをここで行う
				state[i] = new SaveData.StageData(playdata_num , world_num , i) ;									//変数
			}
		}
	}
	
	public class StageData{
		public int									playcount;													//このステージ番号のプレイ回数
		public int									clearcount;													//このステージ番号のクリア回数
		public int									result;														//このステージ番号のクリア時の評価（０は未クリアの場合ここに発動する）
		public float								time;														//このステージ番号のクリア時にかかった時間
		public int									getstar;													//クリアした際に獲得するスターの数
		
		/// <summary>
		/// Record with all values at zero, used for PlayingStageData, which holds the current try
		/// rather than saved values.
		/// </summary>
		public StageData(){	}
		
		/// <summary>
		/// Missing keys give zero counts and a 999.99 time, the same values MakeData writes, so a
		/// record that was never saved looks like an unplayed one.
		/// </summary>
		public StageData(int playdata_num , int world_num , int stage_num){											//コンストルクタ
			string	key = SaveDataFileName.StageData (playdata_num, world_num, stage_num);							//キーを作る
			playcount 	= 	PlayerPrefs.GetInt (key + SaveDataFileName.playcount	,0);						//プレイ回数
			clearcount 	= 	PlayerPrefs.GetInt (key + SaveDataFileName.clearcount	,0);						//クリアした回数
			result 			=	PlayerPrefs.GetInt (key + SaveDataFileName.result		,0);					//ランク評価
			time 			=	PlayerPrefs.GetFloat (key + SaveDataFileName.time		,999.99f);				//クリアまでに掛かった時間
			getstar 		=	PlayerPrefs.GetInt (key + SaveDataFileName.GetStar		,0);					//クリアした際のステージで獲得したスター数
		}
		public int Rank{																							//ランクを返す
			get{
				// Lower is better: 100 or more gives 0, 90 to 99 gives 1, 75 to 89 gives 2, 60 to
				// 74 gives 3 and 0 to 59 gives 4. An uncleared stage or a negative result gives 5.
				// Example: 76 gives 2.
				if(clearcount>0){
					if(result >= 100)			return 0;															//取得したリザルト評価で分岐
					if(result <= 99 && result >= 90)	return 1;
					if(result <= 89 && result >= 75)	return 2;
					if(result <= 74 && result >= 60)	return 3;
					if(result <= 59 && result >= 0)		return 4;
				}
				return 5;
			}
		}
		public string TimeString{																					//タイムを返す
			get{
				if(clearcount<=0)		return " ";																	//クリアしていない場合は見せない
				// Right-aligned in 6 columns with 2 decimals, e.g. 12.5 shows " 12.50".
				return string.Format("{0, 6:F2}" , time);
			}
		}
		public string Result{																						//評価の値を返す
			get{
				if(clearcount<=0)		return " ";																	//クリアしていない場合は見せない
				return string.Format("{0,3}" , result);
			}
		}
		public string GetStar{																						//取得したスター数を返す
			get{
				if(clearcount<=0)		return " ";																	//クリアしていない場合は見せない
				return string.Format("{0,3}" , getstar);
			}
		}
		public string GetStar_And_Max{																				//取得したスター数を返す
			get{
				if(clearcount<=0)		return " ";																	//クリアしていない場合は見せない
				// The maximum comes from NowStage, not from this record's position, so it matches
				// this record only when the record belongs to the stage being played.
				return string.Format("{0,2}/{1,2}" , getstar, StageSubData.GetStarData(NowStage.world_mainasu_1 , NowStage.stage_mainasu_1));
			}
		}
		public int miss{																							//ミスの回数を返す
			get{
				// Tries that did not end in a clear, since StageInit counts every start and
				// StageResult every clear.
				return playcount - clearcount;
			}
		}
	}
	
	/// <summary>
	/// The try in progress: StageInit resets it, StageTimeCount adds time to it, and StageResult
	/// compares it with the saved records.
	/// </summary>
	public static StageData						PlayingStageData = new StageData();							//プレイ中のステージの記録
	
	public class MoveStage{
		/// <summary>
		/// World 0 to 8 indexes WorldData directly; world_mainasu_1 gives the zero-based index used
		/// for EnZero and StageSubData.
		/// </summary>
		public int									world=0;													//ワールド要素
		public int									stage=0;													//ステージ要素
		
		public MoveStage(){	}
		public void init(){
			world = 0;
			stage = 0;
		}
		
		public string name{
			get{
				// Example: world 3, stage 2 gives "3_2".
				return world.ToString () + "_" + stage.ToString ();
			}
		}
		
		public bool ThisIsWorld{																					//世界地図かどうかチェックし、trueで世界地図を返す
			get{
				return stage == 0;
			}
		}
		public int world_mainasu_1{
			get{
				return world - 1;
			}
		}
		public int stage_mainasu_1{
			get{
				return stage - 1;
			}
		}
		public bool BossStage{																						//ボスステージならtrueを返す
			get{
				return stage == (int)StageState.CLEAR;
			}
		}
	}
	
	/// <summary>
	/// Shared by every method here and overwritten by each PlayData constructor, by WorldMove and
	/// by StageMove.
	/// </summary>
	public static MoveStage										NowStage = new MoveStage();						//現在ステージがワールドマップなのかステージじゃないのか・どのワールドのどのステージなのか
	/// <summary>
	/// Stored with the stage key, so a return to the map shows the last stage. WorldMove resets it
	/// to 0.
	/// </summary>
	public static int											BackStageNumber = 0;							//ステージから世界地図に戻る際にどこの世界地図を表示するか記録
	
	
	//--------シークレットパス情報
	public static bool[,]										EnZero = new bool[8, 7];						//ステージを0で確定させたフラグ
}
