/*
 * Turns a goods' option list into one group control per OptionNo, stacked vertically. The OK
 * button first validates every group and stops at the first failing one, showing that group's
 * message. Only when all pass are the checked goods collected from each group into
 * SelectedGoodsList, and the form closes with OK. Cancel closes with Cancel and leaves the list
 * empty.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRALADOR.CustomControl;
using NPL.Popup;
using static BRALADOR.Core.Win32Api;

namespace BRALADOR.Popup
{
    /// <summary>
    /// 상품 옵션 선택: 옵션 묶음(OptionNo)마다 한 그룹, 필수/최대 개수를 지켜야 담긴다
    /// </summary>
    public class FrmGoodsSaleOption : FrmBasePopup
    {
        /// <summary>
        /// One chosen option as the caller needs it; SaleCount becomes the quantity of the cart
        /// line.
        /// </summary>
        public class BRALADOR_MESSAGE_GOODS_INFO
        {
            public int GoodsNo { get; set; }
            public string GoodsName { get; set; }
            public int GoodsMoney { get; set; }
            public int SaleCount { get; set; }
            public int OptionMaxCount { get; set; }
        }

        /// <summary>
        /// Groups in the order their OptionNo first appears in the option list.
        /// </summary>
        private readonly List<UcGoodsOptionGroup> _groups = new List<UcGoodsOptionGroup>();

        // 확인을 누르면 고른 옵션 상품
        public List<BRALADOR_MESSAGE_GOODS_INFO> SelectedGoodsList { get; } = new List<BRALADOR_MESSAGE_GOODS_INFO>();

        public FrmGoodsSaleOption(string goodsName, int stockView, List<NPL_MESSAGE_GOODS_OPTION_INFO> optionList)
        {
            Text = goodsName + " 옵션";
            var panel = new FlowLayoutPanel { Location = new Point(0, 0), Size = new Size(520, 480), AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            // GroupBy keeps the order in which each OptionNo first appears.
            foreach (var options in optionList.GroupBy(o => o.OptionNo))
            {
                var group = new UcGoodsOptionGroup();
                foreach (var option in options)
                    group.SetOptionInfo(stockView, option);
                _groups.Add(group);
                panel.Controls.Add(group);
            }
            Controls.Add(panel);

            var btnOk = new Button { Text = "담기", Location = new Point(350, 490), Size = new Size(75, 28), FlatStyle = FlatStyle.Flat };
            // Its DialogResult closes the form without any handler.
            var btnCancel = new Button { Text = "취소", Location = new Point(431, 490), Size = new Size(75, 28), FlatStyle = FlatStyle.Flat, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                string message = "";
                foreach (var group in _groups)
                {
                    // The group writes its own message into the shared string; the first failure
                    // ends the click with nothing selected.
                    if (!group.ValidateRequiredSelection(ref message))
                    {
                        FrmMessageBox.MsgBox(message, this, "알림", MessageBoxButtons.OK);
                        return;
                    }
                }
                // Options are gathered into a temporary list first and added to SelectedGoodsList
                // only after every group has passed.
                var goodsList = new List<BRALADOR_MESSAGE_GOODS_INFO>();
                foreach (var group in _groups)
                    group.CollectCheckedGoods(ref goodsList);
                SelectedGoodsList.AddRange(goodsList);
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
            ClientSize = new Size(520, 530);
        }
    }
}
