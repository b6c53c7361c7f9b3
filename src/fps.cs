/*
 * Counts frames in Update and, once at least one second of real time has passed, stores the frame
 * count divided by the elapsed time, truncated, for OnGUI to draw. For example, 58 frames over
 * 1.02 s gives 56.86, shown as "56".
 */
using UnityEngine;

public class fps : MonoBehaviour
{
    public GUIStyle style;

    const float INTERVAL = 1;
    string Text;

    float oldTime;
    float frame;
    float frameRate;

    void Start()
    {
        oldTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        frame++;

        float nowTime = Time.realtimeSinceStartup;
        float dt = nowTime - oldTime;

        if (dt >= INTERVAL)
        {
            frameRate = frame / dt;
            Text = ((int)frameRate).ToString();
            oldTime = nowTime;
            frame = 0;
        }
    }

    void OnGUI()
    {
        // A lower GUI depth draws on top of other OnGUI content that has a greater depth.
        GUI.depth = -2000;
        GUI.Label(new Rect(AspectFix.Black.Width, AspectFix.Black.Height, 100, 100), Text, style);
    }
}
