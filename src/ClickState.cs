/*
 * Tracks the mouse state of one rectangular screen region and turns it into flag sets. Run, called
 * with the region, combines edge events from HIT (enter, exit) and MouseButton (left down, up)
 * into now. It then adds the held ClickStay, HitStay and SelectDown flags and sends the result as
 * Search_Hit_Data to the given object through SendMessage. Frames with no edge event send nothing.
 * The static helpers let a receiver map a received state to DoSend flags; each one writes
 * SceneManager.dosend, which TrueChack(DoSend) reads.
 */
using UnityEngine;
using System;
using My;


public class ClickState
{
    [FlagsAttribute]
    public enum MouseState
    {
        Zero = 0,
        Enter = 1 << 0,
        Exit = 1 << 1,
        Down = 1 << 2,
        Up = 1 << 3,
        ClickStay = 1 << 4,
        HitStay = 1 << 5,
        SelectDown = 1 << 6,
    }
    MouseState now = MouseState.Zero;
    MouseState temp = MouseState.Zero;
    bool ClickStay = false;
    bool HitStay = false;
    bool SelectDown = false;
    /// <summary>
    /// The same object is passed in every message rather than a new one per send.
    /// </summary>
    SendData senddata = new SendData();

    public void OutClassInit()
    {
        senddata.init();
        now = MouseState.Zero;
        temp = MouseState.Zero;
        ClickStay = false;
        HitStay = false;
        SelectDown = false;
    }

    void Init() { now = MouseState.Zero; }
    bool SendCheck()
    {
        // Only an enter, exit, down or up edge makes now non-zero; frames where the button is only
        // held return false and send nothing.
        if (now == MouseState.Zero) { return false; }
        if (ClickStay) { now |= MouseState.ClickStay; }
        if (HitStay) { now |= MouseState.HitStay; }
        if (SelectDown) { now |= MouseState.SelectDown; }
        return true;
    }

    public void Run(int ID, Rect P, GameObject Main)
    {
        if (SceneManager.SceanInput) {
            Init();
			now |= HIT(P);
			now |= MouseButton();
			// Must follow MouseButton, since it reads the Down bit set this frame.
			Down();

			if (SendCheck()) {
				senddata.ID = ID;
				senddata.now = now;
				Main.SendMessage("Search_Hit_Data",senddata);
			}
			// Runs after the send so the up message still carries SelectDown; the flag is then
			// cleared for the next press.
			Up();
		}
    }
	//ダウンした際に、自身の範囲から作動したか確認するため使用
	private void Down()
	{
		// A press counts as a select only if the pointer is already inside; a press outside
		// followed by a drag inside never sets SelectDown.
		if ( HitStay && TrueChack(now, MouseState.Down) ) {
			SelectDown = true;
			senddata.SelectDownOut = true;
		}
	}
	//アップした際にダウンの情報をリセット
	private void Up()
	{
		if ( TrueChack(now, MouseState.Up) ) {
			SelectDown = false;
		}
	}




    //マウスポインタと対象物の判定
    public MouseState HIT(Rect P)
    {
        if (Hit.Square(math.SetMouseYchange(), P)) {
            if (!HitStay) {
                HitStay = true;
                return MouseState.Enter;
            } else {
                return MouseState.Zero;
            }
        } else {
            if (HitStay) {
                // Leaving the region clears SelectDownOut, and only a new press inside sets it
                // again, so SelectOneNotOut ignores a press that left and came back.
                senddata.SelectDownOut = false;
                HitStay = false;
                return MouseState.Exit;
            } else {
                return MouseState.Zero;
            }
        }
    }

    //マウス操作
    public MouseState MouseButton()
    {
        temp = MouseState.Zero;
        if (Input.GetMouseButtonDown(0)) {
            temp |= MouseState.Down;
        }
        if (Input.GetMouseButtonUp(0)) {
            temp |= MouseState.Up;
        }
        if (Input.GetMouseButton(0)) {
            // The held state is kept and added to now by SendCheck; it is already true on the down
            // frame.
            ClickStay = true;
        } else {
            ClickStay = false;
        }
        return temp;
    }


    /*
     *  マウスによる送信処理
     * 
     * クリック時タップしているか、対象点から出たか、対象点の範囲内でアップしたか
     */
    public static bool HitClickStay(MouseState state)
    {
        if (TrueChack(state, MouseState.ClickStay | MouseState.HitStay)) {
            return true;
        }
        return false;
    }
    public static bool HitStayUp(MouseState state)
    {
        if (TrueChack(state, MouseState.Up | MouseState.HitStay)) {
            return true;
        }
        return false;
    }
    public static bool SelectOut(MouseState state)
    {
        if (TrueChack(state, MouseState.Exit)) {
            return true;
        }
        return false;
    }
    public class SendData
    {
        public MouseState now;
        public int ID;
        public bool SelectDownOut;
        public SendData() { }
        public void init()
        {
            ID = -1;
            now = MouseState.Zero;
            SelectDownOut = false;
        }
    }


    //例外 範囲外から移動して、アップされても反応しないように
    public static bool SelectEnterDown(MouseState state)
    {
        if (TrueChack(state, MouseState.ClickStay | MouseState.HitStay | MouseState.SelectDown)) {
            return true;
        }
        return false;
    }
    public static bool SelectUp(MouseState state)
    {
        if (TrueChack(state, MouseState.Up | MouseState.SelectDown)) {
            return true;
        }
        return false;
    }
    public static bool SelectEnterUp(MouseState state)
    {
        if (TrueChack(state, MouseState.Up | MouseState.HitStay | MouseState.SelectDown)) {
            return true;
        }
        return false;
    }
    public static bool SelectHitStay(MouseState state)
    {
        if (TrueChack(state, MouseState.HitStay)) {
            return true;
        }
        return false;
    }

    public enum DoSend
    {
        Zero = 0,
        ON = 1 << 0,
        OFF = 1 << 1,
        Define = 1 << 2
    }
    /// <summary>
    /// Requires every bit of truechack: Up|HitStay fails for a state holding only Up, while
    /// TrueChack_Any_One accepts any shared bit.
    /// </summary>
    static bool TrueChack(MouseState state, MouseState truechack)
    {
        if ((state & truechack) == truechack) {
            return true;
        }
        return false;
    }
    
	public static bool TrueChack(DoSend truechack)
    {
        if ((SceneManager.dosend & truechack) == truechack) {
            return true;
        }
        return false;
    }
    
	public static bool TrueChack_Any_One(MouseState state, MouseState truechack)
    {
        if ((state & truechack) != 0) {
            return true;
        }
        return false;
    }

	public static bool TrueChack_Any_One(DoSend state, DoSend truechack)
    {
        if ((state & truechack) != 0) {
            return true;
        }
        return false;
    }

    /*
     * マウスによる送信処理  ( 外部での変更なし )
     */
    public static void NomalSelect(int _ID, MouseState state)
    {
        // A press inside, or entering with the button held, gives ON; leaving gives OFF; releasing
        // inside gives Define, even if the press began outside.
        DoSend _DoSend = DoSend.Zero;
        if (HitClickStay(state)) {
            _DoSend |= DoSend.ON;
        }
        if (SelectOut(state)) {
            _DoSend |= DoSend.OFF;
        }
        if (HitStayUp(state)) {
            _DoSend |= DoSend.Define;
        }
        SceneManager.dosend = _DoSend;
    }


    /*
     * マウスによる送信処理  ( 外部で使われたら、ボタンの色を戻す )
     */
    public static void SelectOne(int _ID, MouseState state)
    {
        // Like NomalSelect, but ON and Define also need SelectDown, so a press outside that is
        // dragged in and released gives neither.
        DoSend _DoSend = DoSend.Zero;
        if (SelectEnterDown(state)) {
            _DoSend |= DoSend.ON;
        }
        if (SelectOut(state)) {
            _DoSend |= DoSend.OFF;
        }
        if (SelectEnterUp(state)) {
            _DoSend |= DoSend.Define;
        }
        SceneManager.dosend = _DoSend;
    }

	//上記を外部変更ありに..._Dicisionでクリック内であれば実行するように
    public static void SelectOneNotOut(int _ID, MouseState state, bool SelectDownOut)
    {
        // Same as SelectOne but also requires SelectDownOut: after a press inside, leaving and
        // re-entering blocks ON and Define until the next press inside.
        DoSend _DoSend = DoSend.Zero;
        if (SelectEnterDown(state)) {
			if (SelectDownOut) {
				_DoSend |= DoSend.ON;
			}
        }
        if (SelectOut(state)) {
            _DoSend |= DoSend.OFF;
        }
        if (SelectEnterUp(state)) {
			if (SelectDownOut) {
				_DoSend |= DoSend.Define;
			}
        }
        SceneManager.dosend = _DoSend;
    }



    /*
     * マウスによる送信処理  ( 外部で使われても、ボタンの色は変わらない )
     */
    public static void OneDo(int _ID, MouseState state)
    {
        DoSend _DoSend = DoSend.Zero;
        if (SelectEnterDown(state)) {
            _DoSend |= DoSend.ON;
        }
        // Define on any release after a press inside, even outside the region, since SelectUp does
        // not check HitStay.
        if (SelectUp(state)) {
            _DoSend |= DoSend.Define;
        }
        SceneManager.dosend = _DoSend;
    }

    /*
     * マウスによる送信処理  ( 外部での変更なし )
     */
    public static void ClickDown(int _ID, MouseState state)
    {
        DoSend _DoSend = DoSend.Zero;
        // Define as soon as a press inside is sent, or on re-entering while that press is still
        // held.
        if (SelectEnterDown(state)) {
            _DoSend |= DoSend.Define;
        }
        SceneManager.dosend = _DoSend;
    }
    public static void ImageHitStay(int _ID, MouseState state)
    {
        DoSend _DoSend = DoSend.Zero;
        // ON for any sent message while the pointer is inside.
        if (SelectHitStay(state)) {
            _DoSend |= DoSend.ON;
        }
        SceneManager.dosend = _DoSend;
    }

}
