/*
 * Runs the sound settings panel, with three option bars for BGM, SE and voice volume. SceneInit
 * seeds the bars from SoundManager's current volumes. While a bar is selected, OptionDo runs it
 * each frame and copies its Rate back into the matching volume. Touch input selects a bar through
 * HIT_ON, plays a sample sound when the bar is confirmed, then clears the selection. Cancel or the
 * config button returns to the title and saves the sound data. SceneInit must run before the panel
 * is used, because it creates the bars that OptionDo reads.
 */
using UnityEngine;
using My;

public class NewConfig
{
	/// <summary>
	/// Index 0 is BGM, 1 is SE and 2 is Voice, and SceneInit, OptionDo and HIT_ON all rely on this
	/// order.
	/// </summary>
	static GDTManager.OptionBar[] Option = new GDTManager.OptionBar[3];

	public static void SceneInit()
	{
		Option [0] = new GDTManager.OptionBar ();
		Option [0].Rate = SoundManager.Ins.volume.BGM;
		// The second argument is the GDTID of the bar graphic, not the hit area beside it.
		GDTManager.Ins.OptionBarInit(Option[0],TitleMain.GDTID.BGM);
		
		Option [1] = new GDTManager.OptionBar ();
		Option [1].Rate = SoundManager.Ins.volume.SE;
		GDTManager.Ins.OptionBarInit(Option[1],TitleMain.GDTID.SE);
		
		Option [2] = new GDTManager.OptionBar ();
		Option [2].Rate = SoundManager.Ins.volume.Voice;
		GDTManager.Ins.OptionBarInit(Option[2],TitleMain.GDTID.Voice);
	}

	//--初期化 ここから--
	public static void Init()
	{
		TitleMain.OptionFlage();

		SceneManager.Next ();
		Run ();
	}
	//--初期化 ここまで--
	
	
	//--実行 ここから--
	public static void Run()
	{
		if(SceneManager.SceanInput)
		{
            
			if(OSChange.Cancel == true)
			{
				SceneManager.throughIn(TitleMain.STEP.Title_Init,TitleMain.STEP.Move_Init);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				
				// Sound data is saved only when the panel is left, so volumes changed by dragging
				// live only in SoundManager until then.
				SaveData.SoundDataSave ();
			}
			else
			{
				OptionDo();
			}
		}
	}
	//--実行 ここまで--
	
	//--センサー反応 ここから--
	public static void Search_Hit_Data(ClickState.SendData senddata)
	{
		ClickState.OneDo (senddata.ID,senddata.now);
		
		if(ClickState.TrueChack(ClickState.DoSend.ON))
		{
			HIT_ON (senddata.ID);
		}
		
		if(ClickState.TrueChack(ClickState.DoSend.Define))
		{
			
			// A confirmed BGM bar plays no sample, since only the SE and Voice hit areas have a
			// case here.
			switch(senddata.ID)
			{
			case TitleMain.GDTID.SE_Hit:
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.Voice_Hit:
				SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.shot);
				break;
			}
			
			// -1 matches no case in OptionDo, so no bar follows input until another bar's hit area
			// is pressed.
			SceneManager.SelectTextureID = -1;
		}
		
		// The config button is judged after SelectOne, apart from the bar handling that follows
		// OneDo.
		ClickState.SelectOne (senddata.ID,senddata.now);
		
		if(ClickState.TrueChack(ClickState.DoSend.Define)
		   && senddata.ID == TitleMain.GDTID.ConfigButton)
		{		
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);

			SceneManager.throughIn(TitleMain.STEP.Title_Init,TitleMain.STEP.Move_Init);
			SaveData.SoundDataSave ();
		}
	}
	//--センサー反応 ここまで--

	static void OptionDo()
	{
		switch(SceneManager.SelectTextureID)
		{
		case TitleMain.GDTID.BGM:
			GDTManager.Ins.OptionBarDo (Option[0]);
		
			SoundManager.Ins.volume.BGM = Option [0].Rate;
			break;
		case TitleMain.GDTID.SE:
			GDTManager.Ins.OptionBarDo (Option[1]);

			SoundManager.Ins.volume.SE = Option [1].Rate;
			break;
		case TitleMain.GDTID.Voice:
			GDTManager.Ins.OptionBarDo (Option[2]);
		
			SoundManager.Ins.volume.Voice = Option [2].Rate;
			break;
		}
	}

	static void HIT_ON(int _ID)
	{
		switch(_ID)
		{
		case TitleMain.GDTID.BGM_Hit:
			SceneManager.SelectTextureID = TitleMain.GDTID.BGM;
			break;
		case TitleMain.GDTID.SE_Hit:
			SceneManager.SelectTextureID = TitleMain.GDTID.SE;
			break;
		case TitleMain.GDTID.Voice_Hit:
			SceneManager.SelectTextureID = TitleMain.GDTID.Voice;
			break;
		}
		
		// Runs the chosen bar at once, so it responds on the same frame as the press and not only
		// from the next Run.
		OptionDo ();
	}
	
}
