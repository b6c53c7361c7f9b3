using UnityEngine;

//A rectangle defined by X and Y position, width and height.

public class UnityRectChange
{
    private float f1;
    private float f3;
    private float f4;

    private Rect rect;
    private float x;
    private float y;

    public UnityRectChange() { }

    public UnityRectChange(float _f1, float _f2, float _f3, float _f4, float width, float height)
    {
        f1 = _f1 / width;
        f3 = _f3 / width;
        f4 = _f4 / height;
        // x and y keep the pixel width and height for the width and height properties.
        x = _f3;
        y = _f4;
        // Converts a top-left-origin pixel rectangle to a normalized bottom-left-origin one. On
        // 1280x720, (100, 50, 200, 100) gives x 0.078, y (720-150)/720 = 0.79, width 0.156, height
        // 0.139.
        rect = new Rect(f1, (height - (_f2 + _f4)) / height, f3, f4);
    }

    public UnityRectChange(Rect _f, float Size, float width, float height)
    {
        f1 = _f.xMin / width;
        f3 = _f.width / width;
        f4 = _f.height / height;
        x = _f.width;
        y = _f.height;
        rect = new Rect(f1, (height - (_f.yMin + _f.height)) / height, f3, f4);
    }

    public Rect RECT { get { return rect; } }

    public void Set(float _f1, float _f2, float _f3, float _f4, float width, float height)
    {
        f1 = _f1 / width;
        f3 = _f3 / width;
        f4 = _f4 / height;
        x = _f3;
        y = _f4;
        rect = new Rect(f1, (height - (_f2 + _f4)) / height, f3, f4);
    }

    public void Set(Rect _f, float width, float height)
    {
        f1 = _f.xMin / width;
        f3 = _f.width / width;
        f4 = _f.height / height;
        x = _f.width;
        y = _f.height;

        rect = new Rect(f1, (height - (_f.yMin + _f.height)) / height, f3, f4);
    }
    public float width { get { return x; } }
    public float height { get { return y; } }
}
