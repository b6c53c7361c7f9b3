/*
 * Drives the secrets page. There are five pages (SecretNumber 0 to 4), and each shows eight medal
 * graphics and eight medal texts from one row of SecretPass.SecretData. Eight focus lines choose
 * which hint text TextWrite returns for TitleMain to draw. Secret data is loaded on the first
 * entry after SceneInit, guarded by SecretRoad. Pressing a focus line moves the focus marker, and
 * the arrows change page with wraparound while showing a pressed frame. The result button returns
 * to the title, and the result hit area switches straight to the records page.
 */
using UnityEngine;

public class SecretShow
{
	/// <summary>
	/// Set once Init has loaded the secret data; only SceneInit clears it, so loading repeats only
	/// after the scene starts again.
	/// </summary>
	public static bool SecretRoad;
	/// <summary>
	/// SecretNumber is the zero-based page, and SecretSelect holds the GDTID of the chosen focus
	/// line.
	/// </summary>
	public static int SecretNumber,SecretSelect;
    public static Rect LineShow;

	public static void SceneInit()
	{
		SecretRoad = false;
		SecretNumber =0;
		// The first hint line is selected at start.
		SecretSelect = TitleMain.GDTID.focus1;
	}
	
	public static void Init()
	{
		// Loads only on the first entry; later entries keep the page and medal graphics as they
		// were left.
		if(!SecretRoad)
		{		
			SecretRoad = true;
			
			SecretPass.SecretChackRoad ();
			
			StateNumberChange ();
		}			
		
		TitleMain.SecretFlage ();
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
		// Focus lines are evaluated with ImageHitStay, and the arrows and buttons below use a
		// separate SelectOne evaluation, each followed by its own TrueChack tests.
		ClickState.ImageHitStay (senddata.ID, senddata.now);

		if(ClickState.TrueChack(ClickState.DoSend.ON)
		   && senddata.ID >= TitleMain.GDTID.focus1 && senddata.ID <=TitleMain.GDTID.focus8)
		{
			SecretSelect = senddata.ID;
			// The lines form two columns of four. With i = ID - focus1, x = 486 * (i / 4) and y =
			// 89 * (i % 4) using integer division. So focus6 (i = 5) moves the marker to (486,
			// 89), and focus4 (i = 3) moves it to (0, 267).
			GDTManager.Ins.Directmove(TitleMain.GDTID.Focus,486 * ((SecretSelect - TitleMain.GDTID.focus1)/4), 89 * ((SecretSelect - TitleMain.GDTID.focus1)%4));
		}
		
		ClickState.SelectOne (senddata.ID,senddata.now);
		
		if(ClickState.TrueChack(ClickState.DoSend.ON)
		   && senddata.ID == TitleMain.GDTID.Right)
		{
            GDTManager.Ins.animation_NumberChange(senddata.ID,1);
		}
		
		if(ClickState.TrueChack(ClickState.DoSend.OFF)
		   && senddata.ID == TitleMain.GDTID.Right)
		{
            GDTManager.Ins.animation_NumberChange(senddata.ID,0);
		}

		if(ClickState.TrueChack(ClickState.DoSend.ON)
           && senddata.ID == TitleMain.GDTID.Left)
		{
            GDTManager.Ins.animation_NumberChange(senddata.ID,1);
		}
		
		if(ClickState.TrueChack(ClickState.DoSend.OFF)
           && senddata.ID == TitleMain.GDTID.Left)
		{
            GDTManager.Ins.animation_NumberChange(senddata.ID,0);
		}
		
		if(ClickState.TrueChack(ClickState.DoSend.Define))
		{
			switch(senddata.ID)
			{
			case TitleMain.GDTID.Left:

				SecretNumber--;
				
				// Wraps from page 0 to page 4, the last of the five pages.
				if(SecretNumber < 0)
				{
					SecretNumber = 4;
				}

				StateNumberChange ();
				GDTManager.Ins.animation_NumberChange(senddata.ID,0);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.Right:
				SecretNumber++;
				// Five pages, 0 to 4; the page counter drawn by TitleMain also prints 5 as the
				// total.
				if(SecretNumber >= 5)
				{
					SecretNumber= 0;
				}

				StateNumberChange ();
                GDTManager.Ins.animation_NumberChange(senddata.ID,0);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.ResultButton:
                SceneManager.throughIn(TitleMain.STEP.Title_Init,TitleMain.STEP.Move_Init);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.Result_Change_Hit:
				// Change skips the slide steps, so the records page appears without moving panels.
				SceneManager.Change(TitleMain.STEP.ResultShow_Init);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			}
		}
	}
	
	public static void StateNumberChange()
	{
        // Each medal graphic and its text read the same column of the current SecretData row, so
        // both get the same frame.
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal1,SecretPass.SecretData[SecretNumber, 0]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal2,SecretPass.SecretData[SecretNumber, 1]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal3,SecretPass.SecretData[SecretNumber, 2]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal4,SecretPass.SecretData[SecretNumber, 3]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal5,SecretPass.SecretData[SecretNumber, 4]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal6,SecretPass.SecretData[SecretNumber, 5]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal7,SecretPass.SecretData[SecretNumber, 6]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal8,SecretPass.SecretData[SecretNumber, 7]);

        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal_text1,SecretPass.SecretData[SecretNumber, 0]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal_text2,SecretPass.SecretData[SecretNumber, 1]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal_text3,SecretPass.SecretData[SecretNumber, 2]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal_text4,SecretPass.SecretData[SecretNumber, 3]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal_text5,SecretPass.SecretData[SecretNumber, 4]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal_text6,SecretPass.SecretData[SecretNumber, 5]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal_text7,SecretPass.SecretData[SecretNumber, 6]);
        GDTManager.Ins.animation_NumberChange(TitleMain.GDTID.medal_text8,SecretPass.SecretData[SecretNumber, 7]);
	}

	public static string TextWrite
	{
		get
		{
			// The text depends on both the current page and the selected focus line.
			return SecretPass.TextWrite(SecretNumber,SecretSelect,TitleMain.GDTID.focus1);
		}
	}
}
