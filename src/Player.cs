/*
 * Drives the player ball as a Unity component. A step index picks which pair of update delegates
 * runs each frame and each physics tick. The normal step reads mouse input through a
 * Ball_Mouse_Move_Manager, launches the rigidbody on release, and spawns shot, trail and ripple
 * effects. Other scripts reach the player through the lazily found static Ins accessor and use the
 * public wrappers to clear input, output or drawn lines and to toggle the wind smoke. Start
 * instantiates the effects and fills the delegate tables that Update and FixedUpdate index. A
 * nested static helper turns pairs of stroke points into rotated GUI rectangles for
 * DrawMousePoint.
 */
using UnityEngine;
using My;

public class Player : MonoBehaviour
{
    //// プレイヤー情報 ////
    protected static Player instance;

    /// <summary>
    /// These values are indices into the Step_Update and Step_FixedUpdate arrays built in Start, so
    /// each constant must match its delegate's position there: 0 runs the Run handlers and 1 runs
    /// the OTHER handlers.
    /// </summary>
    public class STEP
    {
        public const int NOMAL = 0;
        public const int Other = 1;
    }
    private delegate void STEP_Update();
    private delegate void STEP_FixedUpdate();

    /// <summary>
    /// This timer paces ripple spawning. Start sets it to 0.2, a successful launch restarts it, and
    /// it is stopped when MoveType reports no movement.
    /// </summary>
    public Time_Do wakkaMake = new Time_Do();
    public GameObject wakka;
    public My.RippleData ripple;

    public float power;
    public float powerY;
    public int move_type;
    public int move_flame;
    public Texture MTTexture;
    /// <summary>
    /// Holds the current mouse stroke. It collects input vectors, is given the rigidbody to launch
    /// and move it, and supplies the points that DrawMousePoint draws.
    /// </summary>
    private Ball_Mouse_Move_Manager BMMM = new Ball_Mouse_Move_Manager();
    private UnityRectChange MTRect = new UnityRectChange();

    public GameObject WindEffectDefault;
    private GameObject WindEffect;
    public GameObject ShotEffect;

    public GameObject[] TrajectoryDefault;

    /// <summary>
    /// Two trail emitters instantiated from TrajectoryDefault. They are moved to the player every
    /// physics tick but emit only between a launch and the end of movement.
    /// </summary>
    private GameObject[] trajectory = new GameObject[2];
    //// プレイヤー情報 ////

    Vector3[] DrawData;                                     // ラインのデータ

    // インスタンス化(OBJECT)
    public static Player Ins
    {
        get{
            // シーン内に1つも存在しないならばエラー出力
            if (instance == null) {
                // The instance is found once and cached. If the scene has none, the error is
                // logged and null is returned, so callers receive null instead of an exception
                // from here.
                instance = (Player)FindObjectOfType(typeof(Player));
                if (instance == null) {
                    Debug.LogError("Player Instance Error");
                }
            }
           
            return instance;
        }
    }


    Player.STEP_Update[] Step_Update;              // ステップアップデート用

    Player.STEP_FixedUpdate[] Step_FixedUpdate;    // ステップフィックスアップデート用

    /// <summary>
    /// Selects the delegate that Update and FixedUpdate call, so it must stay a valid index into
    /// the two-entry tables.
    /// </summary>
    private int step = STEP.NOMAL;
    /// <summary>
    /// RaycastHitShadow writes this each physics tick and compares it with its own fresh result to
    /// detect a landing.
    /// </summary>
    public bool ground = false;

    public void STEP_Nomal()        // ステップを初期に戻す
    {
        step = STEP.NOMAL;
    }

    public void STEP_Other()        // 特殊な停止などのステップ用
    {
        step = STEP.Other;
    }


    void Start()
    {
        // 煙
        WindEffect = Instantiate(WindEffectDefault, transform.position, Quaternion.identity) as GameObject;
        // The smoke starts disabled. Wind_ON moves it to the player and enables it.
        WindEffect.particleEmitter.enabled = false;

        // 軌跡
        trajectory[0] = Instantiate(TrajectoryDefault[0], transform.position, Quaternion.identity) as GameObject;
        trajectory[1] = Instantiate(TrajectoryDefault[1], transform.position, Quaternion.identity) as GameObject;

        trajectory[1].particleEmitter.emit = false;
        trajectory[0].particleEmitter.emit = false;

        wakkaMake.Init(0.2f);
        MTRect.Set(0, 0, MTTexture.width, MTTexture.height, MTTexture.width, MTTexture.height);
        // Order matters here: entry 0 serves STEP.NOMAL and entry 1 serves STEP.Other.
        Step_Update = new Player.STEP_Update[]
        {             // ステップアップデート用
            new Player.STEP_Update( Run_Update ),
            new Player.STEP_Update( OTHER_Update ),
        };
        Step_FixedUpdate = new Player.STEP_FixedUpdate[]
        {             // ステップフィックスアップデート用
            new Player.STEP_FixedUpdate( Run_FixedUpdate ),
            new Player.STEP_FixedUpdate( OTHER_FixedUpdate ),
        };
    }

    /**
         * @brief Update
         */
    void Update()
    {
        Step_Update[step]();

    }

    /**
         * @brief FixUpdate
         */
    void FixedUpdate()
    {
        Step_FixedUpdate[step]();
    }

    // ステップアップデート用
    /**
         * @param void
         */
    void Run_Update()
    {
    }

    // ステップフィックスアップデート用
    /**
         * @param void
         */
    void Run_FixedUpdate()
    {
        // リアルタイム入力ではなく、フレーム間入力で処理する
        if (!Camera_Angle.Ins.RealTime)
        {
            //// プレイヤー移動 ////
            // マウスが押された瞬間、
            // または
            // マウスが押されている間

            //// EN判定 ////
            if (!PlayerStatus.RecoveryState)
            {
                // While EN recovery is not running, every tick with the button just pressed or
                // held adds the current mouse vector to the stroke. During recovery the stroke
                // stops growing, but a release below is still handled.
                if (FixedUpdateMouse.ButtonDown(0) || FixedUpdateMouse.Button(0))
                {
                    BMMM.Vec_Input();
                }
            }
            // On release the stroke is handed to Vec_Output with the rigidbody. Only when that
            // reports a launch do the animation, shot effect, trails and ripple timer start.
            if (FixedUpdateMouse.ButtonUp(0))
            {
                // 振りきったら
                if (BMMM.Vec_Output(rigidbody))
                {
                    GDTManager.Ins.animation_restart(Game_Main.GDTID.Chibimira);
                    // ショット時のエフェクト
                    GameObject obj = Instantiate(ShotEffect, transform.position, Quaternion.identity) as GameObject;
                    // The fireworks scale with the stroke's output count. For example, an
                    // OutputCount of 10 sets both min and max emission to 15 and multiplies the
                    // random velocity by 15.
                    obj.transform.FindChild("Fireworks").particleEmitter.maxEmission = BMMM.OutputCount * 1.5f;
                    obj.transform.FindChild("Fireworks").particleEmitter.minEmission = BMMM.OutputCount * 1.5f;
                    obj.transform.FindChild("Fireworks").particleEmitter.rndVelocity *= BMMM.OutputCount * 1.5f;
                    // 軌跡
                    trajectory[1].particleEmitter.emit = true;
                    trajectory[0].particleEmitter.emit = true;

                    // パーティクル生成
                    wakkaMake.zero();
                    wakkaMake.start();
                }
            }
        }

        // 軌跡座標
        trajectory[0].transform.position = transform.position;
        // The trails follow the player on every tick whether or not they emit, so turning emission
        // back on starts the trail at the current position.
        trajectory[1].transform.position = transform.position;

        // 移動タイプを選択して行う
        if (BMMM.MoveType(move_type, power, powerY, move_flame, rigidbody))
        {
            // Count ticks the 0.2 s timer set in Start, so ripples spawn at that spacing while
            // moving.
            if (wakkaMake.Count())
            {
                ripple.Make(gameObject, wakka);
            }
        }
        else
        {
            // When MoveType reports no movement, trail emission stops and the ripple timer is
            // stopped, which ends the shot's effects.
            if (trajectory != null)
            {
                trajectory[0].particleEmitter.emit = false;
                trajectory[1].particleEmitter.emit = false;
            }
            wakkaMake.stop();
        }
        //// プレイヤー移動 ////


        // ゲームオーバー
        if (transform.position.y <= Game_Main.Ins.GameOverLine)
        {
            // This check runs on every Run step tick, whether or not Camera_Angle's RealTime flag
            // is set. Reaching GameOverLine height or lower ends the game.
            Game_Main.Ins.CallGameOver();
        }
    }

    void OTHER_Update()
    {
        // In the Other step, every frame calls Cancel. Unless recovery is running with no input,
        // Cancel refunds EN for the pending stroke and clears it.
        PlayerStatus.Cancel();
    }

    void OTHER_FixedUpdate()
    {

    }

    // ラインをドローする
    /**
         * @brief 入力された点を順に線で結んで描画する
         * また、AspectFix対応
         */
    public void DrawMousePoint()
    {
        DrawData = BMMM.Draw();                         // ドローデータ取得

        // Each consecutive pair of points becomes one textured segment. The helper sizes a rect to
        // the segment, the GUI is rotated about its centre, the texture is drawn, and the matrix
        // is reset so the next rotation does not stack. With n points, n-1 segments are drawn;
        // with zero or one point, nothing is drawn.
        for (int i = 0; i < DrawData.Length - 1; i++)
        {
            Trajectory2D.Calculate(MTRect, DrawData[i], DrawData[i + 1]);
            GUIUtility.RotateAroundPivot(Trajectory2D.Angle, Trajectory2D.DrawCenter);
            Graphics.DrawTexture(Trajectory2D.Point, MTTexture, MTRect.RECT, 0, 0, 0, 0);
            GUI.matrix = Matrix4x4.identity;
        }
    }

    public void OutPutClear()
    {
        BMMM.OutPutClear();
    }

    /**
     * @brief inputカウント用
    */
    public int InputCount
    {
        // This is the number of samples in the current stroke. PlayerStatus.Cancel multiplies it
        // to refund EN.
        get
        {
            return BMMM.InputCount;
        }
    }
    /**
     * @brief inputのクリア用
    */
    public void Input_Clear()
    {
        BMMM.Input_Clear();
    }

    /**
     * @brief 線消え用
    */
    public void DrawClear()
    {
        BMMM.DrawClear();
    }

    /**
         * @brief 風が出る。
         * @param void
         * 
         * */
    public void Wind_ON()
    {
        // The smoke is placed at the player only when switched on and does not follow the player
        // afterwards.
        WindEffect.transform.position = transform.position;
        WindEffect.particleEmitter.enabled = true;
    }

    /**
     * @brief 風が終わる。
     * @param void
     * 
     * */
    public void Wind_OFF()
    {
        WindEffect.particleEmitter.enabled = false;
    }


    /// <summary>
    /// Uses shared static scratch state. Calculate fills the fields and Angle, Point and DrawCenter
    /// read them back, so each read must come after the Calculate call for the same segment.
    /// </summary>
    private static class Trajectory2D
    {
        // グローバル
        private static Vector2 angle_calculate;
        private static Vector2 mouse_center;
        private static Vector2 draw_center;
        private static Rect point = new Rect();

        //----------------------------------------------------------------------------------------------
        // 計算関数
        // note : 計算結果の線を返す。各情報はstatic
        // argu : Now 現在位置, Next 次の点
        // retu : void
        public static void Calculate(UnityRectChange MTRect, Vector3 Now, Vector3 Next)
        {
            // For Now (0,0) and Next (30,40), the delta is (30,40) and the midpoint is (15,20). If
            // My.math.Distance gives 50, the rect is 51 tall, its top is at Screen.height - 20 -
            // 25.5, and it is centred on x = 15.
            angle_calculate.x = Next.x - Now.x;      // 座標演算移動量
            angle_calculate.y = Next.y - Now.y;
            mouse_center.x = (Next.x + Now.x) / 2;     // 移動量の中間点
            mouse_center.y = (Next.y + Now.y) / 2;
            // Screen y is flipped because GUI space grows downward while the input points grow
            // upward; the rect is centred on the segment's midpoint and as long as the segment.
            point.Set(mouse_center.x - (MTRect.width * AspectFix.Scale / 2), Screen.height - mouse_center.y - (Distance(Now, Next) / 2), MTRect.width * AspectFix.Scale, Distance(Now, Next));
            // The pivot works out to (midpoint x, Screen.height - midpoint y), which is the
            // segment's midpoint in GUI coordinates.
            draw_center.Set(point.center.x, point.center.y);
        }

        //----------------------------------------------------------------------------------------------
        // 角度計算ゲッター関数
        public static float Angle
        {
            get
            {
                // Converts the segment's direction to degrees in GUI rotation terms. A segment
                // pointing up, (0,1), gives -90 + 90 = 0, and one pointing right, (1,0), gives 90.
                // The texture's length therefore lies along the segment.
                return (-Mathf.Atan2(angle_calculate.y, angle_calculate.x) + Mathf.PI / 2) * 180 / Mathf.PI;
            }
        }
        // 描画範囲
        public static Rect Point
        {
            get
            {
                return point;
            }
        }

        // 描画中心
        public static Vector2 DrawCenter
        {
            get
            {
                return draw_center;
            }
        }

        // 距離計算
        public static float Distance(Vector3 Now, Vector3 Next)
        {
            // One unit is added to every segment length, so points whose distance is 0 still give
            // a rect of height 1.
            return My.math.Distance(Now, Next) + 1;
        }
    }
}
