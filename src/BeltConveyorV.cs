/*
 * On collision enter and on every stay frame, replaces a tagged object's rigidbody velocity with
 * My.Velocity.Add of AddWay and PlugIn. All PlugIn flags are cleared at Start, and the change is
 * skipped while Time.timeScale is zero.
 */
using UnityEngine;

public class BeltConveyorV : MonoBehaviour
{
	public Vector3 AddWay ;
	
	//線分判定
	My.PlugInVector3 PlugIn = new My.PlugInVector3();
	
	void Start ()
	{
		PlugIn.x = false;
		PlugIn.y = false;
		PlugIn.z = false;
	}
	
	
	//速度を変更する
	public void Select_Add(GameObject game_object)
	{
		//開始前に処理をしてしまうと落ちる
		if (Time.timeScale != 0)
		{
			
			//速度
			game_object.rigidbody.velocity = My.Velocity.Add(PlugIn,AddWay,game_object.rigidbody.velocity);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (My.Tag.MoveObject(collision)){
			
			Select_Add(collision.gameObject);
		}
	}
	
	void OnCollisionStay(Collision collision)
	{
		if (My.Tag.MoveObject(collision)){
			
			Select_Add(collision.gameObject);
		}
	}
	
	void OnCollisionExit(Collision collision)
	{
	}
	
}
