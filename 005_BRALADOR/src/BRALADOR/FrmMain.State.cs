using App.Services;
using BRALADOR.Class;
using BRALADOR.Core;
using BRALADOR.CustomControl;
using NPL.Dao;
using NPL.Popup;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;
using static BRALADOR.Core.Win32Api;

namespace BRALADOR
{
    /// <summary>
    /// FrmMain 의 생성자, 상태, 그리고 다른 조각 파일들이 부르는 메서드
    /// </summary>
    public partial class FrmMain : Form
    {
        // 주문 조리/처리 상태
        private const int pCOOK_COMPLETE = 2;
        private const int pORDER_COMPLETE = 3;

        // 매장(서버) 연결 정보가 저장되는 레지스트리 (하위 키 이름 = ProductKey)
        internal const string CounterRegistryPath = @"SOFTWARE\QuareRa\AlvafenAI\Counter";
        /// <summary>
        /// This string is passed unchanged in the connect handshake.
        /// </summary>
        private const string CounterVersion = "2025010101";

        #region 상태

        internal NplServerSender serverMessenger;
        private AuthorityMap authority;
        private SoundPlayerService authorityHelper;
        private MessageHelper messageHelper;
        private IniFile settingIni;
        private AxAlraTec.AxCALLEMEXPayOcx CALLEMEXPay;
        private ContextMenuStrip contextMenu;
        private BRALADOR.Popup.FrmDeveloperLog developerLog;
        private FrmTrayNotification trayNotification;
        private BalloonLayeredForm balloonForm;
        private MainTableView mainTableView;
        private readonly object syncLock = new object();

        public Dictionary<string, ProxyConnectionInfo> proxyConnections = new Dictionary<string, ProxyConnectionInfo>();
        public Dictionary<IntPtr, string> ProxyHandleNames = new Dictionary<IntPtr, string>();
        /// <summary>
        /// ShopConnectDelete refuses to remove the shop whose key matches this.
        /// </summary>
        public string PendingConnectionKey = "";
        /// <summary>
        /// A value of -1, like IntPtr.Zero, is treated as no connection.
        /// </summary>
        public IntPtr connectionHandle = new IntPtr(-1);

        public string adminName = "";
        public int adminNo;
        public int AuthoritySeqNo;
        public string WebToken = "";
        public string SerialNumber = "";
        public string CounterPid = "";
        public string AdminName => adminName;

        internal Dictionary<int, NPL_MESSAGE_MAIN_INFO_DATA_TPC> TpcInfoList = new Dictionary<int, NPL_MESSAGE_MAIN_INFO_DATA_TPC>();
        private List<NPL_MESSAGE_MAIN_INFO_DATA_WAITMEMBER> WaitMemberList = new List<NPL_MESSAGE_MAIN_INFO_DATA_WAITMEMBER>();
        private List<NPL_MESSAGE_MAIN_INFO_DATA_CALCMEMBER> CalcMemberList = new List<NPL_MESSAGE_MAIN_INFO_DATA_CALCMEMBER>();
        private NPL_MESSAGE_GOODS_SALE_SEND goodsSaleSendInfo;
        private NPL_MESSAGE_PAYMENT_CANCEL_SEND paymentCancelSendInfo;
        internal NPL_MESSAGE_PAYMENT_CANCEL_SEND LastPaymentCancelInfo { get => paymentCancelSendInfo; set => paymentCancelSendInfo = value; }

        private List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> pcZoneInfoList = new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO>();
        private LOCAL_ZONE_INFO localZoneInfo;
        private int selectedPcNo;

        private int SalesTotalAmount;
        private int SalesCashAmount;
        private int SalesCardAmount;
        private int SalesOtherAmount;

        private Point memNameLocation;
        private Point memIdLocation;
        private Point gradeNameLocation;
        private Point ageLevelNameLocation;
        private bool isLoaded;
        private bool isDragPending;
        private Point dragStartPoint;
        private string barcodeBuffer = "";

        #endregion

        public FrmMain()
        {
            InitializeComponent();

            serverMessenger = new NplServerSender(this);
            authority = new AuthorityMap();
            authorityHelper = new SoundPlayerService();
            messageHelper = new MessageHelper();
            settingIni = new IniFile(AppSettings.SettingPath);
            localZoneInfo = AppSettings.getInstance.LocalZone;

            contextMenu = new ContextMenuStrip();
            contextMenu.Opening += OnContextMenuOpening;

            mainTableView2.MainForm = this;
            mainTableView2.customPanel._mainForm = this;
            // Cell placement is the starting mode, and GetTopButtonString reads this tag.
            positionModeIcon.Tag = "T";
            freePositionIcon.Tag = "F";

            // Shops must be loaded before ApplyServerSetting, which overwrites ServerIp and
            // ServerPort on every loaded entry. In the other order the registry values would win.
            LoadProxyConnections();
            ApplyServerSetting();

            try
            {
                // A missing library or entry point is only logged, so the form still opens. Any
                // other exception propagates out of the constructor.
                Win32Api.PPRXInitProxy();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                Logger.Write(ex, LogLevel.Error);
            }

            // KIS 단말기(ActiveX)는 영수증 출력에 쓴다
            if (AppSettings.getInstance.CardReaderInfo.ReaderType == 1)
            {
                // Any failure is logged, and CALLEMEXPay may be left null or uncreated.
                try
                {
                    CALLEMEXPay = new AxAlraTec.AxCALLEMEXPayOcx();
                    // Mono의 AxHost는 ActiveX 컨트롤을 만들지 못한다: 그때만 창 없는 단말기 장치를 붙인다
                    try { CALLEMEXPay.CreateControl(); }
                    catch (NotSupportedException) { AlraTec.CALLEMEXPayDevice.Attach(CALLEMEXPay); }
                }
                catch (Exception ex)
                {
                    Logger.Write(ex, LogLevel.Error);
                }
            }
        }

        // 레지스트리에 등록된 매장(서버) 연결 정보를 읽는다
        private void LoadProxyConnections()
        {
            // The key is read from the current user's hive and opened read-only. A missing key
            // leaves no shops.
            using (RegistryKey counterKey = Registry.CurrentUser.OpenSubKey(CounterRegistryPath, false))
            {
                if (counterKey == null)
                    return;

                foreach (string productKey in counterKey.GetSubKeyNames())
                {
                    using (RegistryKey shopKey = counterKey.OpenSubKey(productKey, false))
                    {
                        // A missing or non-numeric ServerPort becomes 0.
                        int.TryParse(shopKey.GetValue("ServerPort", "0").ToString(), out int serverPort);
                        // New entries start with Handle -1, meaning not connected; each subkey
                        // name becomes both the dictionary key and ProductKey.
                        proxyConnections[productKey] = new ProxyConnectionInfo
                        {
                            Handle = new IntPtr(-1),
                            Type = 1,
                            ServerIp = shopKey.GetValue("ServerIp", "").ToString(),
                            ServerPort = serverPort,
                            Domain = shopKey.GetValue("Domain", "").ToString(),
                            ShopName = shopKey.GetValue("ShopName", "").ToString(),
                            ProductKey = productKey,
                            Token = shopKey.GetValue("Token", "").ToString(),
                            RegDate = shopKey.GetValue("RegDate", "").ToString()
                        };
                    }
                }
            }
        }

        // 설정된 NPL 서버 (환경변수 NPL_SERVER_ADDRESS / NPL_SERVER_PORT 우선): 등록된 매장 목록이 이 서버를 가리킨다
        private void ApplyServerSetting()
        {
            // The environment variable wins whenever it exists. One that is set but empty is not
            // null, so it hides the config value and the method returns without changing anything.
            string serverAddress = Environment.GetEnvironmentVariable("NPL_SERVER_ADDRESS") ?? ConfigurationManager.AppSettings["NplServerAddress"];
            if (string.IsNullOrEmpty(serverAddress))
                return;

            // The port comes from its own source, independent of where the address came from. A
            // missing or non-numeric port becomes 0 and is still written to every shop.
            int.TryParse(Environment.GetEnvironmentVariable("NPL_SERVER_PORT") ?? ConfigurationManager.AppSettings["NplServerPort"], out int serverPort);
            foreach (ProxyConnectionInfo connInfo in proxyConnections.Values)
            {
                connInfo.ServerIp = serverAddress;
                connInfo.ServerPort = serverPort;
            }
        }

        #region 폼 이벤트

        private void OnFormShown(object sender, EventArgs e)
        {
            Text = AppSettings.getInstance.ShopName + " - " + adminName;
            InitActionButtons();

            // A saved splitter distance is used only if it lies strictly between 0 and the
            // container height; otherwise the layout default stays.
            if (int.TryParse(settingIni.Read("MainViewInfo", "BottomInfoWindowHeight", ""), out int splitterDistance) && splitterDistance > 0 && splitterDistance < bottomSplitContainer.Height)
            {
                bottomSplitContainer.SplitterDistance = splitterDistance;
            }
            // The toggle flips visibility, so it is called only when the saved state differs from
            // the current one.
            if ((settingIni.Read("MainViewInfo", "BottomInfoWindow", "1") == "1") != bottomInfoPanel.Visible)
            {
                OnBottomToggleClick(null, null);
            }
            leftSplitContainer.Visible = settingIni.Read("MainViewInfo", "LeftDetailWindow", "1") == "1";

            OnTabLabelClick(overviewTab, null);
            OnSideTabClick(InfoLabel, null);
            ShowPc(0);
            // Layout runs after the panels' visibility is settled, because it depends on it.
            LayoutControls(null, null);
        }

        /// <summary>
        /// Each live broker is closed and marked -1 before the proxy is released.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (ProxyConnectionInfo connInfo in proxyConnections.Values)
            {
                if (connInfo.Handle != IntPtr.Zero && connInfo.Handle != new IntPtr(-1))
                {
                    Win32Api.PPRXCloseBroker(connInfo.Handle);
                    connInfo.Handle = new IntPtr(-1);
                }
            }
            ProxyHandleNames.Clear();

            try
            {
                // Unlike at start-up, a missing native library here is ignored without logging.
                Win32Api.PPRXReleaseProxy();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
            }

            authorityHelper.Stop();
            // Disposing the queue stops new jobs; jobs already queued may still run on the
            // background thread.
            messageHelper.Dispose();
        }

        // 바코드 리더기 입력 (키 입력이 모여 바코드가 되면 상품판매를 연다)
        private void OnFormKeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys typed into a text box belong to that box and never reach the barcode buffer.
            if (ActiveControl is TextBoxBase)
                return;

            barcodeBuffer += e.KeyChar;
            // A result[0] of "true" means a whole barcode, and result[2] is sent as a sale for the
            // selected PC. A result[3] of "false" drops the buffer and lets the key through. Any
            // other result keeps collecting and swallows the key.
            string[] result = BarcodeParser.BarcodeCheck(barcodeBuffer);
            if (result[0] == "true")
            {
                barcodeBuffer = "";
                SendGoodsSaleRequest(selectedPcNo, result[2]);
                e.Handled = true;
            }
            else if (result[3] == "false")
            {
                barcodeBuffer = "";
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Content starts below the seat panel when it is visible, otherwise below the action
        /// buttons. Height is clamped to 0. Example: top 120 and topBarPanel.Top 600 give 480.
        /// </summary>
        private void LayoutControls(object sender, EventArgs e)
        {
            int top = seatLayoutPanel.Visible ? seatLayoutPanel.Bottom : actionButtonPanel.Bottom;
            int height = Math.Max(0, topBarPanel.Top - top);

            leftSplitContainer.Location = new Point(0, top);
            leftSplitContainer.Size = new Size(leftSplitContainer.Width, height);

            int left = leftSplitContainer.Visible ? leftSplitContainer.Right : 0;
            bottomSplitContainer.Location = new Point(left, top);
            // The width left of the detail pane is clamped to 0 as well.
            bottomSplitContainer.Size = new Size(Math.Max(0, ClientSize.Width - left), height);

            if (mainTableView != null)
            {
                // The table view is kept over the same bounds as the bottom container.
                mainTableView.Bounds = bottomSplitContainer.Bounds;
            }

            if (bottomInfoPanel.Visible)
            {
                AdjustBottomPanel();
            }
            else
            {
                // The toggle button is centred on the container's bottom edge. Example: left 200,
                // width 800 and button width 40 put it at x 580.
                bottomToggleButton.Location = new Point(bottomSplitContainer.Left + (bottomSplitContainer.Width - bottomToggleButton.Width) / 2, bottomSplitContainer.Bottom - bottomToggleButton.Height);
            }
            // This comes last so the toggle stays above the container and table moved above it.
            bottomToggleButton.BringToFront();
        }

        private void AddControl(Control control, Control parent)
        {
            (parent ?? this).Controls.Add(control);
        }

        private void ToggleLeftDetailWindow(object sender, EventArgs e)
        {
            leftSplitContainer.Visible = !leftSplitContainer.Visible;
            // "1" and "0" match the values OnFormShown reads, where the default is "1".
            settingIni.Write("MainViewInfo", "LeftDetailWindow", leftSplitContainer.Visible ? "1" : "0");
            LayoutControls(null, null);
        }

        private void DpiProvider1_DeviceDpiChanged(float scale)
        {
            mainTableView2.SetPanelZoom(scale);
            LayoutControls(null, null);
        }

        private void OnMenuPictureClick(object sender, EventArgs e)
        {
            if (!(sender is Control control) || control.Tag == null)
                return;

            string menuText = control.Tag.ToString();
            FrmWebView popup = (FrmWebView)FormRegistry.cbl(menuText);
            // An existing web view for this menu is reused; otherwise a new one is created.
            if (popup == null)
            {
                NewWebViewForm(menuText);
            }
            else
            {
                popup.Show();
                popup.Activate();
            }
        }

        // 자리배치 편집: 셀 배치(1) / 자유 배치(2)
        private void OnPositionModeClick(object sender, MouseEventArgs e)
        {
            bool cellMode = sender == positionModeIcon;
            // The selected icon carries "T" and the other "F". Cell mode maps to 1 and free
            // placement to 2.
            positionModeIcon.Tag = cellMode ? "T" : "F";
            freePositionIcon.Tag = cellMode ? "F" : "T";
            ApplyZoneToTable(cellMode ? 1 : 2);
        }

        internal string GetTopButtonString()
        {
            // 구역 버튼의 Visible 은 자리배치 패널이 보이기 전(처음 값을 잡을 때)에는 늘 false 라 비교에 넣지 않는다
            string info = positionModeIcon.Tag?.ToString() ?? "";
            foreach (Control zoneButton in new Control[] { zone1Button, zone2Button, zone3Button, zone4Button, zone5Button, zone6Button })
            {
                // Example: Tag "T" and a zone with Text "A" and Tag 3 give "T|A:3|..." for all six
                // buttons. A null tag adds nothing.
                info += "|" + zoneButton.Text + ":" + zoneButton.Tag;
            }
            return info;
        }

        // 계산된 손님을 자리로 끌어다 놓기 (종료취소)
        private void OnDoneGridMouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragPending) return;
            // The drag starts only once the pointer has moved beyond the system drag size on
            // either axis.
            if (Math.Abs(e.X - dragStartPoint.X) <= SystemInformation.DragSize.Width &&
                Math.Abs(e.Y - dragStartPoint.Y) <= SystemInformation.DragSize.Height)
                return;
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view != null && view.SelectedRowsCount > 0)
            {
                string memberName = view.GetRowCellValue(view.FocusedRowHandle, "MemberName")?.ToString();
                string memberNo = view.GetRowCellValue(view.FocusedRowHandle, "MemberNo")?.ToString();
                string gradeNo = view.GetRowCellValue(view.FocusedRowHandle, "MemberGradeNo")?.ToString();
                string pcNo = view.GetRowCellValue(view.FocusedRowHandle, "PcNo")?.ToString();

                if (!string.IsNullOrEmpty(memberNo) && !string.IsNullOrEmpty(gradeNo) && !string.IsNullOrEmpty(pcNo))
                {
                    // This is cleared before DoDragDrop, which runs its own loop until the drop,
                    // so later mouse moves cannot start a second drag.
                    isDragPending = false;
                    // The payload is "2|name|memberNo|gradeNo|pcNo". Name may be empty; the other
                    // three are checked above.
                    view.GridControl.DoDragDrop($"{2}|{memberName}|{memberNo}|{gradeNo}|{pcNo}", DragDropEffects.Move);
                }
            }
        }

        private void OnProcessPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            ShowGridContextMenu(e, "사용 프로그램창");
        }

        private void OnSystemLogPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            ShowGridContextMenu(e, "시스템로그창");
        }

        private void ShowGridContextMenu(DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e, string menuTag)
        {
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
            {
                // Column header menus are suppressed. For other menu types the shared strip is
                // shown, and its Tag says which grid opened it.
                e.Allow = false;
                return;
            }
            contextMenu.Tag = menuTag;
            contextMenu.Show(Cursor.Position);
        }

        private void OnNotificationClick(object sender, EventArgs e)
        {
            serverMessenger.SendBaseInfoAlt(connectionHandle, adminName);
        }

        private void OnJallaFenClick(object sender, EventArgs e)
        {
            OpenPopup("피카플레이", GetPopupURL("피카플레이"), "");
        }

        private void OnReserveListClick(object sender, EventArgs e)
        {
            SendJallaFenReserveList();
        }

        private void OnWrongConnectClick(object sender, EventArgs e)
        {
            SendWrongConnectList();
        }

        private void OnKioskRemoteClick(object sender, EventArgs e)
        {
            // Nothing happens when the selected PC has no info entry; an empty IP is ignored as
            // well.
            if (TpcInfoList.TryGetValue(selectedPcNo, out NPL_MESSAGE_MAIN_INFO_DATA_TPC pcInfo))
            {
                KioskRemote(pcInfo.IP);
            }
        }

        private void OnVersionLabelClick(object sender, MouseEventArgs e)
        {
            CheckUpdateVersion();
        }

        private void OnVersionLabelMouseHover(object sender, EventArgs e)
        {
            ShowBalloonTooltip(VersionLabel, FormRegistry.AssemblyDescriptionVersion);
        }

        private void OnVersionLabelMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnVersionLabelMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnActionButtonMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnActionButtonMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnAddWaitMemberLabelMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnAddWaitMemberLabelMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnDoneModeLabelMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnDoneModeLabelMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnOverviewTabMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnOverviewTabMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnBottomToggleMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnBottomToggleMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnCancelLayoutMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnCancelLayoutMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnSaveLayoutMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnSaveLayoutMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnCellPositionMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnCellPositionMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnFreePositionMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnFreePositionMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnZoneSettingMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnZoneSettingMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnSystemLogIconMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnSystemLogIconMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnJallaFenMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnJallaFenMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnInfoLabelMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnInfoLabelMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnProgramListTabMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnProgramListTabMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;
        private void OnPcStatusTabMouseEnter(object sender, EventArgs e) => Cursor = Cursors.Hand;
        private void OnPcStatusTabMouseLeave(object sender, EventArgs e) => Cursor = Cursors.Default;

        #endregion

        #region 화면 갱신

        private void SetCounterTexts(string useRate, string useCount, string totalCount)
        {
            counterRateLabel.Text = useRate;
            counterLabelMiddle.Text = useCount;
            counterLabelRight.Text = totalCount;
        }

        internal void SetGoodsOrderCountAlarm(int goodsOrderCount)
        {
            if (InvokeRequired)
            {
                // Calls from other threads are posted to the UI thread.
                BeginInvoke(new Action(() => SetGoodsOrderCountAlarm(goodsOrderCount)));
                return;
            }
            // Over 10 shows "10+", 0 or less shows nothing, and 7 shows "7". Orange marks a shown
            // value; grey marks an empty badge.
            orderListBadge.BadgeValue = goodsOrderCount > 10 ? "10+" : goodsOrderCount <= 0 ? "" : goodsOrderCount.ToString();
            orderListBadge.ForeColor = ColorTranslator.FromHtml(orderListBadge.BadgeValue != "" ? "#FF9900" : "#6A6A6A");
        }

        // 이 카운터가 맡은 구역의 PC 인지 (구역별 설정일 때 GoodsZone / MessageZone)
        private bool IsGoodsAllowed(int pcNo)
        {
            return IsZoneAllowed(pcNo, localZoneInfo?.GoodsZone);
        }

        private bool IsMessageAllowed(int pcNo)
        {
            return IsZoneAllowed(pcNo, localZoneInfo?.MessageZone);
        }

        /// <summary>
        /// Everything is allowed when there is no zone setting, when ZoneType is 0, or when pcNo is
        /// 0. Otherwise zoneFlags[i] pairs with ZoneInfoList[i] by index, and a PC is allowed only
        /// if some zone range holds it and that zone's flag is 1. Example: zones 1-20 and 21-40
        /// with flags {0, 1} allow PC 25 and refuse PC 5.
        /// </summary>
        private bool IsZoneAllowed(int pcNo, int[] zoneFlags)
        {
            if (localZoneInfo == null || localZoneInfo.ZoneType == 0 || pcNo == 0)
                return true;

            List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> zoneInfoList = AppSettings.getInstance.ZoneInfoList;
            // The loop stops at the shorter of the two lists, so zones without a flag count as not
            // allowed.
            for (int i = 0; i < zoneInfoList.Count && i < zoneFlags.Length; i++)
            {
                if (zoneInfoList[i].StartPcNo <= pcNo && pcNo <= zoneInfoList[i].EndPcNo && zoneFlags[i] == 1)
                    return true;
            }
            return false;
        }

        private void AddSystemLog(string strRecvMsg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => AddSystemLog(strRecvMsg)));
                return;
            }
            try
            {
                NPL_MESSAGE_SYSTEMLOG_ADD_NOTIFY log = new JavaScriptSerializer().Deserialize<NPL_MESSAGE_SYSTEMLOG_ADD_NOTIFY>(strRecvMsg);
                DataTable dataTable = systemLogGrid.DataSource as DataTable;
                if (dataTable == null)
                {
                    dataTable = new DataTable();
                    foreach (string column in new[] { "SystemLogDate", "SystemLogCate", "SystemLogContents", "SystemLogPaymentType", "SystemLogPcNo", "SystemLogMemName", "SystemLogAdminName" })
                        dataTable.Columns.Add(column, typeof(string));
                    systemLogGrid.DataSource = dataTable;
                }
                DataRow row = dataTable.NewRow();
                row["SystemLogDate"] = log.RegDate;
                row["SystemLogCate"] = log.CateStr;
                row["SystemLogContents"] = log.Contents;
                row["SystemLogPaymentType"] = log.PaymentTypeName;
                // PC number 0 is shown as "-".
                row["SystemLogPcNo"] = log.PcNo == 0 ? "-" : log.PcNo.ToString();
                row["SystemLogMemName"] = log.MemName;
                row["SystemLogAdminName"] = log.AdminName;
                // Inserting at 0 keeps the newest entry on top. The columns are created once, when
                // the grid has no table yet.
                dataTable.Rows.InsertAt(row, 0);
                systemLogGrid.RefreshDataSource();
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        private void LoadHardwareInfoList(string strRecvMsg)
        {
            HandleHardwareRows(strRecvMsg, false);
        }

        private void UpdateHardwareInfoSingle(string strRecvMsg)
        {
            HandleHardwareRows(strRecvMsg, true);
        }

        // 손님PC 상태 그리드: 목록(전체)은 이전 값도 같이, 단건 알림은 바뀐 값만 (이전 값과 다르면 빨간색)
        private void HandleHardwareRows(string strRecvMsg, bool isSingle)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => HandleHardwareRows(strRecvMsg, isSingle)));
                return;
            }
            try
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                List<NPL_MESSAGE_HARDWARE_LIST> hardwareList;
                if (isSingle)
                {
                    hardwareList = serializer.Deserialize<NPL_MESSAGE_HARDWARE_INFO_SINGLE_NOTIFY>(strRecvMsg).HardwareList;
                }
                else
                {
                    NPL_MESSAGE_HARDWARE_INFO_LIST_RECV recv = serializer.Deserialize<NPL_MESSAGE_HARDWARE_INFO_LIST_RECV>(strRecvMsg);
                    // A failed list response shows ResMsg and leaves the grid as it is.
                    if (recv.ResCode != 0)
                    {
                        FrmMessageBox.MsgBox(recv.ResMsg, null, "알림", MessageBoxButtons.OK);
                        return;
                    }
                    hardwareList = recv.HardwareList;
                }

                if (!(pcStatusGrid.DataSource is DataTable dataTable))
                {
                    // The cast on the next line assumes this call leaves a DataTable on the grid.
                    // Any exception is caught and logged below.
                    UpdateHardwareRows();
                    dataTable = (DataTable)pcStatusGrid.DataSource;
                }
                foreach (NPL_MESSAGE_HARDWARE_LIST hardware in hardwareList ?? new List<NPL_MESSAGE_HARDWARE_LIST>())
                {
                    if (hardware.PcNo < 1 || hardware.PcNo > dataTable.Rows.Count)
                        continue;

                    // Rows are addressed by PcNo - 1, so the grid table must hold one row per PC,
                    // in PC-number order starting at 1. A PcNo outside 1..Rows.Count is skipped,
                    // not added.
                    DataRow row = dataTable.Rows[hardware.PcNo - 1];
                    // The Old* columns are written only from the full list, so they keep the
                    // baseline that later single notifications are compared against.
                    if (!isSingle)
                    {
                        row["OldRAM"] = hardware.RAM;
                        row["OldCPU"] = hardware.CPU;
                        row["OldVGA"] = hardware.VGA;
                    }
                    row["OS"] = hardware.OS;
                    row["HDD"] = hardware.HDD;
                    row["RAM"] = hardware.RAM;
                    row["CPU"] = hardware.CPU;
                    row["VGA"] = hardware.VGA;
                    row["BootTime"] = hardware.BootUpTime;
                    row["ClientVer"] = hardware.ClientVersion;
                }
                pcStatusGrid.RefreshDataSource();
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        private void ShowHardwareInfoDetail(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_HARDWARE_INFO_DETAIL_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                string text = recv.PcNo.ToString() + "번 PC 하드웨어 변경 내역\n";
                foreach (NPL_MESSAGE_HARDWARE_DETAIL detail in recv.HardwareDeailList ?? new List<NPL_MESSAGE_HARDWARE_DETAIL>())
                    text += "\n" + detail.RegDate + " " + detail.Item + " : " + detail.BeforeHW + " → " + detail.AfterHW;
                FrmMessageBox.MsgBox(text, this, "하드웨어 정보", MessageBoxButtons.OK);
            });
        }

        private void ShowPcUseProgramList(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_PC_USEPROGRAM_LIST_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                string text = recv.PcNo.ToString() + "번 PC 사용 프로그램\n";
                foreach (NPL_MESSAGE_PROGRAM_LIST program in recv.UseProgramList ?? new List<NPL_MESSAGE_PROGRAM_LIST>())
                    text += "\n" + program.ProcessName + " - " + program.Caption;
                FrmMessageBox.MsgBox(text, this, "사용 프로그램", MessageBoxButtons.OK);
            });
        }

        private void ShowAdminMemoSaved(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_COMMON_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
                FrmMessageBox.MsgBox("메모가 저장되었습니다.", this, "알림", MessageBoxButtons.OK));
        }

        private void HandleStartTimeUpdate(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_COMMON_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
                FrmMessageBox.MsgBox("시작시간이 수정되었습니다.", this, "알림", MessageBoxButtons.OK));
        }

        private void NotifyChattingMessage(string strRecvMsg)
        {
            // The result code is always 0, so this path never shows a failure box.
            ShowRecv<NPL_MESSAGE_CHATTING_MESSAGE_NOTIFY>(strRecvMsg, r => 0, r => "", recv =>
            {
                // Chat from PCs outside this counter's message zones is dropped.
                if (!IsMessageAllowed(recv.PcNo))
                    return;

                string caption = "메시지 보내기";
                // An open popup for this PC gets the raw message forwarded. Otherwise a new popup
                // opens with the PC number appended to the URL, and the same message is passed as
                // its data.
                if (FormRegistry.CheckIntInput(caption, recv.PcNo.ToString()) is FrmWebViewPopup popup)
                {
                    popup.Send_PostData(strRecvMsg);
                }
                else
                {
                    OpenPopup(caption, GetPopupURL(caption) + recv.PcNo.ToString(), strRecvMsg);
                }
            });
        }

        private void ShowOrderNotify(NPL_MESSAGE_GOODS_ORDER_NOTIFY orderInfo)
        {
            // A positive KioskNo shows the kiosk name instead of the PC number.
            string pcName = orderInfo.KioskNo > 0 ? orderInfo.KioskName : orderInfo.PcNo.ToString() + "번 PC";
            ShowBalloonTooltip(orderListBadge, pcName + " 주문이 들어왔어요.");
        }

        private void ShowOrderInfo(string oid)
        {
            FrmMessageBox.MsgBox("결제가 취소되었습니다.\n주문번호 : " + oid, this, "알림", MessageBoxButtons.OK);
        }

        private void ShowOrderText(string oid)
        {
            FrmMessageBox.MsgBox("주문 결제가 완료되었습니다.\n주문번호 : " + oid, this, "알림", MessageBoxButtons.OK);
        }

        // 서버 응답을 UI 스레드에서 읽고, 실패면 ResMsg 를 보여 준다
        private void ShowRecv<T>(string strRecvMsg, Func<T, int> resCode, Func<T, string> resMsg, Action<T> onSuccess)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowRecv(strRecvMsg, resCode, resMsg, onSuccess)));
                return;
            }
            try
            {
                T recv = new JavaScriptSerializer().Deserialize<T>(strRecvMsg);
                if (resCode(recv) != 0)
                {
                    FrmMessageBox.MsgBox(resMsg(recv), null, "알림", MessageBoxButtons.OK);
                    return;
                }
                onSuccess(recv);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        #endregion

        #region 서버 응답 처리 (확인 후 다음 요청)

        private void CheckFreeLogin(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_FREE_LOGIN_CHECK_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                // A null or empty list shows a message and sends nothing.
                if (recv.PcNoList == null || recv.PcNoList.Count == 0)
                {
                    FrmMessageBox.MsgBox("무료 사용 로그인 할 수 있는 PC가 없습니다.", this, "알림", MessageBoxButtons.OK);
                    return;
                }
                // Example: PCs 3 and 7 give "3, 7".
                string pcNos = string.Join(", ", recv.PcNoList.Select(x => x.PcNo));
                if (FrmMessageBox.MsgBox(pcNos + "번 PC를 무료 사용 로그인 하시겠습니까?", this, "알림", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    serverMessenger.SendFreeLogin(connectionHandle, adminName, recv.PcNoList, 0);
                }
            });
        }

        private void ConfirmCalcMemberCancel(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_CALCMEMBER_CANCEL_CHECK_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                if (FrmMessageBox.MsgBox(recv.MemberName + " 님의 사용종료를 취소하시겠습니까?", this, "알림", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    serverMessenger.SendCalcMemberCancel(connectionHandle, adminName, recv.GradeNo, recv.MemberNo, recv.EndPcNo, recv.StartPcNo);
                }
            });
        }

        private void ShowPcCalcInfo(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_PC_CALC_INFO_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                // No alerts means no prompt and nothing sent.
                if (recv.AlertList == null || recv.AlertList.Count == 0)
                    return;

                string text = "";
                foreach (NPL_MESSAGE_PC_CALC_INFO calcInfo in recv.AlertList)
                {
                    text += calcInfo.PcNo.ToString() + "번 " + calcInfo.MemName + " : 남은시간 " + FormRegistry.GetTime_Hmmss(calcInfo.CalcRemainTime)
                          + ", 추가요금 " + calcInfo.DischargeMoney.ToString("N0") + " 원\n";
                }
                if (FrmMessageBox.MsgBox(text + "\n사용종료 하시겠습니까?", this, "사용종료", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    List<NPL_MESSAGE_CACL_END> endList = recv.AlertList
                        .Select(x => new NPL_MESSAGE_CACL_END() { PcNo = x.PcNo, MemNo = x.MemNo, GradeNo = x.GradeNo, MemMemo = x.MemMemo })
                        .ToList();
                    // The whole batch uses the CalcTime of the first alert.
                    SendCalcEnd(recv.AlertList[0].CalcTime, endList);
                }
            });
        }

        private void HandleGetStartTime(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_GET_START_TIME_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                string startTime = PromptText("시작시간 수정", recv.PcNo.ToString() + "번 PC " + recv.MemName + " 시작시간", recv.StartTime, false);
                // Nothing is sent when the prompt is cancelled, left empty or left unchanged.
                if (!string.IsNullOrEmpty(startTime) && startTime != recv.StartTime)
                {
                    SendPcCommandWithParams(recv.PcNo, recv.MemNo, recv.GradeNo, 0, startTime);
                }
            });
        }

        // 인수인계: 관리자 정보 → 인계자/인수자 확인 → 시재 정보 → 저장
        private void ShowHandoverAdminInfo(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_HANDOVER_ADMIN_INFO_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                // A null AdminList shows no names instead of failing.
                string adminNames = string.Join(", ", (recv.AdminList ?? new List<NPL_MESSAGE_LOGIN_ADMIN_LIST>()).Select(x => x.AdminName));
                string password = PromptText("인수인계", adminName + " 비밀번호", "", true);
                // Each cancel ends the handover. An empty password is still sent, but the
                // receiving admin's name must not be empty.
                if (password == null)
                    return;
                string nextAdmin = PromptText("인수인계", "인수자 (" + adminNames + ")", "", false);
                if (string.IsNullOrEmpty(nextAdmin))
                    return;
                string nextPassword = PromptText("인수인계", nextAdmin + " 비밀번호", "", true);
                if (nextPassword == null)
                    return;
                SendEncryptedCredentials(adminName, password, nextAdmin, nextPassword);
            });
        }

        private void ShowHandoverInfo(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_HANDOVER_INFO_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                // Example: 300,000 in the counter less 100,000 withdrawn gives 200,000 for the
                // next shift.
                recv.NextMoney = recv.CounterBankMoney - recv.OutMoney;   // 카운터 시재에서 인출하고 남은 금액을 다음 근무자에게 넘긴다
                if (FrmMessageBox.MsgBox(GetHandoverText(recv) + "\n\n인수인계 하시겠습니까?", this, "인수인계", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    SendMemberInfo(recv.FromAdmin, recv.ToAdmin, recv.StartDate, recv.RegDate, recv.OutMoney, recv.NextMoney, recv.LossMoney, recv.Memo);
                }
            });
        }

        private void ShowHandoverInfoPage(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_HANDOVER_INFO_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
                FrmMessageBox.MsgBox(GetHandoverText(recv), this, "인수인계 내역", MessageBoxButtons.OK));
        }

        private string GetHandoverText(NPL_MESSAGE_HANDOVER_INFO_RECV recv)
        {
            return recv.FromAdmin + " → " + recv.ToAdmin + " (" + recv.StartDate + " ~ " + recv.RegDate + ")\n"
                 + "\nPC 요금 : " + recv.PcMoney.ToString("N0") + " 원"
                 + "\n상품 : " + recv.GoodsMoney.ToString("N0") + " 원"
                 + "\n충전 : " + recv.ChargeMoney.ToString("N0") + " 원"
                 + "\n카운터 매출 : " + recv.CounterSaleMoney.ToString("N0") + " 원"
                 + "\n키오스크 매출 : " + recv.KioskSaleMoney.ToString("N0") + " 원"
                 + "\n입금 / 출금 : " + recv.CashInMoney.ToString("N0") + " / " + recv.CashOutMoney.ToString("N0") + " 원"
                 + "\n인출 : " + recv.OutMoney.ToString("N0") + " 원"
                 + "\n다음 시재 : " + recv.NextMoney.ToString("N0") + " 원"
                 + "\n손실 : " + recv.LossMoney.ToString("N0") + " 원";
        }

        private void HandleHandoverSave(string strRecvMsg)
        {
            ShowRecv<NPL_MESSAGE_HANDOVER_SAVE_RECV>(strRecvMsg, r => r.ResCode, r => r.ResMsg, recv =>
            {
                // Admin name and number change before RefreshPopup so the title and reopened
                // windows use the new admin.
                adminName = recv.AdminName;
                adminNo = recv.AdminNo;
                RefreshPopup();
                FrmMessageBox.MsgBox("인수인계가 완료되었습니다.\n관리자 : " + adminName, this, "알림", MessageBoxButtons.OK);
            });
        }

        // 간단한 입력 창 (취소하면 null)
        private string PromptText(string caption, string labelText, string value, bool isPassword)
        {
            using (Form form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(320, 110), MinimizeBox = false, MaximizeBox = false })
            {
                Label label = new Label { Text = labelText, Location = new Point(12, 12), Size = new Size(296, 20) };
                TextBox textBox = new TextBox { Text = value, Location = new Point(12, 36), Size = new Size(296, 21), UseSystemPasswordChar = isPassword };
                Button okButton = new Button { Text = "확인", DialogResult = DialogResult.OK, Location = new Point(152, 72), Size = new Size(75, 27) };
                Button cancelButton = new Button { Text = "취소", DialogResult = DialogResult.Cancel, Location = new Point(233, 72), Size = new Size(75, 27) };
                form.Controls.AddRange(new Control[] { label, textBox, okButton, cancelButton });
                form.AcceptButton = okButton;
                form.CancelButton = cancelButton;
                return form.ShowDialog(this) == DialogResult.OK ? textBox.Text : null;
            }
        }

        #endregion

        #region NPL 서버 전송

        public void SendNplServer_MSG_NPL_LOGIN_ADMIN_LIST()
        {
            serverMessenger.SendNplServer_MSG_NPL_LOGIN_ADMIN_LIST(connectionHandle, AppSettings.getInstance.ShopNo, AppSettings.getInstance.CounterNo);
        }

        public void SendNplServer_MSG_NPL_CONNECTION_ADMIN_LIST()
        {
            serverMessenger.SendBaseInfoServer(connectionHandle, adminName);
        }

        internal void SendNplServer_MSG_NPL_GOODS_ORDER_LIST_SALE(string oid, int paymentType, string confirmDate, string confirmNum, int taxAmount, int installment, string cardCorp, string cardNo, string applStoreNo)
        {
            serverMessenger.SendGoodsOrderListSale(connectionHandle, adminName, oid, paymentType, confirmDate, confirmNum, taxAmount, installment, cardCorp, cardNo, applStoreNo);
        }

        internal void SendNplServer_MSG_NPL_PAYMENT_CANCEL(int viewType, int cancelType, string oid, int paymentType, List<NplWebApi.PaymentAmountInfo> mixPaymentList, int amount, string cancelReason, string applNo, string applDate, int status)
        {
            serverMessenger.SendPaymentCancel(connectionHandle, adminName, viewType, cancelType, oid, paymentType, mixPaymentList, amount, cancelReason, applNo, applDate, status);
        }

        internal void SendNplServer_MSG_NPL_KIOSK_DEPOSIT(NplWebApi.KioskDepositReq depositReq)
        {
            serverMessenger.SendKioskDeposit(connectionHandle, adminName, depositReq);
        }

        internal void SendNplServer_MSG_NPL_UNSENT_SALES_DATA(NplWebApi.KioskUnSentSalesDataReq salesDataReq)
        {
            serverMessenger.SendKioskUnsentSalesRequest(connectionHandle, adminName, salesDataReq);
        }

        internal void SendNplServer_MSG_NPL_UNSENT_SALES_DATA_COMPLETE(NplWebApi.KioskUnSentSalesDataCompleteReq completeReq)
        {
            serverMessenger.SendKioskUnsentSalesComplete(connectionHandle, adminName, completeReq);
        }

        internal void SendNplServer_MSG_NPL_SAFE_STATUS(NplWebApi.KioskUnSentSalesDataReq kioskReq)
        {
            serverMessenger.SendKioskNoRequest(connectionHandle, adminName, kioskReq.KioskNo);
        }

        internal void SendNplServer_MSG_NPL_WITHDRAWAL_RESULT(NplWebApi.KioskWithdrawalReq withdrawalReq)
        {
            serverMessenger.SendKioskWithdrawal(connectionHandle, adminName, withdrawalReq.KioskNo, withdrawalReq.KioskTid, withdrawalReq.SafeCheckFlag, withdrawalReq.RealSafeMoney);
        }

        internal void SendNplServer_MSG_NPL_KIOSK_RECEIPT_REPRINT(NplWebApi.KioskUnSentSalesDataCompleteReq reprintReq)
        {
            serverMessenger.SendKioskSalesComplete(connectionHandle, adminName, reprintReq.KioskNo, reprintReq.KioskTid);
        }

        private void SendJallaFenReserveList()
        {
            serverMessenger.SendBaseInfoSync(connectionHandle, adminName);
        }

        private void SendWrongConnectList()
        {
            serverMessenger.SendBaseInfoPing(connectionHandle, adminName);
        }

        #endregion

        #region 매장 연결 / 로그아웃

        public List<NplWebApi.ShopInfo> GetShopList()
        {
            // Only the product key and shop name are exposed.
            return proxyConnections.Values.Select(x => new NplWebApi.ShopInfo { ProductKey = x.ProductKey, ShopName = x.ShopName }).ToList();
        }

        // 다른 매장으로 전환 (연결 후 핸드셰이크 → 관리자 목록)
        public void ShopConnection(string productKey)
        {
            if (!proxyConnections.TryGetValue(productKey, out ProxyConnectionInfo connInfo))
                return;

            bool isConnected = connInfo.Handle != IntPtr.Zero && connInfo.Handle != new IntPtr(-1);
            ConnectToServer(connInfo.ServerIp, connInfo.ServerPort, productKey, true);
            if (isConnected)
            {
                serverMessenger.SendNplServer_MSG_CONNECT(connInfo.Handle, adminName, connInfo.Token, CounterVersion);
            }
        }

        // 매장 등록 삭제 (지금 로그인한 매장은 지울 수 없다)
        public bool ShopConnectDelete(string productKey, ref string shopName)
        {
            // An unknown key, or the key being connected, returns false with nothing changed and
            // shopName untouched.
            if (!proxyConnections.TryGetValue(productKey, out ProxyConnectionInfo connInfo) || productKey == PendingConnectionKey)
                return false;

            shopName = connInfo.ShopName;
            // Zero and -1 both mean no broker handle. Only a live handle is closed and dropped
            // from ProxyHandleNames.
            if (connInfo.Handle != IntPtr.Zero && connInfo.Handle != new IntPtr(-1))
            {
                Win32Api.PPRXCloseBroker(connInfo.Handle);
                ProxyHandleNames.Remove(connInfo.Handle);
            }
            // The entry leaves memory before the registry. The return value reflects only the
            // registry deletion.
            proxyConnections.Remove(productKey);
            return DeleteAuthRegistryKey(productKey);
        }

        // 키오스크 원격 연결 (원격제어 뷰어 실행)
        public void KioskRemote(string ip)
        {
            // An empty IP starts nothing. The viewer is launched from the start-up folder with the
            // IP as its argument, and a launch failure is logged and shown.
            if (string.IsNullOrEmpty(ip))
                return;
            try
            {
                Process.Start(new ProcessStartInfo(Path.Combine(Application.StartupPath, "Picaviewer.exe"), ip) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
                FrmMessageBox.MsgBox("원격 연결을 시작할 수 없습니다.\n" + ex.Message, this, "알림", MessageBoxButtons.OK);
            }
        }

        // 관리자가 바뀌면 열려 있는 메뉴 창을 새 관리자로 다시 연다
        private void RefreshPopup()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshPopup));
                return;
            }
            Text = AppSettings.getInstance.ShopName + " - " + adminName;
            // Forms are copied to a list first, since the loop body may open or close forms.
            foreach (FrmWebView frmWebView in Application.OpenForms.OfType<FrmWebView>().ToList())
            {
                frmWebView.ol(buttonFunc(frmWebView.MenuName));
            }
        }

        // 메인/로그인 창을 뺀 나머지 창을 닫는다
        private void CloseFormsAll()
        {
            // The list is copied because Close removes forms from OpenForms. The window titled
            // "관리자 변경" is kept as well.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form != this && !(form is FrmLogin) && form.Text != "관리자 변경")
                {
                    form.Close();
                }
            }
        }

        public void LogOut()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LogOut));
                return;
            }
            // Credentials are cleared and the form is hidden before the modal login.
            CloseFormsAll();
            adminName = "";
            adminNo = 0;
            AuthoritySeqNo = 0;
            WebToken = "";
            Hide();

            using (FrmLogin frmLogin = new FrmLogin(this, ""))
            {
                frmLogin.ShowDialog();
                if (frmLogin.IsAuthenticated)
                {
                    Show();
                    RefreshPopup();
                    return;
                }
            }
            // Any outcome other than a successful login closes this form.
            Close();
        }

        private void RestartApp()
        {
            Application.Restart();
        }

        #endregion

        #region 영수증

        public string GetCardReceiptPrintData(NplWebApi.CardReceiptReprintReq receipt, IWin32Window owner)
        {
            string strPrint = "";
            try
            {
                CARD_READER_INFO cri = AppSettings.getInstance.CardReaderInfo;
                // ReaderType 0 means no card terminal, so the user is told and an empty string
                // comes back.
                if (cri.ReaderType == 0)
                {
                    FrmMessageBox.MsgBox("신용카드 단말기와 연결되어 있지 않습니다.", owner, "알림", MessageBoxButtons.OK);
                    return strPrint;
                }

                // ReaderType 2 ends lines with the character of code 16 instead of "\n"; every
                // other type uses "\n".
                bool isCatReader = cri.ReaderType == 2;
                string lineEnd = isCatReader ? Convert.ToChar((byte)16).ToString() : "\n";
                string line = "------------------------------------------" + lineEnd;

                // PaymentState 3 prints the cancel title and, at the amount line, a leading minus.
                strPrint += (receipt.PaymentState == 3 ? "신용카드 취소 영수증" : "신용카드 매출 영수증") + lineEnd;
                strPrint += line;
                strPrint += "상호 : " + receipt.ShopName + lineEnd;
                strPrint += "사업자번호 : " + receipt.BusinessNo + lineEnd;
                strPrint += "대표번호 : " + receipt.TelePhone + lineEnd;
                strPrint += "주소 : " + receipt.Address + lineEnd;
                strPrint += line;
                strPrint += "카드사 : " + receipt.CardCorp + lineEnd;
                strPrint += "카드번호 : " + receipt.CardNo + lineEnd;
                // An installment of 0 or 1 prints as a lump-sum payment.
                strPrint += "할부 : " + (receipt.Installment <= 1 ? "일시불" : receipt.Installment.ToString() + "개월") + lineEnd;
                strPrint += "승인일시 : " + receipt.ConfirmDate + " " + receipt.ApplDate + lineEnd;
                strPrint += "승인번호 : " + receipt.ApplNo + lineEnd;
                strPrint += "가맹점번호 : " + receipt.ApplStoreNo + lineEnd;
                strPrint += line;
                // N0 groups digits by the current culture, e.g. 15000 gives "15,000 원" under a
                // comma-grouping culture.
                strPrint += "금액 : " + (receipt.PaymentState == 3 ? "-" : "") + receipt.Amount.ToString("N0") + " 원" + lineEnd;
                strPrint += line;
                strPrint += "출력시간 : " + string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now) + lineEnd;
            }
            catch (Exception ex)
            {
                // On an exception the lines built so far are still returned. When there is no
                // reader, the result is "".
                Logger.Write(ex, LogLevel.Error);
            }
            return strPrint;
        }

        // 출력 작업을 하나씩 차례로 실행하는 큐
        private sealed class MessageHelper : IDisposable
        {
            private readonly BlockingCollection<Action> jobs = new BlockingCollection<Action>();

            public MessageHelper()
            {
                Thread worker = new Thread(() =>
                {
                    foreach (Action job in jobs.GetConsumingEnumerable())
                    {
                        try
                        {
                            job();
                        }
                        catch (Exception ex)
                        {
                            Logger.Write(ex, LogLevel.Error);
                        }
                    }
                });
                // As a background thread it does not keep the process alive, so jobs still queued
                // at exit may never run.
                worker.IsBackground = true;
                worker.Start();
            }

            public void Schedule(Action job)
            {
                // Jobs scheduled after Dispose are ignored rather than throwing.
                if (!jobs.IsAddingCompleted)
                    jobs.Add(job);
            }

            public void Dispose()
            {
                // CompleteAdding lets the worker finish the jobs already queued and then leave its
                // loop.
                jobs.CompleteAdding();
            }
        }

        #endregion
    }
}
