/*
 * Runs a stage scene as a step machine. Start loads images, registers an Init/Run pair and a click
 * handler for every step with SceneManager, and picks the first step; after that, Update hands
 * each frame to SceneManager. Steps switch through SceneManager.Change with a STEP constant. Most
 * switches follow a static Flag that CallGoal, CallWarp, CallGameOver, HP_Draw or a click sets,
 * and the normal step polls these flags in a fixed priority order. Each step's Draw first calls
 * ClearFlage, which hides the shared overlays and disables every hit area, and then turns on its
 * own images by GDTID. Leaving the scene goes through SceneManager.ReadySceneMove with a
 * LoadLevelID, which SceneMove maps to a level load.
 */
using UnityEngine;
using My;

public class Game_Main : MonoBehaviour
{
	#region GDT

	/// <summary>
	/// Integer keys passed to GDTManager to show, hide, move, scale or enable clicks on overlay
	/// images. The hundreds digit groups them by screen. Some IDs, such as Special, Cameramode and
	/// the Ending ones, act as both the visible image and its own hit area.
	/// </summary>
	public class GDTID
	{
		#region GDT弄

		public const int Bar = 1;//ばー
		public const int DefaultBar = 2;//なっし
		public const int Chibimira = 3;
		public const int Special= 4;	//特殊

		public const int Cameramode = 5;

		public const int MEDARU= 6;//めだる

		//-----------------------------

		public const int ZoomPanda = 102;//パンダ
		/// <summary>
		/// Pressing this area makes ZoomPanda the selected slider in
		/// STEP_CameraMode.Search_Hit_Data, so OptionDo starts moving it.
		/// </summary>
		public const int ZoomPanda_Hit = 103;//パンダの当たり判定用

		//-----------------------------

		public const int BackToStageSelect = 201;//戻る
		public const int BackToTitle = 202;
		public const int ReTry = 203;
		public const int Return = 204;
		public const int PAUSE= 205;

		/// <summary>
		/// Clickable areas of the pause buttons. SelectScaleEnter and SelectScaleExit map each one
		/// to the image ID 10 below it, e.g. ReTry_HIT 213 scales ReTry 203.
		/// </summary>
		public const int BackToStageSelect_HIT = 211;//戻るの当たり判定用
		public const int BackToTitle_HIT = 212;
		public const int ReTry_HIT = 213;
		public const int Return_HIT = 214;

		//-----------------------------

		public const int GO = 301;//はじまる
		public const int READY= 302;//やまる
		
		//-----------------------------

		public const int STAGECLECR = 401;//ステージクリア。
		/// <summary>
		/// Result-screen slots. STEP_GRADE.Draw shows ClearRank and StageResult, and TextGUI fills
		/// the others with NumberDraw.
		/// </summary>
		public const int GRADE_ClearRank = 501;
		public const int GRADE_GetStar = 502;
		public const int GRADE_StageResult = 503;
		public const int GRADE_CountPoint = 504;
		public const int GRADE_DamagePoint = 506;
		public const int GRADE_Score = 507;
		public const int GRADE_Time = 508;

		//-----------------------------

		public const int TextBar = 601;		//ぜんたい。
		public const int TextBarWriteText = 602;
		public const int TextBarGround_Up = 603;
		public const int TextBarGround_waku = 604;
		public const int TextBarP1 = 605;
		public const int TextBarP2 = 606;
		public const int TextBarCheckP1 = 607;
		public const int TextBarCheckP2 = 608;
		public const int TextBarGround_Buttom = 609;
		public const int TextBar_END_OP = 610;


		//-----------------------------

		public const int Character_Name_MIRA = 1001;
		public const int Character_Name_YURUYURU = 1002;
		public const int Character_Name_MilleFeuille = 1003;
		public const int Character_Name_MAZINN = 1004;
		public const int Character_Name_ORIHIME = 1005;
		public const int Character_Name_HATENA = 1006;

		public const int Character_MIRA = 1101;
		public const int Character_YURUYURU = 1102;
		public const int Character_MilleFeuille = 1103;
		public const int Character_MAZINN = 1104;
		public const int Character_ORIHIME = 1105;
		public const int Character_HATENA = 1106;

		//-----------------------------

		public const int HP1 = 701;
		public const int HP2 = 702;
		public const int HP3 = 703;
		public const int HP4 = 704;
		public const int HP5 = 705;

		//-----------------------------

		public const int StageInfo_Ground			=	1200;	//じめん。
		public const int StageInfo_Play_Hit			=	1201;	//あそぶの当たり判定。

		public const int StageInfo_No_Hit			=	1202;	//ちがうの当たり判定。

		public const int StageInfo_GetStar			=	1203;	//獲得[ほし]する[数]ぽいんと。

		public const int StageInfo_Score			=	1204;	//すこあ（動的に変動）

		public const int StageInfo_Rank				=	1205;	//ふくれんずのぐれーど

		public const int StageInfo_BestTime			=	1206;	//Bestあたっく

		public const int StageInfo_WorldName		=	1207;	//せかいの名前

		public const int StageInfo_StageNumber		=	1208;	//ステージ番号

		public const int StageInfo_StageName		=	1209;	//ステージ名

		/// <summary>
		/// Passed as the first argument of every NumberDraw call in this file, together with the ID
		/// of the slot being written.
		/// </summary>
		public const int StageInfo_Number			=	1210;	//数字。

		//-----------------------------

		public const  int GameOverMiss = 1300;

		/// <summary>
		/// STEP_Ending shows either YuYu with MilleFeuille or Mira with Other, depending on
		/// TextData.CallEventCounter.
		/// </summary>
		public const int EndingMira = 1400;
		public const int EndingYuYu = 1401;
		public const int EndingMilleFeuille = 1402;
		public const int EndingMira_BackGround = 1403;
		public const int EndingYuYu_BackGround = 1404;
		public const int EndingMilleFeuille_BackGround = 1405;
		public const int OPing_BackGround = 1406;
		public const int EndingOther = 1407;

		
		//-----------------------------

		//一覧。

		public const int Fukidasi_Togetoge = 1500;		//とげとげ

		public const int Fukidasi_Mokomoko = 1501;		//もこもこ

		public const int Fukidasi_ikari = 1502;		//いかり

		public const int Fukidasi_onpu = 1503;		//おんぷ。

		public const int Fukidasi_bikkuri = 1504;		//びっくり

		public const int Fukidasi_stop = 1505;			//とめれ。

		public const int Fukidasi_switch = 1506;		//きりかえ

		public const int Fukidasi_purasu1 = 1507;

		public const int Fukidasi_pofu = 1508;

		public const int BlueBlockTime = 1509;	//浮かぶ時間

		public const int BlueBlockTime_Default = 1510;	//裏での時間　

		public const int YellowBlockTime = 1511;

		public const int YellowBlockTime_Default = 1512;

		public const int Fukidasi_WeapoinGet = 1513;//ステッキゲット。

		public const int Fukidasi_WeapoinBreak = 1514;//ステッキ壊れる。

		public const int Fukidasi_WeapoinChange = 1515;//ステッキチェンジ。

		#endregion
	}
	#endregion

	#region LoadLevel

	/// <summary>
	/// Destination codes given to SceneManager.ReadySceneMove. SceneMove switches on the same
	/// values. Return is handled inside STEP_Pause and is never passed to ReadySceneMove here.
	/// </summary>
	public class LoadLevelID
	{
		public const int BackToStageSelect = 0;
		public const int BackToTitle = 1;
		public const int ReTry = 2;
		public const int Return = 3;
		public const int Warp = 4;
	}
	#endregion

	#region STEP

	/// <summary>
	/// Sceneマネージャーに登録したStepにアクセスできるように、名前をつける。
	/// </summary>
	public class STEP
	{
		/// <summary>
		/// Every even value is a step's Init and the next odd value is its Run, in the same order
		/// as STEP_Array in STEP_Init. A new step needs a new pair here, entries at the same
		/// position in both arrays in STEP_Init, and a new hit handler.
		/// </summary>
		public const int Init_NOMAL = 0;
		public const int NOMAL = 1;

		public const int Init_CameraMode = 2;
		public const int CameraMode = 3;

		public const int Init_PAUSE = 4;
		public const int PAUSE = 5;

		public const int Init_START = 6;
		public const int START = 7;

		public const int Init_GOAL = 8;
		public const int GOAL = 9;

		public const int Init_GRADE = 10;
		public const int GRADE = 11;

		public const int Init_COMMUNICATION = 12;
		public const int COMMUNICATION = 13;

		public const int Init_GAMEOVER = 14;
		public const int GAMEOVER = 15;

		public const int Init_Warp= 16;
		public const int Warp= 17;

		/// <summary>
		/// Transition step placed between normal play and camera mode by SceneManager.throughIn.
		/// Move_Run slides the camera-mode object and calls throughOut when the slide ends.
		/// </summary>
		public const int Move_Init = 18;
		public const int Move_Run = 19;

		public const int Ending_Init = 20;
		public const int Ending_Run = 21;
	}
	
	#endregion

	#region StepMain

	/// <summary>
	/// Normal play. Time runs at scale 1, keys and transition flags are polled every frame, and
	/// clicks on the weapon and camera buttons are routed here.
	/// </summary>
	public static class STEP_NOMAL
	{
		/// <summary>
		/// While playing, only the weapon-change and camera-mode buttons take clicks.
		/// </summary>
		public static void Draw()
		{
			Ins.ClearFlage();

			GDTManager.Ins.Hitflag(GDTID.Special, true);
			GDTManager.Ins.Hitflag(GDTID.Cameramode, true);
		}

		/// <summary>
		/// Clips the mouse, sets the normal camera, clears the camera-mode flag, restarts mouse
		/// updates and puts the player in play state. It then advances to Run and calls it once in
		/// the same frame.
		/// </summary>
		public static void Init()
		{
			MouseClipping.Ins.UseClipping();

			Camera_Angle.Ins.Camera_Mode = Camera_Angle.Mode.Nomal;

			Draw();

			// Undoes the freeze that Run applies on leaving this step, and that dialogue Init also
			// applies, so play resumes at normal speed.
			Time.timeScale = 1;


			STEP_CameraMode.DataInit();

			FixedUpdateMouse.Play();


			Player.Ins.STEP_Nomal();

			SceneManager.Next();
			Run();
		}


		public static void Run()
		{
			// Keyboard shortcuts: R retries through the same ReTry path as the pause menu, and C
			// swaps the weapon.
			if(Input.GetKeyDown("r"))
			{
				SceneManager.ReadySceneMove(LoadLevelID.ReTry);
			}
			
			if(Input.GetKeyDown("c"))
			{
				Weapon.Change();
			}


			UNITY_EDITOR_DEBUG.GameClear();	


			// Once a transition has been requested, game time freezes and player and mouse updates
			// stop, so the world holds still while the next step is active.
			if (NOMAL_STEP_Change() )
			{
				Time.timeScale = 0;

				Player.Ins.STEP_Other();

				FixedUpdateMouse.Stop();
			}
			

			// Counts down and hides the GO banner, which STEP_Start leaves visible when it hands
			// over to this step.
			STEP_Start.Show();

			// Stage time advances on each frame of normal play.
			SaveData.StageTimeCount();
		}

		/// <summary>
		/// Checks transitions in priority order and stops at the first one that fires: game over,
		/// goal, warp, dialogue, camera mode, pause. If HP hit 0 on the same frame the goal was
		/// reached, both flags are set and game over wins. PlayerStatus.Run only runs on frames
		/// with no transition.
		/// </summary>
		private static bool NOMAL_STEP_Change()
		{
			if(GameOverMove())
			{
				return true;
			}

			if(GOALMove())
			{
				return true;
			}

			if(WarpMove())
			{
				return true;
			}
			
			if(CommnicationMove())
			{
				return true;
			}

			if(CameraMove())
			{
				return true;
			}

			if(PauseMove())
			{
				return true;
			}

			PlayerStatus.Run();

			return false;
		}

		private static bool GameOverMove()
		{
			// The flag is set by HP_Draw at 0 HP or by CallGameOver. It is cleared only when
			// STEP_GameOver.Init calls DataInit.
			if(  STEP_GameOver.Flag )
			{
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.fall);
				SceneManager.Change(Game_Main.STEP.Init_GAMEOVER);
				return true;
			}
			return false;
		}

		private static bool GOALMove()
		{
			// Set by CallGoal and cleared by STEP_Goal.DataInit when the goal step starts.
			if(STEP_Goal.Flag)
			{
				SceneManager.Change(Game_Main.STEP.Init_GOAL);
				return true;
			}
			return false;
		}

		private static bool WarpMove()
		{
			// Set by CallWarp and cleared at the start of STEP_Warp.Init.
			if(STEP_Warp.Flag)
			{
				SceneManager.Change(Game_Main.STEP.Init_Warp);
				return true;
			}
			return false;
		}

		private static bool CommnicationMove()
		{
			// Set by CallCommnication and cleared by DataInit in the dialogue step's Init.
			if(STEP_Commnication.Flag)
			{
				SceneManager.Change(Game_Main.STEP.Init_COMMUNICATION);
				return true;
			}
			return false;
		}

		private static bool CameraMove()
		{
			// Triggered by the OSChange camera input or by the camera button's Flag. Before camera
			// mode begins, throughIn routes through Move_Init so the panel can slide in.
			if(OSChange.Camera() || STEP_CameraMode.Flag)
			{
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				SceneManager.throughIn(Game_Main.STEP.Init_CameraMode,Game_Main.STEP.Move_Init);
				return true;
			}
			return false;
		}

		private static bool PauseMove()
		{
			if(OSChange.Pause())
			{
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.pause);
				SceneManager.Change(Game_Main.STEP.Init_PAUSE);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each helper returns true when the hit ID belongs to it, so any single hit is handled by
		/// one helper at most.
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			if (ChangeWeapoin(senddata))
			{
				return;
			}

			if (CameraModeFrag(senddata))
			{
				return;
			}
			

		}

		/// <summary>
		/// On DoSend.ON it swaps the weapon and stops FixedUpdateMouse. On DoSend.Define it starts
		/// FixedUpdateMouse again. The hit counts as consumed in both cases.
		/// </summary>
		private static bool ChangeWeapoin(ClickState.SendData senddata)
		{
			if (senddata.ID == GDTID.Special)
			{
				ClickState.OneDo(senddata.ID,senddata.now);
				if (ClickState.TrueChack( ClickState.DoSend.ON))
				{
					Weapon.Change();
					FixedUpdateMouse.Stop();
				}

				if (ClickState.TrueChack(ClickState.DoSend.Define))
				{
					FixedUpdateMouse.Play();
				}
				
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only raises STEP_CameraMode.Flag. The switch itself happens in CameraMove on the next
		/// Run.
		/// </summary>
		private static bool CameraModeFrag(ClickState.SendData senddata)
		{
			if(senddata.ID == GDTID.Cameramode)
			{
				ClickState.SelectOne(senddata.ID,senddata.now);

				if (ClickState.TrueChack( ClickState.DoSend.ON))
				{
					STEP_CameraMode.Flag = true;
					FixedUpdateMouse.Stop();
				}
				
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Camera mode switches the camera to Camera mode and shows a zoom slider (ZoomPanda) that
	/// writes PlayerStatus.Zoom. Both entering and leaving go through the Move step.
	/// </summary>
	public static class STEP_CameraMode
	{
		/// <summary>
		/// Slider state shared by SceneInit, Mouse_ScrollWheel and OptionDo. Its Rate is read from
		/// PlayerStatus.Zoom and written back to it.
		/// </summary>
		static GDTManager.OptionBar Zoom = new GDTManager.OptionBar();
		public static bool Flag = false;

		/// <summary>
		/// Replaces the slider object and seeds it from the stored zoom. Start calls this once per
		/// scene load.
		/// </summary>
		public static void SceneInit()
		{
			Zoom = new GDTManager.OptionBar();
			Zoom.Rate = PlayerStatus.Zoom;
			GDTManager.Ins.OptionBarInit(Zoom,GDTID.ZoomPanda);
		}


		/// <summary>
		/// Copies the current PlayerStatus.Zoom into the existing slider and lays it out again,
		/// without creating a new bar object.
		/// </summary>
		public static void Mouse_ScrollWheel()
		{
			Zoom.Rate = PlayerStatus.Zoom;

			GDTManager.Ins.OptionBarInit(Zoom,GDTID.ZoomPanda);
		}

		public static void Draw()
		{
			Ins.ClearFlage();
			GDTManager.Ins.Hitflag(GDTID.Cameramode,true);
			GDTManager.Ins.Hitflag(GDTID.ZoomPanda_Hit,true);
			GDTManager.Ins.Showflag(GDTID.ZoomPanda,true);
		}

		/// <summary>
		/// ゲーム開始前等にデータをリセット。
		/// </summary>
		public static void DataInit()
		{
			// The same Flag both enters camera mode (set in normal play) and leaves it (set by the
			// camera button here), so it is cleared on each switch.
			Flag = false;
		}

		public static void Init()
		{
			Draw();
			
			Camera_Angle.Ins.Camera_Mode = Camera_Angle.Mode.Camera;

			// Clears the flag that brought play here; otherwise Run would see it still set and
			// leave camera mode straight away.
			DataInit();

			SceneManager.Next();
			Run();
		}

		public static void Run()
		{
			// The same input works in both directions: OSChange.Camera or the button's Flag leaves
			// camera mode via the Move step.
			if(OSChange.Camera() || Flag)
			{
				DataInit();
				
				Camera_Angle.Ins.Camera_Mode = Camera_Angle.Mode.Nomal;

				SceneManager.throughIn(Game_Main.STEP.Init_NOMAL,Game_Main.STEP.Move_Init);
			}
			else if(SceneManager.SceanInput)
			{
				// While input is active, the selected slider follows the pointer every frame, not
				// only on hit events.
				OptionDo();
			}
		}

		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			// The camera button is checked first. Any other hit is treated as a press on the zoom
			// slider.
			if (CameraModeEndInput(senddata))
			{
				return;
			}

			// A press on ZoomPanda_Hit selects the slider and applies the drag at once. Release
			// (Define) sets the selection to -1, so OptionDo stops.
			ClickState.OneDo(senddata.ID,senddata.now);
			if (ClickState.TrueChack(ClickState.DoSend.ON))
			{
				if(senddata.ID == GDTID.ZoomPanda_Hit)
				{
					SceneManager.SelectTextureID = GDTID.ZoomPanda;
				}
				OptionDo();
			}
			if (ClickState.TrueChack(ClickState.DoSend.Define))
			{
				SceneManager.SelectTextureID = -1;
			}
		}

		/// <summary>
		/// SelectTextureID tracks the pressed camera button. ON sets it. OFF clears it only if it
		/// still points at this button. Define clears it and raises Flag, so the next Run leaves
		/// camera mode.
		/// </summary>
		private static bool CameraModeEndInput(ClickState.SendData senddata)
		{
			if(senddata.ID == GDTID.Cameramode)
			{
				ClickState.SelectOneNotOut(senddata.ID,senddata.now,senddata.SelectDownOut);

				if (ClickState.TrueChack(ClickState.DoSend.ON))
				{
					SceneManager.SelectTextureID = GDTID.Cameramode;
				}
				if (ClickState.TrueChack(ClickState.DoSend.OFF))
				{
					if (SceneManager.SelectTextureID == GDTID.Cameramode)
					{
						SceneManager.SelectTextureID = -1;
					}
				}

				if (ClickState.TrueChack(ClickState.DoSend.Define))
				{
					Flag = true;
					SceneManager.SelectTextureID = -1;
					SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.cancel);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Acts only while ZoomPanda is selected. It moves the bar, then stores the bar's Rate in
		/// PlayerStatus.Zoom so the zoom survives leaving this step.
		/// </summary>
		private static void OptionDo()
		{
			if(SceneManager.SelectTextureID == GDTID.ZoomPanda)
			{
				GDTManager.Ins.OptionBarDo(Zoom);
				PlayerStatus.Zoom = Zoom.Rate;
			}
		}
	}

	/// <summary>
	/// Pause menu: dims the screen, frees the mouse, shows a button set that depends on whether the
	/// scene is a world map, and pulses the hovered button.
	/// </summary>
	public static class STEP_Pause
	{
		const float SELECTSIZE = 1.2f;
		/// <summary>
		/// Phase of the hover pulse. It is reset to 0 when a different button becomes hovered, so
		/// each pulse starts at scale 1.
		/// </summary>
		static float selectscale;
		static float scale;
		/// <summary>
		/// Vertical offset given to the Title and Return buttons and their hit areas on world maps,
		/// where only those two are shown.
		/// </summary>
		const int ThisIsWorldMovePoint = -280;

		public static void Draw()
		{
			Ins.ClearFlage();

			GDTManager.Ins.Showflag(GDTID.PAUSE,true);

			// On world maps each image and its hit area move by the same offset, so clicks still
			// line up with the drawn button.
			if(SaveData.NowStage.ThisIsWorld)
			{
				GDTManager.Ins.Showflag(GDTID.BackToTitle,true);
				GDTManager.Ins.Showflag(GDTID.Return,true);

				GDTManager.Ins.Directmove(GDTID.BackToTitle,0,ThisIsWorldMovePoint);
				GDTManager.Ins.Directmove(GDTID.Return,0,ThisIsWorldMovePoint);

				GDTManager.Ins.Directmove(GDTID.BackToTitle_HIT,0,ThisIsWorldMovePoint);
				GDTManager.Ins.Directmove(GDTID.Return_HIT,0,ThisIsWorldMovePoint); 

				GDTManager.Ins.Hitflag(GDTID.BackToTitle_HIT,true);
				GDTManager.Ins.Hitflag(GDTID.Return_HIT,true);
			}
			else
			{
				GDTManager.Ins.Showflag(GDTID.BackToStageSelect,true);
				GDTManager.Ins.Showflag(GDTID.BackToTitle,true);
				GDTManager.Ins.Showflag(GDTID.ReTry,true);
				GDTManager.Ins.Showflag(GDTID.Return,true);
			
				GDTManager.Ins.Hitflag(GDTID.BackToStageSelect_HIT,true);
				GDTManager.Ins.Hitflag(GDTID.BackToTitle_HIT,true);
				GDTManager.Ins.Hitflag(GDTID.ReTry_HIT,true);
				GDTManager.Ins.Hitflag(GDTID.Return_HIT,true);

			}


		}

		/// <summary>
		/// ゲーム開始前等にデータをリセット。
		/// </summary>
		public static void DataInit()
		{
			selectscale = 0;
		}

		/// <summary>
		/// Runs with time already frozen by the normal step. Clipping is switched off, the camera
		/// is locked and the screen dims at 0.5 through FadeBack; End undoes the clipping and the
		/// dim.
		/// </summary>
		public static void Init()
		{
			MouseClipping.Ins.DoNotUseClipping();

			Camera_Angle.Ins.Camera_Mode = Camera_Angle.Mode.DoNotMove;

			Draw();
			DataInit();
			
			FadeBack.Ins.Input(0.5f);

			SceneManager.Next();
			Run();
		}

		/// <summary>
		/// Restores clipping, clears the dim and returns to Init_NOMAL, which also sets time scale
		/// back to 1.
		/// </summary>
		private static void End()
		{
			MouseClipping.Ins.UseClipping();
			FadeBack.Ins.Input(0);

			SceneManager.Change(Game_Main.STEP.Init_NOMAL);
		}

		public static void Run()
		{
			if (ChangeNomalFromPause())
			{
				End();
			}

			// Runs every frame, so the hovered button keeps pulsing even when no new hit event
			// arrives.
			SelectScaleEnter();
		}


		/// <summary>
		/// The phase grows by 6 per unit of _Time.deltaTime and is passed through
		/// math.ClampAngle360, then mapped to 1 + 0.1·sin. A phase of 0 gives scale 1, and a phase
		/// near 1.57 gives the peak of 1.1.
		/// </summary>
		static void SelectScale()
		{
			selectscale+=_Time.deltaTime * 6;
			
			selectscale = math.ClampAngle360(selectscale);

			scale = 1f + Mathf.Sin(selectscale)*0.1f;

		}
		/// <summary>
		/// Applies the pulse only to the image whose hit area is selected. Any other
		/// SelectTextureID, including -1, leaves every button as it is.
		/// </summary>
		static void SelectScaleEnter()
		{
			SelectScale();

			switch(SceneManager.SelectTextureID)
			{
				case GDTID.BackToStageSelect_HIT:
					GDTManager.Ins.BDScale(GDTID.BackToStageSelect,scale,scale,SceneManager.SelectTextureID);
				break;
				
				case GDTID.BackToTitle_HIT:
					GDTManager.Ins.BDScale(GDTID.BackToTitle,scale,scale,SceneManager.SelectTextureID);
				break;

				case GDTID.ReTry_HIT:
					GDTManager.Ins.BDScale(GDTID.ReTry,scale,scale,SceneManager.SelectTextureID);
				break;

				case GDTID.Return_HIT:
					GDTManager.Ins.BDScale(GDTID.Return,scale,scale,SceneManager.SelectTextureID);
				break;
			}

		}

		/// <summary>
		/// Sets the given button back to scale 1 and clears the selection, so the next hover starts
		/// fresh.
		/// </summary>
		static void SelectScaleExit(int i)
		{
			switch(i)
			{
				case GDTID.BackToStageSelect_HIT:
					GDTManager.Ins.BDScale(GDTID.BackToStageSelect,1,1,SceneManager.SelectTextureID);
				break;
				
				case GDTID.BackToTitle_HIT:
					GDTManager.Ins.BDScale(GDTID.BackToTitle,1,1,SceneManager.SelectTextureID);
				break;

				case GDTID.ReTry_HIT:
					GDTManager.Ins.BDScale(GDTID.ReTry,1,1,SceneManager.SelectTextureID);
				break;

				case GDTID.Return_HIT:
					GDTManager.Ins.BDScale(GDTID.Return,1,1,SceneManager.SelectTextureID);
				break;
			}
			SceneManager.SelectTextureID = -1;
		}

		/// <summary>
		/// ポーズからの帰還
		/// </summary>
		private static bool ChangeNomalFromPause()
		{
			// The same OSChange.Pause input that opened the menu closes it.
			if(OSChange.Pause())
			{
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.cancel);
				return true;
			}
			return false;
		}	

		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			// ImageHitStay reports ON while the pointer is over a button. When the hovered button
			// changes, the pulse phase restarts.
			ClickState.ImageHitStay(senddata.ID,senddata.now);
			if (ClickState.TrueChack(ClickState.DoSend.ON))
			{
				if (SceneManager.SelectTextureID !=senddata.ID)
				{
					selectscale = 0;
					SceneManager.SelectTextureID = senddata.ID;			
				}
				SelectScaleEnter();
			}

			// NomalSelect reports OFF when the pointer leaves, which shrinks the button back, and
			// Define on a completed click.
			ClickState.NomalSelect(senddata.ID,senddata.now);
			if (ClickState.TrueChack(ClickState.DoSend.OFF))
			{
				SelectScaleExit(senddata.ID);
			}
			// Every confirmed click plays the cancel sound. Return resumes play without loading a
			// level; the other buttons request a scene move.
			if (ClickState.TrueChack(ClickState.DoSend.Define))
			{
				switch(senddata.ID)
				{
					case GDTID.BackToStageSelect_HIT:
						//否定 ステージセレクトに戻ります。
						SceneManager.ReadySceneMove(LoadLevelID.BackToStageSelect);
						break;
					
					case GDTID.BackToTitle_HIT:
						SceneManager.ReadySceneMove(LoadLevelID.BackToTitle);
						break;

					case GDTID.ReTry_HIT:
						SceneManager.ReadySceneMove(LoadLevelID.ReTry);
						break;

					case GDTID.Return_HIT:
						Return(senddata.ID);
						break;
				}
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.cancel);
			}
		}

		/// <summary>
		/// Shrinks the button and clears the selection before End resumes normal play.
		/// </summary>
		public static void Return(int _ID)
		{
			SelectScaleExit(_ID);
			End();
		}
		

	}
	
	/// <summary>
	/// READY countdown. Once GoToNomalTime runs out, Run swaps READY for GO and hands over to
	/// normal play. Show, called from normal play, then hides GO after StartShowTime.
	/// </summary>
	public static class STEP_Start
	{
		private static float GoToNomalTime = 1;
		private static float StartShowTime = 1;
		/// <summary>
		/// True from the moment GO appears until Show hides it. Show does nothing while it is
		/// false.
		/// </summary>
		private static bool startshow;

		public static void Draw()
		{
			Ins.ClearFlage();
			GDTManager.Ins.Showflag(GDTID.READY,true);
			GDTManager.Ins.Showflag(GDTID.GO,false);
		}

		/// <summary>
		/// ゲーム開始前等にデータをリセット。
		/// </summary>
		private static void DataInit()
		{
			// Static fields keep their values across level reloads, so Init resets both timers on
			// every start.
			GoToNomalTime = 1;
			StartShowTime = 1;

			startshow = false;
		}

		public static void Init()
		{



			MouseClipping.Ins.UseClipping();
			FixedUpdateMouse.Stop();
			Camera_Angle.Ins.Camera_Mode = Camera_Angle.Mode.Nomal;
			Time.timeScale = 1;

			Draw();
			DataInit();

			// On boss stages, worlds 7 and 8 play the last-boss track and other worlds the
			// standard boss track. Other stages keep the music SoundSetting chose in Start.
			if (SaveData.NowStage.BossStage)
			{
				if(SaveData.NowStage.world == 7 || SaveData.NowStage.world == 8)
					{SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_lastboss);}
				else
					{SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_boss);}
			}
			
			Player.Ins.STEP_Other();
			SceneManager.Next();
			Run();
		}



		public static void Run()
		{

			GoToNomalTime -= _Time.deltaTime;
			// When the timer drops below 0, it plays the start sound (plus the stage call voice on
			// boss stages), swaps READY for GO, marks GO as shown and switches to normal play.
			if (GoToNomalTime < 0)
			{
				if(SaveData.NowStage.BossStage)
				{SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.stage);}
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.stagestart);
				
				GDTManager.Ins.Showflag(GDTID.READY,false);
				GDTManager.Ins.Showflag(GDTID.GO,true);
				startshow = true;

				SceneManager.Change(STEP.Init_NOMAL);
			}
		}

		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			
			
		}

		/// <summary>
		/// Hides GO when its timer runs out or on a left mouse release, whichever comes first.
		/// </summary>
		public static void Show()
		{
			if(startshow)
			{
				StartShowTime -= _Time.deltaTime;
				if (StartShowTime < 0)
				{
					startshow = false;
					GDTManager.Ins.Showflag(GDTID.GO,false);
				}

				if(Input.GetMouseButtonUp(0))
				{
					startshow = false;
					GDTManager.Ins.Showflag(GDTID.GO,false);
				}
			}
		}

	}
	
	/// <summary>
	/// Shows the stage-clear banner for GoToGradeTime before switching to the grade screen.
	/// </summary>
	public static class STEP_Goal
	{
		/// <summary>
		/// Set by CallGoal and read by normal play. DataInit clears it and restores the timer to 2
		/// when this step starts.
		/// </summary>
		public static bool Flag;
		private static float GoToGradeTime = 2;
		
		
		public static void Draw()
		{
			Ins.ClearFlage();
			GDTManager.Ins.Showflag(GDTID.STAGECLECR,true);
		}

		/// <summary>
		/// ゲーム開始前等にデータをリセット。
		/// </summary>
		public static void DataInit()
		{
			Flag = false;
			GoToGradeTime = 2;
		}

		public static void Init()
		{

			Draw();
			DataInit();

			SceneManager.Next();
			Run();
		}

		public static void Run()
		{

			GoToGradeTime -= _Time.deltaTime;
			if (GoToGradeTime < 0)
			{
				SceneManager.Change(STEP.Init_GRADE);
			}

		}

		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			
			
		}
	}	
	
	/// <summary>
	/// Result screen: shows world, stage, rank, optional medal and numeric results, and waits for a
	/// click before returning to stage select.
	/// </summary>
	public static class STEP_GRADE
	{
		static Rect TextPoint;

		public static void Draw()
		{
			Ins.ClearFlage();
			
			GDTManager.Ins.Showflag(GDTID.GRADE_ClearRank,true);
			GDTManager.Ins.Showflag(GDTID.GRADE_StageResult,true);

			GDTManager.Ins.Showflag(GDTID.StageInfo_WorldName,true);
			GDTManager.Ins.Showflag(GDTID.StageInfo_StageNumber,true);
			
			// World and stage are 1-based but frame indices are 0-based, so world 3 stage 2
			// selects frames 2 and 1.
			GDTManager.Ins.animation_NumberChange(GDTID.StageInfo_WorldName,SaveData.NowStage.world - 1);
			GDTManager.Ins.animation_NumberChange(GDTID.StageInfo_StageNumber,SaveData.NowStage.stage - 1);

			// The rank value is used directly as the frame index.
			GDTManager.Ins.animation_NumberChange(GDTID.GRADE_ClearRank,SaveData.PlayingStageData.Rank);




			// When the secret medal was collected, the medal image appears and the star sound
			// plays.
			if(SecretPass.GetSecretMedaru == true)
			{
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.getstar);

				GDTManager.Ins.Showflag(GDTID.MEDARU,true);
			}



		}

		/// <summary>
		/// Loads the stage-clear image set and runs SaveData.StageResult before Draw, which reads
		/// PlayingStageData.Rank. The screen dims at 0.5 and the clear voice plays.
		/// </summary>
		public static void Init()
		{
			MouseClipping.Ins.DoNotUseClipping();
			GDTImageData.Ins.RoadFile(GDTImageData.NameID.stageclear);
			SaveData.StageResult();

			Draw();

			FadeBack.Ins.Input(0.5f);

			SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.clear);

			SceneManager.Next();
			Run();
		}

		public static void Run()
		{
			// No timer: the screen stays until a left click. The click saves, prepares the
			// boss-clear and trial event texts, and requests the move to stage select.
			if(Input.GetMouseButtonDown(0))
			{
				MouseClipping.Ins.UseClipping();

				SaveData.WriteSaveData();

				TextData.BossClearEventTextSetting();
                TextData.ClearEventTrial_Version();
				

				SceneManager.ReadySceneMove(LoadLevelID.BackToStageSelect);
			}
		}

		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			
			
		}


		public static void TextGUI ()
		{
			// OnGUI calls this on every Repaint whatever the step, so it checks for GRADE itself.
			if (SceneManager.NowNumber == STEP.GRADE)
			{
				// Font size follows AspectFix.Scale and is truncated to an int, e.g. scale 0.5
				// gives 17 rather than 17.5.
				Ins.style.fontSize = (int)(AspectFix.Scale*35);

				TextPoint = GDTManager.Ins.GetSetpoint(GDTID.StageInfo_StageName);
				GUI.Label(TextPoint,StageSubData.Name(SaveData.NowStage.world,SaveData.NowStage.stage),Ins.style);


				GDTManager.Ins.NumberDraw (GDTID.StageInfo_Number,GDTID.GRADE_GetStar,SaveData.PlayingStageData.GetStar_And_Max);

				GDTManager.Ins.NumberDraw (GDTID.StageInfo_Number,GDTID.GRADE_DamagePoint,PlayerStatus.DamageString);
				GDTManager.Ins.NumberDraw (GDTID.StageInfo_Number,GDTID.GRADE_CountPoint,PlayerStatus.CountString);
				GDTManager.Ins.NumberDraw (GDTID.StageInfo_Number,GDTID.GRADE_Score,SaveData.PlayingStageData.Result);
				GDTManager.Ins.NumberDraw (GDTID.StageInfo_Number,GDTID.GRADE_Time,SaveData.PlayingStageData.TimeString);
			}
		}
	}	

	/// <summary>
	/// Dialogue. Time freezes, text lines advance on left click or fast-forward while the right
	/// button is held, and the step ends when TextData reports the end.
	/// </summary>
	public static class STEP_Commnication
	{
		/// <summary>
		/// Set when TextData.NextDo reports the last line. Run then calls End.
		/// </summary>
		public static bool Endflage = false;
		public static bool Flag = false;

		/// <summary>
		/// Timers for the right-button hold, set up with 0.5 and 0.005. Only when both Count calls
		/// return true does a line advance with NextDo(true).
		/// </summary>
		static Time_Do skip_time = new Time_Do();
		static Time_Do skip_next = new Time_Do();

		public static Color TextBarNomal =  new Color(1f,1f,1f,1f);
		public static Color TextBarBackGround =  new Color(1f,1f,1f,0.2f);

		static Rect TextPoint;

		public static void Draw()
		{

			Ins.ClearFlage();

			// The Normal layout shows the full bar set at offset 0. Tutorial shows only the bar,
			// offset by 80. BackGround uses the END_OP bar, offset by 530. TextBarWriteText always
			// gets the same offset, so the text lands inside the bar.
			switch (TextData.GetCommnicationID)
			{
				case TextData.CommnicationID.Nomal:
				GDTManager.Ins.Showflag(GDTID.TextBar,true);
				GDTManager.Ins.Showflag(GDTID.TextBarGround_Buttom,true);
				GDTManager.Ins.Showflag(GDTID.TextBarGround_waku,true);
				GDTManager.Ins.Showflag(GDTID.TextBarP1,true);
				GDTManager.Ins.Showflag(GDTID.TextBarP2,true);
				GDTManager.Ins.Showflag(GDTID.TextBarCheckP1,true);
				GDTManager.Ins.Showflag(GDTID.TextBarCheckP2,true);
				GDTManager.Ins.Showflag(GDTID.TextBarGround_Up,true);
				GDTManager.Ins.Directmove(GDTID.TextBar,0,0);
				GDTManager.Ins.Directmove(GDTID.TextBarWriteText,0,0);
				
				break;

				case TextData.CommnicationID.Tutorial :
				GDTManager.Ins.Showflag(GDTID.TextBar,true);
				GDTManager.Ins.Directmove(GDTID.TextBar,0,80);
				GDTManager.Ins.Directmove(GDTID.TextBarWriteText,0,80);
				break;

				case TextData.CommnicationID.BackGround: 
				GDTManager.Ins.Showflag(GDTID.TextBar_END_OP,true);
				GDTManager.Ins.Directmove(GDTID.TextBar_END_OP,0,530);
				GDTManager.Ins.Directmove(GDTID.TextBarWriteText,0,530);
				break;
					

			}
		}

		/// <summary>
		/// ゲーム開始前等にデータをリセット。
		/// </summary>
		public static void DataInit()
		{
			Flag = false;
			Endflage = false;
		}

		/// <summary>
		/// Freezes time, holds the player and camera, frees the mouse and dims the screen before
		/// loading the text.
		/// </summary>
		public static void Init()
		{
			TextData.AnimationFlage = false;

			MouseClipping.Ins.DoNotUseClipping();
			GDTImageData.Ins.RoadFile(GDTImageData.NameID.talkset);
			Time.timeScale = 0;

			Player.Ins.STEP_Other();
			FixedUpdateMouse.Stop();
			Camera_Angle.Ins.Camera_Mode = Camera_Angle.Mode.DoNotMove;

			Draw();
			DataInit();
			
			FadeBack.Ins.Input(0.5f);

			// The skip timers are set up again only when CallEventCounter is 1 or less. Otherwise
			// they keep their earlier settings, since they are static.
			if (TextData.CallEventCounter <= 1)
			{
				skip_time.Init(0.5f,false);
				skip_next.Init(0.005f,false);
			}

			TextData.Load();
			SceneManager.Next();
			Run();
		}

		public static void Run()
		{
			// Input is ignored until TextData.EndingFadeCondition allows it.
			if(TextData.EndingFadeCondition())
			{ 
				TextData.AnimationRun();

				// A left release advances one line, a held right button fast-forwards, and any
				// other frame restarts both timers so the next hold starts from zero.
				if (Input.GetMouseButtonUp (0))
				{
					if ( TextData.NextDo(false) == true)
					{
						Endflage = true;
					}

					skip_time.zero();
					skip_next.zero();
				}
				else if (Input.GetMouseButton (1))
				{
					if ( skip_time.Count (true,true ) && skip_next.Count(false,true))
					{
						if (TextData.NextDo(true))
						{
							Endflage = true;
						}
					}
				}
				else
				{
					skip_time.zero();
					skip_next.zero();
				}

				if (Endflage == true)
				{
					// When CallEventCounter is 0, End waits for a frame with neither mouse button
					// held or released, so the finishing click does not reach the next step.
					if(TextData.CallEventCounter == 0 )
					{
						if ( Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
						{

						}
						else
						{
							End();
						}
					}
					else
					{
						End();
					}
				}
			}
		}

		/// <summary>
		/// Stops the event voice. Clipping and the dim are restored only when
		/// TextData.COMMUNICATION_STEP_Next_Load returns true.
		/// </summary>
		public static void End()
		{
			SoundManager.Ins.EventVoiceStop();
			if ( TextData.COMMUNICATION_STEP_Next_Load())
			{
				MouseClipping.Ins.UseClipping();
				FadeBack.Ins.Input(0);
			}
		}

		/// <summary>
		/// Only raises the flag; CommnicationMove in normal play performs the switch.
		/// </summary>
		public static void CallCommnication()
		{
			Flag = true;
		}


		public static void TextGUI ()
		{
				// Draws three lines below the TextBarWriteText rectangle, each 1.9 font sizes
				// under the last. At scale 1 the font is 38, so the lines sit at y, y+72.2 and
				// y+144.4.
				TextData.ShowTextMake();

				Ins.style.fontSize = (int)(AspectFix.Scale*38);

				TextPoint = GDTManager.Ins.GetSetpoint(GDTID.TextBarWriteText);
				TextPoint.Set(TextPoint.x,TextPoint.y,TextPoint.width,TextPoint.height);
				GUI.Label(TextPoint,TextData.Arraytext(0),Ins.style);

				TextPoint.Set(TextPoint.x,TextPoint.y + Ins.style.fontSize*1.9f,TextPoint.width,TextPoint.height);
				GUI.Label(TextPoint,TextData.Arraytext(1),Ins.style);

				TextPoint.Set(TextPoint.x,TextPoint.y + Ins.style.fontSize*1.9f,TextPoint.width,TextPoint.height);
				GUI.Label(TextPoint,TextData.Arraytext(2),Ins.style);
		}

		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			
			
		}

	}	

	/// <summary>
	/// On a world map it retries at once. On a stage it shows the miss image for MissShowTime, or
	/// until a left click, and then retries.
	/// </summary>
	public static class STEP_GameOver
	{
		/// <summary>
		/// Starts at 1 in DataInit and counts down with _Time.deltaTime.
		/// </summary>
		private static float MissShowTime;
		public static bool Flag;


		public static void DataInit()
		{
			MissShowTime = 1;
			Flag = false;
		}

		public static void Init()
		{
			DataInit();

			if (!SaveData.NowStage.ThisIsWorld)
			{
				GDTManager.Ins.Showflag(GDTID.GameOverMiss,true);

				SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.miss);
			}
			
			SceneManager.Next();
			Run();
		}

		public static void Run()
		{
			if (SaveData.NowStage.ThisIsWorld)
			{
				SceneManager.ReadySceneMove(LoadLevelID.ReTry);
			}
			else
			{
				if (Input.GetMouseButtonUp(0))
				{
					// A left release cuts the wait to zero, so the else branch below runs in this
					// same frame.
					MissShowTime = 0;
				}
				if (MissShowTime > 0)
				{
					MissShowTime -= _Time.deltaTime;
				}
				else
				{
					GDTManager.Ins.Showflag(GDTID.GameOverMiss,false);
					SceneManager.ReadySceneMove(LoadLevelID.ReTry);
				}
			}

		}

		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			
			
		}
	}
	
	/// <summary>
	/// Warp either loads the target scene at once or, when StageInfo is set, shows a stage-info
	/// panel with Play and No buttons.
	/// </summary>
	public static class STEP_Warp
	{
		public static bool Flag;
		/// <summary>
		/// Chooses between the panel and an immediate load. DataInit clears it when STEP_Init runs
		/// at scene start.
		/// </summary>
		public static bool StageInfo;

		static Rect TextPoint;



		public static void DataInit()
		{
			StageInfo = false;
		}

		public static void Init()
		{
			// Clears the trigger first so the normal step does not enter warp again after
			// returning.
			Flag= false;

			SceneManager.Next();

			if(StageInfo)
			{
				MouseClipping.Ins.DoNotUseClipping();
				GDTImageData.Ins.RoadFile(GDTImageData.NameID.stageclear);

				FadeBack.Ins.Input(0.5f);

				Ins.ClearFlage();
				
				GDTManager.Ins.Showflag(GDTID.StageInfo_Ground,true);
				GDTManager.Ins.Showflag(GDTID.StageInfo_Rank,true);
				GDTManager.Ins.Showflag(GDTID.StageInfo_WorldName,true);
				GDTManager.Ins.Showflag(GDTID.StageInfo_StageNumber,true);

				GDTManager.Ins.Hitflag(GDTID.StageInfo_Play_Hit,true);
				GDTManager.Ins.Hitflag(GDTID.StageInfo_No_Hit,true);

				GDTManager.Ins.animation_NumberChange(GDTID.StageInfo_WorldName,SaveData.NowStage.world-1);
				GDTManager.Ins.animation_NumberChange(GDTID.StageInfo_StageNumber,SaveData.NowStage.stage - 1);
				
				// Rank, score and best time come from the saved record (GetSaveData), not from
				// this run's PlayingStageData as on the grade screen.
				GDTManager.Ins.animation_NumberChange(GDTID.StageInfo_Rank,SaveData.GetSaveData.Rank);

			}

			Run();
		}

		public static void Run()
		{
			// While the panel is up it waits for clicks; otherwise it clips the mouse and requests
			// the warp load on every call.
			if (StageInfo)
			{

			}
			else
			{
				MouseClipping.Ins.UseClipping();
				SceneManager.ReadySceneMove(LoadLevelID.Warp);
			}
		}


		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{
			ClickState.NomalSelect(senddata.ID,senddata.now);
			if (ClickState.TrueChack(ClickState.DoSend.Define))
			{
				// Play sets up the boss start event text, plays the decide sound and requests the
				// warp load.
				if (senddata.ID == GDTID.StageInfo_Play_Hit)
				{
					TextData.BossSteartEventTextSetting();

					SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
					
					SceneManager.ReadySceneMove(LoadLevelID.Warp);
				}

				// No sets NowStage.stage to 0, clears the dim and returns to normal play in the
				// current scene without loading a level.
				if (senddata.ID == GDTID.StageInfo_No_Hit)
				{
					//せかいのさいしょにとぶ。

					SaveData.NowStage.stage = 0;

					FadeBack.Ins.Input(0);

					SceneManager.Change(Game_Main.STEP.Init_NOMAL);

					SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.cancel);
				}

			}
			
			
		}

		public static void TextGUI ()
		{
			if (StageInfo)
			{
				// The font is 38 × AspectFix.Scale, truncated, the same size the dialogue text
				// uses.
				Ins.style.fontSize = (int)(AspectFix.Scale*38);

				TextPoint = GDTManager.Ins.GetSetpoint(GDTID.StageInfo_StageName);
				GUI.Label(TextPoint,StageSubData.Name(SaveData.NowStage.world,SaveData.NowStage.stage),Ins.style);


				GDTManager.Ins.NumberDraw (GDTID.StageInfo_Number,GDTID.StageInfo_GetStar,SaveData.GetSaveData.GetStar_And_Max);
				GDTManager.Ins.NumberDraw (GDTID.StageInfo_Number,GDTID.StageInfo_Score,SaveData.GetSaveData.Result);
				GDTManager.Ins.NumberDraw (GDTID.StageInfo_Number,GDTID.StageInfo_BestTime,SaveData.GetSaveData.TimeString);
			}
		}

	}
	
	/// <summary>
	/// Ending choice screen. Each shown image is also its own hit area, and a confirmed pick sets
	/// up the ending text and starts dialogue.
	/// </summary>
	public static class STEP_Ending
	{
		public static void Init()
		{
			Ins.ClearFlage();

			// A CallEventCounter of exactly 100 offers the YuYu and MilleFeuille pair; any other
			// value offers Mira and Other.
			if (TextData.CallEventCounter == 100)
			{
				GDTManager.Ins.Showflag(GDTID.EndingYuYu,true);
				GDTManager.Ins.Showflag(GDTID.EndingMilleFeuille,true);

				GDTManager.Ins.Hitflag(GDTID.EndingYuYu,true);
				GDTManager.Ins.Hitflag(GDTID.EndingMilleFeuille,true);
			}
			else
			{
				GDTManager.Ins.Showflag(GDTID.EndingMira,true);
				GDTManager.Ins.Hitflag(GDTID.EndingMira,true);

				GDTManager.Ins.Showflag(GDTID.EndingOther,true);
				GDTManager.Ins.Hitflag(GDTID.EndingOther,true);
			}




			SceneManager.Next();
			Run();
		}

		public static void Run()
		{

		}


		/// <summary>
		/// 当たり判定チェックされたさいのコード。
		/// </summary>
		public static void Search_Hit_Data(ClickState.SendData senddata)
		{

			ClickState.NomalSelect(senddata.ID,senddata.now);
			if (ClickState.TrueChack(ClickState.DoSend.Define))
			{
				// The text name is built from TextData.Scene[9] plus one TextData.Number entry.
				// Picking Other sets CallEventCounter to 100, so the next time this step starts it
				// offers the YuYu and MilleFeuille pair.
				switch (senddata.ID)
				{

					case GDTID.EndingMira:
						TextData.SeceltEndingNumber = 1;
						TextData.TextName = TextData.Scene[9] + TextData.Number[7];
						break;
					
					case GDTID.EndingOther:
						TextData.TextName = TextData.Scene[9] + TextData.Number[4];
						TextData.CallEventCounter = 100;
						break;

					case GDTID.EndingYuYu:
						TextData.SeceltEndingNumber = 2;
						TextData.TextName = TextData.Scene[9] + TextData.Number[9];
						TextData.CallEventCounter = 2;
						break;

					case GDTID.EndingMilleFeuille:
						TextData.SeceltEndingNumber = 3;
						TextData.TextName = TextData.Scene[9] + TextData.Number[5];
						TextData.CallEventCounter = 2;
						break;
				}
				SceneManager.Change(STEP.Init_COMMUNICATION);
			}	
		}
	}
	#endregion

	/// <summary>
	/// Shared by every TextGUI method, each of which sets fontSize before drawing.
	/// </summary>
	public GUIStyle style;

	protected static Game_Main instance;
	/// <summary>
	/// Looks up the scene's Game_Main once with FindObjectOfType and caches it. After a level load
	/// the old object compares equal to null under Unity's operator, so the lookup runs again. If
	/// none exists it logs an error and returns null.
	/// </summary>
	public static Game_Main Ins
	{
		get
		{
			if (instance == null)
			{
				instance = (Game_Main) FindObjectOfType(typeof(Game_Main));
				if (instance == null)
				{Debug.LogError("Player Instance Error");}
			}
			
			return instance;	
		}
	}

	public float GameOverLine = -10f;

	#region SceneManager

	/// <summary>
	/// Target chosen by StepNumberGet for Move_Init. It is static, so it keeps its value across
	/// scene loads.
	/// </summary>
	private static int STEPNumber;

	/// <summary>
	/// Clears the steps' static flags, since static state outlives level reloads. It then registers
	/// the step methods with SceneManager and picks the first step.
	/// </summary>
	void STEP_Init ()
	{
		

		STEP_CameraMode.DataInit();
		STEP_Commnication.DataInit();
		STEP_GameOver.DataInit();
		STEP_Pause.DataInit();
		STEP_Goal.DataInit();
		STEP_Warp.DataInit();


		// The order must match the STEP constants, with index 2n as a step's Init and 2n+1 as its
		// Run. For example, Init_PAUSE is 4, the fifth entry, STEP_Pause.Init.
		SceneManager.STEP[] STEP_Array = new SceneManager.STEP[]
		{
			STEP_NOMAL.Init,
			STEP_NOMAL.Run,

			STEP_CameraMode.Init,
			STEP_CameraMode.Run,

			STEP_Pause.Init,
			STEP_Pause.Run,

			STEP_Start.Init, 
			STEP_Start.Run,
			
			STEP_Goal.Init,
			STEP_Goal.Run,

			STEP_GRADE.Init,
			STEP_GRADE.Run,


			STEP_Commnication.Init,
			STEP_Commnication.Run,

			
			STEP_GameOver.Init,
			STEP_GameOver.Run,

			STEP_Warp.Init,
			STEP_Warp.Run,

			Move_Init,
			Move_Run,
			
			STEP_Ending.Init,
			STEP_Ending.Run,
		};

		// One hit handler for each Init/Run pair above, in the same order. The pause pair (steps 4
		// and 5) is the third entry here.
		SceneManager.STEP_SEARCH_HIT_DATA[] STEP_Array_Search_Hit_Data = new SceneManager.STEP_SEARCH_HIT_DATA[]
		{
			STEP_NOMAL.Search_Hit_Data,
			STEP_CameraMode.Search_Hit_Data,
			STEP_Pause.Search_Hit_Data,
			STEP_Start.Search_Hit_Data,
			STEP_Goal.Search_Hit_Data,
			STEP_GRADE.Search_Hit_Data,
			STEP_Commnication.Search_Hit_Data,
			STEP_GameOver.Search_Hit_Data,
			STEP_Warp.Search_Hit_Data,

			Move_Search_Hit_Data,
			STEP_Ending.Search_Hit_Data
		};


		// SceneMove is handed over as the callback for leaving the scene.
		SceneManager.Step_Array( STEP_Array, SceneMove, STEP_Array_Search_Hit_Data);

		InitSceneChange();
	}

	void InitSceneChange()
	{
		// Runs before CommnicationEventType is read below.
		TextData.WorldOpeningEventTextSetting();

		// Event type NULL means no opening dialogue. Stage 0 means a world map, which skips the READY
		// countdown.
		if (TextData.CommnicationEventType == TextData.EventTypeID.NULL)
		{
			if(SaveData.NowStage.stage == 0)
			{
				SceneManager.Change(STEP.Init_NOMAL);
			}
			else
			{
				SceneManager.Change(STEP.Init_START);		
			}
		}
		else
		{
			SceneManager.Change(STEP.Init_COMMUNICATION);
		}
	}

	void Start ()
	{
		// SceneManager.Init runs before STEP_Init registers steps into it, and the first step is
		// chosen inside STEP_Init. Music, mouse, camera slide, zoom slider, star count and stage
		// data are set up after that.
		MouseClipping.Ins.UseClipping();

		GDTImageData.Ins.Game_Main_Road();

		PlayerStatus.init();

		SceneManager.Init();

		STEP_Init();
		
		SoundSetting();

		FixedUpdateMouse.Stop();

		Time.timeScale = 1;

		GDTManager.Ins.animation_stop(GDTID.Chibimira);

		cameramode.SceneInit(CameraModeMOVE_POINT);
		cameramode.STEPInit();

		STEP_CameraMode.SceneInit();

		// Passes the 0-based world and stage, along with the number of scene objects tagged
		// ItemStar.
		StageSubData.StarCount ( 
			SaveData.NowStage.world_mainasu_1,
			SaveData.NowStage.stage_mainasu_1,
			GameObject.FindGameObjectsWithTag("ItemStar").Length);

		SaveData.StageInit();

		FallParticle.Ins.EffectChangeInit();
	}

	void Update()
	{
		// Updates the status bar each frame, then lets SceneManager run the current step.
		PlayerStatus.ShowBar_Draw_Run();

		SceneManager.Update();
	}

#endregion

	#region SceneMove 


	void SceneMove ()
	{
		// Time scale is global and may still be 0 after pause or dialogue, so it is reset before
		// any load. Play time is saved first.
		Time.timeScale = 1;
		
		SaveData.PlayTimeSave();


		switch (SceneManager.ScheneChangeDefine)
		{
			case LoadLevelID.BackToStageSelect:
				// SceneManager.WorldFalse loads the world scene.
				SceneManager.WorldFalse();
				//ステージセレクトへ戻る
				break;

			case LoadLevelID.ReTry:
				// Reloads the current level by name.
				Application.LoadLevel(Application.loadedLevelName);
				
				break;

			case LoadLevelID.BackToTitle:
				Application.LoadLevel("Title");

				break;

			case LoadLevelID.Warp:
				// Loads the scene named by NowStage.name.
				Application.LoadLevel(SaveData.NowStage.name);
				break;
		}
	}
#endregion

	#region ClickCheck
	/// <summary>
	/// 当たり判定チェックされたさいのコード。
	/// </summary>
	public void Search_Hit_Data(ClickState.SendData senddata)
	{
		// SceneManager holds the per-step handlers registered in STEP_Init.
		SceneManager.Search_Hit_Data(senddata);
	}
	#endregion

	#region GUI

	/// <summary>
	/// ゲーム上の見える表示。
	/// </summary>
	void OnGUI()
	{
		// A lower GUI depth draws on top, so this -507 layer sits over higher-depth GUI.
		GUI.depth = -507;

		// OnGUI runs several times per frame, and drawing only on Repaint puts each label up once.
		if(Event.current.type.Equals(EventType.Repaint))
		{

			//ポイント表示。
			if (SceneManager.NowNumber == STEP.NOMAL)
			{
				Player.Ins.DrawMousePoint();
			}

			if (SceneManager.NowNumber == STEP.COMMUNICATION)
			{
				STEP_Commnication.TextGUI();
			}

			if (SceneManager.NowNumber == STEP.Warp)
			{
				STEP_Warp.TextGUI();
			}

			// Called without a step check because it checks for GRADE itself.
			STEP_GRADE.TextGUI();
		}
		
	}
	#endregion

	#region HP

	public void HP_Draw(int hp)
	{
		// Switches on PlayerStatus.HP and lights that many icons from HP5 downward. At 0 it hides
		// them all and raises the game-over flag. Values outside 0 to 5 change nothing.
		switch (PlayerStatus.HP)
		{
			case 0:
				STEP_GameOver.Flag = true;

				GDTManager.Ins.Showflag(GDTID.HP5, false);
				GDTManager.Ins.Showflag(GDTID.HP4, false);
				GDTManager.Ins.Showflag(GDTID.HP3, false);
				GDTManager.Ins.Showflag(GDTID.HP2, false);
				GDTManager.Ins.Showflag(GDTID.HP1, false);
			break;

			case 1:
				GDTManager.Ins.Showflag(GDTID.HP5, true);
				GDTManager.Ins.Showflag(GDTID.HP4, false);
				GDTManager.Ins.Showflag(GDTID.HP3, false);
				GDTManager.Ins.Showflag(GDTID.HP2, false);
				GDTManager.Ins.Showflag(GDTID.HP1, false);
			break;

			case 2:
				GDTManager.Ins.Showflag(GDTID.HP5, true);
				GDTManager.Ins.Showflag(GDTID.HP4, true);
				GDTManager.Ins.Showflag(GDTID.HP3, false);
				GDTManager.Ins.Showflag(GDTID.HP2, false);
				GDTManager.Ins.Showflag(GDTID.HP1, false);
			break;

			case 3:
				GDTManager.Ins.Showflag(GDTID.HP5, true);
				GDTManager.Ins.Showflag(GDTID.HP4, true);
				GDTManager.Ins.Showflag(GDTID.HP3, true);
				GDTManager.Ins.Showflag(GDTID.HP2, false);
				GDTManager.Ins.Showflag(GDTID.HP1, false);
			break;

			case 4:
				GDTManager.Ins.Showflag(GDTID.HP5, true);
				GDTManager.Ins.Showflag(GDTID.HP4, true);
				GDTManager.Ins.Showflag(GDTID.HP3, true);
				GDTManager.Ins.Showflag(GDTID.HP2, true);
				GDTManager.Ins.Showflag(GDTID.HP1, false);
			break;

			case 5:
				GDTManager.Ins.Showflag(GDTID.HP5, true);
				GDTManager.Ins.Showflag(GDTID.HP4, true);
				GDTManager.Ins.Showflag(GDTID.HP3, true);
				GDTManager.Ins.Showflag(GDTID.HP2, true);
				GDTManager.Ins.Showflag(GDTID.HP1, true);
			break;
		}

	}

#endregion

	#region Clear

	/// <summary>
	/// These only raise flags. NOMAL_STEP_Change acts on them, so outside normal play nothing
	/// happens until it resumes.
	/// </summary>
	public void CallGoal()
	{
		STEP_Goal.Flag = true;
	}


	public void CallWarp()
	{
		STEP_Warp.Flag= true;
	}

	public void CallGameOver()
	{
		STEP_GameOver.Flag= true;
	}

	/// <summary>
	/// Every Draw starts from this state: all hit areas off and the listed overlays hidden. HP
	/// icons, GO, Chibimira and the ending backgrounds are not listed, so they keep whatever state
	/// they had.
	/// </summary>
	public void ClearFlage()
	{
		//ビットマップを非表示。
		GDTManager.Ins.HitAllfalse();

		GDTManager.Ins.Showflag(GDTID.GRADE_ClearRank,false);
		GDTManager.Ins.Showflag(GDTID.GRADE_StageResult,false);

		GDTManager.Ins.Showflag(GDTID.READY,false);

		GDTManager.Ins.Showflag(GDTID.PAUSE,false);		
		GDTManager.Ins.Showflag(GDTID.BackToStageSelect,false);		
		GDTManager.Ins.Showflag(GDTID.BackToTitle,false);		
		GDTManager.Ins.Showflag(GDTID.ReTry,false);		
		GDTManager.Ins.Showflag(GDTID.Return,false);		

		GDTManager.Ins.Showflag(GDTID.ZoomPanda,false);


		GDTManager.Ins.Showflag(GDTID.TextBar,false);
		GDTManager.Ins.Showflag(GDTID.TextBar_END_OP,false);
		GDTManager.Ins.Showflag(GDTID.TextBarGround_Up,false);
		GDTManager.Ins.Showflag(GDTID.TextBarGround_Buttom,false);
		GDTManager.Ins.Showflag(GDTID.TextBarGround_waku,false);
		GDTManager.Ins.Showflag(GDTID.TextBarP1,false);
		GDTManager.Ins.Showflag(GDTID.TextBarP2,false);
		GDTManager.Ins.Showflag(GDTID.TextBarCheckP1,false);
		GDTManager.Ins.Showflag(GDTID.TextBarCheckP2,false);


		GDTManager.Ins.Showflag(GDTID.Character_Name_MIRA,false);
		GDTManager.Ins.Showflag(GDTID.Character_Name_YURUYURU,false);
		GDTManager.Ins.Showflag(GDTID.Character_Name_MilleFeuille,false);
		GDTManager.Ins.Showflag(GDTID.Character_Name_MAZINN,false);
		GDTManager.Ins.Showflag(GDTID.Character_Name_ORIHIME,false);
		GDTManager.Ins.Showflag(GDTID.Character_Name_HATENA,false);

		GDTManager.Ins.Showflag(GDTID.Character_MIRA,false);
		GDTManager.Ins.Showflag(GDTID.Character_YURUYURU,false);
		GDTManager.Ins.Showflag(GDTID.Character_MilleFeuille,false);
		GDTManager.Ins.Showflag(GDTID.Character_MAZINN,false);
		GDTManager.Ins.Showflag(GDTID.Character_ORIHIME,false);
		GDTManager.Ins.Showflag(GDTID.Character_HATENA,false);

		GDTManager.Ins.Showflag(GDTID.STAGECLECR,false);


        GDTManager.Ins.Showflag(GDTID.StageInfo_Ground, false);	
		GDTManager.Ins.Showflag(GDTID.StageInfo_GetStar, false);	
		GDTManager.Ins.Showflag(GDTID.StageInfo_Score, false);	
		GDTManager.Ins.Showflag(GDTID.StageInfo_Rank, false);	
		GDTManager.Ins.Showflag(GDTID.StageInfo_BestTime, false);	
		GDTManager.Ins.Showflag(GDTID.StageInfo_WorldName, false);	
		GDTManager.Ins.Showflag(GDTID.StageInfo_StageNumber, false);	


		GDTManager.Ins.Showflag(GDTID.EndingMira, false);
		GDTManager.Ins.Showflag(GDTID.EndingYuYu, false);
		GDTManager.Ins.Showflag(GDTID.EndingMilleFeuille, false);
		GDTManager.Ins.Showflag(GDTID.EndingOther, false);
		

		GDTManager.Ins.Showflag(GDTID.Fukidasi_Togetoge,false);
		GDTManager.Ins.Showflag(GDTID.Fukidasi_Mokomoko,false);
		GDTManager.Ins.Showflag(GDTID.Fukidasi_ikari,false);
		GDTManager.Ins.Showflag(GDTID.Fukidasi_onpu,false);		
		GDTManager.Ins.Showflag(GDTID.Fukidasi_bikkuri,false);	
		GDTManager.Ins.Showflag(GDTID.Fukidasi_stop,false);	
		GDTManager.Ins.Showflag(GDTID.Fukidasi_switch,false);		
		GDTManager.Ins.Showflag(GDTID.Fukidasi_purasu1,false);	
		GDTManager.Ins.Showflag(GDTID.Fukidasi_pofu,false);	

		
		GDTManager.Ins.Showflag(GDTID.Fukidasi_WeapoinGet,false);	
		GDTManager.Ins.Showflag(GDTID.Fukidasi_WeapoinBreak,false);			
		GDTManager.Ins.Showflag(GDTID.Fukidasi_WeapoinChange,false);	
		
		GDTManager.Ins.Showflag(GDTID.MEDARU,false);	




	}
	
#endregion

	#region cameramode

	/// <summary>
	/// Given to cameramode.SceneInit in Start.
	/// </summary>
	public const float CameraModeMOVE_POINT = -117;

	/// <summary>
	/// Object that Move_Run repositions with the positions cameramode returns.
	/// </summary>
	public GameObject CameraMode;
	static ImageMove cameramode = new My.ImageMove();

	#endregion

	#region Move STEP

	void StepNumberGet()
	{
		// Going to camera mode, or back to normal from camera mode, both store CameraMode. Any
		// other pair leaves STEPNumber as it was.
		switch (SceneManager.MoveNumber)
		{
			case STEP.NOMAL :
				switch (SceneManager.BackNumber)
				{
					case STEP.CameraMode:
						STEPNumber = STEP.CameraMode;
						break;
					 default :
						break;
				}
				break;

			case STEP.CameraMode:
				STEPNumber = STEP.CameraMode;
				break;
			default:
				break;
		}
	}

	void Move_Init()
	{
		// Resets the slide and draws the camera-mode panel when needed. All hit areas are then
		// disabled so nothing can be clicked mid-slide.
		StepNumberGet();

		cameramode.STEPInit();

		switch (STEPNumber)
		{
			case STEP.CameraMode:
				STEP_CameraMode.Draw();

				break;

			default :
				break;
		}

		GDTManager.Ins.HitAllfalse();

		SceneManager.Next();
		Move_Run();
	}

	void Move_Run()
	{
		// Returning to normal takes Down positions and entering camera mode takes Up positions.
		// When ImageMove reports END, throughOut finishes the transition.
		switch (SceneManager.MoveNumber)
		{
			case STEP.NOMAL:
				switch (SceneManager.BackNumber)
				{
					case STEP.CameraMode:
						CameraMode.transform.position = cameramode.Down();
							
						if (cameramode.END)
						{
							SceneManager.throughOut();
						}
						break;
				}
				break;


			case STEP.CameraMode:
				CameraMode.transform.position = cameramode.Up();
						
				if (cameramode.END)
				{
					SceneManager.throughOut();
				}
				break;
		}
	}	

	private void Move_Search_Hit_Data(ClickState.SendData senddata)
	{
		
	}
	#endregion 
	
	#region SoundSetting 
	  /// <summary>
	  /// BGM IDs indexed [world - 1][stage - 1]: eight rows of seven entries. World 2 stage 7 reads
	  /// row 1, column 6.
	  /// </summary>
	  private int[][] StageSoundList = new int[][]{
            new int[] { 
                        6,7,
                        6,7,
                        6,7,
                        2 },
            new int[] { 
                        6,7,
                        6,7,
                        6,7,
                        2 },
            new int[] { 
                        6,7,
                        6,7,
                        6,7,
                        2 },
            new int[] { 
                        6,7,
                        6,7,
                        6,7,
                        2 },
            new int[] { 
                        6,7,
                        6,7,
                        6,7,
                        2 },
            new int[] { 
                        6,7,
                        6,7,
                        6,7,
                        2 },
            new int[] { 
                        6,7,
                        6,7,
                        6,7,
                        5 },
            new int[] { 
                        6,7,
                        6,7,
                        6,7,
                        5 }
        };


      public void SoundSetting()
      {
            // Stops any voice first. World maps choose by world number 0 to 8, ordinary stages
            // read the table, and boss stages get no track here because STEP_Start.Init plays
            // theirs.
            SoundManager.Ins.StopVoice();
            if (SaveData.NowStage.ThisIsWorld)
            {
                switch (SaveData.NowStage.world)
                {
                    case 0: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.opening); break;
                    case 1: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_heigen); break;
                    case 2: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_sea); break;
                    case 3: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_snow); break;
                    case 4: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_toy); break;
                    case 5: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_geer); break;
                    case 6: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_sky); break;
                    case 7: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_star); break;
                    case 8: SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.ending_vocal); break;

                }
            }
            else if (!SaveData.NowStage.BossStage)
            {
                SoundManager.Ins.PlayBGM(StageSoundList[SaveData.NowStage.world-1][SaveData.NowStage.stage-1]);
            }
      }
#endregion 
}
