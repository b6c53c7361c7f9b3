/*
 * Turns a mouse drag into a queue of unit move directions and a trail of points to draw, then
 * spends that queue to push a Rigidbody. Vec_Input runs each frame while drawing: it rotates the
 * clamped mouse position by the camera yaw into the x-z plane and cuts the path into fixed-length
 * segments. Each segment pushes one direction into the input queue, costs energy and adds a trail
 * point. Vec_Output moves the stroke to the output queue. MoveType then steers and pushes the
 * body, dropping one direction every move_flame calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ボールマウス移動クラス
/// </summary>
public class Ball_Mouse_Move_Manager {
	
	private const float MAX_MAGNITUDE = 500;
	
	/// <summary>
	/// The input queue fills while drawing; Vec_Output copies it to the output queue that MoveType
	/// consumes.
	/// </summary>
	private Mouse_Ball_Data<Vector3> normalize;//動きを保存
	
	/// <summary>
	/// Trail points in screen-like x-y coordinates, returned by Draw.
	/// </summary>
	private List<Vector3> draw_point;
	private Vector3 Mouse_data = Vector3.zero;
	
	private Vector3 MousePositionRotate = Vector3.zero;
	
	/// <summary>
	/// End of the last recorded segment, in the rotated x-z plane; each new segment is measured
	/// from here.
	/// </summary>
	private Back_Frame_Vector3 back_frame;//保存用。
	/// <summary>
	/// True until the first Vec_Input of a stroke records its start point.
	/// </summary>
	private bool FirstInput = true;
	/// <summary>
	/// Passed to AngleAdd and EN_Decrease so the first segment of a stroke is marked, then set
	/// false.
	/// </summary>
	private bool FirstMemoryInput = true;//動きの大きさがあるかどうか
	public RollMove rollmove = new RollMove();
	
	private Vector2 Velocity2 = Vector2.zero;
	private Vector3 Velocity3 = Vector3.zero;
	
	/// <summary>
	/// Once false, Vec_Input records nothing more until Input_Clear.
	/// </summary>
	private bool InsideFlage = true;
	
	/// <summary>
	/// Counts MoveType calls since the last direction was dropped.
	/// </summary>
	private int Flame_Count;
	
	public Ball_Mouse_Move_Manager(){
		normalize = new Mouse_Ball_Data<Vector3>();
		
		draw_point = new List<Vector3>();
		
		
		back_frame = new Back_Frame_Vector3();
	}
	/// <summary>
	/// A function that resets the value
	/// 値をリセットするための関数。
	/// </summary>
	public void Input_Clear(){
		// Clears only the pending input queue, so a move already in the output queue keeps
		// running.
		normalize.Input_Clear();
		Flame_Count = 0;
		//座標用変数。
		FirstInput = true;
		FirstMemoryInput = true;
		InsideFlage = true;
		AspectFix.InsideChackFlage_Init();
	}
	
	/// <summary>
	/// The trail is kept while a stroke is in progress (FirstInput false), so the player still sees
	/// the line being drawn.
	/// </summary>
	public void OutPutClear(){
		normalize.Output_Clear();
		
		if(FirstInput)
			draw_point.Clear();
	}
	/// <summary>
	/// 動きを保存
	/// </summary>
	void MemoryMake(){
		
		// The back frame and MousePositionRotate both have y 0, so the pushed direction is a unit
		// vector in the x-z plane.
		normalize.Push(Vector3.Normalize(MousePositionRotate - (back_frame.vector3)));
		
		
		
		rollmove.AngleAdd(FirstMemoryInput,MousePositionRotate - back_frame.vector3);
		
		// Energy is spent once per segment, which caps a stroke's length together with EN_Zero in
		// the loop below.
		PlayerStatus.EN_Decrease(FirstMemoryInput);
		
		FirstMemoryInput = false;
	}
	
	void Data_Input(){
		
		rollmove.distance = Vector3.Distance(back_frame.vector3,MousePositionRotate);
		
		int count = 0;
		
		// Cuts the mouse movement into segments of fixed length LENGTH, stopping when energy runs
		// out or the stroke holds 60 segments.
		while(rollmove.distance >= rollmove.LENGTH && !PlayerStatus.EN_Zero && normalize.Count_INPUT < RollMove.MemoryMAX)
		{
			// Segment end point, exactly LENGTH along the line from the back frame toward the
			// mouse.
			rollmove.One = back_frame.vector3 + (MousePositionRotate - back_frame.vector3).normalized*rollmove.LENGTH;
			
			// This shrinks by LENGTH each pass. With distance 25 and LENGTH 10 there are two
			// segments, and the remaining 5 carries into the next frame through the back frame.
			rollmove.distance = Vector3.Distance(rollmove.One,MousePositionRotate);
			
			MemoryMake();
			
			Back_Data_In(rollmove.One);
		
			if(++count>=60)break;
		}
	}
	
	void Back_Data_In(Vector3 OneMemory){
		
		
		Vector3 effective_vec = OneMemory;
		// Moves the plane point from (x,0,z) back to (x,z,0) so it can be rotated by +yaw. This
		// undoes the -yaw rotation in Vec_Input and gives screen-like coordinates.
		effective_vec.Set(effective_vec.x , effective_vec.z , 0);
		My.math.Coordinate_Rotation_angle(Camera.main.transform.rotation.eulerAngles.y, ref effective_vec.x , ref effective_vec.y);
		
		AspectFix.OutRangeControl(ref effective_vec.x , ref effective_vec.y);
		
		
		
		draw_point.Add( effective_vec );
		
		
		// The unrotated plane point is stored so the next segment is measured in the same space.
		back_frame.vector3 = OneMemory;
	}
	void Back_Data_In(){
		
		
		// The stroke's first point is the raw clamped mouse position, because it needs no
		// conversion back from the plane.
		draw_point.Add( Mouse_data );
		
		back_frame.vector3 = MousePositionRotate;
	}
	/// <summary>
	/// ベクトルをコレクションに入れるか入れないかを判断
	/// </summary>
	public void Vec_Input(){
		
		
		Mouse_data = Input.mousePosition;
		
		AspectFix.InsideChack();
		
		// Clamping happens before the capacity and inside checks, so both the start point and the
		// segments use clamped coordinates.
		AspectFix.OutRangeControl(ref Mouse_data.x , ref Mouse_data.y);
		
		if(normalize.Count_INPUT < RollMove.MemoryMAX && !PlayerStatus.EN_Zero && InsideFlage)
		{
			MousePositionRotate = Mouse_data;
			
			//plane berticle
			My.math.Coordinate_Rotation_angle( -Camera.main.transform.rotation.eulerAngles.y  ,
			                       ref MousePositionRotate.x ,
			                       ref MousePositionRotate.y );
			
			// Rotated screen x-y becomes world x-z with y 0, so the drawn path lies flat on the
			// ground.
			MousePositionRotate.Set(MousePositionRotate.x , 0 ,  MousePositionRotate.y);
			
			if(FirstInput){
				draw_point.Clear();
				FirstInput = false;
				Back_Data_In();
			}else{
				Data_Input();
			}
			
			
		}
		
		
		// Once at least one segment exists and the inside check has failed, the rest of the stroke
		// is locked out.
		if(normalize.Count_INPUT > 0 && 
		   !AspectFix.GetInsideChackFlage)
		{
			InsideFlage = false;
		}
	}
	/// <summary>
	/// Vectors to draw
	/// 描画するベクトル
	/// </summary>
	public Vector3[] Draw(){
		return draw_point.ToArray();
	}
	/// <summary>
	/// Reset Draw value
	/// 描画するベクトルのリセット
	/// </summary>
	public void DrawClear(){
		draw_point.Clear();
	}
	
	public bool Vec_Output(Rigidbody rigidbody)
	{
		if(normalize.Count_INPUT == 0)	Weapon.StopSound();
		else	Weapon.PlaySound();
		
		PlayerStatus.InputEnd();
		
		// Replaces any leftover output with the new stroke, so an unfinished move is dropped.
		normalize.Input_Push();
		
		rollmove.GetPower(normalize.Count_OUTPUT);
		
		// Stop also calls Input_Clear, so the next drag starts a new stroke.
		Stop(rigidbody);
		return normalize.Count_OUTPUT>0;
	}
	/// <summary>
	/// rigidbody vecter freeze .
	/// rigidbodyのベクトルをフリーズ。
	/// </summary>
	/// <param name='rigidbody'>
	/// Rigidbody.
	/// </param>
	public void Stop(Rigidbody rigidbody)
	{
		Velocity3 = Vector3.zero;
		// With no move queued, horizontal motion stops and only a falling y velocity is kept. A
		// rising y is set to 0.
		if(normalize.Count_OUTPUT == 0)
		{
			PlayerStatus.Stop();
			draw_point.Clear();
			if(rigidbody.velocity.y < 0)
			{
				Velocity3.y = rigidbody.velocity.y;
			}
			else
			{
				Velocity3.y = 0;
			}
			
		}
		else
		{
			// With a move queued, the full y velocity is kept so jumps and falls continue.
			Velocity3.y = rigidbody.velocity.y;
		}
		
		rigidbody.velocity = Velocity3;
		rigidbody.angularVelocity = Vector3.zero;
		
		Input_Clear();
	}
	
	/// <summary>
	/// 動きの方向
	/// </summary>
	/// <param name='rigidbody'>
	/// Rigidbody.
	/// </param>
	public void Move_Way_Change(Rigidbody rigidbody)
	{
		Velocity2.Set( normalize.Show.x , normalize.Show.z );
		// Horizontal speed is kept and its direction replaced. Velocity (3,y,4) with queued
		// direction (0,0,1) becomes (0,y,5).
		Velocity2 *= Mathf.Sqrt(rigidbody.velocity.x*rigidbody.velocity.x + rigidbody.velocity.z*rigidbody.velocity.z );
		Velocity3.Set( Velocity2.x , rigidbody.velocity.y , Velocity2.y );
		rigidbody.velocity = Velocity3;
	}
	/// <summary>
	/// 指定フレームで移動制限。
	/// </summary>
	/// <param name='rigidbody'>
	/// Rigidbody.
	/// </param>
	/// <param name='move_flame'>
	/// Move_frame.
	/// </param>
	public void Flame_Move(Rigidbody rigidbody , int move_flame )
	{
		if(++Flame_Count >= move_flame )
		{
			// Queue.Dequeue throws on an empty queue. MoveType calls this only when the output
			// count is above 0.
			normalize.Pop_no_use();
			
			// When no new stroke is being drawn, the oldest trail point goes along with each used
			// direction, so the line shrinks as the ball moves.
			if(normalize.Count_INPUT <= 0 && draw_point.Count > 0)
			{
				draw_point.RemoveAt(0);
			}
			
			Flame_Count = 0;
		}
	}
	/// <summary>
	/// 制限以上に上がらない為の関数。
	/// </summary>
	/// <param name='rigidbody'>
	/// Rigidbody.
	/// </param>
	public void Max_Magnitude_Limit(Rigidbody rigidbody)
	{
		if(rigidbody.velocity.magnitude > MAX_MAGNITUDE)
		{
			// Scales the speed down to exactly 500 while keeping direction. A speed of 1000 is
			// multiplied by 0.5.
			rigidbody.velocity *=  MAX_MAGNITUDE/rigidbody.velocity.magnitude;
		}
	}
	
	/// <summary>
	/// 動きの種類
	/// </summary>
	/// <returns>
	/// true:動いた false:動いてない
	/// </returns>
	/// <param name='move_type'>
	/// Move: 1.
	/// </param>
	/// <param name='power'>
	/// Power.
	/// </param>
	/// <param name='move_flame'>
	/// Move_frame.
	/// </param>
	/// <param name='rigidbody'>
	/// Rigidbody.
	/// </param>
	public bool MoveType(int move_type , float power , float powerY  , int move_flame , Rigidbody rigidbody)
	{
		bool output = false;
		
		if(normalize.Count_OUTPUT > 0)
		{
			Move_Way_Change(rigidbody);//動きの変更
			rigidbody.AddForce(rollmove.PowerCalculate*normalize.Show * rollmove.DISTANCE * power,ForceMode.Force);
			if(Player.Ins.ground)
			{
				// The upward force is added only while Player.Ins.ground is true.
				rigidbody.AddForce(rollmove.PowerCalculateY * Vector3.up * rollmove.DISTANCE *powerY, ForceMode.Force);
			}
			
			rollmove.PowerCalculateFlage = false;
			
			Flame_Move(rigidbody,move_flame);
			
			output = true;
		}
		
		// The speed cap runs on every call, even when no move is queued.
		Max_Magnitude_Limit(rigidbody);
		
		return output;
	}
	
	public int InputCount{
		get{return normalize.Count_INPUT;}
	}
	public int OutputCount{
		// Clamped to MemoryMAX, which matches the input cap.
		get{return (normalize.Count_OUTPUT <= RollMove.MemoryMAX?normalize.Count_OUTPUT:RollMove.MemoryMAX);}
	}
}
