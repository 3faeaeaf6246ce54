/*
 * Shows one selectable goods row with a quantity box and stores the goods data that the owning
 * group later reads back. The check state lives in the picture box's Tag. A click that would turn
 * the check on first asks the OptionCheckChanging subscriber, which may refuse. The quantity box
 * filters keystrokes through KeyDown and KeyPress and reverts or resets out-of-range values in its
 * change handlers. GetGoodsCount reads the final value with clamping.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Services;
using DevExpress.XtraEditors;
using BRALADOR.Class;

namespace BRALADOR.CustomControl
{
    public class UcGoodsOptionInfo : UserControl
    {
        /// <summary>
        /// Returning false refuses the check.
        /// </summary>
        public delegate bool OptionCheckChangingHandler(UcGoodsOptionInfo sender);

        private int _selectType;
        private string _goodsName = "";
        private int _goodsNo = 0;
        private int _goodsMoney = 0;
        private int _maxCount = 0;
        private int _stockView = 0;
        private string _stockCount = "";

        public event OptionCheckChangingHandler OptionCheckChanging;

        public int SelectType { get => _selectType; set => _selectType = value; }
        public string GoodsName { get => _goodsName; set => _goodsName = value; }
        public int GoodsNo { get => _goodsNo; set => _goodsNo = value; }
        public int GoodsMoney { get => _goodsMoney; set => _goodsMoney = value; }
        public int MaxCount { get => _maxCount; set => _maxCount = value; }
        public int StockView { get => _stockView; set => _stockView = value; }
        public string StockCount { get => _stockCount; set => _stockCount = value; }
        /// <summary>
        /// Tag is "T" only while checked; the initial null Tag counts as unchecked.
        /// </summary>
        public bool IsChecked => picCheckBox.Tag?.ToString() == "T";

        private IContainer components = null;
        private TextEdit txtCount;
        private Label lblMaxCount;
        private Label lblStockCount;
        private Label lblGoodsName;
        private Label lblGoodsMoney;
        private PictureBox pictureBox1;
        private PictureBox picCheckBox;

        public UcGoodsOptionInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Money is shown with thousands separators, so 8800 becomes "8,800원". With StockView 1 the
        /// stock text is shown as is, except that "000" shows as "-". Any other StockView shows
        /// "*".
        /// </summary>
        internal void Populate(int selectType, string goodsName, int goodsNo, int goodsMoney, int maxCount, int stockView, string stockCount)
        {
            SelectType = selectType;
            GoodsName = goodsName;
            GoodsNo = goodsNo;
            GoodsMoney = goodsMoney;
            MaxCount = maxCount;
            StockView = stockView;
            StockCount = stockCount;
            lblGoodsName.Text = GoodsName;
            lblGoodsMoney.Text = GoodsMoney.ToString("N0") + "원";
            lblMaxCount.Text = "최대" + MaxCount.ToString() + "개 까지";
            if (StockView == 1)
                lblStockCount.Text = StockCount == "000" ? "-" : StockCount.ToString();
            else
                lblStockCount.Text = "*";
        }

        /// <summary>
        /// Only a change from unchecked to checked consults the handler. Unchecking always
        /// succeeds, and with no subscriber the check is allowed. The Tag flips first, so the image
        /// choice on the next line follows the new state.
        /// </summary>
        private void picCheckBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (!IsChecked)
            {
                if (!(OptionCheckChanging?.Invoke(this) ?? true))
                    return;
            }
            picCheckBox.Tag = (IsChecked ? "F" : "T");
            picCheckBox.BackgroundImage = IsChecked ? (global::BRALADOR.Properties.Resources.ZONE_SETTING_CHECK_SELECT) : (global::BRALADOR.Properties.Resources.ZONE_SETTING_CHECK_DEFAULT);
            Console.WriteLine("토글 상태 변경: " + (!IsChecked).ToString());
        }

        private void picCheckBox_MouseEnter(object sender, EventArgs e)
        {
            if (!IsChecked)
                picCheckBox.BackgroundImage = global::BRALADOR.Properties.Resources.ZONE_SETTING_CHECK_HOVER;
        }

        private void picCheckBox_MouseLeave(object sender, EventArgs e)
        {
            if (IsChecked)
            {
                picCheckBox.BackgroundImage = global::BRALADOR.Properties.Resources.ZONE_SETTING_CHECK_SELECT;
            }
            else
            {
                picCheckBox.BackgroundImage = global::BRALADOR.Properties.Resources.ZONE_SETTING_CHECK_DEFAULT;
            }
        }

        /// <summary>
        /// KeyDown sets this and the KeyPress of the same keystroke reads it, which lets Backspace
        /// through even though its character is not a digit.
        /// </summary>
        private bool _isEditKey = false;

        private void txtCount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                _isEditKey = true;
            else
                _isEditKey = false;
        }

        private void txtCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) == false && _isEditKey == false)
                e.Handled = true;
        }

        /// <summary>
        /// Empty text or "0" gives 1, and anything above MaxCount gives MaxCount, so with MaxCount
        /// 3 the text "5" yields 3. Text that int.Parse rejects, such as a ten-digit value beyond
        /// int range, is logged and gives 1.
        /// </summary>
        public int GetGoodsCount()
        {
            try
            {
                if (txtCount.Text == "" || txtCount.Text == "0")
                {
                    return 1;
                }
                if (MaxCount < int.Parse(txtCount.Text))
                {
                    return MaxCount;
                }
                return int.Parse(txtCount.Text);
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
                return 1;
            }
        }

        /// <summary>
        /// Resets the box to "1", not to MaxCount, for "0", for any value above MaxCount, and when
        /// parsing throws. Empty text is left as is; GetGoodsCount later reads it as 1.
        /// </summary>
        private void txtCount_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                string text = txtCount.Text;
                if (text == "")
                    return;
                if (text == "0")
                {
                    txtCount.Text = "1";
                    return;
                }
                if (MaxCount < int.Parse(text))
                {
                    txtCount.Text = "1";
                    return;
                }
                long value;
                if (!long.TryParse(text, out value))
                {
                    txtCount.Text = "1";
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
                txtCount.Text = "1";
            }
        }

        /// <summary>
        /// Runs before the value is committed and restores the old text instead of cancelling. With
        /// MaxCount 3 and old text "2", typing up to "25" puts "2" back. A parse failure resets the
        /// box to "1".
        /// </summary>
        private void txtCount_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                string text = e.NewValue.ToString();
                if (text == "")
                    return;
                if (text == "0")
                {
                    txtCount.Text = e.OldValue.ToString();
                    return;
                }
                if (MaxCount < int.Parse(text))
                {
                    txtCount.Text = e.OldValue.ToString();
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
                txtCount.Text = "1";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The quantity box starts at "1" and accepts at most 10 characters. BeginInit and EndInit
        /// bracket the setup of the picture boxes and the editor properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMaxCount = new Label();
            this.lblStockCount = new Label();
            this.lblGoodsName = new Label();
            this.lblGoodsMoney = new Label();
            this.pictureBox1 = new PictureBox();
            this.txtCount = new TextEdit();
            this.picCheckBox = new PictureBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.txtCount.Properties)).BeginInit();
            ((ISupportInitialize)(this.picCheckBox)).BeginInit();
            SuspendLayout();
            // lblMaxCount
            this.lblMaxCount.AutoSize = true;
            this.lblMaxCount.BackColor = Color.White;
            this.lblMaxCount.Font = new System.Drawing.Font("맑은 고딕", 10.5F);
            this.lblMaxCount.ForeColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.lblMaxCount.Location = new System.Drawing.Point(327, 9);
            this.lblMaxCount.Name = "lblMaxCount";
            this.lblMaxCount.Size = new System.Drawing.Size(92, 19);
            this.lblMaxCount.TabIndex = 38;
            this.lblMaxCount.Text = "최대1개 까지";
            // lblStockCount
            this.lblStockCount.BackColor = Color.White;
            this.lblStockCount.Font = new System.Drawing.Font("맑은 고딕", 10.5F);
            this.lblStockCount.ForeColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.lblStockCount.Location = new System.Drawing.Point(432, 9);
            this.lblStockCount.Name = "lblStockCount";
            this.lblStockCount.Size = new System.Drawing.Size(75, 19);
            this.lblStockCount.TabIndex = 39;
            this.lblStockCount.Text = "999";
            this.lblStockCount.TextAlign = ContentAlignment.MiddleCenter;
            // lblGoodsName
            this.lblGoodsName.BackColor = Color.White;
            this.lblGoodsName.Font = new System.Drawing.Font("맑은 고딕", 10.5F);
            this.lblGoodsName.ForeColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.lblGoodsName.Location = new System.Drawing.Point(51, 10);
            this.lblGoodsName.Name = "lblGoodsName";
            this.lblGoodsName.Size = new System.Drawing.Size(111, 19);
            this.lblGoodsName.TabIndex = 40;
            this.lblGoodsName.Text = "코카콜라";
            this.lblGoodsName.TextAlign = ContentAlignment.MiddleCenter;
            // lblGoodsMoney
            this.lblGoodsMoney.BackColor = Color.White;
            this.lblGoodsMoney.Font = new System.Drawing.Font("맑은 고딕", 10.5F);
            this.lblGoodsMoney.ForeColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.lblGoodsMoney.Location = new System.Drawing.Point(167, 10);
            this.lblGoodsMoney.Name = "lblGoodsMoney";
            this.lblGoodsMoney.Size = new System.Drawing.Size(80, 19);
            this.lblGoodsMoney.TabIndex = 41;
            this.lblGoodsMoney.Text = "88,000원";
            this.lblGoodsMoney.TextAlign = ContentAlignment.MiddleCenter;
            // pictureBox1
            this.pictureBox1.BackgroundImage = Properties.Resources.GOODS_SALE_COUNT_INPUT_GROUP;
            this.pictureBox1.Location = new System.Drawing.Point(266, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(55, 32);
            this.pictureBox1.TabIndex = 42;
            this.pictureBox1.TabStop = false;
            // txtCount
            this.txtCount.EditValue = "1";
            this.txtCount.Location = new System.Drawing.Point(271, 8);
            this.txtCount.Name = "txtCount";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.BackColor = System.Drawing.Color.White;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.ForeColor = System.Drawing.Color.FromArgb(106, 117, 131);
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.Options.UseFont = true;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.Options.UseForeColor = true;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.Options.UseTextOptions = true;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)this.txtCount.Properties).BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtCount.Properties.MaxLength = 10;
            this.txtCount.Size = new System.Drawing.Size(45, 22);
            this.txtCount.TabIndex = 37;
            this.txtCount.EditValueChanged += new EventHandler(txtCount_EditValueChanged);
            this.txtCount.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(txtCount_EditValueChanging);
            this.txtCount.KeyDown += new KeyEventHandler(txtCount_KeyDown);
            this.txtCount.KeyPress += new KeyPressEventHandler(txtCount_KeyPress);
            // picCheckBox
            this.picCheckBox.BackgroundImage = Properties.Resources.ZONE_SETTING_CHECK_DEFAULT;
            this.picCheckBox.Location = new System.Drawing.Point(16, 9);
            this.picCheckBox.Name = "picCheckBox";
            this.picCheckBox.Size = new System.Drawing.Size(20, 20);
            this.picCheckBox.TabIndex = 43;
            this.picCheckBox.TabStop = false;
            this.picCheckBox.MouseClick += new MouseEventHandler(picCheckBox_MouseClick);
            this.picCheckBox.MouseEnter += new EventHandler(picCheckBox_MouseEnter);
            this.picCheckBox.MouseLeave += new EventHandler(picCheckBox_MouseLeave);
            // UcGoodsOptionInfo
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(this.picCheckBox);
            Controls.Add(this.lblGoodsMoney);
            Controls.Add(this.lblGoodsName);
            Controls.Add(this.lblStockCount);
            Controls.Add(this.lblMaxCount);
            Controls.Add(this.txtCount);
            Controls.Add(this.pictureBox1);
            Name = "UcGoodsOptionInfo";
            Size = new System.Drawing.Size(510, 38);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.txtCount.Properties)).EndInit();
            ((ISupportInitialize)(this.picCheckBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
