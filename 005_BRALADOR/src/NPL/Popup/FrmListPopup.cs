/*
 * Shows caller-supplied lists as tables, one tab per title, with one column for each public
 * instance field of the item type.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NPL.Popup
{
    /// <summary>
    /// 서버가 보낸 목록을 표로 보여 주는 팝업 (목록마다 탭 하나, 열은 항목의 필드)
    /// </summary>
    public class FrmListPopup : FrmBasePopup
    {
        private readonly TabControl tabLists;

        public FrmListPopup()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new Size(640, 420);
            tabLists = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(tabLists);
        }

        public void SetList<T>(string title, IEnumerable<T> items)
        {
            // Tabs are looked up by key, and the key is set to the title, so calling again with
            // the same title replaces that tab's table.
            TabPage page = tabLists.TabPages[title];
            if (page == null)
            {
                page = new TabPage(title) { Name = title };
                tabLists.TabPages.Add(page);
            }
            page.Controls.Clear();

            // Only public fields become columns; properties do not appear.
            FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (FieldInfo field in fields)
                list.Columns.Add(field.Name, 100);
            foreach (T item in items ?? Enumerable.Empty<T>())
                list.Items.Add(new ListViewItem(fields.Select(f => System.Convert.ToString(f.GetValue(item))).ToArray()) { Tag = item });
            page.Controls.Add(list);
        }
    }
}
