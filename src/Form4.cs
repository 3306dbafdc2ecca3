/*
 * Fixed dialog that shows a read-only course ID in textBox1 and takes a name in textBox2; button1
 * returns OK and button2 returns Yes, so the caller can tell the two choices apart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RLC3
{
	// コース名の設定：textBox1 にログのコースID、textBox2 に使う名前
	public class Form4 : Form
	{
		private System.ComponentModel.IContainer components;
		public TextBox textBox1;
		public TextBox textBox2;
		private Label label1;
		private Label label2;
		private Label label3;
		private Button button1;
		private Button button2;

		public Form4()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.textBox1 = new TextBox();
			this.textBox2 = new TextBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.button1 = new Button();
			this.button2 = new Button();
			this.SuspendLayout();
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new Size(300, 12);
			this.label3.TabIndex = 0;
			this.label3.Text = "コース名リストに無いコースです。表示するコース名を入力してください。";
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 36);
			this.label1.Name = "label1";
			this.label1.Size = new Size(44, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "コースID";
			//
			// textBox1
			//
			this.textBox1.Location = new Point(74, 33);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new Size(318, 19);
			this.textBox1.TabIndex = 3;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 61);
			this.label2.Name = "label2";
			this.label2.Size = new Size(44, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "コース名";
			//
			// textBox2
			//
			this.textBox2.Location = new Point(74, 58);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new Size(318, 19);
			this.textBox2.TabIndex = 0;
			//
			// button1
			//
			this.button1.DialogResult = DialogResult.OK;
			this.button1.Location = new Point(236, 88);
			this.button1.Name = "button1";
			this.button1.Size = new Size(156, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "リストに登録して使う";
			this.button1.UseVisualStyleBackColor = true;
			//
			// button2
			//
			this.button2.DialogResult = DialogResult.Yes;
			this.button2.Location = new Point(74, 88);
			this.button2.Name = "button2";
			this.button2.Size = new Size(156, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "今回のみ使う";
			this.button2.UseVisualStyleBackColor = true;
			//
			// Form4
			//
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(404, 123);
			this.ControlBox = false;
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "Form4";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "コース名の設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
