/*
 * Groups up to six pre-laid-out goods rows under one option header. A caller feeds entries one at
 * a time to SetOptionInfo, which fills the header from the first entry and reveals the matching
 * numbered row. After Load, each row asks OnOptionCheckChanging before it may be checked, which
 * caps how many rows are ticked. CollectCheckedGoods then gathers the ticked rows, and
 * ValidateRequiredSelection checks the required count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRALADOR.Core;
using BRALADOR.Popup;

namespace BRALADOR.CustomControl
{
    public class UcGoodsOptionGroup : UserControl
    {
        private IContainer components = null;
        private int _optionCount = 0;
        /// <summary>
        /// Every SetOptionInfo call overwrites this, so the last entry's limit and select type
        /// govern the whole group.
        /// </summary>
        private int _maxSelectCount = 0;
        private int _selectType = 0;
        private UcGoodsOptionInfo ucGoodsOptionInfo1;
        private UcGoodsOptionInfo ucGoodsOptionInfo2;
        private UcGoodsOptionInfo ucGoodsOptionInfo3;
        private UcGoodsOptionInfo ucGoodsOptionInfo4;
        private UcGoodsOptionInfo ucGoodsOptionInfo5;
        private UcGoodsOptionInfo ucGoodsOptionInfo6;
        private Label lblName;
        private Label lblSelectType;
        private Label lblSelectCount;
        private Label lblSelectFix;
        public int _showGoodsCount;

        public UcGoodsOptionGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The nth call fills row ucGoodsOptionInfo{n}. Only six rows exist, so a seventh entry
        /// finds no control and is not shown, though _optionCount still grows. The header labels
        /// are chained from lblName's right edge, each pulled back a few pixels.
        /// </summary>
        internal void SetOptionInfo(int stockView, Win32Api.NPL_MESSAGE_GOODS_OPTION_INFO optionInfo)
        {
            _maxSelectCount = optionInfo.MaxSelectCount;
            _selectType = optionInfo.SelectType;
            _optionCount++;
            if (_optionCount == 1)
            {
                lblName.Text = optionInfo.OptionName;
                lblSelectType.Text = optionInfo.SelectType == 1 ? "- 최대" : "- 필수";
                lblSelectCount.Text = optionInfo.MaxSelectCount.ToString() + "개";
                lblSelectType.Left = lblName.Right;
                lblSelectCount.Left = lblSelectType.Right - 6;
                lblSelectFix.Left = lblSelectCount.Right - 4;
            }
            UcGoodsOptionInfo info = null;
            info = (UcGoodsOptionInfo)Controls.Find("ucGoodsOptionInfo" + _optionCount.ToString(), true).FirstOrDefault();
            if (info != null)
            {
                info.Populate(optionInfo.SelectType, optionInfo.GoodsName, optionInfo.GoodsNo, optionInfo.RealGoodsMoney, optionInfo.MaxGoodsCount, stockView, optionInfo.GoodsCount);
                info.Visible = true;
            }
        }

        /// <summary>
        /// Rows call this only when they are about to become checked. With a limit of 3 and three
        /// rows ticked, it shows the limit message and returns false, so a fourth row stays
        /// unchecked. A limit of 0 refuses every check.
        /// </summary>
        private bool OnOptionCheckChanging(UcGoodsOptionInfo sender)
        {
            int checkedCount = Controls.OfType<UcGoodsOptionInfo>().Count(e => e.IsChecked);
            if (checkedCount == _maxSelectCount)
                FrmMessageBox.MsgBox(lblName.Text + "\r\n최대" + lblSelectCount.Text + "까지 선택할 수 있습니다.", null, "알림", MessageBoxButtons.OK);
            return checkedCount < _maxSelectCount;
        }

        /// <summary>
        /// Until this runs, rows have no handler and can be checked without limit.
        /// </summary>
        private void UcGoodsOptionGroup_Load(object sender, EventArgs e)
        {
            foreach (UcGoodsOptionInfo info in Controls.OfType<UcGoodsOptionInfo>())
            {
                info.OptionCheckChanging += new UcGoodsOptionInfo.OptionCheckChangingHandler(OnOptionCheckChanging);
            }
        }

        /// <summary>
        /// Appends checked rows in order 1.._optionCount without clearing the list first. SaleCount
        /// is the clamped value from GetGoodsCount, not the raw text.
        /// </summary>
        internal void CollectCheckedGoods(ref List<FrmGoodsSaleOption.BRALADOR_MESSAGE_GOODS_INFO> goodsList)
        {
            for (int i = 0; i < _optionCount; i++)
            {
                UcGoodsOptionInfo info = null;
                info = (UcGoodsOptionInfo)Controls.Find("ucGoodsOptionInfo" + (i + 1).ToString(), true).FirstOrDefault();
                if (info != null)
                {
                    if (info.IsChecked)
                    {
                        FrmGoodsSaleOption.BRALADOR_MESSAGE_GOODS_INFO goods = new FrmGoodsSaleOption.BRALADOR_MESSAGE_GOODS_INFO();
                        goods.GoodsName = info.GoodsName;
                        goods.GoodsMoney = info.GoodsMoney;
                        goods.GoodsNo = info.GoodsNo;
                        goods.SaleCount = info.GetGoodsCount();
                        goods.OptionMaxCount = info.MaxCount;
                        goodsList.Add(goods);
                    }
                }
            }
        }

        /// <summary>
        /// Only select type 2 is enforced. With a required count of 2 and one row checked, it sets
        /// message and returns false. On success, message is left untouched.
        /// </summary>
        internal bool ValidateRequiredSelection(ref string message)
        {
            int checkedCount = Controls.OfType<UcGoodsOptionInfo>().Count(c => c.IsChecked);
            if (_selectType == 2 && checkedCount < _maxSelectCount)
            {
                message = lblName.Text + "\r\n필수" + _maxSelectCount.ToString() + "개 선택해 주세요.";
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The six rows are stacked 38 pixels apart and start hidden until SetOptionInfo reveals
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblSelectType = new Label();
            this.lblSelectCount = new Label();
            this.lblSelectFix = new Label();
            this.ucGoodsOptionInfo6 = new UcGoodsOptionInfo();
            this.ucGoodsOptionInfo5 = new UcGoodsOptionInfo();
            this.ucGoodsOptionInfo4 = new UcGoodsOptionInfo();
            this.ucGoodsOptionInfo3 = new UcGoodsOptionInfo();
            this.ucGoodsOptionInfo2 = new UcGoodsOptionInfo();
            this.ucGoodsOptionInfo1 = new UcGoodsOptionInfo();
            SuspendLayout();
            // lblName
            this.lblName.AutoSize = true;
            this.lblName.BackColor = Color.Transparent;
            this.lblName.Font = new Font("맑은 고딕", 12F, FontStyle.Bold);
            this.lblName.ForeColor = Color.FromArgb(35, 35, 35);
            this.lblName.Location = new Point(12, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(74, 21);
            this.lblName.TabIndex = 6;
            this.lblName.Text = "라면토핑";
            // lblSelectType
            this.lblSelectType.AutoSize = true;
            this.lblSelectType.BackColor = Color.Transparent;
            this.lblSelectType.Font = new Font("맑은 고딕", 10.5F);
            this.lblSelectType.ForeColor = Color.FromArgb(35, 35, 35);
            this.lblSelectType.Location = new Point(92, 16);
            this.lblSelectType.Name = "lblSelectType";
            this.lblSelectType.Size = new Size(48, 19);
            this.lblSelectType.TabIndex = 7;
            this.lblSelectType.Text = "- 최대";
            // lblSelectCount
            this.lblSelectCount.AutoSize = true;
            this.lblSelectCount.BackColor = Color.Transparent;
            this.lblSelectCount.Font = new Font("맑은 고딕", 10.5F, FontStyle.Bold);
            this.lblSelectCount.ForeColor = Color.FromArgb(255, 153, 0);
            this.lblSelectCount.Location = new Point(138, 16);
            this.lblSelectCount.Name = "lblSelectCount";
            this.lblSelectCount.Size = new Size(31, 19);
            this.lblSelectCount.TabIndex = 8;
            this.lblSelectCount.Text = "3개";
            // lblSelectFix
            this.lblSelectFix.AutoSize = true;
            this.lblSelectFix.BackColor = Color.Transparent;
            this.lblSelectFix.Font = new Font("맑은 고딕", 10.5F);
            this.lblSelectFix.ForeColor = Color.FromArgb(35, 35, 35);
            this.lblSelectFix.Location = new Point(166, 16);
            this.lblSelectFix.Name = "lblSelectFix";
            this.lblSelectFix.Size = new Size(37, 19);
            this.lblSelectFix.TabIndex = 9;
            this.lblSelectFix.Text = "선택";
            // ucGoodsOptionInfo6
            this.ucGoodsOptionInfo6.BackColor = Color.White;
            this.ucGoodsOptionInfo6.GoodsMoney = 0;
            this.ucGoodsOptionInfo6.GoodsName = "";
            this.ucGoodsOptionInfo6.GoodsNo = 0;
            this.ucGoodsOptionInfo6.Location = new Point(16, 272);
            this.ucGoodsOptionInfo6.MaxCount = 0;
            this.ucGoodsOptionInfo6.Name = "ucGoodsOptionInfo6";
            this.ucGoodsOptionInfo6.SelectType = 0;
            this.ucGoodsOptionInfo6.Size = new Size(510, 38);
            this.ucGoodsOptionInfo6.StockCount = "";
            this.ucGoodsOptionInfo6.StockView = 0;
            this.ucGoodsOptionInfo6.TabIndex = 5;
            this.ucGoodsOptionInfo6.Visible = false;
            // ucGoodsOptionInfo5
            this.ucGoodsOptionInfo5.BackColor = Color.White;
            this.ucGoodsOptionInfo5.GoodsMoney = 0;
            this.ucGoodsOptionInfo5.GoodsName = "";
            this.ucGoodsOptionInfo5.GoodsNo = 0;
            this.ucGoodsOptionInfo5.Location = new Point(16, 234);
            this.ucGoodsOptionInfo5.MaxCount = 0;
            this.ucGoodsOptionInfo5.Name = "ucGoodsOptionInfo5";
            this.ucGoodsOptionInfo5.SelectType = 0;
            this.ucGoodsOptionInfo5.Size = new Size(510, 38);
            this.ucGoodsOptionInfo5.StockCount = "";
            this.ucGoodsOptionInfo5.StockView = 0;
            this.ucGoodsOptionInfo5.TabIndex = 4;
            this.ucGoodsOptionInfo5.Visible = false;
            // ucGoodsOptionInfo4
            this.ucGoodsOptionInfo4.BackColor = Color.White;
            this.ucGoodsOptionInfo4.GoodsMoney = 0;
            this.ucGoodsOptionInfo4.GoodsName = "";
            this.ucGoodsOptionInfo4.GoodsNo = 0;
            this.ucGoodsOptionInfo4.Location = new Point(16, 196);
            this.ucGoodsOptionInfo4.MaxCount = 0;
            this.ucGoodsOptionInfo4.Name = "ucGoodsOptionInfo4";
            this.ucGoodsOptionInfo4.SelectType = 0;
            this.ucGoodsOptionInfo4.Size = new Size(510, 38);
            this.ucGoodsOptionInfo4.StockCount = "";
            this.ucGoodsOptionInfo4.StockView = 0;
            this.ucGoodsOptionInfo4.TabIndex = 3;
            this.ucGoodsOptionInfo4.Visible = false;
            // ucGoodsOptionInfo3
            this.ucGoodsOptionInfo3.BackColor = Color.White;
            this.ucGoodsOptionInfo3.GoodsMoney = 0;
            this.ucGoodsOptionInfo3.GoodsName = "";
            this.ucGoodsOptionInfo3.GoodsNo = 0;
            this.ucGoodsOptionInfo3.Location = new Point(16, 158);
            this.ucGoodsOptionInfo3.MaxCount = 0;
            this.ucGoodsOptionInfo3.Name = "ucGoodsOptionInfo3";
            this.ucGoodsOptionInfo3.SelectType = 0;
            this.ucGoodsOptionInfo3.Size = new Size(510, 38);
            this.ucGoodsOptionInfo3.StockCount = "";
            this.ucGoodsOptionInfo3.StockView = 0;
            this.ucGoodsOptionInfo3.TabIndex = 2;
            this.ucGoodsOptionInfo3.Visible = false;
            // ucGoodsOptionInfo2
            this.ucGoodsOptionInfo2.BackColor = Color.White;
            this.ucGoodsOptionInfo2.GoodsMoney = 0;
            this.ucGoodsOptionInfo2.GoodsName = "";
            this.ucGoodsOptionInfo2.GoodsNo = 0;
            this.ucGoodsOptionInfo2.Location = new Point(16, 120);
            this.ucGoodsOptionInfo2.MaxCount = 0;
            this.ucGoodsOptionInfo2.Name = "ucGoodsOptionInfo2";
            this.ucGoodsOptionInfo2.SelectType = 0;
            this.ucGoodsOptionInfo2.Size = new Size(510, 38);
            this.ucGoodsOptionInfo2.StockCount = "";
            this.ucGoodsOptionInfo2.StockView = 0;
            this.ucGoodsOptionInfo2.TabIndex = 1;
            this.ucGoodsOptionInfo2.Visible = false;
            // ucGoodsOptionInfo1
            this.ucGoodsOptionInfo1.BackColor = Color.White;
            this.ucGoodsOptionInfo1.GoodsMoney = 0;
            this.ucGoodsOptionInfo1.GoodsName = "";
            this.ucGoodsOptionInfo1.GoodsNo = 0;
            this.ucGoodsOptionInfo1.Location = new Point(16, 82);
            this.ucGoodsOptionInfo1.MaxCount = 0;
            this.ucGoodsOptionInfo1.Name = "ucGoodsOptionInfo1";
            this.ucGoodsOptionInfo1.SelectType = 0;
            this.ucGoodsOptionInfo1.Size = new Size(510, 38);
            this.ucGoodsOptionInfo1.StockCount = "";
            this.ucGoodsOptionInfo1.StockView = 0;
            this.ucGoodsOptionInfo1.TabIndex = 0;
            this.ucGoodsOptionInfo1.Visible = false;
            // UcGoodsOptionGroup
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = Properties.Resources.GOODS_SALE_OPTION_GROUP;
            this.Controls.Add(this.lblSelectFix);
            this.Controls.Add(this.lblSelectCount);
            this.Controls.Add(this.lblSelectType);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.ucGoodsOptionInfo6);
            this.Controls.Add(this.ucGoodsOptionInfo5);
            this.Controls.Add(this.ucGoodsOptionInfo4);
            this.Controls.Add(this.ucGoodsOptionInfo3);
            this.Controls.Add(this.ucGoodsOptionInfo2);
            this.Controls.Add(this.ucGoodsOptionInfo1);
            this.Name = "UcGoodsOptionGroup";
            this.Size = new Size(542, 323);
            this.Load += new EventHandler(this.UcGoodsOptionGroup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
