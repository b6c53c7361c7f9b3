/*
 * Contact with the Player subtracts damage HP on entering and again on every stay step. The first
 * contact also spawns effect at the player's position.
 */
using UnityEngine;

public class EnemyDamage : MonoBehaviour {
	public GameObject effect;
	public int damage = 1;
	
	// Use this for initialization
	void Start () {
		// Only logs. OnCollisionEnter still instantiates effect on contact.
		if(effect== null)Debug.Log("EnemyDamage NOT effect");
	}
	public void CollisionPointMove(Collision collision)
	{
		if(collision.gameObject.tag =="Player")
		{
			PlayerStatus.HP_Subtract(damage);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Player"){
			GameObject effect_clone = Instantiate(effect,Player.Ins.transform.position,Quaternion.identity ) as GameObject;
		}
		CollisionPointMove(collision);
	}
	
	void OnCollisionStay(Collision collision)
	{
		CollisionPointMove(collision);
	}
}
