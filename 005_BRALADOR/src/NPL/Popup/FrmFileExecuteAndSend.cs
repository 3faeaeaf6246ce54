/*
 * Sends a chosen file to a set of seat PCs. The dialog lists the target PC numbers and takes a
 * file path and a download path. On Send it calls the native file-send module, then opens a status
 * window with one waiting row per PC.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BRALADOR;
using BRALADOR.Core;

namespace NPL.Popup
{
    /// <summary>
    /// 프로그램 실행 및 파일전송: 고른 파일을 좌석 PC들의 내려받기 경로로 보낸다 (PMFSLib)
    /// </summary>
    public class FrmFileExecuteAndSend : FrmBasePopup
    {
        private readonly FrmMain _mainForm;
        private readonly List<int> _pcNoList;
        private readonly TextBox txtFile;
        private readonly TextBox txtDownloadPath;

        public FrmFileExecuteAndSend(FrmMain mainForm, string downloadPath, List<int> pcNoList)
        {
            _mainForm = mainForm;
            // A null PC list becomes an empty one, which makes Send refuse.
            _pcNoList = pcNoList ?? new List<int>();
            Text = "프로그램 실행 및 파일전송";
            Controls.Add(new Label { Text = "대상 PC : " + string.Join(", ", _pcNoList), Location = new Point(16, 12), Size = new Size(314, 20) });
            txtFile = AddInputRow("보낼 파일", 40);
            txtDownloadPath = AddInputRow("받을 경로", 70, downloadPath);
            var btnBrowse = new Button { Text = "...", Location = new Point(336, 40), Size = new Size(30, 21) };
            btnBrowse.Click += (s, e) =>
            {
                using (var dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        txtFile.Text = dialog.FileName;
                }
            };
            Controls.Add(btnBrowse);
            AddOkCancelButtons(104, Send, "전송");
        }

        private bool Send()
        {
            if (txtFile.Text == "" || _pcNoList.Count == 0)
                return false;
            try
            {
                Win32Api.OpenSend(0);
                // The request is one pipe-separated string, e.g. file C:\a.exe, path D:\down and
                // PCs 3 and 7 give "C:\a.exe|D:\down|3,7". Any non-zero return is treated as a
                // failure.
                if (Win32Api.StartFileSend(txtFile.Text + "|" + txtDownloadPath.Text + "|" + string.Join(",", _pcNoList)) != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox("파일을 전송하지 못하였습니다.\n" + txtFile.Text, this, "알림", MessageBoxButtons.OK);
                    return false;
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Only a missing library or entry point is caught here; any other exception leaves
                // the handler.
                BRALADOR.Popup.FrmMessageBox.MsgBox("파일전송 모듈(PMFSLib)을 찾을 수 없습니다.", this, "알림", MessageBoxButtons.OK);
                return false;
            }

            // The status window is shown modeless and owned by the main form, so it stays open
            // after this dialog closes on the true return.
            var state = new FrmFileSendState();
            foreach (int pcNo in _pcNoList)
                state.AddPc(pcNo);
            state.Show(_mainForm);
            return true;
        }
    }
}
