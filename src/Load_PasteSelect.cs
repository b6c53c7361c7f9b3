/*
 * Runs the step where, in copy mode, the destination slot is chosen after Load_Select has stored
 * the source. Picking an empty slot copies at once and returns to the first screen. Picking a slot
 * with data opens Load_Define for confirmation, and its Yes calls Copy here. Back returns to
 * Load_Init, which ends copy mode, while the cancel key returns to source selection.
 */
using UnityEngine;

public static class Load_PasteSelect
{
	/// <summary>
	/// Button ID (Dara1..Dara3) of the chosen destination, not a playdata index. Copy reads it, so
	/// Define must set it first.
	/// </summary>
	public static int PasteDataNumber;
	
	public static void Init()
	{
		Load_Main.PasteSelect_Flage();
		SceneManager.Next();
		Run();
	}
	
	public static void Run()
	{
		if(SceneManager.SceanInput)
		{
			ReturnSelect_Init();
		}
	}
	
	public static void ReturnSelect_Init()
	{
		if(My.OSChange.Cancel)
		{
			SceneManager.Change(Load_Main.STEP.Select_Init);
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.cancel);
		}
	}
	
	
	public static void Search_Hit_Data(ClickState.SendData senddata)
	{
		//クリックした時のテクスチャの光の処理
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
			// The decide sound plays on any Define, even for an ID the switch ignores.
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
		}
	}
	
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
	
	public static void Define(int _ID)
	{
		PasteDataNumber = _ID;
		// For example, with source Dara1 and destination Dara3, PasteDataNumber 3 maps to index 2.
		// If playdata[2] holds data, the confirm step opens; otherwise CopyData(0, 2) runs right
		// away.
		if(SaveData.playdata[Load_Main.GDTID_Change_SaveDaraNumber(PasteDataNumber)].DataMakeFlage)
		{
			SceneManager.Change(Load_Main.STEP.Define_Init);
		}
		else
		{
			Copy();
			SceneManager.Change(Load_Main.STEP.Load_Init);
		}
	}
	
	/// <summary>
	/// Converts both stored button IDs to indices, copies the source slot onto the destination, and
	/// then refreshes the slot images.
	/// </summary>
	public static void Copy()
	{
		SaveData.CopyData(Load_Main.GDTID_Change_SaveDaraNumber(Load_Select.SaveDataNumber),
			Load_Main.GDTID_Change_SaveDaraNumber(PasteDataNumber));
		Load_Main.WorldShow();
	}
}
