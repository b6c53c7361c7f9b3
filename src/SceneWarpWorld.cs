/*
 * Drives a world portal shown in the hub (world 0) and inside world 1. Start may remove it,
 * enlarges its sparkles when SecretPass reports the previous world's stars collected, then indexes
 * its named children. Each frame it spins the cube and aligns the number label with the camera. A
 * player touch moves the save state to WoredNumber and starts a warp with StageInfo cleared.
 */
using UnityEngine;

/// <summary>
/// World portal: appears once the prior world's boss stage (StageState.CLEAR) is cleared, or for
/// world 8 once the star condition is met.
/// </summary>
public class SceneWarpWorld : MonoBehaviour {
	
	public int WoredNumber;
	private Transform[] Child;
	
	private ChildNumber childnumber = new ChildNumber();
	public class ChildNumber{
		public int StageNumber;
		public int Cube;
	}
	
	void Start () {
		
		StageBreak();
		StarGetStage();
		
		Child = GetComponentsInChildren<Transform>();
		int childcount = 0;
		foreach(Transform obj in Child){
			if(obj.name == "Stagenumber"){
				childnumber.StageNumber = childcount;
			}
			if(obj.name == "Cube"){
				childnumber.Cube = childcount;
			}
			childcount++;
		}
	}
	void StarGetStage(){
		// WoredNumber 0 is excluded so the star check is never asked about world -1.
		if(WoredNumber != 0 && SecretPass.Chack_GetStar_One_World(WoredNumber-1)){
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().maxSize *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().minSize *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().maxEmission *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().minEmission *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().maxEnergy *= 2;
			transform.FindChild("Sparkle Rising/SparkleParticles").GetComponent<ParticleEmitter>().minEnergy *= 2;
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
	
	void StageBreak(){
		
		// Inside world 1 the portal needs the boss stage of world 1 itself cleared; other worlds than 0
		// and 1 never remove it.
		if(SaveData.NowStage.world == 1){
			// Reads the selected save slot's boss record for the world the player is standing in.
			if(SaveData.playdata[SaveData.SelectPlayData].world[SaveData.NowStage.world].state[(int)StageState.CLEAR].clearcount <= 0){
				Destroy(gameObject);
			}
		}
		else if(SaveData.NowStage.world == 0){
			// The world 8 portal depends only on SecretPass.Chack_GetStar7, not on a boss clear.
			if(WoredNumber == 8){
				if(!SecretPass.Chack_GetStar7){
					Destroy(gameObject);
				}
			}
			else if(WoredNumber > 1 && SaveData.playdata[SaveData.SelectPlayData].world[WoredNumber-1].state[(int)StageState.CLEAR].clearcount <= 0){
				Destroy(gameObject);
			}
		}
		
	}
	
	void LateUpdate () {
		// Spins at 80 degrees per second, independent of frame rate.
		Child[childnumber.Cube].Rotate(Vector3.up * 80 * Time.deltaTime);
		Child[childnumber.StageNumber].eulerAngles = Camera_Angle.Ins.transform.eulerAngles;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Player"){
			SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.warp);
			SaveData.WorldMove(WoredNumber);
			Game_Main.Ins.CallWarp();
			Game_Main.STEP_Warp.StageInfo = false;
		}
	}
	
	
}
