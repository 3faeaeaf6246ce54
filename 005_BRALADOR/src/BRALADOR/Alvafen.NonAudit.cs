/*
 * Shows a dialog for viewing and editing eight test URL strings kept in TestUrlInfo.ini, in the
 * Settings section under keys TestUrl1 to TestUrl8. On load, each box is filled from its key, and
 * pressing save writes all eight boxes back and then shows a confirmation. Both handlers share one
 * ini file object that is created with the form.
 */
using System;
using System.IO;


using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;


using System.Net.Http;
using System.Management;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using System.Security.Cryptography;

using App.Services;
using NPL.Dao;

namespace BRALADOR
{
    public class FrmURL : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lbTest1;
        private TextBox TxtURL1;
        private TextBox TxtURL2;
        private Label label1;
        private TextBox TxtURL3;
        private Label label2;
        private Button BtnSave;
        private TextBox TxtURL4;
        private Label label3;
        private TextBox TxtURL5;
        private Label label4;
        private TextBox TxtURL6;
        private Label label5;
        private TextBox TxtURL7;
        private Label label6;
        private TextBox TxtURL8;
        private Label label7;

        /// <summary>
        /// Resolving against Application.StartupPath keeps the file beside the executable, whatever
        /// the current working directory is.
        /// </summary>
        private readonly IniFile URLIni = new IniFile(Path.Combine(Application.StartupPath, "TestUrlInfo.ini"));

        public FrmURL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every box is written, empty ones included, so clearing a box stores an empty value
        /// rather than keeping the old one.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            URLIni.Write("Settings", "TestUrl1", TxtURL1.Text);
            URLIni.Write("Settings", "TestUrl2", TxtURL2.Text);
            URLIni.Write("Settings", "TestUrl3", TxtURL3.Text);
            URLIni.Write("Settings", "TestUrl4", TxtURL4.Text);
            URLIni.Write("Settings", "TestUrl5", TxtURL5.Text);
            URLIni.Write("Settings", "TestUrl6", TxtURL6.Text);
            URLIni.Write("Settings", "TestUrl7", TxtURL7.Text);
            URLIni.Write("Settings", "TestUrl8", TxtURL8.Text);

            MessageBox.Show("저장 되었습니다.");
        }

        /// <summary>
        /// Runs through the Load event wired in InitializeComponent, and passes an empty default
        /// for keys that are absent.
        /// </summary>
        private void FrmURL_Load(object sender, EventArgs e)
        {
            TxtURL1.Text = URLIni.Read("Settings", "TestUrl1", "");
            TxtURL2.Text = URLIni.Read("Settings", "TestUrl2", "");
            TxtURL3.Text = URLIni.Read("Settings", "TestUrl3", "");
            TxtURL4.Text = URLIni.Read("Settings", "TestUrl4", "");
            TxtURL5.Text = URLIni.Read("Settings", "TestUrl5", "");
            TxtURL6.Text = URLIni.Read("Settings", "TestUrl6", "");
            TxtURL7.Text = URLIni.Read("Settings", "TestUrl7", "");
            TxtURL8.Text = URLIni.Read("Settings", "TestUrl8", "");
        }

        /// <summary>
        /// Designer components are released only on explicit disposal, not on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this is where the Click and Load handlers get connected.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbTest1 = new Label();
            this.TxtURL1 = new TextBox();
            this.TxtURL2 = new TextBox();
            this.label1 = new Label();
            this.TxtURL3 = new TextBox();
            this.label2 = new Label();
            this.BtnSave = new Button();
            this.TxtURL4 = new TextBox();
            this.label3 = new Label();
            this.TxtURL5 = new TextBox();
            this.label4 = new Label();
            this.TxtURL6 = new TextBox();
            this.label5 = new Label();
            this.TxtURL7 = new TextBox();
            this.label6 = new Label();
            this.TxtURL8 = new TextBox();
            this.label7 = new Label();
            this.SuspendLayout();
            // 
            // lbTest1
            // 
            this.lbTest1.AutoSize = true;
            this.lbTest1.Location = new Point(12, 11);
            this.lbTest1.Name = "lbTest1";
            this.lbTest1.Size = new Size(68, 12);
            this.lbTest1.TabIndex = 0;
            this.lbTest1.Text = "매장 URL : ";
            // 
            // TxtURL1
            // 
            this.TxtURL1.Location = new Point(105, 6);
            this.TxtURL1.Name = "TxtURL1";
            this.TxtURL1.Size = new Size(471, 21);
            this.TxtURL1.TabIndex = 1;
            // 
            // TxtURL2
            // 
            this.TxtURL2.Location = new Point(105, 33);
            this.TxtURL2.Name = "TxtURL2";
            this.TxtURL2.Size = new Size(471, 21);
            this.TxtURL2.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 38);
            this.label1.Name = "label1";
            this.label1.Size = new Size(68, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "회원 URL : ";
            // 
            // TxtURL3
            // 
            this.TxtURL3.Location = new Point(105, 60);
            this.TxtURL3.Name = "TxtURL3";
            this.TxtURL3.Size = new Size(471, 21);
            this.TxtURL3.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 65);
            this.label2.Name = "label2";
            this.label2.Size = new Size(68, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "요금 URL : ";
            // 
            // BtnSave
            // 
            this.BtnSave.Location = new Point(501, 231);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new Size(75, 23);
            this.BtnSave.TabIndex = 6;
            this.BtnSave.Text = "저장";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new EventHandler(this.BtnSave_Click);
            // 
            // TxtURL4
            // 
            this.TxtURL4.Location = new Point(105, 87);
            this.TxtURL4.Name = "TxtURL4";
            this.TxtURL4.Size = new Size(471, 21);
            this.TxtURL4.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 92);
            this.label3.Name = "label3";
            this.label3.Size = new Size(68, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "결제 URL : ";
            // 
            // TxtURL5
            // 
            this.TxtURL5.Location = new Point(105, 114);
            this.TxtURL5.Name = "TxtURL5";
            this.TxtURL5.Size = new Size(471, 21);
            this.TxtURL5.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 119);
            this.label4.Name = "label4";
            this.label4.Size = new Size(68, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "상품 URL : ";
            // 
            // TxtURL6
            // 
            this.TxtURL6.Location = new Point(105, 141);
            this.TxtURL6.Name = "TxtURL6";
            this.TxtURL6.Size = new Size(471, 21);
            this.TxtURL6.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 146);
            this.label5.Name = "label5";
            this.label5.Size = new Size(80, 12);
            this.label5.TabIndex = 11;
            this.label5.Text = "마케팅 URL : ";
            // 
            // TxtURL7
            // 
            this.TxtURL7.Location = new Point(105, 168);
            this.TxtURL7.Name = "TxtURL7";
            this.TxtURL7.Size = new Size(471, 21);
            this.TxtURL7.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 173);
            this.label6.Name = "label6";
            this.label6.Size = new Size(80, 12);
            this.label6.TabIndex = 13;
            this.label6.Text = "보고서 URL : ";
            // 
            // TxtURL8
            // 
            this.TxtURL8.Location = new Point(105, 195);
            this.TxtURL8.Name = "TxtURL8";
            this.TxtURL8.Size = new Size(471, 21);
            this.TxtURL8.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 200);
            this.label7.Name = "label7";
            this.label7.Size = new Size(80, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "더보기 URL : ";
            // 
            // FrmURL
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(590, 285);
            this.Controls.Add(this.TxtURL8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.TxtURL7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.TxtURL6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TxtURL5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TxtURL4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.TxtURL3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TxtURL2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TxtURL1);
            this.Controls.Add(this.lbTest1);
            this.Name = "FrmURL";
            this.Text = "테스트URL";
            this.Load += new EventHandler(this.FrmURL_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
