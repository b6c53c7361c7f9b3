/*
 * Moves the object through waypoints tagged BossRoute, whose names are route numbers. Each fixed
 * step it faces the current waypoint and advances by that waypoint's BossRoute.Speed times
 * fixedDeltaTime. On reaching the waypoint it snaps onto it and picks the next route, in order or
 * at random. Unless DoNotStearGet is set, touching ItemStar objects destroys them and touching a
 * GoalStar calls game over.
 */
using UnityEngine;
public class Boss : MonoBehaviour
{
	GameObject[] BossRoute;
	
	int[] RouteArray;
	
	public int NowRoute = 0;
	
	float Speed = 0;
	
	float FlameSpeed{
		get{ return Speed*Time.fixedDeltaTime; }
	}
	
	int number = 0;
	
	public bool Rand = false;
	
	public bool DoNotStearGet = false;
	// Use this for initialization
	void Start ()
	{
		this.audio.volume = SoundManager.Ins.volume.SE;
		
		BossRoute = GameObject.FindGameObjectsWithTag("BossRoute");
		RouteArray = new int[BossRoute.Length];
		
		number = 0;
		foreach(GameObject obj in BossRoute)
		{
			// Route object names must parse as integers 0 to Length-1. RouteArray maps a route
			// number to its index in the tag search result, whose order is not by name.
			RouteArray[int.Parse(obj.name)] = number;
			
			number++;
		}
		WayChange();
	}
	
	void FixedUpdate(){
		transform.LookAt(BossRoute[RouteArray[NowRoute]].transform.position);
		transform.position += transform.forward*FlameSpeed;
	}
	void WayChange(){
		
		// Wraps past the last route. With 4 routes, NowRoute 4 becomes 0.
		if(BossRoute.Length <= NowRoute)NowRoute = 0;
		
		transform.LookAt(BossRoute[RouteArray[NowRoute]].transform.position);
		
		Speed = BossRoute[RouteArray[NowRoute]].GetComponent<BossRoute>().Speed;
	}
	
	public void CollisionPointMove(Collider collision)
	{
		// Arrival needs the trigger of the current route and a distance within 1.1 steps. With
		// Speed 10 and fixedDeltaTime 0.02 a step is 0.2, so the limit is 0.22.
		if(collision.transform.tag=="BossRoute" && int.Parse(collision.transform.name) == NowRoute && My.math.Distance(transform.position,BossRoute[RouteArray[NowRoute]].transform.position)<=FlameSpeed*1.1)//par frame move.
		{
			transform.position = BossRoute[RouteArray[NowRoute]].transform.position;
			NumberAdd();
			WayChange();
		}
	}
	
	void NumberAdd(){
		if(Rand){
		int randomRoute = Random.Range(0,RouteArray.Length );
		// If the random pick is the current route, the next route is taken instead. It may reach
		// Length, which WayChange wraps to 0.
		if(randomRoute == NowRoute){
		NowRoute ++;}else{
			NowRoute =  randomRoute;}}
		else{
			NowRoute ++;
			}}
	
	public void Star(Collider collision)
	{
		if(!DoNotStearGet){
			if(collision.transform.tag=="ItemStar")
			{
				
				this.audio.Play();
				
				Destroy(collision.transform.gameObject);
			}
			
			if(collision.transform.tag=="GoalStar")
			{
				
				this.audio.Play();
				Game_Main.Ins.CallGameOver();
			}}
	}
	
	void OnTriggerEnter(Collider collision)
	{	
		Star(collision);
		CollisionPointMove(collision);
	}
	
	/// <summary>
	/// Repeats the arrival check while the boss is inside the trigger, since it usually enters
	/// farther away than the 1.1-step limit.
	/// </summary>
	void OnTriggerStay(Collider collision)
	{
		CollisionPointMove(collision);
	}
}
