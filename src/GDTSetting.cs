/*
 * Places and draws one texture region as a 2D GUI element. SetData must be called first: it
 * computes both rectangles, saves the starting scale, initialises animation2d and stores the
 * object used for clicks. Each Run recalculates SRC, which cuts an animated copy of src from the
 * texture, and DST, which turns scale, position, directmove and the SenterSelect modes into the
 * screen rect setpoint. Run then passes clicks to clickstate when Hit is set. Draw renders the cut
 * region into setpoint, rotated about its centre by the object's z angle.
 */
using UnityEngine;

public class GDTSetting : MonoBehaviour
{
	//class定義
	[System.Serializable]
	public class Border
	{
		public int Left;
		public int Right;
		public int Top;
		public int Bottom;
	}

	//インスペクタでのセッティング
	public int ID;
	public int textureID;
	public bool showflag = true;
	public int depth;
	public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public Rect src = new Rect();
	/// <summary>
	/// dst holds only scale factors (localScale * AspectFix.Scale) at origin 0,0; setpoint is the
	/// final screen rect.
	/// </summary>
	private Rect dst = new Rect();
	private Rect setpoint = new Rect();
	private Rect cal_src = new Rect();
	public Vector2 directmove;
	private UnityRectChange cutpoint = new UnityRectChange();
	private ClickState clickstate = new ClickState();
	public Border border;
	public bool Hit;
	public GDTAnimation animation2d;
	private Vector2 proportion;

	private Rect hit_range;

	private GameObject Main;

	private Vector2 MouseYchange;
	private Vector3 defaultscale;


	//説明
	//Senter0:上詰め=0,1:下詰め＝1,中央=2
	public int SenterSelectX;
	public int SenterSelectY;



	// ***** DefaultScaleプロパティ *****
	public Vector3 DefaultScale
	{
		get
		{
			return defaultscale;
		}
	}
	// ***** end プロパティ *****

	
	//初期化
	public void SetData(GameObject _Main)
	{
		
		Calculate();
		defaultscale = this.transform.localScale;
		
		animation2d.init();
		Main =  _Main; 

	}

	// ***** Setpointプロパティ *****
	public Rect Setpoint
	{
		get
		{
			return setpoint;
		}
		set
		{
			setpoint = value;
		}
	}
	// ***** end プロパティ *****

	// ***** CutpointScrプロパティ *****
	public Rect CutpointSrc
	{
		get
		{
			return src;
		}
		set
		{
			src = value;
		}
	}
   
	//test
	public Rect Cal_Src {set{cal_src = value;
		// Setting Cal_Src skips animation2d: the given rect is cut directly and DST is recomputed.
		cutpoint.Set(cal_src,GDTImageData.Ins.texture[textureID].width,GDTImageData.Ins.texture[textureID].height);
		DST();}}

	public void ClickStateInit(){
		clickstate.OutClassInit();
	}
	
	//変更箇所
	public void SRC()
	{
		// Rect is a struct, so animation2d edits only the copy and src stays as set in the
		// Inspector.
		cal_src = src;
		animation2d.Run(ref cal_src);
		cutpoint.Set(cal_src,GDTImageData.Ins.texture[textureID].width,GDTImageData.Ins.texture[textureID].height);
	}

	//変更箇所
	public void DST()
	{
		dst.Set(0, 0, this.transform.localScale.x * AspectFix.Scale, this.transform.localScale.y * AspectFix.Scale);

		switch (SenterSelectX)
		{
		case 0:
			// dst.xMin is always 0, so this centres on the position. Example: src.width 64 and
			// dst.width 1 give -32.
			proportion.x = ((AspectFix.Fix.Width * (dst.xMin)) - (src.width * dst.width / 2));
			break;
		case 1:
			Vector3 vectorchack1 = this.transform.localScale;
			// With a negative x scale, as set by Tern, the width is negative, so x moves right by
			// its magnitude and the rect covers the same span.
			if (vectorchack1.x > 0)
			{
				proportion.x = AspectFix.Fix.Width * (dst.xMin);
			}
			else
			{
				proportion.x = AspectFix.Fix.Width * (dst.xMin) - src.width * dst.width;
			}
			break;
		}
		switch (SenterSelectY)
		{	
		case 0:
			proportion.y = ((AspectFix.Fix.Height * (1 - dst.yMin)) - (src.height * dst.height / 2));
			break;
		case 1:
			Vector3 vectorchack = this.transform.localScale;
			if (vectorchack.y > 0)
			{
				proportion.y = AspectFix.Fix.Height * (1 - dst.yMin);
			}
			else
			{
				proportion.y = AspectFix.Fix.Height * (1 - dst.yMin) - src.height * dst.height;
			}
			break;
		case 2:
			proportion.y = AspectFix.Fix.Height * (dst.yMin);
			break;
		}

		// In Y modes 0 and 1, the Fix.Height added above cancels against the one subtracted here.
		// Mode 2 adds nothing, so its y ends Fix.Height lower.
		setpoint.Set(
			(proportion.x + ((this.transform.position.x + directmove.x) * AspectFix.Scale) + AspectFix.Black.Width),
			(proportion.y + ((directmove.y + this.transform.position.y) * AspectFix.Scale) + AspectFix.Black.Height - AspectFix.Fix.Height),
			src.width * dst.width,
			src.height * dst.height);
		
	}
	
	public void Calculate()
	{
		SRC();
		DST();
	}
	
	public void HitClick(){
		if (Hit == true) {
			clickstate.Run(ID, setpoint,Main);
		}
	}

	public void Run()
	{
		// setpoint must be current before HitClick tests it, so Calculate runs first.
		Calculate();
		HitClick();
	}
	
	//反転
	public void Tern(bool tern)
	{
		if (tern == true)
		{
			// Replaces the whole scale with ±1, discarding any other scale; DST reads the sign.
			this.transform.localScale = new Vector3(-1, 1, 1);
		}
		else
		{
			this.transform.localScale = new Vector3(1, 1, 1);
		}
	}
	
	//結果移し
	public void Draw()
	{

		if (textureID == 13) {
			Debug.Log ("オプション");
		}

		//回転
		GUIUtility.RotateAroundPivot(-transform.eulerAngles.z, setpoint.center);
		//描く
		Graphics.DrawTexture(setpoint, GDTImageData.Ins.texture[textureID],
		                     cutpoint.RECT, border.Left, border.Right, border.Top, border.Bottom, color);
		//回転を戻す
		GUI.matrix = Matrix4x4.identity;
	}


	
}
