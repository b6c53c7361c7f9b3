/*
 * Handles the title screen: Init enables its four hit areas, and Run quits the application on
 * Escape. A confirmed touch either starts the game, quits, or slides to the config panel or to the
 * records page last shown, results or secrets.
 */
using UnityEngine;
using My;

public static class Title
{
	//--初期化 ここから--
	public static void Init()
	{
		TitleMain.TitleFlage();

		SceneManager.Next ();
		Run ();
	}

	//--初期化 ここまで--



	//--実行 ここから--
	public static void Run()
	{
		if(SceneManager.SceanInput)
		{
		}

		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	//--実行 ここまで--
	
	//--センサー反応 ここから--
	public static void Search_Hit_Data(ClickState.SendData senddata)
	{
		ClickState.NomalSelect (senddata.ID,senddata.now);
		
		if(ClickState.TrueChack(ClickState.DoSend.Define))
		{
			switch(senddata.ID)
			{
			case TitleMain.GDTID.TOUCHtoSTART:
				SceneManager.ReadySceneMove(0);
				
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.End:
				Application.Quit();
				break;
			case TitleMain.GDTID.ConfigButton:
				SceneManager.throughIn(TitleMain.STEP.Config_Init,TitleMain.STEP.Move_Init);
				SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
				break;
			case TitleMain.GDTID.ResultButton:
				// ResultType is 0 after ResultFlage and 1 after SecretFlage, so this reopens
				// whichever records page was used last.
				switch(TitleMain.ResultType)
				{
				case 0:
					SceneManager.throughIn(TitleMain.STEP.ResultShow_Init,TitleMain.STEP.Move_Init);

					SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
					break;
				case 1:
					SceneManager.throughIn(TitleMain.STEP.SecretShow_Init,TitleMain.STEP.Move_Init);
	
					SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.decide);
					break;
				}
				break;
			}
		}
	}
	//--センサー反応 ここまで--
}
