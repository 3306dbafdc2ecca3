/*
 * Shows a dialog that edits 18 point values carried as one comma-separated string. The constructor
 * splits the string into the TB array. Each box cleans its own text to an integer from 0 to 999
 * when it loses focus. Hiding the form joins TB back into PointWide in the same order, so callers
 * read PointWide after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RLC3
{
	public class Form8 : Form
	{
		/// <summary>
		/// Holds the input string until the form is hidden, then the rebuilt 18-field string. It is
		/// rebuilt on Cancel as well, so callers must check DialogResult.
		/// </summary>
		public string PointWide;
		/// <summary>
		/// Indexes follow field order, not control names: index 0 is textBox17, in the row of label
		/// "予選1位", and index 17 is textBox18.
		/// </summary>
		private TextBox[] TB;

		private System.ComponentModel.IContainer components;
		private GroupBox groupBox1;
		private TextBox textBox18;
		private TextBox textBox12;
		private TextBox textBox6;
		private Label label19;
		private Label label13;
		private Label label7;
		private TextBox textBox17;
		private TextBox textBox11;
		private TextBox textBox5;
		private Label label18;
		private Label label12;
		private Label label6;
		private TextBox textBox16;
		private TextBox textBox10;
		private TextBox textBox4;
		private Label label17;
		private Label label11;
		private Label label5;
		private TextBox textBox15;
		private TextBox textBox9;
		private TextBox textBox3;
		private Label label16;
		private Label label10;
		private Label label4;
		private TextBox textBox14;
		private TextBox textBox8;
		private TextBox textBox2;
		private Label label15;
		private Label label9;
		private Label label3;
		private TextBox textBox13;
		private Label label14;
		private TextBox textBox7;
		private Label label8;
		private TextBox textBox1;
		private Label label2;
		private TextBox LogName;
		private TextBox CourseName;
		private TextBox RaceDate;
		private Label label1;
		private Label label20;
		private Label label21;
		private Label label22;
		private Button button1;
		private Button button2;

		// 単一ポイントつづきの整数の文字列から、18種類の独立成分に分解する
		public Form8(string SetPoint, string Log, string SetCourse, string SetDate)
		{
			InitializeComponent();
			LogName.Text = Log;
			CourseName.Text = SetCourse;
			RaceDate.Text = SetDate;

			PointWide = SetPoint;

			// textBox1～textBox18 まで、18セット
			this.TB = new TextBox[18];
			this.TB[0] = textBox17;
			this.TB[1] = textBox1;
			this.TB[2] = textBox2;
			this.TB[3] = textBox3;
			this.TB[4] = textBox4;
			this.TB[5] = textBox5;
			this.TB[6] = textBox6;
			this.TB[7] = textBox7;
			this.TB[8] = textBox8;
			this.TB[9] = textBox9;
			this.TB[10] = textBox10;
			this.TB[11] = textBox11;
			this.TB[12] = textBox12;
			this.TB[13] = textBox13;
			this.TB[14] = textBox14;
			this.TB[15] = textBox15;
			this.TB[16] = textBox16;
			this.TB[17] = textBox18;

			// getting textBox[x] of the string.
			// Field i of SetPoint fills TB[i]. The same order is written back on close.
			var parts = SetPoint.Split(new[] { ',' });

			// SetPoint needs at least 18 fields or parts[i] throws; fields past the 18th are
			// dropped and never written back. Text is shown as given, since cleaning runs only
			// after a box loses focus.
			for (var i = 0; i < 18; i++) {
				this.TB[i].Text = parts[i];

				// bind eventhandler
				this.TB[i].LostFocus += inputtextcheck;
			}
		}

		/// <summary>
		/// テキストボックスの入力値を整理したものに置き換える。
		/// ・/[^0-9]/ 以外を削除
		/// ・0～999 のみ
		/// ・先行の 0 削除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void inputtextcheck(object sender, EventArgs e)
		{
			const string ALLOW = "[^0-9]"; //number only 0,1,2,3,4,5,6,7,8,9,
			const uint MIN = 0;
			const uint MAX = 999;

			// get value
			var S = ((TextBox)sender).Text;
			// Every non-digit is removed, so "-5" becomes "5" and "1,2" becomes "12".
			var T = System.Text.RegularExpressions.Regex.Replace(S, ALLOW, "");

			if (T == "")
			{
				T = "0";
			}

			long I;
			// Digit strings too long for a long fail to parse and are set to MAX, so twenty 9s
			// give 999.
			if (!long.TryParse(T, out I))
			{
				I = MAX;
			}

			if (I < MIN)
			{
				I = MIN;
			}
			else if (I > MAX)
			{
				I = MAX;
			}

			// Formatting the number drops leading zeros: "007" parses to 7 and is written back as
			// "7".
			T = I.ToString("0");

			// set value only if valid
			if (S != T)
			{
				((TextBox)sender).Text = T;
			}
		}

		/// <summary>
		/// ウィンドウが閉じるとき、PointWide に入力内容を戻す
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form8_VisibleChanged(object sender, EventArgs e)
		{
			// The handler fires on both show and hide; only hiding writes the fields back.
			if (Visible) return;

			// write
			PointWide = "";
			for (int i = 0; i < 18; i++) {
				// A comma follows each field except the last, giving exactly 17 commas for 18
				// fields.
				PointWide += TB[i].Text + (i < 17 ? "," : "");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private static void SetupPointBox(TextBox box, string name, int x, int y, int tabIndex)
		{
			box.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			box.Location = new Point(x, y);
			box.Margin = new Padding(3, 3, 3, 1);
			box.Name = name;
			box.Size = new Size(40, 21);
			box.TabIndex = tabIndex;
			// The constructor replaces this "0" with the matching field from SetPoint.
			box.Text = "0";
			box.TextAlign = HorizontalAlignment.Center;
		}

		private static void SetupRankLabel(Label label, string name, string text, int x, int y, int width)
		{
			label.AutoSize = true;
			label.Location = new Point(x, y);
			label.Margin = new Padding(3, 0, 1, 0);
			label.Name = name;
			label.Size = new Size(width, 12);
			label.TabIndex = 0;
			label.Text = text;
		}

		/// <summary>
		/// Both buttons close the dialog through DialogResult, and Enter and Esc map to them.
		/// ControlBox is off, so the title bar offers no close button.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox();
			this.textBox18 = new TextBox();
			this.textBox12 = new TextBox();
			this.textBox6 = new TextBox();
			this.label19 = new Label();
			this.label13 = new Label();
			this.label7 = new Label();
			this.textBox17 = new TextBox();
			this.textBox11 = new TextBox();
			this.textBox5 = new TextBox();
			this.label18 = new Label();
			this.label12 = new Label();
			this.label6 = new Label();
			this.textBox16 = new TextBox();
			this.textBox10 = new TextBox();
			this.textBox4 = new TextBox();
			this.label17 = new Label();
			this.label11 = new Label();
			this.label5 = new Label();
			this.textBox15 = new TextBox();
			this.textBox9 = new TextBox();
			this.textBox3 = new TextBox();
			this.label16 = new Label();
			this.label10 = new Label();
			this.label4 = new Label();
			this.textBox14 = new TextBox();
			this.textBox8 = new TextBox();
			this.textBox2 = new TextBox();
			this.label15 = new Label();
			this.label9 = new Label();
			this.label3 = new Label();
			this.textBox13 = new TextBox();
			this.label14 = new Label();
			this.textBox7 = new TextBox();
			this.label8 = new Label();
			this.textBox1 = new TextBox();
			this.label2 = new Label();
			this.LogName = new TextBox();
			this.CourseName = new TextBox();
			this.RaceDate = new TextBox();
			this.label1 = new Label();
			this.label20 = new Label();
			this.label21 = new Label();
			this.label22 = new Label();
			this.button1 = new Button();
			this.button2 = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.textBox18);
			this.groupBox1.Controls.Add(this.textBox12);
			this.groupBox1.Controls.Add(this.textBox6);
			this.groupBox1.Controls.Add(this.label19);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.textBox17);
			this.groupBox1.Controls.Add(this.textBox11);
			this.groupBox1.Controls.Add(this.textBox5);
			this.groupBox1.Controls.Add(this.label18);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.textBox16);
			this.groupBox1.Controls.Add(this.textBox10);
			this.groupBox1.Controls.Add(this.textBox4);
			this.groupBox1.Controls.Add(this.label17);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.textBox15);
			this.groupBox1.Controls.Add(this.textBox9);
			this.groupBox1.Controls.Add(this.textBox3);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.textBox14);
			this.groupBox1.Controls.Add(this.textBox8);
			this.groupBox1.Controls.Add(this.textBox2);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.textBox13);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.textBox7);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new Point(12, 86);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new Padding(3, 0, 3, 3);
			this.groupBox1.Size = new Size(380, 145);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			//
			// point boxes
			//
			SetupPointBox(this.textBox18, "textBox18", 332, 115, 17);
			SetupPointBox(this.textBox12, "textBox12", 201, 40, 11);
			SetupPointBox(this.textBox6, "textBox6", 116, 15, 5);
			SetupPointBox(this.textBox17, "textBox17", 332, 90, 16);
			SetupPointBox(this.textBox11, "textBox11", 201, 15, 10);
			SetupPointBox(this.textBox5, "textBox5", 36, 115, 4);
			SetupPointBox(this.textBox16, "textBox16", 313, 15, 15);
			SetupPointBox(this.textBox10, "textBox10", 116, 115, 9);
			SetupPointBox(this.textBox4, "textBox4", 36, 90, 3);
			SetupPointBox(this.textBox15, "textBox15", 201, 115, 14);
			SetupPointBox(this.textBox9, "textBox9", 116, 90, 8);
			SetupPointBox(this.textBox3, "textBox3", 36, 65, 2);
			SetupPointBox(this.textBox14, "textBox14", 201, 90, 13);
			SetupPointBox(this.textBox8, "textBox8", 116, 65, 7);
			SetupPointBox(this.textBox2, "textBox2", 36, 40, 1);
			SetupPointBox(this.textBox13, "textBox13", 201, 65, 12);
			SetupPointBox(this.textBox7, "textBox7", 116, 40, 6);
			SetupPointBox(this.textBox1, "textBox1", 36, 15, 0);
			//
			// rank labels
			//
			SetupRankLabel(this.label19, "label19", "ファステストラップ", 249, 120, 79);
			SetupRankLabel(this.label13, "label13", "12位", 168, 45, 29);
			SetupRankLabel(this.label7, "label7", "6位", 89, 20, 23);
			SetupRankLabel(this.label18, "label18", "予選1位", 281, 95, 47);
			SetupRankLabel(this.label12, "label12", "11位", 168, 20, 29);
			SetupRankLabel(this.label6, "label6", "5位", 9, 120, 23);
			SetupRankLabel(this.label17, "label17", "16位以下", 256, 20, 53);
			SetupRankLabel(this.label11, "label11", "10位", 83, 120, 29);
			SetupRankLabel(this.label5, "label5", "4位", 9, 95, 23);
			SetupRankLabel(this.label16, "label16", "15位", 168, 120, 29);
			SetupRankLabel(this.label10, "label10", "9位", 89, 95, 23);
			SetupRankLabel(this.label4, "label4", "3位", 9, 70, 23);
			SetupRankLabel(this.label15, "label15", "14位", 168, 95, 29);
			SetupRankLabel(this.label9, "label9", "8位", 89, 70, 23);
			SetupRankLabel(this.label3, "label3", "2位", 9, 45, 23);
			SetupRankLabel(this.label14, "label14", "13位", 168, 70, 29);
			SetupRankLabel(this.label8, "label8", "7位", 89, 45, 23);
			SetupRankLabel(this.label2, "label2", "1位", 9, 20, 23);
			//
			// LogName
			//
			this.LogName.Location = new Point(62, 12);
			this.LogName.Margin = new Padding(3, 3, 3, 1);
			this.LogName.Name = "LogName";
			this.LogName.ReadOnly = true;
			this.LogName.Size = new Size(330, 19);
			this.LogName.TabIndex = 2;
			//
			// CourseName
			//
			this.CourseName.Location = new Point(62, 35);
			this.CourseName.Name = "CourseName";
			this.CourseName.ReadOnly = true;
			this.CourseName.Size = new Size(224, 19);
			this.CourseName.TabIndex = 2;
			//
			// RaceDate
			//
			this.RaceDate.Location = new Point(292, 35);
			this.RaceDate.Name = "RaceDate";
			this.RaceDate.ReadOnly = true;
			this.RaceDate.Size = new Size(100, 19);
			this.RaceDate.TabIndex = 2;
			this.RaceDate.TextAlign = HorizontalAlignment.Center;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new Size(35, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "ログ名";
			//
			// label20
			//
			this.label20.AutoSize = true;
			this.label20.Location = new Point(12, 38);
			this.label20.Name = "label20";
			this.label20.Size = new Size(44, 12);
			this.label20.TabIndex = 3;
			this.label20.Text = "コース名";
			//
			// label21
			//
			this.label21.AutoSize = true;
			this.label21.Location = new Point(12, 60);
			this.label21.Margin = new Padding(3, 3, 3, 2);
			this.label21.Name = "label21";
			this.label21.Size = new Size(276, 12);
			this.label21.TabIndex = 3;
			this.label21.Text = "このイベントにのみ適用されるポイントルールを設定します。";
			//
			// label22
			//
			this.label22.AutoSize = true;
			this.label22.Location = new Point(12, 74);
			this.label22.Name = "label22";
			this.label22.Size = new Size(245, 12);
			this.label22.TabIndex = 3;
			this.label22.Text = "それぞれに 0 から 999 までの整数を指定できます。";
			//
			// button1
			//
			this.button1.DialogResult = DialogResult.OK;
			this.button1.Location = new Point(317, 237);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "決定";
			this.button1.UseVisualStyleBackColor = true;
			//
			// button2
			//
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(236, 237);
			this.button2.Name = "button2";
			this.button2.Size = new Size(75, 23);
			this.button2.TabIndex = 4;
			this.button2.Text = "キャンセル";
			this.button2.UseVisualStyleBackColor = true;
			//
			// Form8
			//
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.button2;
			this.ClientSize = new Size(404, 272);
			this.ControlBox = false;
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.RaceDate);
			this.Controls.Add(this.CourseName);
			this.Controls.Add(this.LogName);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "Form8";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "個別ポイントルールの設定";
			this.VisibleChanged += new EventHandler(this.Form8_VisibleChanged);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
