/*
 * Hold a series definition: registered events with their logs, dates, points text and weight
 * overrides, plus the output switches.
 */
using System;
using System.Collections.Generic;

namespace RLC3{
public sealed class Series{
	public string FileName="";
	public string Title="";
	public string OutFileName="";	// 出力ファイル名
	public string OutFolder="";	// 出力先フォルダ
	public List<RegEvent> Reg=new List<RegEvent>();
	/// <summary>
	/// The points table is kept as comma-separated text; RegEvent.Point is a separate string for
	/// each event.
	/// </summary>
	public string Point="0,10,8,6,5,4,3,2,1,0,0,0,0,0,0,0,0,0";
	public bool PExRetire;
	public List<class_WL> WeightList=new List<class_WL>();
	public bool Out_EventResult;
	public bool Out_DriverPoint;
	public bool Out_EventList;
	public bool Out_PlayerRecord;
	public bool Out_CarSelect;
	public bool Out_CustomRule_weight;
	public string DriversTxtFolder;
	public bool Use_top3weightrule;
}
public sealed class class_WL{
	public string Name;
	public int Weight;
}
public sealed class RegEvent: ICloneable{
	public string Log_Race="";
	public string Log_Qual="";
	public DateTime Date;
	public string Point="";
	public int PlusWeight;
	public List<class_WL> WeightList=new List<class_WL>();
	public bool UseCusWeight;	// false=WeightListによる上書き指定なし
	
	// メンバーをそのままコピーして返すメソッド
	public object Clone(){
		// The copy is shallow: the clone shares WeightList with the original, so adding to one
		// list shows in both.
		return this.MemberwiseClone();
	}
}
}
