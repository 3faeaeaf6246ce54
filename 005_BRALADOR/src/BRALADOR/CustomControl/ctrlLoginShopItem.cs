/*
 * Shows one shop as a clickable tile: a name label and three figures (use rate, PCs in use, total
 * PCs) over a background image, each figure starting as "-" until SetPcUseData fills it. A click
 * on any of the four labels is raised again as the tile's own Click. Each label, like the tile,
 * sets a hand cursor on enter and the default cursor on leave, so the whole tile behaves as one
 * button. ProductKey and AuthKey are plain strings a caller attaches to the tile.
 */
using System;
using System.Windows.Forms;

namespace BRALADOR.CustomControl
{
    public partial class ctrlLoginShopItem : UserControl
    {
        private string _productKey = "";
        public string ProductKey
        {
            get { return _productKey; }
            set { _productKey = value; }
        }

        private string _authKey = "";
        public string AuthKey
        {
            get { return _authKey; }
            set { _authKey = value; }
        }

        public ctrlLoginShopItem()
        {
            InitializeComponent();

            // Double buffering together with user painting reduces flicker when the transparent
            // labels redraw over the background image.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Each label's click is passed on to the control's own Click, so a subscriber sees a
            // click anywhere on the tile and not only on the uncovered background.
            lblShopName.Click += (s, e) => this.OnClick(e);
            lblPcUseRate.Click += (s, e) => this.OnClick(e);
            lblInUsePc.Click += (s, e) => this.OnClick(e);
            lblTotalPc.Click += (s, e) => this.OnClick(e);
        }

        public void SetShopName(string name)
        {
            lblShopName.Text = name;
        }

        public void SetPcUseData(string useRate, int usePcCount, int totalPcCount) 
        {
            // useRate is shown as given with "%" appended, so "42" becomes "42%"; any call, even
            // with an empty string, replaces the "-" placeholder.
            lblPcUseRate.Text = useRate + "%";
            lblInUsePc.Text = usePcCount.ToString();
            lblTotalPc.Text = totalPcCount.ToString();
        }

        /// <summary>
        /// True once SetPcUseData has run, because its text always ends in "%" and can no longer
        /// equal "-".
        /// </summary>
        internal bool HasUseRate()
        {
            if (lblPcUseRate.Text == "-")
                return false;

            return true;
        }

        /// <summary>
        /// Moving onto a child label raises MouseLeave here and resets the cursor, which is why
        /// every label sets the hand cursor again on its own MouseEnter.
        /// </summary>
        private void ctrlLoginShopItem_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ctrlLoginShopItem_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void lblShopName_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void lblShopName_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void lblUsagePercent_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void lblUsagePercent_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void lblInUsePc_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void lblInUsePc_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void lblTotalPc_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void lblTotalPc_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
    }
}
