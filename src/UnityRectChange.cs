/*
 * Converts a pixel rectangle measured from a texture's top-left into a normalized Rect measured
 * from its bottom-left, as Unity texture coordinates expect, and keeps the pixel width and height
 * for width and height. For example, on a 512×256 texture, x 64, y 32, width 128 and height 64
 * give Rect(0.125, 0.625, 0.25, 0.25).
 */
using UnityEngine;

//A rectangle defined by X and Y position, width and height.

public class UnityRectChange
{
    private float normalX;
    private float normalWidth;
    private float normalHeight;

    private Rect rect;
    private float pixelWidth;
    private float pixelHeight;

    /// <summary>
    /// Leaves rect at its all-zero default until Set is called.
    /// </summary>
    public UnityRectChange() { }

    public UnityRectChange(float _x, float _y, float _width, float _height, float textureWidth, float textureHeight)
    {
        normalX = _x / textureWidth;
        normalWidth = _width / textureWidth;
        normalHeight = _height / textureHeight;
        pixelWidth = _width;
        pixelHeight = _height;
        // The flip uses the rectangle's lower edge, y + height, so the result's y is that edge's
        // distance from the bottom.
        rect = new Rect(normalX, (textureHeight - (_y + _height)) / textureHeight, normalWidth, normalHeight);
    }

    public UnityRectChange(Rect _rect, float Size, float textureWidth, float textureHeight)
    {
        normalX = _rect.xMin / textureWidth;
        normalWidth = _rect.width / textureWidth;
        normalHeight = _rect.height / textureHeight;
        pixelWidth = _rect.width;
        pixelHeight = _rect.height;
        rect = new Rect(normalX, (textureHeight - (_rect.yMin + _rect.height)) / textureHeight, normalWidth, normalHeight);
    }

    public Rect RECT { get { return rect; } }

    public void Set(float _x, float _y, float _width, float _height, float textureWidth, float textureHeight)
    {
        normalX = _x / textureWidth;
        normalWidth = _width / textureWidth;
        normalHeight = _height / textureHeight;
        pixelWidth = _width;
        pixelHeight = _height;
        rect = new Rect(normalX, (textureHeight - (_y + _height)) / textureHeight, normalWidth, normalHeight);
    }

    public void Set(Rect _rect, float textureWidth, float textureHeight)
    {
        normalX = _rect.xMin / textureWidth;
        normalWidth = _rect.width / textureWidth;
        normalHeight = _rect.height / textureHeight;
        pixelWidth = _rect.width;
        pixelHeight = _rect.height;

        rect = new Rect(normalX, (textureHeight - (_rect.yMin + _rect.height)) / textureHeight, normalWidth, normalHeight);
    }
    public float width { get { return pixelWidth; } }
    public float height { get { return pixelHeight; } }
}
