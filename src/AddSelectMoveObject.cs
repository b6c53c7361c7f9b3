/*
 * Changes the motion of tagged objects that touch it in one of three modes chosen by AddType:
 * AddWay is added to velocity, added to position, or applied as a force. Trigger enter and
 * collision enter or stay route through SelectTag to Select_Add. While a tagged collider stays in
 * the trigger, the renderer is grey; it turns white when the collider leaves.
 */
using UnityEngine;

public class AddSelectMoveObject : MonoBehaviour
{
	//種類とひな形
	public string[] AddTypeName = new string[]{"Velocity","Position","AddForce"};
	//テキストのバージョンでプルダウンメニュー。ただ数字をなぞっているだけ。どこかで統一が必要か。
	public int[] AddTypeAry = new int[]{0,1,2};
	public string[] AddPlugInName = new string[]{"Add","PlugIn"};
	public int[] AddPlugInAry = new int[]{0,1};

	/// <summary>
	/// These values must match AddType and the order of AddTypeName and AddTypeAry.
	/// </summary>
	private const int Velocity = 0; //initの数字と対応してるので
	private const int Position = 1;
	private const int AddForce = 2;

	//プラスの数値(SMODの内部データ)
	public int AddType;
	public Vector3 AddWay;

	//その他(プラグイン)
	public int AddPlugIn;

	public bool PlugInX;
	public bool PlugInY;
	public bool PlugInZ;

	//Vector3が設定できないので仕方なく。
	private Vector3 temp;

	//速度加算
	public void VelocityAdd(GameObject game_object){
		float x,y,z;
		
		// A set PlugIn flag overwrites that axis and a clear flag adds to it. For example,
		// velocity (3,0,0) with AddWay (1,5,0), PlugInX false and PlugInY true gives x=4, y=5.
		if (PlugInX == true){
			x = AddWay.x;
		}else{
			x = game_object.rigidbody.velocity.x + AddWay.x;
		}
		
		if (PlugInY == true){
			y = AddWay.y;
		}else{
			y = game_object.rigidbody.velocity.y + AddWay.y;
		}
		
		if (PlugInZ == true){
			z = AddWay.z;
		}else{
			z = game_object.rigidbody.velocity.z + AddWay.z;
		}
		
		// temp is a shared field, but Set overwrites all three components on every call.
		temp.Set(x,y,z);
		
		game_object.rigidbody.velocity = temp;
	}
	
	//位置を動かす
	public void PositionAdd(GameObject game_object){
		float x,y,z;
		
		if (PlugInX == true){
			x = AddWay.x;
		}else{
			x = game_object.rigidbody.position.x + AddWay.x;
		}
		
		if (PlugInY == true){
			y = AddWay.y;
		}else{
			y = game_object.rigidbody.position.y + AddWay.y;
		}
		
		if (PlugInZ == true){
			z = AddWay.z;
		}else{
			z = game_object.rigidbody.position.z + AddWay.z;
		}
		
		temp.Set(x,y,z);
		
		game_object.rigidbody.position = temp;
		
	}
	
	//実際に動かす
	public void Select_Add(GameObject game_object){
		// Nothing moves while the game is paused with timeScale 0.
		if (Time.timeScale != 0){
			switch (AddType){
			case Velocity:
				VelocityAdd(game_object);
				break;
			case Position: 
				PositionAdd(game_object);
				break;
			case AddForce: 
				game_object.rigidbody.AddForce(this.AddWay);
				break;
			// Any AddType outside 0 to 2 leaves the object untouched.
			default:
				
				break;
			}
			
		}
	}
	
	public void SelectTag(Collider other){
		if (My.Tag.MoveObject(other)){
			Select_Add(other.gameObject);
		}
	}
	
	public void SelectTag(Collision other){
		if (My.Tag.MoveObject(other)){
			Select_Add(other.gameObject);
		}
		
	}
	
	void OnTriggerEnter(Collider other) {
		if (My.Tag.MoveObject(other)){
			SelectTag(other);
		}
	}
	/// <summary>
	/// Staying in the trigger only tints; motion is applied on trigger entry alone, whereas
	/// collisions apply it every stay frame.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if (My.Tag.MoveObject(other)){
			renderer.material.color = Color.grey;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (My.Tag.MoveObject(other)){
			renderer.material.color = Color.white;
		}
	}

	void OnCollisionEnter(Collision collision) {
		if (My.Tag.MoveObject(collision)){
			SelectTag(collision);
		}
	}

	void OnCollisionStay(Collision collision) {
		if (My.Tag.MoveObject(collision)){
			SelectTag(collision);
		}
	}
	
	void OnCollisionExit(Collision collision) {
		
	}
	

}
