/*
 * Stops this ball from rising by removing positive vertical velocity each physics step. Once it
 * falls to GameOverLine, it is reset to its start position with all motion cleared.
 */
using UnityEngine;

public class PushBall : MonoBehaviour
{
	Vector3 Revival;
	void Start()
	{
		Revival = this.transform.position;
	}
	
	void FixedUpdate()
	{
		if (this.rigidbody.velocity.y > 0)
		{
			this.rigidbody.velocity -= Vector3.up * this.rigidbody.velocity.y;
		}
		
		//リスポーン
		if (this.transform.position.y <= Game_Main.Ins.GameOverLine)
		{
			this.transform.position = Revival;
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
	
}
