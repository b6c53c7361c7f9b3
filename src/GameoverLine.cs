using UnityEngine;

public class GameoverLine : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		
		// Game_Main reads this height; the player falls out below it.
		Game_Main.Ins.GameOverLine = transform.position.y;
	}
}
