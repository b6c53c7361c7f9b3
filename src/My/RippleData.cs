using UnityEngine;

namespace My
{
	/// <summary>
	/// Spawns a ripple (the Make_Wakka prefab) where the target is.
	/// </summary>
	[System.Serializable]
	public class RippleData
	{
		public void Make(GameObject target, GameObject wakka)
		{
			Object.Instantiate(wakka, target.transform.position, Quaternion.identity);
		}
	}
}
