/// <summary>
/// Step layout: steps come in Init/Run pairs, one hit handler per pair.
/// </summary>
public static class ChartManager
{
	public enum Folder
	{
		// Steps in one pair (Init, Run).
		MAX = 2,
	}
}
