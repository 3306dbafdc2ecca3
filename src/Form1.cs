/*
 * Main window with three groups: event output, options and series output. Loading runs ReadRace,
 * which reads a race log and an optional qualifying log through WideCodes, computes the ranks and
 * keeps the resulting event in ApSet.RE. Writing copies the check boxes and combo choices onto
 * that event and then calls Make_EventResult. Each change to an option control is copied at once
 * into static App fields. The series group edits ApSet.SE, loads and saves it as XML, and on
 * output re-reads every registered log, numbers the pages and runs the WideCodes series steps
 * while advancing SeriesBar.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RLC3
{
	public class Form1 : Form
	{
		// 文字コードと文書型の選択肢（EncBox, DocBox の並び順）
		private static readonly int[] ENC = new int[] { 65001, 932, 51932 };
		private static readonly int[] DOC = new int[] { 11, 401 };

		private System.ComponentModel.IContainer components;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private Label label9;
		private Label label10;
		private Label label11;
		private Label label12;
		private Label label13;
		private Label label14;
		private Label label15;
		private Label label16;
		private TextBox RaceLog;
		private TextBox QualLog;
		private TextBox CSSFile;
		private TextBox OutFile;
		private Button RaceLogRef;
		private Button QualLogRef;
		private Button CSSRef;
		private Button OutRef;
		private Button LoadButton;
		private Label InfoLabel;
		private CheckBox OutRace;
		private CheckBox OutQual;
		private CheckBox OutBestLap;
		private CheckBox OutLapList;
		private CheckBox OutSector;
		private CheckBox OutOrderGraph;
		private CheckBox OutTimeGraph;
		private CheckBox OutCSV;
		private ComboBox EncBox;
		private ComboBox DocBox;
		private Button WriteButton;
		private Label StatusLabel;
		private CheckBox QuickMode;
		private CheckBox SetTrack;
		private CheckBox BackImage;
		private CheckBox Replay;
		private ComboBox TGModeBox;
		private TextBox TGSec;
		private TextBox PathGTR;
		private TextBox PathGTR2;
		private TextBox PathGTL;
		private TextBox PathrF;
		private TextBox STitle;
		private TextBox SFolder;
		private Button SFolderRef;
		private TextBox SFile;
		private ListBox RegList;
		private Button AddButton;
		private Button DelButton;
		private Button PointButton;
		private Button RuleButton;
		private CheckBox SOutEvent;
		private CheckBox SOutPoint;
		private CheckBox SOutList;
		private CheckBox SOutPlayer;
		private CheckBox SOutCar;
		private ProgressBar SeriesBar;
		private Button OpenButton;
		private Button SaveButton;
		private Button SeriesOutButton;

		public Form1()
		{
			InitializeComponent();
			this.Text = App.Name;
			this.EncBox.SelectedIndex = 0;
			this.DocBox.SelectedIndex = 0;
			// Changing TGModeBox from no selection to index 0 raises SelectedIndexChanged, so
			// Option_Changed runs once here and App starts with the form's values, including
			// App.TGSecSet = 60 from the preset TGSec text.
			this.TGModeBox.SelectedIndex = 0;
			// Fills the series group from whatever ApSet.SE holds when the form is built.
			ShowSeries();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region イベント出力
		// ファイル選択。キャンセルなら current を返す
		private static string AskFile(FileDialog FD, string filter, ref string folder, string current)
		{
			// The dialog passed in is disposed here, so callers hand over a new one each time;
			// folder changes only on OK, so the next dialog of the same kind opens where the last
			// file was picked.
			using (FD)
			{
				FD.Filter = filter;
				FD.InitialDirectory = folder;
				if (FD.ShowDialog() != DialogResult.OK) { return current; }
				folder = Path.GetDirectoryName(FD.FileName);
				return FD.FileName;
			}
		}

		/// <summary>
		/// Shared by both browse buttons: sender chooses the box, and both use App.LastUse_OpenLog
		/// as the start folder.
		/// </summary>
		private void RaceLogRef_Click(object sender, EventArgs e)
		{
			TextBox TB = (sender == this.RaceLogRef) ? this.RaceLog : this.QualLog;
			TB.Text = AskFile(new OpenFileDialog(), "レースログ (*.txt;*.xml)|*.txt;*.xml|すべてのファイル (*.*)|*.*", ref App.LastUse_OpenLog, TB.Text);
		}

		private void CSSRef_Click(object sender, EventArgs e)
		{
			this.CSSFile.Text = AskFile(new OpenFileDialog(), "CSS (*.css)|*.css|すべてのファイル (*.*)|*.*", ref App.LastUse_OpenCSS, this.CSSFile.Text);
		}

		private void OutRef_Click(object sender, EventArgs e)
		{
			this.OutFile.Text = AskFile(new SaveFileDialog(), "HTML (*.html)|*.html", ref App.LastUse_OutEventFolder, this.OutFile.Text);
		}

		/// <summary>
		/// Maps the Success codes of ReadEventLog, where 1 means loaded; any code not listed, for
		/// example 4 or 5, gets the generic message.
		/// </summary>
		private static string RaceError(int Success)
		{
			switch (Success)
			{
				case 2: return "ファイルが見つかりません。";
				case 3: return "レースログではありません。";
				case 6: return "ファイルが空です。";
				case 7: return "レースのセッションがありません。";
				default: return "読み込めないファイルです。";
			}
		}

		/// <summary>
		/// Maps AddReadQLog codes, where 0 means success; the numbering differs from RaceError, so
		/// 2 means a missing file for a race log but a different course here.
		/// </summary>
		private static string QualError(int Success)
		{
			switch (Success)
			{
				case 1: return "レースログと違うゲームのログです。";
				case 2: return "レースログと違うコースのログです。";
				case 3: return "開始時刻がレースと合いません。";
				case 4: return "ファイルが見つかりません。";
				case 5: return "ファイルが空です。";
				case 6: return "ログファイルではありません。";
				case 7: return "レースログと同じファイルです。";
				default: return "予選のセッションがありません。";
			}
		}

		// レースログ（と予選ログ）を読み、出力できる状態にする。失敗なら null
		private RaceEvent ReadRace(string Race, string Qual)
		{
			RaceEvent Ev = WideCodes.ReadEventLog(Race);
			if (Ev.Success != 1)
			{
				MessageBox.Show(this, RaceError(Ev.Success) + "\n[" + Race + "]", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			// A qualifying log that fails only produces a warning, and the race is still returned;
			// ranks are computed only when Ev.Qual shows qualifying data was taken in.
			if (Qual != "")
			{
				WideCodes.AddReadQLog(Qual, Ev);
				if (Ev.Success != 0)
				{
					MessageBox.Show(this, "予選ログを使わずに続けます。\n" + QualError(Ev.Success) + "\n[" + Qual + "]", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else if (Ev.Qual) { WideCodes.Calc_QualRank(Ev); }
			}
			else if (Ev.Title == "rFactor" && WideCodes.SearchQLog(Ev)) { WideCodes.Calc_QualRank(Ev); }

			// rFactor events use the XML fill-in; other events are filled in and then get final
			// ranks. In both cases best-lap ranks and Check_EventOutItem_in run after all of this.
			if (Ev.Title == "rFactor") { WideCodes.Calc_missingDataXML(Ev); }
			else
			{
				WideCodes.Calc_missingData(Ev);
				WideCodes.Calc_FinalRank(Ev);
			}
			WideCodes.Calc_BestlapRank(Ev);
			WideCodes.Check_EventOutItem_in(Ev);
			return Ev;
		}

		private void LoadButton_Click(object sender, EventArgs e)
		{
			RaceEvent Ev = ReadRace(this.RaceLog.Text, this.QualLog.Text);
			// A null result is stored too, so after a failed load WriteButton_Click and
			// AddButton_Click refuse instead of using the previous event.
			ApSet.RE = Ev;
			this.StatusLabel.Text = "";
			if (Ev == null) { this.InfoLabel.Text = ""; return; }
			// Example result: "GTR2 / Monza / 2008/01/12 21:30 / 20人 / 15周 / 優勝 name".
			this.InfoLabel.Text = string.Format("{0} / {1} / {2:yyyy/MM/dd HH:mm} / {3}人 / {4}周 / 優勝 {5}", Ev.Title, Ev.Course_FullName, Ev.Time_start, Ev.Entry, Ev.Lap, WideCodes.Calc_RaceWinner(Ev));
			this.OutRace.Checked = Ev.Out_RaceResult;
			this.OutQual.Checked = Ev.Out_QualResult;
			this.OutBestLap.Checked = Ev.Out_BestLapResult;
			this.OutLapList.Checked = Ev.Out_LapList;
			this.OutSector.Checked = Ev.Out_SectorList;
			this.OutOrderGraph.Checked = Ev.Out_OrderGraph;
			this.OutTimeGraph.Checked = Ev.Out_TimeGraph;
			this.OutCSV.Checked = Ev.Out_CSS;
		}

		private void WriteButton_Click(object sender, EventArgs e)
		{
			RaceEvent Ev = ApSet.RE;
			if (Ev == null || this.OutFile.Text == "")
			{
				MessageBox.Show(this, "ログを読み込み、出力ファイルを指定してください。", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Every choice is copied onto the event just before writing, so options changed after
			// loading still apply; the empty second argument is where series output passes its
			// navigation string.
			Ev.OutFileName = this.OutFile.Text;
			Ev.CSS_InName = this.CSSFile.Text;
			Ev.Out_RaceResult = this.OutRace.Checked;
			Ev.Out_QualResult = this.OutQual.Checked;
			Ev.Out_BestLapResult = this.OutBestLap.Checked;
			Ev.Out_LapList = this.OutLapList.Checked;
			Ev.Out_SectorList = this.OutSector.Checked;
			Ev.Out_OrderGraph = this.OutOrderGraph.Checked;
			Ev.Out_TimeGraph = this.OutTimeGraph.Checked;
			Ev.Out_CSS = this.OutCSV.Checked;
			Ev.Out_Enc = ENC[this.EncBox.SelectedIndex];
			Ev.Out_Format = DOC[this.DocBox.SelectedIndex];
			WideCodes.Make_EventResult(Ev, "");
			this.StatusLabel.Text = "出力しました: " + Ev.OutFileName;
		}

		private void Option_Changed(object sender, EventArgs e)
		{
			App.Quick = this.QuickMode.Checked;
			App.SetTrackName = this.SetTrack.Checked;
			App.UsebackImage = this.BackImage.Checked;
			App.ProsessReplay = this.Replay.Checked;
			App.TGMode = this.TGModeBox.SelectedIndex;
			// If TryParse fails, App.TGSecSet becomes 0, so text such as "abc" or "" sets 0
			// seconds.
			int.TryParse(this.TGSec.Text, out App.TGSecSet);
			App.Path_GTR = this.PathGTR.Text;
			App.Path_GTR2 = this.PathGTR2.Text;
			App.Path_GTL = this.PathGTL.Text;
			App.Path_rF = this.PathrF.Text;
		}
		#endregion

		#region シリーズ出力
		private void ShowRegList()
		{
			// The list is rebuilt in Reg order, so a list index is also a Reg index, which
			// DelButton_Click and PointButton_Click depend on.
			this.RegList.Items.Clear();
			foreach (RegEvent R in ApSet.SE.Reg)
			{
				this.RegList.Items.Add(string.Format("{0:yyyy/MM/dd HH:mm}  {1}{2}", R.Date, Path.GetFileName(R.Log_Race), R.Point != "" ? "  [個別ポイント]" : ""));
			}
		}

		private void ShowSeries()
		{
			Series SE = ApSet.SE;
			this.STitle.Text = SE.Title;
			this.SFolder.Text = SE.OutFolder;
			this.SFile.Text = SE.OutFileName;
			this.SOutEvent.Checked = SE.Out_EventResult;
			this.SOutPoint.Checked = SE.Out_DriverPoint;
			this.SOutList.Checked = SE.Out_EventList;
			this.SOutPlayer.Checked = SE.Out_PlayerRecord;
			this.SOutCar.Checked = SE.Out_CarSelect;
			ShowRegList();
		}

		private void GetSeries()
		{
			Series SE = ApSet.SE;
			SE.Title = this.STitle.Text;
			SE.OutFolder = this.SFolder.Text;
			// Adds App.SP unless it is already there, so output paths can later be made by simple
			// concatenation; an empty folder is left empty so SeriesOutButton_Click can reject it.
			if (SE.OutFolder != "" && !SE.OutFolder.EndsWith(App.SP)) { SE.OutFolder += App.SP; }
			SE.OutFileName = this.SFile.Text;
			SE.Out_EventResult = this.SOutEvent.Checked;
			SE.Out_DriverPoint = this.SOutPoint.Checked;
			SE.Out_EventList = this.SOutList.Checked;
			SE.Out_PlayerRecord = this.SOutPlayer.Checked;
			SE.Out_CarSelect = this.SOutCar.Checked;
		}

		private void SFolderRef_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog FD = new FolderBrowserDialog())
			{
				FD.SelectedPath = App.LastUse_OutSeriesFolder;
				if (FD.ShowDialog() != DialogResult.OK) { return; }
				App.LastUse_OutSeriesFolder = FD.SelectedPath;
				// Trailing App.SP[0] characters are trimmed and exactly one is added back.
				this.SFolder.Text = FD.SelectedPath.TrimEnd(App.SP[0]) + App.SP;
			}
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			if (ApSet.RE == null)
			{
				MessageBox.Show(this, "先にイベント出力でログを読み込んでください。", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Only the log paths and start time of the loaded event are registered; the same logs
			// can be added more than once.
			RegEvent R = new RegEvent();
			R.Log_Race = ApSet.RE.Log_Race;
			R.Log_Qual = ApSet.RE.Log_Qual;
			R.Date = ApSet.RE.Time_start;
			ApSet.SE.Reg.Add(R);
			ShowRegList();
		}

		private void DelButton_Click(object sender, EventArgs e)
		{
			if (this.RegList.SelectedIndex < 0) { return; }
			ApSet.SE.Reg.RemoveAt(this.RegList.SelectedIndex);
			ShowRegList();
		}

		private void PointButton_Click(object sender, EventArgs e)
		{
			if (this.RegList.SelectedIndex < 0) { return; }
			RegEvent R = ApSet.SE.Reg[this.RegList.SelectedIndex];
			// The log is re-read only to get the course name shown in the dialog; the dialog
			// starts from the event's own points if it has any, otherwise from the series points.
			string course = WideCodes.ReadEventLog(R.Log_Race).Course_FullName;
			using (Form8 f = new Form8(R.Point != "" ? R.Point : ApSet.SE.Point, Path.GetFileName(R.Log_Race), course, R.Date.ToString("yyyy/MM/dd")))
			{
				// A non-empty R.Point makes ShowRegList mark the entry with [個別ポイント].
				if (f.ShowDialog(this) == DialogResult.OK) { R.Point = f.PointWide; }
			}
			ShowRegList();
		}

		private void RuleButton_Click(object sender, EventArgs e)
		{
			using (Form7 f = new Form7(ApSet.SE.Point, ApSet.SE.PExRetire))
			{
				// On cancel the series point rules stay as they were.
				if (f.ShowDialog(this) != DialogResult.OK) { return; }
				ApSet.SE.Point = f.PointWide;
				ApSet.SE.PExRetire = f.exretire;
			}
		}

		internal void OpenSeries(string FileName)
		{
			using (StreamReader SR = new StreamReader(FileName))
			{
				// The whole series object is replaced; FileName is set afterwards so a later Save
				// writes back to the file that was opened.
				ApSet.SE = (Series)new XmlSerializer(typeof(Series)).Deserialize(SR);
			}
			ApSet.SE.FileName = FileName;
			ShowSeries();
		}

		private void OpenButton_Click(object sender, EventArgs e)
		{
			// Passing "" as the current value makes cancel return "", so nothing is opened.
			string str = AskFile(new OpenFileDialog(), "シリーズ (*.xml)|*.xml", ref App.LastUse_OpenSeries, "");
			if (str != "") { OpenSeries(str); }
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			// GetSeries runs first so edits in the text boxes are saved; once FileName is set,
			// later saves overwrite that file without asking.
			GetSeries();
			if (ApSet.SE.FileName == "") { ApSet.SE.FileName = AskFile(new SaveFileDialog(), "シリーズ (*.xml)|*.xml", ref App.LastUse_OpenSeries, ""); }
			if (ApSet.SE.FileName == "") { return; }
			using (StreamWriter SW = new StreamWriter(ApSet.SE.FileName))
			{
				new XmlSerializer(typeof(Series)).Serialize(SW, ApSet.SE);
			}
		}

		private void SeriesOutButton_Click(object sender, EventArgs e)
		{
			GetSeries();
			Series SE = ApSet.SE;
			if (SE.Reg.Count == 0 || SE.Title == "" || SE.OutFolder == "" || SE.OutFileName == "")
			{
				MessageBox.Show(this, "レースを登録し、タイトル、出力フォルダ、ファイル名を指定してください。", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Reg is sorted and the list is redrawn so the order shown matches the page numbering
			// below.
			SE.Reg.Sort(WideCodes.CompareSEvent);
			ShowRegList();

			OutSeries OS = new OutSeries();
			OS.Encode = ENC[this.EncBox.SelectedIndex];
			OS.DocType = DOC[this.DocBox.SelectedIndex];
			for (int cc = 0; cc < SE.Reg.Count; cc++)
			{
				// Each registered race is read again through ReadRace; one failure shows its
				// message and ends the whole series output at that point.
				RaceEvent Ev = ReadRace(SE.Reg[cc].Log_Race, SE.Reg[cc].Log_Qual);
				if (Ev == null) { return; }
				Ev.Out_Enc = OS.Encode;
				Ev.Out_Format = OS.DocType;
				// Pages are numbered from 001, so with OutFileName "gt" the first event goes to
				// OutFolder + "gt_001.html" and the twelfth to "gt_012.html".
				Ev.OutFileName = string.Format("{0}{1}_{2:000}.html", SE.OutFolder, SE.OutFileName, cc + 1);
				Ev.P.Sort(WideCodes.CompareRaceOrderID);
				OS.Rs.Add(Ev);
			}

			this.SeriesBar.Value = 0;
			this.SeriesBar.Maximum = OS.Rs.Count * 18;
			WideCodes.calc_series(SE, OS, this.SeriesBar);
			if (SE.Out_DriverPoint) { WideCodes.make_DriverPoint(SE, OS, this.SeriesBar); }
			string top = "";
			if (SE.Out_EventList || SE.Out_PlayerRecord || SE.Out_CarSelect)
			{
				WideCodes.make_EventList(SE, OS, this.SeriesBar);
				string js = App.ExePath + App.SP + "tablesort.js";
				// tablesort.js is copied from the program folder only when it exists and the
				// target is not the same file.
				if (File.Exists(js) && Path.GetFullPath(js) != Path.GetFullPath(SE.OutFolder + "tablesort.js")) { File.Copy(js, SE.OutFolder + "tablesort.js", true); }
				top = string.Format("<a href=\"{0}_000.html\">Event List</a>", SE.OutFileName);
			}
			// When standings are written, their link ("gt.html" for OutFileName "gt") replaces the
			// event list link ("gt_000.html").
			if (SE.Out_DriverPoint) { top = string.Format("<a href=\"{0}.html\">Standings</a>", SE.OutFileName); }
			if (SE.Out_EventResult)
			{
				for (int cc = 0; cc < OS.Rs.Count; cc++)
				{
					// Only file names are used because all pages share one folder; the first page
					// gets an empty prev and the last an empty next.
					string prev = (cc > 0) ? Path.GetFileName(OS.Rs[cc - 1].OutFileName) : "";
					string next = (cc < OS.Rs.Count - 1) ? Path.GetFileName(OS.Rs[cc + 1].OutFileName) : "";
					// Joined with colons, for example "Cup:gt_001.html:gt_003.html:<a href=...>"
					// for the second of three events.
					WideCodes.Make_EventResult(OS.Rs[cc], string.Format("{0}:{1}:{2}:{3}", SE.Title, prev, next, top));
					this.SeriesBar.PerformStep();
				}
			}
			this.SeriesBar.Value = this.SeriesBar.Maximum;
		}
		#endregion

		private static void SetupLabel(Label label, string name, string text, int x, int y)
		{
			label.AutoSize = true;
			// Labels sit 3 pixels lower than the y given, so a label and a box given the same y
			// line up.
			label.Location = new Point(x, y + 3);
			label.Name = name;
			label.TabIndex = 0;
			label.Text = text;
		}

		private static void SetupBox(TextBox box, string name, int x, int y, int width, int tabIndex)
		{
			box.Location = new Point(x, y);
			box.Name = name;
			box.Size = new Size(width, 19);
			box.TabIndex = tabIndex;
		}

		private static void SetupButton(Button button, string name, string text, int x, int y, int width, int tabIndex, EventHandler click)
		{
			button.Location = new Point(x, y);
			button.Name = name;
			button.Size = new Size(width, 23);
			button.TabIndex = tabIndex;
			button.Text = text;
			button.UseVisualStyleBackColor = true;
			button.Click += click;
		}

		private static void SetupCheck(CheckBox check, string name, string text, int x, int y, int tabIndex)
		{
			check.AutoSize = true;
			check.Location = new Point(x, y);
			check.Name = name;
			check.TabIndex = tabIndex;
			check.Text = text;
			check.UseVisualStyleBackColor = true;
		}

		private static void SetupCombo(ComboBox combo, string name, int x, int y, int width, int tabIndex, string[] items)
		{
			// DropDownList allows only listed items, so once an index is set it stays a valid
			// index into ENC or DOC.
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Location = new Point(x, y);
			combo.Name = name;
			combo.Size = new Size(width, 20);
			combo.TabIndex = tabIndex;
			combo.Items.AddRange(items);
		}

		/// <summary>
		/// Option_Changed handlers are attached after TGSec gets its "60", so setting that text
		/// here does not raise the handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox();
			this.groupBox2 = new GroupBox();
			this.groupBox3 = new GroupBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.label6 = new Label();
			this.label7 = new Label();
			this.label8 = new Label();
			this.label9 = new Label();
			this.label10 = new Label();
			this.label11 = new Label();
			this.label12 = new Label();
			this.label13 = new Label();
			this.label14 = new Label();
			this.label15 = new Label();
			this.label16 = new Label();
			this.RaceLog = new TextBox();
			this.QualLog = new TextBox();
			this.CSSFile = new TextBox();
			this.OutFile = new TextBox();
			this.RaceLogRef = new Button();
			this.QualLogRef = new Button();
			this.CSSRef = new Button();
			this.OutRef = new Button();
			this.LoadButton = new Button();
			this.InfoLabel = new Label();
			this.OutRace = new CheckBox();
			this.OutQual = new CheckBox();
			this.OutBestLap = new CheckBox();
			this.OutLapList = new CheckBox();
			this.OutSector = new CheckBox();
			this.OutOrderGraph = new CheckBox();
			this.OutTimeGraph = new CheckBox();
			this.OutCSV = new CheckBox();
			this.EncBox = new ComboBox();
			this.DocBox = new ComboBox();
			this.WriteButton = new Button();
			this.StatusLabel = new Label();
			this.QuickMode = new CheckBox();
			this.SetTrack = new CheckBox();
			this.BackImage = new CheckBox();
			this.Replay = new CheckBox();
			this.TGModeBox = new ComboBox();
			this.TGSec = new TextBox();
			this.PathGTR = new TextBox();
			this.PathGTR2 = new TextBox();
			this.PathGTL = new TextBox();
			this.PathrF = new TextBox();
			this.STitle = new TextBox();
			this.SFolder = new TextBox();
			this.SFolderRef = new Button();
			this.SFile = new TextBox();
			this.RegList = new ListBox();
			this.AddButton = new Button();
			this.DelButton = new Button();
			this.PointButton = new Button();
			this.RuleButton = new Button();
			this.SOutEvent = new CheckBox();
			this.SOutPoint = new CheckBox();
			this.SOutList = new CheckBox();
			this.SOutPlayer = new CheckBox();
			this.SOutCar = new CheckBox();
			this.SeriesBar = new ProgressBar();
			this.OpenButton = new Button();
			this.SaveButton = new Button();
			this.SeriesOutButton = new Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			//
			// groupBox1 イベント出力
			//
			this.groupBox1.Controls.AddRange(new Control[] {
				this.label1, this.label2, this.label3, this.label4, this.label5, this.label6,
				this.RaceLog, this.QualLog, this.CSSFile, this.OutFile,
				this.RaceLogRef, this.QualLogRef, this.CSSRef, this.OutRef, this.LoadButton, this.InfoLabel,
				this.OutRace, this.OutQual, this.OutBestLap, this.OutLapList,
				this.OutSector, this.OutOrderGraph, this.OutTimeGraph, this.OutCSV,
				this.EncBox, this.DocBox, this.WriteButton, this.StatusLabel });
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(756, 250);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "イベント出力";
			SetupLabel(this.label1, "label1", "レースログ", 10, 20);
			SetupLabel(this.label2, "label2", "予選ログ", 10, 45);
			SetupLabel(this.label3, "label3", "CSSファイル", 10, 70);
			SetupLabel(this.label4, "label4", "出力ファイル", 10, 95);
			SetupBox(this.RaceLog, "RaceLog", 90, 20, 560, 0);
			SetupBox(this.QualLog, "QualLog", 90, 45, 560, 2);
			SetupBox(this.CSSFile, "CSSFile", 90, 70, 560, 4);
			SetupBox(this.OutFile, "OutFile", 90, 95, 560, 6);
			SetupButton(this.RaceLogRef, "RaceLogRef", "参照", 656, 18, 90, 1, new EventHandler(this.RaceLogRef_Click));
			SetupButton(this.QualLogRef, "QualLogRef", "参照", 656, 43, 90, 3, new EventHandler(this.RaceLogRef_Click));
			SetupButton(this.CSSRef, "CSSRef", "参照", 656, 68, 90, 5, new EventHandler(this.CSSRef_Click));
			SetupButton(this.OutRef, "OutRef", "参照", 656, 93, 90, 7, new EventHandler(this.OutRef_Click));
			SetupButton(this.LoadButton, "LoadButton", "読込", 90, 122, 90, 8, new EventHandler(this.LoadButton_Click));
			SetupLabel(this.InfoLabel, "InfoLabel", "", 190, 124);
			this.InfoLabel.UseMnemonic = false;
			SetupCheck(this.OutRace, "OutRace", "決勝結果", 90, 155, 9);
			SetupCheck(this.OutQual, "OutQual", "予選結果", 250, 155, 10);
			SetupCheck(this.OutBestLap, "OutBestLap", "ベストラップ", 410, 155, 11);
			SetupCheck(this.OutLapList, "OutLapList", "ラップリスト", 570, 155, 12);
			SetupCheck(this.OutSector, "OutSector", "セクターリスト", 90, 177, 13);
			SetupCheck(this.OutOrderGraph, "OutOrderGraph", "順位グラフ", 250, 177, 14);
			SetupCheck(this.OutTimeGraph, "OutTimeGraph", "タイム差グラフ", 410, 177, 15);
			SetupCheck(this.OutCSV, "OutCSV", "CSV", 570, 177, 16);
			SetupLabel(this.label5, "label5", "文字コード", 10, 205);
			SetupCombo(this.EncBox, "EncBox", 90, 205, 120, 17, new string[] { "UTF-8", "Shift_JIS", "EUC-JP" });
			SetupLabel(this.label6, "label6", "文書型", 230, 205);
			SetupCombo(this.DocBox, "DocBox", 290, 205, 160, 18, new string[] { "XHTML 1.0 Strict", "HTML 4.01 Strict" });
			SetupButton(this.WriteButton, "WriteButton", "出力", 656, 203, 90, 19, new EventHandler(this.WriteButton_Click));
			SetupLabel(this.StatusLabel, "StatusLabel", "", 90, 227);
			//
			// groupBox2 オプション
			//
			this.groupBox2.Controls.AddRange(new Control[] {
				this.QuickMode, this.SetTrack, this.BackImage, this.Replay,
				this.label7, this.TGModeBox, this.TGSec, this.label8,
				this.label9, this.label10, this.label11, this.label12,
				this.PathGTR, this.PathGTR2, this.PathGTL, this.PathrF });
			this.groupBox2.Location = new Point(12, 268);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(756, 100);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "オプション";
			SetupCheck(this.QuickMode, "QuickMode", "速報モード", 10, 20, 0);
			SetupCheck(this.SetTrack, "SetTrack", "コース名を設定", 130, 20, 1);
			SetupCheck(this.BackImage, "BackImage", "車種画像を背景に", 270, 20, 2);
			SetupCheck(this.Replay, "Replay", "リプレイを添付", 430, 20, 3);
			SetupLabel(this.label7, "label7", "タイム差グラフの縦幅", 10, 45);
			SetupCombo(this.TGModeBox, "TGModeBox", 130, 45, 260, 4, new string[] { "自動", "最大差 x1.1", "完走者の最大差 x1.1", "優勝者の平均ラップ", "秒数を指定" });
			SetupBox(this.TGSec, "TGSec", 400, 45, 50, 5);
			this.TGSec.Text = "60";
			SetupLabel(this.label8, "label8", "秒", 455, 45);
			SetupLabel(this.label9, "label9", "GTR", 10, 72);
			SetupBox(this.PathGTR, "PathGTR", 45, 72, 130, 6);
			SetupLabel(this.label10, "label10", "GTR2", 185, 72);
			SetupBox(this.PathGTR2, "PathGTR2", 225, 72, 130, 7);
			SetupLabel(this.label11, "label11", "GTL", 365, 72);
			SetupBox(this.PathGTL, "PathGTL", 400, 72, 130, 8);
			SetupLabel(this.label12, "label12", "rFactor", 540, 72);
			SetupBox(this.PathrF, "PathrF", 590, 72, 156, 9);
			foreach (CheckBox CB in new CheckBox[] { this.QuickMode, this.SetTrack, this.BackImage, this.Replay }) { CB.CheckedChanged += new EventHandler(this.Option_Changed); }
			foreach (TextBox TB in new TextBox[] { this.TGSec, this.PathGTR, this.PathGTR2, this.PathGTL, this.PathrF }) { TB.TextChanged += new EventHandler(this.Option_Changed); }
			this.TGModeBox.SelectedIndexChanged += new EventHandler(this.Option_Changed);
			//
			// groupBox3 シリーズ出力
			//
			this.groupBox3.Controls.AddRange(new Control[] {
				this.label13, this.label14, this.label15, this.label16,
				this.STitle, this.SFolder, this.SFolderRef, this.SFile, this.RegList,
				this.AddButton, this.DelButton, this.PointButton, this.RuleButton,
				this.SOutEvent, this.SOutPoint, this.SOutList, this.SOutPlayer, this.SOutCar,
				this.SeriesBar, this.OpenButton, this.SaveButton, this.SeriesOutButton });
			this.groupBox3.Location = new Point(12, 374);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(756, 252);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "シリーズ出力";
			SetupLabel(this.label13, "label13", "タイトル", 10, 20);
			SetupBox(this.STitle, "STitle", 90, 20, 656, 0);
			SetupLabel(this.label14, "label14", "出力フォルダ", 10, 45);
			SetupBox(this.SFolder, "SFolder", 90, 45, 560, 1);
			SetupButton(this.SFolderRef, "SFolderRef", "参照", 656, 43, 90, 2, new EventHandler(this.SFolderRef_Click));
			SetupLabel(this.label15, "label15", "ファイル名", 10, 70);
			SetupBox(this.SFile, "SFile", 90, 70, 200, 3);
			SetupLabel(this.label16, "label16", "レース", 10, 95);
			this.RegList.Location = new Point(90, 95);
			this.RegList.Name = "RegList";
			this.RegList.Size = new Size(560, 100);
			this.RegList.TabIndex = 4;
			SetupButton(this.AddButton, "AddButton", "追加", 656, 95, 90, 5, new EventHandler(this.AddButton_Click));
			SetupButton(this.DelButton, "DelButton", "削除", 656, 120, 90, 6, new EventHandler(this.DelButton_Click));
			SetupButton(this.PointButton, "PointButton", "個別ポイント", 656, 145, 90, 7, new EventHandler(this.PointButton_Click));
			SetupButton(this.RuleButton, "RuleButton", "ポイント設定", 656, 170, 90, 8, new EventHandler(this.RuleButton_Click));
			SetupCheck(this.SOutEvent, "SOutEvent", "レース結果", 90, 200, 9);
			SetupCheck(this.SOutPoint, "SOutPoint", "ポイント表", 200, 200, 10);
			SetupCheck(this.SOutList, "SOutList", "イベント一覧", 310, 200, 11);
			SetupCheck(this.SOutPlayer, "SOutPlayer", "個人成績", 420, 200, 12);
			SetupCheck(this.SOutCar, "SOutCar", "車種集計", 530, 200, 13);
			this.SeriesBar.Location = new Point(90, 224);
			this.SeriesBar.Name = "SeriesBar";
			this.SeriesBar.Size = new Size(360, 20);
			this.SeriesBar.Step = 1;
			this.SeriesBar.TabIndex = 0;
			SetupButton(this.OpenButton, "OpenButton", "開く", 466, 222, 85, 14, new EventHandler(this.OpenButton_Click));
			SetupButton(this.SaveButton, "SaveButton", "保存", 561, 222, 85, 15, new EventHandler(this.SaveButton_Click));
			SetupButton(this.SeriesOutButton, "SeriesOutButton", "シリーズ出力", 656, 222, 90, 16, new EventHandler(this.SeriesOutButton_Click));
			//
			// Form1
			//
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(780, 638);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
