/*
 * Runs a database conversion in a borderless, topmost progress window as soon as it appears. The
 * caller sets the shop number and time-money fields. The Shown handler copies those fields into a
 * ClsConvert, runs ConvertStart on the UI thread, keeps any failure message in m_sMsg and closes
 * the form. WriteProcessCaption moves the bar and sets the hidden label, whose text the bar shows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace MiveRo
{
  public class FrmConvertProcess : Form
	{
    /// <summary>
    /// Must be set before the form is shown, because the Shown handler copies it into the
    /// converter.
    /// </summary>
    public int m_nShopNo;
    public int m_nTimeMoney;
    /// <summary>
    /// Stays empty when the conversion succeeds, so the caller can read it after the form closes.
    /// </summary>
    public string m_sMsg = "";

    private IContainer components;
    private ProgressBarControl PBar;
    private LabelControl lblTitle;
    private ClsCommon m_oCommon = new ClsCommon();
    private System.IO.FileSystemWatcher fileSystemWatcher1;

    public FrmConvertProcess()
    {
      InitializeComponent();
    }

    private void FrmConvertProcess_Load(object sender, EventArgs e)
    {
      PBar.EditValue = true;
      PBar.Properties.ShowTitle = true;
      PBar.Position = 0;
      PBar.Properties.Maximum = 100;  
    }

    private void FrmConvertProcess_Shown(object sender, EventArgs e)
    {
      ClsConvert clsConvert = new ClsConvert();
      clsConvert.m_nShopNo = this.m_nShopNo;
      clsConvert.m_nTimeMoney = this.m_nTimeMoney;
      string sMsg = "";
      this.Cursor = Cursors.WaitCursor;
      WriteProcessCaption("DB 변환 시작!", 0);
      // The conversion runs synchronously on the UI thread, so the form stays blocked until
      // ConvertStart returns.
      if (clsConvert.ConvertStart(ref sMsg) == false)
      {
        this.m_sMsg = sMsg;
      }
      this.Cursor = Cursors.Hand;
      this.Close();
    }

    /// <summary>
    /// 프로그래스 정보 Caption
    /// </summary>
    /// <param name="sCaption">프로그래스 바 이름</param>
    /// <param name="nPercent">프로그래스 바 퍼센트 (0~100)</param>
    public void WriteProcessCaption(string sCaption, int nPercent)
    {
      try
      {
        if (PBar.InvokeRequired)
        {
          WriteProcessCaptionCallback x = new WriteProcessCaptionCallback(WriteProcessCaption);
          // Invoke blocks until the UI thread reruns this method with the same arguments.
          this.Invoke(x, new object[] { sCaption, nPercent });
        }
        else
        {
          lblTitle.Text = sCaption;
          PBar.Position = nPercent;
          PBar.EditValue = sCaption;
          PBar.Refresh();
        }
      }
      catch
      {
      }
    }

    private void PBar_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
    {
      // Shows the caption rather than a percentage as the bar's text.
      e.DisplayText = lblTitle.Text;
    }
    private delegate void WriteProcessCaptionCallback(string sCaption, int nPercent);

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.PBar = new DevExpress.XtraEditors.ProgressBarControl();
      this.lblTitle = new DevExpress.XtraEditors.LabelControl();
      this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
      ((System.ComponentModel.ISupportInitialize)(this.PBar.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
      this.SuspendLayout();
      // 
      // PBar
      // 
      this.PBar.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PBar.Location = new System.Drawing.Point(0, 0);
      this.PBar.Name = "PBar";
      this.PBar.Properties.Appearance.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.PBar.Properties.Appearance.BorderColor = System.Drawing.Color.White;
      this.PBar.Properties.Appearance.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.PBar.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
      this.PBar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.PBar.Properties.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.Value;
      this.PBar.Properties.ShowTitle = true;
      this.PBar.ShowProgressInTaskBar = true;
      this.PBar.Size = new System.Drawing.Size(482, 30);
      this.PBar.TabIndex = 2;
      this.PBar.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.PBar_CustomDisplayText);
      // 
      // lblTitle
      // 
      this.lblTitle.Location = new System.Drawing.Point(0, 0);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new System.Drawing.Size(70, 14);
      this.lblTitle.TabIndex = 3;
      this.lblTitle.Text = "labelControl1";
      this.lblTitle.Visible = false;
      // 
      // fileSystemWatcher1
      // 
      this.fileSystemWatcher1.EnableRaisingEvents = true;
      this.fileSystemWatcher1.SynchronizingObject = this;
      // 
      // FrmConvertProcess
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(482, 30);
      this.Controls.Add(this.lblTitle);
      this.Controls.Add(this.PBar);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "FrmConvertProcess";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "NPL DB 변환";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.FrmConvertProcess_Load);
      this.Shown += new System.EventHandler(this.FrmConvertProcess_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.PBar.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
