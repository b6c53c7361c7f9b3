/*
 * Pushes its own rigidbody once at start with the force vector Add.
 */
using UnityEngine;

public class AddForceObject : MonoBehaviour
{
	//物を吹っ飛ばすコマンド
	//追加する特徴
	
	//速度の強さ
	public Vector3 Add;
	
	//プレイによって特徴のつけ方を変える必要はないと思いだから引数になくてもいい

	void Start()
	{
		this.rigidbody.AddForce(Add.x, Add.y, Add.z);
	}
}
