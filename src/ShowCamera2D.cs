/*
 * Copies Camera_Angle's rotation onto this object after each frame's updates.
 */
using UnityEngine;

public class ShowCamera2D : MonoBehaviour
{
    // 上下を逆に映しているので2重の反転で元に戻す処理 Late
    private void LateUpdate()
    {
        transform.eulerAngles = Camera_Angle.Ins.transform.eulerAngles;
    }
}
