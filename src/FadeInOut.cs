using UnityEngine;

public class FadeInOut : MonoBehaviour {
	
//  使い方
//	fadeOutTexture遷移で使う黒テクスチャを設定
//	fadeSpeed はフェードアウトのスピード。大きくすると速い。
//	In・Outは現在の消え方を設定できる。
//	fadeSpeedChange	で途中遷移の速度を変更可能
//	ColorBlackで黒に固定
//	ColorWhiteで白に固定
	
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 2.0f;
	private float alpha  = 0.0f;
	private int fadeDir  = 0;
	private Rect  rect;
	private Color color  = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	public int drawDepth = -1000;
	

	void OnGUI () {
		rect.Set (AspectFix.Black.Width, AspectFix.Black.Height, AspectFix.Fix.Width, AspectFix.Fix.Height);
			
		// Alpha moves fadeSpeed per second in the direction of fadeDir, once a frame on the repaint
		// event. At 2.0 a full fade takes 0.5 s, and at 0.5 it takes 2 s.
		if(Event.current.type == EventType.Repaint)
			alpha += fadeDir * fadeSpeed * _Time.deltaTime;	
		// Clamping keeps alpha exactly at 0 or 1 at the ends, which Close and Open need because
		// they compare for equality.
		alpha = Mathf.Clamp01(alpha);	

		color.a = alpha;


		if( alpha > 0.0f ) {
			GUI.color = color;
			GUI.depth = drawDepth;
			GUI.DrawTexture( rect, fadeOutTexture );
		}
	}
	public void In(){
		fadeDir = -1;
	}
	public void Out(){
		fadeDir = 1;
	}

	/// <summary>
	/// Clears the direction so the given alpha holds instead of drifting on the next OnGUI.
	/// </summary>
	public void Input(float _Input) {
		fadeDir = 0;
		alpha = _Input;
	}

	public float Alpha {
		get { 
			return alpha;
		}
	}

	public bool Close {
		get {
			return alpha == 1.0f;
		}
	}
	
	public bool Open {
		get {
			return alpha == 0.0f;
		}
	}

	public void fadeSpeedChange(float _fadeSpeed) {
		fadeSpeed = _fadeSpeed;
	}	
	public void fadeSpeedInit() {
		fadeSpeed = 2.0f;
	}	
	/// <summary>
	/// Changes only the RGB channels. Alpha stays under the control of the fade.
	/// </summary>
	public void ColorBlack() {
		color.r = 0.0f;
		color.g = 0.0f;
		color.b = 0.0f;
	}
	
	public void ColorWhite()
	{
		color.r = 1.0f;
		color.g = 1.0f;
		color.b = 1.0f;
	}
}
