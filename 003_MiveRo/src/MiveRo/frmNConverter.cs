using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace MiveRo
{
public class frmNConverter : Form
  {
    #region 클래스 변수

    private IContainer components;
    /// <summary>
    /// Each form creates its own ClsDBConnect, while the three fields below share the objects
    /// returned by getInstance.
    /// </summary>
    private ClsDBConnect _DBConnect = new ClsDBConnect();
    private ClsMyDBConn _DBConn = ClsMyDBConn.getInstance;
    private ClsCommon _Common = ClsCommon.getInstance;
    private ClsDBFunc _DBFunc = ClsDBFunc.getInstance;

    public string m_sDataBaseName = "";
    public string m_archiveFile = "";
    private SimpleButton simpleButton1;
    #endregion

    #region 생성자

    public frmNConverter()
    {
      InitializeComponent();
    }

    #endregion

    /// <summary>
    /// Checks only the fixed MariaDB 10.11 install path and returns an empty string when that file
    /// is absent, so callers must test for empty before launching it.
    /// </summary>
    private string GetMySqlExe()
    {
      string exeFile = string.Empty;

      // 설치된 디렉토리에서 mysql.exe 파일을 확인한다.
      string sPath64 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
      string sPath86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
      string sFilePath = @"C:\Program Files\MariaDB 10.11\bin\mysql.exe";
      if (File.Exists(sFilePath) == true)
      {
        exeFile = sFilePath;
      }
      return exeFile;
    }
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
      this.SuspendLayout();
      // 
      // frmNConverter
      // 
      this.ClientSize = new System.Drawing.Size(284, 261);
      this.Name = "frmNConverter";
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);

    }

    #endregion
  }
}
