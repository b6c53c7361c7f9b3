/*
 * Runs a scene as a static state machine. Step_Array supplies a handler per step, a scene-move
 * handler and click handlers, and Update calls the handler for the current step each frame.
 * Change, Next and the throughIn/throughOut pair move between steps, and each one recomputes which
 * click handler serves the step. Clicks reach a handler only while the front fade is open and
 * input is on, and only Next turns input on. A scene change started by ReadySceneMove stops the
 * stepping until the fade closes.
 */
using UnityEngine;

public class SceneManager
{
    public delegate void STEP();
    public delegate void STEP_SEARCH_HIT_DATA(ClickState.SendData senddata);

    static string[] SplitString = { "_" };
    static int run;       // 現在のステージ
    static int back;      // 前回のステージ
    static int move;      // MOVEが戻るステージを記憶
    static string[] StageNumber;

    /// <summary>
    /// Starts true so clicks are ignored. Only Next clears it; every other step change sets it back
    /// to true.
    /// </summary>
    static bool inputcancel = true;

    static int search_hit_data;

    public static int SelectTextureID;

    static STEP[] step_run;
    static STEP scenemove;

    static STEP_SEARCH_HIT_DATA[] step_search_hit_data;


    public static ClickState.DoSend dosend;

    /// <summary>
    /// -1 means no scene change is pending.
    /// </summary>
    static int schenechangedefine;

    public static int ScheneChangeDefine
    {
        get { return schenechangedefine; }
    }

    /// <summary>
    /// Clears the handler arrays, so Step_Array must run after Init and before Update or
    /// Search_Hit_Data.
    /// </summary>
    public static void Init()
    {
        inputcancel = true;

        run = 0;
        search_hit_data = -1;
        schenechangedefine = -1;

        SelectTextureID = -1;

        dosend = ClickState.DoSend.Zero;

        step_run = null;
        scenemove = null;

        step_search_hit_data = null;

        FadeFront.Ins.Input(1.0f);
        FadeFront.Ins.In();

        FadeBack.Ins.Input(0.0f);





    }




    #region ステージの移動 ※ScenceがUnityで保存してあり常に保存されるから気をつけて！
    // シーン名からStageNumberとGameNumberを指定
    public static void StageInit()
    {
        // A scene named "3_5" gives world 3, stage 5. A name with fewer than two numeric parts
        // throws.
        StageNumber = Application.loadedLevelName.Split(SplitString, System.StringSplitOptions.RemoveEmptyEntries);

        SaveData.NowStage.world = int.Parse(StageNumber[0]);
        SaveData.NowStage.stage = int.Parse(StageNumber[1]);
    }

    public static void WorldFalse()
    {

        // Stage 0 reloads the current scene; any other stage is set to 0 and the scene named by
        // NowStage.name is loaded.
        if (SaveData.NowStage.stage == 0)
        {

            Application.LoadLevel(Application.loadedLevelName);  // 同じシーンをリロード

            return;
        }

        SaveData.NowStage.stage = 0;

        Application.LoadLevel(SaveData.NowStage.name);
    }





    #endregion

    public static void ReadySceneMove(int SceneID)
    {
        inputcancel = true;

        schenechangedefine = SceneID;
        FadeFront.Ins.Out();
    }

    public static bool ScheneChangeFlag
    {
        get
        {
            return ScheneChangeDefine != -1 && FadeFront.Ins.Close;
        }
    }


    public static bool SceanInput
    {
        get
        {
            return FadeFront.Ins.Open && !inputcancel;
        }
    }

    public static int NowNumber
    {
        get { return run; }
    }

    public static int BackNumber
    {
        get { return back; }
    }

    public static int MoveNumber
    {
        get { return move; }
    }

    public static void Change(int _run)
    {
        inputcancel = true;
        back = run;
        run = _run;

        // Each hit handler serves ChartManager.Folder.MAX consecutive steps, so with MAX 2, step 9
        // uses handler 4.
        search_hit_data = run / (int)ChartManager.Folder.MAX;

    }




    public static void throughIn(int _run, int _move)
    {
        inputcancel = true;

        // throughIn(3, 10) jumps to step 10 and leaves move at 4, so throughOut later sets run
        // back to 3.
        move = _run + 1;
        back = run;

        run = _move;

        search_hit_data = run / (int)ChartManager.Folder.MAX;

    }

    public static void throughOut()
    {
        inputcancel = true;

        run = move - 1;

        search_hit_data = run / (int)ChartManager.Folder.MAX;

    }

    public static void Next()
    {
        inputcancel = false;
        GDTManager.Ins.ClickStateInit();

        SelectTextureID = -1;

        run++;

        search_hit_data = run / (int)ChartManager.Folder.MAX;

    }



    public static void Update()
    {
        if (ScheneChangeDefine != -1)
        {
            if (FadeFront.Ins.Close)
            {
                // Runs on every Update while the fade stays closed and the define is still set,
                // not just once.
                scenemove();
            }
            return;
        }

        // run must stay inside the array given to Step_Array.
        step_run[run]();

    }

    public static void Search_Hit_Data(ClickState.SendData senddata)
    {
        if (SceanInput)
        {
            step_search_hit_data[search_hit_data](senddata);
        }

    }

    public static void Step_Array(STEP[] _step_run, STEP _scenemove, STEP_SEARCH_HIT_DATA[] _step_search_hit_data)
    {
        step_run = _step_run;
        scenemove = _scenemove;

        step_search_hit_data = _step_search_hit_data;


    }

    /// <summary>
    /// Deselects only when _ID is the current selection, sets it to ID.Zero_Hit rather than -1, and
    /// reports whether it did.
    /// </summary>
    public static bool SelectRangeImageOut(int _ID)
    {
        if (SelectTextureID == _ID)
        {
            SelectTextureID = (int)ID.Zero_Hit;
            return true;
        }

        return false;
    }

    public static void SelectTextureID_Init()
    {
        SelectTextureID = -1;
    }
}
