/// <summary>
/// World count.
/// </summary>
public enum StageName
{
	MAX = 8,
}
