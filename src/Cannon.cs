/*
 * Catches a tagged object entering its trigger, draws it to the cannon's position, then fires it
 * along transform.up at speed. While shot is set, FixedUpdate holds the ball still and moves it
 * part of range each step until T.Count returns true. Add then launches the ball, plays the sound,
 * spawns two ripples and clears shot. If the ball is destroyed meanwhile, DeleteChack resets the
 * state.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
	public GameObject wakka;
	
	public My.RippleData Ripple1;
	public My.RippleData Ripple2;


	bool shot = false;
	public float speed = 100;

	GameObject ball;

	//0.5秒かけて到達する
	const float DEL = 0.5f;
	Time_Do T = new Time_Do();
	
	Vector3 range = Vector3.zero;

	// Use this for initialization
	void Start()
	{
		this.audio.volume = SoundManager.Ins.volume.SE;
		T.Init(DEL, false);
	}

	void speed0()
	{
		ball.rigidbody.angularVelocity = new Vector3(0, 0, 0);
		ball.rigidbody.velocity = new Vector3(0, 0, 0);
		if (ball.tag == "Player")
		{
			Player.Ins.OutPutClear();
		}
	}
	
	void FixedUpdate()
	{
		if(shot != false)
		{
			if (DeleteChack())
			{
				return;
			}
			
			//ぷるぷるを防ぐ
			if (T.Count())
			{
				Add();
			}
			else
			{
				speed0();
				// Each step moves range * fixedDeltaTime / T.DEL; with 0.02 s steps and T.DEL at
				// 0.5, 25 steps cover the whole offset.
				ball.transform.position += range * Time.fixedDeltaTime / T.DEL;
			}
		}
	}
	
	void Add()
	{
		this.audio.Play();
		
		ball.transform.position = this.transform.position;
		ball.rigidbody.angularVelocity = new Vector3(0, 0, 0);
		ball.rigidbody.velocity = transform.up * speed;
		if (ball.tag == "Player")
		{
			Player.Ins.OutPutClear();
		}
		// Clearing shot lets OnTriggerEnter accept a new object.
		shot = false;

		//波紋
		Ripple1.Make(this.ball, this.wakka);
		Ripple2.Make(this.ball, this.wakka);
	}

	void OnTriggerEnter(Collider other) {
		// The !shot check keeps a second object from replacing the one being loaded.
		if (My.Tag.MoveObject(other) && !shot) {
			shot = true;
			ball = other.gameObject;
			speed0 ();
			range = this.transform.position - ball.transform.position;
			
		}
	}

	bool DeleteChack(){
		if (ball != null) {
			return false;
		}
		// The timer is rebuilt so the next shot starts a fresh count.
		T.Init(DEL, false);
		range = Vector3.zero;
		shot = false;
		return true;
		
	}
}
