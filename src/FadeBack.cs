/*
 * Draws a texture over the fixed-aspect play area at an opacity that callers set directly through
 * Input, with no animation of its own, and keeps one instance alive across scene loads.
 */
using UnityEngine;

public class FadeBack : MonoBehaviour {
	protected static FadeBack instance;

	public Texture2D fadeOutTexture;
	private float alpha  = 0.0f;
	private Rect  rect;
	private Color color  = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	public int drawDepth = -1000;


	public static FadeBack Ins {
		get {
			if ( instance == null ) {
				instance = (FadeBack)FindObjectOfType(typeof(FadeBack));
				
				if ( instance == null) {
					Debug.LogError ("FadeBack Instance Error");
				}
			}
			
			return instance;
		}
	}

	private void Awake () {
		GameObject[]	objs = GameObject.FindGameObjectsWithTag("FadeBack");
		// The tag count includes this object, so any second one destroys itself.
		if (objs.Length > 1) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);	//　リロード時に破棄しないオブジェクト
		}
	}

	void OnGUI () {
		rect.Set (AspectFix.Black.Width, AspectFix.Black.Height, AspectFix.Fix.Width, AspectFix.Fix.Height);
		
		color.a = alpha;
		
		// Fully transparent overlays skip the draw.
		if( alpha > 0.0f ) {
			GUI.color = color;
			GUI.depth = drawDepth;
			GUI.DrawTexture( rect, fadeOutTexture );
		}
	}
	public void Input(float _Input) {
		alpha = _Input;
	}

}
