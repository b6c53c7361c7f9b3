/*
 * Launcher that, after InitTime, fires a scaled copy of BulletObject each time the make timer
 * fires. It launches the copy forward at Power plus random jitter and destroys it after LifeTime.
 * After MagazineMax shots the cool timer is reset, pausing fire for CoolTime. With ShowPlayer set
 * it turns to face the player every frame.
 */
using UnityEngine;

public class MakeObject : MonoBehaviour {
	
	public GameObject BulletObject;
	
	private Time_Do T_MakeTime;
	private Time_Do T_InitTime;
	private Time_Do T_CoolTime;
	
	public float InitTime = 1;//プレイヤーに合わせてオブジェクトが発車するまでの時間。
	public float MakeTime=1;//オブジェクトを打つ時間。
	public float CoolTime=1;
	public float LifeTime = 1;//オブジェクトの生存時間。
	public float MagazineMax = 10;//最大落下
	private int magazine;
	public float Power = 100;//力
	public float Scale = 10;//スケール　大きくしていくにつれて当たり判定も大きくなるので
	public Vector3 RandData = Vector3.zero;//ランダム
	
	public bool ShowPlayer = false;
	// Use this for initialization
	void Start () {
		T_MakeTime = new Time_Do();
		T_MakeTime.Init(MakeTime,true);
		
		T_InitTime = new Time_Do();
		T_InitTime.Init(InitTime, false);
		
		T_CoolTime = new Time_Do();
		T_CoolTime.Init(CoolTime,false);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(ShowPlayer){
			transform.LookAt(Player.Ins.transform.position);
		}
		
		// The gates are nested, so the cool and make timers are only checked once the initial
		// delay has passed.
		if(T_InitTime.Count(true,false))
		{
			
			if(T_CoolTime.Count(true,false))
			{
				if(T_MakeTime.Count(false,false))
				{
					GameObjectMake();
					
					MagazineReLoad();
				}
			}
		}
	}
	
	void GameObjectMake()
	{
		// Spawns clear of the launcher: half its y scale plus half the bullet size. A y scale of 4
		// and Scale 10 give 7 units ahead.
		GameObject clone = Instantiate(BulletObject,transform.position + transform.forward*(transform.localScale.y/2+Scale/2) ,Quaternion.identity ) as GameObject;
		// BulletObject must carry a Rigidbody.
		clone.rigidbody.velocity+= transform.forward * Power;
		RandomSetting(ref clone);
		clone.transform.localScale = new Vector3(Scale,Scale,Scale);
		Destroy(clone,LifeTime);
	}
	
	void RandomSetting(ref GameObject clone){
		
		// Each axis gets a uniform value in ±RandData along the launcher's own axes; a zero
		// component adds nothing.
		clone.rigidbody.velocity+= transform.forward * Random.Range(-RandData.z,RandData.z);
		clone.rigidbody.velocity+= transform.up * Random.Range(-RandData.y,RandData.y);
		clone.rigidbody.velocity+= transform.right * Random.Range(-RandData.x,RandData.x);
	}
	
	/// <summary>
	/// チャージ
	/// </summary>
	void MagazineReLoad(){
		
		// With MagazineMax 10, the 10th shot resets the count and restarts the cool timer.
		if( ++ magazine >= MagazineMax ){
			T_CoolTime.zero();
			magazine = 0;
		}	
	}
}
