using System;
using System.Drawing;
using System.Windows.Forms;
using App.Services;
using NPL.Dao;
using BRALADOR;

namespace NPL.Popup.Auth
{
    /// <summary>
    /// 카드리더기 인증: 단말기 종류와 COM 포트를 정해 설정 파일에 저장한다
    /// </summary>
    public class FrmCardReaderAuth : FrmBasePopup
    {
        public FrmCardReaderAuth(FrmMain mainForm)
        {
            Text = "카드리더기 인증";
            var cboType = new ComboBox { Location = new Point(130, 16), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            cboType.Items.AddRange(new object[] { "없음", "KIS", "KSNET", "NicePay" });
            cboType.SelectedIndex = Math.Max(0, Math.Min(3, AppSettings.getInstance.CardReaderInfo.ReaderType));
            Controls.Add(new Label { Text = "단말기", Location = new Point(16, 19), Size = new Size(110, 20) });
            Controls.Add(cboType);
            TextBox txtPort = AddInputRow("COM 포트", 48, AppSettings.getInstance.CardReaderInfo.ComPort.ToString());
            AddOkCancelButtons(84, () =>
            {
                if (!int.TryParse(txtPort.Text, out int port) || port < 0)
                    return false;
                AppSettings.getInstance.CardReaderInfo.ReaderType = cboType.SelectedIndex;
                AppSettings.getInstance.CardReaderInfo.ComPort = port;
                IniFile ini = new IniFile(AppSettings.SettingPath);
                ini.Write("CardReader", "ReaderType", cboType.SelectedIndex.ToString());
                ini.Write("CardReader", "ComPort", port.ToString());
                return true;
            });
        }
    }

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

    /// <summary>
    /// 카카오페이 사용 설정
    /// </summary>
    public class FrmKakaoPayAuthSetting : FrmBasePopup
    {
        public int UseFlag { get; private set; }

        public FrmKakaoPayAuthSetting(FrmMain mainForm, int useFlag, string businessNo, string terminalNo)
        {
            Text = "카카오페이 설정";
            UseFlag = useFlag;
            Controls.Add(new Label { Text = "사업자번호 : " + businessNo + "\n단말기번호 : " + terminalNo, Location = new Point(16, 16), Size = new Size(314, 36) });
            var chkUse = new CheckBox { Text = "카카오페이 사용", Location = new Point(16, 60), AutoSize = true, Checked = useFlag == 1 };
            Controls.Add(chkUse);
            AddOkCancelButtons(92, () => { UseFlag = chkUse.Checked ? 1 : 0; return true; });
        }
    }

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
                if (txtBusinessNo.Text.Trim() == "" || txtTerminalNo.Text.Trim() == "")
                    return false;
                string response = "";
                bool ok;
                try
                {
                    ok = RenlarenPayGateway.SendRenlarenPayAuth(DateTime.Now.ToString("HHmmss"), txtTerminalNo.Text.Trim(), txtBusinessNo.Text.Trim(), ref response);
                }
                catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                {
                    ok = false;
                    response = "CALLEMEXMsgEncDec 모듈을 찾을 수 없습니다.";
                }
                if (!ok)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox("네이버페이 인증에 실패하였습니다.\n" + response, this, "알림", MessageBoxButtons.OK);
                    return false;
                }
                BusinessNo = txtBusinessNo.Text.Trim();
                TerminalNo = txtTerminalNo.Text.Trim();
                return true;
            });
        }
    }

    /// <summary>
    /// 네이버페이 사용 설정
    /// </summary>
    public class FrmRenlarenPayAuthSetting : FrmBasePopup
    {
        public int UseFlag { get; private set; }

        public FrmRenlarenPayAuthSetting(FrmMain mainForm, int useFlag, string businessNo, string terminalNo)
        {
            Text = "네이버페이 설정";
            UseFlag = useFlag;
            Controls.Add(new Label { Text = "사업자번호 : " + businessNo + "\n단말기번호 : " + terminalNo, Location = new Point(16, 16), Size = new Size(314, 36) });
            var chkUse = new CheckBox { Text = "네이버페이 사용", Location = new Point(16, 60), AutoSize = true, Checked = useFlag == 1 };
            Controls.Add(chkUse);
            AddOkCancelButtons(92, () => { UseFlag = chkUse.Checked ? 1 : 0; return true; });
        }
    }

    /// <summary>
    /// 매장 추가: 다른 매장 서버의 주소와 제품키
    /// </summary>
    public class FrmShopAddAuth : FrmBasePopup
    {
        public FrmMain.ProxyConnectionInfo resProxyConnectionInfo { get; private set; }

        public FrmShopAddAuth(FrmMain mainForm)
        {
            Text = "매장 추가";
            TextBox txtShopName = AddInputRow("매장명", 16);
            TextBox txtProductKey = AddInputRow("제품키", 46);
            TextBox txtServerIp = AddInputRow("서버 주소", 76, "127.0.0.1");
            TextBox txtServerPort = AddInputRow("서버 포트", 106);
            AddOkCancelButtons(142, () =>
            {
                if (txtShopName.Text.Trim() == "" || txtProductKey.Text.Trim() == "" || !int.TryParse(txtServerPort.Text, out int port) || port <= 0)
                    return false;
                resProxyConnectionInfo = new FrmMain.ProxyConnectionInfo
                {
                    Handle = new IntPtr(-1),
                    Type = 1,
                    ShopName = txtShopName.Text.Trim(),
                    ProductKey = txtProductKey.Text.Trim(),
                    ServerIp = txtServerIp.Text.Trim(),
                    ServerPort = port,
                    RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                };
                return true;
            });
        }
    }

    /// <summary>
    /// 피카페이(바코드) 승인: 바코드를 읽혀 서버에 승인을 요청한다. 결과는 부른 창(caption)으로 간다.
    /// </summary>
    public class FrmAlvafenPayApproval : BRALADOR.Popup.FrmCardApproval
    {
        public FrmAlvafenPayApproval(FrmMain mainForm, string caption, int amount)
        {
            Text = "피카페이 승인";
            Controls.Add(new Label { Text = "결제금액 : " + amount.ToString("N0") + "원", Location = new Point(16, 16), Size = new Size(314, 20) });
            TextBox txtBarcode = AddInputRow("바코드", 84);
            AddOkCancelButtons(120, () =>
            {
                if (txtBarcode.Text.Trim() == "")
                    return false;
                mainForm.SendPcStartTimeChange(amount, txtBarcode.Text.Trim(), caption);
                return false;
            }, "승인요청");
        }
    }
}
