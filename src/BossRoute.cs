using UnityEngine;

public class BossRoute : MonoBehaviour {
	public float Speed = 10;
	// Use this for initialization
	void Start () {
		// The marker only guides the boss; it is hidden at start.
		transform.renderer.enabled = false;
	}
}
