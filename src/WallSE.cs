/// <summary>
/// Sound numbers for SoundManager.PlaySE: named members with SE_2D_ID values.
/// </summary>
public enum WallSE
{
	// Energy ran out.
	zansuu = SoundManager.SE_2D_ID.energyempty,
	// The ball takes damage.
	ketteisei = SoundManager.SE_2D_ID.player_damage,
	// The ball lands.
	set4 = SoundManager.SE_2D_ID.GroundEffect,
	// The weapon is changed.
	pi = SoundManager.SE_2D_ID.soubi,
	// A release with no stroke.
	odetira = SoundManager.SE_2D_ID.playerstop,
}
