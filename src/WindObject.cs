/*
 * Invisible wind zone that pushes tagged objects along its up axis with force Add on trigger enter
 * and every stay frame. It turns the player's wind state on while inside and off on exit. Each
 * time the Time_Do timer fires, it spawns a WindRing at its lower face, matching the zone's x and
 * z scale and given the zone's height as the distance to travel.
 */
using UnityEngine;

public class WindObject : MonoBehaviour
{
	public float Add = 0;
	
	//風のリング
	public GameObject ring;
	
	//1.5秒に一回
	Time_Do T;

	// Use this for initialization
	void Start()
	{
		//このスポーンは実態が見える必要がない
		this.renderer.enabled = false;
		
		//リング生産部分
		T = new Time_Do();
		
		T.Init(1.5f, false);
	}
	
	void Update()
	{
		if (T.Count())
		{
			// Position minus half the y scale along up places the ring at the lower face.
			GameObject child = Instantiate(this.ring, this.transform.position - this.transform.up * this.transform.localScale.y / 2, 
			                               Quaternion.identity) as GameObject;
			
			child.transform.eulerAngles = this.transform.eulerAngles;
			// The ring's y scale is fixed at 5, independent of the zone.
			child.transform.localScale = new Vector3(this.transform.localScale.x, 5, this.transform.localScale.z);
			
			child.GetComponent<WindRing>().Add = this.Add;
			child.GetComponent<WindRing>().Range = this.transform.localScale.y;
			
		}
		
		
	}
	
	public void Select_Add(GameObject game_object)
	{
		//開始前に処理をしてしまうと落ちる
		if (Time.timeScale != 0)
		{	
			//プレイヤーの場合
			if (game_object.tag == "Player")
			{
				Player.Ins.Wind_ON();
			}
			game_object.rigidbody.AddForce(this.transform.up * Add);
			
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (My.Tag.MoveObject(other))
		{
			Select_Add(other.gameObject);
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (My.Tag.MoveObject(other))
		{
			Select_Add(other.gameObject);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{ 
			Player.Ins.Wind_OFF();
		}
		
	}
}
