/*
 * Draws, during repaint only, each shown GDTSetting whose depth matches this layer's, so one layer
 * per GUI depth orders the sprites.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GDTLayer : MonoBehaviour {

	public int depth;
	GDTSetting[] SetTex;
	
	public void Set(GDTSetting[] _SetTex) {
		SetTex = _SetTex;
	}
	void OnGUI() {
		GUI.depth = depth;
		if(Event.current.type == EventType.Repaint) {
			foreach(GDTSetting SetT in SetTex)
				if(SetT.showflag)
					if(depth == SetT.depth)
						SetT.Draw();
			}
		}

}
