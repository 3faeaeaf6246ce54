/*
 * Edits six seat zones and which of them this counter handles. The form is filled from the given
 * zone list, padding missing entries with default names, and from the local zone info. Save
 * validates every zone in use, then publishes the zone list and a new local zone info through the
 * public properties, which the caller reads after DialogResult.OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Services;
using static BRALADOR.Core.Win32Api;

namespace NPL.Popup
{
    /// <summary>
    /// 구역 설정: 6개 구역의 이름, 좌석 범위, 사용 여부와 이 카운터가 맡는 구역
    /// </summary>
    public class FrmZoneSetting : FrmBasePopup
    {
        private const int ZoneCount = 6;
        private readonly TextBox[] txtName = new TextBox[ZoneCount];
        private readonly NumericUpDown[] numStart = new NumericUpDown[ZoneCount];
        private readonly NumericUpDown[] numEnd = new NumericUpDown[ZoneCount];
        private readonly CheckBox[] chkUse = new CheckBox[ZoneCount];
        private readonly CheckBox[] chkGoods = new CheckBox[ZoneCount];
        private readonly CheckBox chkAllZone;
        private readonly Label lblMessage;

        /// <summary>
        /// Replaced by a new object on a successful save, so a reference taken before the dialog
        /// opened is not updated.
        /// </summary>
        public LOCAL_ZONE_INFO SaveLocalZoneInfo { get; set; }

        // 저장을 누르면 채워진다 (닫기만 하면 비어 있다)
        public List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> SaveZoneInfoList { get; } = new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO>();

        /// <summary>
        /// With no server list, every zone starts from the default entry built in the main
        /// constructor.
        /// </summary>
        public FrmZoneSetting(LOCAL_ZONE_INFO localZoneInfo) : this(new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO>(), localZoneInfo)
        {
        }

        public FrmZoneSetting(List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> zoneInfoList, LOCAL_ZONE_INFO localZoneInfo)
        {
            Text = "구역 설정";
            // A null local info is replaced by a new default one.
            SaveLocalZoneInfo = localZoneInfo ?? new LOCAL_ZONE_INFO();
            string[] headers = { "구역명", "시작PC", "끝PC", "사용", "담당" };
            int[] lefts = { 16, 180, 260, 340, 390 };
            for (int c = 0; c < headers.Length; c++)
                Controls.Add(new Label { Text = headers[c], Location = new Point(lefts[c], 12), AutoSize = true });

            for (int i = 0; i < ZoneCount; i++)
            {
                // Lists shorter than six are padded, e.g. two entries give zones 3 to 6 named 구역3
                // to 구역6; entries beyond the sixth are ignored.
                var zone = i < zoneInfoList.Count ? zoneInfoList[i] : new NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO { ZoneNo = i + 1, ZoneName = "구역" + (i + 1) };
                int top = 36 + i * 30;
                txtName[i] = new TextBox { Location = new Point(16, top), Size = new Size(150, 21), Text = zone.ZoneName };
                // The initializer sets Maximum before Value, and the incoming number must still
                // lie between 0 and 9999 or NumericUpDown throws.
                numStart[i] = new NumericUpDown { Location = new Point(180, top), Size = new Size(70, 21), Maximum = 9999, Value = zone.StartPcNo };
                numEnd[i] = new NumericUpDown { Location = new Point(260, top), Size = new Size(70, 21), Maximum = 9999, Value = zone.EndPcNo };
                chkUse[i] = new CheckBox { Location = new Point(345, top), Size = new Size(20, 20), Checked = zone.IsUse == 1 };
                chkGoods[i] = new CheckBox { Location = new Point(395, top), Size = new Size(20, 20), Checked = SaveLocalZoneInfo.GoodsZone[i] == 1 };
                Controls.AddRange(new Control[] { txtName[i], numStart[i], numEnd[i], chkUse[i], chkGoods[i] });
            }
            // ZoneType 0 means all zones and shows as the all-zone box checked.
            chkAllZone = new CheckBox { Text = "모든 구역 담당", Location = new Point(16, 36 + ZoneCount * 30), AutoSize = true, Checked = SaveLocalZoneInfo.ZoneType == 0 };
            Controls.Add(chkAllZone);
            lblMessage = new Label { Location = new Point(16, 64 + ZoneCount * 30), Size = new Size(420, 20), ForeColor = Color.FromArgb(255, 153, 0) };
            Controls.Add(lblMessage);

            var btnSave = new Button { Text = "저장", Location = new Point(280, 92 + ZoneCount * 30), Size = new Size(75, 28), FlatStyle = FlatStyle.Flat };
            var btnClose = new Button { Text = "닫기", Location = new Point(361, 92 + ZoneCount * 30), Size = new Size(75, 28), FlatStyle = FlatStyle.Flat, DialogResult = DialogResult.Cancel };
            // This form builds its own buttons instead of using the base OK helper; when Save
            // returns false the form stays open with the reason in lblMessage.
            btnSave.Click += (s, e) => { if (Save()) { DialogResult = DialogResult.OK; Close(); } };
            Controls.Add(btnSave);
            Controls.Add(btnClose);
            // The height grows with ZoneCount: 132 + 6 × 30 = 312.
            ClientSize = new Size(452, 132 + ZoneCount * 30);
        }

        /// <summary>
        /// 사용하는 구역은 이름이 있고 시작 &lt;= 끝이며 다른 사용 구역과 겹치지 않아야 한다
        /// </summary>
        private bool Save()
        {
            var zones = new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO>();
            for (int i = 0; i < ZoneCount; i++)
            {
                // Every zone is rebuilt from the controls whether used or not, so a successful
                // save always yields six entries numbered 1 to 6.
                var zone = new NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO { ZoneNo = i + 1, ZoneName = txtName[i].Text.Trim(), IsUse = chkUse[i].Checked ? 1 : 0, StartPcNo = (int)numStart[i].Value, EndPcNo = (int)numEnd[i].Value };
                if (zone.IsUse == 1)
                {
                    // Unused zones skip all checks, so they may keep blank names or inverted
                    // ranges.
                    if (zone.ZoneName == "" || zone.StartPcNo > zone.EndPcNo)
                    {
                        lblMessage.Text = (i + 1) + "번 구역의 이름과 좌석 범위를 확인해 주세요.";
                        return false;
                    }
                    // Two closed ranges overlap when each starts no later than the other ends:
                    // 100–150 and 140–200 clash, while 100–150 and 151–200 do not. Only earlier
                    // used zones are compared, so the later zone of a clashing pair gets the
                    // message.
                    if (zones.Any(z => z.IsUse == 1 && z.StartPcNo <= zone.EndPcNo && zone.StartPcNo <= z.EndPcNo))
                    {
                        lblMessage.Text = (i + 1) + "번 구역의 좌석 범위가 다른 구역과 겹칩니다.";
                        return false;
                    }
                }
                zones.Add(zone);
            }

            // A checked all-zone box gives 0, an unchecked one gives 1.
            var localZone = new LOCAL_ZONE_INFO { ZoneType = chkAllZone.Checked ? 0 : 1 };
            for (int i = 0; i < ZoneCount; i++)
            {
                localZone.GoodsZone[i] = chkGoods[i].Checked ? 1 : 0;
                // The message zones are set equal to the goods zones, since no separate control
                // exists for them.
                localZone.MessageZone[i] = localZone.GoodsZone[i];
            }
            // The list changes only after every check has passed, so a failed save leaves it as it
            // was.
            SaveZoneInfoList.Clear();
            SaveZoneInfoList.AddRange(zones);
            SaveLocalZoneInfo = localZone;
            return true;
        }
    }
}
