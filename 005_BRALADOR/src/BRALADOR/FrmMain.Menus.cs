/*
 * Handles the main form's grid context menus, drag starts from the guest grids, the selected-PC
 * detail panel and the outgoing commands sent through serverMessenger. The waiting and done grids'
 * popup-menu handlers store a category string in contextMenu.Tag and show the shared contextMenu.
 * Its click handler switches on the trimmed item text and reads the focused row of whichever grid
 * has "T" in the addWaitMemberLabel or doneModeLabel Tag. Most actions first check a named
 * permission through authority, show a message box and stop when it is missing, and otherwise pass
 * connectionHandle and adminName with their arguments to a serverMessenger send method. Web popups
 * go through OpenPopup's per-caption checks, then ShowPopupWindow, which moves to the UI thread
 * and picks a size and modality from the caption. ShowPc records selectedPcNo and clears or
 * requests PC details, and ShowPcDetail later reads TpcInfoList at that same index.
 */
using App.Services;
using BRALADOR.Core;
using NPL.Popup;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BRALADOR
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Command code passed to SendWaitMemberDelete when removing guests from the waiting grid;
        /// DeleteGuest also compares against it to choose the waiting-guest delete permission.
        /// </summary>
        private const ushort WaitDeleteCommand = 31115;
        /// <summary>
        /// Command code passed to SendWaitMemberDelete when removing guests from the done grid;
        /// DeleteGuest compares against it to choose the ended-guest delete permission.
        /// </summary>
        private const ushort CalcDeleteCommand = 31119;

        #region Form Event
        /// <summary>
        /// Shared click handler for contextMenu items. It returns at once while contextMenu.Tag is
        /// null; the two PopupMenuShowing handlers in this file set that Tag before showing the
        /// menu. Cases that read row cells use the grid's focused row, not the row under the cursor
        /// when the menu opened.
        /// </summary>
        private void OnContextMenuClick(object sender, EventArgs e)
        {
            if (contextMenu.Tag == null) return;
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
                // 예: "비회원대기가능 PC" 문구에서 맨 뒤 공백이 있으면 제거 후 처리.
                string caption = toolStripMenuItem.Text.TrimEnd();
                // Dispatch is by visible item text, so renaming a menu item without renaming its
                // case here sends it to the default branch.
                switch (caption)
                {
                    case "요금제 판매":
                        {
                            // MemberNo and MemberGradeNo are read as text and parsed; an empty
                            // cell interpolates to "" and int.Parse throws, so the focused row
                            // must hold numbers.
                            int memberNo = int.Parse($"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberNo")}");
                            int gradeNo = int.Parse($"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberGradeNo")}");

                            string memberName = $"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberName")}";

                            // Grade 1 rows keep the whole name; other grades have every
                            // parenthesised part removed and the result trimmed, e.g. "Guest
                            // (VIP)" becomes "Guest".
                            if (gradeNo != 1)
                                memberName = Regex.Replace(memberName, @"\([^)]*\)", "").Trim();

                            // The URL is the caption's base URL plus "2/{memberNo}/{gradeNo}/0";
                            // for member 57 with grade 2 that appends "2/57/2/0". The cleaned name
                            // travels as the popup data.
                            OpenPopup(caption, GetPopupURL(caption) + "2" + "/" + memberNo.ToString() + "/" + gradeNo.ToString() + "/0", memberName);
                        }
                        break;

                    case "대기회원 추가":
                        ShowMemberSearch();
                        break;

                    case "삭제하기":


                        // The label Tags choose the grid: "T" on addWaitMemberLabel means the
                        // waiting grid, otherwise "T" on doneModeLabel means the done grid. If
                        // neither is "T", nothing happens; a null Tag would throw on ToString.
                        if (this.addWaitMemberLabel.Tag.ToString() == "T")
                        {
                            if (this.listPanelView.FocusedRowHandle >= 0)
                            {
                                // Returning when the user cancels also skips the break, which
                                // changes nothing since no code follows the switch.
                                if (FrmMessageBox.MsgBox("대기손님에서 삭제하시겠습니까?", this, "알림", MessageBoxButtons.OKCancel) != DialogResult.OK) return;
                                int memberNo = int.Parse($"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberNo")}");
                                int gradeNo = int.Parse($"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberGradeNo")}");
                                // The grade collapses to two values for the server: 1 stays 1 and
                                // any other grade, e.g. 3, becomes 2.
                                int gradeN;
                                if (gradeNo == 1)
                                    gradeN = 1;
                                else
                                    gradeN = 2;
                                DeleteGuest(gradeN, memberNo, WaitDeleteCommand);
                            }
                        }
                        else if (this.doneModeLabel.Tag.ToString() == "T")
                        {
                            // An ordinary done-grid delete asks no confirmation; only the
                            // remaining-time case below prompts.
                            if (this.doneGridView.FocusedRowHandle >= 0)
                            {
                                int memberNo = int.Parse($"{this.doneGridView.GetRowCellValue(this.doneGridView.FocusedRowHandle, "MemberNo")}");
                                int gradeNo = int.Parse($"{this.doneGridView.GetRowCellValue(this.doneGridView.FocusedRowHandle, "MemberGradeNo")}");

                                // Same 1-or-2 grade mapping as the waiting-grid branch.
                                int gradeN;
                                if (gradeNo == 1)
                                    gradeN = 1;
                                else
                                    gradeN = 2;
                                int remainTime = int.Parse($"{this.doneGridView.GetRowCellValue(this.doneGridView.FocusedRowHandle, "RemainTime")}");
                                // A grade-1 row with RemainTime above zero gets an extra warning
                                // that the end can no longer be cancelled after deletion;
                                // RemainTime 0 or any other grade deletes straight away.
                                if (gradeN == 1 && remainTime > 0)
                                {
                                    if (FrmMessageBox.MsgBox("잔여 요금제가 존재하여 삭제할 \n경우에는 종료취소할 수 없습니다. \n그래도 삭제하시겠습니까?", this, "알림", MessageBoxButtons.OKCancel) != DialogResult.OK) return;
                                }
                                DeleteGuest(gradeN, memberNo, CalcDeleteCommand);
                            }
                        }

                        break;
                    case "전체삭제":

                        if (this.addWaitMemberLabel.Tag.ToString() == "T")
                        {
                            if (FrmMessageBox.MsgBox("대기손님을 전체 삭제하시겠습니까?", this, "알림", MessageBoxButtons.OKCancel) != DialogResult.OK) return;
                            // Zero for both grade and member number is passed for a full delete of
                            // the waiting list, with the same command code as the single-row
                            // delete.
                            DeleteGuest(0, 0, WaitDeleteCommand);
                        }
                        else if (this.doneModeLabel.Tag.ToString() == "T")
                        {
                            if (FrmMessageBox.MsgBox("전체 삭제하시겠습니까?\n*잔여시간 적립 불가능한 요금제를 보유한 회원/비회원\n도 함께 삭제됩니다.", this, "알림", MessageBoxButtons.OKCancel) != DialogResult.OK) return;
                            // A full delete of the done grid uses the done-grid command code with
                            // zero grade and member number; the prompt warns it also removes
                            // members and non-members whose remaining time cannot be saved.
                            DeleteGuest(0, 0, CalcDeleteCommand);
                        }
                        break;
                    case "서비스시간 지급":
                        string memberName1 = $"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberName")}";
                        // Unlike plan sale, the parenthesised part is stripped for every grade
                        // here.
                        memberName1 = Regex.Replace(memberName1, @"\([^)]*\)", "").Trim();
                        int memberNo1 = int.Parse($"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberNo")}");
                        int gradeNo1 = int.Parse($"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberGradeNo")}");

                        // The popup data is this list serialized by JsonSerializer into a
                        // one-element JSON array, with PcNo3 set to 0.
                        List<Class.NplWebApi.MemberInfo> memberList = new List<Class.NplWebApi.MemberInfo>
                        {
                            new Class.NplWebApi.MemberInfo { MemberName2 = memberName1, MemberNo = memberNo1, GradeNo = gradeNo1, PcNo3 = 0 }
                        };
                        string json = JsonSerializer.Serialize(memberList);

                        // Base URL plus "2"; the member details go in the data argument rather
                        // than the URL.
                        OpenPopup(caption, GetPopupURL(caption) + "2", json);
                        break;
                    case "회원정보":

                        // The member number comes from the focused row of whichever grid is active
                        // and is appended straight to the base URL with no separator added. If
                        // neither label Tag is "T", no popup opens.
                        if (this.addWaitMemberLabel.Tag.ToString() == "T")
                        {
                            int memberNo2 = int.Parse($"{this.listPanelView.GetRowCellValue(this.listPanelView.FocusedRowHandle, "MemberNo")}");
                            OpenPopup(caption, GetPopupURL(caption) + memberNo2.ToString(), "");
                        }
                        else if (this.doneModeLabel.Tag.ToString() == "T")
                        {
                            int memberNo2 = int.Parse($"{this.doneGridView.GetRowCellValue(this.doneGridView.FocusedRowHandle, "MemberNo")}");
                            OpenPopup(caption, GetPopupURL(caption) + memberNo2.ToString(), "");
                        }
                        break;
                    case "종료취소":
                        // Cancel-end always reads the done grid, whatever the label Tags say, and
                        // passes the row's PcNo as both the original and the new PC number.
                        string memberName2 = $"{this.doneGridView.GetRowCellValue(this.doneGridView.FocusedRowHandle, "MemberName")}";
                        memberName2 = Regex.Replace(memberName2, @"\([^)]*\)", "").Trim();
                        int memberNo3 = int.Parse($"{this.doneGridView.GetRowCellValue(this.doneGridView.FocusedRowHandle, "MemberNo")}");
                        int gradeNo2 = int.Parse($"{this.doneGridView.GetRowCellValue(this.doneGridView.FocusedRowHandle, "MemberGradeNo")}");
                        int pcNo = int.Parse($"{this.doneGridView.GetRowCellValue(this.doneGridView.FocusedRowHandle, "PcNo")}");
                        this.CancelUsageEnd(gradeNo2, memberNo3, memberName2, pcNo, pcNo);
                        break;
                    case "하단 시스템로그 전체 삭제":
                        // Clearing the log needs its own permission; the break leaves the grid
                        // untouched when it is missing.
                        if (!authority.IsAuthorityFromName("메인-시스템로그삭제"))
                        {
                            FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                            break;
                        }

                        // Only a DataTable source is cleared; any other or null source leaves the
                        // log as it is.
                        if (this.systemLogGrid.DataSource is DataTable dt)
                        {
                            dt.Rows.Clear();        // 모든 데이터 행 제거
                        }
                        break;
                    // Three captions share one path; the caption later decides the URL and the
                    // window size in ShowPopupWindow.
                    case "유료게임 등록":
                    case "차단 프로그램 등록":
                    case "게임이용등급 등록":
                        // 그리드에서 선택된 행에서 셀 데이터로 정보 읽기

                        int selectedRowIndex = this.processGridView.FocusedRowHandle;
                        if (selectedRowIndex >= 0) // 유효한 선택 행 체크
                        {
                                string procName = $"{this.processGridView.GetRowCellValue(selectedRowIndex, "ProcessName")}";
                                string windowCaption = $"{this.processGridView.GetRowCellValue(selectedRowIndex, "Caption")}";
                                string className = $"{this.processGridView.GetRowCellValue(selectedRowIndex, "ClassName")}";
                                // Process name, window caption and class name are joined with '|',
                                // e.g. "app.exe|Main|WndClass"; a null cell becomes an empty
                                // field, so the data always has three fields.
                                OpenPopup(caption, GetPopupURL(caption), procName + "|" + windowCaption + "|" + className);
                        }
                        break;
                    default:
                        // Any caption without a case is shown in a message box so the unmatched
                        // text can be seen.
                        FrmMessageBox.MsgBox("개발자 확인 = '" + caption + "'", null, "알림", MessageBoxButtons.OK);
                        break;
                }   
            }
        }

        /// <summary>
        /// Opens the member search form after the add-waiting-guest permission check.
        /// FormManager.ShowForm receives a factory that builds FrmMemberSearch with this form as
        /// argument, plus a reset delegate from DelegateCache.
        /// </summary>
        private void ShowMemberSearch()
        {
            if (!authority.IsAuthorityFromName("메인-대기손님추가"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            FormManager.ShowForm<FrmMemberSearch>(this, () => new FrmMemberSearch(this), DelegateCache.Instance.ResetMemberSearch);
        }

        /// <summary>
        /// Creates a ToolStripMenuItem with the given text and click handler and appends it to
        /// contextMenu. The text must match a case in OnContextMenuClick after trailing spaces are
        /// trimmed, or a click only shows the default message.
        /// </summary>
        private void AddMenuItem(string text, EventHandler handler)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(text);
            menuItem.Click += handler;
            contextMenu.Items.Add(menuItem);
        }

        /// <summary>
        /// Replaces the built-in menu for the waiting grid. For a data row, the row's grade sets
        /// contextMenu.Tag: grade 1 gives the non-member tag and any other number the member tag. A
        /// missing or non-numeric grade, or any non-row menu, sets the blank tag.
        /// </summary>
        private void OnWaitingPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // GridView 타입 체크 (상황에 맞게 CardView 등도 처리)
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
            {
                // Setting Allow to false stops the grid's own column menu, and returning skips
                // showing contextMenu for header clicks.
                e.Allow = false; // 칼럼 메뉴는 띄우지 않음
                return;
            }
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Row)
            {
                int rowHandle = e.HitInfo.RowHandle;
                // Negative handles are not data rows; the Tag then keeps its previous value, yet
                // the menu is still shown below.
                if (rowHandle >= 0)
                {
                    var gradeObj = this.listPanelView.GetRowCellValue(rowHandle, "MemberGradeNo");
                    int gradeNo;
                    if (gradeObj != null && int.TryParse(gradeObj.ToString(), out gradeNo))
                    {
                        this.contextMenu.Tag = gradeNo == 1
                            ? "대기손님창_비회원"
                            : "대기손님창_회원";
                    }
                    else
                    {
                        // 값이 없는 경우 clear
                        this.contextMenu.Tag = "대기손님창_공백";
                    }
                }
            }
            else
            {
                // 행이 아닌 그리드 메뉴면 clear
                this.contextMenu.Tag = "대기손님창_공백";
            }
            // 메뉴 표시 (더블클릭이든 우클릭이든 항상 마우스 위치에)
            this.contextMenu.Show(Cursor.Position);
        }

        /// <summary>
        /// Mirror of OnWaitingPopupMenuShowing for doneGridView, writing the done-grid variants of
        /// the three tags. The menu is shown at the cursor for every menu type except column
        /// headers.
        /// </summary>
        private void OnDonePopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // GridView 타입 체크 (상황에 맞게 CardView 등도 처리)
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
            {
                e.Allow = false; // 칼럼 메뉴는 띄우지 않음
                return;
            }
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Row)
            {
                int rowHandle = e.HitInfo.RowHandle;
                // A negative handle leaves the earlier Tag in place while the menu still opens.
                if (rowHandle >= 0)
                {
                    var gradeObj = this.doneGridView.GetRowCellValue(rowHandle, "MemberGradeNo");
                    int gradeNo;
                    if (gradeObj != null && int.TryParse(gradeObj.ToString(), out gradeNo))
                    {
                        this.contextMenu.Tag = gradeNo == 1
                            ? "계산된손님창_비회원"
                            : "계산된손님창_회원";
                    }
                    else
                    {
                        // 값이 없는 경우 clear
                        this.contextMenu.Tag = "계산된손님창_공백";
                    }
                }
            }
            else
            {
                // 행이 아닌 그리드 메뉴면 clear
                this.contextMenu.Tag = "계산된손님창_공백";
            }
            // 메뉴 표시 (더블클릭이든 우클릭이든 항상 마우스 위치에)
            this.contextMenu.Show(Cursor.Position);
        }


        /// <summary>
        /// Splits the waiting grid's width 30/30/40 across its first three columns after
        /// subtracting the vertical scrollbar width. With a 1000 px control and a 17 px scrollbar,
        /// 983 px gives 294, 294 and 393 px, and truncation drops the remaining 2 px. Fewer than
        /// three columns leaves all widths untouched, and columns past the third keep theirs.
        /// </summary>
        private void ResizeWaitingColumns(object sender, EventArgs e)
        {
            if (this.listPanelView.Columns.Count < 3)
                return;
            int totalWidth = this.waitingGridControl.Width;
            int verticalScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            int availableWidth = totalWidth - verticalScrollBarWidth;
            float[] ratios = { 0.3f, 0.3f, 0.4f };
            this.listPanelView.Columns[0].Width = (int)(availableWidth * ratios[0]);
            this.listPanelView.Columns[1].Width = (int)(availableWidth * ratios[1]);
            this.listPanelView.Columns[2].Width = (int)(availableWidth * ratios[2]);
        }

        /// <summary>
        /// Same scheme for the done grid with 32/21/47 ratios: 983 available px gives 314, 206 and
        /// 462 px.
        /// </summary>
        private void ResizeDoneColumns(object sender, EventArgs e)
        {
            if (this.doneGridView.Columns.Count < 3)
                return;
            int totalWidth = this.doneGridControl.Width;
            int verticalScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            int availableWidth = totalWidth - verticalScrollBarWidth;
            float[] ratios = { 0.32f, 0.21f, 0.47f };
            this.doneGridView.Columns[0].Width = (int)(availableWidth * ratios[0]);
            this.doneGridView.Columns[1].Width = (int)(availableWidth * ratios[1]);
            this.doneGridView.Columns[2].Width = (int)(availableWidth * ratios[2]);
        }

        /// <summary>
        /// Arms a possible drag when the press lands on a row and stores the point. The drag itself
        /// starts later in OnGridMouseMove, once the pointer passes the system drag threshold.
        /// </summary>
        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null) return;
            var hit = view.CalcHitInfo(e.Location);
            if (hit.InRow)
            {
                isDragPending = true;
                dragStartPoint = e.Location;
            }
        }

        /// <summary>
        /// Starts the drag once the pointer moves beyond SystemInformation.DragSize from the press
        /// point on either axis. With a 4 by 4 drag size, a move of 3,2 is ignored while 5,0 starts
        /// the drag.
        /// </summary>
        private void OnGridMouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragPending) return;
            // 최소 드래그 시작 임계값 계산
            if (Math.Abs(e.X - dragStartPoint.X) <= SystemInformation.DragSize.Width &&
                Math.Abs(e.Y - dragStartPoint.Y) <= SystemInformation.DragSize.Height)
                return;
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Data comes from the focused row, not necessarily the row pressed, and nothing starts
            // when no rows are selected.
            if (view != null && view.SelectedRowsCount > 0)
            {
                // memberNo here holds the MemberName cell cut before the first '(', so "Guest
                // (VIP)" becomes "Guest " with the trailing space kept.
                var memberNo = view.GetRowCellValue(view.FocusedRowHandle, "MemberName")?.ToString();
                if (memberNo != null && memberNo.IndexOf('(') >= 0)
                    memberNo = memberNo.Substring(0, memberNo.IndexOf('('));

                var memberId = view.GetRowCellValue(view.FocusedRowHandle, "MemberNo")?.ToString();
                var gradeNo = view.GetRowCellValue(view.FocusedRowHandle, "MemberGradeNo")?.ToString();
                var ticketName = view.GetRowCellValue(view.FocusedRowHandle, "TicketName")?.ToString();

                // All four values must be non-empty. A row missing any of them, such as one
                // without TicketName, starts no drag, and isDragPending stays true until mouse up.
                if (!string.IsNullOrEmpty(memberNo) && !string.IsNullOrEmpty(memberId) &&
                    !string.IsNullOrEmpty(gradeNo) && !string.IsNullOrEmpty(ticketName))
                {
                    // The payload is a '|' string led by the literal 1, then name, member number,
                    // grade and ticket name, e.g. "1|Guest|57|2|Basic".
                    string data = $"{1}|{memberNo}|{memberId}|{gradeNo}|{ticketName}";
                    // Clearing the flag before DoDragDrop, which blocks until the drop ends, keeps
                    // later move events from starting a second drag.
                    isDragPending = false; // 잠깐 드래그 방지
                    view.GridControl.DoDragDrop(data, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Disarms the pending drag on any release, including a click that never moved far enough.
        /// </summary>
        private void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            isDragPending = false;
        }
        #endregion

        #region UI UPDATE

        /// <summary>
        /// Fills the detail panel from a PC-detail message. Fee-game rows go into feeGameGrid's
        /// DataTable, which gets two string columns when the grid has no source yet. Member fields
        /// come from TpcInfoList at selectedPcNo, not from the message. That index must be valid
        /// for TpcInfoList and GradeIconImages, and DeductList must hold at least four entries.
        /// </summary>
        internal void ShowPcDetail(Win32Api.NPL_MESSAGE_PC_INFO_DETAIL_RECV pcInfoDetailRecv)
        {
            // 기존 DataSource를 DataTable로 캐스팅 (예: 이전에 설정한 gridDT)
            var gridDT = new DataTable();
            if (this.feeGameGrid.DataSource == null)
            {
                gridDT = new DataTable();
                gridDT.Columns.Add("FeeGameName", typeof(string));
                gridDT.Columns.Add("GameUseTime", typeof(string));

                this.feeGameGrid.DataSource = gridDT;
            }
            else
            {
                gridDT = (DataTable)this.feeGameGrid.DataSource;
            }
            // Rows from the previous PC are removed before the new list is added; an empty
            // FeeGameList leaves the grid empty.
            gridDT.Rows.Clear();
            // 그리드의 두 컬럼에 유료게임명과 사용시간을 추가합니다.
            DataRow dr;
            string src = string.Empty;
            for (int i = 0; i < pcInfoDetailRecv.FeeGameList.Count; i++)
            {
                dr = gridDT.NewRow();
                dr["FeeGameName"] = pcInfoDetailRecv.FeeGameList[i].FeeGameName;
                // Each game's use time is formatted with FormRegistry.GetTime_Hmmss and stored as
                // text in the row.
                src = FormRegistry.GetTime_Hmmss(pcInfoDetailRecv.FeeGameList[i].GameUseTime);
                dr["GameUseTime"] = src;
                gridDT.Rows.Add(dr);
            }
            // RefreshDataSource makes the grid show rows that were changed directly in the
            // DataTable.
            this.feeGameGrid.RefreshDataSource();

            //디스플레이도 업데이트
            this.gradeIconBox.BackgroundImage = GradeIconImages[TpcInfoList[selectedPcNo].GradeIconNo];
            this.memNameLabel.Text = TpcInfoList[selectedPcNo].MemName;
            this.memIdLabel.Text = TpcInfoList[selectedPcNo].MemID;
            this.birthLabel.Text = TpcInfoList[selectedPcNo].Birth;
            this.gradeLabel.Text = TpcInfoList[selectedPcNo].GradeName;


            this.ageLevelLabel.Text = FormRegistry.GetMemberAgeLevelName(TpcInfoList[selectedPcNo].AgeLevel);

            this.startTimeLabel.Text = pcInfoDetailRecv.StartTime;
            src = FormRegistry.GetTime_Hmmss(pcInfoDetailRecv.RemainTime);
            this.remainTimeLabel.Text = src;

            src = FormRegistry.GetTime_Hmmss(pcInfoDetailRecv.ServiceTime);
            this.serviceTimeLabel.Text = src;

            src = FormRegistry.GetTime_Hmmss(pcInfoDetailRecv.PauseTime);
            this.pauseTimeLabel.Text = src;
            //남은시간 단계별로
            src = FormRegistry.GetTime_Hmmss(pcInfoDetailRecv.DeductList[0].DeductTime);
            this.deduct1Label.Text = src;
            src = FormRegistry.GetTime_Hmmss(pcInfoDetailRecv.DeductList[1].DeductTime);
            this.deduct2Label.Text = src;
            src = FormRegistry.GetTime_Hmmss(pcInfoDetailRecv.DeductList[2].DeductTime);
            this.deduct3Label.Text = src;
            src = FormRegistry.GetTime_Hmmss(pcInfoDetailRecv.DeductList[3].DeductTime);
            this.deduct4Label.Text = src;
            this.useProcessLabel.Text = pcInfoDetailRecv.UseProcess;
            this.memoBox.Text = pcInfoDetailRecv.Memo;
        }

        #endregion
        #region Send To C++

        /// <summary>
        /// Sends a state change for the listed PCs. NONE and PCTROUBLE_OFF need the inspection-mark
        /// permission, and PCRESERVE_ON and PCRESERVE_OFF need the reserved-seat permission. Any
        /// other value is sent with no permission check.
        /// </summary>
        internal void SetPcState(List<int> pcList, PcCommands.PcStateSet s)
        {
            if (s == PcCommands.PcStateSet.NONE || s == PcCommands.PcStateSet.PCTROUBLE_OFF)
            {
                if (!authority.IsAuthorityFromName("메인-점검중표기"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }
            else if (s == PcCommands.PcStateSet.PCRESERVE_ON || s == PcCommands.PcStateSet.PCRESERVE_OFF)
            {
                if (!authority.IsAuthorityFromName("메인-예약석"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }
            serverMessenger.SendPcStateSet(connectionHandle, adminName, pcList, s);
        }

        /// <summary>
        /// Only NONE and PCADMINLOGIN_OFF are permission-checked; other values go to
        /// SendPcCounterAdminLogin directly.
        /// </summary>
        internal void SetAdminLogin(List<int> pcList, PcCommands.PcCounterAdminLogin pcCounterAdminLogin)
        {
            if (pcCounterAdminLogin == PcCommands.PcCounterAdminLogin.NONE || pcCounterAdminLogin == PcCommands.PcCounterAdminLogin.PCADMINLOGIN_OFF)
            {
                if (!authority.IsAuthorityFromName("메인-관리자로그인"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }
            serverMessenger.SendPcCounterAdminLogin(connectionHandle, adminName, pcList, pcCounterAdminLogin);
        }

        /// <summary>
        /// Every pause value needs the pause permission before SendPcPause.
        /// </summary>
        internal void SetPause(List<int> pcList, PcCommands.PcPause c_pcPause)
        {
            if (!authority.IsAuthorityFromName("메인-일시정지"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            serverMessenger.SendPcPause(connectionHandle, adminName, pcList, c_pcPause);
        }

        /// <summary>
        /// Sends memoBox2's text as the admin memo; this is not memoBox, which ShowPcDetail fills.
        /// </summary>
        private void SaveMemo(object sender, EventArgs e)
        {
            if (!authority.IsAuthorityFromName("메인-메모저장"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            serverMessenger.SendAdminMemo(connectionHandle, adminName, memoBox2.Text);
        }

        /// <summary>
        /// Builds one PCNO_GRADE entry per listed PC from TpcInfoList, copying PC number, member
        /// number and grade, and sends them with SendFreeLoginCheck. Each pcList value is used as
        /// an index into TpcInfoList, and an empty list sends an empty list.
        /// </summary>
        internal void EndUsage(List<int> pcList)
        {
            if (!authority.IsAuthorityFromName("메인-사용종료"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            List<Win32Api.NPL_MESSAGE_PCNO_GRADE> outList = new List<Win32Api.NPL_MESSAGE_PCNO_GRADE>();
            foreach (int pcNo in pcList)
            {
                Win32Api.NPL_MESSAGE_PCNO_GRADE pcGradeData = new Win32Api.NPL_MESSAGE_PCNO_GRADE();
                pcGradeData.PcNo = TpcInfoList[pcNo].PcNo;
                pcGradeData.MemNo = TpcInfoList[pcNo].MemNo;
                pcGradeData.GradeNo = TpcInfoList[pcNo].GradeNo;

                outList.Add(pcGradeData);
            }
            serverMessenger.SendFreeLoginCheck(connectionHandle, adminName, outList);
        }

        /// <summary>
        /// Forwards the calculation time and the PC/member list unchanged, with no permission check
        /// of its own.
        /// </summary>
        internal void SendCalcEnd(string calcTime, List<Win32Api.NPL_MESSAGE_CACL_END> pcMemnoList)
        {
            serverMessenger.SendPcCalcEnd(connectionHandle, adminName, calcTime, pcMemnoList);
        }

        /// <summary>
        /// Checks the cancel-end permission, then forwards all five values; OnContextMenuClick
        /// passes the same PC number for pcNo and newPcNo.
        /// </summary>
        internal void CancelUsageEnd(int gradeNo, int memberNo, string memberName, int pcNo, int newPcNo)
        {
            if (!authority.IsAuthorityFromName("메인-사용종료취소"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            serverMessenger.SendCalcMemberCancelCheck(connectionHandle, adminName, gradeNo, memberNo, memberName, pcNo, newPcNo);
        }

        /// <summary>
        /// Forwards to SendMemberSearch with no permission check; p4 is passed through as given.
        /// </summary>
        internal void SendUsageCommand(int gradeNo, string memberName, int memberNo, int p4, int pcNo)
        {
            serverMessenger.SendMemberSearch(connectionHandle, adminName, gradeNo, memberName, memberNo, p4, pcNo);
        }

        /// <summary>
        /// Forwards to SendWaitMemberDragStart with no permission check.
        /// </summary>
        internal void SendSimpleCommand(int gradeNo, int memberNo, string calcTime, int benefitRate)
        {
            serverMessenger.SendWaitMemberDragStart(connectionHandle, adminName, gradeNo, memberNo, calcTime, benefitRate);
        }
        /// <summary>
        /// Opens at most one developer log window at a time, and only when Logger.IsLogFlag is
        /// true. A closed, disposed window is replaced by a new one on the next click.
        /// </summary>
        private void OnDeveloperLogClick(object sender, EventArgs e)
        {
            if (developerLog == null || developerLog.IsDisposed)
            {
                if (Logger.IsLogFlag() == true)
                {
                    developerLog = new BRALADOR.Popup.FrmDeveloperLog();
                    developerLog.Show();
                }
            }
        }
        /// <summary>
        /// Appends to the open log window; messages are dropped while no window exists or after it
        /// is disposed.
        /// </summary>
        public void AddDeveloperLog(string sMsg)
        {
            if (developerLog != null
                && !developerLog.IsDisposed)
            {
                developerLog.AppendLog(sMsg);
            }
        }

        /// <summary>
        /// Forwards the waiting-member details to SendAddWaitMember with no permission check;
        /// memberNo is a string here.
        /// </summary>
        internal void SendDetailedCommand(int gradeNo, string name, string memberNo, int benrefitRate, int payPrice, string memberMemo, string memberInMemo)
        {
            serverMessenger.SendAddWaitMember(connectionHandle, adminName, gradeNo, name, memberNo, benrefitRate, payPrice, memberMemo, memberInMemo);
        }
     
        /// <summary>
        /// Each command code needs its own permission: the waiting code needs the waiting-guest
        /// delete permission and the done code the ended-guest delete permission. Any other code is
        /// sent without a check. Callers pass 0 for gradeNo and memberNo to delete all.
        /// </summary>
        private void DeleteGuest(int gradeNo, int memberNo, ushort command)
        {
            if (command == WaitDeleteCommand)
            {
                if (!authority.IsAuthorityFromName("메인-대기손님삭제"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }
            else if (command == CalcDeleteCommand && !authority.IsAuthorityFromName("메인-사용종료된손님삭제"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            serverMessenger.SendWaitMemberDelete(connectionHandle, adminName, gradeNo, memberNo, command);
        }
        #endregion

        #region PopupForm

        /// <summary>
        /// Requests the PC's info after the used-program permission check; no window is opened by
        /// this method.
        /// </summary>
        internal void ShowUsedPrograms(int pcNo)
        {
            if (!authority.IsAuthorityFromName("메인-사용프로그램내역"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            serverMessenger.SendPcInfoRequest(connectionHandle, adminName, pcNo);
        }
        /// <summary>
        /// Asks for the member's usage on a single day. Today's local date in yyyy-MM-dd form is
        /// sent as both the range start and end, with 0 as the sixth argument.
        /// </summary>
        internal void ShowMemberUseInfo(int pcNo, int memNo, int gradeNo)
        {
            if (!authority.IsAuthorityFromName("메인-이용내역"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            serverMessenger.SendMemberUseInfo(connectionHandle, adminName, pcNo, memNo, gradeNo, 0, today, today);
        }
        /// <summary>
        /// Gate in front of ShowPopupWindow. Four captions need a named permission. The message
        /// caption skips those checks and IsKeyInput, opening only when CheckIntInput returns null
        /// for the URL's sixth '/'-separated segment. Other captions, including those without a
        /// case, fall through to IsKeyInput.
        /// </summary>
        internal void OpenPopup(string caption, string sURL, string sData = "")
        {
            switch (caption)
            {
                case "메시지 보내기":
                    string[] url = sURL.Split('/');
                    if (FormRegistry.CheckIntInput(caption, url[5]) == null)
                        ShowPopupWindow(caption, sURL, sData);
                    return;
                case "서비스시간 지급":
                    if (!authority.IsAuthorityFromName("메인-서비스시간지급"))
                    {
                        FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                        return;
                    }
                    break;
                case "요금제 판매":
                    if (!authority.IsAuthorityFromName("메인-요금제판매"))
                    {
                        FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                        return;
                    }
                    break;
                case "현금출납부":
                    if (!authority.IsAuthorityFromName("메인-현금출납부리스트"))
                    {
                        FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                        return;
                    }
                    break;
                case "피카플레이":
                    if (!authority.IsAuthorityFromName("메인-피카플레이정보"))
                    {
                        FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                        return;
                    }
                    break;
            }
            // A true result from FormRegistry.IsKeyInput for the caption ends the call without
            // opening anything.
            if (FormRegistry.IsKeyInput(caption, true))
                return;

            ShowPopupWindow(caption, sURL, sData);
        }
        /// <summary>
        /// Must run on the UI thread: calls from other threads re-enter through Invoke, which waits
        /// for the UI thread to finish. The caption chooses the window size and whether it opens
        /// modally. Only plan sale and service-time grant use ShowDialog, which blocks until the
        /// popup closes; the others open modeless and are owned by this form.
        /// </summary>
        private void ShowPopupWindow(string sCaption, string sURL, string sData)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => ShowPopupWindow(sCaption, sURL, sData)));
                return;
            }

            bool isModalPopup = false;
            FrmWebViewPopup frmPopup = null;
            {
                // 모달 팝업 처리
                if (sCaption == "요금제 판매")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(634, 780)
                    };
                    isModalPopup = true;
                }
                else if (sCaption == "서비스시간 지급")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(1121, 761)
                    };
                    isModalPopup = true;
                }
                else if (sCaption == "회원정보")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(1170, 706)
                    };
                }
                else if (sCaption == "메시지 보내기")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(624, 520)
                    };
                    string[] url = sURL.Split('/');
                    // The last URL segment, parsed as an int, is kept in the popup's Tag, e.g. 12
                    // for a URL ending "/12"; a non-numeric last segment throws FormatException.
                    frmPopup.Tag = int.Parse(url[url.Length - 1]);
                }
                else if (sCaption == "차감내역")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(1167, 770)
                    };
                }
                else if (sCaption == "유료게임 등록")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(550, 697)
                    };
                }
                else if (sCaption == "게임이용등급 등록")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(550, 442)
                    };
                }
                else if (sCaption == "차단 프로그램 등록")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(382, 500)
                    };
                }
                else if (sCaption == "피카플레이")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(776, 691)
                    };
                }
                else if (sCaption == "현금출납부")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(1195, 644)
                    };
                }
                else if (sCaption == "체크리스트")
                {
                    frmPopup = new FrmWebViewPopup(this, sCaption, sURL, sData)
                    {
                        Text = sCaption,
                        Size = new Size(1154, 844)
                    };
                }
            }
            if (isModalPopup)
            {
                frmPopup.ShowDialog(this);
            }
            else
            {
                frmPopup.Show(this);
            }
        }

        #endregion

        [DllImport("KisCatDll.dll", EntryPoint = "CAT_Print", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CAT_Print5(Int32 nFdid, Int32 nTicketNo, Byte[] sFileName, int nType);



        /// <summary>
        /// Selects the PC whose details the panel shows. Picking a different PC, or 0, blanks every
        /// label and the fee-game rows, creating the grid's DataTable if needed; reselecting the
        /// same non-zero PC keeps the current values. selectedPcNo is stored before any request so
        /// ShowPcDetail reads the matching TpcInfoList entry.
        /// </summary>
        internal void ShowPc(int nSelectedPcNo)
        {
            if (nSelectedPcNo != selectedPcNo || nSelectedPcNo == 0)
            {
                // 표시 항목 초기화
                this.gradeIconBox.BackgroundImage = null;
                // PC 0 shows an empty number label, so 0 acts as no selection and sends no request
                // below.
                this.pcNoLabel.Text = nSelectedPcNo == 0 ? "" : nSelectedPcNo.ToString();
                this.memNameLabel.Text = "";
                this.memIdLabel.Text = "";
                this.ageLevelLabel.Text = "";

                this.gradeLabel.Text = "";
                this.birthLabel.Text = "";
                this.startTimeLabel.Text = "";
                this.deduct4Label.Text = "";

                this.remainTimeLabel.Text = "";
                this.serviceTimeLabel.Text = "";
                this.pauseTimeLabel.Text = "";
                this.deduct1Label.Text = "";

                this.deduct2Label.Text = "";
                this.deduct3Label.Text = "";
                this.useProcessLabel.Text = "";
                this.memoBox.Text = "";

                DataTable gridDT;
                if (this.feeGameGrid.DataSource == null)
                {
                    gridDT = new DataTable();
                    gridDT.Columns.Add("FeeGameName", typeof(string));
                    gridDT.Columns.Add("GameUseTime", typeof(string));
                    this.feeGameGrid.DataSource = gridDT;
                }
                else
                {
                    gridDT = (DataTable)this.feeGameGrid.DataSource;
                }
                gridDT.Rows.Clear();
            }
            selectedPcNo = nSelectedPcNo;
            if (nSelectedPcNo != 0)
            {
                // Details are requested only for UseState 1, 2 or 3. A PC in any other state stays
                // blank after a change, or keeps its old values when reselected.
                if (TpcInfoList[nSelectedPcNo].UseState == 1 || TpcInfoList[nSelectedPcNo].UseState == 2 || TpcInfoList[nSelectedPcNo].UseState == 3)
                {
                    serverMessenger.SendPcInfoDetail(connectionHandle, nSelectedPcNo, adminName);
                }
            }
        }
    }
}
