/*
 * Spins each fixed step. When the Player enters its trigger, it plays the stage-clear sound and
 * calls CallGoal on the Game_Main found at Start.
 */
using UnityEngine;

public class GoalObject : MonoBehaviour {
	Game_Main game_main;
	// Use this for initialization
	void Start () {
		// Needs an object tagged Game_Main with a Game_Main component in the scene.
		game_main = GameObject.FindGameObjectWithTag("Game_Main").GetComponent<Game_Main>();
	}
	
	void FixedUpdate ()
	{
		transform.Rotate(1,1,1);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag == "Player")
		{
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.stageclear);
			game_main.CallGoal();
		}
		
	}
}
