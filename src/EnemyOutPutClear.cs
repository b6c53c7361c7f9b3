/*
 * Clears the player's queued moves when the Player collides with this object.
 */
using UnityEngine;

public class EnemyOutPutClear : MonoBehaviour {

	void OnCollisionEnter(Collision collision){
		if(collision.transform.tag == "Player")	Player.Ins.OutPutClear();
	}
}
