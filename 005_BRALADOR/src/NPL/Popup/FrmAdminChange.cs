/*
 * Lets the operator switch to another admin from a list supplied by the caller. Picking a name and
 * typing a password sends a login request through the main form, and the dialog stays open after
 * sending.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BRALADOR;
using static BRALADOR.Core.Win32Api;

namespace NPL.Popup
{
    /// <summary>
    /// 관리자 변경: 서버가 보낸 관리자 목록에서 골라 비밀번호로 다시 로그인한다
    /// </summary>
    public class FrmAdminChange : FrmBasePopup
    {
        private readonly FrmMain _mainForm;
        private readonly ComboBox cboAdmin;
        private readonly TextBox txtPassword;
        private readonly Label lblMessage;

        public FrmAdminChange(FrmMain mainForm, List<NPL_MESSAGE_LOGIN_ADMIN_LIST> adminList)
        {
            _mainForm = mainForm;
            Text = "관리자 변경";
            Controls.Add(new Label { Text = "관리자", Location = new Point(16, 19), Size = new Size(110, 20) });
            cboAdmin = new ComboBox { Location = new Point(130, 16), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            // A null list gives an empty combo box, after which every OK attempt only shows the
            // input message.
            foreach (var admin in adminList ?? new List<NPL_MESSAGE_LOGIN_ADMIN_LIST>())
                cboAdmin.Items.Add(admin.AdminName);
            if (cboAdmin.Items.Count > 0)
                cboAdmin.SelectedIndex = 0;
            Controls.Add(cboAdmin);
            txtPassword = AddInputRow("비밀번호", 48);
            txtPassword.UseSystemPasswordChar = true;
            lblMessage = new Label { Location = new Point(16, 80), Size = new Size(314, 20), ForeColor = Color.FromArgb(255, 153, 0) };
            Controls.Add(lblMessage);
            // 서버가 로그인을 받아들이면 FrmMain이 이 창을 닫는다
            AddOkCancelButtons(108, () =>
            {
                if (cboAdmin.SelectedIndex < 0 || txtPassword.Text.Trim() == "")
                {
                    lblMessage.Text = "관리자와 비밀번호를 입력해 주세요.";
                    return false;
                }
                // The blank check trims the password, but the password is sent untrimmed.
                // Returning false keeps the OK button from closing the dialog even after the
                // request is sent.
                _mainForm.SendLogin(cboAdmin.SelectedItem.ToString(), txtPassword.Text);
                return false;
            }, "변경");
        }
    }
}
