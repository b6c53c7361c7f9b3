/// <summary>
/// The GDT part IDs that PlayerStatus and Weapon use, under their own names; they are
/// Game_Main.GDTID parts.
/// </summary>
public class UserInterfaceName
{
	// Energy bar; its ground (DefaultBar) is the next ID.
	public const int EN = Game_Main.GDTID.Bar;

	// Switch time bars; each ground (_Default) is the next ID.
	public const int T_Switch_T_On = Game_Main.GDTID.BlueBlockTime;
	public const int T_Switch_T_Off = Game_Main.GDTID.YellowBlockTime;

	// Weapon panel.
	public const int PANEL_NormalChange = Game_Main.GDTID.Special;

	// Bubble grounds.
	public const int fukidasi_big = Game_Main.GDTID.Fukidasi_Togetoge;
	public const int fukidasi_small = Game_Main.GDTID.Fukidasi_Mokomoko;

	// Marks inside the bubbles.
	public const int fukidasi_atari_ball = Game_Main.GDTID.Fukidasi_stop;
	public const int fukidasi_atari_hp = Game_Main.GDTID.Fukidasi_bikkuri;
	public const int fukidasi_atari_star = Game_Main.GDTID.Fukidasi_onpu;
	public const int fukidasi_atari_ti = Game_Main.GDTID.Fukidasi_ikari;
	public const int fukidasi_atari_switch = Game_Main.GDTID.Fukidasi_switch;
	public const int fukidasi_atari_purasu1 = Game_Main.GDTID.Fukidasi_purasu1;
	public const int fukidasi_atari_getweapon = Game_Main.GDTID.Fukidasi_WeapoinGet;
	public const int fukidasi_atari_breakweapon = Game_Main.GDTID.Fukidasi_WeapoinBreak;
	public const int fukidasi_atari_changeweapon = Game_Main.GDTID.Fukidasi_WeapoinChange;
}
