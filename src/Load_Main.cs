/*
 * Owns the save-slot menu scene. It registers the four screens' Init/Run steps and click handlers
 * with SceneManager, performs the final scene change, and holds the helpers those screens share.
 * Each screen's Init calls one of the _Flage methods here, which first clears every hit area and
 * then enables only that screen's buttons and chooses its texts, so what is clickable matches the
 * current step. WorldShow and TextGUI draw each slot from SaveData.playdata, whose indices 0..2
 * match Dara1..Dara3 through GDTID_Change_SaveDaraNumber.
 */
using UnityEngine;

public class Load_Main : MonoBehaviour
{
	/// <summary>
	/// IDs of on-screen items, passed to GDTManager and ClickState. Buttons are 1..8, and each
	/// slot's display parts are numbered slot*100 + part, e.g. Dara2_PlayTime is 202.
	/// </summary>
	public class GDTID
	{
		
		public const int Dara1 = 1;
		public const int Dara2 = 2;
		public const int Dara3 = 3;
		public const int Copy = 4;
		public const int Delete = 5;
		public const int Back = 6;
		public const int YesButton = 7;
		public const int NoButton = 8;
		
		public const int Dara1_Number = 101;
		public const int Dara1_PlayTime = 102;
		public const int Dara1_NoData = 103;
		public const int Dara1_World = 104;
		public const int Dara1_WorldName = 105;
		
		public const int Dara2_Number = 201;
		public const int Dara2_PlayTime = 202;
		public const int Dara2_NoData = 203;
		public const int Dara2_World = 204;
		public const int Dara2_WorldName = 205;
		
		public const int Dara3_Number = 301;
		public const int Dara3_PlayTime = 302;
		public const int Dara3_NoData = 303;
		public const int Dara3_World = 304;
		public const int Dara3_WorldName = 305;
		
		public const int FocusData = 400;
		public const int FocusOther = 401;
		public const int FocusYesNo = 402;
		
		public const int Text = 403;
		public const int YesNO = 404;
		
		public const int YesNOText = 500;
	}
	
	/// <summary>
	/// Step numbers for SceneManager. Each screen has its Init at an even number and its Run at the
	/// next one, matching the order of stepAry in STEP_Init.
	/// </summary>
	public class STEP
	{
	
		public const int Load_Init = 0;
		public const int Load_Run = 1;
		
		public const int Select_Init = 2;
		public const int Select_Run = 3;
		
		public const int Define_Init = 4;
		public const int Define_Run = 5;
		
		public const int PasteSelect_Init = 6;
		public const int PasteSelect_Run = 7;
	}
	
	/// <summary>
	/// Cache behind Ins, filled on first access.
	/// </summary>
	protected static Load_Main instance;
	/// <summary>
	/// Label style for the play times; its fontSize is overwritten on every repaint.
	/// </summary>
	public GUIStyle style;
	private Rect TextPoint;
	
	/// <summary>
	/// Scene objects whose positions the screens' FocusPointSet methods use as targets for the
	/// focus markers.
	/// </summary>
	public Transform Draw_Dara1, Draw_Dara2, Draw_Dara3, Draw_Copy, Draw_Delete, Draw_Back;
	public Transform Draw_Yes, Draw_No;
	
	/// <summary>
	/// Hides all three focus markers. The slot screens' FocusShow methods call it before showing
	/// the one marker they need.
	/// </summary>
	public static void FocusInit()
	{
		GDTManager.Ins.Showflag(GDTID.FocusOther, false);
		GDTManager.Ins.Showflag(GDTID.FocusYesNo, false);
		GDTManager.Ins.Showflag(GDTID.FocusData, false);
	}
	
	/// <summary>
	/// Resets the FadeBack input to 0 and turns off every hit area. The _Flage methods call it
	/// first, so buttons from the previous step stop responding.
	/// </summary>
	public static void ClearFlage()
	{
		FadeBack.Ins.Input(0);
		GDTManager.Ins.HitAllfalse();
		
	}
	/// <summary>
	/// On the first screen all six buttons are clickable, including slots that have no data.
	/// </summary>
	public static void Load_DataSelect_Flage()
	{
		ClearFlage();
		GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 3);
		GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.FocusData, 0);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNOText, false);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNO, false);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara1, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara2, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara3, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Copy, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Delete, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Back, true);
	}
	
	public static void CopyDataSelect_Flage()
	{
		ClearFlage();
		GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 0);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNOText, false);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNO, false);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara1, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara2, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara3, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Copy, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Back, true);
	}
	/// <summary>
	/// Sets the same hit areas as CopyDataSelect_Flage, but with Text at animation number 1.
	/// </summary>
	public static void CopyDefineSelect_Flage()
	{
		ClearFlage();
		GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 1);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNOText, false);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNO, false);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara1, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara2, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara3, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Copy, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Back, true);
	}
	public static void CopyDefine_Flage()
	{
		ClearFlage();
		GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 1);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNOText, false);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNO, false);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara1, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara2, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara3, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Copy, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Back, true);
	}
	
	/// <summary>
	/// Only slots whose DataMakeFlage is set become clickable, plus Back, and Copy and Delete stay
	/// off. With neither mode flag set, Text and FocusData keep their previous animation numbers.
	/// </summary>
	public static void Select_Flage()
	{
		ClearFlage();
		if(Load_DataLoad.DeleteFlage)
		{
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 2);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.FocusData, 1);
		}
		else if(Load_DataLoad.CopyFlage)
		{
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 0);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.FocusData, 2);
		}
		FocusInit();
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNOText, false);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNO, false);
		if(SaveData.playdata[0].DataMakeFlage)
			GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara1, true);
		if(SaveData.playdata[1].DataMakeFlage)
			GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara2, true);
		if(SaveData.playdata[2].DataMakeFlage)
			GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara3, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Back, true);
	}
	
	public static void Define_Flage()
	{
		ClearFlage();
		// ClearFlage has just set FadeBack to 0, so this call must come after it for 0.5 to stay.
		FadeBack.Ins.Input(0.5f);
		if(Load_DataLoad.DeleteFlage)
		{
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.YesNOText, 0);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.FocusData, 1);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 2);
		}
		else if(Load_DataLoad.CopyFlage)
		{
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.YesNOText, 1);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.FocusData, 2);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 1);
		}
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNOText, true);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNO, true);
		
		// Only Yes and No are enabled, so the slots behind the dialog do not react.
		GDTManager.Ins.Hitflag(Load_Main.GDTID.YesButton, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.NoButton, true);
	}
	
	public static void PasteSelect_Flage()
	{
		ClearFlage();
		GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Text, 1);
		GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.FocusData, 2);
		FocusInit();
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNOText, false);
		GDTManager.Ins.Showflag(Load_Main.GDTID.YesNO, false);
		
		// Every slot except the source stored in Load_Select.SaveDataNumber is enabled, empty ones
		// included. For example, a source of Dara2 leaves Dara1, Dara3 and Back clickable.
		if(Load_Select.SaveDataNumber != Load_Main.GDTID.Dara1)
			GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara1, true);
		if(Load_Select.SaveDataNumber != Load_Main.GDTID.Dara2)
			GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara2, true);
		if(Load_Select.SaveDataNumber != Load_Main.GDTID.Dara3)
			GDTManager.Ins.Hitflag(Load_Main.GDTID.Dara3, true);
		GDTManager.Ins.Hitflag(Load_Main.GDTID.Back, true);
	}
	
	
	/// <summary>
	/// Finds the Load_Main in the scene on first use and caches it. If there is none, it logs an
	/// error and returns null, so later calls search again.
	/// </summary>
	public static Load_Main Ins
	{
		get
		{
			if(instance == null)
			{
				instance = (Load_Main)FindObjectOfType(typeof(Load_Main));
				
				if (instance == null)
				{
					Debug.LogError("Player Instance Error");
				}
			}
			return instance;
		}
	}
	
	void Start()
	{
		MouseClipping.Ins.DoNotUseClipping();
		// SceneManager.Init runs before STEP_Init registers the steps and starts Load_Init.
		SceneManager.Init();
		SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.title);
		STEP_Init();
	}
	
	private void STEP_Init()
	{
		// Array positions equal the STEP values: 0 is Load_DataLoad.Init, 1 its Run, and so on up
		// to 7 for Load_PasteSelect.Run. Adding a step means renumbering STEP too. The click
		// handlers follow the same screen order.
		SceneManager.STEP[] stepAry = {
			Load_DataLoad.Init, Load_DataLoad.Run, 
			Load_Select.Init, Load_Select.Run,
			Load_Define.Init, Load_Define.Run,
			Load_PasteSelect.Init, Load_PasteSelect.Run};
		SceneManager.STEP_SEARCH_HIT_DATA[] searchStepAry = {
			Load_DataLoad.Search_Hit_Data, Load_Select.Search_Hit_Data,
			Load_Define.Search_Hit_Data, Load_PasteSelect.Search_Hit_Data};
		SceneManager.Step_Array(stepAry, SceneMove, searchStepAry);
		SceneManager.Change(STEP.Load_Init);
	}

	void Update()
	{
		SceneManager.Update();
	}
	
	/// <summary>
	/// Callback given to SceneManager; ScheneChangeDefine holds the ID passed to ReadySceneMove. A
	/// slot selects its SaveData entry and then loads the scene named by SaveData.NowStage, Back
	/// loads Title, and any other ID does nothing.
	/// </summary>
	void SceneMove()
	{
		switch(SceneManager.ScheneChangeDefine)
		{
		case Load_Main.GDTID.Dara1:
			SaveData.DataSelect(0);
			Application.LoadLevel(SaveData.NowStage.name);
			break;
		case Load_Main.GDTID.Dara2:
			SaveData.DataSelect(1);
			Application.LoadLevel(SaveData.NowStage.name);
			break;
		case Load_Main.GDTID.Dara3:
			SaveData.DataSelect(2);
			Application.LoadLevel(SaveData.NowStage.name);
			break;
		case Load_Main.GDTID.Back:
			Application.LoadLevel("Title");
			break;
		}
	}
	
	public void Search_Hit_Data(ClickState.SendData senddata)
	{
		SceneManager.Search_Hit_Data(senddata);
	}
	
	void OnGUI()
	{
		GUI.depth = -3;
		// OnGUI runs for several event types each frame, so the labels are drawn only on Repaint.
		// A depth of -3 puts them in front of OnGUI output that has a higher depth.
		if(Event.current.type.Equals(EventType.Repaint))
		{
			TextGUI();
		}
	}
	/// <summary>
	/// For each slot with saved data, shows the world image and name and sets the name's animation
	/// number from SaveData.WorldShow. A slot without data shows only the no-data image. Init,
	/// Delete and Copy call this so the display follows SaveData.
	/// </summary>
	public static void WorldShow()
	{
		if(SaveData.playdata[0].DataMakeFlage)
		{
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara1_World, true);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara1_WorldName, true);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara1_NoData, false);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Dara1_WorldName, SaveData.WorldShow(0));
		}
		else
		{
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara1_World, false);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara1_WorldName, false);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara1_NoData, true);
		}
		if(SaveData.playdata[1].DataMakeFlage)
		{
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara2_World, true);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara2_WorldName, true);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara2_NoData, false);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Dara2_WorldName, SaveData.WorldShow(1));
		}
		else
		{
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara2_World, false);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara2_WorldName, false);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara2_NoData, true);
		}
		if(SaveData.playdata[2].DataMakeFlage)
		{
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara3_World, true);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara3_WorldName, true);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara3_NoData, false);
			GDTManager.Ins.animation_NumberChange(Load_Main.GDTID.Dara3_WorldName, SaveData.WorldShow(2));
		}
		else
		{
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara3_World, false);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara3_WorldName, false);
			GDTManager.Ins.Showflag(Load_Main.GDTID.Dara3_NoData, true);
		}
	}
	
	public void TextGUI()
	{
		// The cast truncates, e.g. a Scale of 0.75 gives 28.5, which is drawn at 28. Play times
		// are drawn for all three slots whatever their DataMakeFlage.
		style.fontSize = (int)(AspectFix.Scale*38);
		TextPoint = GDTManager.Ins.GetSetpoint(Load_Main.GDTID.Dara1_PlayTime);
		GUI.Label(TextPoint, SaveData.playdata[0].PlayTimeShow, style);
		
		TextPoint = GDTManager.Ins.GetSetpoint(Load_Main.GDTID.Dara2_PlayTime);
		GUI.Label(TextPoint, SaveData.playdata[1].PlayTimeShow, style);
		
		TextPoint = GDTManager.Ins.GetSetpoint(Load_Main.GDTID.Dara3_PlayTime);
		GUI.Label(TextPoint, SaveData.playdata[2].PlayTimeShow, style);
	}
	
	/// <summary>
	/// Maps a slot button ID to a playdata index: Dara1 gives 0, Dara2 gives 1 and Dara3 gives 2.
	/// Any other value, such as Back, also gives 2.
	/// </summary>
	public static int GDTID_Change_SaveDaraNumber(int _SaveData)
	{
		switch(_SaveData)
		{
		case Load_Main.GDTID.Dara1:
			return 0;
		case Load_Main.GDTID.Dara2:
			return 1;
		case Load_Main.GDTID.Dara3:
			return 2;
		}
		return 2;
	}
}
