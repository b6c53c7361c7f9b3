/*
 * Keeps a shadow object under the player and tracks whether the player stands on ground.
 * FixedUpdate sphere-casts down from the player. On the tick the result turns true while
 * Player.ground is still false, it plays a landing sound and spawns GroundEffect, then stores the
 * result in Player.ground. LateUpdate ray-casts straight down and places this object just above
 * the hit, aligned to the surface. The shadow is hidden when nothing is hit or the hit is filtered
 * out. Both casts write the shared hit field and use the same layer mask.
 */
using System;
using UnityEngine;

public class RaycastHitShadow : MonoBehaviour
{
	private float distance = 300;                       // 膨大な距離を指定
    private const float showpoint = 0.1f;
	private RaycastHit hit;                             // 計算情報
    private bool ground = false;
    private float Angle45 = 0.75f;

    public GameObject GroundEffect;

    public void LateUpdate ()
	{
		Shadow();
	}

    void Start()
    {
        // The player starts marked as grounded, so the first tick on ground does not count as a
        // landing.
        Player.Ins.ground = true;
    }

    public void FixedUpdate()
    {
        ground = Ground();

        if (ground && !Player.Ins.ground)
        {
            SoundManager.Ins.PlaySE(WallSE.set4);
			Instantiate(GroundEffect, Player.Ins.transform.position, Quaternion.identity);
        }

        Player.Ins.ground = ground;
    }




    // Triggerを無視する
    public bool Trigger()
    {
        // Triggerではない場合
        if (!hit.collider.isTrigger)
        {
            // Any non-trigger collider, and any trigger whose tag lacks SWITCH_Box, counts as a
            // surface for the shadow.
            return true;
        }

        // Switch_Boxではない場合
        if (hit.collider.tag.IndexOf("SWITCH_Box")== -1)
        {
            return true;
        }

        // OFF -> ONにされた、追加の変更時間を付加。
        if (hit.collider.tag == "SWITCH_Box_TouchAddTimeChange_ON")
        {
            // A trigger with one of these six exact switch tags hides the shadow. Any other
            // SWITCH_Box trigger still shows it.
            return false;
        }
        // ON -> OFFにされた、追加の変更時間を付加。
        else if (hit.collider.tag == "SWITCH_Box_TouchAddTimeChange_OFF")
        {
            return false;
        }

        // Box上に乗ってもすぐ切り替わるタグだ
        else if (hit.collider.tag == "SWITCH_Box_TimeChange_ON")
        {
            return false;
        }

        // Box上に乗ってもすぐ切り替わるタグだ
        else if (hit.collider.tag == "SWITCH_Box_TimeChange_OFF")
        {
            return false;
        }

        // Box上に乗るとすぐ切り替わるタグだ
        else if (hit.collider.tag == "SWITCH_Box_TouchChange_ON")
        {
            return false;
        }

        // Box上に乗るとすぐ切り替わるタグだ
        else if (hit.collider.tag == "SWITCH_Box_TouchChange_OFF")
        {
            return false;
        }

        // Switch_Boxである。
        return true;
    }


    public bool Ground ()
	{
		// The sphere's radius is half the player's z scale. It starts that far above the player's
		// position and travels twice the z scale downward.
		if(Physics.SphereCast (Player.Ins.transform.position + Vector3.up * Player.Ins.transform.localScale.z / 2, Player.Ins.transform.localScale.z / 2, -Vector3.up, out hit, Player.Ins.transform.localScale.z * 2, -769))
		{
            // The hit counts only if it lies within half the player's y scale plus 0.2 below the
            // player's centre; with a y scale of 1, that limit is 0.7.
            if (Player.Ins.transform.position.y - hit.point.y <= Player.Ins.transform.localScale.y / 2 + 0.2f)
			{
                // A normal whose x or z component exceeds 0.75 in size, or one that points
                // downward, marks a surface that is not counted as ground.
                if (Math.Abs(hit.normal.x) > Angle45 ||
                    Math.Abs(hit.normal.z) > Angle45 ||
                    hit.normal.y < 0)
                {
                    return false;
                }
                return true;
			}
		}

        return false;
	}
	
	public void Shadow () 
	{
        if (Physics.Raycast(Player.Ins.transform.position, -Vector3.up, out hit, distance, -769) && Trigger())
		{
			renderer.enabled = true;
			// The shadow is lifted 0.1 along world up so it sits just above the surface.
			transform.position = hit.point + Vector3.up * showpoint;
			transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
		}else{
			renderer.enabled = false;
		}
	}
}
