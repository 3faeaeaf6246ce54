/*
 * Shows a read-only, timestamped message log that any thread can append to. AppendLog marshals
 * calls onto the UI thread and empties the box once it grows past a line limit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRALADOR.Class;
using NPL.Popup;

namespace BRALADOR.Popup
{
    /// <summary>
    /// 개발자 로그: 서버/웹과 주고받는 메시지
    /// </summary>
    public class FrmDeveloperLog : FrmBasePopup
    {
        /// <summary>
        /// Once the box holds more than this many lines, it is cleared entirely rather than
        /// trimmed.
        /// </summary>
        private const int MaxLines = 2000;
        private readonly TextBox txtLog;

        public FrmDeveloperLog()
        {
            Text = "개발자 로그";
            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new Size(800, 500);
            txtLog = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = Color.Black, ForeColor = Color.LightGreen };
            txtLog.PreviewKeyDown += ClassHelp.textBox_PreviewKeyDown;
            Controls.Add(txtLog);
        }

        public void AppendLog(string message)
        {
            // Appends after the form is disposed are dropped.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // BeginInvoke queues the call without blocking the calling thread, then the method
                // reruns on the UI thread.
                BeginInvoke(new Action(() => AppendLog(message)));
                return;
            }
            // At 2001 lines the box is emptied, and the next message starts a fresh log.
            if (txtLog.Lines.Length > MaxLines)
                txtLog.Clear();
            txtLog.AppendText(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message + Environment.NewLine);
        }
    }
}
