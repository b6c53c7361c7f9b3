/*
 * Small Unity behaviours for stage objects that act on moving bodies, each filtering contacts
 * through My.Tag.MoveObject. Four reflectors replace or scale the body's velocity on contact and
 * then remove any upward part. When the body is the player, they also clear the player's stroke
 * output. RollBar only spins. GearObject, RollObject and YaxisRollObject spin each physics tick
 * and also carry a touching body round their own position by a per-tick rotation, skipping this
 * while timeScale is 0. SceneWarpPlain sets its material once and spins a fixed amount each frame.
 */
using UnityEngine;

public class ReflectAdd : MonoBehaviour
{
	public float repel = 1.0f; //反射制度を高める
	
	void OnTriggerEnter (Collider other) 
	{
        if (My.Tag.MoveObject(other))
        {
            // Reverses the incoming direction at a fixed speed equal to repel. For example, a
            // velocity of (3,0,4) with repel 2 becomes (-1.2,0,-1.6).
            other.rigidbody.velocity = -other.rigidbody.velocity.normalized * repel;

            if (other.rigidbody.velocity.y > 0)
            {
                // Removing the positive y part leaves only horizontal and downward motion, so no
                // reflector launches a body upward.
                other.rigidbody.velocity -= Vector3.up * other.rigidbody.velocity.y;
            }
            if (other.transform.tag == "Player")
            {
                // Player contacts also clear the stroke output held by the player's mouse-move
                // manager.
                Player.Ins.OutPutClear();
            }
        }
	}
}

public class ReflectCenter : MonoBehaviour
{
	public float repel = 1.0f; //反射制度を高める
	
	void OnTriggerEnter (Collider other) 
	{
        if (My.Tag.MoveObject(other))
        {
            // Aims away from this object, along the line from its centre to the body entering.
            other.rigidbody.velocity = (other.transform.position - this.transform.position).normalized * repel;

            if (other.rigidbody.velocity.y > 0)
            {
                other.rigidbody.velocity -= Vector3.up * other.rigidbody.velocity.y;
            }
            if (other.transform.tag == "Player")
            {
                Player.Ins.OutPutClear();
            }
        }
	}
}

public class RepelConstant : MonoBehaviour
{
	public float repel = 1.0f; //反射制度を高める
	
	void OnCollisionEnter (Collision collision) 
	{
        if (My.Tag.MoveObject(collision))
        {
            // 円が転がるようになる。
            collision.rigidbody.velocity = collision.rigidbody.velocity.normalized * repel;

            if (collision.rigidbody.velocity.y > 0)
            {
                collision.rigidbody.velocity -= Vector3.up * collision.rigidbody.velocity.y;
            }
            if (collision.transform.tag == "Player")
            {
                Player.Ins.OutPutClear();
            }
        }
	}
}

public class RepelPower : MonoBehaviour
{
	public float repel = 1.0f; //反射制度を高める
	
	void OnCollisionEnter (Collision collision) 
	{
        if (My.Tag.MoveObject(collision))
        {
            // Keeps the direction and multiplies the speed; repel 1.5 turns a speed of 4 into 6.
            collision.rigidbody.velocity *= repel;

            if (collision.rigidbody.velocity.y > 0)
            {
                collision.rigidbody.velocity -= Vector3.up * collision.rigidbody.velocity.y;
            }
            if (collision.transform.tag == "Player")
            {
                Player.Ins.OutPutClear();
            }
        }
	}
}

public class GearObject : MonoBehaviour
{
    public Vector3 Roll; // 回転方向

    // ローテーション
    private void FixedUpdate()
    {
        // Roll is in degrees per second on each axis, applied once per fixed step.
        transform.Rotate(Roll * Time.fixedDeltaTime);
    }

    // y軸から引っ張った方向へ回す。
    // ローテーション
    private void YaxisRoll(Collision collision)
    {
        // 足場が回れば、自然に乗ったままなる

        // プレイヤーの位置はy軸固定
        if (Time.timeScale != 0)
        {
            // The body's offset from this object is rotated about world y by Roll.z times the
            // step, so its height is unchanged. With Roll.z at 90 and a 0.02 s step, the body
            // moves 1.8 degrees round.
            collision.transform.position = transform.position + Quaternion.Euler(0, Roll.z * Time.fixedDeltaTime, 0) * (collision.transform.position - transform.position);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (My.Tag.MoveObject(collision))
        {
            YaxisRoll(collision);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (My.Tag.MoveObject(collision))
        {
            YaxisRoll(collision);
        }
    }
}

public class RollBar : MonoBehaviour
{
    public float Roll = 50f;         // 回転をする

    // 回転をする
    // ローテーション
    private void FixedUpdate()
    {

        transform.Rotate(Vector3.up * Roll * Time.fixedDeltaTime);

    }
}

public class RollObject : MonoBehaviour
{
    public Vector3 Roll; // 回転方向

    // ローテーション
    private void FixedUpdate()
    {
        transform.Rotate(Roll * Time.fixedDeltaTime);
    }

    // ローテーション
    private void YaxisRoll(Collision collision)
    {
        // 足場が回れば、自然に乗ったままなる
        if (Time.timeScale != 0)
        {
            // This uses the full Roll rotation, the same one the object spins by, so the body can
            // move vertically as well.
            collision.transform.position = transform.position + Quaternion.Euler(Roll * Time.fixedDeltaTime) * (collision.transform.position - transform.position);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (My.Tag.MoveObject(collision))
        {
            YaxisRoll(collision);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (My.Tag.MoveObject(collision))
        {
            YaxisRoll(collision);
        }
    }
}

//-----------------------------------------------
// 回る
public class YaxisRollObject : MonoBehaviour
{
    public float Roll = 50f;         // 回転をする

    // ローテーション
    private void FixedUpdate()
    {

        transform.Rotate(Vector3.up * Roll * Time.fixedDeltaTime);

    }

    // 回転をする
    // y軸を中心に回す。
    // ローテーション
    private void YaxisRoll(Collision collision)
    {
        // 足場が回れば、自然に乗ったままなる

        // プレイヤーの位置はy軸固定
        if (Time.timeScale != 0)
        {
            // The body is turned by the same angle the object spins each tick, so it keeps its
            // place relative to the platform.
            collision.transform.position = transform.position + Quaternion.Euler(0, Roll * Time.fixedDeltaTime, 0) * (collision.transform.position - transform.position);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (My.Tag.MoveObject(collision))
        {
            YaxisRoll(collision);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (My.Tag.MoveObject(collision))
        {
            YaxisRoll(collision);
        }
    }
}

//-----------------------------------------------
// プレハブのゴール用(平面地面)
public class SceneWarpPlain : MonoBehaviour
{
    public int StageNumber;

    public Material nomal;
    public Material clear;
    public Material rankS;

    private Game_Main game_main;

    // Use this for initialization
    void Start()
    {
        this.renderer.material = nomal;

    }

    // Update is called once per frame
    void Update()
    {
        // Turns 1 degree per rendered frame, so the spin speed follows the frame rate.
        this.transform.Rotate(Vector3.up * 1f);
    }
}
