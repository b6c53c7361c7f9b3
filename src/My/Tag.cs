using UnityEngine;

namespace My
{
	/// <summary>
	/// Which bodies the stage gimmicks move: the ball tagged "Player" and any other body with a
	/// rigidbody that is not kinematic.
	/// </summary>
	public static class Tag
	{
		public static bool MoveObject(Collider other)
		{
			if (other.tag == "Player")
			{
				return true;
			}
			return other.rigidbody != null && !other.rigidbody.isKinematic;
		}

		public static bool MoveObject(Collision collision)
		{
			if (collision.gameObject.tag == "Player")
			{
				return true;
			}
			return collision.rigidbody != null && !collision.rigidbody.isKinematic;
		}
	}
}
