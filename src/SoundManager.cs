/*
 * Plays a game's background music, sound effects, weapon sounds and character voices, all through
 * AudioSource components that Awake adds to one object, which is kept across scene loads. Update
 * copies the shared SoundVolume settings onto every source each frame, so the mute and level
 * changes take effect without any other call. Short voice calls are loaded once into lists by
 * ActVoice_Init, and PlayVoice picks one at random. Event voices are loaded on first request and
 * cached in a dictionary under an integer key built by KeyMake.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	#region グローバル変数

	/// <summary>
	/// Cached by the Ins getter so the scene search runs only while no instance has been found yet.
	/// </summary>
	protected static SoundManager instance;

	//インスタンス取得
	public static SoundManager Ins{
		get { 
			if (instance == null) {

				// The scene search runs on the first access and again on any access while the
				// field is still null; if nothing is found, the error is logged and null is
				// returned to the caller.
				instance  = (SoundManager)FindObjectOfType(typeof(SoundManager));

				if (instance == null) {
					Debug.LogError("SoundManager Instance Error");	

				}	
			}		
			return instance;
		}	
	}


	// ボリューム
	public SoundVolume volume = new SoundVolume();

	// AudioSourceコンポーネントへの参照
	private AudioSource BGMsource;
	/// <summary>
	/// Ten effect sources let up to ten effects overlap; PlaySE uses the first idle one.
	/// </summary>
	private AudioSource[] SEsources = new AudioSource[10];
	/// <summary>
	/// Five pooled voice sources, filled by VoiceSet in the same first-idle way.
	/// </summary>
	private AudioSource[] VoiceSources = new AudioSource[5];
	private AudioSource EventVoiceSources;
	private AudioSource WeaponSESources;

	// 音源データ配置場所
	public AudioClip[] BGM;
	public AudioClip[] SE;
	public AudioClip[] Voice;
	public AudioClip[] WeaponSE;

	#endregion 

	void Awake(){
		//シーン間をまたいでもオブジェクト削除しない
		GameObject[] objs = GameObject.FindGameObjectsWithTag("SoundManager");
		// Destroy only takes effect at the end of the frame, so the rest of Awake, including
		// adding the sources and calling ActVoice_Init, still runs on the object being removed.
		if (objs.Length > 1) {
			Destroy (this.gameObject);	
		} else {
			DontDestroyOnLoad (this.gameObject);		
		}

		//AudioSourceコンポーネント追加
		BGMsource = gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true;

		for(int i=0; i<SEsources.Length; i++){
			SEsources[i] = gameObject.AddComponent<AudioSource>();			
		}

		for(int i=0; i<VoiceSources.Length; i++){
			VoiceSources[i] = gameObject.AddComponent<AudioSource>();			
		}
		EventVoiceSources = gameObject.AddComponent<AudioSource>();
		WeaponSESources = gameObject.AddComponent<AudioSource>();

		ActVoice_Init ();
	}

	void Update(){
		// The values are reapplied every frame, so changes to the volume fields reach all sources
		// within one frame and nothing else needs to push them.
		BGMsource.mute = volume.Mute;
		foreach(AudioSource a in SEsources)
			a.mute = volume.Mute;
		foreach(AudioSource a in VoiceSources)
			a.mute = volume.Mute;
		EventVoiceSources.mute = volume.Mute;
		WeaponSESources.mute = volume.Mute;

		// Music plays at half the stored level, for example BGM 0.8 gives a source volume of 0.4.
		BGMsource.volume = volume.BGM*0.5f;
		foreach(AudioSource a in SEsources)
			a.volume = volume.SE;
		foreach(AudioSource a in VoiceSources)
			a.volume = volume.Voice;
		EventVoiceSources.volume = volume.Voice;
		WeaponSESources.volume = volume.SE;

	}



	/// <summary>
	/// BGMを再生（再生中のBGMは停止）
	/// </summary>
	/// <param name="index">インデックス番号</param>
	public void PlayBGM(int index){
		//引数の範囲をチェック
		if(index<0 || index>=BGM.Length)
			return;
		//既に同じBGMが流れていたら何もしない
		if(BGMsource.clip == BGM[index])
			return;

		//再生中のBGMは停止して、新しく指定したBGMを再生
		BGMsource.Stop();
		// Setting the clip and calling Play happen only after the range check and the same-clip
		// check, so calling PlayBGM again with the current index does not restart the track.
		BGMsource.clip = BGM[index];
		BGMsource.Play();
	}
	/// <summary>
	/// BGMを停止
	/// </summary>
	public void StopBGM(){
		BGMsource.Stop();
		// The clip is cleared so a later PlayBGM with the same index is not skipped by the
		// same-clip check.
		BGMsource.clip = null;
	}



	/// <summary>
	/// SE再生（重複再生可）
	/// </summary>
	/// <param name="index">インデックス番号</param>
	public void PlaySE(int index){
		//引数の範囲をチェック
		if(index<0 || index>=SE.Length)
			return;

		//使われていないAudioSourceを探して再生。使われていない物が無ければ再生はされない。

		foreach(AudioSource a in SEsources){
			// If all ten sources are busy, the request is dropped with no queueing and no stealing
			// of a source.
			if(a.isPlaying == false){
				a.clip = SE[index];
				a.Play();
				return;
			}	
		}
	}
	public void PlaySE(WallSE index){
		// The enum value is used as a plain index into SE, so its numbering must match the array
		// order.
		PlaySE((int)index);
	}
	/// <summary>
	/// 鳴り響いているSEを全て停止
	/// </summary>
	public void StopSE(){
		foreach(AudioSource a in SEsources){
			a.Stop();
			a.clip = null;			
		}
	}


	public void PlayWeaponSE(int index){
		//引数の範囲をチェック
		if(index<0 || index>=WeaponSE.Length)
			return;

		// There is only one weapon source, so a new weapon sound cuts off the one still playing.
		WeaponSESources.clip = WeaponSE[index];
		WeaponSESources.Play();
	}


	//プレイヤーの攻撃音をストップ。
	public void WeaponSEStop(){
		WeaponSESources.Stop();
		WeaponSESources.clip = null;
	}


	#region アクトのボイス処理

	class ActCharacterNumber
	{
		public const int mira_act = 0;
		public const int yuruyuru_act = 1;
		public const int millefeuille_act = 2;
		public const int orihime_act = 3;
	}
	/// <summary>
	/// These values index the ActCall array and are also the codes PlayVoice accepts.
	/// </summary>
	public class ActCallNumber
	{
		public const int clear = 0;
		public const int comp = 1;
		public const int empty = 2;
		public const int getWeapoin = 3;
		public const int miss = 4;
		public const int shot = 5;
		public const int stop = 6;
		public const int titlecall = 7;
	    public  const int stage = 8;
	}
 
	/// <summary>
	/// These are clip counts per character and call; each must stay at or below ActNum.Length (10),
	/// or ActVoice_Init reads past that array.
	/// </summary>
	class ActCallMax
	{
		public const int mira_shot = 7;
		public const int mira_stop = 3;
		public const int mira_empty = 2;
		public const int mira_comp = 2;
		public const int mira_getWeapoin = 2;
		public const int mira_clear = 6;
		public const int mira_miss = 6;

		public const int yuruyuru_shot = 10;
		public const int yuruyuru_stop = 6;
		public const int yuruyuru_empty = 6;
		public const int yuruyuru_clear = 3;
		public const int yuruyuru_miss = 4; 

		public const int millefeuille_stage = 5;
		public const int orihime_stage = 2;
	}
	/// <summary>
	/// Because the flag is static, clips load once per run; a later SoundManager instance skips
	/// loading and keeps empty lists.
	/// </summary>
	static bool ActVoice_Init_Falge = false;

	/// <summary>
	/// Each list mixes clips from more than one character, so a random pick can come from any of
	/// them, for example 6 + 3 = 9 clips in the clear list.
	/// </summary>
	List<AudioClip> ActVoice_Clear = new List<AudioClip>();
	List<AudioClip> ActVoice_comp = new List<AudioClip>();
	List<AudioClip> ActVoice_empty = new List<AudioClip>();
	List<AudioClip> ActVoice_getWeapoin = new List<AudioClip>();
	List<AudioClip> ActVoice_miss = new List<AudioClip>();
	List<AudioClip> ActVoice_shot = new List<AudioClip>();
	List<AudioClip> ActVoice_stop = new List<AudioClip>();
	List<AudioClip> ActVoice_titlecall = new List<AudioClip>();
	List<AudioClip> ActVoice_stage_millefeuille = new List<AudioClip>();
	List<AudioClip> ActVoice_stage_orihime = new List<AudioClip>();

    

	string[] ActCharacter = {
		"Sound/Voice/mira_act/mr_act_",
		"Sound/Voice/yuruyuru_act/yu_act_",
		"Sound/Voice/millefeuille_act/ml_act_",
		"Sound/Voice/orihime_act/or_act_"
	};

	/// <summary>
	/// The last entry is empty, so stage paths are just the character prefix followed by the
	/// number.
	/// </summary>
	string[] ActCall = {
		"clear_",
		"comp_",
		"empty_",
		"get_",
		"miss_",
		"shot_",
		"stop_",
		"titlecall","",
	};


	/// <summary>
	/// Numbers start at "01", so loop index 0 loads clip 01.
	/// </summary>
	string[] ActNum = {
		"01",
		"02",
		"03",
		"04",
		"05",
		"06",
		"07",
		"08",
		"09",
		"10",
	};

	public  void ActVoice_Init (){
		if (ActVoice_Init_Falge == false) {
			ActVoice_Init_Falge = true;

			//キャラごとのタイトルコール
			for (int i = 0; i < ActCharacter.Length; i++) {
				// Title calls get no number suffix, so each character adds exactly one path, made
				// of its prefix followed by titlecall.
				ActVoice_titlecall.Add (Resources.Load (ActCharacter [i] + ActCall [ActCallNumber.titlecall]) as AudioClip);
			}
			//クリアした時のリストにボイスをそれぞれの最大値ずつ入れる。
			for (int i = 0; i < ActCallMax.mira_clear; i++) {
				// If a path does not exist, the result of the as-cast is null and that null is
				// still added to the list.
				ActVoice_Clear.Add (Resources.Load (ActCharacter [ActCharacterNumber.mira_act] + ActCall [ActCallNumber.clear] + ActNum [i]) as AudioClip);
			}
			for (int i = 0; i < ActCallMax.yuruyuru_clear; i++) {
				ActVoice_Clear.Add (Resources.Load (ActCharacter [ActCharacterNumber.yuruyuru_act] + ActCall [ActCallNumber.clear] + ActNum [i]) as AudioClip);
			}



			//QTEショットした時のリストにボイスをそれぞれの最大値ずつ入れる。
			for (int i = 0; i < ActCallMax.mira_shot; i++) {
				ActVoice_shot.Add (Resources.Load (ActCharacter [ActCharacterNumber.mira_act] + ActCall [ActCallNumber.shot] + ActNum [i]) as AudioClip);
			}
			for (int i = 0; i < ActCallMax.yuruyuru_shot; i++) {
				ActVoice_shot.Add (Resources.Load (ActCharacter [ActCharacterNumber.yuruyuru_act] + ActCall [ActCallNumber.shot] + ActNum [i]) as AudioClip);
			}



			//QTEストップした時のリストにボイスをそれぞれの最大値ずつ入れる。
			for (int i = 0; i < ActCallMax.mira_stop; i++) {
				ActVoice_stop.Add (Resources.Load (ActCharacter [ActCharacterNumber.mira_act] + ActCall [ActCallNumber.stop] + ActNum [i]) as AudioClip);
			}
			for (int i = 0; i < ActCallMax.yuruyuru_stop; i++) {
				ActVoice_stop.Add (Resources.Load (ActCharacter [ActCharacterNumber.yuruyuru_act] + ActCall [ActCallNumber.stop] + ActNum [i]) as AudioClip);
			}


			//QTE失敗した時のリストにボイスをそれぞれの最大値ずつ入れる。
			for (int i = 0; i < ActCallMax.mira_miss; i++) {
				ActVoice_miss.Add (Resources.Load (ActCharacter [ActCharacterNumber.mira_act] + ActCall [ActCallNumber.miss] + ActNum [i]) as AudioClip);
			}
			for (int i = 0; i < ActCallMax.yuruyuru_miss; i++) {
				ActVoice_miss.Add (Resources.Load (ActCharacter [ActCharacterNumber.yuruyuru_act] + ActCall [ActCallNumber.miss] + ActNum [i]) as AudioClip);
			}


			//ないときのリストにボイスをそれぞれの最大値ずつ入れる。
			for (int i = 0; i < ActCallMax.mira_empty; i++) {
				ActVoice_empty.Add (Resources.Load (ActCharacter [ActCharacterNumber.mira_act] + ActCall [ActCallNumber.empty] + ActNum [i]) as AudioClip);
			}	
			for (int i = 0; i < ActCallMax.yuruyuru_empty; i++) {
				ActVoice_empty.Add (Resources.Load (ActCharacter [ActCharacterNumber.yuruyuru_act] + ActCall [ActCallNumber.empty] + ActNum [i]) as AudioClip);
			}



			//武器を取ったときのリストにボイスをそれぞれの最大値ずつ入れる。
			for (int i = 0; i < ActCallMax.mira_getWeapoin; i++) {
				ActVoice_getWeapoin.Add (Resources.Load (ActCharacter [ActCharacterNumber.mira_act] + ActCall [ActCallNumber.getWeapoin] + ActNum [i]) as AudioClip);
			}



			//コンプしたときのリストにボイスをそれぞれの最大値ずつ入れる。
			for (int i = 0; i < ActCallMax.mira_comp; i++) {
				ActVoice_comp.Add (Resources.Load (ActCharacter [ActCharacterNumber.mira_act] + ActCall [ActCallNumber.comp] + ActNum [i]) as AudioClip);
			}

			for (int i = 0; i < ActCallMax.millefeuille_stage; i++) {
				ActVoice_stage_millefeuille.Add (Resources.Load (ActCharacter [ActCharacterNumber.millefeuille_act] + ActCall [ActCallNumber.stage] + ActNum [i]) as AudioClip);
			}

			for (int i = 0; i < ActCallMax.orihime_stage; i++) {
				ActVoice_stage_orihime.Add (Resources.Load (ActCharacter [ActCharacterNumber.orihime_act] + ActCall [ActCallNumber.stage] + ActNum [i]) as AudioClip);
			}
		}
	}

	public void PlayVoice(int index){
		// Codes outside 0 to 8 match no case and play nothing.
		switch (index) {
		case ActCallNumber.clear:
			VoiceSet (ActVoice_Clear);
			break;
		case ActCallNumber.comp:
			VoiceSet (ActVoice_comp);
			break;
		case ActCallNumber.empty:
			VoiceSet (ActVoice_empty);
			break;
		case ActCallNumber.getWeapoin:
			VoiceSet (ActVoice_getWeapoin);
			break;
		case ActCallNumber.miss:
			VoiceSet (ActVoice_miss);
			break;
		case ActCallNumber.shot:			
	        VoiceSet(ActVoice_shot);        
			break;
		case ActCallNumber.stop:
			VoiceSet (ActVoice_stop);
			break;
		case ActCallNumber.titlecall:
			VoiceSet (ActVoice_titlecall);
			break;


		case ActCallNumber.stage:

		
			// The list is chosen from the current save data when the call is made, with world 7
			// giving the second stage list.
			if (SaveData.NowStage.world == 7) {
				VoiceSet (ActVoice_stage_orihime);
			} else {
				VoiceSet(ActVoice_stage_millefeuille);
			}
			break;
		
		}
    }

	public void VoiceSet(List<AudioClip> _Voice){
		foreach (AudioSource a in VoiceSources) {

			if (a.isPlaying == false) {
				// The integer overload of Random.Range excludes its maximum, so the index runs
				// from 0 to Count - 1; an empty list makes the index 0 and reading it throws.
				a.clip = _Voice[(Random.Range (0, _Voice.Count))];
				a.Play ();
				return;
			}	
		}
		
	}

	/// <summary>
	/// Only the pooled voice sources are stopped; the event voice source keeps playing.
	/// </summary>
	public void StopVoice(){
		foreach(AudioSource a in VoiceSources){
			a.Stop();
			a.clip = null;			
		}
	}

	#endregion


		#region イベントボイス系


	/// <summary>
	/// Fixed positions that match the BGM array only if the clips are assigned in this order.
	/// </summary>
	public static class BGM_ID{
		public const int ending_vocal = 0;
		public const int opening = 1;
		public const int stage_boss = 2;
		public const int stage_geer = 3;
		public const int stage_heigen = 4;
		public const int stage_lastboss = 5;
		public const int stage_normal1 = 6;
		public const int stage_normal2 = 7;
		public const int stage_sea = 8;
		public const int stage_sky = 9;
		public const int stage_snow = 10;
		public const int stage_star = 11;
		public const int stage_toy = 12;
		public const int talk_mil = 13;
		public const int title = 14;
	}

	/// <summary>
	/// Fixed positions that match the SE array only if the clips are assigned in this order.
	/// </summary>
	public static class SE_2D_ID{
		public const int decide = 0;
		public const int cancel = 1;
		public const int bane = 2;
		public const int booster = 3;
		public const int fall = 4;
		public const int otiru = 5;
		public const int itemget = 6;
		public const int power09 = 7;
		public const int soubi = 8;
		public const int freeze = 9;
		public const int swing = 10;
		public const int racket = 11;
		public const int warp = 12;
		public const int pause = 13;
		public const int stageclear = 14;
		public const int getstar = 15;
		public const int energyempty = 16;
		public const int switch_counton = 17;             
		public const int GroundEffect = 18;
		public const int player_damage = 19;
		public const int stagestart = 20;
		public const int orihime_shutugen = 21;        
		public const int playerstop = 22;  
	}
	/// <summary>
	/// Keys come from KeyMake, and each clip is loaded on its first request and then reused.
	/// </summary>
	private Dictionary<int, AudioClip> EventVoiceData = new Dictionary<int, AudioClip> ();

	/// <summary>
	/// Index 0 is an empty prefix, so character 0 loads a path made of the scene code and the
	/// number alone.
	/// </summary>
	string[] Character = {
		"",//キャラ:なし
		"Sound/Voice/mira_serihu/mr_",
		"Sound/Voice/yuruyuru_serihu/yu_",
		"Sound/Voice/millefeuille_serihu/ml_", //キャラ ミルフィーユ
		"Sound/Voice/orihime_serihu/or_",  //キャラ 折姫
		"Sound/Voice/orihime_serihu/or_",  //キャラ 折姫
		"Sound/Voice/other/other_",  //その他
	};
	
	//場面ナンバーセット
	string[] Scene = {
		"op_", "1w_", "2w_", "3w_", "4w_", "5w_", "6w_", "7w_", "ed_", "8w_" 
	};



	/// <summary>
	/// AudioSource.Playで音声再生する
	/// </summary>
	public void EventVoicePlay(int _character, int _scene, int _number)
	{
		// キーを作る
		if (EventVoiceData.ContainsKey (KeyMake (_character, _scene, _number)) == false)
			EventVoiceData.Add (KeyMake (_character, _scene, _number), Resources.Load(Character[_character] + Scene[_scene] + string.Format("{0:D3}", _number)) as AudioClip);

		// 再生しているボイスがあったら
		if (EventVoiceSources.isPlaying)
			EventVoiceSources.Stop ();

		// 再生するボイスを指定する
		EventVoiceSources.clip = EventVoiceData[KeyMake(_character,_scene,_number)];

		// 再生する
		EventVoiceSources.Play();
	}

	/// <summary>
	/// 再生してるボイスを止める
	/// </summary>
	public void EventVoiceStop()
	{
		// Unlike the other stop methods, the clip is left assigned here.
		if (EventVoiceSources.isPlaying)
			EventVoiceSources.Stop ();
	}

	/// <summary>
	/// 指定の形式で短くする
	/// </summary>
	public int KeyMake(int _character,int _scene,int _number)
	{
		// Packs the three values into one integer: character times 1,000,000, plus scene times
		// 10,000, plus number, so (2, 3, 15) gives 2030015. Keys stay distinct only while number
		// is below 10,000 and scene is below 100. The same triple also formats the resource path,
		// with the number padded to three digits, so 15 becomes 015.
		return _character * (int)System.Math.Pow (10, 6) + _scene * (int)System.Math.Pow (10, 4) + _number;
	}

	#endregion
}

/// <summary>
/// Serializable, so the volume field on SoundManager can be edited in the inspector; Update reads
/// these fields every frame.
/// </summary>
[System.Serializable]
public class SoundVolume{
	public bool		Mute	=	false;

	public float	BGM		=   1f;
	public float	Voice	=	1f;
	public float	SE		=	1f;
	/// <summary>
	/// Returns every setting to its field default: full volume and not muted.
	/// </summary>
	public void Init()
	{
		BGM = 1f;
		Voice = 1f;
		SE = 1f;
		Mute = false;
	}
}
