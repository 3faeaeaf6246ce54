/*
 * Hosts a WebView2 page for one top menu and bridges it to the counter. Messages posted by the
 * page are parsed as a JSON request header and handed, together with the main form and this
 * window, to NplWebApi.HandleWebMessage. Replies to the page go either through PostResult, which
 * wraps data in a success envelope, or through NplWebApi send helpers. A user close can be held
 * back so the page is told first, and a closed window reports itself to the main form under the
 * menu text it was created with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.Json;
using System.Windows.Forms;
using App.Services;
using BRALADOR;
using BRALADOR.Class;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using static BRALADOR.Core.Win32Api;

namespace NPL.Popup
{
    /// <summary>
    /// 상단 메뉴(매장, 회원, 요금, 결제, 상품, 마케팅, 보고서, 더보기)의 웹 관리 화면
    /// </summary>
    public class FrmWebView : FrmBasePopup, AlvafenPayHandler
    {
        /// <summary>
        /// IncludeFields lets public fields, not only properties, take part in serialization for
        /// both PostResult and ConvertTo.
        /// </summary>
        private static readonly JsonSerializerOptions FieldOptions = new JsonSerializerOptions { IncludeFields = true };

        private readonly FrmMain _mainForm;
        private readonly string _menuText;
        private readonly WebView2 _webView;
        private bool _continueClose;

        /// <summary>
        /// MenuName starts as the menu text but can change through SetMenuName; the close report
        /// still uses the original text.
        /// </summary>
        public string MenuName { get; private set; }

        public WebView2 WebView => _webView;

        public FrmWebView(FrmMain mainForm, string menuText, string url)
        {
            _mainForm = mainForm;
            _menuText = menuText;
            MenuName = menuText;
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = true;

            _webView = new WebView2 { Dock = DockStyle.Fill };
            Controls.Add(_webView);
            // Initialization is started but not awaited; the message handler is attached before
            // the first navigation.
            _webView.EnsureCoreWebView2Async();
            _webView.WebMessageReceived += OnWebMessageReceived;
            Navigate(url);
        }

        private void Navigate(string url)
        {
            // Only absolute URIs navigate; a relative, empty or null address leaves the current
            // page unchanged.
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                _webView.Source = uri;
        }

        private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                // The data part is kept as a raw JsonElement and passed on unparsed.
                var req = JsonSerializer.Deserialize<NplWebApi.WebMessageReqHeader<JsonElement>>(e.WebMessageAsJson);
                NplWebApi.HandleWebMessage(_mainForm, this, "0", _webView, req);
            }
            catch (Exception ex)
            {
                // Malformed JSON, or a failure while handling the message, is logged and swallowed
                // so it does not escape the WebView event.
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// 화면보다 크면 작업 영역에 맞춘다
        /// </summary>
        public void SetFormSize()
        {
            Rectangle area = Screen.FromControl(this).WorkingArea;
            // Each side can only shrink, e.g. 1600×1000 on a 1366×728 working area becomes
            // 1366×728, while 800×600 stays as it is.
            Size = new Size(Math.Min(Width, area.Width), Math.Min(Height, area.Height));
        }

        public void SetMenuName(string menuName)
        {
            MenuName = menuName;
        }

        /// <summary>
        /// 구매내역창이 떠 있는 동안(true) 창을 닫으면 먼저 웹에 닫기를 알린다. 이전 값을 돌려준다.
        /// </summary>
        public bool SetContinueClose(bool continueClose)
        {
            bool previous = _continueClose;
            _continueClose = continueClose;
            return previous;
        }

        /// <summary>
        /// 다른 주소로 이동하고 앞으로 가져온다
        /// </summary>
        public void ol(string url)
        {
            // An address that is not absolute skips navigation, but the window is still shown and
            // activated.
            Navigate(url);
            if (!Visible)
                Show();
            Activate();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close made by the user is held back; closes from code or from Windows
            // shutdown go ahead.
            if (_continueClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                // The window stays open, the page receives the hide message, and _continueClose is
                // left unchanged.
                PostResult(NplWebApi.MSG_NPL_WEB_GOODS_STOCK_WINDOW_HIDE, null);
                return;
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Uses _menuText rather than MenuName, and the null check allows a window that has no
            // main form.
            _mainForm?.ChangeMenuPopupFlag(false, _menuText);
        }

        // 서버 메시지(필드) -> 웹 응답(속성), 이름이 같은 값끼리 옮긴다
        private static T ConvertTo<T>(object value)
        {
            // Round-trips the value through JSON text, matching names exactly; target members with
            // no source member of the same name keep their defaults.
            return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value, FieldOptions), FieldOptions);
        }

        private void PostResult(int msgId, object data)
        {
            // ResCode 1000 and "Success" are fixed, so every PostResult call reports success to
            // the page, with Data null when no data is given.
            string json = JsonSerializer.Serialize(new NplWebApi.WebMessageResHeader<object> { MsgID = msgId, ResCode = 1000, ResMessage = "Success", Data = data }, FieldOptions);
            // CoreWebView2 is null until initialization finishes, so posting requires the control
            // to be ready.
            _webView.CoreWebView2.PostWebMessageAsJson(json);
        }

        #region 서버 응답을 웹으로
        // 재고 설정 저장
        public void ok(int storageStockUse)
        {
            // The ok overloads differ only in their parameters, and each posts its own receive
            // command ID; the single-int overload reports a saved stock setting.
            PostResult((int)NPL_COMMAND.NPL_MSG_GOODS_STOCK_SETTING_SAVE_RECV, new { StorageStockUse = storageStockUse });
        }

        // 재고 설정 조회
        public void ok(int storageStockUse, int inboundStockType, int returnLossCancelStockType, int isGoodsMinusStock)
        {
            PostResult((int)NPL_COMMAND.NPL_MSG_GOODS_STOCK_SETTING_INFO_RECV, new { StorageStockUse = storageStockUse, InboundStockType = inboundStockType, ReturnLossCancelStockType = returnLossCancelStockType, IsGoodsMinusStock = isGoodsMinusStock });
        }

        // 재고 저장 결과
        public void ok<TGoods, TFail>(int storageStockUse, List<TGoods> goodsStockList, List<TFail> failGoodsList)
        {
            // The generic lists serialize together with their public fields, because FieldOptions
            // includes fields.
            PostResult((int)NPL_COMMAND.NPL_MSG_GOODS_STOCK_SAVE_RECV, new { StorageStockUse = storageStockUse, GoodsStockList = goodsStockList, FailGoodsList = failGoodsList });
        }

        // 재고 관리 조회
        public void ok<TGoods>(int storageStockUse, int inventoryManagement, int inventoryCountNotDisplay, List<TGoods> goodsStockList)
        {
            PostResult((int)NPL_COMMAND.NPL_MSG_GOODS_STOCK_MGR_RECV, new { StorageStockUse = storageStockUse, InventoryManagement = inventoryManagement, InventoryCountNotDisplay = inventoryCountNotDisplay, GoodsStockList = goodsStockList });
        }

        // 결제취소 완료
        public void ok(string oid)
        {
            // Reports the cancelled order through the order-list sender, passing the fixed
            // argument 2.
            NplWebApi.SendGoodsOrderListSale(_webView, oid, 2);
        }

        // 더보기: 매장 사용 현황
        public void ok(int shopCount, string productKey, double useRate, int pcUseCount, int pcTotalCount, int totalMoney, int reportBaseDay, string reportBaseTime)
        {
            // Shop usage data goes through NplWebApi rather than through PostResult.
            NplWebApi.SendShopUseData(_webView, shopCount, productKey, useRate, pcUseCount, pcTotalCount, totalMoney, reportBaseDay, reportBaseTime);
        }

        // 더보기: 매장 연결 상태 (끊기면 0)
        public void NotifyConnectionState(int shopCount, string productKey, int useRate, int pcUseCount, int pcTotalCount, int totalMoney, int reportBaseDay, string reportBaseTime)
        {
            // Sends the same shop-usage fields as the matching ok overload, except that here the
            // use rate arrives as an int.
            NplWebApi.SendShopUseData(_webView, shopCount, productKey, useRate, pcUseCount, pcTotalCount, totalMoney, reportBaseDay, reportBaseTime);
        }

        public void SetConnectionAdminList(List<CONNECTION_ADMIN_INFO> adminList)
        {
            // The admin list is sent as it is, without the envelope that PostResult adds.
            NplWebApi.SendJsonToJavaScript(_webView, adminList);
        }

        public void Kiosk_Deposit(int kioskNo, string kioskTid, int in100Cnt, int in500Cnt, int in1000Cnt, int in5000Cnt, int in10000Cnt)
        {
            // The count for each denomination is copied one to one into the deposit response.
            NplWebApi.SendKioskDeposit(_webView, new NplWebApi.KioskDepositResp { KioskNo = kioskNo, KioskTid = kioskTid, In100Cnt = in100Cnt, In500Cnt = in500Cnt, In1000Cnt = in1000Cnt, In5000Cnt = in5000Cnt, In10000Cnt = in10000Cnt });
        }

        public void Kiosk_UnSentSalesData(int kioskNo, List<KIOSK_UNSENT_SALES_DATA> unsentDataList)
        {
            // Server records are converted by member name into the web sales-data type through
            // ConvertTo.
            NplWebApi.SendKioskUnSentSalesData(_webView, new NplWebApi.KioskUnSentSalesDataResp { KioskNo = kioskNo, UnsentDataList = ConvertTo<List<NplWebApi.UnSentSalesData>>(unsentDataList) });
        }

        public void Kiosk_UnSentSalesDataComplete(int kioskNo, string kioskTid)
        {
            NplWebApi.SendKioskUnSentSalesDataComplete(_webView, kioskNo, kioskTid);
        }

        public void Kiosk_SafeStatus(NPL_MESSAGE_KIOSKNO_SAFE_STATUS_RECV safeStatus)
        {
            // Uses the same name-based conversion for the safe status.
            NplWebApi.SendKioskSafeStatus(_webView, ConvertTo<NplWebApi.KioskSafeStatusResp>(safeStatus));
        }

        public void Kiosk_Withdrawal(int kioskNo, string kioskTid)
        {
            NplWebApi.SendKioskWithdrawal(_webView, new NplWebApi.KioskUnSentSalesDataCompleteReq { KioskNo = kioskNo, KioskTid = kioskTid });
        }

        public void Kiosk_ReceiptReprint(int kioskNo)
        {
            NplWebApi.SendKioskReceiptReprint(_webView, kioskNo);
        }

        public void MsgAlvafenPayApproval(string applNo, string barcode)
        {
            // The approval number and barcode are wrapped in one response and sent to the page.
            NplWebApi.SendJsonToJavaScriptAlvafenPayApprovalResp(_webView, new NplWebApi.AlvafenPayApprovalResp { ApplNo = applNo, Barcode = barcode });
        }

        public void MsgAlvafenPayApprovalComplete(int amount, string applNo, string oid)
        {
            NplWebApi.SendJsonToJavaScriptAlvafenPayApprovalCompleteResp(_webView, new NplWebApi.AlvafenPayApprovalCompleteReq { Amount = amount, ApplNo = applNo, Oid = oid });
        }
        #endregion
    }
}
