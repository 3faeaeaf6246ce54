/*
 * A modal notice with a label sized to its text and buttons right-aligned under it. Callers reach
 * it only through MsgBox, which shows the dialog and disposes it.
 */
using System.Drawing;
using System.Windows.Forms;
using NPL.Popup;

namespace BRALADOR.Popup
{
    /// <summary>
    /// 카운터 알림창
    /// </summary>
    public class FrmMessageBox : FrmBasePopup
    {
        private FrmMessageBox(string message, string caption, MessageBoxButtons buttons)
        {
            Text = caption;
            var label = new Label { Text = message, Location = new Point(16, 16), AutoSize = false, TextAlign = ContentAlignment.MiddleCenter };
            Size textSize = TextRenderer.MeasureText(message, Font);
            // Text size is padded but never below 280×40; text measuring 300 wide gives a 320-wide
            // label.
            label.Size = new Size(System.Math.Max(280, textSize.Width + 20), System.Math.Max(40, textSize.Height + 10));
            Controls.Add(label);

            int top = label.Bottom + 16;
            int right = label.Right;
            // Only YesNo and OKCancel add a second button on the right; every other style shows
            // one OK button.
            if (buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.OKCancel)
            {
                var noButton = new Button { Text = buttons == MessageBoxButtons.YesNo ? "아니오" : "취소", DialogResult = buttons == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.Cancel, Size = new Size(75, 28), Location = new Point(right - 75, top), FlatStyle = FlatStyle.Flat };
                Controls.Add(noButton);
                CancelButton = noButton;
                // 75 for the button plus a 6-pixel gap.
                right -= 81;
            }
            var okButton = new Button { Text = buttons == MessageBoxButtons.YesNo ? "예" : "확인", DialogResult = buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK, Size = new Size(75, 28), Location = new Point(right - 75, top), FlatStyle = FlatStyle.Flat };
            Controls.Add(okButton);
            AcceptButton = okButton;
            // Width follows the label plus a margin; height leaves room for the 28-pixel buttons.
            ClientSize = new Size(label.Right + 16, top + 44);
        }

        public static DialogResult MsgBox(string message, IWin32Window owner = null, string caption = "알림", MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            using (var form = new FrmMessageBox(message ?? "", caption, buttons))
            {
                // Without an owner the box centres on the screen.
                if (owner == null)
                    form.StartPosition = FormStartPosition.CenterScreen;
                // Returns the pressed button's result; using disposes the form once the dialog
                // closes.
                return form.ShowDialog(owner);
            }
        }
    }
}
