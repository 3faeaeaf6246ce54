/*
 * Handles server notifications and replies for the main window. Each handler takes a JSON string
 * and, when called off the UI thread, re-posts itself with BeginInvoke. It then deserializes the
 * string with JavaScriptSerializer and updates form state, AppSettings or grids, logging any
 * exception instead of rethrowing it. PC state lives in TpcInfoList, keyed by PcNo and guarded by
 * syncLock. The waiting and settled member lists live in WaitMemberList and CalcMemberList and are
 * shown through DataTables built once per grid. Full-list messages replace a list and rebuild its
 * grid, while change-only messages patch one row and only take effect once that grid's table
 * exists.
 */
using App.Services;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Win32;
using BRALADOR.Class;
using BRALADOR.Core;
using static BRALADOR.Core.Win32Api;
using NPL.Popup;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
namespace BRALADOR
{
    public partial class FrmMain : Form
    {
        #region 요금제 드래그

        /// <summary>
        /// Handles the reply to a waiting-member drag start. A zero ResCode needs no action here,
        /// so only failures reach the user.
        /// </summary>
        private void HandleWaitMemberDragStart(string strRecvMsg)
        {
            // Off the UI thread the method re-posts itself with BeginInvoke and returns at once,
            // so the UI work below always runs on the form's thread without blocking the caller;
            // every handler in this class opens the same way.
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleWaitMemberDragStart(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // Deserialize maps the JSON members onto the properties of the target message
                    // class; malformed input throws and ends up in the catch below.
                    NPL_MESSAGE_WAITMEMBER_DRAG_START_RECV result = serializer.Deserialize<NPL_MESSAGE_WAITMEMBER_DRAG_START_RECV>(strRecvMsg);
                    // A nonzero ResCode marks a failed request. ResCode 31 gets its own prompt,
                    // and every other failure shows the server's ResMsg.
                    if (result.ResCode != 0)
                    {
                        if (result.ResCode == 31)
                        {
                            // The prompt says the member holds no rate plan and asks whether to
                            // sell one; only OK opens the sale popup, and Cancel leaves nothing
                            // changed.
                            if (FrmMessageBox.MsgBox("보유 중인 요금제가 존재하지 않습니다.\n요금제 판매 하시겠습니까?", this, "알림", MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                // The URL is the base returned for "요금제 판매" followed by "2/",
                                // MemberNo, GradeNo and a trailing 0. For example, MemberNo 15 and
                                // GradeNo 3 append "2/15/3/0". MemberName goes to OpenPopup as its
                                // third argument.
                                OpenPopup("요금제 판매", GetPopupURL("요금제 판매") + "2/" + result.MemberNo.ToString() + "/" + result.GradeNo.ToString() + "/" + 0.ToString(),
                                    result.MemberName);
                            }
                        }
                        else
                        {
                            // Shows the server's ResMsg text unchanged.
                            FrmMessageBox.MsgBox(result.ResMsg, null, "알림", MessageBoxButtons.OK);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Deserialization and UI errors are logged at Error level and swallowed, so
                    // the handler just ends.
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Shows the result of a member search. A failure shows ResMsg; a success shows the member
        /// search window and fills it with MemberList.
        /// </summary>
        private void HandleMemberSearch(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleMemberSearch(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // The reply carries both the status and the full MemberList, so no further
                    // request is needed to populate the window.
                    NPL_MESSAGE_MEMBER_SEARCH_RECV result = serializer.Deserialize<NPL_MESSAGE_MEMBER_SEARCH_RECV>(strRecvMsg);
                    if (result.ResCode != 0)
                    {
                        FrmMessageBox.MsgBox(result.ResMsg, null, "알림", MessageBoxButtons.OK);
                    }
                    else
                    {
                        // ShowForm is given a factory that builds FrmMemberSearch and a callback
                        // that loads the search results into the form it shows.
                        FormManager.ShowForm<FrmMemberSearch>(this, () => new FrmMemberSearch(), (x) =>
                       {
                           x.SetInformation(result.MemberList);
                       });


                        // The form registered under "회원검색" is also looked up and, when found,
                        // receives the same MemberList, so SetInformation may run twice for one
                        // reply.
                        FrmMemberSearch findform = FormRegistry.FindForm("회원검색") as FrmMemberSearch;
                        if (findform != null)
                        {
                            findform.SetInformation(result.MemberList);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        #endregion 요금제 드래그

        #region 메세지처리

        /// <summary>
        /// Applies settled-member notifications. MemInfoChangeOnly equal to 1 patches a single
        /// member; any other value replaces the whole list.
        /// </summary>
        private void HandleMainCalcMemberData(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleMainCalcMemberData(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_MAIN_CALCMEMBER_DATA_NOTIFY Data = serializer.Deserialize<NPL_MESSAGE_MAIN_CALCMEMBER_DATA_NOTIFY>(strRecvMsg);
                    // In change-only mode just the first list entry is used, and an empty list
                    // leaves the list and the grid as they are.
                    if (Data.MemInfoChangeOnly == 1)
                    {
                        if (Data.CalcMemberList.Count > 0)
                        {
                            UpdateCalcMember(Data.CalcMemberList.First());
                        }
                    }
                    else
                    {
                        // CalcMemberList is replaced before RefreshCalcMemberGrid reads it, so the
                        // grid is rebuilt entirely from this message.
                        CalcMemberList = Data.CalcMemberList;
                        RefreshCalcMemberGrid();
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Waiting-list counterpart of HandleMainCalcMemberData.
        /// </summary>
        private void HandleMainWaitMemberData(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleMainWaitMemberData(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_MAIN_WAITMEMBER_DATA_NOTIFY Data = serializer.Deserialize<NPL_MESSAGE_MAIN_WAITMEMBER_DATA_NOTIFY>(strRecvMsg);
                    // With MemInfoChangeOnly 1 only the first WaitMemeberList entry is patched in
                    // through UpdateWaitMember, and an empty list changes nothing. Any other value
                    // replaces WaitMemberList and rebuilds the grid.
                    if (Data.MemInfoChangeOnly == 1)
                    {
                        if (Data.WaitMemeberList.Count > 0)
                        {
                            UpdateWaitMember(Data.WaitMemeberList.First());
                        }
                    }
                    else
                    {
                        WaitMemberList = Data.WaitMemeberList;
                        RefreshWaitMemberGrid();
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Generic reply handler. msg_id is only carried along when re-posting to the UI thread;
        /// the body shows ResMsg for any nonzero ResCode and ignores success.
        /// </summary>
        private void HandleCommonRecv(int msg_id, string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleCommonRecv(msg_id, strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // Only ResCode and ResMsg are read, so any reply with those fields can be
                    // routed here.
                    NPL_MESSAGE_COMMON_RECV result = serializer.Deserialize<NPL_MESSAGE_COMMON_RECV>(strRecvMsg);
                    if (result.ResCode != 0)
                    {
                        FrmMessageBox.MsgBox(result.ResMsg, null, "알림", MessageBoxButtons.OK);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Updates the four stored sales amounts and their bottom labels from a money notification.
        /// </summary>
        private void HandleMainMoneyData(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleMainMoneyData(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_MAIN_MONEY_DATA_NOTIFY Data = serializer.Deserialize<NPL_MESSAGE_MAIN_MONEY_DATA_NOTIFY>(strRecvMsg);
                    // InsuMoney goes to SalesTotalAmount, BankMoney to SalesCashAmount,
                    // KioskSafeMoney to SalesCardAmount and TotalMoney to SalesOtherAmount. The
                    // stored amounts change even when the labels stay masked.
                    SalesTotalAmount = Data.InsuMoney;
                    SalesCashAmount = Data.BankMoney;
                    SalesCardAmount = Data.KioskSafeMoney;
                    SalesOtherAmount = Data.TotalMoney;

                    // Without the "메인-하단매출금액" authority, all four labels show a fixed masked text
                    // instead of the amounts.
                    if (!authority.IsAuthorityFromName("메인-하단매출금액"))
                    {
                        TotalSalesLabel.Text = "***,*** 원";
                        CashSalesLabel.Text = "***,*** 원";
                        CardSalesLabel.Text = "***,*** 원";
                        OtherSalesLabel.Text = "***,*** 원";
                    }
                    else
                    {
                        // N0 adds group separators and drops decimals. For example, 1234567
                        // becomes "1,234,567 원" under a culture that groups with commas.
                        TotalSalesLabel.Text = SalesTotalAmount.ToString("N0") + " 원";
                        CashSalesLabel.Text = SalesCashAmount.ToString("N0") + " 원";
                        CardSalesLabel.Text = SalesCardAmount.ToString("N0") + " 원";
                        OtherSalesLabel.Text = SalesOtherAmount.ToString("N0") + " 원";
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Merges changed PC records into TpcInfoList, updates the usage counters and redraws the
        /// table view.
        /// </summary>
        private void HandleMainPcDataChange(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleMainPcDataChange(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_MAIN_NOTIFY_PC_DATA_CHANGE Data = serializer.Deserialize<NPL_MESSAGE_MAIN_NOTIFY_PC_DATA_CHANGE>(strRecvMsg);
                    // A null message or a null PcInfoList skips everything, including the
                    // counters.
                    if (Data?.PcInfoList != null)
                    {
                        // syncLock serializes access to TpcInfoList with any other code taking the
                        // same lock. The merge, the counter update and the table refresh all run
                        // while it is held.
                        lock (syncLock)
                        {
                            foreach (NPL_MESSAGE_MAIN_INFO_DATA_TPC pc in Data.PcInfoList)
                            {
                                // An existing entry is replaced by the incoming object, but
                                // IsMinorLimit is copied over from the old record first, so this
                                // message never changes it. Of these handlers, only
                                // HandleMainPcLiveData changes IsMinorLimit on a stored entry. An
                                // unknown PcNo is added as a new entry.
                                if (this.TpcInfoList.ContainsKey(pc.PcNo))
                                {
                                    pc.IsMinorLimit = this.TpcInfoList[pc.PcNo].IsMinorLimit;
                                    this.TpcInfoList[pc.PcNo] = pc;
                                }
                                else
                                    this.TpcInfoList.Add(pc.PcNo, pc);
                            }
                            // UseRate is shown with two decimals and a percent sign, so 45.5
                            // becomes "45.50%". The use and total counts are shown as plain
                            // integers.
                            SetCounterTexts(Data.UseRate.ToString("F2") + "%", Data.UseCount.ToString(), Data.TotCount.ToString());

                            RefreshTableView();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Shows the PC detail reply, but only for the PC that is currently selected.
        /// </summary>
        private void HandlePcInfoDetail(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandlePcInfoDetail(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_PC_INFO_DETAIL_RECV result = serializer.Deserialize<NPL_MESSAGE_PC_INFO_DETAIL_RECV>(strRecvMsg);
                    // A failure shows ResMsg. A success is ignored unless its PcNo equals
                    // selectedPcNo, so a reply for a PC that is no longer selected does not
                    // replace the detail view.
                    if (result.ResCode != 0)
                    {
                        FrmMessageBox.MsgBox(result.ResMsg, null, "알림", MessageBoxButtons.OK);
                    }
                    else if (result.ResCode == 0 && result.PcNo == selectedPcNo)
                    {
                        ShowPcDetail(result);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Applies a live per-PC update. It compares the update with the stored TpcInfoList entry
        /// and writes changed values into that entry and into the process grid row. The table view
        /// is redrawn only when a value it displays has changed.
        /// </summary>
        private void HandleMainPcLiveData(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleMainPcLiveData(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_PC_LIVE_DATA_NOTIFY Data = serializer.Deserialize<NPL_MESSAGE_PC_LIVE_DATA_NOTIFY>(strRecvMsg);
                    // Set only by changes that affect the table view; RefreshTableView runs once
                    // at the end, and only if this flag is true.
                    bool bChangePCInfo = false;
                    // A PcNo of 0 is skipped. A PcNo not yet in TpcInfoList is ignored rather than
                    // added.
                    if (Data?.PcNo != 0)
                    {
                        lock (syncLock)
                        {
                            if (this.TpcInfoList.ContainsKey(Data.PcNo))
                            {
                                // UseProcess stores paid games with a "!PaidGame!" prefix.
                                // Stripping it lets the old name be compared with the new plain
                                // name, so a stored "!PaidGame!X" compares as "X".
                                string beforeGameName = this.TpcInfoList[Data.PcNo].UseProcess.Replace("!PaidGame!", "");
                                string aftergameName = "";
                                // The new name is PaidGame when that is not empty; otherwise it is
                                // the window caption UseCaptionName.
                                if (Data.PaidGame != "")
                                {
                                    aftergameName = Data.PaidGame;
                                }
                                else
                                {
                                    aftergameName = Data.UseCaptionName;
                                }

                                string captionString = string.Empty;
                                try
                                {
                                    // The process grid is addressed by row index PcNo - 1, so PC 1
                                    // maps to row 0. The grid's row order must follow PC numbering
                                    // for this read and the writes below to hit the right PC.
                                    object valueObj = processGridView.GetRowCellValue(Data.PcNo - 1, "Caption");

                                    // A missing value or DBNull counts as an empty caption.
                                    if (valueObj != null && valueObj != DBNull.Value)
                                    {
                                        captionString = valueObj.ToString();
                                    }
                                    else
                                    {
                                        captionString = string.Empty;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed read is logged and treated as an empty caption, so
                                    // any non-empty UseCaptionName then counts as a change.
                                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                                    captionString = string.Empty;
                                }

                                // The stored entry and the grid row are rewritten only when
                                // remaining time, use time, game name or caption differ.
                                if (this.TpcInfoList[Data.PcNo].RemainTime != Data.RemainTime ||
                                    this.TpcInfoList[Data.PcNo].UseTime != Data.UseTime ||
                                    beforeGameName != aftergameName || captionString != Data.UseCaptionName)
                                {
                                    // Each check below forces a redraw only when TableIcon3,
                                    // TableIcon4 or TableIcon5 holds the matching setting: 16 for
                                    // RemainTime, 17 for UseTime, 18 for the game name. A
                                    // caption-only change updates the grid without redrawing the
                                    // table.
                                    if (AppSettings.getInstance.TableIcon3 == 16 || AppSettings.getInstance.TableIcon4 == 16 || AppSettings.getInstance.TableIcon5 == 16)
                                    {
                                        if (this.TpcInfoList[Data.PcNo].RemainTime != Data.RemainTime)
                                        {
                                            bChangePCInfo = true;
                                        }
                                    }
                                    if (AppSettings.getInstance.TableIcon3 == 17 || AppSettings.getInstance.TableIcon4 == 17 || AppSettings.getInstance.TableIcon5 == 17)
                                    {
                                        if (this.TpcInfoList[Data.PcNo].UseTime != Data.UseTime)
                                        {
                                            bChangePCInfo = true;
                                        }
                                    }
                                    if (AppSettings.getInstance.TableIcon3 == 18 || AppSettings.getInstance.TableIcon4 == 18 || AppSettings.getInstance.TableIcon5 == 18)
                                    {
                                        if (beforeGameName != aftergameName)
                                        {
                                            bChangePCInfo = true;
                                        }
                                    }

                                    // These writes come after the comparisons above, which need
                                    // the old values. UseProcess gets the "!PaidGame!" prefix back
                                    // for paid games, so PaidGame "X" is stored as "!PaidGame!X".
                                    this.TpcInfoList[Data.PcNo].RemainTime = Data.RemainTime;
                                    this.TpcInfoList[Data.PcNo].UseTime = Data.UseTime;
                                    this.TpcInfoList[Data.PcNo].UseProcess = (Data.PaidGame != "" ? "!PaidGame!" : "") + aftergameName;

                                    // Empty names, IDs, captions and file names are shown as "-".
                                    // The member name and ID come from the stored entry, not from
                                    // this message.
                                    processGridView.SetRowCellValue(Data.PcNo - 1, "MemberName", string.IsNullOrEmpty(this.TpcInfoList[Data.PcNo].MemName) ? "-" : this.TpcInfoList[Data.PcNo].MemName);
                                    processGridView.SetRowCellValue(Data.PcNo - 1, "MemberID", string.IsNullOrEmpty(this.TpcInfoList[Data.PcNo].MemID) ? "-" : this.TpcInfoList[Data.PcNo].MemID);
                                    processGridView.SetRowCellValue(Data.PcNo - 1, "Caption", string.IsNullOrEmpty(Data.UseCaptionName) ? "-" : Data.UseCaptionName);
                                    processGridView.SetRowCellValue(Data.PcNo - 1, "ProcessName", string.IsNullOrEmpty(Data.UseFileName) ? "-" : Data.UseFileName);

                                    // ClassName is written exactly as received, with no "-"
                                    // substitution.
                                    processGridView.SetRowCellValue(Data.PcNo - 1, "ClassName", Data.UseClassName);
                                }
                                // Wrong-connection, connection and IsMinorLimit changes are
                                // checked even when the block above was skipped. Each of these
                                // changes is stored and forces a table redraw.
                                if (this.TpcInfoList[Data.PcNo].WrongConnect != Data.WrongConnect)
                                {
                                    this.TpcInfoList[Data.PcNo].WrongConnect = Data.WrongConnect;
                                    bChangePCInfo = true;
                                }
                                if (this.TpcInfoList[Data.PcNo].Connected != Data.Connected)
                                {
                                    this.TpcInfoList[Data.PcNo].Connected = Data.Connected;
                                    bChangePCInfo = true;
                                }
                                if (this.TpcInfoList[Data.PcNo].IsMinorLimit != Data.IsMinorLimit)
                                {
                                    this.TpcInfoList[Data.PcNo].IsMinorLimit = Data.IsMinorLimit;
                                    bChangePCInfo = true;
                                }
                            }
                        }
                        // The redraw runs after the lock is released, unlike in
                        // HandleMainPcDataChange and HandleMainInfoDataAll.
                        if (bChangePCInfo)
                        {
                            RefreshTableView();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Applies a full snapshot in order: sales amounts and labels, counters, PC records, both
        /// member lists, and finally a table layout request to the server.
        /// </summary>
        private void HandleMainInfoDataAll(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleMainInfoDataAll(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_MAIN_INFO_DATA_ALL_NOTIFY Data = serializer.Deserialize<NPL_MESSAGE_MAIN_INFO_DATA_ALL_NOTIFY>(strRecvMsg);
                    SalesTotalAmount = Data.InsuMoney;
                    SalesCashAmount = Data.BankMoney;
                    SalesCardAmount = Data.KioskSafeMoney;
                    // Here SalesOtherAmount is the sum of the three amounts rather than a separate
                    // field. For example, 1,000 + 2,000 + 3,000 gives 6,000.
                    SalesOtherAmount = Data.InsuMoney + Data.BankMoney + Data.KioskSafeMoney;

                    // The same authority rule as in HandleMainMoneyData masks all four labels.
                    if (!authority.IsAuthorityFromName("메인-하단매출금액"))
                    {
                        TotalSalesLabel.Text = "***,*** 원";
                        CashSalesLabel.Text = "***,*** 원";
                        CardSalesLabel.Text = "***,*** 원";
                        OtherSalesLabel.Text = "***,*** 원";
                    }
                    else
                    {
                        TotalSalesLabel.Text = Data.InsuMoney.ToString("N0") + " 원";
                        CashSalesLabel.Text = Data.BankMoney.ToString("N0") + " 원";
                        CardSalesLabel.Text = Data.KioskSafeMoney.ToString("N0") + " 원";
                        // The three amounts are added as int. In the default unchecked context, a
                        // sum above int.MaxValue wraps to a negative number.
                        int total = Data.InsuMoney + Data.BankMoney + Data.KioskSafeMoney;
                        OtherSalesLabel.Text = total.ToString("N0") + " 원";
                    }

                    // The counters are set before the PcInfoList null check, so they update even
                    // when no PC records arrive.
                    SetCounterTexts(Data.UseRate.ToString("F2") + "%", Data.UseCount.ToString(), Data.TotCount.ToString());
                    if (Data?.PcInfoList != null)
                    {
                        // This is the same merge as in HandleMainPcDataChange: existing entries
                        // are replaced but keep their old IsMinorLimit, and new PcNo values are
                        // added.
                        lock (syncLock)
                        {
                            foreach (NPL_MESSAGE_MAIN_INFO_DATA_TPC pc in Data.PcInfoList)
                            {
                                if (this.TpcInfoList.ContainsKey(pc.PcNo))
                                {
                                    pc.IsMinorLimit = this.TpcInfoList[pc.PcNo].IsMinorLimit;
                                    this.TpcInfoList[pc.PcNo] = pc;
                                }
                                else
                                    this.TpcInfoList.Add(pc.PcNo, pc);
                            }

                            RefreshTableView();
                        }
                    }
                    // Both member lists are replaced wholesale and their grids rebuilt, as in the
                    // full-list branches of the member handlers.
                    WaitMemberList = Data.WaitMemeberList;
                    RefreshWaitMemberGrid();
                    CalcMemberList = Data.CalcMemberList;
                    RefreshCalcMemberGrid();
                    // The layout request runs last, after all local state from the snapshot has
                    // been applied.
                    RefreshTableLayout();
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Only sends the layout request with connectionHandle and adminName; it neither waits for
        /// nor processes a reply.
        /// </summary>
        private void RefreshTableLayout()
        {
            serverMessenger.RequestTableLayout(connectionHandle, adminName);
        }

        /// <summary>
        /// Rebuilds the settled-member grid from CalcMemberList while keeping focus on the same
        /// member.
        /// </summary>
        private void RefreshCalcMemberGrid()
        {
            // The MemberNo of the focused row is captured before the rows are cleared. With no
            // focused row, or a value that does not parse, memberNo stays 0.
            int focusedRowHandle = doneGridView.FocusedRowHandle;
            int memberNo = 0;
            if (focusedRowHandle >= 0)
            {
                var valObj = doneGridView.GetRowCellValue(focusedRowHandle, "MemberNo");
                if (valObj != null)
                {
                    int.TryParse(valObj.ToString(), out memberNo);
                }
            }
            // 기존 DataSource 준비 (최초 1회만)
            DataTable dataTable;
            // The DataTable is created and bound on the first call only; later calls reuse the
            // bound table. Every column is typed as string, so the numbers written into it are
            // stored as text.
            if (doneGridControl.DataSource == null)
            {
                dataTable = new DataTable();
                dataTable.Columns.Add("MemberName", typeof(string));
                dataTable.Columns.Add("PcNo", typeof(string));
                dataTable.Columns.Add("EndTime", typeof(string));
                dataTable.Columns.Add("MemberNo", typeof(string));
                dataTable.Columns.Add("MemberGradeNo", typeof(string));
                dataTable.Columns.Add("RemainTime", typeof(string));
                doneGridControl.DataSource = dataTable;
            }
            else
            {
                dataTable = doneGridControl.DataSource as DataTable;
            }

            // 데이터 초기화 후 재구성
            dataTable.Rows.Clear();
            // Row i is built from CalcMemberList[i], and the focus step below uses that same index
            // as the row handle.
            for (int i = 0; i < CalcMemberList.Count; i++)
            {
                DataRow newRow = dataTable.NewRow();
                // Members with GradeNo above 1 get their number appended, so GradeNo 2 with MemNo
                // 15 shows as "Name(15)". GradeNo 1 or lower shows the name alone.
                newRow["MemberName"] = CalcMemberList[i].MemName + (CalcMemberList[i].GradeNo > 1 ? "(" + CalcMemberList[i].MemNo.ToString() + ")" : "");
                newRow["PcNo"] = CalcMemberList[i].PcNo;
                newRow["EndTime"] = CalcMemberList[i].CalcTime;
                newRow["MemberNo"] = CalcMemberList[i].MemNo;
                newRow["MemberGradeNo"] = CalcMemberList[i].GradeNo;
                newRow["RemainTime"] = CalcMemberList[i].RemainTime;
                dataTable.Rows.Add(newRow);
                // Focus goes to the row whose MemNo equals the remembered number; if several rows
                // match, the last one wins.
                if (memberNo == CalcMemberList[i].MemNo)
                {
                    doneGridView.FocusedRowHandle = i;
                }
            }

            // DataSource 반영
            doneGridControl.RefreshDataSource();

            // The empty-state label is visible exactly when the view has no rows.
            summaryEmptyLabel.Visible = doneGridView.RowCount == 0;
        }

        /// <summary>
        /// Patches one settled member in both CalcMemberList and the bound table without rebuilding
        /// the grid.
        /// </summary>
        private void UpdateCalcMember(NPL_MESSAGE_MAIN_INFO_DATA_CALCMEMBER memberInfo)
        {
            // calc 리스트 갱신
            if (doneGridControl.DataSource != null)
            {
                // Only the first list entry with the same MemNo and GradeNo above 1 is replaced. A
                // member with GradeNo 1 or lower, or one not in the list, is not updated, and
                // nothing is ever added. Without a DataSource the whole update is skipped.
                for (int i = 0; i < CalcMemberList.Count; i++)
                {
                    if (CalcMemberList[i].MemNo == memberInfo.MemNo &&
                        CalcMemberList[i].GradeNo > 1)
                    {
                        CalcMemberList[i] = memberInfo;
                        break;
                    }
                }

                DataTable dataTable = doneGridControl.DataSource as DataTable;
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // Cells hold strings, so MemberNo is compared as text and MemberGradeNo is
                    // parsed back to int. The same GradeNo-above-1 rule picks the row, and the
                    // grid refreshes only when a row was actually changed.
                    if (dataTable.Rows[i]["MemberNo"].ToString() == memberInfo.MemNo.ToString() &&
                        int.Parse(dataTable.Rows[i]["MemberGradeNo"].ToString()) > 1)
                    {
                        dataTable.Rows[i]["MemberName"] = memberInfo.MemName + (memberInfo.GradeNo > 1 ? "(" + memberInfo.MemNo.ToString() + ")" : "");
                        dataTable.Rows[i]["PcNo"] = memberInfo.PcNo;
                        dataTable.Rows[i]["EndTime"] = memberInfo.CalcTime;
                        dataTable.Rows[i]["MemberNo"] = memberInfo.MemNo;
                        dataTable.Rows[i]["MemberGradeNo"] = memberInfo.GradeNo;
                        dataTable.Rows[i]["RemainTime"] = memberInfo.RemainTime;
                        doneGridControl.RefreshDataSource();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Waiting-list counterpart of RefreshCalcMemberGrid, bound to waitingGridControl and
        /// listPanelView, with the same focus-keeping steps.
        /// </summary>
        private void RefreshWaitMemberGrid()
        {
            int focusedRowHandle = listPanelView.FocusedRowHandle;
            int memberNo = 0;
            if (focusedRowHandle >= 0)
            {
                var valObj = listPanelView.GetRowCellValue(focusedRowHandle, "MemberNo");
                if (valObj != null)
                {
                    int.TryParse(valObj.ToString(), out memberNo);
                }
            }
            // 기존 DataSource 준비 (최초 1회만)
            DataTable dataTable;
            if (waitingGridControl.DataSource == null)
            {
                dataTable = new DataTable();
                dataTable.Columns.Add("MemberName", typeof(string));
                dataTable.Columns.Add("MemberGrade", typeof(string));
                dataTable.Columns.Add("TicketName", typeof(string));
                dataTable.Columns.Add("MemberNo", typeof(string));
                dataTable.Columns.Add("MemberGradeNo", typeof(string));
                waitingGridControl.DataSource = dataTable;
            }
            else
            {
                dataTable = waitingGridControl.DataSource as DataTable;
            }

            // 데이터 초기화 후 재구성
            dataTable.Rows.Clear();
            for (int i = 0; i < WaitMemberList.Count; i++)
            {
                DataRow newRow = dataTable.NewRow();
                newRow["MemberName"] = WaitMemberList[i].MemName + (WaitMemberList[i].GradeNo > 1 ? "(" + WaitMemberList[i].MemNo.ToString() + ")" : "");
                newRow["MemberGrade"] = WaitMemberList[i].GradeName;
                // A null or empty TicketName shows as "-".
                newRow["TicketName"] = string.IsNullOrEmpty(WaitMemberList[i].TicketName) ? "-" : WaitMemberList[i].TicketName;
                newRow["MemberNo"] = WaitMemberList[i].MemNo;
                newRow["MemberGradeNo"] = WaitMemberList[i].GradeNo;
                dataTable.Rows.Add(newRow);
                // As in the settled grid, the last row whose MemNo matches the remembered number
                // gets focus.
                if (memberNo == WaitMemberList[i].MemNo)
                {
                    listPanelView.FocusedRowHandle = i;
                }
            }

            // DataSource 반영
            waitingGridControl.RefreshDataSource();

            // The empty-state label is visible exactly when the waiting view has no rows.
            listEmptyLabel.Visible = listPanelView.RowCount == 0;
        }

        /// <summary>
        /// Waiting-list counterpart of UpdateCalcMember, with the same matching rules.
        /// </summary>
        private void UpdateWaitMember(NPL_MESSAGE_MAIN_INFO_DATA_WAITMEMBER memberInfo)
        {
            // 대기 리스트 갱신
            if (waitingGridControl.DataSource != null)
            {
                for (int i = 0; i < WaitMemberList.Count; i++)
                {
                    if (WaitMemberList[i].MemNo == memberInfo.MemNo &&
                        WaitMemberList[i].GradeNo > 1)
                    {
                        WaitMemberList[i] = memberInfo;
                        break;
                    }
                }
                DataTable dataTable = waitingGridControl.DataSource as DataTable;
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // The row is matched by MemberNo text and a parsed MemberGradeNo above 1, just
                    // like the list entry above.
                    if (dataTable.Rows[i]["MemberNo"].ToString() == memberInfo.MemNo.ToString() &&
                        int.Parse(dataTable.Rows[i]["MemberGradeNo"].ToString()) > 1)
                    {
                        dataTable.Rows[i]["MemberName"] = memberInfo.MemName + (memberInfo.GradeNo > 1 ? "(" + memberInfo.MemNo.ToString() + ")" : "");
                        dataTable.Rows[i]["MemberGrade"] = memberInfo.GradeName;
                        dataTable.Rows[i]["TicketName"] = string.IsNullOrEmpty(memberInfo.TicketName) ? "-" : memberInfo.TicketName;
                        dataTable.Rows[i]["MemberNo"] = memberInfo.MemNo;
                        dataTable.Rows[i]["MemberGradeNo"] = memberInfo.GradeNo;
                        waitingGridControl.RefreshDataSource();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies display settings from the server into the AppSettings singleton, then switches
        /// the display mode and redraws the seat view.
        /// </summary>
        private void HandleMainInfoSetting(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => HandleMainInfoSetting(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY Data = serializer.Deserialize<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY>(strRecvMsg);
                    // The icon slots and colors are overwritten unconditionally.
                    // HandleMainPcLiveData later reads TableIcon3 to TableIcon5 to decide which
                    // live changes redraw the table.
                    AppSettings.getInstance.TableIcon1 = Data.TableIcon1;
                    AppSettings.getInstance.TableIcon2 = Data.TableIcon2;
                    AppSettings.getInstance.TableIcon3 = Data.TableIcon3;
                    AppSettings.getInstance.TableIcon4 = Data.TableIcon4;
                    AppSettings.getInstance.TableIcon5 = Data.TableIcon5;
                    AppSettings.getInstance.Color = Data.ColorList;
                    // The view layout changes only when zone info, PC positions and block
                    // positions are all present; otherwise the previous layout stays.
                    if (Data.PCZoneInfo != null && Data.PcPositionList != null && Data.BlockPositionList != null)
                    {
                        AppSettings.getInstance.UpdateViewInfo(Data.TotCount, Data.DisplayType, Data.PCZoneInfo, Data.PcPositionList, Data.BlockPositionList);
                    }
                    // DisplayType 1 passes positionModeIcon and any other value passes
                    // freePositionIcon as the sender to OnPositionModeClick, with null event args.
                    OnPositionModeClick(Data.DisplayType == 1 ? positionModeIcon : freePositionIcon, null);
                    // RefreshViewPosition runs synchronously on the thread owning mainTableView2,
                    // so it finishes before this handler returns.
                    if (mainTableView2.InvokeRequired)
                    {
                        mainTableView2.Invoke((MethodInvoker)RefreshViewPosition);
                    }
                    else
                    {
                        RefreshViewPosition();
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Handles the reply to saving seat positions. A success confirms, stores localZoneInfo in
        /// AppSettings and the settings ini, and refreshes the main table layout; a failure shows
        /// the ResCode.
        /// </summary>
        public void MsgViewPositionUpdate(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => MsgViewPositionUpdate(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_MAIN_PCBLOCK_CHANGE_INFO_RECV result = serializer.Deserialize<NPL_MESSAGE_MAIN_PCBLOCK_CHANGE_INFO_RECV>(strRecvMsg);
                    // ResCode 0 is the only success value; any other code goes to the failure
                    // message.
                    if (result.ResCode == 0)
                    {
                        FrmMessageBox.MsgBox("저장 되었습니다.", null, "알림", MessageBoxButtons.OK);
                        // Without localZoneInfo the zone settings are left untouched, but the
                        // layout still refreshes.
                        if (localZoneInfo != null)
                        {
                            AppSettings.getInstance.LocalZone = localZoneInfo;

                            settingIni.Write("ZoneInfo", "ZoneType", localZoneInfo.ZoneType.ToString());
                            // Six zone slots are written under keys numbered 1 to 6, so i = 0
                            // writes GoodsZone1 and MessageZone1 from index 0. GoodsZone and
                            // MessageZone therefore need at least six entries.
                            for (int i = 0; i < 6; i++)
                            {
                                settingIni.Write("ZoneInfo", "GoodsZone" + (i + 1).ToString(), localZoneInfo.GoodsZone[i].ToString());
                                settingIni.Write("ZoneInfo", "MessageZone" + (i + 1).ToString(), localZoneInfo.MessageZone[i].ToString());
                            }
                        }
                        mainTableView.RefreshLayout();
                    }
                    else
                        FrmMessageBox.MsgBox("좌석배치 저장에 실패하였습니다. Err = " + result.ResCode.ToString(), null, "알림", MessageBoxButtons.OK);
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Replaces the memo box text with the Memo field of the notification.
        /// </summary>
        public void MsgMainAdminMemo(string strRecvMsg)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(() => MsgMainAdminMemo(strRecvMsg)));
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    NPL_MESSAGE_ADMIN_MEMO_NOTIFY result = serializer.Deserialize<NPL_MESSAGE_ADMIN_MEMO_NOTIFY>(strRecvMsg);
                    memoBox2.Text = result.Memo;
                }
                catch (System.Exception ex)
                {
                    Logger.Write(ex, BRALADOR.Class.LogLevel.Error);
                }
            }
        }

        #endregion 메세지처리
        /// <summary>
        /// Redraws the positioned view after a layout change. SetZoneButtons is called with false
        /// first; then the view positions, program usage rows and hardware rows are refreshed in
        /// that order.
        /// </summary>
        public void RefreshViewPosition()
        {
            SetZoneButtons(false);

            mainTableView2.RefreshViewPosition();
            UpdateProgramUsageRows();
            UpdateHardwareRows();
        }
    }
}
