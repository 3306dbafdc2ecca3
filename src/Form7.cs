/*
 * Edits a point table held as 18 comma-separated integers, plus one check-box flag, in a fixed
 * dialog with OK and Cancel buttons. The constructor splits the string across the text boxes
 * through the TB array. Whenever a box loses focus, its text is normalised to an integer from 0 to
 * 999. When the form is hidden, the boxes are joined back in TB order into PointWide, and the
 * check box is copied into exretire, where the caller reads them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

namespace RLC3
{
    public class Form7 : Form
   {
        /// <summary>
        /// Comma-separated values in TB order; read in the constructor and rebuilt only when the
        /// form is hidden.
        /// </summary>
        public string PointWide;
        public bool exretire;
        private IContainer components;
        private Label label1;
        private GroupBox groupBox1;
        private TextBox textBox1;
        private Label label2;
        private TextBox textBox6;
        private Label label7;
        private TextBox textBox5;
        private Label label6;
        private TextBox textBox4;
        private Label label5;
        private TextBox textBox3;
        private Label label4;
        private TextBox textBox2;
        private Label label3;
        private TextBox textBox18;
        private TextBox textBox12;
        private Label label19;
        private Label label13;
        private TextBox textBox17;
        private TextBox textBox11;
        private Label label18;
        private Label label12;
        private TextBox textBox16;
        private TextBox textBox10;
        private Label label17;
        private Label label11;
        private TextBox textBox15;
        private TextBox textBox9;
        private Label label16;
        private Label label10;
        private TextBox textBox14;
        private TextBox textBox8;
        private Label label15;
        private Label label9;
        private TextBox textBox13;
        private Label label14;
        private TextBox textBox7;
        private Label label8;
        private CheckBox checkBox1;
        private Button button1;
        private Button button2;
        /// <summary>
        /// Maps string position to box: index 0 is textBox17, 1 to 16 are textBox1 to textBox16,
        /// and 17 is textBox18, so string order differs from control numbering.
        /// </summary>
        private TextBox[] TB;
        private Label label20;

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
            label1 = new Label();
            groupBox1 = new GroupBox();
            textBox18 = new TextBox();
            textBox12 = new TextBox();
            textBox6 = new TextBox();
            label19 = new Label();
            label13 = new Label();
            label7 = new Label();
            textBox17 = new TextBox();
            textBox11 = new TextBox();
            textBox5 = new TextBox();
            label18 = new Label();
            label12 = new Label();
            label6 = new Label();
            textBox16 = new TextBox();
            textBox10 = new TextBox();
            textBox4 = new TextBox();
            label17 = new Label();
            label11 = new Label();
            label5 = new Label();
            textBox15 = new TextBox();
            textBox9 = new TextBox();
            textBox3 = new TextBox();
            label16 = new Label();
            label10 = new Label();
            label4 = new Label();
            textBox14 = new TextBox();
            textBox8 = new TextBox();
            textBox2 = new TextBox();
            label15 = new Label();
            label9 = new Label();
            label3 = new Label();
            textBox13 = new TextBox();
            label14 = new Label();
            textBox7 = new TextBox();
            label8 = new Label();
            textBox1 = new TextBox();
            label2 = new Label();
            checkBox1 = new CheckBox();
            button1 = new Button();
            button2 = new Button();
            label20 = new Label();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 9);
            label1.Margin = new Padding(3, 0, 3, 2);
            label1.Name = "label1";
            label1.Size = new Size(259, 12);
            label1.TabIndex = 0;
            label1.Text = "ここでシリーズの基本的なポイントルールを設定します。";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(textBox18);
            groupBox1.Controls.Add(textBox12);
            groupBox1.Controls.Add(textBox6);
            groupBox1.Controls.Add(label19);
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(textBox17);
            groupBox1.Controls.Add(textBox11);
            groupBox1.Controls.Add(textBox5);
            groupBox1.Controls.Add(label18);
            groupBox1.Controls.Add(label12);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(textBox16);
            groupBox1.Controls.Add(textBox10);
            groupBox1.Controls.Add(textBox4);
            groupBox1.Controls.Add(label17);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(textBox15);
            groupBox1.Controls.Add(textBox9);
            groupBox1.Controls.Add(textBox3);
            groupBox1.Controls.Add(label16);
            groupBox1.Controls.Add(label10);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(textBox14);
            groupBox1.Controls.Add(textBox8);
            groupBox1.Controls.Add(textBox2);
            groupBox1.Controls.Add(label15);
            groupBox1.Controls.Add(label9);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(textBox13);
            groupBox1.Controls.Add(label14);
            groupBox1.Controls.Add(textBox7);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(textBox1);
            groupBox1.Controls.Add(label2);
            groupBox1.Location = new Point(12, 38);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(3, 0, 3, 3);
            groupBox1.Size = new Size(380, 145);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // textBox18
            // 
            textBox18.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox18.Location = new Point(332, 115);
            textBox18.Margin = new Padding(3, 3, 3, 1);
            textBox18.Name = "textBox18";
            textBox18.Size = new Size(40, 21);
            textBox18.TabIndex = 17;
            textBox18.Text = "0";
            textBox18.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox12
            // 
            textBox12.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox12.Location = new Point(201, 40);
            textBox12.Margin = new Padding(3, 3, 3, 1);
            textBox12.Name = "textBox12";
            textBox12.Size = new Size(40, 21);
            textBox12.TabIndex = 11;
            textBox12.Text = "0";
            textBox12.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox6
            // 
            textBox6.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox6.Location = new Point(116, 15);
            textBox6.Margin = new Padding(3, 3, 3, 1);
            textBox6.Name = "textBox6";
            textBox6.Size = new Size(40, 21);
            textBox6.TabIndex = 5;
            textBox6.Text = "0";
            textBox6.TextAlign = HorizontalAlignment.Center;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(249, 120);
            label19.Margin = new Padding(3, 0, 1, 0);
            label19.Name = "label19";
            label19.Size = new Size(79, 12);
            label19.TabIndex = 0;
            label19.Text = "ファステストラップ";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(168, 45);
            label13.Margin = new Padding(3, 0, 1, 0);
            label13.Name = "label13";
            label13.Size = new Size(29, 12);
            label13.TabIndex = 0;
            label13.Text = "12位";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(89, 20);
            label7.Margin = new Padding(3, 0, 1, 0);
            label7.Name = "label7";
            label7.Size = new Size(23, 12);
            label7.TabIndex = 0;
            label7.Text = "6位";
            // 
            // textBox17
            // 
            textBox17.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox17.Location = new Point(332, 90);
            textBox17.Margin = new Padding(3, 3, 3, 1);
            textBox17.Name = "textBox17";
            textBox17.Size = new Size(40, 21);
            textBox17.TabIndex = 16;
            textBox17.Text = "0";
            textBox17.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox11
            // 
            textBox11.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox11.Location = new Point(201, 15);
            textBox11.Margin = new Padding(3, 3, 3, 1);
            textBox11.Name = "textBox11";
            textBox11.Size = new Size(40, 21);
            textBox11.TabIndex = 10;
            textBox11.Text = "0";
            textBox11.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox5
            // 
            textBox5.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox5.Location = new Point(36, 115);
            textBox5.Margin = new Padding(3, 3, 3, 1);
            textBox5.Name = "textBox5";
            textBox5.Size = new Size(40, 21);
            textBox5.TabIndex = 4;
            textBox5.Text = "0";
            textBox5.TextAlign = HorizontalAlignment.Center;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(281, 95);
            label18.Margin = new Padding(3, 0, 1, 0);
            label18.Name = "label18";
            label18.Size = new Size(47, 12);
            label18.TabIndex = 0;
            label18.Text = "予選1位";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(168, 20);
            label12.Margin = new Padding(3, 0, 1, 0);
            label12.Name = "label12";
            label12.Size = new Size(29, 12);
            label12.TabIndex = 0;
            label12.Text = "11位";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(9, 120);
            label6.Margin = new Padding(3, 0, 1, 0);
            label6.Name = "label6";
            label6.Size = new Size(23, 12);
            label6.TabIndex = 0;
            label6.Text = "5位";
            // 
            // textBox16
            // 
            textBox16.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox16.Location = new Point(313, 15);
            textBox16.Margin = new Padding(3, 3, 3, 1);
            textBox16.Name = "textBox16";
            textBox16.Size = new Size(40, 21);
            textBox16.TabIndex = 15;
            textBox16.Text = "0";
            textBox16.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox10
            // 
            textBox10.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox10.Location = new Point(116, 115);
            textBox10.Margin = new Padding(3, 3, 3, 1);
            textBox10.Name = "textBox10";
            textBox10.Size = new Size(40, 21);
            textBox10.TabIndex = 9;
            textBox10.Text = "0";
            textBox10.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox4
            // 
            textBox4.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox4.Location = new Point(36, 90);
            textBox4.Margin = new Padding(3, 3, 3, 1);
            textBox4.Name = "textBox4";
            textBox4.Size = new Size(40, 21);
            textBox4.TabIndex = 3;
            textBox4.Text = "0";
            textBox4.TextAlign = HorizontalAlignment.Center;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(256, 20);
            label17.Margin = new Padding(3, 0, 1, 0);
            label17.Name = "label17";
            label17.Size = new Size(53, 12);
            label17.TabIndex = 0;
            label17.Text = "16位以下";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(83, 120);
            label11.Margin = new Padding(3, 0, 1, 0);
            label11.Name = "label11";
            label11.Size = new Size(29, 12);
            label11.TabIndex = 0;
            label11.Text = "10位";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(9, 95);
            label5.Margin = new Padding(3, 0, 1, 0);
            label5.Name = "label5";
            label5.Size = new Size(23, 12);
            label5.TabIndex = 0;
            label5.Text = "4位";
            // 
            // textBox15
            // 
            textBox15.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox15.Location = new Point(201, 115);
            textBox15.Margin = new Padding(3, 3, 3, 1);
            textBox15.Name = "textBox15";
            textBox15.Size = new Size(40, 21);
            textBox15.TabIndex = 14;
            textBox15.Text = "0";
            textBox15.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox9
            // 
            textBox9.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox9.Location = new Point(116, 90);
            textBox9.Margin = new Padding(3, 3, 3, 1);
            textBox9.Name = "textBox9";
            textBox9.Size = new Size(40, 21);
            textBox9.TabIndex = 8;
            textBox9.Text = "0";
            textBox9.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox3
            // 
            textBox3.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox3.Location = new Point(36, 65);
            textBox3.Margin = new Padding(3, 3, 3, 1);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(40, 21);
            textBox3.TabIndex = 2;
            textBox3.Text = "0";
            textBox3.TextAlign = HorizontalAlignment.Center;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(168, 120);
            label16.Margin = new Padding(3, 0, 1, 0);
            label16.Name = "label16";
            label16.Size = new Size(29, 12);
            label16.TabIndex = 0;
            label16.Text = "15位";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(89, 95);
            label10.Margin = new Padding(3, 0, 1, 0);
            label10.Name = "label10";
            label10.Size = new Size(23, 12);
            label10.TabIndex = 0;
            label10.Text = "9位";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(9, 70);
            label4.Margin = new Padding(3, 0, 1, 0);
            label4.Name = "label4";
            label4.Size = new Size(23, 12);
            label4.TabIndex = 0;
            label4.Text = "3位";
            // 
            // textBox14
            // 
            textBox14.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox14.Location = new Point(201, 90);
            textBox14.Margin = new Padding(3, 3, 3, 1);
            textBox14.Name = "textBox14";
            textBox14.Size = new Size(40, 21);
            textBox14.TabIndex = 13;
            textBox14.Text = "0";
            textBox14.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox8
            // 
            textBox8.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox8.Location = new Point(116, 65);
            textBox8.Margin = new Padding(3, 3, 3, 1);
            textBox8.Name = "textBox8";
            textBox8.Size = new Size(40, 21);
            textBox8.TabIndex = 7;
            textBox8.Text = "0";
            textBox8.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox2
            // 
            textBox2.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox2.Location = new Point(36, 40);
            textBox2.Margin = new Padding(3, 3, 3, 1);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(40, 21);
            textBox2.TabIndex = 1;
            textBox2.Text = "0";
            textBox2.TextAlign = HorizontalAlignment.Center;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(168, 95);
            label15.Margin = new Padding(3, 0, 1, 0);
            label15.Name = "label15";
            label15.Size = new Size(29, 12);
            label15.TabIndex = 0;
            label15.Text = "14位";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(89, 70);
            label9.Margin = new Padding(3, 0, 1, 0);
            label9.Name = "label9";
            label9.Size = new Size(23, 12);
            label9.TabIndex = 0;
            label9.Text = "8位";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(9, 45);
            label3.Margin = new Padding(3, 0, 1, 0);
            label3.Name = "label3";
            label3.Size = new Size(23, 12);
            label3.TabIndex = 0;
            label3.Text = "2位";
            // 
            // textBox13
            // 
            textBox13.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox13.Location = new Point(201, 65);
            textBox13.Margin = new Padding(3, 3, 3, 1);
            textBox13.Name = "textBox13";
            textBox13.Size = new Size(40, 21);
            textBox13.TabIndex = 12;
            textBox13.Text = "0";
            textBox13.TextAlign = HorizontalAlignment.Center;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(168, 70);
            label14.Margin = new Padding(3, 0, 1, 0);
            label14.Name = "label14";
            label14.Size = new Size(29, 12);
            label14.TabIndex = 0;
            label14.Text = "13位";
            // 
            // textBox7
            // 
            textBox7.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox7.Location = new Point(116, 40);
            textBox7.Margin = new Padding(3, 3, 3, 1);
            textBox7.Name = "textBox7";
            textBox7.Size = new Size(40, 21);
            textBox7.TabIndex = 6;
            textBox7.Text = "0";
            textBox7.TextAlign = HorizontalAlignment.Center;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(89, 45);
            label8.Margin = new Padding(3, 0, 1, 0);
            label8.Name = "label8";
            label8.Size = new Size(23, 12);
            label8.TabIndex = 0;
            label8.Text = "7位";
            // 
            // textBox1
            // 
            textBox1.Font = new Font("Arial", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox1.Location = new Point(36, 15);
            textBox1.Margin = new Padding(3, 3, 3, 1);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(40, 21);
            textBox1.TabIndex = 0;
            textBox1.Text = "0";
            textBox1.TextAlign = HorizontalAlignment.Center;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(9, 20);
            label2.Margin = new Padding(3, 0, 1, 0);
            label2.Name = "label2";
            label2.Size = new Size(23, 12);
            label2.TabIndex = 0;
            label2.Text = "1位";
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(12, 189);
            checkBox1.Margin = new Padding(3, 3, 3, 0);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(377, 16);
            checkBox1.TabIndex = 10;
            checkBox1.Text = "リタイヤには１６位以下のポイントを与え、他の人のポイント順位を繰り上げる";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            button1.DialogResult = DialogResult.OK;
            button1.Location = new Point(317, 208);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 20;
            button1.Text = "決定";
            button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            button2.DialogResult = DialogResult.Cancel;
            button2.Location = new Point(236, 208);
            button2.Name = "button2";
            button2.Size = new Size(75, 23);
            button2.TabIndex = 21;
            button2.Text = "キャンセル";
            button2.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(12, 23);
            label20.Name = "label20";
            label20.Size = new Size(245, 12);
            label20.TabIndex = 0;
            label20.Text = "それぞれに 0 から 999 までの整数を指定できます。";
            // 
            // Form7
            // 
            AcceptButton = button1;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = button2;
            ClientSize = new Size(404, 243);
            ControlBox = false;
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(checkBox1);
            Controls.Add(groupBox1);
            Controls.Add(label20);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "Form7";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "基本ポイントルールの設定";
            VisibleChanged += new EventHandler(Form7_VisibleChanged);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        public Form7(string PW, bool ER)
        {
            InitializeComponent();
            PointWide = PW;

            TB = new TextBox[18];
            TB[0] = textBox17;
            TB[1] = textBox1;
            TB[2] = textBox2;
            TB[3] = textBox3;
            TB[4] = textBox4;
            TB[5] = textBox5;
            TB[6] = textBox6;
            TB[7] = textBox7;
            TB[8] = textBox8;
            TB[9] = textBox9;
            TB[10] = textBox10;
            TB[11] = textBox11;
            TB[12] = textBox12;
            TB[13] = textBox13;
            TB[14] = textBox14;
            TB[15] = textBox15;
            TB[16] = textBox16;
            TB[17] = textBox18;
            int i;
            // PW must have at least 18 comma-separated parts or indexing parts throws; extra parts
            // are ignored, and the loaded texts are not checked until a box loses focus.
            string[] parts = PW.Split(',');
            for (i = 0; i < 18; i++) {
                TB[i].Text = parts[i];
                TB[i].LostFocus += new EventHandler(this.inputtextcheck);
            }
            this.exretire = ER;
            this.checkBox1.Checked = ER;
        }
        private void inputtextcheck(object sender, EventArgs e)
        {
            string s = ((TextBox)sender).Text;
            // Strips every non-digit, so "-5" becomes "5" and "1a2" becomes "12"; an empty result
            // counts as 0.
            string c = Regex.Replace(s, @"[^0-9]", "");
            if (c == "")
                c = "0";
            int i;
            // TryParse fails here only when the digits overflow int, e.g. "99999999999", which is
            // then capped at 999.
            if (!int.TryParse(c, out i))
                i = 999;
            if (i < 0)
                i = 0;
            else if (i > 999)
                i = 999;
            // Rewriting drops leading zeros ("007" becomes "7"); the text is left alone when it
            // already matches.
            c = i.ToString("0");
            if (s != c)
                ((TextBox)sender).Text = c;
        }
        private void Form7_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on any hide, so both fields are overwritten whether the dialog closed with OK
            // or Cancel.
            if (!this.Visible) {
                exretire = this.checkBox1.Checked;
                PointWide = "";
                // Adds no trailing comma, giving the same 18-part layout the constructor splits.
                for (int i=0; i<18; i++)
                    PointWide += TB[i].Text + (i<17 ? "," : "");
            }
        }
    }
}
