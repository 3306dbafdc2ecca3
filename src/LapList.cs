/*
 * Hold one lap's timing and flags, and one qualifying entrant's details.
 */
using System;

namespace RLC3{
public sealed class LapData : ICloneable{
	public decimal[] SplitTime=new decimal[3]{3600,3600,3600};
	public decimal LapTime;	// ラップタイム
	public decimal TimeTable;// マスタークロック Level の値
	public bool Cut;			// true=無効な周回
	public bool Pit;			// true=ピット作業
	public bool Gray;			// true=有効な周回だけど色をくすませる
	// メンバーをそのままコピーして返すメソッド
	public object Clone(){
		// The copy is shallow: the clone shares the SplitTime array, so writing a split in one
		// changes the other.
		return this.MemberwiseClone();
	}
}
public sealed class QualWorkPlayer{
	public string SlotName;
	public string Name;
	public string Car;
	public string Team;
	public int Number;
	public int Weight;
	public decimal Time;
}
}
