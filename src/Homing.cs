/*
 * After ActivationTime, waits until the player is within ActivationRange, then stays active for
 * good. While active it moves speed units forward each fixed step and, when the interval timer
 * fires, turns toward the player.
 */
using UnityEngine;

public class Homing : MonoBehaviour {
	private Time_Do IntervalTime = new Time_Do();
	private Time_Do activationtime = new Time_Do();
	public float speed = 0.1f;
	public float interval = 1;
	public float rad = 0.5f;
	public float ActivationRange = 100;
	public float ActivationTime = 2;
	private bool ActivationRangeFlage = false;
	// Use this for initialization
	void Start () {
		IntervalTime.Init(interval ,true );
		activationtime.Init(ActivationTime,false );
	}
	
	void FixedUpdate () {
		if(activationtime.FixedCount(true)){
			if(ActivationRangeFlage)
				{
				// Each turn covers the fraction rad × fixedDeltaTime of the remaining angle. With
				// rad 0.5 and 0.02 that is 1 percent.
				if(IntervalTime.FixedCount(false))transform.rotation = Quaternion.Slerp(transform.rotation ,Quaternion.LookRotation(Player.Ins.transform.position - transform.position),rad * Time.fixedDeltaTime);
				transform.position += transform.forward*speed;
			}
			else if(My.math.Distance(Player.Ins.transform.position,transform.position) < ActivationRange){
			ActivationRangeFlage = true;
			}
		}
	}
}
