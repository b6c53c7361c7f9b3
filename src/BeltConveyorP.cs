/*
 * Moves tagged objects that collide with it by replacing their rigidbody position with the result
 * of My.Velocity.Add on AddWay, on contact enter and on every stay frame. It also scrolls its own
 * texture by AddWay.z each physics step.
 */
using UnityEngine;

public class BeltConveyorP : MonoBehaviour
{
	public Vector3 AddWay ;
	public float scrollSpeed1 = 0.1f;

	//線分判定
	My.PlugInVector3 PlugIn = new My.PlugInVector3();

	// Use this for initialization
	void Start ()
	{
		// All three flags are cleared before any contact uses them.
		PlugIn.x = false;
		PlugIn.y = false;
		PlugIn.z = false;
		
		
		// Texture repeats grow with length: a z scale of 100 gives v = 2.
		renderer.material.mainTextureScale = new Vector2(1,transform.localScale.z / 50);
		
	}
	
	//位置を変更する
	public void Select_Add(GameObject game_object)
	{
		//開始前に処理をしてしまうと落ちる
		if (Time.timeScale != 0)
		{
			//位置
			game_object.rigidbody.position = My.Velocity.Add(PlugIn,AddWay,game_object.rigidbody.position);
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
	
	float SpeedAnimation{
		get{
			// With fixedDeltaTime 0.02 and AddWay.z 5, the offset grows 0.1 per step.
			return Time.fixedDeltaTime * AddWay.z;
		}
	}
	void FixedUpdate ()
	{
		renderer.material.mainTextureOffset = new Vector2(0, renderer.material.mainTextureOffset.y + SpeedAnimation);
	}
}
