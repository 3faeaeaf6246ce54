using System;
using System.Drawing;
using System.Windows.Forms;
using App.Services;
using NPL.Dao;
using BRALADOR;

namespace NPL.Popup.Auth
{
    /// <summary>
    /// 네이버페이 인증: 사업자번호와 단말기번호로 VAN 서버에 인증을 요청한다
    /// </summary>
    public class FrmRenlarenPayAuth : FrmBasePopup
    {
        public string BusinessNo { get; private set; }
        public string TerminalNo { get; private set; }

        public FrmRenlarenPayAuth(FrmMain mainForm)
        {
            Text = "네이버페이 인증";
            TextBox txtBusinessNo = AddInputRow("사업자번호", 16);
            TextBox txtTerminalNo = AddInputRow("단말기번호", 46);
            AddOkCancelButtons(82, () =>
            {
                // A blank field, including whitespace only, returns false without calling the VAN
                // or showing a message.
                if (txtBusinessNo.Text.Trim() == "" || txtTerminalNo.Text.Trim() == "")
                    return false;
                string response = "";
                bool ok;
                try
                {
                    // The first argument is the current time as HHmmss, so 14:05:09 becomes
                    // "140509".
                    ok = RenlarenPayGateway.SendRenlarenPayAuth(DateTime.Now.ToString("HHmmss"), txtTerminalNo.Text.Trim(), txtBusinessNo.Text.Trim(), ref response);
                }
                catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                {
                    ok = false;
                    response = "CALLEMEXMsgEncDec 모듈을 찾을 수 없습니다.";
                }
                // VAN 응답은 결제취소와 같은 전문: 세 번째 필드가 응답코드("00" 승인), 13·14번째가 메시지
                string[] vomData = response.Split('\u001C');
                // A call that reports success still fails unless the third field is exactly "00".
                // With fewer than 14 fields, the raw response is shown as it came.
                if (ok && (vomData.Length < 3 || vomData[2] != "00"))
                {
                    ok = false;
                    if (vomData.Length >= 14)
                        response = vomData[12] + "\n" + vomData[13];
                }
                if (!ok)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox("네이버페이 인증에 실패하였습니다.\n" + response, this, "알림", MessageBoxButtons.OK);
                    return false;
                }
                // BusinessNo and TerminalNo are set only after the VAN has approved.
                BusinessNo = txtBusinessNo.Text.Trim();
                TerminalNo = txtTerminalNo.Text.Trim();
                return true;
            });
        }
    }
}
