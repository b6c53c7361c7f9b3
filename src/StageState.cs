/// <summary>
/// Stage numbers inside a world: 1 to 6 are normal stages, 7 the boss stage.
/// </summary>
public enum StageState
{
	// The boss stage; also the number of stages in a world.
	CLEAR = 7,
	MAX = 8,
}
