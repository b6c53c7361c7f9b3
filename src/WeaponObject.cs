/*
 * Weapon pickup. When the Player touches it while available, it spawns Effect, plays sounds,
 * switches the weapon to number and hides itself. It reappears once the held weapon is no longer
 * number and the restore timer fires.
 */
using UnityEngine;

public class WeaponObject : MonoBehaviour {
	
	public GameObject Effect;
	
	public int number = 1;
	
	private bool GetEnableFlage = true;
	
	private Time_Do RestoreTime = new Time_Do();
	// Use this for initialization
	void Start () {
		RestoreTime.Init(2,false);
	}
	
	// Update is called once per frame
	void Update () {
		// Because && short-circuits, RestoreTime.Count is called only while hidden and while the
		// held weapon differs from number.
		if( !GetEnableFlage && Weapon.GetChangeID != number && RestoreTime.Count(false,false))
		{
			renderer.enabled = true;
			GetEnableFlage = true;
			RestoreTime.zero();
		}
	}
	
	void Get()
	{
		GameObject effect_clone = Instantiate(Effect,transform.position,Quaternion.identity ) as GameObject;
		SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.itemget);
		
		SoundManager.Ins.PlayVoice(SoundManager.ActCallNumber.getWeapoin);
		
		Weapon.ChangeID(number);
		
		PlayerStatus.GetWeapon();
		
		renderer.enabled = false;
		
		GetEnableFlage = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player" && GetEnableFlage)
		{
			Get();
		}
	}
	void OnTriggerStay(Collider other)
	{
		// Stay lets a player already standing here take it again once it is restored, without
		// leaving first.
		if(other.gameObject.tag == "Player" && GetEnableFlage)
		{
			Get();
		}
	}

}
