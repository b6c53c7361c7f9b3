/*
 * Steps a frame index through the start-to-end range of the selected Data entry at that entry's
 * frame rate, timed by a Time_Do, and moves a source rect onto that frame's cell of a TileX by
 * TileY sheet. Run must be called every frame. SelectnumberChange stops the timer, so restart is
 * needed to animate again.
 */
using UnityEngine;

[System.Serializable] 
public class GDTAnimation {
	public bool 	AnyTimeDo = true;
	public int		TileX = 1;
	public int		TileY = 1;
	public bool 	loop;
	public bool 	Not_1_pixel;
	int				Selectnumber;
	int				number;

	public int Number {
		get {
			return number;
		}
		set {
			number = value;
		}
	}

	
	[System.Serializable] 
	public class GDTAnimation_Data
	{
		public float	framesPerSecond;
		public int		start_number;
		public int		end_number;
	}
	
	public GDTAnimation_Data[] Data = new GDTAnimation_Data[1];
	
	Time_Do T = new Time_Do();

	public void init() {
		number = Data[Selectnumber].start_number;
	}
	
	void UnityChange() {
		// For example, 10 frames per second gives a 0.1 s step, while zero or less stops the
		// timer.
		if(Data[Selectnumber].framesPerSecond > 0) {
			T.Change(1.0f / Data[Selectnumber].framesPerSecond);				
		}
		else{
			T.stop();
			T.Change (1.0f);
		}
	}

	public void Run(ref Rect src) {
		UnityChange ();
		
		if(T.Count(false,AnyTimeDo)){
			number++;
			if (number > Data[Selectnumber].end_number) {
				number = Data[Selectnumber].start_number;
				// Without loop, the index rests on start_number and the timer stops.
				if(!loop){
					T.stop ();
				}
			}
			if (number >= TileX * TileY) {
				number = 0;
			}
		}
		SrcSelect(ref src);
	}
	public void start() {
	}
	public void restart() {
		T.start();
		number = Data[Selectnumber].start_number;
		T.zero();
	}
	public void stop() {
		T.stop();
	}
	public void SelectnumberChange(int _Selectnumber) {
		Selectnumber = _Selectnumber;
		number = Data[Selectnumber].start_number;
		T.stop ();
	}
	public void NumberChange(int _Number) {
		number = _Number;
	}

	public Rect NumberChange(int _Number, Rect _Cal_Src) {
		number = _Number;
		SrcSelect (ref _Cal_Src);
		return _Cal_Src;
	}

	void SrcSelect(ref Rect src) {
		if (Not_1_pixel) {
			SrcSet_Not_1_pixel(ref src);
		} else {
			SrcSet(ref src);		
		}
	}

	void SrcSet(ref Rect src) {

		// Cells are one pixel apart: with width 32, TileX 4 and number 5, the rect moves 33 right
		// and 33 down.
		src.Set( src.xMin + (src.width + 1) * ( number % TileX )
		        ,src.yMin + (src.height + 1) * ( number / TileX )
		        ,src.width
		        ,src.height );
	}
	void SrcSet_Not_1_pixel(ref Rect src) {
		
		src.Set( src.xMin + src.width * ( number % TileX )
		        ,src.yMin + src.height * ( number / TileX )
		        ,src.width
		        ,src.height );
	}
}
