/*
 * Drives a stage portal on the world map. In Start it may remove itself if the stage is still
 * locked. It then indexes its named children, picks materials from the save record and boosts its
 * sparkles when the stage's star goal is met. If this is the stage just left, it places the player
 * in front of it. Each frame it spins its plane and capsule and copies the camera's rotation onto
 * the number label. A player touch starts a warp into the stage with StageInfo set.
 */
using UnityEngine;

public class SceneWarpStage : MonoBehaviour {

	public int StageNumber;
	private Transform[] Child;
	public Material LankMAX;
	public Material Clear;
	public Material Nomal;
	private Color Alpha = new Color(1,1,1,0.5f);
	
	/// <summary>
	/// Holds positions inside Child, not references. A child name that is never found leaves its
	/// index at 0, which is this portal's own transform, because GetComponentsInChildren includes
	/// the root.
	/// </summary>
	private ChildNumber childnumber = new ChildNumber();
	public class ChildNumber{
		public int StageNumber;
		public int Plane;
		public int Capsule;
	}
	
	void Start () {
		// Destroy is deferred to the end of the frame, so the rest of Start still runs on a portal
		// that is about to vanish.
		StageBreak();
		
		Child = GetComponentsInChildren<Transform>();
		int childcount = 0;
		foreach(Transform obj in Child){
			if(obj.name == "Stagenumber"){
				childnumber.StageNumber = childcount;
			}
			if(obj.name == "Plane"){
				childnumber.Plane = childcount;
			}
			if(obj.name == "Capsule"){
				childnumber.Capsule = childcount;
			}
			childcount++;
		}
		
		SetMaterial();
		StarGetStage();
		// Puts the player 30 units along -z from the portal they came back from.
		if(SaveData.BackStageNumber == StageNumber){
			Player.Ins.transform.position = transform.position + Vector3.back*30; 
		}
	}
	
	void StageBreak(){
		// The portal whose number equals StageState.CLEAR is the boss entrance. It stays only once
		// this world's star total reaches BossStageOpen.
		if(StageNumber == (int)StageState.CLEAR){
			if(StageSubData.Get_One_World_Star() < StageSubData.BossStageOpen()){
				Destroy(gameObject);
			}
		}
		else if(StageNumber != 1 && SaveData.GetStageData(StageNumber-1).clearcount <= 0){
			Destroy(gameObject);
		}
	}
	
	void StarGetStage(){
		// World and stage numbers are one-based here, so world 2, stage 3 reads star data at
		// indices 1 and 2.
		if(SaveData.GetStageData(StageNumber).getstar >= StageSubData.GetStarData(SaveData.NowStage.world-1, StageNumber-1)){
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().maxSize *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().minSize *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().maxEmission *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().minEmission *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().maxEnergy *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().minEnergy *= 2;
			// After all six values are doubled, one burst of twice the new maxEmission is fired,
			// so the portal starts already full.
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().Emit((int)transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().maxEmission *2);
			transform.FindChild("Sparkle Rising/SparkleParticlesSecondary").GetComponent<ParticleEmitter>().maxSize *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticlesSecondary").GetComponent<ParticleEmitter>().minSize *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticlesSecondary").GetComponent<ParticleEmitter>().maxEmission *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticlesSecondary").GetComponent<ParticleEmitter>().minEmission *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticlesSecondary").GetComponent<ParticleEmitter>().maxEnergy *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticlesSecondary").GetComponent<ParticleEmitter>().minEnergy *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticlesSecondary").GetComponent<ParticleEmitter>().Emit((int)transform.FindChild("Sparkle Rising/SparkleParticlesSecondary").GetComponent<ParticleEmitter>().maxEmission *2);
		}
	}
	
	void SetMaterial(){
		// Rank 0 is tested first, so it takes LankMAX even though such a stage is also cleared.
		if(SaveData.GetStageData(StageNumber).Rank == 0){
			Child[childnumber.Capsule].renderer.material = LankMAX;
			Child[childnumber.Plane].renderer.material = LankMAX;
		}
		else if(SaveData.GetStageData(StageNumber).clearcount > 0){
			Child[childnumber.Capsule].renderer.material = Clear;
			Child[childnumber.Plane].renderer.material = Clear;
		}
		else{
			Child[childnumber.Capsule].renderer.material = Nomal;
			Child[childnumber.Plane].renderer.material = Nomal;
		}
		// Applied after the material swap, so the capsule is half transparent whichever of the
		// three materials it got.
		Child[childnumber.Capsule].renderer.material.color = Alpha;
	}
	
	void LateUpdate () {
		Child[childnumber.Plane].Rotate(Vector3.up * 30 * Time.deltaTime);
		Child[childnumber.Capsule].Rotate(Vector3.up * 30 * Time.deltaTime);
		// Copying the camera's euler angles keeps the number label facing the same way as the
		// view.
		Child[childnumber.StageNumber].eulerAngles = Camera_Angle.Ins.transform.eulerAngles;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Player"){
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.warp);
			SaveData.StageMove(StageNumber);
			Game_Main.Ins.CallWarp();
			Game_Main.STEP_Warp.StageInfo = true;
		}
	}
	
	
}
