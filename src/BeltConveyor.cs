/*
 * Moves tagged objects along this object's forward axis and scrolls the textures of six named
 * child faces so the belt looks like it is running. Start first finds the faces by name, then
 * sizes each face's texture from this object's scale. FixedUpdate advances every face's texture
 * offset by SpeedAnimation. Each collision or trigger contact, on enter and on every stay frame,
 * goes to Select_Add.
 */
using UnityEngine;

public class BeltConveyor : MonoBehaviour
{
	public float AddWay;
	
	//子供の防
	private Transform[] Child ;
	/// <summary>
	/// Feeds both AWASERU_X (2 * 50 = 100) and the divisor of the scroll step in SpeedAnimation.
	/// </summary>
	private float TextureLange = 2;
	
	//変数宣言
	public class ChildNumber{
		public int backward;
		public int Buttom;
		public int forward;
		public int left;
		public int right;
		public int Up;
	}
	/// <summary>
	/// Holds indices into Child, not the transforms themselves.
	/// </summary>
	private ChildNumber childnumber = new ChildNumber();
	
	//加速させるか
	public bool  acceleration;
	public float DrawSpeedAdd;
	
	//作成
	void ChildMake()
	{
		// GetComponentsInChildren includes this object's own Transform at index 0. Any face name
		// that is not found keeps index 0 and so refers to the parent.
		Child = this.transform.GetComponentsInChildren<Transform>();
		int i = 0;
		foreach (Transform obj in Child)
		{
			if (obj.name == "backward")
			{
				childnumber.backward = i;
			}
			
			if (obj.name == "Buttom")
			{
				childnumber.Buttom = i;
			}
			
			if (obj.name == "forward")
			{
				childnumber.forward = i;
			}
			
			if (obj.name == "left")
			{
				childnumber.left = i;
			}
			
			if (obj.name == "right")
			{
				childnumber.right = i;
			}
			
			if (obj.name == "Up")
			{
				childnumber.Up = i;
			}
			// i counts every Transform visited, so each stored value is a Child index; if two
			// children share a name, the later one wins.
			i += 1;
		}

	}
	
	//開始時
	void Start()
	{
		// ChildMake must run first so the indices below are filled.
		ChildMake();
		
		//上
		Child[childnumber.forward].renderer.material.mainTextureScale = new Vector2(transform.localScale.x/AWASERU_X,(transform.localScale.y)/(TextureLange/Time.fixedDeltaTime));
		// Scale u is the face width over AWASERU_X, and v is the length over
		// TextureLange/fixedDeltaTime. With a 0.02 s step, a scale of 10 gives u = 10/100 = 0.1
		// and v = 10/100 = 0.1. The left and right faces use y and z, while the bottom and up
		// faces use x and z.
		Child[childnumber.backward].renderer.material.mainTextureScale = new Vector2(transform.localScale.x/AWASERU_X,(transform.localScale.y)/(TextureLange/Time.fixedDeltaTime));
		Child[childnumber.left].renderer.material.mainTextureScale = new Vector2(transform.localScale.y/AWASERU_X,(transform.localScale.z)/(TextureLange/Time.fixedDeltaTime));
		Child[childnumber.right].renderer.material.mainTextureScale = new Vector2(transform.localScale.y/AWASERU_X,(transform.localScale.z)/(TextureLange/Time.fixedDeltaTime));
		Child[childnumber.Buttom].renderer.material.mainTextureScale = new Vector2(transform.localScale.x/AWASERU_X,(transform.localScale.z)/(TextureLange/Time.fixedDeltaTime));
		Child[childnumber.Up].renderer.material.mainTextureScale = new Vector2(transform.localScale.x/AWASERU_X,(transform.localScale.z)/(TextureLange/Time.fixedDeltaTime));
		
	}
	
	
	float SpeedAnimation{
		get{
			// Per-step offset: with DrawSpeedAdd 0, fixedDeltaTime 0.02 and AddWay 5, it is 0.02 *
			// 5 / 2 = 0.05.
			return DrawSpeedAdd + Time.fixedDeltaTime * AddWay / TextureLange;
		}
	}
	float AWASERU_X{
		// With TextureLange 2 this is 100.
		get{return TextureLange * 50;}
	}
	
	//更新時
	void FixedUpdate()
	{
		//上書き
		Child[childnumber.backward].renderer.material.mainTextureOffset = new Vector2(0,Child[childnumber.backward].renderer.material.mainTextureOffset.y + SpeedAnimation);
		// Only v advances; u is reset to 0 each step, and v keeps accumulating without being
		// wrapped.
		Child[childnumber.forward].renderer.material.mainTextureOffset = new Vector2(0,Child[childnumber.forward].renderer.material.mainTextureOffset.y + SpeedAnimation);
		Child[childnumber.Buttom].renderer.material.mainTextureOffset = new Vector2(0,Child[childnumber.Buttom].renderer.material.mainTextureOffset.y + SpeedAnimation);
		Child[childnumber.left].renderer.material.mainTextureOffset = new Vector2(0,Child[childnumber.left].renderer.material.mainTextureOffset.y + SpeedAnimation);
		Child[childnumber.right].renderer.material.mainTextureOffset = new Vector2(0,Child[childnumber.right].renderer.material.mainTextureOffset.y + SpeedAnimation);
		Child[childnumber.Up].renderer.material.mainTextureOffset = new Vector2(0,Child[childnumber.Up].renderer.material.mainTextureOffset.y + SpeedAnimation);
	}
	
	
	
	public void Select_Add(GameObject game_object)
	{
		//開始前に処理をしてしまうと落ちる
		if (Time.timeScale != 0)
		{
			// With acceleration set, velocity is changed; otherwise position is changed. Both use
			// AddWay and transform.forward through My.Velocity.WaySelectAdd.
			if (acceleration)
			{
				//速度
				game_object.rigidbody.velocity = My.Velocity.WaySelectAdd(AddWay,game_object.rigidbody.velocity,transform.forward);
			} else {
				//位置
				game_object.rigidbody.position = My.Velocity.WaySelectAdd(AddWay,game_object.rigidbody.position,transform.forward);
			}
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
