/*
 * Shows the stored business and terminal numbers as read-only text and lets the user turn KakaoPay
 * use on or off; on cancel, UseFlag keeps the value that was passed in.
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
            // Any incoming flag other than 1 starts unchecked, so pressing OK turns, for example,
            // a 2 into 0.
            AddOkCancelButtons(92, () => { UseFlag = chkUse.Checked ? 1 : 0; return true; });
        }
    }
}
