/*
 * Keeps a scene-persistent table of textures indexed by NameID, loading each one from Resources
 * under image/ plus the matching Name entry the first time it is requested. The texture array must
 * be at least as long as the highest ID used, since the loaded flags are sized from it.
 */
using UnityEngine;

public class GDTImageData : MonoBehaviour {
	
	protected static GDTImageData instance;
	
	public enum NameID {
		save_set,
		option,
		HitDraw1,
		talkset,
		Stage_set,
		HitDraw2,
		chibimira,
		mira,
		yuruyuru,
		milfiyu,
		orihime,
		miss_set,
		stageclear,
		HitDraw,
		miraEND,
		YURUYURUEND,
		MilleFeuilleEND,
		op
			
	};
	
	public static string[] Name = {
		"save_set",
		"option",
		"HitDraw",
		"talkset",
		"Stage_set",
		"HitDraw",
		"chibimira",
		"mira",
		"yuruyuru",
		"milfiyu",
		"orihime",
		"miss_set",
		"stageclear",
		"HitDraw",
		"miraEND",
		"YURUYURUEND",
		"MilleFeuilleEND",
		"op"
	};
		
	public Texture[] texture;
	
	public static GDTImageData Ins {
		get {
			if ( instance == null ) {
				instance = (GDTImageData)FindObjectOfType(typeof(GDTImageData));
				
				if ( instance == null) {
					Debug.LogError ("GDTImageData Instance Error");
				}
			}
			
			return instance;
		}
	}
	
	private void Awake () {
		GameObject[] objs = GameObject.FindGameObjectsWithTag("GDTImageData");
		if (objs.Length > 1) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);	//　リロード時に破棄しないオブジェクト
		}
		RoadFlage = new bool[texture.Length];
		for(int i = 0; i < texture.Length; ++i) {
			RoadFlage[i] = false;
		}
	}
	
	private bool[] RoadFlage;

	public void RoadFile(NameID ID) {
		// The flag is set before loading, so a request whose load returns null is not retried.
		if(!RoadFlage[(int)ID]) {
			RoadFlage[(int)ID] = true;
			texture[(int)ID] = Resources.Load("image/" + Name[(int)ID]) as Texture;
		}
	}

	/// <summary>
	/// Preloads the three images the main game uses.
	/// </summary>
	public void Game_Main_Road() {
		RoadFile(GDTImageData.NameID.chibimira);
		RoadFile(GDTImageData.NameID.Stage_set);
		RoadFile(GDTImageData.NameID.miss_set);
	}

}
