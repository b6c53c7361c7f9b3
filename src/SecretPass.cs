/*
 * Keeps a 5-page by 8-slot table of secrets, where each cell holds Get (0), Hint (1) or none (2),
 * and stores every cell in PlayerPrefs under a key built from its page and slot. SecretRoad
 * restores the table. SecretChack updates it after a stage result, SecretChackRoad rechecks all of
 * it and loads the texts once, and TextWrite returns the text for a cell's state. Cells change
 * only through Number.Save or HitSet. Save also raises the flag that GetSecretMedaru reports, and
 * SecretChack clears that flag at its start.
 */
using UnityEngine;

public static class SecretPass
{
    // 簡易シークレットシステム ※暗号ではないぽ
    // SecretData[_記録用Page[0~4], 記録位置[0~]]

    // Secret_Data…記録されているデータ
    const int SecretData_Get = 0;
    // Secret_Hint…ヒント場所
    const int SecretData_Hint = 1;
    // Secret_NULL…記録なしマーク ※暗号はこの数値２にしてる
    const int SecretData_NULL = 2;

    // コンプリートのミス基準
    const int MissCount7 = 10;
    // ラスボス基準
    const int MissCountLast = 50;
    // ７号基準
    const float TimeAttackCount7 = 60f * 70f; // 1時間10分

    // ラスボス基準
    const float TimeAttackCountLast = 60f * 120f; // 2時間

    #region 記録位置

    /// <summary>
    /// Cells start at 0, which reads as Get, until SecretRoad fills them. So SecretRoad must run
    /// before any check, or every early return fires.
    /// </summary>
    const int SecretData_Page = 5;
    const int SecretData_Num = 8;
    public static int[,] SecretData = new int[SecretData_Page, SecretData_Num];

    /// <summary>
    /// The third index is the cell state: 0 for the Get text and 1 for the Hint text.
    /// </summary>
    public static string[,,] Text = new string[SecretData_Page, SecretData_Num, 2];

    private static bool SecretText_ReadOne;

    /// <summary>
    /// Pages 3 and 4, slots 4 to 7, hold the game-wide achievements; every other slot holds a
    /// per-world unlock.
    /// </summary>
    private static Number SecretData_GetStar7 = new Number(3, 4);
    private static Number SecretData_MISS7 = new Number(3, 5);
    private static Number SecretData_TIMEATTACK7 = new Number(3, 6);
    private static Number SecretData_ENDShow = new Number(3, 7);
    private static Number SecretData_God = new Number(4, 4);
    private static Number SecretData_TIMEATTACK_LAST = new Number(4, 5);
    private static Number SecretData_MISS_LAST = new Number(4, 6);
    private static Number SecretData_Complete = new Number(4, 7);

    /// <summary>
    /// Each per-world table is indexed by zero-based world. Worlds 0 to 5 share pages 0 to 2, two
    /// to a page, at slot offsets 0 and 4; world 6 uses page 3 and world 7 uses page 4. The offset
    /// inside each four-slot block gives the kind: 0 clear, 1 star, 2 zero, 3 card.
    /// </summary>
    private static Number[] SecretData_ENZERO = new Number[] {
        // ゼロ
        new Number(0,2),
        new Number(0,6),
        new Number(1,2),
        new Number(1,6),
        new Number(2,2),
        new Number(2,6),
        new Number(3,2),
        new Number(4,2),
    };

    private static Number[] SecretData_Stage_Clear = new Number[] {
        // クリア
        new Number(0,0),
        new Number(0,4),
        new Number(1,0),
        new Number(1,4),
        new Number(2,0),
        new Number(2,4),
        new Number(3,0),
        new Number(4,0),
    };

    private static Number[] SecretData_Stage_Star = new Number[] {
        // 星(カギ)
        new Number(0,1),
        new Number(0,5),
        new Number(1,1),
        new Number(1,5),
        new Number(2,1),
        new Number(2,5),
        new Number(3,1),
        new Number(4,1),
    };
    private static Number[] SecretData_Stage_God = new Number[] {
        // カード
        new Number(0,3),
        new Number(0,7),
        new Number(1,3),
        new Number(1,7),
        new Number(2,3),
        new Number(2,7),
        new Number(3,3),
        new Number(4,3),
    };

    private static Number[] SecretData_Stage_Hint = new Number[] {
        // ヒント
        new Number(0,0),
        new Number(0,4),
        new Number(1,0),
        new Number(1,4),
        new Number(2,0),
        new Number(2,4),
        new Number(3,0),
        new Number(4,4),
    };
    /// <summary>
    /// Runs parallel to SecretArray: predicate i decides the cells in SecretArray[i]. Each
    /// predicate returns true when a stage does not yet meet its condition.
    /// </summary>
    private static ChackArray[] chackArray = new ChackArray[4] { 
        EN_ZERO_NOT,
        Clear_NOT,
        Get_Star_NOT,
        God_NOT,
    };

    private static Number[][] SecretArray = new Number[4][] {
        SecretData_ENZERO,
        SecretData_Stage_Clear,
        SecretData_Stage_Star,
        SecretData_Stage_God,
    };
    #endregion

    static bool SecretMedaru = false;

    #region シークレットテキストを返す。
    public static string TextWrite(int _SecretNumber, int _SecretSelect, int _ID)
    {
        // _SecretSelect 5 with _ID 3 reads slot 2. Slots outside 0 to 7 give an empty string.
        int slot = _SecretSelect - _ID;

        if (slot >= 0 && slot < SecretData_Num)
        {
            if (SecretData[_SecretNumber, slot] == SecretData_NULL)
            {
                return "「まだナイショです。」";
            }

            // The cell here is 0 or 1, and that value picks the text state.
            return Text[_SecretNumber, slot, SecretData[_SecretNumber, slot]];
        }

        // 配列の範囲外なので反応しない。
        return string.Empty;
    }
    #endregion

    /// <summary>
    /// Called after a stage result; per-world unlocks run first so that ALLGod sees them, and
    /// ALLCollect runs last so that it sees every unlock of the same pass.
    /// </summary>
    public static void SecretChack()
    {
        SecretMedaru = false;

        // NowStage.world is one-based and the secret tables are zero-based.
        One_Wored_Chack(SaveData.NowStage.world - 1);

        ALLGod();
        GetStar7();

        if (SaveData.NowStage.BossStage)
        {
            // Boss stages also reveal the hints for this world.
            Hint(SaveData.NowStage.world - 1);


            // 7号はミスとタイム
            if (SaveData.NowStage.world == 7)
            {
                Miss7();
                TimeAttack7();
            }
            else if (SaveData.NowStage.world == 8)
            {
                MissLast();
                TimeAttackLast();
            }
        }

        ALLCollect();
    }

    /// <summary>
    /// First entry to the secrets panel: runs the whole-table checks, then reads Text once from
    /// Resources/secret/SecretText, one line per page, slot and state (Get, then Hint).
    /// </summary>
    public static void SecretChackRoad()
    {
        All_Wored_Chack();
        ALL_Hint();
        ALLENDShow();
        ALLCollect();

        if (!SecretText_ReadOne)
        {
            SecretText_ReadOne = true;
            // Needs at least 80 lines (5 pages × 8 slots × 2); fewer throws, and extra lines are
            // ignored.
            string[] lines = (Resources.Load("secret/SecretText") as TextAsset).text.Split('\n');
            int n = 0;
            for (int Page = 0; Page < SecretData_Page; Page++)
            {
                for (int Num = 0; Num < SecretData_Num; Num++)
                {
                    Text[Page, Num, SecretData_Get] = lines[n++];
                    Text[Page, Num, SecretData_Hint] = lines[n++];
                }
            }
        }
    }

    #region SecretData復元
    public static void SecretRoad()
    {
        for (int Page = 0; Page < SecretData_Page; Page++)
        {
            for (int Num = 0; Num < SecretData_Num; Num++)
            {
                // Cells that were never saved read as none (2).
                SecretData[Page, Num]
                    = PlayerPrefs.GetInt("r" + Page.ToString() + "_" + Num.ToString(), SecretData_NULL);
            }
        }
    }
    #endregion

    public static bool GetSecretMedaru
    {
        get
        {
            return SecretMedaru;
        }
    }





    #region コンプリート時に開示されるヒント
    public static void ALL_Hint()
    {
        for (int a = 0; a < (int)StageName.MAX; a++)
        {
            // World index is 1-based in HighScore, so a is shifted by one.
            if (SaveData.HighScore.world[a + 1].state[(int)StageState.CLEAR].clearcount > 0)  // 1以上 コンプリートのみ。 
            {
                Hint(a);
            }
        }

    }

    public static void Hint(int world)
    {
        // Each world reveals one four-slot block. World 6 reveals all of page 3 and the first half
        // of page 4, and world 7 reveals all of page 4, including its achievement slots.
        switch (world)
        {
            case 0:
                HitSet(0, 0, 4);
                break;
            case 1:
                HitSet(0, 4, 8);
                break;
            case 2:
                HitSet(1, 0, 4);
                break;
            case 3:
                HitSet(1, 4, 8);
                break;
            case 4:
                HitSet(2, 0, 4);
                break;
            case 5:
                HitSet(2, 4, 8);
                break;
            case 6:
                HitSet(3, 0, 8);
                HitSet(4, 0, 4);
                break;
            case 7:
                HitSet(4, 0, 8);
                break;
            default:
                break;
        }
    }
    #endregion



    #region ヒントの場所を指定する時のセット部分

    // シークレットデータの入力を行う
    public static void HitSet(int _HintPage, int _Start, int _End)
    {
        int Count = 0;

        Count = _Start;

        // Only cells still at none become hints, so a cell at Get or Hint keeps its value and a
        // repeat call changes nothing. Unlike Number.Save, this does not raise the medal flag.
        for (; Count < _End; Count++)
        {
            if (SecretData[_HintPage, Count] == SecretData_NULL)
            {
                SecretData[_HintPage, Count] = SecretData_Hint;
                PlayerPrefs.SetInt("r" + _HintPage.ToString() + "_" + Count.ToString(), SecretData_Hint);
            }
        }
    }
    #endregion

    #region 基本的にはクリア済みの場所に秘密(主に隠し要素等)
    public static void Miss7()
    {
        if (SecretData_MISS7.Data == SecretData_Get) { return; }

        // Sums the selected save's misses over worlds 1 to StageName.MAX − 1 and states 1 to
        // StageState.MAX − 1. MissLast's world loop goes one further and includes world
        // StageName.MAX. Ten misses or fewer unlocks.
        int All = 0;
        for (int a = 1; a < (int)StageName.MAX; a++)
        {
            for (int j = 1; j < (int)StageState.MAX; j++)
            {
                All += SaveData.playdata[SaveData.SelectPlayData].world[a].state[j].miss;
            }
        }

        if (All <= MissCount7)
        {
            SecretData_MISS7.Save = SecretData_Get;
        }

    }

    public static void MissLast()
    {
        if (SecretData_MISS_LAST.Data == SecretData_Get) { return; }

        int All = 0;
        for (int a = 1; a < 1 + (int)StageName.MAX; a++)
        {
            for (int j = 1; j < (int)StageState.MAX; j++)
            {
                All += SaveData.playdata[SaveData.SelectPlayData].world[a].state[j].miss;
            }
        }
        if (All <= MissCountLast)
        {
            SecretData_MISS_LAST.Save = SecretData_Get;
        }

    }

    public static void GetStar7()
    {
        if (SecretData_GetStar7.Data == SecretData_Get) { return; }


        // Requires the star unlock of the first (int)StageState.CLEAR entries; the first entry not
        // yet got ends the check.
        for (int a = 0; a < (int)StageState.CLEAR; a++)
        {
            if (SecretData_Stage_Star[a].Data != SecretData_Get)
            {
                return;
            }

        }

        SecretData_GetStar7.Save = SecretData_Get;
    }
    public static void ALLGod()
    {
        if (SecretData_God.Data == SecretData_Get) { return; }

        for (int a = 0; a < (int)StageName.MAX; a++)
        {
            if (SecretData_Stage_God[a].Data != SecretData_Get)
            {
                return;
            }
        }

        SecretData_God.Save = SecretData_Get;
    }

    public static void ALLENDShow()
    {
        if (SecretData_ENDShow.Data == SecretData_Get) { return; }

        // All three end flags must equal SaveDataFileName.ENDShow; a flag that was never set reads
        // as 0.
        if (PlayerPrefs.GetInt(SaveDataFileName.ENDShow1, 0) == SaveDataFileName.ENDShow
            && PlayerPrefs.GetInt(SaveDataFileName.ENDShow2, 0) == SaveDataFileName.ENDShow
            && PlayerPrefs.GetInt(SaveDataFileName.ENDShow3, 0) == SaveDataFileName.ENDShow
            )
        {
            SecretData_ENDShow.Save = SecretData_Get;
        }

    }

    public static void ALLCollect()
    {
        if (SecretData_Complete.Data == SecretData_Get) { return; }

        // Checks every cell except page 4 slot 7, which is the Complete cell itself. The break
        // ends the inner loop only at the table's final cell, so no other cell is skipped.
        for (int a = 0; a < SecretData_Page; a++)
        {
            for (int b = 0; b < SecretData_Num; b++)
            {
                if (a == (SecretData_Page - 1) && b == (SecretData_Num - 1))
                {
                    break;
                }

                if (SecretData[a, b] != SecretData_Get)
                {
                    return;
                }
            }
        }


        SecretData_Complete.Save = SecretData_Get;
    }

    public static void TimeAttack7()
    {
        if (SecretData_TIMEATTACK7.Data == SecretData_Get) { return; }
        // PlayTime must be at most 4200 (60 × 70) here and at most 7200 in TimeAttackLast; an
        // equal value counts.
        if (SaveData.playdata[SaveData.SelectPlayData].PlayTime <= TimeAttackCount7)
        {
            SecretData_TIMEATTACK7.Save = SecretData_Get;
        }

    }
    public static void TimeAttackLast()
    {
        if (SecretData_TIMEATTACK_LAST.Data == SecretData_Get) { return; }
        if (SaveData.playdata[SaveData.SelectPlayData].PlayTime <= TimeAttackCountLast)
        {
            SecretData_TIMEATTACK_LAST.Save = SecretData_Get;
        }

    }


    #endregion

    #region ステージ別のクリアしたか直感的に確認できるステージ
    public static void All_Wored_Chack()
    {
        for (int World = 0; World < (int)StageName.MAX; World++)
        {
            One_Wored_Chack(World);
        }
    }

    public static void One_Wored_Chack(int worldnum)
    {
        for (int chackNumber = 0; chackNumber < chackArray.Length; chackNumber++)
        {
            // Cells already got are never checked again, so a later worse result cannot take an
            // unlock away.
            if (SecretArray[chackNumber][worldnum].Data != SecretData_Get)
            {
                if (Chack(worldnum, chackNumber))
                {
                    SecretArray[chackNumber][worldnum].Save = SecretData_Get;
                }
            }
        }

    }

    private static bool Chack(int _worldnum, int _ChackNumber)
    {
        // Passes only if the predicate is false for every stage index from 0 to StageState.CLEAR −
        // 1.
        for (int StageNum = 0; StageNum < (int)StageState.CLEAR; StageNum++)
        {
            if ( chackArray[_ChackNumber].Invoke(_worldnum, StageNum)) { return false; }
        }
        return true;
    }


    private static bool EN_ZERO_NOT(int worldnum, int stagenum)
    {
        return !SaveData.EnZero[worldnum, stagenum];
    }

    private static bool Clear_NOT(int worldnum, int stagenum)
    {
        // Ignores stagenum: the world passes once its CLEAR state has a clear count above 0.
        return SaveData.HighScore.world[worldnum + 1].state[(int)StageState.CLEAR].clearcount <= 0;
    }

    private static bool Get_Star_NOT(int worldnum, int stagenum)
    {
        // HighScore worlds and states are one-based, hence the +1. A stage outside the star table
        // is compared with 99.
        return SaveData.HighScore.world[worldnum + 1].state[stagenum + 1].getstar < StageSubData.GetStarData(worldnum, stagenum);
    }

    private static bool God_NOT(int worldnum, int stagenum)
    {
        return !(SaveData.HighScore.world[worldnum + 1].state[stagenum + 1].Rank == (int)StageRanking.God);
    }
    #endregion

    #region メニュー用
    public static bool Chack_GetStar7
    {
        get
        {
            // Unlike the unlock checks, these menu checks read the selected save rather than
            // HighScore, and they save nothing.
            for (int World = 0; World < (int)StageState.CLEAR; World++)
            {
                for (int StageNum = 0; StageNum < (int)StageState.CLEAR; StageNum++)
                {
                    if (Get_PlayerData_Star_NOT(World, StageNum))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }

    public static bool Chack_GetStar_One_World(int worldnum)
    {
        for (int StageNum = 0; StageNum < (int)StageState.CLEAR; StageNum++)
        {
            if (Get_PlayerData_Star_NOT(worldnum, StageNum))
            {
                return false;
            }
        }

        return true;
    }

    private static bool Get_PlayerData_Star_NOT(int worldnum, int stagenum)
    {
        return SaveData.playdata[SaveData.SelectPlayData].world[worldnum + 1].state[stagenum + 1].getstar
        < StageSubData.GetStarData(worldnum, stagenum);
    }
    #endregion



    #region 内部で使用

    class Number
    {
        int Page;
        int Num;
        public Number(int _Page, int _Num)
        {
            Page = _Page;
            Num = _Num;
        }

        public int Data
        {
            get
            {
                return SecretData[Page, Num];
            }
        }

        string Pass
        {
            get
            {
                return "r" + Page.ToString() + "_" + Num.ToString();
            }
        }
        public int Save
        {
            set
            {
                // Every save raises the medal flag, even when the cell already held that value.
                SecretMedaru = true;
                SecretData[Page, Num] = value;
                PlayerPrefs.SetInt(Pass, value);

            }
        }
    }
    class ChackNumber
    {
        /// <summary>
        /// These values match the order of chackArray and SecretArray.
        /// </summary>
        public const int EN_ZERO = 0;
        public const int Clear = 1;
        public const int Get_Star = 2;
        public const int God = 3;
    }


    delegate bool ChackArray(int worldnum, int stagenum);


    #endregion


}
