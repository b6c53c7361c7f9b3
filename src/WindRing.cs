/*
 * Moves along its own up axis at Add units per second, and destroys itself once the distance
 * travelled exceeds Range.
 */
using UnityEngine;

public class WindRing : MonoBehaviour
{


	//増量
	public float Add = 0;
	public float Range;
	
	void Update()
	{
		//動かす
		this.transform.position += this.transform.up * Time.deltaTime * Add;
		//移動距離を算出
		Range -= Time.deltaTime * Add;
		//移動距離が0なら消える
		if (Range < 0)
		{
			Destroy(this.gameObject);
		}
	}
}
