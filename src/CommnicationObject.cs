/*
 * Invisible trigger for the player with HP above zero. If
 * SaveData.SaveData_Tutorial_Chack(textnumber) is true, it starts the tutorial conversation
 * TextName; either way it destroys itself, so it fires once.
 */
using UnityEngine;

public class CommnicationObject : MonoBehaviour
{
	//文章のName
	public string TextName;
	//文章番号
	public int textnumber;
	
	//透過
	void Start()
	{
		this.renderer.enabled = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && PlayerStatus.HP > 0)
		{
			
			if(SaveData.SaveData_Tutorial_Chack(textnumber))
			{
				//会話
				//インスタンスのようにする（代入）
				TextData.CommnicationEventType = TextData.EventTypeID.Tutorial;
				TextData.TextName = TextName;
				Game_Main.STEP_Commnication.CallCommnication();
				Destroy(this.gameObject);
			}else{
				Destroy(this.gameObject);
			}
	
		}
	} 
}
