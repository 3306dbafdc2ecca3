/*
 * Start the Windows Forms application and keep program-wide settings and paths in static fields.
 * Main fills App.Name, App.ExePath and App.SP before Form1 is created, so code running from the
 * form can rely on them.
 */
using System;
using System.Collections.Generic;


namespace RLC3{
internal static class Program{
	/// <summary>
	/// アプリケーションのメイン エントリ ポイントです。
	/// </summary>
	[STAThread]
	static void Main(){
		string[] s=System.Windows.Forms.Application.ProductVersion.Split('.');
		App.Name=string.Format("RLC {0}.{1}.{2}",s[0],s[1],s[2]);
		// The folder holding the executable, whatever the working directory at launch.
		App.ExePath=System.Windows.Forms.Application.StartupPath;
		// The separator is kept as a string so path pieces can be joined by concatenation.
		App.SP=System.IO.Path.DirectorySeparatorChar.ToString();
		System.Windows.Forms.Application.EnableVisualStyles();
		// This must run before any window is created, which is why it comes before Form1.
		System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
		System.Windows.Forms.Application.Run(new Form1());
	}
}

public static class App{
//条件
	public static List<String> GC=new List<String>();		// 選択中のグレードコードのリスト

	public static int TGMode;		// 時間差グラフの縦幅 0=自動、1=最大差x1.1、2=完走者の最大差x1.1、3=優勝者の平均ラップ、4=TGSecSet の秒数
	public static int TGSecSet;	// TGMode=4 のときの縦幅（秒）
	public static bool Debug=false;
	public static bool Quick;		// 速報モード
	public static bool SetTrackName;	// コースファイルから直接取得
//一時記憶
	public static string LastUse_OpenLog="";
	public static string LastUse_OpenSeries="";
	public static string LastUse_OpenCSS="";
	public static string LastUse_OutEventFolder="";
	public static string LastUse_OutSeriesFolder="";
	public static string LastUse_OutFolderOnce="";
//情報
	public static string Name="";
	public static string ExePath="";
	public static string SP="";
//環境依存データ
	public static bool ProsessReplay=false;	// .rpy を処理できる環境
	public static string Path_GTR="";
	public static string Path_GTR2="";
	public static string Path_GTL="";
	public static string Path_rF="";
	public static string TrackFile="";
	public static bool UsebackImage=false;
	public static System.Xml.XmlDocument TrackListDoc;
	public static System.Xml.XmlDocument CarImageDoc;
}
}
