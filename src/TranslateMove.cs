/*
 * Platform that swings along Range on a sine path around its start position from the first frame,
 * pausing StopTime at each end. Riders on top are moved each contact step by the platform's last
 * step displacement. initway sets the sign of the angle step, choosing which way it goes first.
 */
using UnityEngine;

public class TranslateMove : MonoBehaviour {

	public int InitWay = 1;//移動の方向に使う変数。
	public string[] InitWayName = new string[]{"Right","Left"};
	public int[] InitWayAry = new int[]{1,-1};
	public float initway;
	public Vector3 Range;//基準から何マス動くか。
	public float RangeTime;//何秒で大きく動くか。
	public float StopTime;//ストップしている時間。

	public float rangetime;
	private float stoptime;
	

	
	float NowAngle = 0;//プレイヤーが動くのに必要な角度。
	
	
	Vector3 DefaultPoint = Vector3.zero;
	
	Vector3 CalculatePoint = Vector3.zero;
	
	Vector3 CalculateMove = Vector3.zero;
	
	bool stop = false;
	// Use this for initialization
	void Start () {
		initway = InitWay;
		stoptime = StopTime;
		if(RangeTime == 0)RangeTime = 1;
		// Starting at the centre, the first end is a quarter period away, then every half period.
		// With RangeTime 4 the stops come at 1 s, 3 s, 5 s and so on.
		rangetime = RangeTime/4;
		DefaultPoint = this.transform.position;
	}
	
	float Angle{
		// The sign of initway reverses the direction; one full cycle takes RangeTime.
		get{ return initway*Mathf.PI*2 * Time.fixedDeltaTime/RangeTime ; }
		}
	
	void FixedUpdate () {
		if(stop)
		{
			StopFunction();
		}
		else
		{
			MoveFunction();
		}
	}
	
	void MoveFunction(){
		
		CalculatePoint = Range*Mathf.Sin(NowAngle);
		
		transform.position = DefaultPoint + CalculatePoint;
		
		// Difference between the positions at this angle and the previous one, added to riders.
		CalculateMove = Range*(Mathf.Sin(NowAngle) - Mathf.Sin(NowAngle - Angle));
		
		NowAngle += Angle;
		
		NowAngle = My.math.ClampAnglePI(NowAngle);
		
		rangetime -= Time.fixedDeltaTime;
		if(rangetime<0){
			// Adds instead of assigning so the overshoot carries into the next half period.
			rangetime += RangeTime/2;
			stop = true;
		}
	}
	
	void StopFunction(){
		CalculateMove = Vector3.zero;
		stoptime -= Time.fixedDeltaTime;
		if(stoptime<0){
			stoptime = StopTime;
			stop = false;
		}
	}
	public void CollisionPointMove(Collision collision)
	{
		if(My.Tag.MoveObject(collision) &&Time.timeScale != 0&& My.math.Collision_Above(transform,collision) )//par frame move.
		{
			collision.transform.position+= CalculateMove;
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
