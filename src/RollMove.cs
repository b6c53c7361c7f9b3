/*
 * Measures how far a stroke turns and converts a stroke's strength into launch power scaled by the
 * current weapon. AngleAdd is fed direction vectors. Its first call resets state and records the
 * starting heading, and each later call adds the absolute change in heading the short way round.
 * GetPower sets the horizontal and vertical power from a strength capped at 30 and calls
 * Weapon.OneShotDestroy when the strength is positive. While the flag is set, the PowerCalculate
 * getters return those powers scaled by the capped turn angle.
 */
using UnityEngine;

[System.Serializable]
public class RollMove
{

    public UnityEngine.Vector3 One = UnityEngine.Vector3.zero;  // 位置用構造体
    public float distance;                                      // 上記の距離ベクトルを算出する。

    private float angle;                                        // 角度の合算
    private float angle_now;                                    // 現在の角度
    private float angle_back;                                   // 一つ前の角度
    private float power;                                        // メモリ情報を入れる
    private float powerY;                                        // メモリ情報を入れる
    private float temp;                                         // 一時置き場

    public bool PowerCalculateFlage = true;                     // 内部で計算を行うかどうかのフラグ
    public const float MAX_ANGLE = 360.0f;       // 最大角度

    public const int MemoryMAX = 60;
    private const float Length = 20.0f;

    private const float MaxNumber = 30f;

    // コンストラクタ
    public RollMove()
    {

    }

    //********************************
    // init
    //********************************
    public void init()
    {
        angle       = 0f;
        angle_now   = 0f;
        angle_back  = 0f;
        power       = 0f;
    }

    //********************************
    // メモリ動作
    //********************************
    public void First()
    {
        angle   = 0f;
        power   = 1f;
    }

    // 角度を加算していく
    public void AngleAdd( bool first , Vector3 vec)
    {
        if (first == false)
        {
            angle_back = angle_now;
            angle_now = Mathf.Atan2(vec.z, vec.x) * 180.0f / Mathf.PI;
            // The heading is in degrees from atan2 of z over x. A step from 170 to -170 has a raw
            // difference of 340, which is over 180, so 360 - 340 = 20 is added instead.
            angle += Mathf.Abs(angle_now - angle_back) > 180 ? MAX_ANGLE - Mathf.Abs(angle_now - angle_back): Mathf.Abs(angle_now - angle_back);
        }
        else
        {
            init();
            angle_now = Mathf.Atan2(vec.z, vec.x) * 180.0f / Mathf.PI;

        }
    }

    // 情報入力用
    public void GetPower(float Memory)
    {
        // Strength above 30 is clamped and plays the shot voice. With an entry whose add is 25 and
        // addY is 0, a strength of 45 gives a power of 750 and a powerY of 0.
        if (Memory > MaxNumber)
        {
            power = MaxNumber * Weapon.Power;
            powerY = MaxNumber * Weapon.PowerY;
            SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.shot);
        }
        else
        {
            power = Memory * Weapon.Power;
            powerY = Memory * Weapon.PowerY;
        }

        if (Memory > 0f)
        {
            // OneShotDestroy resets the weapon only when entry 1 or 5 is in use.
            Weapon.OneShotDestroy();
        }

        PowerCalculateFlage = true;
    }

    //********************************
    // ゲッター
    //********************************

    // 角度ゲッター
    public float Angle
    {
        get
        {
            // Capped at 360, so turning more than once round still counts as one full turn.
            return angle > MAX_ANGLE ? MAX_ANGLE : angle;
        }
    }

    // 加算用ベクトルゲッター
    public float PowerCalculate
    {
        get
        {
            // 内部計算フラグ
            if (PowerCalculateFlage)
            {
                // With rate at 0, the factor is 1 and the stored power is returned unchanged. A
                // non-zero rate would reduce it linearly as the capped angle approaches 360.
                return power * (1 - Angle / MAX_ANGLE * rate);
            }
            // When the flag is cleared, the getters return 1 horizontally and 0 vertically instead
            // of the stored powers.
            return 1f;
        }
    }

    public float PowerCalculateY
    {
        get
        {
            // 内部計算フラグ
            if (PowerCalculateFlage)
            {
                return powerY * (1 - Angle / MAX_ANGLE * rate);
            }
            return 0f;
        }
    }

    // 長さゲッター
    public float LENGTH
    {
        get
        {
            // Scaled by AspectFix.Scale; for example, a scale of 1.5 gives 30.
            return AspectFix.Scale * Length;
        }
    }

    private const float add = 6.0f;   // どのくらいプレイヤーを移動させるか。
    private const float rate = 0.0f; // 減算処理の減算割合。

    public float DISTANCE
    {
        get
        {
            return add;
        }
    }
}
