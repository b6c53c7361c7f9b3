/*
 * Adds frame time to Now and reports when it reaches the target Del, keeping the remainder so
 * repeated use holds its rate. For example, with Del 0.5, Now 0.48 plus 0.03 returns true and
 * leaves Now at 0.01.
 */
using UnityEngine;

public class Time_Do
{
    private float Del = 0;//デルタタイムの設定した値
    private float Now = 0;//カウントした値

    private bool run = true;

    /// <summary>
    /// With first set, Now starts at Del, so the next Count returns true at once.
    /// </summary>
    public void Init(float _Del, bool first = false)
    {
        Del = _Del;

        if (first)
        {
            Now = _Del;
        }
        else
        {
            zero();
        }
    }

    public void Change(float _Del)
    {
        Del = _Del;
    }

    public void Add(float _Del)
    {
        Del += _Del;
    }

    /// <summary>
    /// タイム数を数えて超えたらTRUE
    /// </summary>
    /// <param name="zero">あまり出してもリセットするかどうか</param>
    /// <param name="AnyTimeDo">止まった時も走らせるかどうか</param>
    /// <returns></returns>
    public bool Count(bool zero = false, bool AnyTimeDo = false)
    {
        if (run)
        {
            if (AnyTimeDo)
            {
                Now += _Time.deltaTime;
            }
            else
            {
                Now += Time.deltaTime;
            }

            if (Del <= Now)
            {
                // With zero true, Now is not reduced, so every later call returns true until zero
                // or Init resets it.
                if (!zero)
                {
                    Now -= Del;
                }
                return true;
            }
        }
        return false;
    }

    public bool FixedCount(bool zero)
    {
        if (run)
        {
            Now += Time.fixedDeltaTime;

            if (Del <= Now)
            {
                if (!zero)
                {
                    Now -= Del;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// タイム数を数えて超えたらTRUE
    /// </summary>
    public bool Check()
    {
        // The comparison is strict, so Now equal to Del gives false here but true in Count.
        if (Del < Now)
        {
            return true;
        }
        return false;
    }

    public void start()
    {
        run = true;
    }

    public void stop()
    {
        run = false;
    }

    public void zero()
    {
        Now = 0;
    }

    public void max()
    {
        Now = Del;
    }

    /// <summary>
    /// Fraction of the time left: Del 2 and Now 0.5 give 0.75. Del 0 returns 0 instead of dividing.
    /// </summary>
    public float Rate { get { return Del == 0f ? 0f : 1f - (Now / Del); } }
    public float NOW { get { return Now; } }
    public float DEL { get { return Del; } }
}
