using System;
using UnityEngine;

/// <summary>
/// Builds each scene in code, with the objects, tags, names and inspector values that its
/// scripts look up (what a scene file holds in Unity).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Size of the blank placeholder textures; every part's source rect stays inside it.
	/// </summary>
	public const float TextureSize = 1024f;

	public static void Start()
	{
		Host.Reset();
		// A fresh run loads the act voices again (the flag is static and outlives Host.Reset).
		typeof(SoundManager).GetField("ActVoice_Init_Falge", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
		Host.SceneBuilder = Build;
		Application.LoadLevel("Title");
	}

	static void Build(string name)
	{
		Persistent();
		switch (name)
		{
		case "Title":
			Title();
			break;
		case "Load":
			Load();
			break;
		default:
			GameScenes.Build(name);
			break;
		}
	}

	//--シーンをまたぐもの--
	static void Persistent()
	{
		if (GameObject.FindGameObjectWithTag("GDTImageData") == null)
		{
			GameObject obj = Obj("GDTImageData", "GDTImageData", Vector3.zero);
			Add<GDTImageData>(obj, c => {
				c.texture = new Texture[GDTImageData.Name.Length];
				for (int i = 0; i < c.texture.Length; ++i)
				{
					c.texture[i] = Resources.Load("image/" + GDTImageData.Name[i]) as Texture;
				}
			});
		}
		if (GameObject.FindGameObjectWithTag("SoundManager") == null)
		{
			GameObject obj = Obj("SoundManager", "SoundManager", Vector3.zero);
			Add<SoundManager>(obj, c => {
				c.BGM = Clips(typeof(SoundManager.BGM_ID), "BGM");
				c.SE = Clips(typeof(SoundManager.SE_2D_ID), "SE");
				c.Voice = Clips(typeof(SoundManager.ActCallNumber), "Voice");
				c.WeaponSE = Clips(7, "WeaponSE");
			});
		}
		if (GameObject.FindGameObjectWithTag("FadeFront") == null)
		{
			GameObject obj = Obj("FadeFront", "FadeFront", Vector3.zero);
			Add<FadeFront>(obj, c => c.fadeOutTexture = new Texture2D(1, 1));
		}
		if (GameObject.FindGameObjectWithTag("FadeBack") == null)
		{
			GameObject obj = Obj("FadeBack", "FadeBack", Vector3.zero);
			Add<FadeBack>(obj, c => c.fadeOutTexture = new Texture2D(1, 1));
		}
	}

	/// <summary>
	/// One blank clip per constant of the ID class, named after it (index = value).
	/// </summary>
	static AudioClip[] Clips(Type ids, string prefix)
	{
		int max = -1;
		foreach (var f in ids.GetFields())
		{
			max = Math.Max(max, (int)f.GetValue(null));
		}
		AudioClip[] clips = Clips(max + 1, prefix);
		foreach (var f in ids.GetFields())
		{
			clips[(int)f.GetValue(null)].name = prefix + ":" + f.Name;
		}
		return clips;
	}

	static AudioClip[] Clips(int count, string prefix)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; ++i)
		{
			clips[i] = new AudioClip { name = prefix + ":" + i };
		}
		return clips;
	}

	//--タイトル--
	static void Title()
	{
		int tex = (int)GDTImageData.NameID.option;
		GameObject option = Obj("Option", null, Vector3.zero);
		GameObject result = Obj("Result", null, Vector3.zero);
		GameObject titleEnd = Obj("TitleEND", null, Vector3.zero);
		GameObject gameTime = Obj("GameTime", null, Vector3.zero);

		// TitleEND (in place on the title, slides up by 500 when a panel opens)
		In(titleEnd, Part(TitleMain.GDTID.Panda, tex, 340, 40, 600, 300));
		In(titleEnd, Part(TitleMain.GDTID.TOUCHtoSTART, tex, 440, 400, 400, 80));
		In(titleEnd, Part(TitleMain.GDTID.End, tex, 1060, 20, 180, 60));

		// GameTime (639 above the screen on the title, slides down with the records)
		In(gameTime, Part(TitleMain.GDTID.GameTime, tex, 900, 150, 300, 50));

		// Option (460 below its open place on the title, so only its tab shows)
		In(option, Part(TitleMain.GDTID.Option_Ground, tex, 560, 160, 680, 540));
		In(option, Part(TitleMain.GDTID.ConfigButton, tex, 1000, 90, 220, 70));
		OptionBar(option, TitleMain.GDTID.BGM, tex, 300);
		OptionBar(option, TitleMain.GDTID.SE, tex, 420);
		OptionBar(option, TitleMain.GDTID.Voice, tex, 540);

		// Result (639 below its open place on the title, so only its tab (y < 81) shows)
		In(result, Part(TitleMain.GDTID.ResultButton, tex, 60, 0, 260, 75));
		In(result, Part(TitleMain.GDTID.Result_Ground, tex, 40, 82, 1200, 630));
		// The secret tab lies 365 left of the records tab (SecretFlage moves Tab by -365).
		In(result, Part(TitleMain.GDTID.TabSecret, tex, 340, 90, 300, 50));
		In(result, Part(TitleMain.GDTID.TabResult, tex, 705, 90, 300, 50));
		In(result, Part(TitleMain.GDTID.Tab, tex, 705, 90, 300, 50));
		In(result, Part(TitleMain.GDTID.Secret_Change_Hit, tex, 340, 90, 300, 50, 1, false));
		In(result, Part(TitleMain.GDTID.Result_Change_Hit, tex, 705, 90, 300, 50, 1, false));
		In(result, Part(TitleMain.GDTID.World, tex, 100, 150, 160, 50));
		In(result, Part(TitleMain.GDTID.WorldName, tex, 280, 150, 400, 50, 7));
		In(result, Part(TitleMain.GDTID.Table, tex, 80, 210, 1120, 440));
		// Label anchors, not drawn: rows are 65 apart from these (TitleMain draws 7 rows from each).
		In(result, Part(TitleMain.GDTID.LineText, tex, 100, 215, 420, 55, 1, false));
		In(result, Part(TitleMain.GDTID.LinePlayCount, tex, 540, 215, 120, 55, 1, false));
		In(result, Part(TitleMain.GDTID.LineClearCount, tex, 680, 215, 120, 55, 1, false));
		In(result, Part(TitleMain.GDTID.LineScore, tex, 820, 215, 120, 55, 1, false));
		In(result, Part(TitleMain.GDTID.LineTime, tex, 960, 215, 120, 55, 1, false));
		for (int i = 0; i < 7; ++i)
		{
			In(result, Part(TitleMain.GDTID.Rank1 + i, tex, 1100, 215 + 65 * i, 55, 55, 6));
		}
		// Medal grid: 2 columns 486 apart, 4 rows 89 apart (SecretShow moves Focus so); the
		// focus1-8 hit areas are not drawn.
		In(result, Part(TitleMain.GDTID.SecretTable, tex, 80, 210, 1120, 360));
		In(result, Part(TitleMain.GDTID.Focus, tex, 100, 215, 470, 80));
		for (int i = 0; i < 8; ++i)
		{
			float x = 100 + 486 * (i / 4), y = 215 + 89 * (i % 4);
			In(result, Part(TitleMain.GDTID.focus1 + i, tex, x, y, 470, 80, 1, false));
			In(result, Part(TitleMain.GDTID.medal1 + i, tex, x + 5, y + 5, 70, 70, 3));
			In(result, Part(TitleMain.GDTID.medal_text1 + i, tex, x + 90, y + 10, 370, 60, 3));
		}
		In(result, Part(TitleMain.GDTID.Hint, tex, 100, 575, 1080, 75));
		In(result, Part(TitleMain.GDTID.Page, tex, 540, 655, 200, 50));
		In(result, Part(TitleMain.GDTID.Left, tex, 90, 650, 70, 60, 2));
		In(result, Part(TitleMain.GDTID.Right, tex, 1120, 650, 70, 60, 2));

		// The panels wait where the title shows them (see TitleMain.Move_Run).
		option.transform.position = new Vector3(0, TitleMain.OptionMOVE_POINT, 0);
		result.transform.position = new Vector3(0, TitleMain.ResultMOVE_POINT, 0);
		gameTime.transform.position = new Vector3(0, TitleMain.GameTimeMOVE_POINT, 0);

		GameObject main = Obj("TitleMain", null, Vector3.zero);
		Add<TitleMain>(main, c => {
			c.style = new GUIStyle();
			c.Option = option;
			c.Result = result;
			c.TitleEND = titleEnd;
			c.GameTime = gameTime;
		});
		Managers(main);
	}

	/// <summary>
	/// A volume bar: the hit area (ID+1, not drawn) and the icon (ID) centred on its left end; the
	/// icon moves right by Rate * width.
	/// </summary>
	static void OptionBar(GameObject panel, int icon, int tex, float y)
	{
		In(panel, Part(icon + 1, tex, 700, y, 400, 60, 1, false));
		In(panel, Part(icon, tex, 700 - 20, y - 10, 40, 80));
	}

	//--セーブデータ選択--
	static void Load()
	{
		int tex = (int)GDTImageData.NameID.save_set;
		Transform[] draw = new Transform[3];
		for (int i = 0; i < 3; ++i)
		{
			int slot = i + 1;
			float y = 100 + 170 * i;
			Part(slot, tex, 140, y, 1000, 150);
			Part(slot * 100 + 1, tex, 160, y + 20, 80, 80);
			Part(slot * 100 + 2, tex, 860, y + 90, 260, 50);
			Part(slot * 100 + 3, tex, 400, y + 40, 400, 70);
			Part(slot * 100 + 4, tex, 280, y + 20, 160, 60);
			Part(slot * 100 + 5, tex, 460, y + 20, 380, 60, 9);
			draw[i] = Obj("Draw_Dara" + slot, null, new Vector3(140, y, 0)).transform;
		}
		Part(Load_Main.GDTID.Copy, tex, 140, 620, 300, 80);
		Part(Load_Main.GDTID.Delete, tex, 490, 620, 300, 80);
		Part(Load_Main.GDTID.Back, tex, 840, 620, 300, 80);
		Part(Load_Main.GDTID.Text, tex, 140, 20, 1000, 60, 4);
		Part(Load_Main.GDTID.YesNO, tex, 340, 240, 600, 280, 1, false);
		Part(Load_Main.GDTID.YesNOText, tex, 380, 280, 520, 100, 2, false);
		// Yes and No are hit areas on the YesNO picture, not drawn themselves.
		Part(Load_Main.GDTID.YesButton, tex, 380, 420, 220, 80, 1, false);
		Part(Load_Main.GDTID.NoButton, tex, 680, 420, 220, 80, 1, false);
		// The highlights sit at 0,0 and are moved onto a button by its Draw_* position.
		Part(Load_Main.GDTID.FocusData, tex, 0, 0, 1000, 150, 3, false);
		Part(Load_Main.GDTID.FocusOther, tex, 0, 0, 300, 80, 1, false);
		Part(Load_Main.GDTID.FocusYesNo, tex, 0, 0, 220, 80, 1, false);

		GameObject main = Obj("Load_Main", null, Vector3.zero);
		Add<Load_Main>(main, c => {
			c.style = new GUIStyle();
			c.Draw_Dara1 = draw[0];
			c.Draw_Dara2 = draw[1];
			c.Draw_Dara3 = draw[2];
			c.Draw_Copy = Obj("Draw_Copy", null, new Vector3(140, 620, 0)).transform;
			c.Draw_Delete = Obj("Draw_Delete", null, new Vector3(490, 620, 0)).transform;
			c.Draw_Back = Obj("Draw_Back", null, new Vector3(840, 620, 0)).transform;
			c.Draw_Yes = Obj("Draw_Yes", null, new Vector3(380, 420, 0)).transform;
			c.Draw_No = Obj("Draw_No", null, new Vector3(680, 420, 0)).transform;
		});
		Managers(main);
	}

	//--部品--

	/// <summary>
	/// A part tagged "GDT" whose on-screen rect is (x, y, w, h) in design pixels, GUI space (top
	/// left origin). It is anchored top-left (SenterSelectX/Y = 1), so DST puts it at
	/// transform.position (+ directmove) times AspectFix.Scale plus the letterbox offsets, with
	/// the size src * localScale * AspectFix.Scale. The frames lie in a grid of TileX by TileY
	/// cells a pixel apart from (0,0) of the texture; Data[i] starts and ends at frame i (no
	/// timer), so animation_NumberChange(n) and animation_SelectnumberChange(n) both show frame
	/// n. When the cells would not fit the texture, src shrinks and localScale grows by the same
	/// factor.
	/// </summary>
	public static GDTSetting Part(int id, int textureID, float x, float y, float w, float h, int frames = 1, bool show = true, bool hit = false)
	{
		int cols = 1, rows = frames;
		float k = float.MaxValue;
		for (int c = 1; c <= frames; ++c)
		{
			int r = (frames + c - 1) / c;
			float kc = Math.Max(1f, Math.Max(c * (w + 1) / (TextureSize - c), r * (h + 1) / (TextureSize - r)));
			if (kc < k)
			{
				k = kc;
				cols = c;
				rows = r;
			}
		}
		GameObject obj = Obj("GDT" + id, "GDT", new Vector3(x, y, 0));
		obj.transform.localScale = new Vector3(k, k, 1);
		GDTSetting part = obj.AddComponent<GDTSetting>();
		part.ID = id;
		part.textureID = textureID;
		part.showflag = show;
		part.Hit = hit;
		part.src = new Rect(0, 0, w / k, h / k);
		part.SenterSelectX = 1;
		part.SenterSelectY = 1;
		part.border = new GDTSetting.Border();
		part.animation2d = new GDTAnimation();
		part.animation2d.TileX = cols;
		part.animation2d.TileY = rows;
		part.animation2d.Data = new GDTAnimation.GDTAnimation_Data[frames];
		for (int i = 0; i < frames; ++i)
		{
			part.animation2d.Data[i] = new GDTAnimation.GDTAnimation_Data();
			part.animation2d.Data[i].start_number = i;
			part.animation2d.Data[i].end_number = i;
		}
		return part;
	}

	public static GameObject Obj(string name, string tag, Vector3 pos)
	{
		GameObject obj = new GameObject(name);
		if (tag != null)
		{
			obj.tag = tag;
		}
		obj.transform.position = pos;
		return obj;
	}

	/// <summary>
	/// The scene's managers, after its parts: FirstDo fixes the screen first, GDTManager.Awake
	/// then finds every part and hands it to the layer.
	/// </summary>
	public static void Managers(GameObject main)
	{
		GameObject obj = Obj("FirstDo", null, Vector3.zero);
		obj.AddComponent<FirstDo>();
		obj = Obj("MouseClipping", null, Vector3.zero);
		obj.AddComponent<MouseClipping>();
		obj = Obj("GDTLayer", "GDTLayer", Vector3.zero);
		obj.AddComponent<GDTLayer>();
		obj = Obj("GDTManager", null, Vector3.zero);
		Add<GDTManager>(obj, c => {
			c.Main = main;
			c.fadeOutTexture = new Texture2D(1, 1);
		});
	}

	/// <summary>
	/// Keeps the part's place on screen while hanging it under a sliding panel.
	/// </summary>
	public static void In(GameObject panel, GDTSetting part)
	{
		part.transform.parent = panel.transform;
	}

	/// <summary>
	/// Adds a component with its inspector values set before its Awake, as a scene load does.
	/// </summary>
	public static T Add<T>(GameObject obj, Action<T> set) where T : Component
	{
		return (T)Add(obj, typeof(T), c => set((T)c));
	}

	public static Component Add(GameObject obj, Type type, Action<Component> set)
	{
		// On an inactive object the component waits for its Awake until the object is activated.
		bool active = obj.activeSelf;
		obj.SetActive(false);
		Component c = obj.AddComponent(type);
		set(c);
		obj.SetActive(active);
		return c;
	}
}
