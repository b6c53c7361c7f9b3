/*
 * Provides a touchable switch that reports trigger contacts from movers to its Switch_Manager and
 * toggles its look when told. Have_Switch delivers the manager through Get_Switch_Manager; before
 * that, trigger callbacks have no manager to call. flage false means opaque and true means
 * translucent.
 */
using UnityEngine;

public class Switch_Object : MonoBehaviour {	

	public GameObject Effect;
	
	public float hold_up_time;
	
	Switch_Manager switch_manager;
	
	bool flage;
	
	private Color Alpha = new Color(1,1,1,0.3f);
	
	// Use this for initialization
	void Start () {
		
		//--------------
		//サウンド初期化
		
		audio.volume = SoundManager.Ins.volume.SE;
		
		renderer.material.color = Color.white;
	}
	
	void Switch_Change () {
		audio.Play();
		
		PlayerStatus.fukidasi.ShowFlage(Fukidasi.ShowID.Switch);
		
		// The state before toggling picks the look. flage false turns translucent and true turns
		// opaque, then the flag flips.
		if(flage){
			Instantiate(Effect,transform.position,Quaternion.identity);
			renderer.material.shader = Shader.Find("Diffuse");
			renderer.material.color = Color.white;
		}else{
			Instantiate(Effect,transform.position,Quaternion.identity);
			renderer.material.shader = Shader.Find("Transparent/Diffuse");
			renderer.material.color = Alpha;
		}
		
		flage = !flage;
	}
	/// <summary>
	/// Sets the state directly without sound, effect or speech bubble; the manager uses it to reset
	/// objects.
	/// </summary>
	private void Switch_Change_Control(bool call_flage){
		if(call_flage){
			renderer.material.shader = Shader.Find("Transparent/Diffuse");
			renderer.material.color = Alpha;
		}else{
			renderer.material.shader = Shader.Find("Diffuse");
			renderer.material.color = Color.white;
		}
		
		flage = call_flage;
	}
	
	private void Get_Switch_Manager(Switch_Manager _switch_manager){
		switch_manager = _switch_manager;
	}
	
	void OnTriggerEnter(Collider other){
		if(My.Tag.MoveObject(other)){
			// The current flage is passed so the manager can refuse objects already switched on.
			if(switch_manager.GetComponent<Switch_Manager>().Switch_GetEnter(hold_up_time,flage)){
				Switch_Change();
			}
		}
	}
	
	void OnTriggerStay(Collider other){
		if(My.Tag.MoveObject(other)){
			if(switch_manager.GetComponent<Switch_Manager>().Switch_GetStay(hold_up_time,flage)){
				Switch_Change();
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if(My.Tag.MoveObject(other)){
			if(switch_manager.GetComponent<Switch_Manager>().Switch_GetExit()){
				Switch_Change();
			}
		}
	}
}
