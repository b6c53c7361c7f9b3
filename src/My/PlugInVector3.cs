namespace My
{
	/// <summary>
	/// Per axis, whether Velocity.Add sets the value instead of adding to it.
	/// </summary>
	[System.Serializable]
	public class PlugInVector3
	{
		public bool x;
		public bool y;
		public bool z;
	}
}
