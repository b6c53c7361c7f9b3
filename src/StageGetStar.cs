/*
 * Shows two two-digit numbers using one material per digit on named children. N1 and N2 show the
 * stars collected in the world, and N3 and N4 the value of StageSubData.BossStageOpen. A zero tens
 * digit is hidden instead of drawn.
 */
using UnityEngine;

public class StageGetStar : MonoBehaviour {
	
	public Material[] MaterialNumber;
	
	private int GetStarCount;
	
	private int NumberMaterial;
	
	public class ChildNumber{
		/// <summary>
		/// These defaults stay in use for any named child that is not found.
		/// </summary>
		public int N1;
		public int N2=1;
		public int N3=2;
		public int N4=3;
		public int kanban=4;
	}
	ChildNumber childnumber = new ChildNumber();
	
	private Transform[] Child;
	
	// Use this for initialization
	void Start () {
		
		// MaterialNumber needs entries 0 to 9, one per digit.
		GetStarCount = StageSubData.Get_One_World_Star();
		
		//子供の名前取得
		Child= transform.GetComponentsInChildren<Transform>();
		
		int childcount = 0;
		foreach(Transform obj in Child){
			if(obj.name == "N1")
			{
				childnumber.N1 = childcount;
			}
			
			if(obj.name == "N2")
			{
				childnumber.N2 = childcount;
			}
			
			if(obj.name == "N3")
			{
				childnumber.N3 = childcount;
			}
			
			if(obj.name == "N4")
			{
				childnumber.N4 = childcount;
			}
			
			if(obj.name == "kanban")
			{
				childnumber.kanban = childcount;
			}
			
			childcount++;
		}
		
		//1桁目
		NumberMaterial = GetStarCount%100/10;
		if(NumberMaterial == 0)
		{
			Child[childnumber.N1].renderer.enabled = false;
		}
		else
		{
			Child[childnumber.N1].renderer.material = MaterialNumber[NumberMaterial];
		}
		
		//2桁目
		NumberMaterial = GetStarCount%10;
		Child[childnumber.N2].renderer.material = MaterialNumber[NumberMaterial];
		
		//3桁目
		NumberMaterial = StageSubData.BossStageOpen()/10;
		if(NumberMaterial == 0)
		{
			Child[childnumber.N3].renderer.enabled = false;
		}
		else
		{
			Child[childnumber.N3].renderer.material = MaterialNumber[NumberMaterial];
		}
		
		//4桁目
		NumberMaterial = StageSubData.BossStageOpen()%10;
		Child[childnumber.N4].renderer.material = MaterialNumber[NumberMaterial];
		
	}
}
