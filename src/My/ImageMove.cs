using UnityEngine;

namespace My
{
	/// <summary>
	/// A panel sliding on y (design pixels, down positive) between its place (0) and its offset
	/// (movePoint): Up slides it to its place, Down to the offset; UnderDown moves it from the
	/// offset one more offset away, UnderUp back. A slide takes MoveTime of _Time.deltaTime, so it
	/// runs during pause too.
	/// </summary>
	public class ImageMove
	{
		const float MoveTime = 0.3f;

		float movePoint;
		float rate;

		public void SceneInit(float _movePoint)
		{
			movePoint = _movePoint;
			rate = 0f;
		}

		/// <summary>
		/// A new slide starts.
		/// </summary>
		public void STEPInit()
		{
			rate = 0f;
		}

		public Vector3 Up()
		{
			return Move(movePoint, 0f);
		}

		public Vector3 Down()
		{
			return Move(0f, movePoint);
		}

		public Vector3 UnderUp()
		{
			return Move(movePoint * 2, movePoint);
		}

		public Vector3 UnderDown()
		{
			return Move(movePoint, movePoint * 2);
		}

		/// <summary>
		/// The slide has reached its end.
		/// </summary>
		public bool END
		{
			get { return rate >= 1f; }
		}

		Vector3 Move(float from, float to)
		{
			rate = Mathf.Clamp01(rate + _Time.deltaTime / MoveTime);
			return new Vector3(0, from + (to - from) * rate, 0);
		}
	}
}
