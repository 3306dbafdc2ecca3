/*
 * Hold aggregated season output: the events, per-driver and per-car tallies, and totals.
 * SeriesPerson collects counts, best positions and position sums for averages, and each tally type
 * offers an XML-escaped name.
 */
using System;
using System.Collections.Generic;

namespace RLC3{
public sealed class OutSeries{
	public List<string> OutTitles=new List<string>();
	public int Encode;		// xmlファイル出力の際の文字コード。ここで格納するのはインデックス値
	public int DocType;		// xmlファイル出力の際の互換設定。ここで格納するのはインデックス値
	public List<RaceEvent> Rs=new List<RaceEvent>();
	public List<SeriesPerson> Sp=new List<SeriesPerson>();
	public List<string> PlayerList=new List<string>();
	public int TotalPlayer;		// シーズン通しての参加者の延べ数
	public int TotalLap;
	public double TotalLength;
	public List<SeriesCar> Sc=new List<SeriesCar>();
}
public sealed class SeriesPerson{
	public int ID;
	public string Name="";
	public int Times_Entry;		// 参加回数
	public int Times_Retire;		// リタイヤ回数
	public int Times_Won;		// 優勝回数
	public int Times_Pole;		// poleposition回数
	public int Times_Top3;		// TOP3入賞回数
	public int Times_Fastest;		// Best Lap 記録回数
	/// <summary>
	/// Starts at 255, above any likely position, so a lower finish can replace it.
	/// </summary>
	public int Finish_Best=255;	// 最高フィニッシュ順位
	public int Qual_Best=255;		// 最高予選（グリッド）順位
	/// <summary>
	/// These are sums of positions; an average is a sum divided by a count, so finishes 2 and 4
	/// give 6, and 6/2 = 3.
	/// </summary>
	public int Finish_Addup;		// フィニッシュ順位平均用総和
	public int Finish_Addup_Noretire;	// 非リタイヤのフィニッシュ順位平均用総和
	public int Qual_Addup;		// 予選順位平均用総和
	public int Qual_Count;		// 予選順位平均計算用基数
	public int TotalPoint;		// シーズン通しての獲得ポイント
	/// <summary>
	/// Null until the arrays are allocated.
	/// </summary>
	public int[] Point;			// 一レースごとの獲得ポイント
	public bool[] Won;			// 一レースごとの優勝
	public double RunLength;		// 距離（実計算）
	public double RunLength_Base;	// 距離（表示用）
	public int RunLap;			// 周回数（実計算）
	public int RunLap_Base;		// 周回数（表示用）
	public string Name_safe{
		// Name defaults to "", so this throws only if Name is set to null.
		get{ return Name.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;"); }
	}
}
public sealed class SeriesCar{
	public int ID;			// 車ゼッケン
	public string Name;	// 車名
	public int Point;			// 獲得ポイント
	public int Times_Select;	// 選択回数
	public int Times_Won;	// 優勝回数
	public int Times_Top3;	// Top3 入賞回数
	public string Name_safe{
		get{ return Name.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;"); }
	}
}
}
