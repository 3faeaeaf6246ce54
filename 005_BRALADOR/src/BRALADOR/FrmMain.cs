/*
 * Runs the main window's top menu and action bar, opens server web pages in web-view forms, and
 * keeps proxy broker connections alive. buttonFunc and GetPopupURL turn Korean menu labels into
 * paths on the domain of the connection stored under PendingConnectionKey. NewWebViewForm,
 * OpenWebSubPage and OpenWebPageAsURL either create a FrmWebView or reuse one looked up through
 * FormRegistry. The action bar has three fixed buttons followed by quick-menu buttons built from
 * AppSettings, and one click handler dispatches on button text. PPRXOpenBroker is given this
 * form's handle and message number 1199, WndProc handles that message, and ProxyHandleNames maps
 * each broker handle back to its product key.
 */
namespace BRALADOR
{
    using App.Services;
    using BRALADOR.Class;
    using BRALADOR.Core;
    using BRALADOR.CustomControl;
    using NPL.Popup;
    using NPL.Properties;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class FrmMain : Form
    {
        #region 메뉴 버튼 이미지

        /// <summary>
        /// Each MouseEnter handler has a matching MouseLeave handler below that puts back the plain
        /// image, so hover swaps only BackgroundImage and never touches the Image overlay that
        /// ChangeMenuPopupFlag sets.
        /// </summary>
        private void pb_store_MouseEnter(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 오버 시
            storeMenuButton.BackgroundImage = Resources.TOPMENUBTN_STORE_HOVER;
            // Cursor is the form's own cursor, so it changes for the whole form until a MouseLeave
            // handler sets it back to Default.
            Cursor = Cursors.Hand;
        }

        private void pb_member_MouseEnter(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 오버 시
            memberMenuButton.BackgroundImage = Resources.TOPMENUBTN_MEMBER_HOVER;
            Cursor = Cursors.Hand;
        }

        private void pb_charge_MouseEnter(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 오버 시
            chargeMenuButton.BackgroundImage = Resources.TOPMENUBTN_CHARGE_HOVER;
            Cursor = Cursors.Hand;
        }

        private void pb_payment_MouseEnter(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 오버 시
            paymentMenuButton.BackgroundImage = Resources.TOPMENUBTN_PAYMENT_HOVER;
            Cursor = Cursors.Hand;
        }

        private void pb_goods_MouseEnter(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 오버 시
            goodsMenuButton.BackgroundImage = Resources.TOPMENUBTN_GOODS_HOVER;
            Cursor = Cursors.Hand;
        }

        private void pb_report_MouseEnter(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 오버 시
            reportMenuButton.BackgroundImage = Resources.TOPMENUBTN_REPORT_HOVER;
            Cursor = Cursors.Hand;
        }

        private void pb_more_MouseEnter(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 오버 시
            seeMoreMenuButton.BackgroundImage = Resources.TOPMENUBTN_SEEMORE_HOVER;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Restores the normal background and cursor. The overlay set by ChangeMenuPopupFlag stays
        /// on, because it lives in Image rather than BackgroundImage.
        /// </summary>
        private void pb_store_MouseLeave(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 벗어날 시
            storeMenuButton.BackgroundImage = Resources.TOPMENUBTN_STORE;
            Cursor = Cursors.Default;
        }

        private void pb_member_MouseLeave(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 벗어날 시
            memberMenuButton.BackgroundImage = Resources.TOPMENUBTN_MEMBER;
            Cursor = Cursors.Default;
        }

        private void pb_charge_MouseLeave(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 벗어날 시
            chargeMenuButton.BackgroundImage = Resources.TOPMENUBTN_CHARGE;
            Cursor = Cursors.Default;
        }

        private void pb_payment_MouseLeave(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 벗어날 시
            paymentMenuButton.BackgroundImage = Resources.TOPMENUBTN_PAYMENT;
            Cursor = Cursors.Default;
        }

        private void pb_goods_MouseLeave(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 벗어날 시
            goodsMenuButton.BackgroundImage = Resources.TOPMENUBTN_GOODS;
            Cursor = Cursors.Default;
        }

        private void pb_marketing_MouseLeave(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 벗어날 시
            marketingMenuButton.BackgroundImage = Resources.TOPMENUBTN_MARKETING;
            Cursor = Cursors.Default;
        }

        private void pb_report_MouseLeave(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 벗어날 시
            reportMenuButton.BackgroundImage = Resources.TOPMENUBTN_REPORT;
            Cursor = Cursors.Default;
        }

        private void pb_more_MouseLeave(object sender, EventArgs e)
        {
            // 이미지 변경: 마우스 벗어날 시
            seeMoreMenuButton.BackgroundImage = Resources.TOPMENUBTN_SEEMORE;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Paint handler that draws the top bar's separator line.
        /// </summary>
        private void panel11_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            using (Pen pen = new Pen(Color.FromArgb(64, 64, 64), 2))
            {
                // The line spans topBarPanel's width whichever control raised the event. With pen
                // width 2 drawn at y = 1, it covers roughly rows 0 to 2.
                g.DrawLine(pen, 0, 1, topBarPanel.Width, 1);
            }
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            // The icon is drawn at its native pixel size with its top-left corner at (26, 23).
            Image inventory = Resources.ACTION_HAMBURGER;
            Point inventoryLocation = new Point(26, 23);
            e.Graphics.DrawImage(inventory, new Rectangle(inventoryLocation, new Size(inventory.Width, inventory.Height)));
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only presses inside the 68x58 top-left area toggle the left detail window. A press
            // at (70, 10), for example, is ignored.
            Rectangle panelBounds = new Rectangle(0, 0, 68, 58);
            if (panelBounds.Contains(e.Location))
            {
                ToggleLeftDetailWindow(null, null);
            }
        }
        #endregion

        /// <summary>
        /// Opens the web view for a menu label. For the "주문내역" label the URL carries a filter
        /// suffix; for other labels subText, if given, chooses the page while buttonText still
        /// names the form.
        /// </summary>
        public void NewWebViewForm(string buttonText, string subText = "") // 버튼에 연결된 URL을 웹뷰에 표시하는 함수
        {
            if (buttonText == "주문내역")
            {
                string goodsJson = "";
                // The suffix is "0" when the local zone type is 0. Otherwise it lists the PC
                // number range of each goods zone.
                if (AppSettings.getInstance.LocalZone.ZoneType == 0)
                {
                    goodsJson += "0";
                }
                else
                {
                    bool bFlag = false;
                    // Only the first six zone slots are read, so GoodsZone and ZoneInfoList need
                    // at least six entries here.
                    for (int i = 0; i < 6; i++)
                    {
                        if (AppSettings.getInstance.LocalZone.GoodsZone[i] == 1)
                        {
                            if (bFlag) { goodsJson += "|"; }
                            // Ranges are written as "start:end" and joined by "|". If slots 0 and
                            // 2 are flagged with ranges 1–20 and 41–60, the result is
                            // "1:20|41:60".
                            goodsJson += AppSettings.getInstance.ZoneInfoList[i].StartPcNo.ToString() + ":" + AppSettings.getInstance.ZoneInfoList[i].EndPcNo.ToString();
                            bFlag = true;
                        }
                    }
                }
                // EscapeDataString encodes ':' and '|', so "1:20|41:60" becomes "1%3A20%7C41%3A60"
                // and stays a single path segment.
                string encodedGoodsJson = Uri.EscapeDataString(goodsJson);
                string strUrl = buttonFunc(buttonText) + "/" + encodedGoodsJson;
                FrmWebView frm2 = new FrmWebView(this, buttonText, strUrl) { Text = buttonText, Size = new Size(1610, 777) };
                frm2.SetFormSize();
                frm2.Show();
                // With subText "처음" the form is created and shown, then hidden at once, so it
                // exists without staying on screen. This branch never calls ChangeMenuPopupFlag.
                if (subText == "처음")
                {
                    frm2.Hide();
                    return;
                }
            }
            else
            {
                // A non-empty subText picks the sub-page URL, while the title and the menu tag
                // stay buttonText. This lets OpenWebSubPage open a sub-page inside its parent
                // menu's form.
                FrmWebView frm = new FrmWebView(this, buttonText, buttonFunc(subText == "" ? buttonText : subText)) { Text = buttonText, Size = new Size(1610, 850) };
                frm.SetFormSize();
                // Sets the menu button overlay before the form is shown.
                ChangeMenuPopupFlag(true, buttonText);
                frm.Show();
            }


        }
        /// <summary>
        /// Same as the non-order branch of NewWebViewForm, but takes a ready URL and does not call
        /// SetFormSize.
        /// </summary>
        private void OpenWebViewForm(string menuText, string strUrl)
        {
            FrmWebView frm = new FrmWebView(this, menuText, strUrl) { Text = menuText, Size = new Size(1610, 850) };
            ChangeMenuPopupFlag(true, menuText);
            frm.Show();
        }
        /// <summary>
        /// Builds the page URL for a menu label from the pending connection's domain. "매장" and
        /// "마케팅" both lead to /shop, and a label with no case returns a fixed fallback address
        /// instead of a domain URL.
        /// </summary>
        private string buttonFunc(string buttonText)
        {
            string strUrl = "https://" + proxyConnections[PendingConnectionKey].Domain;
            switch (buttonText)
            {
                case "매장": strUrl = strUrl + "/shop"; break;
                case "회원": strUrl = strUrl + "/member"; break;
                case "요금": strUrl = strUrl + "/ticket"; break;
                case "결제": strUrl = strUrl + "/sales"; break;
                case "상품": strUrl = strUrl + "/goods"; break;
                case "마케팅": strUrl = strUrl + "/shop"; break;
                case "보고서": strUrl = strUrl + "/report"; break;
                case "더보기": strUrl = strUrl + "/more"; break;
                case "주문내역": strUrl = strUrl + "/popup/takeOrder"; break;
                case "시스템 로그": strUrl = strUrl + "/report/logsystem"; break;
                case "상품재고 확인": strUrl = strUrl + "/goods/stocklist"; break;
                default: strUrl = "https://microsoft.com"; break;
            }
            return strUrl;
        }

        /// <summary>
        /// Builds URLs for popup pages the same way buttonFunc does. Most paths end in '/', so
        /// callers can append an id; the last two do not.
        /// </summary>
        public string GetPopupURL(string sButtonText)
        {
            string strUrl = "https://" + proxyConnections[PendingConnectionKey].Domain;
            switch (sButtonText)
            {
                case "요금제 판매": strUrl += "/popup/salesticket/"; break;
                case "서비스시간 지급": strUrl += "/popup/servicetime/"; break;
                case "회원정보": strUrl += "/popup/member/detail/"; break;
                case "메시지 보내기": strUrl += "/popup/chatting/"; break;
                case "차감내역": strUrl += "/popup/deduct/"; break;
                case "유료게임 등록": strUrl += "/popup/paidgame/regist/"; break;
                case "게임이용등급 등록": strUrl += "/popup/gamerating/regist/"; break;
                case "차단 프로그램 등록": strUrl += "/popup/program/block/"; break;
                case "피카플레이": strUrl += "/popup/more/jallafenApp"; break;
                case "체크리스트": strUrl += "/popup/checklist"; break;
                default: strUrl = "https://microsoft.com"; break;
            }
            return strUrl;
        }

        private void pb_url_Click(object sender, EventArgs e)
        {
            FrmURL frm = new FrmURL();
            frm.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the whole action bar: the three fixed buttons first, then the quick-menu
        /// buttons.
        /// </summary>
        private void InitActionButtons()
        {
            // Removes controls from the last index down so the indexes still to be visited stay
            // valid, and disposes each one to free its handle.
            for (int i = actionButtonPanel.Controls.Count - 1; i >= 0; i--)
            {
                Control ctrl = actionButtonPanel.Controls[i];
                actionButtonPanel.Controls.Remove(ctrl);
                ctrl.Dispose();
            }

            // Fixed buttons are 86 wide on a 90 pitch, at x = 64, 154 and 244, so each is followed
            // by a 4-pixel gap.
            int xStart = 64;
            int buttonWidth = 86;
            string[] buttonTexts = new string[] { "인수인계", "당일매출", "자리배치" };
            for (int i = 0; i < 3; i++)
            {
                UcActionButton actionButton = new UcActionButton
                {
                    Size = new Size(buttonWidth, 34),
                    Location = new Point(xStart + i * 90, 12),
                    Text = buttonTexts[i],
                    Image1 = Resources.ACTION_BTN_L,
                    Image2 = Resources.ACTION_BTN_M,
                    Image3 = Resources.ACTION_BTN_R
                };
                actionButton.FlatAppearance.BorderColor = Color.FromArgb(53, 54, 58);
                actionButton.Click += DynamicButton_Click;
                actionButtonPanel.Controls.Add(actionButton);
            }
            // Quick-menu buttons start at x = 334, which is 64 + 3 × 90, directly after the fixed
            // buttons.
            AddDynamicButtons();
        }

        /// <summary>
        /// Finds quick-menu buttons by the "SubToolbar" part of their Name. The fixed buttons get
        /// no Name, so they are not matched.
        /// </summary>
        public void RemoveDynamicButtons()
        {
            // ToList takes a snapshot first, so removing controls does not change the sequence
            // being looped over.
            foreach (var btn in actionButtonPanel.Controls.OfType<UcActionButton>().Where(x => x.Name.Contains("SubToolbar")).ToList())
            {
                actionButtonPanel.Controls.Remove(btn);
                btn.Dispose();
            }
        }
        /// <summary>
        /// Appends one button per quick-menu entry. Each button's width follows its measured text
        /// and the buttons are packed left to right.
        /// </summary>
        public void AddDynamicButtons()
        {
            List<Win32Api.NPL_MESSAGE_QUICK_MENU_INFO> quickMenuList
                        = AppSettings.getInstance.QuickMenuList;

            int count = quickMenuList.Count;
            int xOffset = 334;

            using (Graphics g = CreateGraphics())
            {
                for (int i = 0; i < count; i++)
                {
                    string menuName = quickMenuList[i].MenuName;
                    // Measuring needs a Graphics, so one is created from the form and disposed
                    // after the loop.
                    SizeF textSize = g.MeasureString(menuName, Font);
                    // Adds 30 pixels of padding to the truncated text width. A text 50.7 wide
                    // gives a button 80 wide, and with the 4-pixel gap the next button starts at
                    // 334 + 84 = 418.
                    int dynamicWidth = (int)(textSize.Width) + 30;
                    UcActionButton dynamicButton = new UcActionButton
                    {
                        Size = new System.Drawing.Size(dynamicWidth, 34),
                        Location = new Point(xOffset, 12),
                        Text = menuName,
                        Name = "SubToolbarBtn" + (i + 1).ToString(),
                        Image1 = Resources.ACTION_BTN_ADD_L,
                        Image2 = Resources.ACTION_BTN_ADD_M,
                        Image3 = Resources.ACTION_BTN_ADD_R
                    };
                    xOffset += dynamicWidth + 4;
                    dynamicButton.FlatAppearance.BorderColor = Color.FromArgb(53, 54, 58);
                    dynamicButton.Click += DynamicButton_Click;
                    actionButtonPanel.Controls.Add(dynamicButton);
                }
            }
        }
        /// <summary>
        /// Shared click handler for both fixed and quick-menu buttons, dispatching on the button's
        /// Text. A quick-menu entry whose name equals a fixed label takes the fixed branch.
        /// </summary>
        private void DynamicButton_Click(object sender, EventArgs e)
        {
            if (sender is Button clickedButton)
            {
                if (clickedButton.Text == "인수인계")
                {
                    // The handover request is sent only when FormRegistry.cbl("", true) returns
                    // false. Otherwise the click does nothing.
                    if (!FormRegistry.cbl("", true))
                    {
                        NewStoreExchange();
                        return;
                    }

                }
                else if (clickedButton.Text == "자리배치")
                {
                    string seatCotrol = "메인-자리배치";
                    if (!authority.IsAuthorityFromName(seatCotrol)) {
                        FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                        return;
                    }
                    // Refreshes the zone snapshot from AppSettings before the seat table is built,
                    // because the new MainTableView uses it.
                    pcZoneInfoList.Clear();
                    pcZoneInfoList.AddRange(AppSettings.getInstance.ZoneInfoList);
                    localZoneInfo = AppSettings.getInstance.LocalZone;

                    mainTableView = new MainTableView(true, this);
                    this.AddControl(mainTableView, null);

                    mainTableView.customPanel._mainForm = this;
                    mainTableView.BringToFront();
                    // Switches the bar into seat-layout mode: the action buttons and bottom toggle
                    // are hidden, the seat layout panel is shown, and zone 1 is selected before
                    // the layout is redone.
                    actionButtonPanel.Visible = false;
                    seatLayoutPanel.Visible = true;
                    bottomToggleButton.Visible = false;
                    OnZone1Click(sender, e);
                    LayoutControls(null, null);
                }
                else if (clickedButton.Text == "당일매출")
                {
                    string salesControl = "메인-당일매출확인";
                    if (!authority.IsAuthorityFromName(salesControl))
                    {
                        FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                        return;
                    }

                    // Opens the report menu the same way a click on its button does.
                    OnMenuPictureClick(reportMenuButton, null);
                }
                else
                {
                    // Finds the quick-menu entry by display name. The first match wins, and if
                    // none matches nothing happens.
                    foreach (Win32Api.NPL_MESSAGE_QUICK_MENU_INFO quickMenu in AppSettings.getInstance.QuickMenuList)
                    {
                        if (quickMenu.MenuName == clickedButton.Text)
                        {
                            OpenWebPageAsURL(quickMenu.LinkUrl, clickedButton.Text);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a sub-page inside its parent menu's form. Only "시스템 로그" (parent "보고서") and "상품재고
        /// 확인" (parent "상품") are recognised; any other tag shows an error message.
        /// </summary>
        public void OpenWebSubPage(string subTag)
        {

            string strMenuText = "";

            switch (subTag)
            {
                case "시스템 로그": strMenuText = "보고서"; break;
                case "상품재고 확인": strMenuText = "상품"; break;
                default:
                    FrmMessageBox.MsgBox("잘못된 주소", null, "알림", MessageBoxButtons.OK);
                    return;
            }

            FrmWebView popup = (FrmWebView)FormRegistry.cbl(strMenuText);
            if (popup == null)
            {
                // No form exists for the parent yet, so one is created with the parent label as
                // title and the sub-page URL as content.
                NewWebViewForm(strMenuText, subTag);
            }
            else
            {
                // A form for the parent already exists, so the sub-page URL is passed to it
                // instead of opening a second window.
                popup.ol(buttonFunc(subTag));
            }
        }

        /// <summary>
        /// Handles quick-menu actions. An empty url means a built-in action chosen by menu name;
        /// otherwise the url is a server path opened in the matching menu's web view.
        /// </summary>
        public void OpenWebPageAsURL(string url, string menuName)
        {
            string strBuffer = "";
            string menuText = "";

            if (url == "")
            {
                if (menuName == "회원검색")
                {
                    ShowMemberSearch();
                }
                else if (menuName == "알림")
                {
                    OnNotificationClick(null, null);
                }
                else if (menuName == "피카플레이")
                {
                    OnJallaFenClick(null, null);
                }
                else if (menuName == "예약내역")
                {
                    OnReserveListClick(null, null);
                }
                else if (menuName == "연결이상")
                {
                    OnWrongConnectClick(null, null);
                }
                else if (menuName == "업데이트")
                {
                    OnReserveListClick(null, null);
                }
                else if (menuName == "주문내역")
                {
                    OpenOrderHistory(null, null);
                }
                else if (menuName == "좌석일괄정리")
                {
                    // An empty list is passed with SEATCLEAR_ALL, so the command names no single
                    // seat.
                    List<int> newList = new List<int>();
                    SetPcState(newList, PcCommands.PcStateSet.SEATCLEAR_ALL);
                }
                else if (menuName == "체크리스트")
                {
                    OpenPopup(menuName, GetPopupURL(menuName), "");
                }
                else if (menuName == "관리자변경")
                {
                    SendNplServer_MSG_NPL_LOGIN_ADMIN_LIST();
                }
                else
                {
                    // Any other name with no URL is treated as a filter name for the second table
                    // view.
                    mainTableView2.ApplyPanelFilter(menuName);
                }
                return;
            }

            if (menuName == "현금출납부")
            {
                // Takes the domain root by removing "/more" from the "더보기" URL, then appends the
                // server path. The cash book opens as a popup instead of a menu form.
                strBuffer = buttonFunc("더보기").Replace("/more", "") + url;
                OpenPopup(menuName, strBuffer, "");
            }
            else
            {
                // Segments are checked in order and the first match wins, so a path holding both
                // "/shop/" and "/member/" goes to "매장". If none matches, menuText and strBuffer
                // stay empty.
                if(url.Contains("/shop/"))
                {
                    menuText = "매장";
                    strBuffer = buttonFunc(menuText).Replace("/shop", "") + url;
                }
                else if(url.Contains("/member/"))
                {
                    menuText = "회원";
                    strBuffer = buttonFunc(menuText).Replace("/member", "") + url;
                }
                else if (url.Contains("/ticket/"))
                {
                    menuText = "요금";
                    strBuffer = buttonFunc(menuText).Replace("/ticket", "") + url;
                }
                else if (url.Contains("/sales/"))
                {
                    menuText = "결제";
                    strBuffer = buttonFunc(menuText).Replace("/sales", "") + url;
                }
                else if (url.Contains("/goods/"))
                {
                    menuText = "상품";
                    strBuffer = buttonFunc(menuText).Replace("/goods", "") + url;
                }
                else if (url.Contains("/report/"))
                {
                    menuText = "보고서";
                    strBuffer = buttonFunc(menuText).Replace("/report", "") + url;
                }
                else if (url.Contains("/more/"))
                {
                    menuText = "더보기";
                    strBuffer = buttonFunc(menuText).Replace("/more", "") + url;
                }

                // Reuses the open form for that menu if there is one; otherwise opens a new one
                // and sets the menu's overlay.
                FrmWebView popup = (FrmWebView)FormRegistry.cbl(menuText);
                if (popup == null)
                {
                    OpenWebViewForm(menuText, strBuffer);
                }
                else
                {
                    popup.ol(strBuffer);
                }
            }

        }

        /// <summary>
        /// Sends the base-info request on the main connection, only when the admin has the
        /// "메인-인수인계" right.
        /// </summary>
        private void NewStoreExchange()
        {
            string seatCotrol = "메인-인수인계";
            if (!authority.IsAuthorityFromName(seatCotrol)) {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }

            serverMessenger.SendBaseInfoRequest(connectionHandle, adminName);
        }

        /// <summary>
        /// Shows or clears the overlay image on a top menu button, keyed by its Korean label.
        /// Unknown tags are ignored.
        /// </summary>
        public void ChangeMenuPopupFlag(bool bFlag, string sTag)
        {
            switch (sTag)
            {
                case "매장": storeMenuButton.Image = bFlag ? Resources.TOPMENUBTN_STORE_SHOW : null; break;
                case "회원": memberMenuButton.Image = bFlag ? Resources.TOPMENUBTN_MEMBER_SHOW : null; break;
                case "요금": chargeMenuButton.Image = bFlag ? Resources.TOPMENUBTN_CHARGE_SHOW : null; break;
                case "결제": paymentMenuButton.Image = bFlag ? Resources.TOPMENUBTN_PAYMENT_SHOW : null; break;
                case "상품": goodsMenuButton.Image = bFlag ? Resources.TOPMENUBTN_GOODS_SHOW : null; break;
                case "마케팅": marketingMenuButton.Image = bFlag ? Resources.TOPMENUBTN_MARKETING_SHOW : null; break;
                case "보고서": reportMenuButton.Image = bFlag ? Resources.TOPMENUBTN_REPORT_SHOW : null; break;
                case "더보기": seeMoreMenuButton.Image = bFlag ? Resources.TOPMENUBTN_SEEMORE_SHOW : null; break;
            }
        }


        /// <summary>
        /// Entries with Type 0 are passed as main, so ConnectToServer also updates connectionHandle
        /// for them.
        /// </summary>
        public void ConnectToAllServers() // 모든 서버에 연결
        {
            foreach (var kvp in proxyConnections)
            {
                var connInfo = kvp.Value;
                ConnectToServer(connInfo.ServerIp, connInfo.ServerPort, connInfo.ProductKey, connInfo.Type == 0); // 각 서버 연결 시도
            }
        }

        /// <summary>
        /// Skips the main entry (Type 0) and connects only the others.
        /// </summary>
        public void ConnectToAllSubServers() // 모든 서브 서버에 연결
        {
            foreach (var kvp in proxyConnections)
            {
                var connInfo = kvp.Value;
                if (connInfo.Type != 0)
                    ConnectToServer(connInfo.ServerIp, connInfo.ServerPort, connInfo.ProductKey, connInfo.Type == 0); // 각 서버 연결 시도
            }
        }
        /// <summary>
        /// Opens a broker connection for a known product key, or reuses it if the current handle is
        /// valid. Zero and -1 both count as not connected.
        /// </summary>
        public void ConnectToServer(string ip, int port, string productKey, bool mainFlag = false) // 서버에 연결
        {
            if (!proxyConnections.TryGetValue(productKey, out var connInfo)) return;

            // The address is passed to the native call as ASCII bytes, and the port is narrowed to
            // short.
            byte[] serverIp = System.Text.Encoding.ASCII.GetBytes(ip);
            if (proxyConnections.ContainsKey(productKey))
            {
                IntPtr connHandle = proxyConnections[productKey].Handle;
                if (connHandle == IntPtr.Zero || connHandle == new IntPtr(-1))
                {
                    // Message number 1199 and this form's handle are given to the broker, and
                    // WndProc handles message 1199 below.
                    connHandle = Win32Api.PPRXOpenBroker(serverIp, (short)port, this.Handle, 1199, 11L); // 새로 연결

                }
                // Records the reverse mapping so WndProc can find the product key from the handle
                // carried in WParam.
                ProxyHandleNames[connHandle] = productKey;
                proxyConnections[productKey].Handle = connHandle;

                if (mainFlag)
                {
                    // Demotes any previous main entry to Type 1, so after this block only this
                    // entry has Type 0 and connectionHandle points to it.
                    foreach (var kvp in proxyConnections)
                    {
                        if (kvp.Value.Type == 0) kvp.Value.Type = 1;
                    }
                    proxyConnections[productKey].Type = 0;
                    connectionHandle = connHandle;
                }
            }
        }

        /// <summary>
        /// Reconnects only when the handle is -1, the value set after a close in WndProc. A handle
        /// of zero is left alone here.
        /// </summary>
        public void CheckConnection(ProxyConnectionInfo connInfo)
        {
            
            if (connInfo.Handle == (IntPtr)(-1))
            {
                // UI 스레드에서 안전하게 연결 시도
                if (this != null && this.IsHandleCreated && !this.IsDisposed)
                {
                    try
                    {
                        // Invoke runs ConnectToServer on the UI thread, which owns this form's
                        // window handle, and waits for it to finish.
                        this.Invoke(new Action(() =>
                        {
                            ConnectToServer(connInfo.ServerIp, connInfo.ServerPort, connInfo.ProductKey, connInfo.Type == 0);
                        }));
                    }
                    catch (ObjectDisposedException)
                    {
                        // 폼이 이미 해제된 경우 무시
                    }
                }
            }
        }
        /// <summary>
        /// Handles broker notifications. Every other message goes straight to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == 1199)
                {
                    IntPtr connHandle = m.WParam;
                    // Notifications for handles that are not mapped, or whose product key has no
                    // entry, are passed on untouched.
                    if (!ProxyHandleNames.TryGetValue(connHandle, out var productKey) ||
                        !proxyConnections.TryGetValue(productKey, out var connInfo))
                    {
                        base.WndProc(ref m);
                        return;
                    }

                    // The low word of LParam is the event code and the high word a status. For
                    // example, LParam 0x00050002 gives event 2 with status 5.
                    int nParam1 = (short)(int)m.LParam;
                    int nParam2 = (short)(((int)m.LParam >> 16) & 0xFFFF);

                    switch (nParam1)
                    {
                        case 1:
                            if (nParam2 == 0)
                            {
                                // Status 0 on event 1 sends the connect message. The admin name is
                                // sent only on the pending connection; other connections send an
                                // empty name.
                                serverMessenger.SendNplServer_MSG_CONNECT(connHandle, productKey == PendingConnectionKey ? adminName : "", proxyConnections[productKey].Token, "2025010101");
                            }
                            else
                            {
                                // Any non-zero status closes the broker and marks the entry with
                                // -1, so CheckConnection will reconnect it later.
                                Win32Api.PPRXCloseBroker(connHandle);
                                proxyConnections[productKey].Handle = (IntPtr)(-1);

                                // Only a failure on the main entry tells the login form, if one is
                                // open.
                                if (proxyConnections.ContainsKey(productKey) && proxyConnections[productKey].Type == 0)
                                {

                                    FrmLogin loginForm1 = (FrmLogin)FormRegistry.cbl("로그인");
                                    if (loginForm1 != null)
                                    {
                                        loginForm1.CheckDorbeVikConnection();
                                    }
                                }

                                // The stale handle is removed so a later notification carrying the
                                // same value is not matched to this key.
                                ProxyHandleNames.Remove(connHandle);
                            }
                            break;

                        case 2:
                            if (nParam2 == 0)
                            {
                                // Event 2 with status 0 passes processing of the connection's data
                                // to HandleProxyMessage.
                                HandleProxyMessage(connHandle, productKey);
                            }
                            else
                            {
                                byte[] buffMsg = new byte[513];
                                // The 513-byte buffer with a 512 limit leaves one spare byte after
                                // the text the broker writes.
                                Win32Api.PPRXGetErrorMsg((short)nParam2, buffMsg, 512);
                                string errorMsg = System.Text.Encoding.Default.GetString(buffMsg);

                                Win32Api.PPRXCloseBroker(connHandle);
                                proxyConnections[productKey].Handle = (IntPtr)(-1);
                                ProxyHandleNames.Remove(connHandle);
                            }
                            break;

                        // Event 8 closes and resets the connection whatever its status.
                        case 8:
                            Win32Api.PPRXCloseBroker(connHandle);
                            proxyConnections[productKey].Handle = (IntPtr)(-1);

                            ProxyHandleNames.Remove(connHandle);
                            break;

                        default:
                            if (nParam2 != 0)
                            {
                                byte[] buffMsg = new byte[513];
                                Win32Api.PPRXGetErrorMsg((short)nParam2, buffMsg, 512);
                                string errorMsg = System.Text.Encoding.Default.GetString(buffMsg);
                            }
                            break;
                    }
                }

                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so one bad notification cannot escape
                // the message loop.
                Logger.Write(ex, LogLevel.Error);
            }
        }
    }
}
