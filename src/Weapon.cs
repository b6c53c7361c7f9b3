/*
 * Tracks which weapon entry is in use and exposes that entry's launch values from a fixed table.
 * ChangeID switches to a picked-up entry and remembers it. Change toggles between entry 0 and the
 * remembered entry. OneShotDestroy sends entries 1 and 5 back to 0 and forgets the pickup. Each
 * switch shows a bubble and updates the selection panel. RollMove reads Power and PowerY to scale
 * stroke strength.
 */
using UnityEngine;

public static class Weapon
{
    private static int number = 0;

    /// <summary>
    /// Zero means nothing has been picked up, so Change does nothing until ChangeID stores an
    /// entry.
    /// </summary>
    private static int changeID = 0;

    public class Data
    {
        public float add;
        public float addY;
        public bool count;
        public Data(float _add, float _addY, bool _count)
        {
            add = _add;
            addY = _addY;
            count = _count;
        }
    }

    /// <summary>
    /// Indexed by number. add and addY are the horizontal and vertical multipliers that RollMove
    /// applies to a stroke's strength.
    /// </summary>
    static Weapon.Data[] data =
    {
        new Weapon.Data(25f, 0f, true),
        new Weapon.Data(5f, 100f, true),
        new Weapon.Data(20f, 25f, false),
        new Weapon.Data(8f, 40f, true),
        new Weapon.Data(50f, 25f, true),
        new Weapon.Data(75f, 30f, false),
        new Weapon.Data(500f, 0f, true),
    };

    public static void Init()
    {
        number = 0;
        changeID = 0;
    }

    public static int Number
    {
        get
        {
            return number;
        }
    }

    public static float Power
    {
        get
        {
            return data[number].add;
        }
    }

    public static float PowerY
    {
        get
        {
            return data[number].addY;
        }
    }

    public static bool Count
    {
        get
        {
            return data[number].count;
        }
    }


    public static void Change()
    {
        // With a changeID of 3, repeated calls go 0, 3, 0, 3.
        if (changeID == 0)
        {
            return;
        }
        PlayerStatus.fukidasi.ShowFlage(Fukidasi.ShowID.WeapoinChange);
        if (number == 0)
        {
            number = changeID;
        }
        else
        {
            number = 0;
        }
        SoundManager.Ins.PlaySE(WallSE.pi);
        GDTManager.Ins.animation_SelectnumberChange(
            UserInterfaceName.PANEL_NormalChange, number);
    }

    public static void PlaySound()
    {
        SoundManager.Ins.PlayWeaponSE(number);
    }

    public static void StopSound()
    {
        SoundManager.Ins.PlaySE(WallSE.odetira);
    }

    public static void ChangeID(int id)
    {
        PlayerStatus.fukidasi.ShowFlage(Fukidasi.ShowID.WeapoinGet);
        changeID = id;
        // Picking up an entry switches to it immediately, so a later Change returns to 0.
        number = changeID;
        GDTManager.Ins.animation_SelectnumberChange(
            UserInterfaceName.PANEL_NormalChange, number);
    }

    public static void OneShotDestroy()
    {
        // Only these two entries break after a shot. The stored pickup is cleared, so Change stays
        // at 0 afterwards.
        if (number == 5 || number == 1)
        {
            PlayerStatus.fukidasi.ShowFlage(Fukidasi.ShowID.WeapoinBreak);
            changeID = 0;
            number = 0;
            GDTManager.Ins.animation_SelectnumberChange(
            UserInterfaceName.PANEL_NormalChange, number);
        }
    }

    public static int GetChangeID
    {
        get
        {
            return changeID;
        }
    }
}
