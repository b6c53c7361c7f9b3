/*
 * Runs the yes/no confirmation for a delete, or for a copy onto a slot that already holds data.
 * Yes hides the markers, performs the action chosen by Load_DataLoad's mode flags on the slot
 * stored in Load_Select.SaveDataNumber, and returns to the first screen. No goes back one step, to
 * Select for delete or PasteSelect for copy, while the cancel key always returns to Select.
 */
using UnityEngine;

public static class Load_Define
{
	public static void Init()
	{
		Load_Main.Define_Flage();
		SceneManager.Next();
		Run();
	}
	public static void Run()
	{
		if(SceneManager.SceanInput)
		{
			BackLoad_DeleteSelect();
		}
	}
	
	public static void BackLoad_DeleteSelect()
	{
		if(My.OSChange.Cancel)
		{
			SceneManager.Change(Load_Main.STEP.Select_Init);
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
			// This step only uses the yes/no marker, so only that one is hidden.
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusYesNo, false);
		}
		if(ClickState.TrueChack(ClickState.DoSend.Define))
		{
			switch(senddata.ID)
			{
			case Load_Main.GDTID.YesButton:
				Define();
				// With neither flag set, Yes only returns to Load_Init and No leaves the step
				// unchanged.
				if(Load_DataLoad.DeleteFlage)
				{
					Delete();
				}
				else if(Load_DataLoad.CopyFlage)
				{
					Load_PasteSelect.Copy();
				}
				// Returning to Load_Init also clears both mode flags through Load_DataLoad.Init.
				SceneManager.Change(Load_Main.STEP.Load_Init);
				break;
			case Load_Main.GDTID.NoButton:
				Define();
				if(Load_DataLoad.DeleteFlage)
				{
					SceneManager.Change(Load_Main.STEP.Select_Init);
				}
				else if(Load_DataLoad.CopyFlage)
				{
					SceneManager.Change(Load_Main.STEP.PasteSelect_Init);
				}
				break;
			}
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
		}
	}
	
	public static void FocusPointSet(int _ID)
	{
		// Unlike the slot screens, the marker is only moved here, and FocusShow hides and reshows
		// it.
		SceneManager.SelectTextureID = _ID;
		switch(_ID)
		{
		case Load_Main.GDTID.YesButton:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusYesNo,
		                          Load_Main.Ins.Draw_Yes.position.x,
		                          Load_Main.Ins.Draw_Yes.position.y);
			break;
		case Load_Main.GDTID.NoButton:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusYesNo,
		                          Load_Main.Ins.Draw_No.position.x,
		                          Load_Main.Ins.Draw_No.position.y);
			break;
		}
		
		FocusShow();
		
	}
	
	public static void FocusShow()
	{
		GDTManager.Ins.Showflag(Load_Main.GDTID.FocusYesNo, false);
		switch(SceneManager.SelectTextureID)
		{
		case Load_Main.GDTID.YesButton:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusYesNo, true);
			break;
		case Load_Main.GDTID.NoButton:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusYesNo, true);
			break;
		}
	}
	
	public static void Define()
	{
		Load_Main.FocusInit();
	}
	
	/// <summary>
	/// SaveDataNumber holds a button ID, not an index, so Dara1..Dara3 map to slots 0..2. Any other
	/// value deletes nothing, but the slot images are still refreshed.
	/// </summary>
	public static void Delete()
	{
		switch(Load_Select.SaveDataNumber)
		{
		case Load_Main.GDTID.Dara1:
			SaveData.DeleteData(0);
			break;
		case Load_Main.GDTID.Dara2:
			SaveData.DeleteData(1);
			break;
		case Load_Main.GDTID.Dara3:
			SaveData.DeleteData(2);
			break;
		}
		Load_Main.WorldShow();
	}
}
