/*
 * Trigger form of the position belt: on trigger enter and on every stay frame, it sets a tagged
 * object's rigidbody position from My.Velocity.Add with AddWay. All PlugIn flags are cleared at
 * Start, and nothing changes while Time.timeScale is zero.
 */
using UnityEngine;

public class BeltConveyorP_Trigger : MonoBehaviour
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
	
	//位置を変更する
	public void Select_Add(GameObject game_object)
	{
		if (Time.timeScale != 0)
		{
			//位置
			game_object.rigidbody.position = My.Velocity.Add(PlugIn,AddWay,game_object.rigidbody.position);
			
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
	
	void OnTriggerExit(Collider other)
	{
	}
	
}
