/*
 * Collects KakaoPay registration numbers in a three-row dialog. The business and terminal numbers
 * are required, and the serial number may be blank. All three are trimmed and published through
 * the read-only properties only when OK succeeds, so a caller reads them after DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Services;
using NPL.Dao;
using BRALADOR;

namespace NPL.Popup.Auth
{
    /// <summary>
    /// 카카오페이 인증번호 요청: 사업자번호, 시리얼번호, 단말기번호
    /// </summary>
    public class FrmKakaoPayAuth : FrmBasePopup
    {
        public string BusinessNo { get; private set; }
        public string SerialNo { get; private set; }
        public string TerminalNo { get; private set; }

        public FrmKakaoPayAuth(FrmMain mainForm)
        {
            Text = "카카오페이 인증";
            TextBox txtBusinessNo = AddInputRow("사업자번호", 16);
            TextBox txtSerialNo = AddInputRow("시리얼번호", 46);
            TextBox txtTerminalNo = AddInputRow("단말기번호", 76);
            AddOkCancelButtons(112, () =>
            {
                if (txtBusinessNo.Text.Trim() == "" || txtTerminalNo.Text.Trim() == "")
                    return false;
                BusinessNo = txtBusinessNo.Text.Trim();
                SerialNo = txtSerialNo.Text.Trim();
                TerminalNo = txtTerminalNo.Text.Trim();
                return true;
            });
        }
    }
}
