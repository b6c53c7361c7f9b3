/*
 * Hosts the title scene and serves as its step table. Start loads save data, registers the Title,
 * NewConfig, ResultShow, SecretShow and Move step functions with SceneManager, and initialises
 * every panel; after that, Update hands each frame to SceneManager. Panel changes go through
 * Move_Init and Move_Run. These slide four GameObjects using ImageMove helpers and set the hit and
 * show flags of the panel being entered or left. OnGUI draws the text of the results and secrets
 * pages over their graphics, including during slides. GDTID and STEP hold the ID constants shared
 * by all panels.
 */
using UnityEngine;
using My;

public class TitleMain : MonoBehaviour
{
	/// <summary>
	/// Graphic and hit area IDs, grouped by screen: 1 to 4 for the title, the 100 range for config,
	/// and the 200 range for results and secrets.
	/// </summary>
	public class GDTID
	{
		public const int Panda = 1, TOUCHtoSTART = 2, End = 3, GameTime = 4;
		public const int Option_Ground = 100, ConfigButton = 101, BGM = 102, BGM_Hit = 103, SE =104, SE_Hit = 105, Voice = 106, Voice_Hit = 107;
		public const int Result_Ground = 200, ResultButton = 201, Right = 202, Left = 203, TabResult = 204, TabSecret = 205, Tab = 206;
		public const int Table = 207, World = 208, WorldName = 209, Rank1 = 210, Rank2 = 211, Rank3 = 212, Rank4 = 213, Rank5 = 214, Rank6 = 215, Rank7 = 216;
		public const int LineText = 217, LinePlayCount = 218, LineClearCount = 219, LineScore = 220, LineTime = 221, Result_Change_Hit = 222, Secret_Change_Hit =223;
		public const int medal1 = 224, medal2 = 225, medal3 = 226, medal4 = 227, medal5 = 228, medal6 = 229, medal7 = 230, medal8 = 231;
		public const int medal_text1 = 232, medal_text2 = 233, medal_text3 = 234, medal_text4 = 235, medal_text5 = 236, medal_text6 = 237, medal_text7 = 238, medal_text8 = 239;
		public const int SecretTable = 240, Hint = 241, Page = 242,Focus = 243;
		public const int focus1 = 244 , focus2 = 245, focus3 = 246, focus4 = 247, focus5 = 248, focus6 = 249, focus7 = 250, focus8 = 251;
	}

	/// <summary>
	/// Step indices must equal each function's position in stepAry in STEP_Init; each Init step is
	/// even and is followed by its Run step.
	/// </summary>
	public class STEP
	{
		public const int Title_Init = 0, Title_Run = 1, Config_Init = 2, Config_Run = 3;
		public const int ResultShow_Init = 4, ResultShow_Run = 5, Move_Init = 6, Move_Run = 7;
		public const int SecretShow_Init = 8, SecretShow_Run = 9;
	}

	/// <summary>
	/// Offsets passed to ImageMove.SceneInit for the four sliding objects.
	/// </summary>
	public const float OptionMOVE_POINT = 460f;
	public const float ResultMOVE_POINT = 639f;
	public const float TitleENDMOVE_POINT = -500f;
	public const float GameTimeMOVE_POINT = -639f;

	public GUIStyle style;

    /// <summary>
    /// Scene objects whose positions Move_Run sets each frame during a slide.
    /// </summary>
    public GameObject Option,Result,TitleEND,GameTime;

    /// <summary>
    /// One motion helper per sliding object, paired by name with the GameObject fields above.
    /// </summary>
    static ImageMove
            option = new ImageMove(), result = new ImageMove(), titleEnd = new ImageMove(), gametime = new ImageMove();

    /// <summary>
    /// 0 makes the title's records button open the results page and 1 the secrets page.
    /// </summary>
    public static int ResultType;

    /// <summary>
    /// Run step of the panel that the current or latest slide concerns; StepNumberGet chooses it,
    /// and Move_Init and OnGUI read it.
    /// </summary>
    static int STEPNumber;

    //----
    public static void DrawClear()
	{
        GDTManager.Ins.HitAllfalse ();
		GDTManager.Ins.ShowAllfalse();
	}
	
	public static void ClearFlage()
	{
        // Every flag method calls this first, so each panel starts from all hits off and all
        // results and secrets graphics hidden before enabling its own set.
        GDTManager.Ins.HitAllfalse();

		GDTManager.Ins.Showflag (GDTID.medal1, false);
		GDTManager.Ins.Showflag (GDTID.medal2, false);
		GDTManager.Ins.Showflag (GDTID.medal3, false);
		GDTManager.Ins.Showflag (GDTID.medal4, false);
		GDTManager.Ins.Showflag (GDTID.medal5, false);
		GDTManager.Ins.Showflag (GDTID.medal6, false);
		GDTManager.Ins.Showflag (GDTID.medal7, false);
		GDTManager.Ins.Showflag (GDTID.medal8, false);
		
		GDTManager.Ins.Showflag (GDTID.medal_text1, false);
		GDTManager.Ins.Showflag (GDTID.medal_text2, false);
		GDTManager.Ins.Showflag (GDTID.medal_text3, false);
		GDTManager.Ins.Showflag (GDTID.medal_text4, false);
		GDTManager.Ins.Showflag (GDTID.medal_text5, false);
		GDTManager.Ins.Showflag (GDTID.medal_text6, false);
		GDTManager.Ins.Showflag (GDTID.medal_text7, false);
		GDTManager.Ins.Showflag (GDTID.medal_text8, false);
		
		GDTManager.Ins.Showflag (GDTID.SecretTable, false);
		
		GDTManager.Ins.Showflag (GDTID.Focus, false);
		
		GDTManager.Ins.Showflag (GDTID.Table, false);
		GDTManager.Ins.Showflag (GDTID.World, false);
		GDTManager.Ins.Showflag (GDTID.WorldName, false);
		GDTManager.Ins.Showflag (GDTID.Rank1, false);
		GDTManager.Ins.Showflag (GDTID.Rank2, false);
		GDTManager.Ins.Showflag (GDTID.Rank3, false);
		GDTManager.Ins.Showflag (GDTID.Rank4, false);
		GDTManager.Ins.Showflag (GDTID.Rank5, false);
		GDTManager.Ins.Showflag (GDTID.Rank6, false);
		GDTManager.Ins.Showflag (GDTID.Rank7, false);

        // Returns Tab to its base position; SecretFlage shifts it by -365.
        GDTManager.Ins.Directmove(TitleMain.GDTID.Tab,0, 0);
    }
	
	public static void TitleFlage()
	{
		ClearFlage ();
		
				
		GDTManager.Ins.Hitflag(GDTID.TOUCHtoSTART, true);
		GDTManager.Ins.Hitflag(GDTID.End, true);
		GDTManager.Ins.Hitflag(GDTID.ConfigButton, true);
		GDTManager.Ins.Hitflag(GDTID.ResultButton, true);
	}
	
	public static void OptionFlage()
	{
		ClearFlage ();

		GDTManager.Ins.Hitflag(GDTID.ConfigButton, true);
		GDTManager.Ins.Hitflag(GDTID.BGM_Hit, true);
		GDTManager.Ins.Hitflag(GDTID.SE_Hit, true);
		GDTManager.Ins.Hitflag(GDTID.Voice_Hit, true);
	}
	
	public static void ResultFlage()
	{
		ResultType = 0;

		ClearFlage ();

		GDTManager.Ins.Hitflag(GDTID.ResultButton, true);
		GDTManager.Ins.Hitflag(GDTID.Right, true);
		GDTManager.Ins.Hitflag(GDTID.Left, true);
		GDTManager.Ins.Hitflag(GDTID.Secret_Change_Hit, true);
		
		GDTManager.Ins.Showflag (GDTID.Table, true);
		GDTManager.Ins.Showflag (GDTID.World, true);
		GDTManager.Ins.Showflag (GDTID.WorldName, true);
		GDTManager.Ins.Showflag (GDTID.Rank1, true);
		GDTManager.Ins.Showflag (GDTID.Rank2, true);
		GDTManager.Ins.Showflag (GDTID.Rank3, true);
		GDTManager.Ins.Showflag (GDTID.Rank4, true);
		GDTManager.Ins.Showflag (GDTID.Rank5, true);
		GDTManager.Ins.Showflag (GDTID.Rank6, true);
		GDTManager.Ins.Showflag (GDTID.Rank7, true);
	}
	
	public static void SecretFlage()
	{
		ResultType = 1;

		ClearFlage ();
		
		
		GDTManager.Ins.Hitflag(GDTID.ResultButton, true);
		GDTManager.Ins.Hitflag(GDTID.Right, true);
		GDTManager.Ins.Hitflag(GDTID.Left, true);
		GDTManager.Ins.Hitflag(GDTID.Result_Change_Hit, true);
		GDTManager.Ins.Hitflag(GDTID.focus1, true);
		GDTManager.Ins.Hitflag(GDTID.focus2, true);
		GDTManager.Ins.Hitflag(GDTID.focus3, true);
		GDTManager.Ins.Hitflag(GDTID.focus4, true);
		GDTManager.Ins.Hitflag(GDTID.focus5, true);
		GDTManager.Ins.Hitflag(GDTID.focus6, true);
		GDTManager.Ins.Hitflag(GDTID.focus7, true);
		GDTManager.Ins.Hitflag(GDTID.focus8, true);

		GDTManager.Ins.Showflag (GDTID.medal1, true);
		GDTManager.Ins.Showflag (GDTID.medal2, true);
		GDTManager.Ins.Showflag (GDTID.medal3, true);
		GDTManager.Ins.Showflag (GDTID.medal4, true);
		GDTManager.Ins.Showflag (GDTID.medal5, true);
		GDTManager.Ins.Showflag (GDTID.medal6, true);
		GDTManager.Ins.Showflag (GDTID.medal7, true);
		GDTManager.Ins.Showflag (GDTID.medal8, true);
		
		GDTManager.Ins.Showflag (GDTID.medal_text1, true);
		GDTManager.Ins.Showflag (GDTID.medal_text2, true);
		GDTManager.Ins.Showflag (GDTID.medal_text3, true);
		GDTManager.Ins.Showflag (GDTID.medal_text4, true);
		GDTManager.Ins.Showflag (GDTID.medal_text5, true);
		GDTManager.Ins.Showflag (GDTID.medal_text6, true);
		GDTManager.Ins.Showflag (GDTID.medal_text7, true);
		GDTManager.Ins.Showflag (GDTID.medal_text8, true);
		
		GDTManager.Ins.Showflag (GDTID.SecretTable, true);
		
        GDTManager.Ins.Showflag(GDTID.Focus, true);

        GDTManager.Ins.Directmove(TitleMain.GDTID.Tab, -365f, 0);
	}
	
	//--システム部分--
	void Start()
	{
        // MouseClipping.Ins.DoNotUseClipping() is called first, before any other setup in Start.
        MouseClipping.Ins.DoNotUseClipping();

		Application.targetFrameRate = 60;

		SceneManager.Init ();
		// Loaded before the panels' SceneInit, because ResultShow.SceneInit reads high scores to
		// find OpenState.
		SaveData.ALLDataLoad();

		// Registers all steps and enters Title_Init.
		STEP_Init ();

		SoundManager.Ins.StopVoice();
		SoundManager.Ins.PlayVoice (SoundManager.ActCallNumber.titlecall);

		SoundManager.Ins.PlayBGM (SoundManager.BGM_ID.title);
		
		NewConfig.SceneInit();
		SecretShow.SceneInit();
		ResultShow.SceneInit();
		ResultType = 0;
		
		// Each helper gets its offset first, then STEPInit resets its motion.
		option.SceneInit (OptionMOVE_POINT);
		result.SceneInit (ResultMOVE_POINT);
		titleEnd.SceneInit (TitleENDMOVE_POINT);
        gametime.SceneInit(GameTimeMOVE_POINT);

        option.STEPInit ();
		result.STEPInit ();
		titleEnd.STEPInit ();
        gametime.STEPInit();
		
		// Fills the rank and medal graphics for page 0 so they are set before either page is first
		// shown.
		ResultShow.StateNumberChange ();
		SecretShow.StateNumberChange ();

        FadeFront.Ins.fadeSpeedInit();
	}
	
	void Update ()
	{
        UNITY_EDITOR_DEBUG.Title();

		SceneManager.Update ();
	}
	
	void SceneMove()
	{
		DrawClear ();

		// Loads the scene named Load; STEP_Init registers this as the scene-move step, apart from
		// the indexed steps.
		Application.LoadLevel ("Load");
	}
	
	/// <summary>
	/// Entry point for hit data; SceneManager passes it to the handler registered for the current
	/// screen.
	/// </summary>
	public void Search_Hit_Data(ClickState.SendData senddata)
	{
        SceneManager.Search_Hit_Data(senddata);
    }

	/// <summary>
	/// Array order is the step index, so entry n must match STEP's constant n (for example,
	/// Move_Init is 6). The hit data array has its own shorter order, one handler per screen.
	/// </summary>
	void STEP_Init()
	{
		//--ステップ情報--
		SceneManager.STEP[] stepAry = {new SceneManager.STEP(Title.Init),//0
									new SceneManager.STEP(Title.Run),//1
									new SceneManager.STEP(NewConfig.Init),//2
									new SceneManager.STEP(NewConfig.Run),//3
									new SceneManager.STEP(ResultShow.Init),//4
									new SceneManager.STEP(ResultShow.Run),//5
									new SceneManager.STEP(Move_Init),//6
									new SceneManager.STEP(Move_Run),//7
                                    new SceneManager.STEP(SecretShow.Init),//8
                                    new SceneManager.STEP(SecretShow.Run)};//9

		//--データセット情報--
		SceneManager.STEP_SEARCH_HIT_DATA[] STEP_SEARCH_DATA = {
                                            new SceneManager.STEP_SEARCH_HIT_DATA(Title.Search_Hit_Data),//0
                                            new SceneManager.STEP_SEARCH_HIT_DATA(NewConfig.Search_Hit_Data),//1
                                            new SceneManager.STEP_SEARCH_HIT_DATA(ResultShow.Search_Hit_Data),//2
                                            new SceneManager.STEP_SEARCH_HIT_DATA(Move_Search_Hit_Data),
                                            new SceneManager.STEP_SEARCH_HIT_DATA(SecretShow.Search_Hit_Data)};
                                            

		SceneManager.Step_Array (stepAry,new SceneManager.STEP(SceneMove),STEP_SEARCH_DATA);
		// Each panel Init, such as Title.Init, calls Next and then runs its first Run frame
		// itself.
		SceneManager.Change (TitleMain.STEP.Title_Init);
    }

	/// <summary>
	/// When returning to the title, the departing panel is taken from BackNumber; otherwise it
	/// comes from MoveNumber. Example: MoveNumber Title_Run with BackNumber Config_Run gives
	/// Config_Run. Any other combination leaves STEPNumber unchanged.
	/// </summary>
	void StepNumberGet()
	{
		switch(SceneManager.MoveNumber)
		{
		case STEP.Title_Run:
			switch(SceneManager.BackNumber)
			{
			case  STEP.Config_Run:
				STEPNumber = STEP.Config_Run;
				break;
			case STEP.ResultShow_Run:
				STEPNumber = STEP.ResultShow_Run;
				break;
			case STEP.SecretShow_Run:
				STEPNumber = STEP.SecretShow_Run;
				break;
			}
			break;
		case STEP.Config_Run:
			STEPNumber = STEP.Config_Run;
			break;
		case STEP.ResultShow_Run:
			STEPNumber = STEP.ResultShow_Run;
			break;
		case STEP.SecretShow_Run:
			STEPNumber = STEP.SecretShow_Run;
			break;
		}
	}

	void Move_Init()
	{
		StepNumberGet ();

		option.STEPInit ();
		result.STEPInit ();
		titleEnd.STEPInit ();
        gametime.STEPInit();

		// Applies the flags of the panel being entered or left, so its graphics stay visible while
		// it slides.
		switch(STEPNumber)
		{
		case STEP.Config_Run:
			OptionFlage();
			break;
		case STEP.ResultShow_Run:
			ResultFlage();
			break;
		case STEP.SecretShow_Run:
			SecretFlage();
			break;
		}
		
		// Then disables every hit area, including those just enabled, so nothing reacts during the
		// slide; the panels' Init methods call their flag methods again.
		GDTManager.Ins.HitAllfalse ();
		
		SceneManager.Next ();
		// Runs the first frame of the slide at once.
		Move_Run ();
	}
	
	/// <summary>
	/// Each frame positions the objects from their helpers. Entering a panel calls Up on it and
	/// Down on the title end object, and leaving reverses this. Completion is read from option.END
	/// for config and from result.END for both records pages, and then throughOut ends the move.
	/// </summary>
	void Move_Run()
    {
		switch(SceneManager.MoveNumber)
		{
		case STEP.Title_Run:
			switch(SceneManager.BackNumber)
			{
			case  STEP.Config_Run:
				Option.transform.position = option.Down();
				Result.transform.position = result.UnderUp();
				TitleEND.transform.position = titleEnd.Up();
					
				if(option.END)
				{
					SceneManager.throughOut ();
				}
				break;
			case STEP.ResultShow_Run:
				// Results and secrets share the Result object, so both cases move the same objects
				// in the same way.
				Result.transform.position  = result.Down();
				Option.transform.position = option.UnderUp();
				TitleEND.transform.position = titleEnd.Up();
				GameTime.transform.position = gametime.Down();
	
				if(result.END)
				{
					SceneManager.throughOut ();
				}
				break;
			case STEP.SecretShow_Run:
				Result.transform.position  = result.Down();
				Option.transform.position = option.UnderUp();
				TitleEND.transform.position = titleEnd.Up();
				GameTime.transform.position = gametime.Down();
				
				if(result.END)
				{
					SceneManager.throughOut ();
				}
				break;
			}
			break;
		// GameTime stays in place for the config panel; only the records pages move it.
		case STEP.Config_Run:
			Option.transform.position = option.Up();
			Result.transform.position = result.UnderDown();
			TitleEND.transform.position = titleEnd.Down();
				
			if(option.END)
			{
                SceneManager.throughOut();
            }
			break;
		case STEP.ResultShow_Run:
			Result.transform.position  = result.Up();
			Option.transform.position = option.UnderDown();
			TitleEND.transform.position = titleEnd.Down();
			GameTime.transform.position = gametime.Up();
			
			if(result.END)
			{
				SceneManager.throughOut ();
			}
			break;
		case STEP.SecretShow_Run:
			Result.transform.position  = result.Up();
			Option.transform.position = option.UnderDown();
			TitleEND.transform.position = titleEnd.Down();
			GameTime.transform.position = gametime.Up();
			
			if(result.END)
			{
				SceneManager.throughOut ();
			}
			break;
		}
	}

	/// <summary>
	/// Input is ignored while a slide runs.
	/// </summary>
	void Move_Search_Hit_Data (ClickState.SendData senddata)
	{
	}
	
	void OnGUI()
	{
		// A negative depth places this GUI in front of GUI drawn with higher depth values.
		GUI.depth = -505;
		
		// Labels are drawn only on Repaint; other OnGUI event passes draw nothing here.
		if (Event.current.type.Equals (EventType.Repaint)) {
			if(SceneManager.NowNumber == STEP.ResultShow_Run
			   ||SceneManager.NowNumber == STEP.ResultShow_Init)
			{
				ResultDraw ();
			}
			
			if(SceneManager.NowNumber == STEP.Move_Run
			   || SceneManager.NowNumber == STEP.Move_Init)
			{
				// During a slide, the page text follows STEPNumber, so it stays shown while the
				// panel moves in or out.
				if(STEPNumber == STEP.ResultShow_Run)
				{
					ResultDraw ();
				}
			}

            if (SceneManager.NowNumber == STEP.SecretShow_Run
               || SceneManager.NowNumber == STEP.SecretShow_Init)
            {
                SecretShowDraw();
            }

            if (SceneManager.NowNumber == STEP.Move_Run
               || SceneManager.NowNumber == STEP.Move_Init)
            {
				if(STEPNumber == STEP.SecretShow_Run)
				{
                    SecretShowDraw();
                }
            }


        }

	}
	
	void SecretShowDraw()
	{ 
		// The font size scales with AspectFix.Scale; for example, a scale of 0.5 gives (int)18.5 =
		// 18.
		style.fontSize = (int)(AspectFix.Scale * 37.0f);
		
		// SecretShow.LineShow is reused as a scratch rectangle for each label.
		SecretShow.LineShow =  GDTManager.Ins.GetSetpoint (GDTID.Hint);
		GUI.Label(SecretShow.LineShow , SecretShow.TextWrite,style);
		
		SecretShowPageShow();
		
		SecretShow.LineShow =  GDTManager.Ins.GetSetpoint (GDTID.GameTime);
		GUI.Label (SecretShow.LineShow,SaveData.PlayTimeShow,style);
		
	}
	
	void ResultDraw()
	{
        // Size 31 applies to the five columns. ResultShowPageShow then raises it to 37, which also
        // applies to the play time label drawn after it.
        style.fontSize = (int)(AspectFix.Scale * 31.0f);
				
		TextShow ();
		playcountShow ();
		clearcountShow ();
		resultShow ();
		TimeStringShow ();
		
		ResultShowPageShow ();
		
		SecretShow.LineShow =  GDTManager.Ins.GetSetpoint (GDTID.GameTime);
		GUI.Label (SecretShow.LineShow,SaveData.PlayTimeShow,style);
	}
	
	void TextShow()
	{	
		ResultShow.LineShow = GDTManager.Ins.GetSetpoint (GDTID.LineText);
		
		// Rows 1 to 7 match stages 1 to 7, and each label moves the rectangle down by 65 * Scale.
		// With Scale 1, the seventh row is 390 below the anchor. Every column re-reads its own
		// anchor, so offsets do not carry over between columns.
		for(int counter = 1 ; counter <8 ; counter++)
		{
			GUI.Label (ResultShow.LineShow, counter + " " + StageSubData.Name(ResultShow.StageStateNumber,counter), style);
			// Rect.Set on the static field changes that field in place, which moves the next row's
			// label.
			ResultShow.LineShow.Set(ResultShow.LineShow.xMin, ResultShow.LineShow.yMin + 65f * AspectFix.Scale, ResultShow.LineShow.width, ResultShow.LineShow.height);
		}
	}
	
	void playcountShow()
	{
		ResultShow.LineShow = GDTManager.Ins.GetSetpoint (GDTID.LinePlayCount);
		
		for(int counter = 1 ; counter <8 ; counter++)
		{
			int count = SaveData.HighScore.world[ResultShow.StageStateNumber].state[counter].playcount;
			// "{0, 4}" right-aligns the count in four characters, so 12 prints as two spaces
			// followed by 12.
			GUI.Label (ResultShow.LineShow,string.Format("{0, 4}",count), style);
			ResultShow.LineShow.Set(ResultShow.LineShow.xMin, ResultShow.LineShow.yMin + 65f * AspectFix.Scale, ResultShow.LineShow.width, ResultShow.LineShow.height);
		}
	}
	
	void clearcountShow()
	{
		ResultShow.LineShow = GDTManager.Ins.GetSetpoint (GDTID.LineClearCount);
		
		for(int counter = 1 ; counter <8 ; counter++)
		{
			int count = SaveData.HighScore.world[ResultShow.StageStateNumber].state[counter].clearcount;
			GUI.Label (ResultShow.LineShow,string.Format("{0, 4}",count), style);
			ResultShow.LineShow.Set(ResultShow.LineShow.xMin, ResultShow.LineShow.yMin + 65f * AspectFix.Scale, ResultShow.LineShow.width, ResultShow.LineShow.height);
		}
	}

	void resultShow()
	{
		ResultShow.LineShow = GDTManager.Ins.GetSetpoint (GDTID.LineScore);
		
		for(int counter = 1 ; counter <8 ; counter++)
		{
			GUI.Label (ResultShow.LineShow,SaveData.HighScore.world[ResultShow.StageStateNumber].state[counter].Result, style);
			ResultShow.LineShow.Set(ResultShow.LineShow.xMin, ResultShow.LineShow.yMin + 65f * AspectFix.Scale, ResultShow.LineShow.width, ResultShow.LineShow.height);
		}
	}
	
	void TimeStringShow()
	{
		ResultShow.LineShow = GDTManager.Ins.GetSetpoint (GDTID.LineTime);
		
		for(int counter = 1 ; counter <8 ; counter++)
		{
			GUI.Label (ResultShow.LineShow,SaveData.HighScore.world[ResultShow.StageStateNumber].state[counter].TimeString , style);
			ResultShow.LineShow.Set(ResultShow.LineShow.xMin, ResultShow.LineShow.yMin + 65f * AspectFix.Scale, ResultShow.LineShow.width, ResultShow.LineShow.height);
		}
	}
	
	void SecretShowPageShow()
	{
		style.fontSize = (int)(AspectFix.Scale * 37.0f);
		
		// Prints the one-based page and a fixed total of five; page 0 prints " 1", two spaces,
		// then " 5".
		GUI.Label (GDTManager.Ins.GetSetpoint (GDTID.Page),string.Format("{0, 2}", SecretShow.SecretNumber + 1) + "  " + string.Format("{0, 2}",5) ,style);
	}
	
	void ResultShowPageShow()
	{
		style.fontSize = (int)(AspectFix.Scale * 37.0f);
		
		// The total page count is OpenState + 1; with OpenState 3 and StateNumber 0, it prints "
		// 1", two spaces, then " 4".
		GUI.Label (GDTManager.Ins.GetSetpoint (GDTID.Page),string.Format("{0, 2}", ResultShow.StateNumber + 1) + "  " + string.Format("{0, 2}", ResultShow.OpenState + 1),style);
	}
}
