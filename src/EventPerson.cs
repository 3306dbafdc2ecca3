/*
 * Hold one entrant's data for a single race event: identity, car and team, finishing, grid,
 * qualifying and best-lap positions, per-lap timing, retirement reason and penalties. Escaped
 * copies of the name fields are built on demand for XML output. UniqColor gives each default bib
 * number from 0 to 39 its own opaque color, and every other number falls back to yellow.
 */
using System;
using System.Collections.Generic;

namespace RLC3{
public sealed class EventPerson{
	/// <summary>
	/// UniqColor switches on this value, so it also picks the entrant's color.
	/// </summary>
	public int		ID;			// デフォルトのゼッケン
	public string	SlotName;
	/// <summary>
	/// Name_safe reads this field directly, so it must be set before that property is used.
	/// </summary>
	public string	Name;		// 名前
	public string	CarName;	// 車名
	public string	TeamName;	// チーム名
	public int		CarNumber;	// 車ゼッケン

	// 外部ファイルからの取得項目ではないが、事件簿の所属情報
	public int		WeightMass_Final;
	public int		WeightMass_Qual;
//順位（Masterから）
	public int		Pos_Finish;// 正式な順位
	public int		Pos_Start;	// スタートポジション
	public int		Pos_Qual;	// 予選順位（スタンディングの暫定順位）
	public int		Pos_BestLap;// ベストラップタイム順位
//ラップ・タイム
	public int		RunLap;			// 周回数
	/// <summary>
	/// Null until assigned; RunLap is a separate count and is not derived from this list here.
	/// </summary>
	public List<LapData>	Lap;	// ラップ
	public decimal	QualTime;		// 予選タイムでソートしたラップタイム
	public decimal	BestLapTime;	// ベストラップタイムでソートしたラップタイム
	public decimal	FinishTime;	// 完走時のタイム
//リタイヤ
	public string	Reason;	// リタイヤ理由
	public int		Penalty_Time;	// ペナルティ時間（秒数）
	public int		Penalty_Count;	// ペナルティ回数（カウント変数など）
//XML出力用・タグセーフ処理
	public string Name_safe{
		// A null Name throws here.
		get{ return Name.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;"); }
	}
	/// <summary>
	/// Escapes in the same order as Name_safe, with &amp; first so the &amp; inside entities added
	/// later is not escaped again; "A&amp;B&lt;C" becomes "A&amp;amp;B&amp;lt;C". A null CarName
	/// throws.
	/// </summary>
	public string CarName_safe{
		get{ return CarName.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;"); }
	}
	public string TeamName_safe{
		get{
			// Unlike the other two properties, a missing team yields an empty string instead of
			// throwing.
			if(TeamName==null) return "";
			else return TeamName.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;");
		}
	}
//便宜プロパティ
	public System.Drawing.Color UniqColor{
		// Color.FromArgb(int) takes alpha from the top byte, which is zero for these six-digit
		// values, so the outer FromArgb(255, ...) makes each color opaque; for example, ID 2 gives
		// 0x0000ff with alpha 0, and the result is returned as opaque blue.
		get{
			switch(ID){
			case   0:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xff0000));	// Red
			case   1:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x00ff00));	// Lime
			case   2:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x0000ff));	// Blue
			case   3:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xffff00));	// Yellow
			case   4:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xff00ff));	// Magenta
			case   5:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x00ffff));	// Cyan
			case   6:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x990000));
			case   7:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x009900));
			case   8:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x000099));
			case   9:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x000000));
			case  10:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xff9900));
			case  11:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xff0099));
			case  12:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xff9999));
			case  13:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x99ff00));
			case  14:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x00ff99));
			case  15:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x99ff99));
			case  16:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x9900ff));
			case  17:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x0099ff));
			case  18:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xffcccc));
			case  19:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xffff99));
			case  20:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xff99ff));
			case  21:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x99ffff));
			case  22:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xcc0000));
			case  23:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x00cc00));
			case  24:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x0000cc));
			case  25:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xcccc00));
			case  26:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xcc00cc));
			case  27:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x00cccc));
			case  28:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xff00cc));
			case  29:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x00ffcc));
			case  30:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xccff00));
			case  31:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xcc00ff));
			case  32:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x00ccff));
			case  33:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xffcc00));
			case  34:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x9999ff));
			case  35:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x999900));
			case  36:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x009999));
			case  37:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x990099));
			case  38:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0x99cc00));
			case  39:return System.Drawing.Color.FromArgb(255,System.Drawing.Color.FromArgb(0xcc9900));
			// IDs below 0 or above 39 all share this color, which also matches the color of ID 3,
			// so those entrants cannot be told apart by color.
			default:return System.Drawing.Color.Yellow;
			}
		}
	}
}
}
