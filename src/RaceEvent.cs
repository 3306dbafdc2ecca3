using System;
using System.Collections.Generic;

namespace RLC3{
public sealed class RaceEvent{
//ファイル/設定
	public string Log_Race;			// PCars logファイルのパス
	public string Log_Qual;		// PCars 予選logファイルのパス
	public string OutFileName;	// 出力データファイルのパス
	public string CSS_InName;		// CSS作成依頼CSVファイルのパス
	public int Out_Format;		// 0=RLCxml  1=HTML
	public int Out_Enc;	// ファイル文字コード
	public bool Out_RaceResult;
	public bool Out_QualResult;
	public bool Out_BestLapResult;
	public bool Out_LapList;
	public bool Out_SectorList;
	public bool Out_OrderGraph;
	public bool Out_TimeGraph;
	public bool Out_CSS;		// CSSデータ作成依頼CSV出力
	/// <summary>
	/// Zero means no analysis has succeeded yet.
	/// </summary>
	public int Success;	// 解析結果  1=Race  2=Qual(race含む)  3=Qual のみ
	// 予選の場合はtrueにしておく
	// グリッド表示を予選順にする場合もある
	public bool Qual;
//基本データ
	public string Title;	// ファイルに付けるタイトル
	public string ModName;
	//コースファイルから取得
	public string Course_FileName;
	public string Course_FullName;
	public string Course_IDName;
	public double Cource_Length;	// 1周の長さ
//タイム
	public DateTime Time_start;	// レースの開始時間
	public DateTime Time_master;	// マスタークロック
//compdataファイルから取得
	public int set_Damage;
	public int set_MechFail;
	public int set_TireUsage;
	public int set_FuelUsage;
//手動データ
	// 周回数。完全には再現できていないので、リザルトの情報を使って補正
	public int Lap;
//Master Result から取得
	public List<int>	Stand_Final;	// デフォルトのゼッケン
	public List<int>	Stand_Grid;		// スターティンググリッド順デフォルトのゼッケン
	public List<int>	Stand_Qual;	// 予選順位デフォルトのゼッケン
	public List<int>	Stand_BestLap;// ベストラップタイム順デフォルトのゼッケン
	/// <summary>
	/// Should match P.Count and the length of each Stand_ list.
	/// </summary>
	public int Entry;	// 参加人数
	public List<EventPerson> P;
}
}
