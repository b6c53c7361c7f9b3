/// <summary>
/// StageData.Rank values.
/// </summary>
public enum StageRanking
{
	// A result of 100 or more.
	God = 0,
}
