/*
 * Drives an orbit camera rig around targetObj from mouse drags and the scroll wheel. Each
 * LateUpdate sets the main camera's pixel rectangle. Then, unless SceneManager.SelectTextureID is
 * set or Camera_Mode is DoNotMove, it hands off to one of three drag handlers that feed
 * Mouse_Calculate, which turns pointer movement into yaw and pitch in angles. Show_TargetObj runs
 * last every frame: it reads the wheel into PlayerStatus.Zoom and repositions rotatetarget, and
 * that position, which adds DistanceY, overrides the one Mouse_Calculate set. FirstDownFrag,
 * shared by the handlers, makes the first frame of each drag only record BackPoint.
 */
using UnityEngine;
using My;

public class Camera_Angle : MonoBehaviour
{
    static protected Camera_Angle instance;
    public int Camera_Mode;
    public static class Mode
    {
        public const int Nomal = 0;
        public const int Camera = 1;
        public const int DoNotMove = 2;
    }

    //パワー
    public Vector3 angles;              //カメラが見るアングル
    public Transform targetObj;         //カメラが目標とする位置
    public Transform rotatetarget;      //カメラのPos場所

    public float xspeed;                //横スピード
    public float yspeed;                //縦スピード
    public float distance_Start;        //近さ
    public float distance_End;          //遠さ
    Vector3 Distance3;
    public float yMinLimit;
    public float yMaxLimit;
    public float DistanceY;
    /// <summary>
    /// Interpolates between the two distances by zoom and negates the result, so the offset points
    /// backward along the rotated Z axis. With start 5 and end 15, Zoom 0.5 returns -(5 + 10 × 0.5)
    /// = -10, Zoom 1 gives -5 and Zoom 0 gives -15.
    /// </summary>
    public float Distance {
        get {
            return -(distance_Start + (distance_End - distance_Start) * (1f - PlayerStatus.Zoom));
        }
    }
    bool realtime;
    public bool RealTime {
        get {
            return realtime;
        }
    }

    //フラグ
    bool FirstDownFrag = true;
    Vector2 BackPoint = Vector2.zero;

    public static Camera_Angle Ins {
        get {
            if (instance == null) {
                instance = (Camera_Angle)FindObjectOfType(typeof(Camera_Angle));
                if (instance == null) {
                    Debug.LogError("Camera_Angle Instance Error");
                }
            }
            return instance;
        }
    }

    void Start()
    {
        // With the flag set and BackPoint at the current pointer, Mouse_Calculate sees zero
        // movement and just places the rig at the initial angles.
        FirstDownFrag = true;
        BackPoint = Input.mousePosition;
        Mouse_Calculate();
        Show_TargetObj();
    }

    float ScrollWheel;
    void LateUpdate()
    {
        Camera.main.pixelRect = AspectFix.Now_Screen_Rect();

        if (SceneManager.SelectTextureID == -1 && Camera_Mode != Mode.DoNotMove) {
            if (Camera_Mode == Mode.Camera) {
                CameraMode();
            } else {
                if (realtime) {
                    RealTimeMode();
                } else {
                    DoNotMoveMode();
                }
            }
        }
        Show_TargetObj();
    }
    void DoNotMoveMode()
    {
        // In Nomal mode a right-button hold cancels through PlayerStatus and switches to realtime,
        // so the following frames go to RealTimeMode.
        if ( Input.GetMouseButton(1)) {
            PlayerStatus.Cancel();
            realtime = true;
            Mouse_Calculate();
        } else {
            End();
        }
    }
    void CameraMode()
    {
        if (Input.GetMouseButton(0) || Input.GetMouseButton(1)) {
            Mouse_Calculate();
        } else {
            End();
        }
    }
    void RealTimeMode()
    {
		// The release frame is handled too, so the last movement is applied before End clears the
		// flags.
		if ( Input.GetMouseButton(0) || Input.GetMouseButton(1) ||
			 Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) ) {

			FixedUpdateMouse.Stop();
			if ( Application.platform == RuntimePlatform.Android ) {	//ありえないけど一応書いとく
				if ( Input.GetMouseButton(0) && Input.GetMouseButton(1) ) {
					Mouse_Calculate();
				} else {
					// Clearing the flag makes the next two-button frame only record BackPoint, so
					// the view does not jump.
					FirstDownFrag = false;
				}
			} else {
				Mouse_Calculate();
			}
		} else {
			FixedUpdateMouse.Play();
			End();
		}
    }
    void End()
    {
        realtime = false;
        FirstDownFrag = false;
    }
    void Mouse_Calculate()
    {
        // False on the first frame of a drag, when only BackPoint is recorded. Movement is scaled
        // by screen height: 100 pixels right with Height 500 and xspeed 90 adds 18 degrees of yaw.
        // Upward movement lowers angles.y, which is then clamped to the limits.
        if (FirstDownFrag) {
            angles.x += ((Input.mousePosition.x - BackPoint.x)/AspectFix.Fix.Height)*xspeed;
            angles.y -= ((Input.mousePosition.y - BackPoint.y)/AspectFix.Fix.Height)*yspeed;
            angles.y = My.math.ClampAngle(angles.y, yMinLimit, yMaxLimit);
            Distance3.Set(0, 0, Distance);
			Quaternion rotation = Quaternion.Euler(angles.y, angles.x, 0);
			Vector3 position = targetObj.position + rotation * Distance3;
			rotatetarget.rotation=rotation;
			rotatetarget.position=position;
        }

		BackPoint = Input.mousePosition;
        FirstDownFrag = true;
    }
    void Mouse_ScrollWheel()
    {
        ScrollWheel = Input.GetAxis("Mouse ScrollWheel");
        if (ScrollWheel > 0) {
            PlayerStatus.Zoom += 0.1f;
        }
        if (ScrollWheel < 0) {
            PlayerStatus.Zoom -= 0.1f;
        }
        PlayerStatus.Zoom = Mathf.Clamp(PlayerStatus.Zoom, 0, 1);
        Game_Main.STEP_CameraMode.Mouse_ScrollWheel();
    }

    void Show_TargetObj()
    {
        Mouse_ScrollWheel();
        Distance3.Set(0, 0, Distance);
        rotatetarget.position = Quaternion.Euler(angles.y, angles.x, 0) * Distance3 + targetObj.position + Vector3.up*DistanceY;
    }
}
