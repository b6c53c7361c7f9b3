/*
 * Drives the per-world records page. StateNumber is a zero-based page index, shown as world
 * StageStateNumber (one higher), and ranges from 0 to OpenState, the highest world with any clear.
 * The left and right arrows change page with wraparound, show a pressed frame while held, and
 * refresh the seven rank graphics and the world name frame. TitleMain draws the text columns from
 * StateNumber and LineShow. Cancel or the result button returns to the title, and the secret hit
 * area switches to the secrets page without a slide.
 */
using UnityEngine;

public class ResultShow
{
	public static int StateNumber;
    /// <summary>
    /// Scratch rectangle that TitleMain moves down row by row while drawing each column.
    /// </summary>
    public static Rect LineShow;
	public static int OpenState;
	
	public static int StageStateNumber
	{
		get
		{
			// Example: page 0 shows world 1 and page 3 shows world 4.
			return StateNumber + 1;
		}
	}
	
	public static void SceneInit()
	{
		// Reading OpenState here reads SaveData.HighScore, so save data must already be loaded.
		OpenState = GetOpenState;
		StateNumber = 0;
	}
	
	public static void Init()
	{
		// Recomputed on every entry so that newly cleared worlds add pages, while StateNumber
		// keeps the page from the last visit.
		OpenState = GetOpenState;
		
		TitleMain.ResultFlage();
		SceneManager.Next ();
		Run();
	}
	
	public static void Run()
	{
		if(SceneManager.SceanInput)
		{
			if(My.OSChange.Cancel == true)
			{
				SceneManager.throughIn(TitleMain.STEP.Title_Init,TitleMain.STEP.Move_Init);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
			}
		}
	}
	
	public static void Search_Hit_Data(ClickState.SendData senddata)
	{
        ClickState.SelectOne (senddata.ID, senddata.now);

        if (ClickState.TrueChack (ClickState.DoSend.ON)) {
			
			switch(senddata.ID)
			{
			case TitleMain.GDTID.Right:
                    GDTManager.Ins.animation_NumberChange(senddata.ID,1);
					break;
			case TitleMain.GDTID.Left:
                    GDTManager.Ins.animation_NumberChange(senddata.ID,1);
					break;
			}
		}
		
		if(ClickState.TrueChack(ClickState.DoSend.OFF))
		{
			switch(senddata.ID)
			{
			case TitleMain.GDTID.Right:
                    GDTManager.Ins.animation_NumberChange(senddata.ID,0);
					break;
			case TitleMain.GDTID.Left:
                    GDTManager.Ins.animation_NumberChange(senddata.ID,0);
					break;
			}
		}

        if (ClickState.TrueChack (ClickState.DoSend.Define)) {
		
			switch(senddata.ID)
			{
			case TitleMain.GDTID.Left:
				StateNumber--;
				
				// Wraps below zero to the last page: with OpenState 2, Left from page 0 goes to
				// page 2.
				if(StateNumber < 0)
				{
					StateNumber = OpenState;
				}
				
				StateNumberChange();
				GDTManager.Ins.animation_NumberChange(senddata.ID,0);
				// The world name graphic uses the zero-based page as its frame number.
				GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.WorldName,StateNumber);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.Right:
				StateNumber++;
				
				// Going past the last page wraps back to page 0.
				if(StateNumber > OpenState)
				{
					StateNumber= 0;
				}
				
				StateNumberChange();
				GDTManager.Ins.animation_NumberChange(senddata.ID,0);
				GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.WorldName,StateNumber);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.ResultButton:
				SceneManager.throughIn(TitleMain.STEP.Title_Init,TitleMain.STEP.Move_Init);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.Secret_Change_Hit:
				// Change skips the Move steps, so the switch to the secrets page has no panel
				// slide.
				SceneManager.Change(TitleMain.STEP.SecretShow_Init);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			}
		}
	}
	
	
	static int GetOpenState
	{
		get
		{
			// Scans down from world 7 and returns the first world with a clear, so the result is
			// the highest cleared world. It returns 0 if none of worlds 1 to 7 has a clear.
			// Example: clears in worlds 1 and 3 give 3, which allows pages 0 to 3, showing worlds
			// 1 to 4.
			for(int world = 7; world > 0 ;world--)
			{
                if(SaveData.HighScore.world[world].state[(int)StageState.CLEAR].clearcount > 0)
                {
					return world;
				}
			}
			
			return 0;
		}
	}
	
	public static void StateNumberChange()
	{
        // Sets Rank1 to Rank7 from stages 1 to 7 of the shown world; stage index 0 is not shown.
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.Rank1, SaveData.HighScore.world[StageStateNumber].state[1].Rank);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.Rank2, SaveData.HighScore.world[StageStateNumber].state[2].Rank);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.Rank3, SaveData.HighScore.world[StageStateNumber].state[3].Rank);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.Rank4, SaveData.HighScore.world[StageStateNumber].state[4].Rank);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.Rank5, SaveData.HighScore.world[StageStateNumber].state[5].Rank);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.Rank6, SaveData.HighScore.world[StageStateNumber].state[6].Rank);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.Rank7, SaveData.HighScore.world[StageStateNumber].state[7].Rank);
    }
}
