/*
 * Makes a block alternate between solid and passable each time Switch_Manager sends Switch_Change;
 * the passable state is drawn at 0.3 alpha. Trigger events track whether the player is inside, and
 * a flip while the player overlaps ends the game.
 */
using UnityEngine;

public class Switch_Block : MonoBehaviour {     
	
	/// <summary>
	/// Set and cleared only by trigger events, so it changes only while the collider is a trigger.
	/// </summary>
	private bool dent;
	
	private Color Alpha = new Color(1,1,1,0.3f);
	
	// Use this for initialization
	void Start () {
		// The starting look follows the collider state set in the scene.
		if(collider.isTrigger){
			renderer.material.shader = Shader.Find("Transparent/Diffuse");
			renderer.material.color = Alpha;
		}else{
			renderer.material.shader = Shader.Find("Diffuse");
			renderer.material.color = Color.white;
		}
	}
	
	void Switch_Change () {
		
		// The flip happens first, and the branch then styles the new state.
		collider.isTrigger = !collider.isTrigger;
		
		if(collider.isTrigger){
			if(dent){
				Game_Main.Ins.CallGameOver();
			}
			renderer.material.shader = Shader.Find("Transparent/Diffuse");
			renderer.material.color = Alpha;
		}else{
			if(dent){
				Game_Main.Ins.CallGameOver();
			}
			renderer.material.shader = Shader.Find("Diffuse");
			renderer.material.color = Color.white;
		}
	}
	
	void OnTriggerEnter (Collider other){
		if(other.tag == "Player"){
			dent = true;
		}
	}
	
	void OnTriggerExit (Collider other){
		if(other.tag == "Player"){
			dent = false;
		}
	}
}
