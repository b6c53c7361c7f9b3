/*
 * Collects the GDTSetting on each GDT-tagged object at Awake, records in ArraySearch where each ID
 * sits in SetTex, and hands that array to each GDTLayer. Update adds play time and runs the
 * settings. Most public methods take an ID, map it through GetArray, and then change that
 * setting's offset, scale, cut rect, animation, colour, depth or flags. The bar helpers turn a
 * mouse x position or a rate into a width, height or offset across consecutive IDs, NumberDraw
 * draws a string as digit frames, and OnGUI paints the letterbox bars.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GDTManager : MonoBehaviour {
	
	protected static GDTManager instance;
	
	public GameObject	Main;
	/// <summary>
	/// IDs must lie from 0 to maxID - 1; an ID that no object registered reads as index 0 and so
	/// addresses SetTex[0].
	/// </summary>
	public int			maxID = 2000;
	GameObject[]		layer;
	public GDTSetting[]	SetTex;
	int[]				ArraySearch;
	Vector3				temp;
	public Texture2D	fadeOutTexture;

    /// <summary>
    /// Lower GUI depths draw on top, and -10000 is well below the fades' -1000, so the letterbox
    /// bars cover them.
    /// </summary>
    int AspectDrawDepth = -10000;
	Rect				temprect;
	

	public static GDTManager Ins {
		get {
			if ( instance == null ) {
				instance = (GDTManager)FindObjectOfType(typeof(GDTManager));
				
				if ( instance == null) {
					Debug.LogError ("GDTManager.Ins Instance Error");
				}
			}			
			return instance;
		}
	}
	
	public void Awake() {
		
		GameObject[] objs = GameObject.FindGameObjectsWithTag("GDT");
		SetTex = new GDTSetting[objs.Length];
		ArraySearch = new int[maxID];
		
		int i = 0;
		foreach(GameObject obj in objs) {
			SetTex[i] = obj.GetComponent<GDTSetting>();
			SetTex[i].SetData(Main);
			// When two objects share an ID, the later one in the found order wins the mapping.
			ArraySearch[SetTex[i].ID] = i;
			++i;
		}
		
		layer = GameObject.FindGameObjectsWithTag("GDTLayer");
		foreach(GameObject obj in layer) {
			// SendMessage calls Set on the layer's components and passes this same array, so the
			// layers see the same setting objects.
			obj.SendMessage("Set", SetTex);
		}
	}
	
	private void Update() {
		// Adding stops once the time reaches PlayTimeMax, so it can overshoot by at most one frame's
		// delta.
		if (SaveData.PlayingTime < SaveDataFileName.PlayTimeMax) {
			SaveData.PlayingTime += _Time.deltaTime;
		}	
		// Every setting runs once per frame, after the play-time update.
		foreach(GDTSetting SetT in SetTex) {
			SetT.Run();
		}
	}

	public void ClickStateInit() {
		foreach(GDTSetting SetT in SetTex) {
			SetT.ClickStateInit();
		}
	}

	/// <summary>
	/// Translates a setting ID into its SetTex index; each ID-based method below goes through here.
	/// </summary>
	int GetArray(int ID) {
		return ArraySearch[ID];
	}
	
	private void FixedUpdate() {  
		FixedUpdateMouse.Last_FixedUpdate();  
	}


	//------------------------------
	
	[System.Serializable]
	public class SwitchBar
	{
		public int Upper;
		public int Ground;
		public float Rate;
		public Rect rect;
		public Rect Base;
		
		/// <summary>
		/// The bar is a piece at Upper over one at Upper + 1. The piece's current cut rect becomes
		/// Base, the full-size reference for each later rate.
		/// </summary>
		public void SwitchBarInit(int _Upper) {
			Rate = 1.0f;
			Upper = _Upper;
			Ground = _Upper + 1;
			Base = GDTManager.Ins.CutpointGet(Upper);
			rect.Set(Base.xMin, Base.yMin, Base.width * Rate, Base.height);
			GDTManager.Ins.CutpointChange(Upper, rect);
		}
		public void SwitchBarDo(float _Rate) {
			// A rate of zero or less hides the piece, and the rect is still updated.
			if(_Rate <= 0.0f) {
				GDTManager.Ins.Showflag(Upper,false);	
			}else{
				GDTManager.Ins.Showflag(Upper,true);			
			}
			Rate = _Rate;	
			// Width scales from the left edge: a Base width of 200 at rate 0.25 gives 50.
			rect.Set(Base.xMin, Base.yMin, Base.width * Rate, Base.height);
			GDTManager.Ins.CutpointChange(Upper, rect);
		}
	}
	
	[System.Serializable]
	public class HeightBar
	{
		public int Upper;
		public int Ground;
		public float Rate;
		public Rect rect;
		public Rect Base;
		
		public void HeightBarInit(int _Upper) {
			Rate = 1.0f;
			Upper = _Upper;
			Ground = _Upper + 1;
			Base = GDTManager.Ins.CutpointGet(Upper);
			// Height shrinks from the top and keeps the bottom edge: Base y 10 and height 100 at
			// rate 0.3 give y 80 and height 30.
			rect.Set(Base.xMin, Base.yMin + Base.height * (1 - Rate), Base.width, Base.height * Rate);
			GDTManager.Ins.CutpointChange(Upper, rect);
			// The piece is then offset by half the height the Ground setpoint loses, for example
			// 35 for a height of 100 at rate 0.3, before division by AspectFix.Scale.
			GDTManager.Ins.directmove(Upper, 0, (GDTManager.Ins.GetSetpoint(Ground).height * (1 - Rate)) / 2);
		}
		public void HeightBarDo(float _Rate) {
			if(_Rate <= 0.0f) {
				GDTManager.Ins.Showflag(Upper,false);	
			}else{
				GDTManager.Ins.Showflag(Upper,true);			
			}
			Rate = _Rate;	
			rect.Set(Base.xMin, Base.yMin + Base.height * (1 - Rate), Base.width, Base.height * Rate);
			GDTManager.Ins.CutpointChange(Upper, rect);
			GDTManager.Ins.directmove(Upper, 0, (GDTManager.Ins.GetSetpoint(Ground).height * (1 - Rate)) / 2);
		}
	}
	
	[System.Serializable]
	public class OptionBar
	{
		public Rect Hit_Rect;
		public Rect Icon_Rect;
		public int Icon;
		public int Hit;
		public float gage;
		public float Rate;
		public Vector2 Center;
		
	}

	/// <summary>
	/// Uses the ID after the icon as the hit area, and places the icon at the bar's serialized Rate
	/// times that area's width.
	/// </summary>
	public void OptionBarInit(OptionBar bar, int _Icon) {
		bar.Icon = _Icon;
		bar.Hit = bar.Icon + 1;
		bar.Hit_Rect = GetSetpoint(bar.Hit);
		bar.Icon_Rect = GetSetpoint(bar.Icon);
		bar.Center.x = bar.Rate * bar.Hit_Rect.width;
		directmove(bar.Icon, bar.Center.x,0);
	}

	public void OptionBarDo(OptionBar bar) {
		bar.Hit_Rect = GetSetpoint(bar.Hit);
		bar.Icon_Rect = GetSetpoint(bar.Icon);
		bar.gage = Input.mousePosition.x;
		// Mouse x is clamped to the hit rect and measured from its left edge: xMin 100, width 200
		// and x 150 give gage 50 and rate 0.25.
		if (bar.gage <= bar.Hit_Rect.xMin) {
			bar.gage = 0;
			bar.Rate = 0;
		} else if (bar.gage >= bar.Hit_Rect.xMax) {
			bar.gage = bar.Hit_Rect.width;
			bar.Rate = 1.0f;
		} else {
			bar.gage -= bar.Hit_Rect.xMin;
			bar.Rate = bar.gage / bar.Hit_Rect.width;
		}
		bar.Center.x = bar.gage;
		directmove(bar.Icon, bar.Center.x,0);
	}
	
	[System.Serializable]
	public class WidthBar
	{
		public Rect Ground_Rect;
		public int Border;
		public int Ground;
		public int Upper;
		public float gage;
		public float Y;
		public float Rate;
	}
	
	/// <summary>
	/// Expects three consecutive IDs: the border marker, the ground track and the upper fill.
	/// </summary>
	public void WidthBarInit(WidthBar bar, int _Border) {
		bar.Border = _Border;
		bar.Ground = bar.Border + 1;
		bar.Upper = bar.Border + 2;
		bar.Ground_Rect = GetSetpoint(bar.Ground);
		// The fill's x scale becomes the ground's default x scale times Rate, and the border moves
		// to the same fraction of the ground width.
		BDScaleX(bar.Upper, bar.Rate, bar.Ground);
		directmove(bar.Border, bar.Rate * bar.Ground_Rect.width, 0);
	}
	public void WidthBarDo(WidthBar bar) {
		bar.Ground_Rect = GetSetpoint(bar.Ground);	
		bar.gage = Input.mousePosition.x;
		if (bar.gage <= bar.Ground_Rect.xMin) {
			bar.gage = 0;
			bar.Rate = 0;
		} else if (bar.gage >= bar.Ground_Rect.xMax) {
			bar.gage = bar.Ground_Rect.width;
			bar.Rate = 1.0f;
		} else {
			bar.gage -= bar.Ground_Rect.xMin;
			bar.Rate = bar.gage / bar.Ground_Rect.width;
		}
		// Uses the same mouse-to-rate mapping as OptionBarDo, applied to the ground rect.
		BDScaleX(bar.Upper, bar.Rate, bar.Ground);
		directmove(bar.Border, bar.gage,0);
	}
	//------------------------------
	
	public void NumberDraw(int _ID, int Point_ID, string number) {
		// Each character is drawn with the _ID sprite at Point_ID's offset plus i glyph widths,
		// less DotON. Unknown characters are skipped but keep their slot.
		Vector2 P = SetTex[GetArray(Point_ID)].directmove;
		float DotON = 0;
		
		for(int i = 0; i < number.Length; ++i) {
			// directadd accumulates, so the offset is reset for every character.
			SetTex[GetArray(_ID)].directmove = P;
			
			string glyph = number[i].ToString();
				if(glyph != null)
				{
					
				// The glyph table is static; it is built on first use and shared by all instances.
				if(glyphTable == null)
				{
					Dictionary<string, int> tmp = new Dictionary<string, int>(12);
					tmp.Add("1", 0);
					tmp.Add("2", 1);
					tmp.Add("3", 2);
					tmp.Add("4", 3);
					tmp.Add("5", 4);
					tmp.Add("6", 5);
					tmp.Add("7", 6);
					tmp.Add("8", 7);
					tmp.Add("9", 8);
					tmp.Add("0", 9);
					tmp.Add("/", 10);
					tmp.Add(".", 11);
					glyphTable = tmp;
				}

				int glyphIndex;
				if(glyphTable.TryGetValue(glyph, out glyphIndex))
				{
					// Digits show the frame equal to their value, '.' shows frame 10 and '/' shows
					// frame 11.
					switch(glyphIndex)
					{
					case 0:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 1:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 2:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 3:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 4:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 5:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 6:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 7:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 8:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 9:
						NumberDrawSetting(_ID, number, i, DotON);
						break;
					case 10:
					NumberDrawSettingSrassyu(_ID, i, DotON);
						break;
					case 11:
						// A dot pulls itself and every later character left by half a glyph: with
						// width 20, "1.5" puts the 1 at 0, the dot at 10 and the 5 at 30, before
						// scaling.
						DotON += GetSetpoint(_ID).width / 2;
						NumberDrawSetting(_ID, i, DotON);
						break;
					}
				}
			}
		}
		// The shared sprite's offset is cleared once the string is drawn.
		SetTex[GetArray(_ID)].directmove = Vector2.zero;
	}
	static Dictionary<string, int> glyphTable;
	
	void NumberDrawSetting(int _ID, string number, int  i, float DotON) {
		directadd(_ID, GetSetpoint(_ID).width * i - DotON, 0);
		animation_NumberDraw(_ID, int.Parse(number[i].ToString()));
		SetTex[GetArray(_ID)].Draw();	
	}
	void NumberDrawSetting(int _ID, int  i, float DotON) {
		directadd(_ID, GetSetpoint(_ID).width * i - DotON, 0);
		animation_NumberDraw(_ID, 10);
		SetTex[GetArray(_ID)].Draw();	
	}
	void NumberDrawSettingSrassyu(int _ID, int  i, float DotON) {
		directadd(_ID, GetSetpoint(_ID).width * i - DotON, 0);
		animation_NumberDraw(_ID, 11);
		SetTex[GetArray(_ID)].Draw();	
	}
	
	private void OnGUI() {
		// The fade texture with a black tint paints the letterbox bars.
		GUI.color = Color.black;
		GUI.depth = AspectDrawDepth;
		// The side bars fill the screen height at each edge, and the top and bottom bars below
		// fill its width.
		if(AspectFix.Black.Width > 0) {
			temprect.Set(0, 0, AspectFix.Black.Width, Screen.height);
			GUI.DrawTexture(temprect, fadeOutTexture);
			temprect.Set(Screen.width - AspectFix.Black.Width, 0, AspectFix.Black.Width, Screen.height);
			GUI.DrawTexture(temprect, fadeOutTexture);
		}
		if(AspectFix.Black.Height > 0) {
			temprect.Set(0, 0, Screen.width, AspectFix.Black.Height);
			GUI.DrawTexture(temprect, fadeOutTexture);
			temprect.Set(0, Screen.height - AspectFix.Black.Height, Screen.width, AspectFix.Black.Height);
			GUI.DrawTexture(temprect, fadeOutTexture);
		}
	}

		
	public void Showflag(int _ID, bool _flage) {
		_ID = GetArray(_ID);
		SetTex[_ID].showflag = _flage;
	}
	public void ShowAllfalse() {
		for(int i = 0;i < SetTex.Length;++i) {
			SetTex[i].showflag = false;		
		}
	}
	public void Hitflag(int _ID, bool _flage) {
		_ID = GetArray(_ID);
		SetTex[_ID].Hit = _flage;
	}
	public void HitAllfalse() {
		for(int i = 0;i < SetTex.Length;++i) {
			SetTex[i].Hit = false;		
		}
	}
	
	
	public Rect GetSetpoint( int _ID) {
		_ID = GetArray(_ID);
		return SetTex[_ID].Setpoint;
	}
	
	public void SetSetpoint(int Get_ID , int Set_ID) {
		SetTex[GetArray(Set_ID)].Setpoint = SetTex[GetArray(Get_ID)].Setpoint;
	}
	
	/// <summary>
	/// The lower-case move and add divide by AspectFix.Scale, while the capitalised public versions
	/// store the values as given. Each then calls DST on the setting.
	/// </summary>
	void directmove( int _ID , float _x , float _y ) {
		_ID = GetArray(_ID);
		SetTex[_ID].directmove.x = _x / AspectFix.Scale;
		SetTex[_ID].directmove.y = _y / AspectFix.Scale;
		SetTex[_ID].DST();
	}
	
	void directadd( int _ID , float _x , float _y ) {
		_ID = GetArray(_ID);
		SetTex[_ID].directmove.x += _x / AspectFix.Scale;
		SetTex[_ID].directmove.y += _y / AspectFix.Scale;
		SetTex[_ID].DST();
	}
	
	public void Directmove( int _ID , float _x , float _y ) {
		_ID = GetArray(_ID);
		SetTex[_ID].directmove.x = _x;
		SetTex[_ID].directmove.y = _y;
		SetTex[_ID].DST();
	}
	
	public void Directadd( int _ID , float _x , float _y ) {
		_ID = GetArray(_ID);
		SetTex[_ID].directmove.x += _x;
		SetTex[_ID].directmove.y += _y;
		SetTex[_ID].DST();
	}	
	
	public void Scale(int _ID, float _x, float _y) {
		_ID = GetArray(_ID);
		temp.Set(_x , _y ,SetTex[_ID].transform.localScale.z);
		SetTex[_ID].transform.localScale = temp;
	}
	public void ScaleX(int _ID, float _x) {
		_ID = GetArray(_ID);
		temp.Set(_x , SetTex[_ID].transform.localScale.y ,SetTex[_ID].transform.localScale.z);
		SetTex[_ID].transform.localScale = temp;
	}
	public void ScaleY(int _ID, float _y) {
		_ID = GetArray(_ID);
		temp.Set(SetTex[_ID].transform.localScale.x , _y ,SetTex[_ID].transform.localScale.z);
		SetTex[_ID].transform.localScale = temp;
	}
	
	/// <summary>
	/// Scales against the base setting's DefaultScale and keeps z: a default x of 2 with _x 0.5
	/// gives 1.
	/// </summary>
	public void BDScale(int _ID, float _x, float _y, int _Base) {
		_ID = GetArray(_ID);
		_Base = GetArray(_Base);
		temp.Set(SetTex[_Base].DefaultScale.x * _x,
		         SetTex[_Base].DefaultScale.y * _y ,SetTex[_ID].transform.localScale.z);
		SetTex[_ID].transform.localScale = temp;	

	}
	public void BDScaleX(int _ID, float _x, int _Base) {
		_ID = GetArray(_ID);
		_Base = GetArray(_Base);
		temp.Set(SetTex[_Base].DefaultScale.x * _x,
		         SetTex[_ID].transform.localScale.y ,SetTex[_ID].transform.localScale.z);	
		SetTex[_ID].transform.localScale = temp;	
	}
	public void BDScaleY(int _ID, float _y, int _Base) {
		_ID = GetArray(_ID);
		_Base = GetArray(_Base);
		temp.Set(SetTex[_ID].transform.localScale.x,
		         SetTex[_Base].DefaultScale.y * _y ,SetTex[_ID].transform.localScale.z);	
		SetTex[_ID].transform.localScale = temp;	
	}

	public void CutpointChange(int _ID, Rect rect) {
		_ID = GetArray(_ID);
		SetTex[_ID].CutpointSrc = rect;
	}
	
	public Rect CutpointGet(int _ID) {
		_ID = GetArray(_ID);
		return SetTex[_ID].CutpointSrc;
	}
	
	public void Rotate_Add(int _ID, float _roll) {
		_ID = GetArray(_ID);
		// _roll is in degrees per second about z, applied for this frame's delta.
		SetTex[_ID].transform.Rotate(Vector3.forward * _roll * _Time.deltaTime);
	}

	
	public void animation_start(int _ID) {
		_ID = GetArray(_ID);
		SetTex[_ID].animation2d.start();
	}
	public void animation_restart(int _ID) {
		_ID = GetArray(_ID);
		SetTex[_ID].animation2d.restart();
	}
	public void animation_stop(int _ID) {
		_ID = GetArray(_ID);
		SetTex[_ID].animation2d.stop();
	}
	
	public void animation_SelectnumberChange(int _ID, int num) {
		_ID = GetArray(_ID);
		// Changing the selected animation also resets its frame and stops its timer.
		SetTex[_ID].animation2d.SelectnumberChange(num);
	}
	
	public void animation_NumberChange(int _ID, int num){
		_ID = GetArray(_ID);
		SetTex[_ID].animation2d.NumberChange(num);	
	}
	
	void animation_NumberDraw(int _ID, int num){
		_ID = GetArray(_ID);
		// Computes the source rect from the cut rect without changing the cut rect, since Rect is
		// a struct copied into the call.
		SetTex[_ID].Cal_Src = SetTex[_ID].animation2d.NumberChange(num,SetTex[_ID].CutpointSrc);	
	}
	
	public void Color_change(int _ID, Color color) {
		_ID = GetArray(_ID);
		SetTex[_ID].color = color;
	}
	
	public void Layer_change(int _ID, int depth) {
		_ID = GetArray(_ID);
		SetTex[_ID].depth = depth;
	}
	
	public void Tern(int _ID,bool tern) {
		_ID = GetArray(_ID);
		SetTex[_ID].Tern(tern);
	}

}
