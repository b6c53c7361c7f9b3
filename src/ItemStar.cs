/*
 * Spins each fixed step. When the Player enters its trigger, it spawns Effect, plays the get-star
 * sound, counts the star and removes its parent object.
 */
using UnityEngine;

public class ItemStar : MonoBehaviour {
	
	public GameObject Effect;
	
	void FixedUpdate ()
	{
		transform.Rotate(2,2,2);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag == "Player")
		{
			GameObject effect_clone = Instantiate(Effect,transform.position,Quaternion.identity ) as GameObject;
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.getstar);
			
			PlayerStatus.GetStar();
			
			// Destroys the parent, and so this object too; the star must sit under a parent.
			Destroy(transform.parent.gameObject);
			
		}
		
	}
}
