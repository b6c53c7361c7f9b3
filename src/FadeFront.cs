/*
 * Wraps the animated fade as a scene-persistent singleton, with presets that switch to a slow
 * white fade-out and then back to the default black fade.
 */
using UnityEngine;

public class FadeFront : FadeInOut {
	protected static FadeFront instance;
	
	public static FadeFront Ins {
		get {
			if ( instance == null ) {
				instance = (FadeFront)FindObjectOfType(typeof(FadeFront));
				
				if ( instance == null) {
					Debug.LogError ("FadeFront Instance Error");
				}
			}
			
			return instance;
		}
	}
	
	private void Awake () {
		GameObject[]	objs = GameObject.FindGameObjectsWithTag("FadeFront");
		if (objs.Length > 1) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);	//　リロード時に破棄しないオブジェクト
		}
	}
	public void DepthInit() {
		drawDepth = -1000;
	}
	/// <summary>
	/// Raising depth from -1000 to -505 lets GUI drawn at lower depths appear above the fade.
	/// </summary>
	public void DepthEnding() {
		drawDepth = -505;
	}
	public void WhiteFadeOutDepthChange() {
		fadeSpeedChange(0.5f);
		ColorWhite();
		Out();
		DepthEnding();
	}
	public void WhiteFadeOut() {
		fadeSpeedChange(0.5f);
		ColorWhite();
		Out();
	}
	public void WhiteFadeEnd() {
		ColorBlack();
		DepthInit();
		fadeSpeedInit();
	}
	public void EndingFadeIn() {
		In();
	}
	/// <summary>
	/// Quitting the application writes the save data.
	/// </summary>
	void OnApplicationQuit() {
		SaveData.WriteSaveData();
	}
}
