/*
 * Shows one mark and speech-bubble pair at a time by toggling GDTManager flags. init registers the
 * pair for each ShowID and makes it current. ShowFlage hides the current pair, sets a duration for
 * the new id and shows its pair. Run hides the pair when the timer fires. All state is static, so
 * every instance shares one current pair and timer; -1 means no graphic.
 */
using UnityEngine;

/// <summary>
/// 表示用。ステータスで表示するものをここでいじっている。
/// </summary>
public class Fukidasi{
	
	private static bool showflage = false;
	public void ShowFlage(ShowID id)
	{
		// Durations range from 0.5 to 1.5 depending on the id.
		ShowTime.zero();
		
		if(Now.mark	!= -1 )GDTManager.Ins.Showflag(Now.mark,false);
		if(Now.fukidasi != -1 )GDTManager.Ins.Showflag(Now.fukidasi,false);
		
		switch(id)
		{
		case ShowID.Stop:
			ShowTime.Change(0.5f);
			break;
		case ShowID.EN_Zero:
			ShowTime.Change(0.5f);
			break;
		case ShowID.AllStarGet:
			ShowTime.Change(0.5f);
			break;
		case ShowID.Damage:
			ShowTime.Change(0.5f);
			break;
		case ShowID.Switch:
			ShowTime.Change(1f);
			break;
		case ShowID.Purasu1:
			ShowTime.Change(0.5f);
			break;
		case ShowID.pofu:
			ShowTime.Change(0.5f);
			break;
		case ShowID.WeapoinGet:
			ShowTime.Change(1.5f);
			break;
		case ShowID.WeapoinBreak:
			ShowTime.Change(1f);
			break;
		case ShowID.WeapoinChange:
			ShowTime.Change(0.5f);
			break;
		}
		
		
		// init must already have been called for this id, or its Array entry is null.
		Now.mark = Fukidasi.Array[(int)id].mark;
		Now.fukidasi = Fukidasi.Array[(int)id].fukidasi;
		
		if(Now.mark	!= -1 )GDTManager.Ins.Showflag(Now.mark,true);
		if(Now.fukidasi != -1 )GDTManager.Ins.Showflag(Now.fukidasi,true);
	}
	
	public enum ShowID{
		Stop,
		EN_Zero,
		AllStarGet,
		Damage,
		Switch,
		Purasu1,
		pofu,
		WeapoinGet,
		WeapoinBreak,
		WeapoinChange,
		Length,
	}
	
	private class DrawID{
		public int mark;
		public int fukidasi;
	};
	/// <summary>
	/// Sized by the Length member, so there is one slot per ShowID before it.
	/// </summary>
	private static DrawID[] Array = new DrawID[(int)ShowID.Length];
	
	private static DrawID Now = new DrawID();
	
	private static Time_Do ShowTime = new Time_Do();
	
	public void init(ShowID id , int _mark , int _fukidasi)
	{
		// Every init call also resets the shared timer with 0.
		ShowTime.Init(0,false);
		
		Array[(int)id] = new DrawID();
		Array[(int)id].mark = _mark;
		Array[(int)id].fukidasi = _fukidasi;
		
		Now.mark = _mark;
		Now.fukidasi = _fukidasi;
	}
	
	public void Run()
	{
		if(ShowTime.Count(false,false))
		{
			if(Now.mark	!= -1 )GDTManager.Ins.Showflag(Now.mark,false);
			if(Now.fukidasi != -1 )GDTManager.Ins.Showflag(Now.fukidasi,false);
		}
	}
}
