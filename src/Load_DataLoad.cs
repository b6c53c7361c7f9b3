/*
 * Runs the first screen of the save-slot menu, where the three slots, Copy, Delete and Back are
 * clickable. Init clears the copy and delete mode flags, enables the buttons and refreshes the
 * slot images, and Run checks the cancel key whenever input is allowed. Clicks arrive through
 * Search_Hit_Data. A slot or Back queues a scene change that Load_Main.SceneMove carries out,
 * while Copy or Delete sets its mode flag and moves to the slot-picking step handled by
 * Load_Select.
 */
using UnityEngine;

public static class Load_DataLoad
{
	/// <summary>
	/// Set by the Delete button and cleared by Copy and by Init. Load_Select, Load_Define and
	/// Load_Main read it to pick texts and the next step. At most one of the two flags is true,
	/// because each button sets one and clears the other.
	/// </summary>
	public static bool DeleteFlage;
	public static bool CopyFlage;
	
	/// <summary>
	/// Because the flags are cleared here, coming back to this step from any other screen ends copy
	/// or delete mode.
	/// </summary>
	public static void Init()
	{
		DeleteFlage = false;
		CopyFlage = false;
		
		Load_Main.Load_DataSelect_Flage();
		Load_Main.WorldShow();
		SceneManager.Next();
		// Run is called at once, so the cancel key is checked in the same call that sets the
		// screen up.
		Run();
	}
	
	public static void Run()
	{
		if(SceneManager.SceanInput)
		{
			BackToTitle();
		}
	}
	
	public static void BackToTitle()
	{
		// Cancel here leaves the screen. With GDTID.Back, Load_Main.SceneMove later loads the
		// "Title" scene.
		if(My.OSChange.Cancel)
		{
			SceneManager.ReadySceneMove(Load_Main.GDTID.Back);
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.cancel);
		}
	}
	
	public static void Search_Hit_Data(ClickState.SendData senddata)
	{
		//クリックした時のテクスチャの光の処理
		ClickState.ImageHitStay(senddata.ID, senddata.now);
		// ON moves and shows a focus marker for the hovered item, and OFF hides the markers only
		// when SelectRangeImageOut reports the item was left.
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
				SceneMove(senddata.ID);
				break;
			case Load_Main.GDTID.Dara2:
				SceneMove(senddata.ID);
				break;
			case Load_Main.GDTID.Dara3:
				SceneMove(senddata.ID);
				break;
			case Load_Main.GDTID.Back:
				SceneMove(senddata.ID);
				break;
			case Load_Main.GDTID.Copy:
				// The flag must be set before the step changes, since Load_Main.Select_Flage, run
				// by Load_Select.Init, picks its texts from it.
				CopyFlage = true;
				DeleteFlage = false;
				GDTManager.Ins.Showflag(Load_Main.GDTID.FocusOther, false);
				SceneManager.Change(Load_Main.STEP.Select_Init);
				break;
			case Load_Main.GDTID.Delete:
				DeleteFlage = true;
				CopyFlage = false;
				GDTManager.Ins.Showflag(Load_Main.GDTID.FocusOther, false);
				SceneManager.Change(Load_Main.STEP.Select_Init);
				break;
			}
			// The decide sound plays on any Define, even for an ID the switch ignores.
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
		}
		
	}
	public static void FocusPointSet(int _ID)
	{
		
		// FocusData is first parked at (0, 0), so when Copy, Delete or Back is focused the slot
		// marker sits there rather than on the last slot.
		GDTManager.Ins.Directmove(Load_Main.GDTID.FocusData, 0, 0);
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
		case Load_Main.GDTID.Copy:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusOther,
		                          Load_Main.Ins.Draw_Copy.position.x,
		                          Load_Main.Ins.Draw_Copy.position.y);
			break;
		case Load_Main.GDTID.Delete:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusOther,
		                          Load_Main.Ins.Draw_Delete.position.x,
		                          Load_Main.Ins.Draw_Delete.position.y);
			break;
		case Load_Main.GDTID.Back:
			GDTManager.Ins.Directmove(Load_Main.GDTID.FocusOther,
		                          Load_Main.Ins.Draw_Back.position.x,
		                          Load_Main.Ins.Draw_Back.position.y);
			break;
		}
		
		FocusShow();
		
	}
	/// <summary>
	/// Hides all three markers, then shows only the one for SelectTextureID; an ID outside the
	/// switch leaves none visible.
	/// </summary>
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
		case Load_Main.GDTID.Copy:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusOther, true);
			break;
		case Load_Main.GDTID.Delete:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusOther, true);
			break;
		case Load_Main.GDTID.Back:
			GDTManager.Ins.Showflag(Load_Main.GDTID.FocusOther, true);
			break;
		}
	}
	
	public static void SceneMove(int _ID)
	{
		Load_Main.FocusInit();
		SceneManager.ReadySceneMove(_ID);
	}
	
}
