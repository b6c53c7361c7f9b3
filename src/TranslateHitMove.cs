/*
 * Platform that stays still until a moving object lands on top, then swings back and forth along
 * Range on a cosine path. It pauses StopTime at each end. Riders on top are moved each contact
 * step by the platform's last step displacement, so they travel with it.
 */
using UnityEngine;

public class TranslateHitMove : MonoBehaviour {
	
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
	
	
	bool Hit = false;
	
	// Use this for initialization
	void Start () {
		initway = InitWay;
		stoptime = StopTime;
		// Zero would divide by zero in Angle, so it becomes 1.
		if(RangeTime == 0)RangeTime = 1;
		// The platform starts at one end, so the first stop comes after half a period at the other
		// end.
		rangetime = RangeTime/2;
		// cos(0) is 1, so the start position is one end and DefaultPoint is the centre. Position
		// (0,0,0) with Range (5,0,0) and initway 1 gives centre (-5,0,0) and a path from 0 to -10.
		DefaultPoint = this.transform.position - Range*Mathf.Cos(NowAngle) * initway;
	}
	
	float Angle{
		// One full cycle per RangeTime. With RangeTime 2 and 0.02 this is about 0.063 rad a step,
		// or 100 steps a cycle.
		get{ return Mathf.PI*2 * Time.fixedDeltaTime/RangeTime ; }
	}
	
	void FixedUpdate () {
		// Hit is never reset here, so once touched the platform keeps moving.
		if(Hit){
			if(stop)
			{
				StopFunction();
			}
			else
			{
				MoveFunction();
			}
		}
	}
	
	void MoveFunction(){
		
		CalculatePoint = Range*Mathf.Cos(NowAngle) *initway;
		
		transform.position = DefaultPoint + CalculatePoint;
		
		// Difference between the positions at this angle and the previous one, applied to riders.
		CalculateMove = initway*Range*(Mathf.Cos(NowAngle) - Mathf.Cos(NowAngle - Angle));
		
		NowAngle += Angle;
		
		NowAngle = My.math.ClampAnglePI(NowAngle);
		
		rangetime -= Time.fixedDeltaTime;
		if(rangetime<0){
			// Adds instead of assigning, so the time that overshot carries into the next half
			// period.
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
		// Carries riders only for MoveObject tags, when not paused, and when the contact is from
		// above.
		if(My.Tag.MoveObject(collision) &&Time.timeScale != 0&& My.math.Collision_Above(transform,collision) )//par frame move.
		{
			Hit = true;
			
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
