/*
 * Trigger form of the velocity belt: on trigger enter and on every stay frame, it replaces a
 * tagged object's velocity with My.Velocity.Add of AddWay, with all PlugIn flags cleared at Start.
 */
using UnityEngine;

public class BeltConveyorV_Triger : MonoBehaviour
{
	public Vector3 AddWay ;
	
	//線分判定
	My.PlugInVector3 PlugIn = new My.PlugInVector3();
	
	//開始
	void Start ()
	{
		PlugIn.x = false;
		PlugIn.y = false;
		PlugIn.z = false;
	}


	//速度を変更する
	public void Select_Add(GameObject game_object)
	{
		if (Time.timeScale != 0)
		{
			//速度
			game_object.rigidbody.velocity = My.Velocity.Add(PlugIn,AddWay,game_object.rigidbody.velocity);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (My.Tag.MoveObject(other)){
			
			Select_Add(other.gameObject);
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (My.Tag.MoveObject(other)){
			
			Select_Add(other.gameObject);
		}
	}
	
}
