/*
 * Builds a cart from the goods list and sends it as a sale through the main form. Goods are listed
 * by category. A double-click, or a barcode match when the form opens, adds goods through
 * AddGoods. AddGoods checks stock, merges plain goods into one line, and parks option goods in
 * _optionGoods. GoodsOptionListSetting is called later with that goods' options. The cart drives
 * both the display and the total. Sale sends the whole total as a pre-send record paid entirely by
 * cash or card.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Services;
using NPL.Popup;
using static BRALADOR.Core.Win32Api;

namespace BRALADOR.Popup
{
    /// <summary>
    /// 상품판매: 상품(과 옵션)을 담아 현금 또는 카드로 판매한다.
    /// 판매는 먼저 사전전송(서버 확인)하고, 응답 뒤 FrmMain이 (카드면 승인 후) 실전송하며 그 응답에 이 창을 닫는다.
    /// </summary>
    public class FrmGoodsSale : FrmBasePopup
    {
        private readonly FrmMain _mainForm;
        private readonly int _pcNo;
        /// <summary>
        /// 1 shows stock counts in the goods list; any other value shows "*".
        /// </summary>
        private readonly int _goodsCountView;
        /// <summary>
        /// 0 forbids putting more of a goods in the cart than its stock.
        /// </summary>
        private readonly int _isGoodsMinusStock;
        private readonly List<NPL_MESSAGE_GOODS_INFO> _goodsList;
        /// <summary>
        /// Lines in display order; option lines carry the GoodsNo of their main goods in
        /// ParentGoodsNo.
        /// </summary>
        private readonly List<NPL_MESSAGE_GOODS_SALE_INFO> _cart = new List<NPL_MESSAGE_GOODS_SALE_INFO>();
        /// <summary>
        /// Only one goods can wait for options at a time; a newer one replaces it, and a reply for
        /// the older goods is then ignored.
        /// </summary>
        private NPL_MESSAGE_GOODS_INFO _optionGoods;

        private readonly ComboBox cboCategory;
        private readonly ListView lvGoods;
        private readonly ListView lvCart;
        private readonly Label lblTotal;

        public FrmGoodsSale(FrmMain mainForm, int pcNo, string paymentType, int goodsCountView, int isGoodsMinusStock, int availableAmount, int availableTime,
                            int ticketPayDeductTime, int ticketPayDeductInfo, int totalTicketMoney, int totalTicketTime, List<NPL_MESSAGE_GOODS_CATEGORY> goodsCategoryList,
                            List<NPL_MESSAGE_GOODS_INFO> goodsList, string inputBarcode)
        {
            _mainForm = mainForm;
            _pcNo = pcNo;
            _goodsCountView = goodsCountView;
            _isGoodsMinusStock = isGoodsMinusStock;
            _goodsList = goodsList ?? new List<NPL_MESSAGE_GOODS_INFO>();
            Text = "상품판매";
            ClientSize = new Size(760, 480);

            // PC number 0 is labelled as a non-member sale.
            Controls.Add(new Label { Text = (pcNo == 0 ? "비회원" : "PC " + pcNo) + "   사용가능 금액 : " + availableAmount.ToString("N0") + "원", Location = new Point(16, 12), Size = new Size(400, 20) });
            cboCategory = new ComboBox { Location = new Point(16, 36), Size = new Size(360, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            // "All" sits at index 0, so category i of the list is at combo index i+1, which
            // ShowGoods relies on.
            cboCategory.Items.Add("전체");
            foreach (var category in goodsCategoryList ?? new List<NPL_MESSAGE_GOODS_CATEGORY>())
                cboCategory.Items.Add(category.CategoryName);
            // The handler keeps the constructor's category list for the offset lookup in
            // ShowGoods.
            cboCategory.SelectedIndexChanged += (s, e) => ShowGoods(goodsCategoryList);
            lvGoods = new ListView { Location = new Point(16, 64), Size = new Size(360, 360), View = View.Details, FullRowSelect = true, MultiSelect = false };
            lvGoods.Columns.Add("상품", 180);
            lvGoods.Columns.Add("가격", 80);
            lvGoods.Columns.Add("재고", 70);
            // Each row's Tag holds its goods object, which is what gets added.
            lvGoods.DoubleClick += (s, e) => { if (lvGoods.SelectedItems.Count > 0) AddGoods((NPL_MESSAGE_GOODS_INFO)lvGoods.SelectedItems[0].Tag); };
            lvCart = new ListView { Location = new Point(390, 36), Size = new Size(354, 330), View = View.Details, FullRowSelect = true };
            lvCart.Columns.Add("상품", 180);
            lvCart.Columns.Add("수량", 50);
            lvCart.Columns.Add("금액", 90);
            lblTotal = new Label { Location = new Point(390, 372), Size = new Size(354, 24), Font = new Font(Font, FontStyle.Bold) };
            var btnCash = new Button { Text = "현금결제", Location = new Point(390, 404), Size = new Size(110, 36), FlatStyle = FlatStyle.Flat };
            var btnCard = new Button { Text = "카드결제", Location = new Point(512, 404), Size = new Size(110, 36), FlatStyle = FlatStyle.Flat };
            var btnClear = new Button { Text = "비우기", Location = new Point(634, 404), Size = new Size(110, 36), FlatStyle = FlatStyle.Flat };
            btnCash.Click += (s, e) => Sale((int)PaymentType.Cash);
            btnCard.Click += (s, e) => Sale((int)PaymentType.Card);
            btnClear.Click += (s, e) => { _cart.Clear(); ShowCart(); };
            Controls.AddRange(new Control[] { cboCategory, lvGoods, lvCart, lblTotal, btnCash, btnCard, btnClear });

            // Setting the index fires SelectedIndexChanged and fills the goods list for the first
            // time.
            cboCategory.SelectedIndex = 0;
            ShowCart();
            // A barcode matches only when one was given; the first matching goods is added once.
            var barcodeGoods = _goodsList.FirstOrDefault(g => !string.IsNullOrEmpty(inputBarcode) && g.Barcode == inputBarcode);
            if (barcodeGoods != null)
                AddGoods(barcodeGoods);
        }

        /// <summary>
        /// Price times quantity summed over every line, e.g. 2 × 1,500 + 1 × 500 = 3,500.
        /// </summary>
        private int TotalMoney => _cart.Sum(g => g.GoodsMoney * g.GoodsCount);

        private void ShowGoods(List<NPL_MESSAGE_GOODS_CATEGORY> categoryList)
        {
            // Combo index 2 maps to categoryList[1].CategoryNo; index 0 (or none) means category
            // 0, i.e. all.
            int categoryNo = cboCategory.SelectedIndex <= 0 ? 0 : categoryList[cboCategory.SelectedIndex - 1].CategoryNo;
            lvGoods.Items.Clear();
            // Only goods with IsSale == 1 are listed.
            foreach (var goods in _goodsList.Where(g => g.IsSale == 1 && (categoryNo == 0 || g.CategoryNo == categoryNo)))
                lvGoods.Items.Add(new ListViewItem(new[] { goods.GoodsName, goods.RealGoodsMoney.ToString("N0"), _goodsCountView == 1 ? goods.GoodsCount : "*" }) { Tag = goods });
        }

        /// <summary>
        /// 상품을 담는다. 옵션 상품은 옵션 목록을 먼저 서버에 요청한다.
        /// 마이너스 재고를 허용하지 않으면 재고보다 많이 담을 수 없다.
        /// </summary>
        private bool AddGoods(NPL_MESSAGE_GOODS_INFO goods)
        {
            // Only a top-level line (ParentGoodsNo 0) is merged into; option child lines are never
            // counted here.
            var line = _cart.FirstOrDefault(g => g.GoodsNo == goods.GoodsNo && g.ParentGoodsNo == 0);
            // The quantity the line would have after this add.
            int count = (line?.GoodsCount ?? 0) + 1;
            // The check runs only when minus stock is off and the stock text parses. With stock
            // "2" and 2 already in the cart, count 3 is refused. Non-numeric stock skips the
            // check.
            if (_isGoodsMinusStock == 0 && int.TryParse(goods.GoodsCount, out int stock) && count > stock)
            {
                FrmMessageBox.MsgBox(goods.GoodsName + " 상품의 재고가 부족합니다.", this, "알림", MessageBoxButtons.OK);
                return false;
            }
            // Option goods are not added yet: the main form is given the goods number and the
            // goods waits in _optionGoods for its option list.
            if (goods.IsOption == 1)
            {
                _optionGoods = goods;
                _mainForm.SendPcStopCommand(goods.GoodsNo);
                return true;
            }
            // OrderIdx is 1-based and follows insertion order.
            if (line == null)
                _cart.Add(new NPL_MESSAGE_GOODS_SALE_INFO { OrderIdx = _cart.Count + 1, GoodsNo = goods.GoodsNo, GoodsName = goods.GoodsName, GoodsMoney = goods.RealGoodsMoney, GoodsCount = 1, IsPOSPrinter = goods.IsPOSPrinter });
            else
                line.GoodsCount = count;
            ShowCart();
            return true;
        }

        /// <summary>
        /// 서버가 보낸 옵션 목록으로 옵션 선택 창을 띄우고, 고른 옵션과 함께 담는다
        /// </summary>
        public void GoodsOptionListSetting(int goodsNo, List<NPL_MESSAGE_GOODS_OPTION_INFO> optionList)
        {
            // Replies for a different goods, or with nothing pending, are ignored.
            if (_optionGoods == null || _optionGoods.GoodsNo != goodsNo)
                return;
            var goods = _optionGoods;
            // Cleared before the dialog opens, so a repeated reply cannot open a second option
            // dialog.
            _optionGoods = null;
            using (var option = new FrmGoodsSaleOption(goods.GoodsName, _goodsCountView, optionList))
            {
                // Cancelling the options leaves the cart unchanged.
                if (option.ShowDialog(this) != DialogResult.OK)
                    return;
                // Option goods always get a new line of quantity 1, never merged, followed by
                // their chosen options as child lines that use the main goods' printer flag.
                _cart.Add(new NPL_MESSAGE_GOODS_SALE_INFO { OrderIdx = _cart.Count + 1, GoodsNo = goods.GoodsNo, GoodsName = goods.GoodsName, GoodsMoney = goods.RealGoodsMoney, GoodsCount = 1, IsPOSPrinter = goods.IsPOSPrinter });
                foreach (var selected in option.SelectedGoodsList)
                    _cart.Add(new NPL_MESSAGE_GOODS_SALE_INFO { OrderIdx = _cart.Count + 1, GoodsNo = selected.GoodsNo, GoodsName = selected.GoodsName, GoodsMoney = selected.GoodsMoney, GoodsCount = selected.SaleCount, ParentGoodsNo = goods.GoodsNo, IsPOSPrinter = goods.IsPOSPrinter });
            }
            ShowCart();
        }

        private void ShowCart()
        {
            lvCart.Items.Clear();
            // Child lines are shown indented under a marker.
            foreach (var line in _cart)
                lvCart.Items.Add(new ListViewItem(new[] { (line.ParentGoodsNo > 0 ? "  ▶" : "") + line.GoodsName, line.GoodsCount.ToString(), (line.GoodsMoney * line.GoodsCount).ToString("N0") }));
            lblTotal.Text = "합계 : " + TotalMoney.ToString("N0") + "원";
        }

        private void Sale(int paymentType)
        {
            // An empty cart sends nothing.
            if (_cart.Count == 0)
                return;
            int total = TotalMoney;
            // One method pays the whole total, e.g. cash on 3,500 gives Cash 3,500 and CardMoney
            // 0. ToList hands over a separate list, though its line objects are the same ones the
            // cart holds.
            var send = new NPL_MESSAGE_GOODS_SALE_SEND
            {
                PcNo = _pcNo,
                Type = (int)CommunicateType.PreSend,
                TotOrderMoney = total,
                MoneyToPay = total,
                PaymentType = paymentType,
                Cash = paymentType == (int)PaymentType.Cash ? total : 0,
                CardMoney = paymentType == (int)PaymentType.Card ? total : 0,
                RegDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                GoodsOrderList = _cart.ToList()
            };
            _mainForm.SendGoodsSaleRecord(send);
        }
    }
}
