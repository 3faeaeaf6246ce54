/*
 * Small borderless window in the bottom-right of the primary screen's working area that shows the
 * latest notification messages. It hides itself five seconds after the last message, or when
 * clicked.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BRALADOR;

namespace NPL.Popup
{
    /// <summary>
    /// 화면 오른쪽 아래에 잠시 뜨는 알림 (최근 5개)
    /// </summary>
    public class FrmTrayNotification : Form
    {
        public class TRAY_NOTIFICATION
        {
            public int Type;
            public string Message;
        }

        private const int MaxMessages = 5;
        private readonly FrmMain _mainForm;
        /// <summary>
        /// Holds at most MaxMessages entries and drops the oldest first.
        /// </summary>
        private readonly Queue<TRAY_NOTIFICATION> _messages = new Queue<TRAY_NOTIFICATION>();
        private readonly Label lblMessages;
        private readonly Timer _hideTimer = new Timer { Interval = 5000 };

        public FrmTrayNotification(FrmMain mainForm)
        {
            _mainForm = mainForm;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(30, 32, 40);
            ForeColor = Color.White;
            Size = new Size(320, 120);
            lblMessages = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };
            lblMessages.Click += (s, e) => Hide();
            Controls.Add(lblMessages);
            _hideTimer.Tick += (s, e) => { _hideTimer.Stop(); Hide(); };
        }

        public void AddMessage(TRAY_NOTIFICATION message)
        {
            _messages.Enqueue(message);
            // With five messages queued, a sixth evicts the first, so the label shows messages two
            // to six.
            while (_messages.Count > MaxMessages)
                _messages.Dequeue();
            lblMessages.Text = string.Join("\n", System.Linq.Enumerable.Select(_messages, m => m.Message));

            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The window is repositioned on each message, 10 pixels from the right and bottom
            // edges of the working area.
            Location = new Point(area.Right - Width - 10, area.Bottom - Height - 10);
            if (!Visible)
                Show(_mainForm);
            // Stopping and then starting restarts the 5000 ms countdown from this message.
            _hideTimer.Stop();
            _hideTimer.Start();
        }
    }
}
