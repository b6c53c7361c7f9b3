/*
 * Launches tagged objects: on trigger entry, it plays a sound and changes horizontal velocity by
 * add through My.Velocity.XZAdd. It then applies Y through My.Velocity.YPlugIn and spawns two
 * ripples. While the object stays inside, the Y step repeats each frame. Nothing happens while
 * Time.timeScale is zero.
 */
using UnityEngine;

public class JumpBoard : MonoBehaviour
{
	public GameObject wakka;

	public My.RippleData Ripple1;
	public My.RippleData Ripple2;

	public float Y;
	public float add;
	
	//y軸方向の値
	Vector3 AddWay = Vector3.zero;
	
	
	My.PlugInVector3 PlugIn = new My.PlugInVector3();
	// Use this for initialization
	void Start()
	{
		this.audio.volume = SoundManager.Ins.volume.SE;
		// Only the y component of AddWay is used, taken from Y.
		AddWay.y = Y;
		
		PlugIn.x = false;
		PlugIn.y = true;
		PlugIn.z = false;
		
		
	}
	
	void OnTriggerEnter(Collider other)
	{ 
		if (My.Tag.MoveObject(other))
		{
			if (Time.timeScale != 0)
			{	
			    this.audio.Play();

				//最初にxからってしまう
				other.gameObject.rigidbody.velocity = My.Velocity.XZAdd(other.gameObject.rigidbody.velocity, this.add);
				// The Y step runs after the XZ change and works on its result.
				other.gameObject.rigidbody.velocity = My.Velocity.YPlugIn(
					AddWay, other.gameObject.rigidbody.velocity);
				Ripple1.Make(other.gameObject, this.wakka);
				Ripple2.Make(other.gameObject, this.wakka);
			}
		}
	}
	
	//ヘビが引っかかってことが起きないように、ジャンプ板の上にいるところで判定
	void OnTriggerStay(Collider other)
	{
		if (My.Tag.MoveObject(other))
		{
			if (Time.timeScale != 0)
			{
				other.gameObject.rigidbody.velocity = My.Velocity.YPlugIn(
					AddWay, other.gameObject.rigidbody.velocity);
			}
		}
	}
}
