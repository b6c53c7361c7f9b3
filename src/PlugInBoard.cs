/*
 * Stops a tagged object's spin and passes its velocity through My.Velocity.Add with AddWay and all
 * PlugIn flags set. This happens on trigger entry, on every stay frame and on exit.
 */
using UnityEngine;

public class PlugInBoard : MonoBehaviour
{
	public GameObject wakka;
	
	public My.RippleData Ripple1;
	public My.RippleData Ripple2;

	public Vector3 AddWay = Vector3.zero;
	
	My.PlugInVector3 PlugIn = new My.PlugInVector3();
	// Use this for initialization
	void Start()
	{
		this.audio.volume = SoundManager.Ins.volume.SE;
		PlugIn.x = true;
		PlugIn.y = true;
		PlugIn.z = true;
		
	}
	
	void add(Collider other)
	{ 
		if (My.Tag.MoveObject(other))
		{
			if (Time.timeScale != 0)
			{	
				//回転を停止
				other.rigidbody.angularVelocity = Vector3.zero;
				other.rigidbody.velocity = My.Velocity.Add(PlugIn,AddWay,other.rigidbody.velocity);
				//他
				if (other.transform.tag == "Player")
				{
					// The player also gets OutPutClear after its velocity is changed.
					Player.Ins.OutPutClear();
				}
			}
		}
	}
	
	/// <summary>
	/// Sound and ripples run for any collider entering; only the velocity change in add checks the
	/// tag and timeScale.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{ 
		//音と波紋
		this.audio.Play();
		
		//追加
		add(other);
		
		
		//波紋
		Ripple1.Make(other.gameObject, this.wakka);
		Ripple2.Make(other.gameObject, this.wakka); 

	}

	void OnTriggerStay(Collider other)
	{
		add(other);

	}

	
	void OnTriggerExit(Collider other)
	{ 
		add(other);
	}
}
