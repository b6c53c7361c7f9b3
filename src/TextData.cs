/*
 * Reads a scripted conversation from a text resource and plays it one entry at a time, driving
 * portraits, name plates, text bars, voices and a typewriter-style text reveal. Scene setters such
 * as BossSteartEventTextSetting, BossClearEventTextSetting and GameStartOpeningEventTextSetting
 * choose TextName and CommnicationEventType. Load then parses the resource named by TextName into
 * Event and shows entry 0 through Next. During play, ShowTextMake reveals AllText one character at
 * a time, AnimationRun moves one image while AnimationFlage is set, and NextDo either completes
 * the current text or moves to the next entry. When NextDo reports the end,
 * COMMUNICATION_STEP_Next_Load dispatches on CommnicationEventType, and CallEventCounter carries
 * the opening and ending sequences that span several calls; all of this state is static and shared
 * by every caller.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TextData
{
    /// <summary>
    /// Seconds to wait between revealed characters. ShowTextMake subtracts time and adds a
    /// character on separate calls, so at 60 frames per second (0.0167 s) the countdown goes 0.02,
    /// 0.0033, -0.0133, and the fourth call reveals the next character: about 20 characters per
    /// second.
    /// </summary>
    private const float TimeCounter = 0.02f;

    /// <summary>
    /// イベント数
    /// </summary>
    private static List<EVENT> Event = new List<EVENT>();
    /// <summary>
    /// キャラクター立絵数
    /// </summary>
    private const int SONOTA_NUMBER = 6;
    /// <summary>
    /// 背景操作が出来るY軸
    /// </summary>
    public const float BackGroundPointY = 450;

    /// <summary>
    /// Full text of the current entry, its three lines joined with line feeds; showtext holds the
    /// prefix of it revealed so far.
    /// </summary>
    private static string AllText = string.Empty;
    private static string showtext = string.Empty;
    /// <summary>
    /// The revealed text split at line feeds, rebuilt whenever showtext changes, so Arraytext
    /// returns lines of the revealed part only.
    /// </summary>
    private static string[] arraytext;

    /// <summary>
    /// Index into Event of the entry on screen; EndingFadeCondition also reads it to start fades at
    /// particular entries.
    /// </summary>
    private static int EventDataCounter;

    /// <summary>
    /// Countdown to the next revealed character, followed by the index in AllText of that
    /// character; Next resets both.
    /// </summary>
    private static float timecounter;
    private static int TextCounter;

    private static string[] delimiter = new string[] { "," };
    private static string[] Linefeed = new string[] { "\n" };
    /// <summary>
    /// Tint for portraits that are not speaking; the speaker gets Default.
    /// </summary>
    private static Color BackColor = new Color(0.25f, 0.25f, 0.25f, 1f);
    private static Color Default = Color.grey;

    /// <summary>
    /// 使うデータ
    /// </summary>
    public static string TextName;

    //--Image
    private static int speak_character = 0;
    /// <summary>
    /// Portrait ids on stage, one slot for each Point value 0 to 3, with 0 meaning empty. Load
    /// clears it, but slots keep their ids from entry to entry, so earlier speakers stay on screen,
    /// dimmed.
    /// </summary>
    private static int[] show_character = new int[4];
    /// <summary>
    /// Set by AnimationChack when an entry's action is 1; within this class it is cleared when a
    /// Point 1 entry is laid out in Nomal mode.
    /// </summary>
    public static bool AnimationFlage;

    /// <summary>
    /// True from step 3 of EndingBossEventSTEPChange until its step 4.
    /// </summary>
    public static bool EndingFlage;
    /// <summary>
    /// Chosen ending, 1 to 3, read by EndingBossEventSTEPChange. Step 3 copies it to
    /// SeceltEndingNumber_BackGround, which EndingFadeCondition reads, and step 4 zeroes both.
    /// </summary>
    public static int SeceltEndingNumber;
    private static int SeceltEndingNumber_BackGround;

    /// <summary>
    /// Step counter for the opening sequence (0 to 4) and the ending sequence (1 to 4). Each call
    /// of their step methods advances it, and it returns to 0 when a sequence finishes or hits an
    /// unknown step.
    /// </summary>
    public static int CallEventCounter = 0;

    /// <summary>
    /// Holds an EventTypeID value. It selects the resource folder, the layout mode and whether
    /// voices play, and it decides what COMMUNICATION_STEP_Next_Load does after the conversation.
    /// </summary>
    public static int CommnicationEventType = 0;

    //使用するデータの名前
    //Number名前
    public static string[] Scene = new string[] { "OP_", "1w_", "2w_", "3w_", "4w_", "5w_", "6w_", "7w_", "8w_", "ed_" };
    /// <summary>
    /// TextName is a Scene prefix, indexed by world, plus a Number suffix. For example, world 1
    /// with Number[2] gives "1w_boss". Scene index 9 is the ending prefix.
    /// </summary>
    public static string[] Number = new string[] { "op", "clear", "boss", "01", "02", "mil_01", "mil_02", "mira_01", "mira_02", "yuru_01", "yuru_02" };

    /// <summary>
    /// One conversation entry: three lines of text plus the eight integers read from the line
    /// before them, stored in constructor order.
    /// </summary>
    public class EVENT
    {
        public List<string> text;
        public int Character;//キャラクター
        public int Mien;//表情
        /// <summary>
        /// Slot 0 to 3 in show_character and the screen column; a nonzero Layer makes
        /// Speak_Character pass true to Tern.
        /// </summary>
        public int Point;//Point
        public int Layer;//セリフの変更

        /// <summary>
        /// Passed to EventVoicePlay; voice_Character also picks the portrait when Character is 5.
        /// </summary>
        public int voice_Character;//Voiceキャラクター
        public int voice_Scene;//Voiceシーン
        public int voice_Number;//Number

        /// <summary>
        /// A value of 1 sets AnimationFlage.
        /// </summary>
        public int action;

        public EVENT(
            List<string> _text,
            int _Character,
            int _Mien,
            int _Point,
            int _Layer,
            int _voice_Character,
            int _voice_Scene,
            int _voice_Number,
            int _action
            )
        {
            text = _text;
            Character = _Character;
            Mien = _Mien;
            Point = _Point;
            Layer = _Layer;
            voice_Character = _voice_Character;
            voice_Scene = _voice_Scene;
            voice_Number = _voice_Number;
            action = _action;
        }
    }

    /// <summary>
    /// Tutorials load from the tutorial folder and every other type from communication. For
    /// example, TextName "1w_boss" loads "communication/1w_boss".
    /// </summary>
    private static string GetFileDataString()
    {
        TextAsset txt;
        if (CommnicationEventType == EventTypeID.Tutorial)
        {
            txt = Resources.Load("tutorial/" + TextName) as TextAsset;
        }
        else
        {
            txt = Resources.Load("communication/" + TextName) as TextAsset;
        }

        // If no TextAsset exists at that path, txt is null and reading text throws
        // NullReferenceException.
        return txt.text;
    }

    private static void SetData()
    {

        Event.Clear();

        // CR and LF split separately, so a file saved with CRLF breaks yields an empty string
        // between lines and shifts every record; the parser expects one break character per line.
        var lines = GetFileDataString().Split(new char[] { '\r', '\n' });

        int n = 0;
        int eventCount = int.Parse(lines[n++]);

        // Each event takes four lines: eight comma-separated integers, then three lines of text. A
        // count of 2 uses lines 1 to 8.
        while (eventCount-- > 0)
        {
            int i = 0;
            var number = lines[n++].Split(delimiter, StringSplitOptions.None);
            List<string> text = new List<string>();
            text.Add(lines[n++]);
            text.Add(lines[n++]);
            text.Add(lines[n++]);
            // The integers map in order to Character, Mien, Point, Layer, voice_Character,
            // voice_Scene, voice_Number and action. Fields past the eighth are ignored, and fewer
            // than eight throw.
            Event.Add(new EVENT(text, int.Parse(number[i++]), int.Parse(number[i++]), int.Parse(number[i++]), int.Parse(number[i++]), int.Parse(number[i++]), int.Parse(number[i++]), int.Parse(number[i++]), int.Parse(number[i++])));
        }
    }

    /// <summary>
    /// TextName and CommnicationEventType must be set before this runs, and the file must hold at
    /// least one entry, since Next reads Event[0].
    /// </summary>
    public static void Load()
    {
        if (CommnicationEventType == EventTypeID.BossClear)
        {
            SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.talk_mil);
        }

        EventDataCounter = 0;
        SetData();
        // Clearing the slots here removes portraits left over from an earlier conversation; within
        // one conversation they persist.
        for (int i = 0; i < show_character.Length; i++)
        {
            show_character[i] = 0;
        }
        Next(false);
    }

    /// <summary>
    /// Builds the entry's text and resets the reveal. Speak_Character runs before Ponit_Character
    /// and Show_Charactor because it writes speak_character and the show_character slot that the
    /// other two read.
    /// </summary>
    private static void Next(bool _Skip)
    {
        AllText = Event[EventDataCounter].text[0] + "\n" + Event[EventDataCounter].text[1] + "\n" + Event[EventDataCounter].text[2];
        TextCounter = 0;
        timecounter = 0;
        showtext = string.Empty;
        Speak_Character();
        Ponit_Character();
        Show_Charactor();

        AnimationChack();

        // Outside tutorials a voice plays unless skipping; otherwise any playing voice is stopped
        // so the previous line's voice does not run on.
        if (CommnicationEventType != EventTypeID.Tutorial && !_Skip)
        {
            SoundManager.Ins.EventVoicePlay(Event[EventDataCounter].voice_Character, Event[EventDataCounter].voice_Scene, Event[EventDataCounter].voice_Number);
        }
        else
        {
            SoundManager.Ins.EventVoiceStop();
        }
    }

    public class CommnicationID
    {
        public const int Nomal = 0;
        public const int Tutorial = 1;
        public const int BackGround = 2;
    }

    public class EventTypeID
    {
        public const int NULL = 0;
        public const int Commnication = 1;
        public const int Tutorial = 2;
        public const int OP = 3;
        public const int WorldOP = 4;

        public const int BossStart = 5;
        public const int BossClear = 6;

        public const int Ending = 7;

        public const int OP_BackGround = 8;
        public const int Ending_BackGround = 9;

        public const int Trial_Version = 10;
    }

    #region Image
    /// <summary>
    /// True when the entry's Character is 6, an entry with no speaker image.
    /// </summary>
    private static bool SONOTA { get { return Event[EventDataCounter].Character == SONOTA_NUMBER ? true : false; } }

    /// <summary>
    /// Loads the speaker's image file, sets speak_character to 1000 + n and stores 1100 + n in the
    /// slot for the entry's Point. For example, Character 2 at Point 3 gives speak_character 1003
    /// and show_character[3] = 1103. It then hides the six name objects and six portrait objects
    /// and shows only the speaker's id again.
    /// </summary>
    private static void Speak_Character()
    {
        switch (Event[EventDataCounter].Character)
        {
            case 0://みらい
                {
                    GDTImageData.Ins.RoadFile(GDTImageData.NameID.mira);

                    speak_character = 1000 + 1;
                    show_character[Event[EventDataCounter].Point] = 1100 + 1;
                }
                break;
            case 1://ゆるゆり
                {
                    GDTImageData.Ins.RoadFile(GDTImageData.NameID.yuruyuru);

                    speak_character = 1000 + 2;
                    show_character[Event[EventDataCounter].Point] = 1100 + 2;
                }
                break;
            case 2://ミルフィユ
                {
                    GDTImageData.Ins.RoadFile(GDTImageData.NameID.milfiyu);

                    speak_character = 1000 + 3;
                    show_character[Event[EventDataCounter].Point] = 1100 + 3;
                }
                break;
            case 3://なる度女A
                {
                    GDTImageData.Ins.RoadFile(GDTImageData.NameID.orihime);

                    speak_character = 1000 + 4;
                    show_character[Event[EventDataCounter].Point] = 1100 + 5;
                }
                break;
            case 4://なる度女B
                {
                    GDTImageData.Ins.RoadFile(GDTImageData.NameID.orihime);

                    speak_character = 1000 + 5;
                    show_character[Event[EventDataCounter].Point] = 1100 + 5;
                }
                break;
            case 5://男
                {
                    speak_character = 1000 + 6;

                    // Character 5 takes its image from voice_Character 3, 4 or 5; any other value
                    // leaves the slot as it was.
                    switch (Event[EventDataCounter].voice_Character)
                    {
                        case 3:
                            {
                                GDTImageData.Ins.RoadFile(GDTImageData.NameID.milfiyu);
                                show_character[Event[EventDataCounter].Point] = 1100 + 3;
                            }
                            break;
                        case 4:
                            {
                                GDTImageData.Ins.RoadFile(GDTImageData.NameID.orihime);
                                show_character[Event[EventDataCounter].Point] = 1100 + 5;
                            }
                            break;
                        case 5:
                            {
                                GDTImageData.Ins.RoadFile(GDTImageData.NameID.orihime);
                                show_character[Event[EventDataCounter].Point] = 1100 + 5;
                            }
                            break;
                        default: break;
                    }


                }
                break;
            case SONOTA_NUMBER: break;//突発
            default: break;
        }

        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_Name_MIRA, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_Name_YURUYURU, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_Name_MilleFeuille, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_Name_MAZINN, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_Name_ORIHIME, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_Name_HATENA, false);

        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_MIRA, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_YURUYURU, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_MilleFeuille, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_MAZINN, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_ORIHIME, false);
        GDTManager.Ins.Showflag(Game_Main.GDTID.Character_HATENA, false);

        // Character 6 entries show nothing here; Show_Charactor shows the occupied slots again,
        // dimmed.
        if (!SONOTA)
        {
            GDTManager.Ins.Showflag(speak_character, true);
            GDTManager.Ins.Tern(show_character[Event[EventDataCounter].Point], Event[EventDataCounter].Layer == 0 ? false : true);
        }
    }

    /// <summary>
    /// Adds one character of AllText per elapsed TimeCounter interval and refreshes arraytext. Once
    /// TextCounter reaches AllText.Length, further calls change nothing.
    /// </summary>
    public static void ShowTextMake()
    {
        if (timecounter <= 0)
        {
            if (TextCounter < AllText.Length)
            {
                showtext += AllText[TextCounter];
                arraytext = showtext.Split(Linefeed, StringSplitOptions.None);
                timecounter = TimeCounter;
                TextCounter++;
            }
        }
        else
        {
            timecounter -= _Time.deltaTime;
        }
    }

    /// <summary>
    /// Returns true only when the last entry is fully shown, leaving EventDataCounter there so the
    /// caller can close the conversation. Otherwise it moves to the next entry, or, if the text is
    /// still being revealed, shows it in full. For example, with 3 entries and entry 2 fully shown,
    /// it returns true.
    /// </summary>
    public static bool NextDo(bool _Skip)
    {
        if (showtext.Length >= AllText.Length)
        {
            if (EventDataCounter >= Event.Count - 1)
            {
                return true;
            }
            EventDataCounter++;
            Next(_Skip);
            return false;
        }
        else
        {
            // Moving TextCounter to the end makes ShowTextMake add nothing more to the completed
            // text.
            showtext = AllText;
            arraytext = showtext.Split(Linefeed, StringSplitOptions.None);
            TextCounter = AllText.Length;
            return false;
        }
    }

    public static string ShowText { get { return showtext; } }

    /// <summary>
    /// Returns line num of the revealed text, or an empty string if that line has not appeared yet.
    /// For example, with "ab", a line feed and "c" revealed, Arraytext(1) is "c" and Arraytext(2)
    /// is empty.
    /// </summary>
    public static string Arraytext(int num)
    {
        if (arraytext.Length > num)
        {
            return arraytext[num];
        }

        return string.Empty;
    }
    #endregion

    //----------------------------------------------------Event-----------------------------------------------------

    /// <summary>
    /// 閉じるときの会話イベント
    /// </summary>
    public static void BossSteartEventTextSetting()
    {
        // Only boss stages get a start conversation, and world 8 gets none. For example, world 3
        // gives TextName "3w_boss". World 7 plays stage_star music instead of talk_mil.
        if (SaveData.NowStage.BossStage)
        {
            if (SaveData.NowStage.world == 8)
            {
                return;
            }

            CommnicationEventType = TextData.EventTypeID.BossStart;
            TextName = Scene[SaveData.NowStage.world] + Number[2];
            if (SaveData.NowStage.world == 7)
            {
                SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.stage_star);
            }
            else
            {
                SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.talk_mil);
            }
        }
    }

    /// <summary>
    /// Maps event types to layout modes: Tutorial to Tutorial, the two BackGround types to
    /// BackGround, and the other named types to Nomal. NULL and unknown values log an error and
    /// return 0, which equals Nomal.
    /// </summary>
    public static int GetCommnicationID
    {
        get
        {
            if (CommnicationEventType == EventTypeID.Commnication)
            {
                return CommnicationID.Nomal;
            }
            else if (CommnicationEventType == EventTypeID.Tutorial)
            {
                return CommnicationID.Tutorial;
            }
            else if (CommnicationEventType == EventTypeID.OP)
            {
                return CommnicationID.Nomal;
            }
            else if (CommnicationEventType == EventTypeID.WorldOP)
            {
                return CommnicationID.Nomal;
            }
            else if (CommnicationEventType == EventTypeID.BossStart)
            {
                return CommnicationID.Nomal;
            }
            else if (CommnicationEventType == EventTypeID.BossClear)
            {
                return CommnicationID.Nomal;
            }
            else if (CommnicationEventType == EventTypeID.Trial_Version)
            {
                return CommnicationID.Nomal;
            }
            else if (CommnicationEventType == EventTypeID.Ending)
            {
                return CommnicationID.Nomal;
            }
            else if (CommnicationEventType == EventTypeID.OP_BackGround)
            {
                return CommnicationID.BackGround;
            }
            else if (CommnicationEventType == EventTypeID.Ending_BackGround)
            {
                return CommnicationID.BackGround;
            }
            Debug.Log("CommnicationID ERROR");
            return 0;
        }
    }

    /// <summary>
    /// In Nomal mode it hides both text bars, sets the portrait's frame to Mien, and places the
    /// name plate and portrait in the column for Point (x 200, 470, 840 or 1110). It then shows
    /// TextBarP1 for Points 0 and 1, or TextBarP2 for Points 2 and 3. The other modes move only the
    /// name plate and TextBarP1.
    /// </summary>
    private static void Ponit_Character()
    {
        switch (GetCommnicationID)
        {
            case CommnicationID.Nomal:
                {
                    GDTManager.Ins.Showflag(Game_Main.GDTID.TextBarP2, false);
                    GDTManager.Ins.Showflag(Game_Main.GDTID.TextBarP1, false);
                    if (!SONOTA)
                    {
                        GDTManager.Ins.animation_NumberChange(show_character[Event[EventDataCounter].Point], Event[EventDataCounter].Mien);

                        switch (Event[EventDataCounter].Point)
                        {
                            case 0:
                                {
                                    GDTManager.Ins.Directmove(speak_character, 200f, 700f);
                                    GDTManager.Ins.Directmove(show_character[Event[EventDataCounter].Point], 200f, 0);

                                    GDTManager.Ins.Showflag(Game_Main.GDTID.TextBarP1, true);
                                    GDTManager.Ins.Directmove(Game_Main.GDTID.TextBarP1, 0, 0);
                                }
                                break;
                            case 1:
                                {
                                    // A Point 1 entry stops the movement done by AnimationRun.
                                    AnimationFlage = false;

                                    GDTManager.Ins.Directmove(speak_character, 470f, 750f);
                                    GDTManager.Ins.Directmove(show_character[Event[EventDataCounter].Point], 470f, 0);

                                    GDTManager.Ins.Showflag(Game_Main.GDTID.TextBarP1, true);
                                    GDTManager.Ins.Directmove(Game_Main.GDTID.TextBarP1, 270, 0);
                                }
                                break;
                            case 2:
                                {
                                    GDTManager.Ins.Directmove(speak_character, 840f, 750f);
                                    GDTManager.Ins.Directmove(show_character[Event[EventDataCounter].Point], 840f, 0);

                                    GDTManager.Ins.Showflag(Game_Main.GDTID.TextBarP2, true);
                                    GDTManager.Ins.Directmove(Game_Main.GDTID.TextBarP2, 0, 0);
                                }
                                break;
                            case 3:
                                {
                                    GDTManager.Ins.Directmove(speak_character, 1110f, 700f);
                                    GDTManager.Ins.Directmove(show_character[Event[EventDataCounter].Point], 1110f, 0);

                                    GDTManager.Ins.Showflag(Game_Main.GDTID.TextBarP2, true);
                                    GDTManager.Ins.Directmove(Game_Main.GDTID.TextBarP2, 0, 0);
                                }
                                break;
                        }
                    }
                }
                break;

            case CommnicationID.Tutorial:
                {
                    if (!SONOTA)
                    {
                        GDTManager.Ins.Directmove(speak_character, 250, 50f);
                    }
                    GDTManager.Ins.Directmove(Game_Main.GDTID.TextBarP1, 0, 0);
                }
                break;
            case CommnicationID.BackGround:
                {
                    if (!SONOTA)
                    {
                        GDTManager.Ins.Directmove(speak_character, 250, 500f);
                    }

                    GDTManager.Ins.Directmove(Game_Main.GDTID.TextBarP1, 0, 0);
                }
                break;
        }
    }

    /// <summary>
    /// Only in Nomal mode: every occupied slot is shown. The current Point gets layer -505 and
    /// Default colour, and the other slots get layer -504 and BackColor. For Character 6 entries
    /// every portrait is dimmed.
    /// </summary>
    private static void Show_Charactor()
    {
        if (GetCommnicationID == CommnicationID.Nomal)
        {
            if (SONOTA)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (show_character[i] != 0)
                    {
                        GDTManager.Ins.Layer_change(show_character[i], -504);
                        GDTManager.Ins.Color_change(show_character[i], BackColor);
                        GDTManager.Ins.Showflag(show_character[i], true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    if (show_character[i] != 0)
                    {
                        if (i == Event[EventDataCounter].Point)
                        {
                            GDTManager.Ins.Layer_change(show_character[i], -505);
                            GDTManager.Ins.Color_change(show_character[i], Default);
                        }
                        else
                        {
                            GDTManager.Ins.Layer_change(show_character[i], -504);
                            GDTManager.Ins.Color_change(show_character[i], BackColor);
                        }
                        GDTManager.Ins.Showflag(show_character[i], true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only sets the flag, so an entry without action 1 leaves an earlier animation running.
    /// </summary>
    private static void AnimationChack()
    {
        if (Event[EventDataCounter].action == 1)
        {
            AnimationFlage = true;
        }
    }

    /// <summary>
    /// While the flag is set, moves image 1102, the id Speak_Character stores for Character 1, by
    /// 3500 units per second along x.
    /// </summary>
    public static void AnimationRun()
    {
        if (AnimationFlage)
        {
            GDTManager.Ins.Directadd(1102, 3500 * _Time.deltaTime, 0);
        }
    }

    //----------------------------------------Event2

    /// <summary>
    /// 開いたときに流れるクリア画面イベント
    /// </summary>
    public static void BossClearEventTextSetting()
    {
        // World 7's boss leads to the ending: TextName becomes "ed_01", and CallEventCounter is
        // incremented, from 0 to 1, so EndingBossEventSTEPChange begins at step 1. Other worlds
        // get Scene[world] plus "clear", for example "4w_clear".
        if (SaveData.NowStage.BossStage)
        {
            if (SaveData.NowStage.world == 7)
            {
                CommnicationEventType = EventTypeID.Ending;
                TextName = Scene[9] + Number[3];
                CallEventCounter++;
            }
            else
            {
                CommnicationEventType = EventTypeID.BossClear;
                TextName = Scene[SaveData.NowStage.world] + Number[1];
            }
        }
    }

    /// <summary>
    /// 閉じるときのクリア画面に入る時のイベント発生でのBOSSのイベントのステップシステムです
    /// </summary>
    public static void CallEndBossEventSTEPChange()
    {
        // The event type is cleared first, so world 8 or a failed SaveData_Text_Chack leaves no
        // pending event. On success the world number is incremented in place before WorldMove
        // receives it (world 3 becomes 4), and then the step changes to a warp.
        Game_Main.Ins.SoundSetting();

        CommnicationEventType = EventTypeID.NULL;
        if (SaveData.NowStage.world == 8)
        {
            return;
        }
        if (SaveData.SaveData_Text_Chack())
        {
            SaveData.WorldMove(++SaveData.NowStage.world);
            SceneManager.Change(Game_Main.STEP.Init_Warp);
        }
    }

    /// <summary>
    /// Only stage 6 of world 2 has a trial conversation. TextName is set even when
    /// SaveData_Text_Chack fails, but in that case the event type stays unchanged.
    /// </summary>
    public static void ClearEventTrial_Version()
    {
        if (SaveData.NowStage.world == 2 && SaveData.NowStage.stage == 6)
        {
            TextName = "2_6trial";
            if (SaveData.SaveData_Text_Chack())
            {
                CommnicationEventType = EventTypeID.Trial_Version;
            }
        }
    }

    /// <summary>
    /// Resets sound and clears the event type without changing the step;
    /// COMMUNICATION_STEP_Next_Load still returns true afterwards.
    /// </summary>
    public static void CallTrial_VersionEventSTEPChange()
    {
        Game_Main.Ins.SoundSetting();

        CommnicationEventType = EventTypeID.NULL;
    }

    /// <summary>
    /// 閉じるときのフィナーレの終わりのイベント発生でのBOSSのイベントのステップシステムです
    /// </summary>
    public static void EndingBossEventSTEPChange()
    {
        // Each call performs one step of the ending and advances CallEventCounter. Step 1 switches
        // to Ending_Init, step 2 sets up the chosen ending's conversation, step 3 starts it, and
        // step 4 resets all ending state, returns to the title and saves. Value 100 jumps to
        // Ending_Init without advancing; other values only log.
        switch (CallEventCounter)
        {
            case 1://ウェイト
                {
                    SceneManager.Change(Game_Main.STEP.Ending_Init);
                    CallEventCounter++;
                }
                break;
            case 2://エンディング会話
                {
                    CommnicationEventType = EventTypeID.Ending_BackGround;
                    // Ending 1 loads "ed_mira_02", ending 2 "ed_yuru_02" and ending 3 "ed_mil_02",
                    // each recording in PlayerPrefs that the ending was seen. Ending 2 stops the
                    // music here. Other numbers keep the previous TextName but still fade and
                    // advance.
                    switch (SeceltEndingNumber)
                    {
                        case 1://みらいにゃん
                            {
                                GDTImageData.Ins.RoadFile(GDTImageData.NameID.miraEND);
                                PlayerPrefs.SetInt(SaveDataFileName.ENDShow1, SaveDataFileName.ENDShow);
                                TextName = Scene[9] + Number[8];
                                SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.ending_vocal);
                            }
                            break;
                        case 2://さっちん
                            {
                                GDTImageData.Ins.RoadFile(GDTImageData.NameID.YURUYURUEND);
                                PlayerPrefs.SetInt(SaveDataFileName.ENDShow2, SaveDataFileName.ENDShow);
                                TextName = Scene[9] + Number[10];
                                SoundManager.Ins.StopBGM();
                            }
                            break;
                        case 3://ミルフィユ
                            {
                                GDTImageData.Ins.RoadFile(GDTImageData.NameID.MilleFeuilleEND);
                                PlayerPrefs.SetInt(SaveDataFileName.ENDShow3, SaveDataFileName.ENDShow);
                                TextName = Scene[9] + Number[6];
                                SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.ending_vocal);
                            }
                            break;
                    }

                    FadeFront.Ins.WhiteFadeOut();
                    SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.orihime_shutugen);

                    CallEventCounter++;
                }
                break;

            case 3:
                {
                    EndingFlage = true;
                    SeceltEndingNumber_BackGround = SeceltEndingNumber;

                    SceneManager.Change(Game_Main.STEP.Init_COMMUNICATION);
                    CallEventCounter++;
                }
                break;
            // Clears every ending field so a later ending starts from counter 0, then writes the
            // save after ReadySceneMove has been requested.
            case 4://エンディング画面
                {
                    EndingFlage = false;
                    FadeFront.Ins.WhiteFadeEnd();

                    CommnicationEventType = EventTypeID.NULL;
                    CallEventCounter = 0;
                    SeceltEndingNumber_BackGround = 0;
                    SeceltEndingNumber = 0;
                    SceneManager.ReadySceneMove(Game_Main.LoadLevelID.BackToTitle);

                    SaveData.WriteSaveData();

                    FadeFront.Ins.fadeSpeedChange(0.25f / 4f);
                }
                break;
            case 100://開発用
                SceneManager.Change(Game_Main.STEP.Ending_Init);
                break;
            default:
                Debug.Log("EndingBossEventSTEPChange ERROR");
                break;
        }
    }

    /// <summary>
    /// Triggers fades tied to entry indices. In world 7's boss conversation they happen at entries
    /// 8, 9 and 10; otherwise they follow SeceltEndingNumber_BackGround at entry 0 or, for ending
    /// 2, at entries 0 and 3. Returns false while FadeFront is neither Open nor Close, and true
    /// otherwise.
    /// </summary>
    public static bool EndingFadeCondition()
    {
        if (SaveData.NowStage.BossStage && SaveData.NowStage.world == 7)
        {
            if (FadeFront.Ins.Open && EventDataCounter == 8)
            {
                SoundManager.Ins.PlaySE(SoundManager.SE_2D_ID.orihime_shutugen);
                FadeFront.Ins.WhiteFadeOutDepthChange();
            }

            if (FadeFront.Ins.Close && EventDataCounter == 9)
            {
                FadeFront.Ins.EndingFadeIn();
            }

            if (EventDataCounter == 10)
            {
                FadeFront.Ins.WhiteFadeEnd();
            }
        }
        else
        {
            switch (SeceltEndingNumber_BackGround)
            {
                case 1:
                    {
                        if (FadeFront.Ins.Close && EventDataCounter == 0)
                        {
                            FadeFront.Ins.EndingFadeIn();

                            GDTManager.Ins.Showflag(Game_Main.GDTID.EndingMira_BackGround, true);
                        }
                    }
                    break;
                case 2:
                    {
                        if (EventDataCounter == 0)
                        {
                            FadeFront.Ins.DepthEnding();
                        }

                        if (FadeFront.Ins.Close && EventDataCounter == 3)
                        {
                            FadeFront.Ins.EndingFadeIn();

                            GDTManager.Ins.Showflag(Game_Main.GDTID.EndingYuYu_BackGround, true);
                        }
                    }
                    break;
                case 3:
                    {
                        if (FadeFront.Ins.Close && EventDataCounter == 0)
                        {
                            FadeFront.Ins.EndingFadeIn();

                            GDTManager.Ins.Showflag(Game_Main.GDTID.EndingMilleFeuille_BackGround, true);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // Ending 2 stops the music in step 2, so its vocal track begins here at entry 3.
        if (EndingFlage && SaveData.NowStage.world == 7 && SeceltEndingNumber == 2 && EventDataCounter == 3)
        {
            SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.ending_vocal);
        }

        if (!FadeFront.Ins.Open && !FadeFront.Ins.Close)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Called when a conversation has ended. Returns false for the opening and ending types, whose
    /// sequences continue through CallEventCounter, and true for the rest. Unlisted types,
    /// including NULL, Commnication, Tutorial and WorldOP, reset the counter and type and go to
    /// Init_NOMAL.
    /// </summary>
    public static bool COMMUNICATION_STEP_Next_Load()
    {
        switch (CommnicationEventType)
        {
            case EventTypeID.OP:
                WorldEventTextSettingNextLoadCOMMUNICATIONStep();
                return false;
            case EventTypeID.OP_BackGround:
                WorldEventTextSettingNextLoadCOMMUNICATIONStep();
                return false;
            case EventTypeID.BossStart:
                CommnicationEventType = EventTypeID.NULL;
                SceneManager.Change(Game_Main.STEP.Init_START);
                return true;
            case EventTypeID.BossClear:
                CallEndBossEventSTEPChange();
                return true;
            case EventTypeID.Trial_Version:
                CallTrial_VersionEventSTEPChange();
                return true;
            case EventTypeID.Ending:
                EndingBossEventSTEPChange();
                return false;
            case EventTypeID.Ending_BackGround:
                EndingBossEventSTEPChange();
                return false;
            default:
                CallEventCounter = 0;
                CommnicationEventType = EventTypeID.NULL;
                SceneManager.Change(Game_Main.STEP.Init_NOMAL);
                return true;
        }
    }

    /// <summary>
    /// Only the first stage of a world with BackStageNumber 0 opens with a conversation. World 0
    /// starts the game opening sequence; other worlds load a name such as "2w_op" and set WorldOP
    /// if SaveData_Text_Chack passes.
    /// </summary>
    public static void WorldOpeningEventTextSetting()
    {
        if (SaveData.BackStageNumber == 0 &&
            SaveData.NowStage.stage == 0)
        {
            if (SaveData.NowStage.world == 0)
            {
                GameStartOpeningEventTextSetting();
            }
            else
            {
                TextData.TextName = TextData.Scene[SaveData.NowStage.world] + TextData.Number[0];
                if (SaveData.SaveData_Text_Chack())
                {
                    SoundManager.Ins.PlayBGM(SoundManager.BGM_ID.opening);
                    TextData.CommnicationEventType = TextData.EventTypeID.WorldOP;
                }
            }
        }
    }

    /// <summary>
    /// Runs one opening step per call; once step 4 returns true, it clears state, moves to the next
    /// world and warps.
    /// </summary>
    public static void WorldEventTextSettingNextLoadCOMMUNICATIONStep()
    {
        if (GameStartOpeningEventTextSetting())
        {
            CallEventCounter = 0;
            CommnicationEventType = TextData.EventTypeID.NULL;
            SaveData.WorldMove(++SaveData.NowStage.world);
            SceneManager.Change(Game_Main.STEP.Init_Warp);
        }
    }

    /// <summary>
    /// Step 0 loads "OP_01" in world 0 and starts it as OP_BackGround, staying at 0 if
    /// SaveData_Text_Chack fails. Step 1 starts a fade out. Step 2 waits, possibly over several
    /// calls, until the fade is Close, then fades in and hides the background. Step 3 starts
    /// "OP_02" as OP. Step 4 resets the counter and returns true. Any other value logs, clears
    /// TextName and resets to 0.
    /// </summary>
    public static bool GameStartOpeningEventTextSetting()
    {
        switch (CallEventCounter)
        {
            case 0://ゲーム開始
                {
                    GDTImageData.Ins.RoadFile(GDTImageData.NameID.op);

                    TextName = Scene[SaveData.NowStage.world] + Number[3];
                    if (SaveData.SaveData_Text_Chack())
                    {
                        GDTManager.Ins.Showflag(Game_Main.GDTID.OPing_BackGround, true);
                        CallEventCounter++;
                        CommnicationEventType = EventTypeID.OP_BackGround;
                        SaveData.StartSetting();
                        SceneManager.Change(Game_Main.STEP.Init_COMMUNICATION);
                    }
                }
                break;
            case 1:
                {
                    FadeFront.Ins.Out();
                    CallEventCounter++;
                }
                break;
            case 2:
                {
                    if (FadeFront.Ins.Close)
                    {
                        FadeFront.Ins.In();
                        GDTManager.Ins.Showflag(Game_Main.GDTID.OPing_BackGround, false);
                        CallEventCounter++;
                    }
                }
                break;
            case 3:
                {
                    TextName = Scene[SaveData.NowStage.world] + Number[4];
                    CallEventCounter++;
                    CommnicationEventType = EventTypeID.OP;
                    SceneManager.Change(Game_Main.STEP.Init_COMMUNICATION);
                }
                break;
            case 4:
                {
                    CallEventCounter = 0;
                    return true;
                }
            default:
                {
                    Debug.Log("GameStartOpeningEventTextSetting ERROR NUMBER");
                    TextName = string.Empty;
                    CallEventCounter = 0;
                }
                break;
        }
        return false;
    }
}
