/*
 * Base class for the counter's dialogs. It sets a dark fixed-dialog look centred on the owner and
 * closes with Cancel on Escape. It also offers two helpers: one lays out a caption and text-box
 * row, the other adds an OK/Cancel pair that sizes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NPL.Popup
{
    /// <summary>
    /// 카운터 팝업의 바탕: 어두운 화면, 부모 가운데, Esc로 닫기
    /// </summary>
    public class FrmBasePopup : Form
    {
        public FrmBasePopup()
        {
            BackColor = Color.FromArgb(30, 32, 40);
            ForeColor = Color.White;
            Font = new Font(SystemFonts.DefaultFont.FontFamily, 9f);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // KeyPreview lets the form's OnKeyDown see Escape even when a child control has focus.
            KeyPreview = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// 왼쪽 제목과 입력칸 한 줄
        /// </summary>
        protected TextBox AddInputRow(string caption, int top, string value = "")
        {
            Controls.Add(new Label { Text = caption, Location = new Point(16, top + 3), Size = new Size(110, 20) });
            var textBox = new TextBox { Location = new Point(130, top), Size = new Size(200, 21), Text = value ?? "" };
            Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// 오른쪽 아래 확인/취소 버튼 (확인은 onOk가 true일 때만 닫는다)
        /// </summary>
        protected void AddOkCancelButtons(int top, Func<bool> onOk, string okText = "확인")
        {
            var okButton = new Button { Text = okText, Location = new Point(174, top), Size = new Size(75, 28), FlatStyle = FlatStyle.Flat };
            // The Cancel button's DialogResult closes a modal dialog by itself, without any click
            // handler.
            var cancelButton = new Button { Text = "취소", Location = new Point(255, top), Size = new Size(75, 28), FlatStyle = FlatStyle.Flat, DialogResult = DialogResult.Cancel };
            okButton.Click += (s, e) =>
            {
                // onOk decides whether to close; returning false leaves the form open so it can
                // show a message or wait for a server reply.
                if (onOk())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // The client height is the button top plus 44, e.g. 112 gives 156, so this must be the
            // last layout call, made after every row is placed.
            ClientSize = new Size(346, top + 44);
        }
    }
}
