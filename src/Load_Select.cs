/*
 * Runs the step where, in delete or copy mode, the user picks the slot to act on; only slots with
 * saved data are clickable here. The chosen slot's button ID is stored for Load_Define and
 * Load_PasteSelect. The mode flags set on the first screen decide whether the next step is the
 * delete confirmation or the paste-slot choice. Both Back and the cancel key return to the first
 * screen, which clears the mode.
 */
using UnityEngine;

public static class Load_Select
{
	/// <summary>
	/// Holds Dara1..Dara3 as a button ID, not a playdata index. Load_DataLoad.Init does not clear
	/// it, so it keeps the last choice until Define overwrites it.
	/// </summary>
	public static int SaveDataNumber;
	
	public static void Init()
	{
		Load_Main.Select_Flage();
		SceneManager.Next();
		Run();
	}
	public static void Run()
	{
		if(SceneManager.SceanInput)
		{
			BackLoad_DataSelect();
		}
	}
	
	public static void BackLoad_DataSelect()
	{
		if(My.OSChange.Cancel)
		{
			SceneManager.Change(Load_Main.STEP.Load_Init);
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.cancel);
		}
	}
	
	public static void Search_Hit_Data(ClickState.SendData senddata)
	{
		ClickState.ImageHitStay(senddata.ID, senddata.now);
		if(ClickState.TrueChack(ClickState.DoSend.ON))
		{
			FocusPointSet(senddata.ID);
		}
		ClickState.NomalSelect(senddata.ID, senddata.now);
		if(ClickState.TrueChack(ClickState.DoSend.OFF)
			&& SceneManager.SelectRangeImageOut(senddata.ID))
		{
			Load_Main.FocusInit();
		}
		if(ClickState.TrueChack(ClickState.DoSend.Define))
		{
			switch(senddata.ID)
			{
			case Load_Main.GDTID.Dara1:
				Define(senddata.ID);
				break;
			case Load_Main.GDTID.Dara2:
				Define(senddata.ID);
				break;
			case Load_Main.GDTID.Dara3:
				Define(senddata.ID);
				break;
			case Load_Main.GDTID.Back:
				SceneManager.Change(Load_Main.STEP.Load_Init);
				break;
			}
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
		}
		
	}
	
	/// <summary>
	/// Slots move FocusData and Back moves FocusOther. The marker that is not moved keeps its old
	/// position, but FocusShow hides it.
	/// </summary>
	public static void FocusPointSet(int _ID)
	{
		SceneManager.SelectTextureID = _ID;
		switch(_ID)
		{
		case Load_Main.GDTID.Dara1:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusData,
		                          Load_Main.Ins.Draw_Dara1.position.x,
		                          Load_Main.Ins.Draw_Dara1.position.y);
			break;
		case Load_Main.GDTID.Dara2:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusData,
		                          Load_Main.Ins.Draw_Dara2.position.x,
		                          Load_Main.Ins.Draw_Dara2.position.y);
			break;
		case Load_Main.GDTID.Dara3:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusData,
		                          Load_Main.Ins.Draw_Dara3.position.x,
		                          Load_Main.Ins.Draw_Dara3.position.y);
			break;
		case Load_Main.GDTID.Back:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusOther,
		                          Load_Main.Ins.Draw_Back.position.x,
		                          Load_Main.Ins.Draw_Back.position.y);
			break;
		}
		
		FocusShow();
		
	}
	
	public static void FocusShow()
	{
		Load_Main.FocusInit();
		switch(SceneManager.SelectTextureID)
		{
		case Load_Main.GDTID.Dara1:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusData, true);
			break;
		case Load_Main.GDTID.Dara2:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusData, true);
			break;
		case Load_Main.GDTID.Dara3:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusData, true);
			break;
		case Load_Main.GDTID.Back:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusOther, true);
			break;
		}
	}
	
	/// <summary>
	/// With neither flag set, the ID is stored but the step stays the same.
	/// </summary>
	public static void Define(int _ID)
	{
		SaveDataNumber = _ID;
		if(Load_DataLoad.DeleteFlage)
		{
			SceneManager.Change(Load_Main.STEP.Define_Init);
		}
		else if(Load_DataLoad.CopyFlage)
		{
			SceneManager.Change(Load_Main.STEP.PasteSelect_Init);
		}
		
	}
	
}
