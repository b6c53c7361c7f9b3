/// <summary>
/// Builds every PlayerPrefs key the save code uses from short letter constants. Slot keys join the
/// player prefix, the slot number and a field letter, and stage-record keys add world and stage
/// numbers in between. The private letters are reached only through the builder methods. Callers
/// add the public ones as a field suffix after StageData, as a prefix, or use them as whole keys,
/// like the volume and play-time keys.
/// </summary>
public static class SaveDataFileName{
	//PlayerData
	public const string							VolumeBGM = "a";					//音量-BGM
	public const string							VolumeSE = "b";						//SE
	public const string							VolumeVoice = "c";					//ボイス
	
	//-----プレイヤーデータ
	private const string						PlayerData = "d";					//プレイヤーデータの情報
	
	private const string						StageNumber = "e";					//ステージナンバー
	private const string						WorldNumber = "f";					//ワールドナンバー
	
	private const string						DataMakeFlage = "g";				//データ作成フラグ
	
	private const string						PlayTime = "h";						//プレイ時間
	/// <summary>
	/// 359999 equals 99 x 3600 + 59 x 60 + 59, which is 99:59:59 in the clock format used for
	/// display.
	/// </summary>
	public const float 							PlayTimeMax = 359999f;				//プレイ上限値
	
	private const string						World = "i";						//画面遷移をした際に戻ってくるワールド要素
	private const string						Stage = "j";						//画面遷移をした際に戻ってくるステージ要素
	
	
	//----ステージデータ
	public const string							playcount = "k";					//プレイ回数
	public const string							clearcount = "l";					//クリアした回数
	public const string							result = "m";						//リザルトの値
	public const string							time = "n";							//プレイ時間
	public const string							GetStar = "o";						//獲得したスターの記録
	
	public const string							Communication = "p";				//通信機で、過去に話した回数だぜ

	public const string							Tutorial = "q";						//チュートリアル系の会話１回だけ

	public const string							SecretSaveDataPass = "r";			//隠し要素を手に入れるためのパス

	public const string							ENZERO = "s";						//ステージを０で獲得したことを記録

	public const string							ENDShow1 = "t";						//通信機でエンディングを見れる
	public const string							ENDShow2 = "u";						//通信機でエンディングを見れる
	public const string							ENDShow3 = "v";						//通信機でエンディングを見れる

	public const int							ENDShow = 1;						//通信機でエンディングを見れる

	public const string							PlayingTime = "w";					//プレイ中の時間

	public const string							Trial_Version = "2_6trial";			//2_6の体験版であることを記録
	
	
	/// <summary>
	/// Example: slot 2 gives "d2g". The other slot builders differ only in the last letter.
	/// </summary>
	public static string PlayerData_DataMakeFlage(int _PlayNumber){
		return PlayerData + _PlayNumber.ToString() + DataMakeFlage;
	}
	public static string PlayerData_PlayTime(int _PlayNumber){
		return PlayerData + _PlayNumber.ToString() + PlayTime;
	}
	public static string PlayerData_World(int _PlayNumber){
		return PlayerData + _PlayNumber.ToString() + World;
	}
	public static string PlayerData_Stage(int _PlayNumber){
		return PlayerData + _PlayNumber.ToString() + Stage;
	}
	/// <summary>
	/// Example: slot 0, world 3, stage 5 gives "d0f3e5"; callers add a field letter, so the play
	/// count becomes "d0f3e5k".
	/// </summary>
	public static string StageData(int _PlayNumber , int _WorldNumber , int _StageNumber){
		return PlayerData + _PlayNumber.ToString() + WorldNumber + _WorldNumber.ToString() + StageNumber + _StageNumber.ToString();
	}
	
	/// <summary>
	/// Conversation flags add a scene and a number, or Trial_Version, to this prefix; tutorial
	/// flags add a three-digit index to the next one.
	/// </summary>
	public static string PlayerData_Communication(int _PlayNumber){
		return PlayerData + _PlayNumber.ToString() + Communication;
	}
	
	public static string PlayerData_Tutorial(int _PlayNumber){
		return PlayerData + _PlayNumber.ToString() + Tutorial;
	}
}
