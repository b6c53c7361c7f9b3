using UnityEngine;

namespace My
{
	/// <summary>
	/// Input mapping of this platform: Cancel is the right mouse button, Camera() the "v" key,
	/// Pause() the "p" key; each is true on the frame of the press only.
	/// </summary>
	public static class OSChange
	{
		public static bool Cancel
		{
			get { return Input.GetMouseButtonDown(1); }
		}

		public static bool Camera()
		{
			return Input.GetKeyDown("v");
		}

		public static bool Pause()
		{
			return Input.GetKeyDown("p");
		}
	}
}
