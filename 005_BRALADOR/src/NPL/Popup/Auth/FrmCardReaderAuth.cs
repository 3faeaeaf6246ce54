/*
 * Lets the user choose a reader type and COM port. OK applies them to the in-memory settings and
 * writes both under the "CardReader" section of the settings file.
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
    /// 카드리더기 인증: 단말기 종류와 COM 포트를 정해 설정 파일에 저장한다
    /// </summary>
    public class FrmCardReaderAuth : FrmBasePopup
    {
        public FrmCardReaderAuth(FrmMain mainForm)
        {
            Text = "카드리더기 인증";
            var cboType = new ComboBox { Location = new Point(130, 16), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            cboType.Items.AddRange(new object[] { "없음", "KIS", "KSNET", "NicePay" });
            // The stored type is clamped to the combo's 0–3 range: 5 shows as 3 and -1 as 0.
            cboType.SelectedIndex = Math.Max(0, Math.Min(3, AppSettings.getInstance.CardReaderInfo.ReaderType));
            Controls.Add(new Label { Text = "단말기", Location = new Point(16, 19), Size = new Size(110, 20) });
            Controls.Add(cboType);
            TextBox txtPort = AddInputRow("COM 포트", 48, AppSettings.getInstance.CardReaderInfo.ComPort.ToString());
            AddOkCancelButtons(84, () =>
            {
                // A non-numeric or negative port rejects OK and saves nothing.
                if (!int.TryParse(txtPort.Text, out int port) || port < 0)
                    return false;
                // The combo index is saved as the type, so the order of the items is the stored
                // meaning.
                AppSettings.getInstance.CardReaderInfo.ReaderType = cboType.SelectedIndex;
                AppSettings.getInstance.CardReaderInfo.ComPort = port;
                // Each Write rereads and rewrites the whole file.
                IniFile ini = new IniFile(AppSettings.SettingPath);
                ini.Write("CardReader", "ReaderType", cboType.SelectedIndex.ToString());
                ini.Write("CardReader", "ComPort", port.ToString());
                return true;
            });
        }
    }
}
