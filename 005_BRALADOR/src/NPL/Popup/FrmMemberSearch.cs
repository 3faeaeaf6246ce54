/*
 * Searches members by name and adds a picked member as a waiting guest. Enter or the button sends
 * a search through the main form, and the caller fills the results with SetInformation.
 * Double-clicking a row sends that member's details back through the main form.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BRALADOR;
using BRALADOR.Class;
using static BRALADOR.Core.Win32Api;

namespace NPL.Popup
{
    /// <summary>
    /// 회원검색: 이름으로 찾고, 고른 회원을 대기손님으로 추가한다
    /// </summary>
    public class FrmMemberSearch : FrmBasePopup
    {
        private FrmMain _mainForm;
        private readonly TextBox txtSearch;
        private readonly ListView lvMember;

        /// <summary>
        /// Without a main form, the owner is used later through MainForm.
        /// </summary>
        public FrmMemberSearch() : this(null)
        {
        }

        public FrmMemberSearch(FrmMain mainForm)
        {
            _mainForm = mainForm;
            Text = "회원검색";
            ClientSize = new Size(560, 420);
            txtSearch = new TextBox { Location = new Point(16, 16), Size = new Size(420, 21) };
            txtSearch.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Search(); };
            txtSearch.PreviewKeyDown += ClassHelp.textBox_PreviewKeyDown;
            var btnSearch = new Button { Text = "검색", Location = new Point(446, 14), Size = new Size(98, 25), FlatStyle = FlatStyle.Flat };
            btnSearch.Click += (s, e) => Search();
            lvMember = new ListView { Location = new Point(16, 48), Size = new Size(528, 356), View = View.Details, FullRowSelect = true, MultiSelect = false };
            lvMember.Columns.Add("회원번호", 80);
            lvMember.Columns.Add("이름", 120);
            lvMember.Columns.Add("아이디", 120);
            lvMember.Columns.Add("등급", 90);
            lvMember.Columns.Add("요금제", 110);
            lvMember.DoubleClick += (s, e) => AddWaitMember();
            Controls.Add(txtSearch);
            Controls.Add(btnSearch);
            Controls.Add(lvMember);
        }

        /// <summary>
        /// Falls back lazily to the owner when it is a FrmMain and caches it. With neither a main
        /// form nor such an owner, searches and adds do nothing.
        /// </summary>
        private FrmMain MainForm => _mainForm ?? (_mainForm = Owner as FrmMain);

        private void Search()
        {
            // Blank or space-only text sends nothing.
            if (txtSearch.Text.Trim() != "")
                MainForm?.SendUsageCommand(0, txtSearch.Text.Trim(), 20, 1, 0);
        }

        private void AddWaitMember()
        {
            if (lvMember.SelectedItems.Count == 0)
                return;
            // Tag holds the member record set in SetInformation, so rows must come from there.
            var member = (NPL_MESSAGE_MEMBER_SEARCH_INFO)lvMember.SelectedItems[0].Tag;
            MainForm?.SendDetailedCommand(member.MemNo, member.MemName, member.MemID, member.GradeNo, member.TicketNo, member.TicketKey, member.TicketName);
        }

        public void SetInformation(List<NPL_MESSAGE_MEMBER_SEARCH_INFO> memberList)
        {
            // Each call replaces the previous results; a null list just clears them.
            lvMember.Items.Clear();
            foreach (var member in memberList ?? new List<NPL_MESSAGE_MEMBER_SEARCH_INFO>())
            {
                // Cells follow the column order set in the constructor.
                var item = new ListViewItem(new[] { member.MemNo.ToString(), member.MemName, member.MemID, member.MemGrade, member.TicketName }) { Tag = member };
                lvMember.Items.Add(item);
            }
        }
    }
}
