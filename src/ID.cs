/// <summary>
/// Selection values.
/// </summary>
public enum ID
{
	// No part selected.
	Zero_Hit = -1,
}
