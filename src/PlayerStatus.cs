/*
 * Keeps the player's run state in static fields: HP, EN, the shot count, and the flags for EN
 * recovery, the damage cooldown and speech bubbles. init resets this state for a new game and
 * registers each bubble type. Run ticks the bubbles, the damage cooldown, and then either the star
 * refill or the gradual EN recovery; because it uses Time.deltaTime, it expects one call per
 * frame. Input drains EN through EN_Decrease. Stop and an empty EN bar start recovery, and Cancel
 * refunds an unfinished stroke, reading stroke size through Player.Ins. ShowBar_Draw_Run feeds EN
 * and the two switch timers to the on-screen bars.
 */
using UnityEngine;

public static class PlayerStatus
{
    public const int MaxHP = 5;                     // Playerの最大HP
    public const float MaxEN = 100.0f;                      // Playerの最大EN
    public const float EN_Decrease_Add = 0.5f;              // EN減少量(継続時)
    public const float EN_Decrease_Add_First = 10.0f;       // EN減少量(初回時)
    public const float RecoveryTimeMax = 1.0f;              // 回復にかかる時間

    /// <summary>
    /// This is the cooldown length in seconds. HP_Subtract ignores hits until
    /// DamageInterbalFunction has counted it down.
    /// </summary>
    private const float DamageInterbal_Time_Max = 0.5f;     // ダメージ食らってからもう一度食らうまでの時間(時間制限)

    /// <summary>
    /// Set by Stop or when EN runs out. While it is set and no input is active, RecoveryDo refills
    /// EN, and Player stops adding new stroke samples.
    /// </summary>
    private static bool recoveryflage = false;              // 回復開始フラグ
    private static float recoverytime;                      // 復活にかかる時間

    public static Fukidasi fukidasi = new Fukidasi();

    public static int HP;                                   // ミ☆HP
    public static float EN;                                 // ミ☆EN
    public static int ShotCount = 0;                        // ミ☆ショットをした回数
    /// <summary>
    /// Stop and an empty EN bar arm this flag. The next first-call EN_Decrease then counts one shot
    /// and clears it. GetStar, GetWeapon and Cancel clear it without counting a shot.
    /// </summary>
    public static bool CountOn = false;                     // Shotしたとき用フラグ
    /// <summary>
    /// Every EN_Decrease sets this and only InputEnd clears it. RecoveryDo pauses while it is set.
    /// </summary>
    private static bool Inputflag = false;                  // Input(入力)中のときtrueになる

    // 揺らす強さ
    public static float Zoom = 0.5f;

    // getstarフラグ
    private static bool get_star = false;

    // damageインターバル用フラグ
    private static bool DamageInterbal = false;

    // damageインターバル用時間
    private static float DamageInterbal_Time;

    //// ショウ水槽
    private static GDTManager.HeightBar ENBar = new GDTManager.HeightBar();
    private static GDTManager.SwitchBar switchbar_blue = new GDTManager.SwitchBar();
    private static GDTManager.SwitchBar switchbar_yellow = new GDTManager.SwitchBar();

    public static float SwitchBlueBar;
    public static float SwitchYellowBar;



    public static int Damage
    {
        get
        {
            return MaxHP - HP;
        }
    }
    public static string DamageString
    {
        get
        {
            // Pads the damage to three characters, so 2 becomes "  2".
            return string.Format("{0,3}", Damage);
        }
    }
    public static string CountString
    {
        get
        {
            return string.Format("{0,3}", ShotCount);
        }
    }

    /**
     * @brief 新NewGameした時に呼ぶやつ
    */
    public static void init()
    {
        ShowBar_Draw_Init();

        fukidasi.init(
            Fukidasi.ShowID.Stop,
            UserInterfaceName.fukidasi_atari_ball,
            UserInterfaceName.fukidasi_big);

        fukidasi.init(
            Fukidasi.ShowID.EN_Zero,
            UserInterfaceName.fukidasi_atari_hp,
            UserInterfaceName.fukidasi_big);

        fukidasi.init(
            Fukidasi.ShowID.AllStarGet,
            UserInterfaceName.fukidasi_atari_star,
            UserInterfaceName.fukidasi_small);

        fukidasi.init(
            Fukidasi.ShowID.Damage,
            UserInterfaceName.fukidasi_atari_ti,
            UserInterfaceName.fukidasi_big);

        fukidasi.init(
            Fukidasi.ShowID.Switch,
            UserInterfaceName.fukidasi_atari_switch,
            UserInterfaceName.fukidasi_small);

        fukidasi.init(
            Fukidasi.ShowID.Purasu1,
            UserInterfaceName.fukidasi_atari_purasu1,
            UserInterfaceName.fukidasi_small);

        ////◆ ●武器●パーツ
        fukidasi.init(
            Fukidasi.ShowID.WeapoinGet,
            UserInterfaceName.fukidasi_atari_getweapon,
            UserInterfaceName.fukidasi_small);

        fukidasi.init(
            Fukidasi.ShowID.WeapoinBreak,
            UserInterfaceName.fukidasi_atari_breakweapon,
            UserInterfaceName.fukidasi_big);


        fukidasi.init(
            Fukidasi.ShowID.WeapoinChange,
            UserInterfaceName.fukidasi_atari_changeweapon,
            UserInterfaceName.fukidasi_big);

        HP = MaxHP; ;
        EN = MaxEN;
        recoverytime = RecoveryTimeMax;
        recoveryflage = false;
        CountOn = false;
        ShotCount = 0;
        DamageInterbal = false;
        DamageInterbal_Time = DamageInterbal_Time_Max;
        Weapon.Init();
    }

    public static void Run()
    {
        // UIの導く判定
        fukidasi.Run();

        // Order matters here. The cooldown always ticks first, and a pending star refill then
        // takes the place of the recovery step for that call, so the two never run together.
        DamageInterbalFunction();
        if (GetStarRecoveryDo())
        {
            return;
        }
        RecoveryDo();
    }

    private static bool GetStarRecoveryDo()
    {
        if (get_star)
        {
            recoveryflage = false;
            recoverytime = RecoveryTimeMax;
            get_star = false;
            EN = MaxEN;
            return true;
        }
        return false;
    }

    private static void RecoveryDo()
    {
        if (recoveryflage && !Inputflag)
        {
            recoverytime -= Time.deltaTime;
            // Recovery ends when the timer drops below zero or EN reaches the maximum. EN is then
            // set to MaxEN, so recovery always finishes with a full bar.
            if (recoverytime < 0f || EN >= MaxEN)
            {
                recoveryflage = false;
                recoverytime = RecoveryTimeMax;
                EN = MaxEN;
            }
            else
            {
                // This rate fills the whole bar in RecoveryTimeMax seconds. With 1 s and a 0.02 s
                // frame, EN rises by 100 × 0.02 / 1 = 2 per frame.
                EN += MaxEN * Time.deltaTime / RecoveryTimeMax;
            }
        }
    }

    public static float EN_Percent 
    { 
        get
        {
            return EN / MaxEN;
        } 
    }

    public static bool RecoveryState
    {
        get
        {
            return recoveryflage;
        }
    }

    public static bool EN_Zero
    {
        get
        {
            return EN <= 0f;
        }
    }

    public static void InputEnd()
    {
        Inputflag = false;
    }

    public static void GetStar()
    {
        SaveData.PlayingStageData.getstar++;
        // The count is compared with the stage's star total, looked up using the SaveData stage
        // indices. Reaching it shows the all-stars bubble and plays the voice, and every pickup
        // still triggers the refill through get_star.
        if (SaveData.PlayingStageData.getstar >= StageSubData.GetStarData(
            SaveData.NowStage.world_mainasu_1,
            SaveData.NowStage.stage_mainasu_1))
        {
            fukidasi.ShowFlage(Fukidasi.ShowID.AllStarGet);
            SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.comp);
        }

        CountOn = false;
        get_star = true;
    }

    public static void GetWeapon()
    {
        CountOn = false;
        get_star = true;
    }

    public static void EN_Decrease(bool first)
    {

        // A first call costs 10 EN and a continuing call costs 0.5. One first call followed by 20
        // more uses 10 + 20 × 0.5 = 20 EN.
        Inputflag = true;

        if (first)
        {
            EN -= EN_Decrease_Add_First;
            // If a shot was armed, this first decrease counts it and shows the +1 bubble.
            if (CountOn)
            {
                CountOn = false;
                ShotCount++;
                fukidasi.ShowFlage(Fukidasi.ShowID.Purasu1);
            }
        }
        else
        {
            EN -= EN_Decrease_Add;
        }
        // When EN hits zero, it is clamped, the empty cues play, recovery starts, and the next
        // shot is armed.
        if (EN <= 0f)
        {
            EN = 0f;
            SoundManager.Ins.PlaySE(WallSE.zansuu);
            SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.empty);
            fukidasi.ShowFlage(Fukidasi.ShowID.EN_Zero);
            recoveryflage = true;
            CountOn = true;
        }
    }

    /**
     * @brief 最後に触った状態でとまる
     */
    public static void Stop()
    {
        // The stop bubble and voice play only when both the x and z velocity are non-zero.
        // Recovery starts and the shot is armed in every case.
        if (Player.Ins.rigidbody.velocity.x != 0f)
        {
            if (Player.Ins.rigidbody.velocity.z != 0f)
            {
                fukidasi.ShowFlage(Fukidasi.ShowID.Stop);
                SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.stop);
            }
        }

        CountOn = true;
        recoveryflage = true;

    }

    /**
     * @brief PlayerStatusにて持っている
     * 線の回収を行う。
     */
    public static void Cancel()
    {
        // This runs unless recovery is active with no input in progress. The refund is 10 plus 0.5
        // per stroke sample, capped at MaxEN. For example, EN 30 with 20 samples becomes 30 + 10 +
        // 10 = 50.
        if(!recoveryflage || Inputflag)
        {
            if (Player.Ins.InputCount > 0)
            {
                EN += EN_Decrease_Add_First;
                EN += Player.Ins.InputCount * EN_Decrease_Add;
                if (EN > MaxEN)
                {
                    EN = MaxEN;
                }

                Player.Ins.DrawClear();
            }
            // Whenever it runs, this step ends recovery, disarms the shot counter and clears the
            // stroke. The drawn line is cleared only when samples existed.
            recoveryflage = false;
            CountOn = false;
            Player.Ins.Input_Clear();
        }
    }

    public static void DamageInterbalFunction()
    {
        if (DamageInterbal)
        {
            // The cooldown counts down by frame time. Once it drops below zero, it resets to 0.5 s
            // and hits are accepted again.
            DamageInterbal_Time -= Time.deltaTime;

            if (DamageInterbal_Time < 0f)
            {
                DamageInterbal_Time = DamageInterbal_Time_Max;
                DamageInterbal = false;
            }
        }
    }

    public static void HP_Subtract(int damage)
    {
        // Hits during the cooldown are ignored entirely. HP is clamped at 0, so a 3-point hit at
        // HP 2 leaves 0, not -1.
        if (!DamageInterbal)
        {
            fukidasi.ShowFlage(Fukidasi.ShowID.Damage);
            SoundManager.Ins.PlaySE(WallSE.ketteisei);
            HP -= damage;
            if (HP <= 0)
            {
                HP = 0;
            }
            DamageInterbal = true;

            Game_Main.Ins.HP_Draw(HP);
        }
    }

    public static void ShowBar_Draw_Init()
    {
        SwitchBlueBar = 0;
        SwitchYellowBar = 0;

        // バー配置 / バーのアニメーションの定義
        ENBar.HeightBarInit(UserInterfaceName.EN);

        // Switchのアニメーションの定義
        switchbar_blue.SwitchBarInit(UserInterfaceName.T_Switch_T_On);
        switchbar_yellow.SwitchBarInit(UserInterfaceName.T_Switch_T_Off);

    }

    public static void ShowBar_Draw_Run()
    {
        // ENの数値を見ながら
        ENBar.HeightBarDo(EN_Percent);

        // Switchの切り替え時間を図形化する
        switchbar_blue.SwitchBarDo(SwitchBlueBar);
        switchbar_yellow.SwitchBarDo(SwitchYellowBar);
    }
}
