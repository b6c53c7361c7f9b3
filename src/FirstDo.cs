/*
 * Reapplies AspectFix.ScreenFix in Awake, Start and every Update, also in edit mode, starts and
 * advances _Time's delta time, and calls FixedUpdateMouse.Update each frame. RECT and POINT are
 * plain integer rectangle and point structs.
 */
using UnityEngine;
using My;

[ExecuteInEditMode]
public class FirstDo : MonoBehaviour
{
    public void Awake()
    {
        AspectFix.ScreenFix();
    }

    void Start()
    {
        _Time.StartDeltaTime();
        AspectFix.ScreenFix();
    }

    void Update()
    {
        _Time.UpdateDeltaTime();
        AspectFix.ScreenFix();

        FixedUpdateMouse.Update();
    }
    void FixedUpdate()
    {

    }
}
public struct RECT
{
    public int Left;                             // 領域の左の座標
    public int Top;                              // 領域の上の座標
    public int Right;                            // 領域の右の座標
    public int Bottom;                           // 領域の下の座標

    public RECT(int left, int top, int right, int bottom)
    {
        this.Left = left; this.Top = top; this.Right = right; this.Bottom = bottom;
    }
}
public struct POINT
{
    public int x;
    public int y;

    public POINT(int X, int Y)
    {
        this.x = X; this.y = Y;
    }
}
