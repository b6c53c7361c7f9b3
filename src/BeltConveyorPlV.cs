/*
 * Changes tagged objects' rigidbody velocity through My.Velocity.Add with AddWay on collision
 * enter and every stay frame. PlugIn is public and never set here, so its flags come from the
 * Inspector or the type's defaults.
 */
using UnityEngine;

public class BeltConveyorPlV : MonoBehaviour
{
	public Vector3 AddWay ;
	
	//線分判定
	public My.PlugInVector3 PlugIn = new My.PlugInVector3();
	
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
