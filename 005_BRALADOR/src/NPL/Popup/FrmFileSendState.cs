/*
 * Modeless table of file-send progress with one row per seat PC, keyed by its number. AddPc adds a
 * waiting row, and UpdateData fills in the result, file, percentage, count and state.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NPL.Popup
{
    /// <summary>
    /// 파일전송 상태: 좌석별 전송 결과와 진행률
    /// </summary>
    public class FrmFileSendState : FrmBasePopup
    {
        private readonly ListView lvState;

        public FrmFileSendState()
        {
            Text = "파일전송 상태";
            ClientSize = new Size(520, 360);
            lvState = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            lvState.Columns.Add("PC", 60);
            lvState.Columns.Add("결과", 80);
            lvState.Columns.Add("파일", 180);
            lvState.Columns.Add("진행률", 70);
            lvState.Columns.Add("개수", 60);
            lvState.Columns.Add("상태", 60);
            Controls.Add(lvState);
        }

        public void AddPc(int pcNo)
        {
            // The item's Name is the PC number, so both Find and the string indexer can look the
            // row up.
            lvState.Items.Add(new ListViewItem(new[] { pcNo.ToString(), "대기", "", "", "", "" }) { Name = pcNo.ToString() });
        }

        /// <summary>
        /// 좌석의 전송 상태 (result 1: 실패, totalState 3: 끝)
        /// </summary>
        public void UpdateData(int pcNo, int result, string fileName, string percent, int currentCount, int totalState)
        {
            ListViewItem item = lvState.Items.Find(pcNo.ToString(), false).FirstOrDefault();
            if (item == null)
            {
                // An update for a PC that has no row adds the row first, instead of dropping the
                // update.
                AddPc(pcNo);
                item = lvState.Items[pcNo.ToString()];
            }
            // Only 0 counts as success and only totalState 3 as done, e.g. result 2 with state 1
            // shows 실패 and 전송중.
            item.SubItems[1].Text = result == 0 ? "성공" : "실패";
            item.SubItems[2].Text = fileName;
            item.SubItems[3].Text = percent;
            item.SubItems[4].Text = currentCount.ToString();
            item.SubItems[5].Text = totalState == 3 ? "완료" : "전송중";
        }
    }
}
