/*
 * Edits which log kinds appear in the system log, with one checkbox per kind. Each choice is
 * stored as 1 or 0 under the SystemLog section of the settings INI file.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NPL.Dao;
using App.Services;

namespace NPL.Popup
{
    /// <summary>
    /// 시스템 로그 항목설정: 하단 시스템 로그에 보일 종류
    /// </summary>
    public class FrmSystemLogSetting : FrmBasePopup
    {
        private static readonly string[] LogKinds = { "좌석", "회원", "상품", "결제", "관리자" };
        private readonly CheckBox[] chkKinds = new CheckBox[LogKinds.Length];

        public FrmSystemLogSetting()
        {
            Text = "시스템로그 항목설정";
            IniFile ini = new IniFile(AppSettings.SettingPath);
            for (int i = 0; i < LogKinds.Length; i++)
            {
                // A missing key reads as "1", so a kind with no saved setting starts checked.
                chkKinds[i] = new CheckBox { Text = LogKinds[i], Location = new Point(16, 16 + i * 26), AutoSize = true, Checked = ini.Read("SystemLog", LogKinds[i], "1") == "1" };
                Controls.Add(chkKinds[i]);
            }
            // The buttons sit below the last row: 24 + 5 × 26 = 154.
            AddOkCancelButtons(24 + LogKinds.Length * 26, () =>
            {
                for (int i = 0; i < LogKinds.Length; i++)
                    ini.Write("SystemLog", LogKinds[i], chkKinds[i].Checked ? "1" : "0");
                return true;
            }, "저장");
        }
    }
}
