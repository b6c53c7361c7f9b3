using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// FIFO wrapper; Pop and Show throw on an empty queue.
/// </summary>
public class Data_Queue<Type>
{
	private Queue<Type> queue;
	public Data_Queue(){
		queue = new Queue<Type>();
	}
	
	/// <summary>
	/// move  Position// 指定物を取り出す
	/// </summary>
	/// <value>
	/// The pop.
	/// </value>
	public Type Pop{
		get{
			return queue.Dequeue();
		}
	}
	/// <summary>
	/// delete specific object // 指定物を削除。
	/// </summary>
	public void Pop_no_use()
	{
		queue.Dequeue();
	}
	/// <summary>
	/// Show  Position// 指定物を戻り値として返す
	/// </summary>
	/// <value>
	/// The show.
	/// </value>
	public Type Show
	{
		get{
			return queue.Peek();
		}
	}
	/// <summary>
	/// data i input// データ入力
	/// </summary>
	/// <param name='data'>
	/// Type .
	/// </param>
	public void Push(Type data ){
		queue.Enqueue(data);
	}
	
	/// <summary>
	/// data clear// データクリア
	/// </summary>
	public void Clear()
	{
		queue.Clear();
	}
	
	public int Count{
		get{ return queue.Count ; }
	}
	
}



/// <summary>
/// Ball_Mouse_Data. ベクトルデータ
/// </summary>
public class Mouse_Ball_Data<Type>{
	private int MAX;
	
	/// <summary>
	/// Double buffer: strokes go into input while drawing and are moved to output on release.
	/// </summary>
	private Data_Queue<Type> output;
	
	private Data_Queue<Type> input;
	
	public Mouse_Ball_Data(){
		
		output = new Data_Queue<Type>();
		
		input = new Data_Queue<Type>();
		
	}
	
	/// <summary>
	/// i get data// データを受け取る
	/// </summary>
	public void Push(Type data){
		input.Push(data);
	}
	
	/// <summary>
	/// move  Position
	/// 指定物を取り出す
	/// </summary>
	/// <value>
	/// The pop.
	/// </value>
	public Type Pop{
		get{
			return output.Pop;
		}
	}
	
	/// <summary>
	/// delete specific object
	/// 指定物を削除。
	/// </summary>
	public void Pop_no_use()
	{
		output.Pop_no_use();
	}
	
	/// <summary>
	/// Gets the show.
	/// </summary>
	/// <value>
	/// The show.
	/// </value>
	public Type Show
	{
		get{
			return output.Show;
		}
	}
	
	
	/// <value>
	/// The count_output.
	/// </value>
	public int Count_OUTPUT{
		get{ return output.Count ; }
	}
	public int Count_INPUT{
		get{ return input.Count ; }
	}
	
	
	
	/// <summary>
	/// データアウトプット
	/// </summary>
	public void Input_Push(){
		
		// Old output is dropped; input is drained in order, so it ends up empty.
		output.Clear();
		// The count is read before the loop, because each Pop shrinks input.
		MAX = input.Count;
		
		for( int count = 0 ; count < MAX ; count ++)
		{
			output.Push(input.Pop);
		}
	}
	/// <summary>
	/// インプットクリア
	/// </summary>
	public void Input_Clear()
	{
		input.Clear();
	}
	/// <summary>
	/// アウトプットクリア
	/// </summary>
	public void Output_Clear()
	{
		output.Clear();
	}
	/// <summary>
	/// 全てクリア
	/// </summary>
	public void ALLClear()
	{
		output.Clear();
		input.Clear();	
	}
}



/// <summary>
/// Reference holder for the previous stroke point.
/// </summary>
public class Back_Frame_Vector3{
	public Vector3 vector3;
}
