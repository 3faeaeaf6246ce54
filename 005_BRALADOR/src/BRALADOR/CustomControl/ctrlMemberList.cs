/*
 * Keeps a horizontal strip of member labels inside a flow panel that can be wider than the control
 * and slides left as the scroll bar moves. AddMemberLabel sizes each label from its text and wires
 * up its click and delete requests. Each add or remove then calls UpdateScrollVisibility, which
 * resizes the panel and sets the scroll range. Clicks report a label's Tag string through
 * MemberLabelClicked, and deletions report the Tag parsed as an int through MemberLabelDeleted. A
 * label whose text is "전체" is left out of the member count, and deleting the only remaining member
 * closes the hosting form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BRALADOR.CustomControl
{
    public partial class ctrlMemberList : UserControl
    {
        public ctrlMemberList()
        {
            InitializeComponent();
            UpdateScrollVisibility();
        }

        #region Event
        public event EventHandler<string> MemberLabelClicked;
        public event EventHandler<int> MemberLabelDeleted;
        #endregion

        #region UI Event
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Setting the panel's left edge to minus the scroll value shifts its content; a Value
            // of 40 puts the panel at x = -40, which hides its first 40 pixels.
            flowLayoutPanel1.Left = -hScrollBar1.Value;
        }
        #endregion

        #region Function
        private void UpdateScrollVisibility()
        {
            int contentWidth = 0;

            // contentWidth ends as the Right edge of the last control in the collection. With
            // wrapping off, that control is the rightmost one. When there are no labels,
            // contentWidth stays 0.
            foreach (Control ctrl in flowLayoutPanel1.Controls)
            {
                contentWidth = ctrl.Right;
            }

            // The panel is never narrower than the control. Maximum is the overflow in pixels:
            // content 500 wide in a 332-wide control gives 168, and no overflow gives 0.
            flowLayoutPanel1.Width = contentWidth < this.Width ? this.Width : contentWidth;
            hScrollBar1.Maximum = Math.Max(0, contentWidth - this.Width);

            if (flowLayoutPanel1.Width > this.Width)
            {
                hScrollBar1.Visible = true;
                // When the bar is shown, 100 is added to its range, so the 168 example runs to
                // 268.
                hScrollBar1.Maximum += 100;
            }
            else
            {
                hScrollBar1.Visible = false;
            }
        }

        public int MemberLabelCount()
        {
            return flowLayoutPanel1.Controls
                .OfType<UcMemberLabel>()
                .Count(x => x.ShowText != "전체");
        }

        public void AddMemberLabel(string text, string tag = "")
        {
            // The Graphics object is used only to measure the text in the control's font, and the
            // using block disposes it.
            using (var g = this.CreateGraphics())
            {
                var font = this.Font;
                var size = g.MeasureString(text, font);
                const int padding = 30;
                // The width is the measured text width rounded up plus 30 pixels: 61.3 becomes 62
                // + 30 = 92.
                int labelWidth = (int)Math.Ceiling(size.Width) + padding;

                UcMemberLabel lblItem = new UcMemberLabel
                {
                    ShowText = text,
                    AutoSize = false,
                    Width = labelWidth,
                    Height = 24,
                    Tag = tag
                };

                lblItem.DeleteRequested += (_, __) =>
                {
                    var notAll = flowLayoutPanel1.Controls
                                  .OfType<UcMemberLabel>()
                                  .Where(x => x.ShowText != "전체")
                                  .ToList();

                    // If this is the last member, or there are none, the label is kept and the
                    // form is closed instead. A modal dialog gets Cancel as its result. Close is
                    // posted with BeginInvoke, so it runs after this handler returns.
                    if (notAll.Count <= 1)
                    {
                        var form = this.FindForm();

                        if (form != null)
                        {
                            if (form.Modal)
                            {
                                form.DialogResult = DialogResult.Cancel;
                            }

                            this.BeginInvoke(new System.Action(() => form.Close()));
                        }
                        return;
                    }

                    flowLayoutPanel1.Controls.Remove(lblItem);
                    lblItem.Dispose();

                    // If the Tag is not an int, such as an empty string, the label is removed
                    // without raising MemberLabelDeleted.
                    if (int.TryParse(lblItem.Tag?.ToString(), out int pcNum))
                    {
                        MemberLabelDeleted?.Invoke(this, pcNum);
                    }

                    // After a deletion, the first remaining label, which may be the "전체" one, is
                    // reported as clicked so the selection moves to it.
                    var first = flowLayoutPanel1.Controls
                                    .OfType<UcMemberLabel>()
                                    .FirstOrDefault();

                    if (first != null)
                    {
                        MemberLabelClicked?.Invoke(this, first.Tag?.ToString());
                    }

                    UpdateScrollVisibility();
                };

                lblItem.Click += (_, __) =>
                {
                    MemberLabelClicked?.Invoke(this, lblItem.Tag?.ToString());
                };

                flowLayoutPanel1.Controls.Add(lblItem);

                UpdateScrollVisibility();
            }
        }

        /// <summary>
        /// A label that is not in the panel is ignored. No events are raised here, unlike with a
        /// delete request.
        /// </summary>
        public void RemoveMemberLabel(UcMemberLabel label)
        {
            if (flowLayoutPanel1.Controls.Contains(label))
            {
                flowLayoutPanel1.Controls.Remove(label);
                label.Dispose();
                UpdateScrollVisibility();
            }
        }

        public void RemoveMemberLabelAll()
        {
            // ToArray copies the labels first, so removing them does not change the collection
            // while it is being enumerated.
            foreach (var ctrl in flowLayoutPanel1.Controls.OfType<UcMemberLabel>().ToArray())
            {
                flowLayoutPanel1.Controls.Remove(ctrl);
                ctrl.Dispose();
            }

            UpdateScrollVisibility();
        }

        public List<int> GetPcNumbers()
        {
            var result = new List<int>();

            foreach (var ctrl in flowLayoutPanel1.Controls)
            {
                if (!(ctrl is UcMemberLabel lbl)) continue;

                // A non-empty Tag is parsed. Otherwise ShowText is used with "PC" removed and
                // trimmed, so "PC 12" gives 12. Text that does not parse, such as "전체", is
                // skipped.
                string raw = lbl.Tag.ToString() != "" ? lbl.Tag.ToString() : lbl.ShowText.Replace("PC", "").Trim();

                if (int.TryParse(raw, out int pc))
                    result.Add(pc);
            }

            return result;
        }
        #endregion
    }
}
