/*
 * Coordinates switch blocks and switch objects for one puzzle. The manager's own tag, split on
 * underscores, names the tags to gather. type picks one of four rule sets, dispatched through
 * parallel delegate arrays filled in Start. Index 0 flips once on the first touch, 1 flips on
 * every touch, 2 flips on a repeating timer, and 3 flips while touches keep a timer charged and
 * reverts when it runs out. Switch_Object calls Switch_GetEnter, Switch_GetStay and
 * Switch_GetExit; a true result tells it to toggle itself.
 */
using UnityEngine;
using System;

public class Switch_Manager : MonoBehaviour {

	/// <summary>
	/// Labels in the same order as typeAry and the delegate arrays: entry i describes type value i.
	/// </summary>
	public string[] typeName = new string[]{"FirstTouchChange","TouchChange","TimerChange","TouchAddTimeChange"};
	public int[] typeAry = new int[]{0,1,2,3};
	
	private string[] TagName;
	
	public int type;
	
	public float FlagChangeTime;
	
	private GameObject[] switch_blocks;
	private GameObject[] switch_objects;
	
	private bool first = true;
	
	private bool type4_first = true;
	
	private delegate void Init_Delegate ();
	private Init_Delegate[] init_delegate;
	
	private delegate void Update_Delegate ();
	private Update_Delegate[] update_delegate;
	
	private delegate bool Hit_Enter (float _Time,bool switch_flage);
	private Hit_Enter[] hit_enter;
	
	private delegate bool Hit_Stay (float _Time,bool switch_flage);
	private Hit_Stay[] hit_stay;
	
	private delegate bool Hit_Exit ();
	private Hit_Exit[] hit_exit;
	
	
	
	private Time_Do Show_Time = new Time_Do();
	
	private delegate void Color_Input_Delegate();
	
	private static string[] SplitString = new string[]{"_"};
	
	private void Donot_Have_Switch(){
		// With a tag of SWITCH_MANAGER_TouchAddTimeChange_OFF, this finds blocks tagged
		// SWITCH_Box_TouchAddTimeChange_OFF.
		switch_blocks = GameObject.FindGameObjectsWithTag(TagName[0] + "_Box_" + TagName[2] + "_" + TagName[3]);
		
	}
	
	private void Have_Switch(){
		switch_blocks = GameObject.FindGameObjectsWithTag(TagName[0] + "_Box_" + TagName[2] + "_" + TagName[3]);
		
		switch_objects = GameObject.FindGameObjectsWithTag(TagName[0] + "_Object_" + TagName[2] + "_" + TagName[3]);
		for(int index = 0;index < switch_objects.Length;index++){
			// Gives each object this manager so its trigger callbacks can call back in.
			switch_objects[index].SendMessage("Get_Switch_Manager",this);
		}
	}
	
	private void Tag_Input(){
		// Objects are gathered, and told about the manager, only when the third tag part is not
		// TimeChange.
		if(TagName[2] == "TimeChange"){
			Donot_Have_Switch();
		}else {
			Have_Switch();
		}
	}
	
	//Types
	//---------------------------------------------
	
	private void Type1_Init(){
	}
	
	private void Type2_Init(){
	}
	
	private void Type3_Init(){
	}
	
	private void Type4_Init(){
		Show_Time.stop ();
	}
	
	
	
	
	//--------------------------------------------------
	
	
	void Start () {

		//--------------
		//サウンド初期化
		
		audio.volume = SoundManager.Ins.volume.SE;
		
		
		// The tag needs at least four parts, because Tag_Input reads indices 0, 2 and 3.
		TagName = gameObject.tag.Split(SplitString,System.StringSplitOptions.RemoveEmptyEntries);
		
		Tag_Input();
		
		
		// Only Type4_Init halts the timer afterward; the other types keep it as Init leaves it.
		Show_Time.Init(FlagChangeTime,false);
		
		init_delegate = new Init_Delegate[]{
			new Init_Delegate (Type1_Init),
			new Init_Delegate (Type2_Init),
			new Init_Delegate (Type3_Init),
			new Init_Delegate (Type4_Init)
		};
		
		update_delegate = new Update_Delegate[]{
			new Update_Delegate(Type1_Update),
			new Update_Delegate(Type2_Update),
			new Update_Delegate(Type3_Update),
			new Update_Delegate(Type4_Update)
		};
		
		hit_enter = new Hit_Enter[]{
			new Hit_Enter(Type1_GetEnter),
			new Hit_Enter(Type2_GetEnter),
			new Hit_Enter(Type3_GetEnter),
			new Hit_Enter(Type4_GetEnter)
		};
		
		hit_stay = new Hit_Stay[]{
			new Hit_Stay(Type1_GetStay),
			new Hit_Stay(Type2_GetStay),
			new Hit_Stay(Type3_GetStay),
			new Hit_Stay(Type4_GetStay)
		};
		
		hit_exit = new Hit_Exit[]{
			new Hit_Exit(Type1_GetExit),
			new Hit_Exit(Type2_GetExit),
			new Hit_Exit(Type3_GetExit),
			new Hit_Exit(Type4_GetExit)
		};
		
		
		// type must be 0 to 3 because every delegate array has four entries.
		init_delegate[type]();
		
	}
	
	
	void Update () {

		update_delegate[type]();
	}
	
	//---------------------------------------------------
	
	private void Type1_Update(){
		
	}
		
	private void Type2_Update(){
		
	}
		
	private void Type3_Update(){
		
		// Each time Count reports true, the blocks flip and the sound plays.
		if(Show_Time.Count(false,false)){
			audio.Play ();
			switch_blocks_Switch_Change();
		}
		
	}
		
	private void Type4_Update(){
		
		if(Show_Time.Count(false,false)){
			audio.Play ();
			// On expiry the cycle resets. type4_first re-arms the first-touch flip, and the timer
			// is zeroed and halted. Blocks flip back, and every object is forced opaque without
			// its effect or sound.
			type4_first = true;
			Show_Time.Change(0);
			Show_Time.stop();
			switch_blocks_Switch_Change();
			switch_objects_Switch_Change(false);
		}
		
		// The ON or OFF suffix of the tag chooses which HUD bar shows the remaining time.
		if(tag == "SWITCH_MANAGER_TouchAddTimeChange_OFF"){
			PlayerStatus.SwitchBlueBar = Show_Time.Rate;
		}else if(tag == "SWITCH_MANAGER_TouchAddTimeChange_ON"){
			PlayerStatus.SwitchYellowBar = Show_Time.Rate;
		}
	}
	
	//---------------------------------------------------
	
	//Blockのスイッチ制御-----------------------------
	
	private void switch_blocks_Switch_Change(){
		for(int index = 0;index < switch_blocks.Length;index++){
			switch_blocks[index].SendMessage("Switch_Change");
		}
	}
	
	//Objectのスイッチ制御----------------------------
	
	private void switch_objects_Switch_Change(){
		for(int index = 0;index < switch_objects.Length;index++){
			switch_objects[index].SendMessage("Switch_Change");
		}
	}
	
	private void switch_objects_Switch_Change(bool callflage){
		for(int index = 0;index < switch_objects.Length;index++){
			// SendMessage reaches the private Switch_Change_Control, setting each object's state
			// outright instead of toggling it.
			switch_objects[index].SendMessage("Switch_Change_Control",callflage);
		}
	}
	
	//------------------------------------------------
	
	public bool Switch_GetEnter(float _Time,bool switch_flage){
		// All three entry points forward to the rule set chosen by type. They return true only for
		// index 3.
		return hit_enter[type](_Time,switch_flage);
	}
	
	public bool Switch_GetStay(float _Time,bool switch_flage){
		return hit_stay[type](_Time,switch_flage);
	}
	
	public bool Switch_GetExit(){
		return hit_exit[type]();
	}
	
	//--------------------------------
	
	private bool Type1_GetEnter(float _Time,bool switch_flage){
		// first makes every later touch ignored, so blocks and objects flip exactly once per
		// scene.
		if(first){
			switch_blocks_Switch_Change();
			switch_objects_Switch_Change();
			first = false;
		}
		return false;
	}
	
	private bool Type1_GetStay(float _Time,bool switch_flage){
		return false;
	}
	
	private bool Type1_GetExit(){
		return false;
	}
	//--------------------------------
	
	private bool Type2_GetEnter(float _Time,bool switch_flage){
		switch_blocks_Switch_Change();
		switch_objects_Switch_Change();
		return false;
	}
	
	private bool Type2_GetStay(float _Time,bool switch_flage){
		return false;
	}
	
	private bool Type2_GetExit(){
		return false;
	}
	
	//--------------------------------
	
	private bool Type3_GetEnter(float _Time,bool switch_flage){
		return false;
	}
	
	private bool Type3_GetStay(float _Time,bool switch_flage){
		return false;
	}
	
	private bool Type3_GetExit(){
		return false;
	}
	
	//---------------------------------
	
	private bool Type4_GetEnter(float _Time,bool switch_flage){
		
		// Acts only while the touching object is opaque, which is flage false. The first touch of
		// a cycle flips the blocks, and each touch adds the object's hold_up_time. Returning true
		// makes the object go translucent, so its later Stay calls add nothing. Two objects with
		// hold_up_time 3 each give 6 seconds.
		if(!switch_flage){
			if(type4_first){
				switch_blocks_Switch_Change();
				type4_first = false;
			}
		
			Show_Time.Add(_Time);
			Show_Time.start ();
			return true;
		}
		
		return false;
	}
	
	private bool Type4_GetStay(float _Time,bool switch_flage){
		
		// Same rule as Type4_GetEnter, so an object already inside the trigger still counts once.
		if(!switch_flage){
			if(type4_first){
				switch_blocks_Switch_Change();
				type4_first = false;
			}
		
			Show_Time.Add(_Time);
			Show_Time.start ();
			return true;
		}
		
		return false;
	}
	
	private bool Type4_GetExit(){
		return false;
	}
}
