/*
 * Each time its Time_Do timer fires, the enemy turns to face the player and charges at speed 40.
 * Contact with the Player costs 1 HP and adds the enemy's velocity to the player's, on every enter
 * and stay physics step.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour {
	private Time_Do T = new Time_Do();
	// Use this for initialization
	void Start () {
		T.Init(1,false);
	}
	void FixedUpdate () {
		if(T.Count(false,false)){
			transform.LookAt(Player.Ins.transform);
			// Velocities are zeroed first so each charge starts at exactly 40 along the new
			// facing.
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.velocity += transform.forward*40;
		}
	}

	public void CollisionPointMove(Collision collision)
	{
		if(collision.gameObject.tag =="Player")
		{
			PlayerStatus.HP_Subtract(1);
			collision.transform.rigidbody.velocity += rigidbody.velocity;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		CollisionPointMove(collision);
	}
	
	void OnCollisionStay(Collision collision)
	{
		CollisionPointMove(collision);
	}
}
