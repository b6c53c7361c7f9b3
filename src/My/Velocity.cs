using UnityEngine;

namespace My
{
	/// <summary>
	/// Vector sums for the gimmicks that push bodies.
	/// </summary>
	public static class Velocity
	{
		/// <summary>
		/// Per axis: a plugged-in axis takes add as it is, the others get add added.
		/// </summary>
		public static Vector3 Add(PlugInVector3 plugIn, Vector3 add, Vector3 now)
		{
			return new Vector3(
				plugIn.x ? add.x : now.x + add.x,
				plugIn.y ? add.y : now.y + add.y,
				plugIn.z ? add.z : now.z + add.z);
		}

		/// <summary>
		/// now moved by add along way.
		/// </summary>
		public static Vector3 WaySelectAdd(float add, Vector3 now, Vector3 way)
		{
			return now + way * add;
		}

		/// <summary>
		/// Adds add to the horizontal speed, keeping its direction; a body with no horizontal
		/// speed is left as it is.
		/// </summary>
		public static Vector3 XZAdd(Vector3 now, float add)
		{
			Vector3 xz = new Vector3(now.x, 0, now.z);
			return now + xz.normalized * add;
		}

		/// <summary>
		/// now with its y set to way.y.
		/// </summary>
		public static Vector3 YPlugIn(Vector3 way, Vector3 now)
		{
			return new Vector3(now.x, way.y, now.z);
		}
	}
}
