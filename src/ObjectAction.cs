/*
 * Holds four stage behaviours. A block waits for a touch from anything My.Tag.MoveObject accepts,
 * then counts down, spawns a sounding effect and removes itself. A kinematic block starts a
 * countdown when the player touches it and is then handed to physics with a downward force that
 * has been building since Start. A dust ring grows and fades until it is destroyed. A particle
 * holder follows the player and spawns the effect pair chosen by the current world. The two blocks
 * share one pattern: Time_Do is initialised, stopped in Start, started by a collision and polled
 * with Count in Update.
 */
using UnityEngine;

//崩れるオブジェクト
public class BreakObject : MonoBehaviour {


	
	private Time_Do T = new Time_Do();
	
	public GameObject Effect;
	
	public float breaktime = 3.0f;
//----------------------------------
	// Use this for initialization
	void Start () {
		
		// The countdown is set up with breaktime and halted at once, so nothing happens until
		// OnCollisionEnter calls start().
		T.Init(breaktime,false);
		
		T.stop();
	}
	
	// Update is called once per frame
	void Update () {
		if(T.Count(false,false)){
			GameObject break_Effect= (GameObject)Instantiate(Effect,transform.position,Quaternion.identity);
			// The effect prefab needs an AudioSource; its volume is set from the SE setting before
			// Play. The sound belongs to the spawned object, so it keeps playing after this block
			// is destroyed.
			break_Effect.audio.volume = SoundManager.Ins.volume.SE;
			break_Effect.audio.Play();
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(My.Tag.MoveObject(collision)){
			T.start();
		}
	}

}

////////////////////////////////////////////////////////////////////////////////////////////

//落ちるオブジェクト
public class FallObject : MonoBehaviour {


	Time_Do T = new Time_Do(); 
	/// <summary>
	/// Grows more negative every physics step from Start onward. With Addgravity 5 and
	/// fixedDeltaTime 0.02 it falls by 0.1 per step, reaching -5 after one second.
	/// </summary>
	private float gravity = 0;	//重力の初期化
	//====================================
	//     初期設定
	//====================================
	
	public float breaktime = 3.0f; //時間
	public float Addgravity = 5.0f;	//重力
	
	// Use this for initialization
	void Start () {
		
		//--------------
		//サウンド初期化
		
		audio.volume = SoundManager.Ins.volume.SE;
		
		
		T.Init(breaktime,false);
		
		T.stop();
		
	}
	
	// Update is called once per frame
	void Update () {

		// The isKinematic test makes the release happen once. After the body turns dynamic, later
		// true results from Count no longer replay the sound.
		if(T.Count(false,false) && rigidbody.isKinematic){
			audio.Play();
				rigidbody.isKinematic = false;
		}
	}
	
	void FixedUpdate(){
		
		gravity -= Addgravity *Time.fixedDeltaTime;	
		// A kinematic body ignores AddForce, but gravity keeps accumulating while the block waits.
		// If it is released after 4 seconds it starts under a pull of about -20, which grows
		// further every step.
		rigidbody.AddForce(0,gravity,0);
		
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.transform.tag == "Player"){
			T.start();
		}
	}

}
////////////////////////////////////////////////////////////////////////////////////////////

//ダッシュ踏んだ時の埃
public class Make_Wakka : MonoBehaviour {

	public float Scale = 5.0f;
	
	public float DestorayTime = 2.0f;
	
	/// <summary>
	/// Starting colour; the red, blue and green fields below are the channel values it fades
	/// toward.
	/// </summary>
	public Color color = new Color(1, 1, 1, 1);
	
	public float red = 1.0f;
	public float blue = 1.0f; 
	public float green = 1.0f;
	
	public float init_Alfa = 1.0f;
	// Use this for initialization
	void Start () {
		// Removal is scheduled at DestorayTime, and Update's fade rates are spread over that same
		// span.
		Destroy (gameObject, DestorayTime);
		color.a = init_Alfa;
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.localScale += Vector3.one * Scale *Time.deltaTime;

		// Alpha falls by one unit over DestorayTime. Starting from init_Alfa 1 it reaches zero as
		// the object is destroyed; from 0.5 it reaches zero halfway through.
		color.a -= 1 / DestorayTime *Time.deltaTime;
		
		// With red 0.4 and DestorayTime 2, r drops 0.3 per second, so it goes from 1 to 0.4 by
		// destruction. A value above 1 makes the channel rise instead.
		color.r -= ((1.0f - red) / DestorayTime) *Time.deltaTime;
		color.b -= ((1.0f - blue )/ DestorayTime) * Time.deltaTime;
		color.g -= ((1.0f - green )/ DestorayTime) * Time.deltaTime;
		
		// Reading renderer.material gives this object its own material copy, so each ring fades
		// independently.
		renderer.material.color = color;
	}
}
////////////////////////////////////////////////////////////////////////////////////////////

//移動軌跡から放出されるパーティクル
public class FallParticle : MonoBehaviour {
	
	protected static FallParticle instance;
	
	/// <summary>
	/// Looked up lazily with FindObjectOfType and cached; it logs an error and returns null when
	/// the scene has none.
	/// </summary>
	public static FallParticle Ins{
		get{
			//変数がない時は、
			if(instance == null){
				//元となるオブジェクトを探す
				instance = (FallParticle)FindObjectOfType(typeof(FallParticle));
				
				//無かった時
				if(instance == null){
					Debug.LogError("FallParticle Instance Error");
				}
			}
			return instance;
		}
	}
	
	//--------------------------
	//定数
	//--------------------------
	
	private class EffectNumber{
		/// <summary>
		/// These indices select both FallEffect and FallEffectClone entries, so the inspector order
		/// must be Star, Fource, Snow, WhiteCircle.
		/// </summary>
		public const int Star = 0;
		public const int Fource = 1;
		public const int Snow = 2;
		public const int WhiteCircle = 3;
	}
	

	//--------------------------
	//変数
	//--------------------------
	public GameObject[] FallEffect;
	
	private GameObject[] FallEffectClone;
	
	//====================================
	//     初期設定
	//====================================
	void LateUpdate(){
		// Runs after the player has moved each frame, keeping the spawned emitters, which are
		// children, 500 units above the player.
		transform.position = Player.Ins.transform.position + Vector3.up*500;
	}
	
	public void EffectChangeInit(){
		// Must run before CloneMake, which writes into this array.
		FallEffectClone = new GameObject[FallEffect.Length];
		EffectChange();
	}
	
	private void CloneMake(int _EffectNumber){
		FallEffectClone[_EffectNumber] = (GameObject)Instantiate(FallEffect[_EffectNumber],Player.Ins.transform.position, Quaternion.identity);
		FallEffectClone[_EffectNumber].transform.parent = transform;
		
		// Inside a world, world 1 doubles emission and every other world multiplies it by five. A
		// pre-burst of ten times minEmission follows, so minEmission 4 in world 2 becomes 20 and
		// bursts 200 particles. Outside a world, one normal burst is emitted and particle size is
		// capped at 10.
		if(SaveData.NowStage.ThisIsWorld){
			if(SaveData.NowStage.world == 1){
				FallEffectClone[_EffectNumber].particleEmitter.maxEmission *= 2;
				FallEffectClone[_EffectNumber].particleEmitter.minEmission *= 2;
			}else{
				FallEffectClone[_EffectNumber].particleEmitter.maxEmission *= 5;
				FallEffectClone[_EffectNumber].particleEmitter.minEmission *= 5;
			}
			FallEffectClone[_EffectNumber].particleEmitter.Emit((int)FallEffectClone[_EffectNumber].particleEmitter.minEmission *10);
		}
		else{
			FallEffectClone[_EffectNumber].particleEmitter.Emit((int)FallEffectClone[_EffectNumber].particleEmitter.minEmission);
			FallEffectClone[_EffectNumber].particleEmitter.maxSize = 10;
		}
	}
	
	private void STAR(){
		
		CloneMake(EffectNumber.Star);
		CloneMake(EffectNumber.Fource);
	}
	
	private void SNOW(){
		CloneMake(EffectNumber.Snow);
		CloneMake(EffectNumber.WhiteCircle);
	}
	
	private void EffectChange(){
		// World 3 gets the snow pair, and worlds 0 to 8 otherwise get the star pair. Any other
		// value spawns no effects.
		switch(SaveData.NowStage.world){
		
		case 0:
			STAR();
			break;
		case 1:
			STAR();
			break;
		case 2:
			STAR();
			break;
		case 3:
			SNOW();
			break;
		case 4:
			STAR();
			break;
		case 5:
			STAR();
			break;
		case 6:
			STAR();
			break;
		case 7:
			STAR();
			break;
		case 8:
			STAR();
			break;
		}
	}
	
}
