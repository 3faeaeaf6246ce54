/*
 * Turns operator actions on seats into server messages and builds and sends kitchen receipt text
 * to a printer attached through the card reader. Most command methods first pass a named authority
 * check, which shows a message box and stops on failure. The seat methods then filter the selected
 * PC numbers against TpcInfoList, wrap them as NPL_MESSAGE_PCNO items and hand them to
 * serverMessenger together with connectionHandle and adminName. The four detail-label positions
 * are captured once on the first layout, and later each label is shifted 3 pixels down from its
 * captured spot whenever its text is wider than the label. Receipt text comes from
 * GetKitchenReceiptPrintData, and PrintDataInsertQueue schedules PrintReceiptData on
 * messageHelper, which chooses the output path by reader type.
 */
using App.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BRALADOR.Class;
using BRALADOR.CustomControl;
using NPL.Popup;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using static BRALADOR.Core.Win32Api;

namespace BRALADOR
{
    public partial class FrmMain : Form
    {
        #region CAT Print
        /// <summary>
        /// Native print entry point with cdecl calling convention; it is called only from
        /// PrintReceiptData, with the converted byte buffer and its length.
        /// </summary>
        [DllImport("KisCatDll.dll", EntryPoint = "CAT_Print", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CAT_Print(int nPort, int isFeedCount, byte[] strPrint, int nLength);
        #endregion

        // 라벨 텍스트가 잘릴 때 Location 변경하는 이벤트
        private void AdjustDetailLabelLocation(object sender, EventArgs e)
        {
            Label lbl = sender as Label;
            // The new position is always computed from the base point saved by
            // CaptureLabelLocations, never from the current Location, so repeated events keep a
            // label either exactly 3 pixels below its base or exactly on it, without drifting.
            // Labels with any other Name are left untouched.
            if (IsTextOverflowing(lbl))
            {
                if (lbl.Name == "lblDetailMemName")
                {
                    lbl.Location = new Point(memNameLocation.X, memNameLocation.Y + 3);
                }

                if (lbl.Name == "lblDetailMemID")
                {
                    lbl.Location = new Point(memIdLocation.X, memIdLocation.Y + 3);
                }

                if (lbl.Name == "lblDetailGradeName")
                {
                    lbl.Location = new Point(gradeNameLocation.X, gradeNameLocation.Y + 3);
                }

                if (lbl.Name == "lblDetailAgeLevelName")
                {
                    lbl.Location = new Point(ageLevelNameLocation.X, ageLevelNameLocation.Y + 3);
                }
            }
            else
            {
                if (lbl.Name == "lblDetailMemName")
                {
                    lbl.Location = memNameLocation;
                }

                if (lbl.Name == "lblDetailMemID")
                {
                    lbl.Location = memIdLocation;
                }

                if (lbl.Name == "lblDetailGradeName")
                {
                    lbl.Location = gradeNameLocation;
                }

                if (lbl.Name == "lblDetailAgeLevelName")
                {
                    lbl.Location = ageLevelNameLocation;
                }
            }
        }


        // Label의 텍스트가 실제 표시 가능한 크기보다 큰지 확인하는 헬퍼 메서드
        private bool IsTextOverflowing(Label label)
        {
            if (label == null || string.IsNullOrEmpty(label.Text))
                return false;

            // Measures the text as a single line in the label's own font and compares only the
            // width; for example, text measuring 120 pixels in a label whose client area is 100
            // pixels wide counts as overflowing, while taller-than-fit text is not detected.
            Size textSize = TextRenderer.MeasureText(label.Text, label.Font);
            return textSize.Width > label.ClientSize.Width;
        }

        private void CaptureLabelLocations(object sender, LayoutEventArgs e)
        {
            // The isLoaded guard takes the snapshot only on the first layout pass, so positions
            // later moved by AdjustDetailLabelLocation never become the new base.
            if (!isLoaded)
            {
                memNameLocation = memNameLabel.Location;
                memIdLocation = memIdLabel.Location;
                gradeNameLocation = gradeLabel.Location;
                ageLevelNameLocation = ageLevelLabel.Location;

                isLoaded = true;
            }
        }

        // 선택된 PC 목록을 무료 사용 로그인 완료 메시지를 보낸다.
        internal void SendFreeUseLogin(List<int> list)
        {

            if (!authority.IsAuthorityFromName("메인-무료사용로그인"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }

            // Only PC numbers present in TpcInfoList with both UseState and AdminLogin equal to 0
            // are kept; unknown numbers are dropped silently, and if none qualify an empty list is
            // still sent.
            List<NPL_MESSAGE_PCNO> uiItems = list
                .Where(pcno => TpcInfoList.ContainsKey(pcno) && TpcInfoList[pcno].UseState == 0 && TpcInfoList[pcno].AdminLogin == 0)  // 선택한 리스트 중에서 사용되지 않는 PC
                .Select(pcno => new NPL_MESSAGE_PCNO() { PcNo = pcno })
                .ToList();

            serverMessenger.SendFreeLoginCheck(connectionHandle, adminName, uiItems);  // 무료 사용 로그인 완료 메시지를 보낸다.
        }

        internal void ChangeStartTime(int pcNo)
        {
            if (!authority.IsAuthorityFromName("메인-시작시간수정"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }

            // Nothing changes locally here; after the authority check only a status request for
            // the PC is sent to the server.
            serverMessenger.SendPcStatusRequest(connectionHandle, adminName, pcNo);
        }

        private void CloseFrmByName<T>() where T : Form
        {
            // Closes only the first open form of type T. Close is marshalled onto that form's UI
            // thread through Invoke, and the loop breaks right away so Application.OpenForms is
            // not enumerated further after a form has been removed from it.
            foreach (var frm in Application.OpenForms)
            {
                if (frm is T tFrm)
                {
                    tFrm.Invoke(new MethodInvoker(delegate
                    {
                        tFrm.Close();
                    }));
                    break;
                }
            }
        }

        internal void SendCalcEnd(string cmd, List<int> list)
        {
            serverMessenger.SendPcCalcEnd(connectionHandle, adminName, cmd, list);
        }

        internal void SendPcCommandWithParams(int pcNo, int value1, int value2, int value3, string text)
        {
            serverMessenger.SendStartTimeUpdate(connectionHandle, adminName, pcNo, value1, value2, value3, text);
        }

        internal void SendPcCommandWithCount(int payType, string surName, int waittime)
        {
            serverMessenger.SendChattingMessage(connectionHandle, adminName, payType, surName, waittime);
        }

        internal void SendEncryptedCredentials(string id, string password, string nextId, string nextPassword)
        {
            // Both passwords are passed through FormRegistry.MD5Encode before sending; the two ids
            // are sent as given.
            string encPassword = FormRegistry.MD5Encode(password);
            string encNextPassword = FormRegistry.MD5Encode(nextPassword);
            serverMessenger.SendHandoverInfo(connectionHandle, adminName, id, encPassword, nextId, encNextPassword);
        }

        internal void SendMemberInfo(string text1, string text2, string text3, string text4, int value1, int value2, int value3, string text5)
        {
            serverMessenger.SendHandoverSave(connectionHandle, adminName, text1, text2, text3, text4, value1, value2, value3, text5);
        }

        internal void SendPcTextCommand(int value, string text1, string text2)
        {
            serverMessenger.SendHandoverPage(connectionHandle, adminName, value, text1, text2);
        }

        private void OnWaitingGuestKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (!authority.IsAuthorityFromName("메인-대기손님추가"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }

                // Same call and arguments as the mouse handler below, so pressing Enter and
                // clicking the icon area add a waiting guest in the same way.
                SendUsageCommand(0, searchHintTextBox.GetText(), 20, 1, 0);  // 대기손님 추가
            }
        }

        private void OnWaitingGuestButtonClick(object sender, MouseEventArgs e)
        {
            // The hit area is a fixed 30 by 30 rectangle at (237, 11) in the control's client
            // coordinates and is not DPI-scaled; clicks anywhere else in the control do nothing.
            Rectangle rect = new Rectangle(237, 11, 30, 30);
            if (rect.Contains(e.Location))
            {
                if (!authority.IsAuthorityFromName("메인-대기손님추가"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }

                SendUsageCommand(0, searchHintTextBox.GetText(), 20, 1, 0);  // 대기손님 추가
            }
        }

        /// <summary>
        /// 리스트에 있는 pc에 대해 쓰레기통 비우기 이벤트를 발생시킨다.
        /// </summary>
        /// <param name="list"></param>
        internal void SendWasteBasketPcs(List<int> list)
        {
            // Only PCs known in TpcInfoList whose WasteBasketFlag is 1 are included; no authority
            // check is made before sending.
            List<NPL_MESSAGE_PCNO> uiItems = list
                .Where(pcno => TpcInfoList.ContainsKey(pcno) && TpcInfoList[pcno].WasteBasketFlag == 1)
                .Select(pcno => new NPL_MESSAGE_PCNO() { PcNo = pcno })
                .ToList();
            serverMessenger.SendFreeLoginCheckAlt(connectionHandle, adminName, uiItems);
        }

        /// <summary>
        /// pc에 대해 이벤트를 발생시킨다.
        /// - kind == 1 : 강제종료, 2 : 잠금, 3 : 다시시작, 4 : 제어설정해제, 5 : 준비중전체, 6 : 초기화
        /// </summary>
        /// <param name="list"></param>
        internal void SendPcPowerCommand(int kind, List<int> list, string message = "")
        {
            // 권한 체크
            if (kind == 0)  // 시작
            {
                // Kinds 0, 1 and 3 each have their own right, and kinds 4 and 5 share one right
                // name; any other kind value reaches the send without a check.
                if (!authority.IsAuthorityFromName("메인-PC시작"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }
            else if (kind == 1)  // 종료
            {
                if (!authority.IsAuthorityFromName("메인-PC종료"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }
            else if (kind == 3)  // 다시시작
            {
                if (!authority.IsAuthorityFromName("메인-PC다시시작"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }
            else if (kind == 4)
            {
                if (!authority.IsAuthorityFromName("메인-제어설정해제"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }
            else if (kind == 5)
            {
                if (!authority.IsAuthorityFromName("메인-제어설정해제"))
                {
                    FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
            }

            // Unknown PC numbers are dropped, and message is forwarded unchanged, defaulting to an
            // empty string.
            List<NPL_MESSAGE_PCNO> uiItems = list
                .Where(pcno => TpcInfoList.ContainsKey(pcno))
                .Select(pcno => new NPL_MESSAGE_PCNO() { PcNo = pcno })
                .ToList();
            serverMessenger.SendPcControl(connectionHandle, adminName, kind, uiItems, message);
        }

        // grid의 cell 칼라를 정해주는 메서드
        private void ColorChangedHardwareCells(object sender, RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;

            // For the RAM, CPU and VGA columns the cell text is compared with the matching Old
            // column: a difference paints it red, equality paints it gray (194, 194, 194), and
            // other columns keep their style. Missing values become null, so two nulls count as
            // equal, while a null against "8GB" turns red.
            if (e.Column.FieldName == "RAM")
            {
                string ram = view.GetRowCellValue(e.RowHandle, view.Columns["RAM"])?.ToString();
                string oldram = view.GetRowCellValue(e.RowHandle, view.Columns["OldRAM"])?.ToString();

                if (ram != oldram)
                    e.Appearance.ForeColor = Color.Red;
                else
                    e.Appearance.ForeColor = Color.FromArgb(194, 194, 194);
            }
            else if (e.Column.FieldName == "CPU")
            {
                string cpu = view.GetRowCellValue(e.RowHandle, view.Columns["CPU"])?.ToString();
                string oldcpu = view.GetRowCellValue(e.RowHandle, view.Columns["OldCPU"])?.ToString();

                if (cpu != oldcpu)
                    e.Appearance.ForeColor = Color.Red;
                else
                    e.Appearance.ForeColor = Color.FromArgb(194, 194, 194);
            }
            else if (e.Column.FieldName == "VGA")
            {
                string vga = view.GetRowCellValue(e.RowHandle, view.Columns["VGA"])?.ToString();
                string oldvga = view.GetRowCellValue(e.RowHandle, view.Columns["OldVGA"])?.ToString();

                if (vga != oldvga)
                    e.Appearance.ForeColor = Color.Red;
                else
                    e.Appearance.ForeColor = Color.FromArgb(194, 194, 194);
            }
        }

        private void OnGridDoubleClick(object sender, EventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView == null)
                return;

            // Control.MousePosition is in screen coordinates at the moment the handler runs, so it
            // is converted to grid client coordinates before the hit test.
            Point clickPoint = gridView.GridControl.PointToClient(Control.MousePosition);

            GridHitInfo hitInfo = gridView.CalcHitInfo(clickPoint);
            // Double-clicks on headers, empty space or other grid parts are ignored; only a row or
            // a row cell leads to a detail request.
            if (hitInfo.InRow || hitInfo.InRowCell)
            {
                int rowHandle = hitInfo.RowHandle;

                object value = gridView.GetRowCellValue(rowHandle, gridView.Columns["PcNo"]);

                // The PcNo cell value is converted through its text to an int and becomes the
                // request's PC number.
                RequestPcDetail(int.Parse(value.ToString()));
            }
        }

        private void RequestPcDetail(int pcNo)
        {
            serverMessenger.SendPcCheckRequest(connectionHandle, adminName, pcNo);
        }

        public void SendGetHardwareInfoUpdate(int pcNo)
        {
            serverMessenger.SendPcLookupRequest(connectionHandle, adminName, pcNo);
        }

        internal void SendPcStartTimeChange(int payType, string mode, string requestEmNo)
        {
            serverMessenger.SendPicapayApproval(connectionHandle, adminName, payType, mode, requestEmNo);
        }

        internal void SendPcCommandWithTwoTexts(int value, string text1, string text2, string text3)
        {
            serverMessenger.SendPicapayApprovalComplete(connectionHandle, adminName, value, text1, text2, text3);
        }

        internal void SendGoodsSaleRequest(int pcno, string surname)
        {
            if (!authority.IsAuthorityFromName("메인-상품판매"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }

            serverMessenger.SendGoodsListAll(connectionHandle, adminName, pcno, surname);  // 상품판매 시작
        }

        internal void SendPcStopCommand(int pcno)
        {
            serverMessenger.SendGoodsSaleOptionList(connectionHandle, adminName, pcno);
        }

        /// <summary>
        /// 상품판매 내역을 서버에 요청하는 함수
        /// </summary>
        /// <param name="stSend"></param>
        internal void SendGoodsSaleRecord(NPL_MESSAGE_GOODS_SALE_SEND stSend)
        {
            // PcNo 0 clears the member fields to MemNo 0, GradeNo 1 and an empty name. Any other
            // PcNo must be a key of TpcInfoList, because the indexer is used here without a
            // ContainsKey check.
            if (stSend.PcNo == 0)
            {
                stSend.MemNo = 0;
                stSend.GradeNo = 1;
                stSend.MemName = "";
            }
            else
            {
                stSend.MemNo = TpcInfoList[stSend.PcNo].MemNo;
                stSend.GradeNo = TpcInfoList[stSend.PcNo].GradeNo;
                stSend.MemName = TpcInfoList[stSend.PcNo].MemName;
            }

            // The outgoing request is kept in goodsSaleSendInfo before it is sent.
            goodsSaleSendInfo = stSend;

            serverMessenger.SendGoodsSale(connectionHandle, adminName, stSend);  // 상품판매 패킷 전송
        }

        private void OpenSystemLogSettings(object sender, EventArgs e)
        {
            if (!authority.IsAuthorityFromName("메인-시스템로그 항목설정"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }
            // 프레임 시스템 로그 셋팅창 호출
            var frm = new FrmSystemLogSetting();
            frm.ShowDialog(this);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Fixed hotkeys are tested before the quick-menu loop, so they take precedence over a
            // quick-menu entry with the same keys.
            if (keyData == (Keys.Control | Keys.A))
            {
                mainTableView2.ApplyPanelIndex(0);

                return true; // 핫키 처리 완료
            }

            else if (keyData == (Keys.Control | Keys.ShiftKey | Keys.Space))
            {
                // Resets the panel zoom to 1 and runs the DPI-change handler with the same factor.
                mainTableView2.SetPanelZoom(1f);
                DpiProvider1_DeviceDpiChanged(1f);

                return true; // 핫키 처리 완료
            }

            // Quick-menu entries are checked in list order, and the first entry whose parsed
            // shortcut equals keyData opens its URL.
            foreach (var item in AppSettings.getInstance.QuickMenuList)
            {
                Keys shortKey = ParseShortcutKeys(item.ShortKey);
                Console.WriteLine($"keyData: {keyData}, parsedKey: {shortKey}");
                if (shortKey == keyData)
                {
                    OpenWebPageAsURL(item.LinkUrl, item.MenuName);

                    return true; // 핫키 처리 완료
                }
            }

            // Keys not handled above go on to the default form processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private Keys ParseShortcutKeys(string shortKey)
        {
            Keys result = Keys.None;
            // Tokens are split on '+', trimmed and lowercased, and their flags are ORed together;
            // for example, "Ctrl + Shift + 3" gives Control | Shift | D3.
            string[] keys = shortKey.Split('+');

            foreach(var key in keys)
            {
                string trimedKey = key.Trim().ToLower();

                switch (trimedKey)
                {
                    case "ctrl":
                    case "control":
                        result |= Keys.Control;
                        continue;
                    case "alt":
                        result |= Keys.Alt;
                        continue;
                    case "shift":
                        result |= Keys.Shift;
                        continue;
                    // Single digits are mapped to the top-row D0 to D9 keys explicitly, because
                    // Enum.TryParse reads a numeric string as the raw enum value, so "1" would
                    // become Keys.LButton.
                    case "0":
                        result |= Keys.D0;
                        continue;
                    case "1":
                        result |= Keys.D1;
                        continue;
                    case "2":
                        result |= Keys.D2;
                        continue;
                    case "3":
                        result |= Keys.D3;
                        continue;
                    case "4":
                        result |= Keys.D4;
                        continue;
                    case "5":
                        result |= Keys.D5;
                        continue;
                    case "6":
                        result |= Keys.D6;
                        continue;
                    case "7":
                        result |= Keys.D7;
                        continue;
                    case "8":
                        result |= Keys.D8;
                        continue;
                    case "9":
                        result |= Keys.D9;
                        continue;
                    default:
                        break;
                }

                // Any other token is parsed by enum name ignoring case, for example "f5" to
                // Keys.F5; tokens that match nothing are skipped, so an empty or unknown shortcut
                // yields Keys.None.
                if (Enum.TryParse<Keys>(key.Trim(), true, out Keys parsedKey))
                {
                    result |= parsedKey;
                }
            }


            return result;
        }

        private void CreateBalloonForm()
        {
            balloonForm = new BalloonLayeredForm();
        }

        void ShowBalloonTooltip(Control parentControl, string message)
        {
            // Scale factor relative to 96 DPI; for example, 144 DPI gives 1.5.
            float scale = DeviceDpi / 96f;

            if (balloonForm == null)
            {
                CreateBalloonForm();
            }
            // 툴팁 이미지
            Bitmap img = global::BRALADOR.Properties.Resources.BOT_TOOLTIP_NOTIFICATION;

            // A message containing a newline uses the second tooltip image instead of the default
            // one.
            if (message.Contains("\n"))
            {
                img = global::BRALADOR.Properties.Resources.BOT_TOOLTIP_UPDATE;
                 
            }

            int scaleWidth = (int)(img.Width * scale);
            int scaleHeight = (int)(img.Height * scale);
            // X aligns the balloon's right edge with the parent's right edge, and Y works out to
            // minus the scaled height, so the balloon sits just above the control. For example, a
            // 200 by 60 image at scale 1.5 becomes 300 by 90, and on a 400 by 50 parent the client
            // point is (100, -90).
            Point ballpos = parentControl.PointToScreen(new Point((parentControl.Width - scaleWidth), (parentControl.Height - scaleHeight - parentControl.Height)));

            balloonForm.Location = ballpos;

            // tooltip 출력
            using (Font useFont = new Font("맑은 고딕", 10.5F, FontStyle.Regular, GraphicsUnit.Point))
            {
                // The font is disposed as soon as ShowBalloon returns, when the using block ends.
                balloonForm.ShowBalloon(img, message, ballpos, scale, useFont);
            }

            // tooltip 닫기 event
            var selfTimer = new System.Windows.Forms.Timer
            {
                Interval = 5000
            };
            selfTimer.Tick += delegate
            {
                selfTimer.Stop();
                selfTimer.Dispose();
            };
            selfTimer.Start();
        }

        private void OpenOrderHistory(object sender, EventArgs e)
        {
            NewWebViewForm("주문내역");
        }

        // 사운드 파일 재생
        public void PlaySound(string sFile, bool bSync = false)
        {
            authorityHelper.PlaySound(sFile, bSync);
        }

        private void PlaySoundList(List<SOUND_FILE_INFO> playlist)
        {
            authorityHelper.PlaySoundList(playlist);
        }

        internal void RequestSeatMove(int fromPcno, int toPcno)
        {
            if (!authority.IsAuthorityFromName("메인-자리이동신청"))
            {
                FrmMessageBox.MsgBox("권한이 없습니다.", null, "알림", MessageBoxButtons.OK);
                return;
            }

            serverMessenger.SendPcSeatMove(connectionHandle, adminName, fromPcno, toPcno);  // 자리이동 시작 메시지를 보낸다.
        }

        private void OnUnusedEvent(object sender, EventArgs e)
        {
        }

        public void PrintDataInsertQueue(string printData, short port = 0)
        {
            // printData and port are captured by the lambda, and PrintReceiptData runs when
            // messageHelper executes the scheduled action.
            messageHelper.Schedule(() =>
            {
                PrintReceiptData(printData, port);
            });
        }

        // 프린터 출력 시작
        private void PrintReceiptData(string printData, short port)
        {
            try
            {
                // ReaderType 1 is checked first and sends the raw string, even when an explicit
                // port is given. ReaderType 2, or any positive port, converts the text to bytes
                // for the native call. Other types with port 0 print nothing.
                if (AppSettings.getInstance.CardReaderInfo.ReaderType == 1)
                {
                    CALLEMEXPay.CMDPrint(printData);
                }
                else if (AppSettings.getInstance.CardReaderInfo.ReaderType == 2 || port > 0)
                {
                    byte[] PrintData = null;
                    PrintData = FormRegistry.convertToPrintData(printData);

                    // Port 0 means the configured card-reader COM port; any other value is used
                    // directly.
                    var tt = port == 0 ? AppSettings.getInstance.CardReaderInfo.ComPort : port;
                    CAT_Print(tt, 9600, PrintData, PrintData.Length);
                }
            }
            catch (Exception ex)
            {
                // Print failures are logged and swallowed, so nothing is raised back to the
                // scheduler.
                Logger.Write(ex, LogLevel.Error);
            }
        }

        public string GetKitchenReceiptPrintData(NPL_MESSAGE_GOODS_ORDER_NOTIFY stRecv, IWin32Window owner)
        {
            string strPrint = "";
            try
            {
                CARD_READER_INFO cri = AppSettings.getInstance.CardReaderInfo;
                // Without a connected reader (type 0) the user is told so and an empty string is
                // returned.
                if (cri.ReaderType == 0)
                {
                    FrmMessageBox.MsgBox("신용카드 단말기와 연결되어 있지 않습니다.", owner, "알림", MessageBoxButtons.OK);
                    return strPrint;
                }

                bool isCatReader = false;
                // Only ReaderType 2 uses the byte-character line endings below; every other
                // non-zero type uses "\n".
                if (cri.ReaderType == 2)
                {
                    isCatReader = true;
                }

                // In CAT mode these byte values are written as single characters: printType2 ends
                // ordinary lines, printType3 ends amount lines and printType1 follows the PC
                // number.
                Byte printType1 = 24;
                Byte printType2 = 16;
                Byte printType3 = 17;
                string lineEnd = isCatReader ? Convert.ToChar(printType2).ToString() : "\n";
                string amountEnd = isCatReader ? Convert.ToChar(printType3).ToString() : "\n";
                int nPcNo = stRecv.PcNo;
                int nOrderIDX = stRecv.OrderIDX;
                string strMemName = stRecv.MemName;
                int nMemNo = stRecv.MemNo;
                int nTotalAmount = stRecv.TotalAmount;
                string strDeviceExchangeMoney = stRecv.OrderRequest;
                string strOID = stRecv.Oid;
                string strPayMethod = stRecv.PaymentType.GetPaymentString();
                int nStatus = stRecv.Status;
                int nGradeNo = stRecv.GradeNo;
                int nMoneyToPay = stRecv.MoneyToPay;
                int nChangeMoney = stRecv.ChangeMoney;
                string ticketRentTime = string.Empty;

                // The non-CAT header begins with three control characters and two blank lines; in
                // CAT mode nothing is added here.
                strPrint += isCatReader ? "" : "\x17";
                strPrint += isCatReader ? "" : "\x17";
                strPrint += isCatReader ? "" : "\x17";
                strPrint += isCatReader ? "" : "\n";
                strPrint += isCatReader ? "" : "\n";
                strPrint += "------------------------------------------" + lineEnd;
                strPrint += "    PC번호 : " + nPcNo.ToString() + (isCatReader ? "번" + Convert.ToChar(printType1) : "번\x18\n");
                if (!isCatReader)
                {
                    strPrint += "\x17";
                }
                strPrint += "지불방법: " + strPayMethod + (isCatReader ? Convert.ToChar(printType3).ToString() : "");
                if (!isCatReader)
                {
                    strPrint += "\x18";
                    strPrint += "\x18\n";
                }

                strPrint += "------------------------------------------" + lineEnd;
                strPrint += "주문번호 " + nOrderIDX.ToString() + lineEnd;

                // For any grade other than 1 the member number is appended, so MemName "abc" with
                // MemNo 42 becomes "abc(42)".
                if (nGradeNo != 1)
                {
                    strMemName = strMemName + "(" + nMemNo.ToString() + ")";
                }

                // Only a still-empty name becomes "-"; an empty name with grade other than 1 has
                // already become "(42)" and stays that way.
                if (strMemName == "")
                {
                    strMemName = "-";
                }

                strPrint += "구매자 : " + strMemName + lineEnd;

                strPrint += "------------------------------------------" + lineEnd;

                Int32 nOrderCount = 0;
                Int32 nPrintCount = 0;

                for (int i = 0; i < stRecv.GoodsOrderList.Count; i++)
                {
                    // !주의 프린터가 사용하지 않는 항목은 출력하지 안함.
                    if (stRecv.GoodsOrderList[i].IsPOSPrinter == 0)
                        continue;

                    nPrintCount++;

                    int nGoodsCount = stRecv.GoodsOrderList[i].GoodsCount;
                    string strGoodsName = stRecv.GoodsOrderList[i].GoodsName;

                    for (int kk = 0; kk < nGoodsCount; kk++)
                    {
                        nOrderCount++;

                        // Status 2 marks every unit line as cancelled.
                        if (nStatus != 2)
                            strPrint += nOrderCount.ToString() + "." + strGoodsName + "[1]개" + lineEnd;
                        else
                            strPrint += nOrderCount.ToString() + ". [취소]" + strGoodsName + "[1]개" + lineEnd;

                        if (stRecv.GoodsOrderList[i].GoodsOptionList.Count > 0)
                        {
                            for (int j = 0; j < stRecv.GoodsOrderList[i].GoodsOptionList.Count; j++)
                            {
                                int nOptionGoodsCount = stRecv.GoodsOrderList[i].GoodsOptionList[j].GoodsCount;
                                string strOptionGoodsName = stRecv.GoodsOrderList[i].GoodsOptionList[j].GoodsName;
                                strPrint += "   ▶" + strOptionGoodsName + "[" + nOptionGoodsCount.ToString() + "]개" + lineEnd;
                            }
                        }
                    }
                }

                // The amount section appears only when the order has a non-empty Oid and a
                // non-zero Status. A MoneyToPay of 0 forces the change amount to 0.
                if (strOID != "" && nStatus != 0)
                {
                    if (nMoneyToPay == 0)
                    {
                        nChangeMoney = 0;
                    }

                    // For the 정액권 payment method, the amount paid is set to the total, change is
                    // forced to 0 and the ticket time is shown as two-digit hours and minutes, for
                    // example hour 2 and min 5 as "(02:05)".
                    if (strPayMethod == "정액권")
                    {
                        nMoneyToPay = nTotalAmount;
                        nChangeMoney = 0;

                        int hour = 0, min = 0;
                        FormRegistry.convertMin(stRecv.TicketPayTime, ref hour, ref min);

                        ticketRentTime = "(" + hour.ToString("D2") + ":" + min.ToString("D2") + ")";
                    }
                    strPrint += "------------------------------------------" + lineEnd;
                    strPrint += "계산금액 : " + nTotalAmount.ToString("N0") + amountEnd;
                    // The paid and change lines appear only for status 1 or 2; other statuses show
                    // only the calculated amount.
                    if (nStatus == 1 
                        || nStatus == 2)
                    {
                        if (strPayMethod == "정액권")
                        {
                            strPrint += "지불금액 : " + nMoneyToPay.ToString("N0") + ticketRentTime + amountEnd;
                        }
                        else
                        {
                            strPrint += "지불금액 : " + nMoneyToPay.ToString("N0") + amountEnd;
                        }
                        strPrint += "거스름돈 : " + nChangeMoney.ToString("N0") + amountEnd;
                    }
                }

                // The request line is printed only when OrderRequest is not empty.
                if (strDeviceExchangeMoney != "")
                {
                    strPrint += "------------------------------------------" + lineEnd;
                    strPrint += "요청사항 : " + strDeviceExchangeMoney + lineEnd;
                }

                strPrint += "------------------------------------------" + lineEnd;
                strPrint += "출력시간 : " + string.Format("{0:yyyy-MM-dd HH:mm:ss }", DateTime.Now) + lineEnd;

                // Each reader type ends the receipt with its own trailer characters.
                if (cri.ReaderType == 1)
                {
                    strPrint += "\x1E";
                    strPrint += "\x1E";
                    strPrint += "\x1E";
                }
                else if (cri.ReaderType == 2)
                {
                    strPrint += " " + Convert.ToChar(printType2).ToString();
                    strPrint += " " + Convert.ToChar(printType2).ToString();
                }

                // When no item is printer-eligible the whole text is discarded, so the caller gets
                // an empty string even though the header was built.
                if (nPrintCount == 0)
                    strPrint = "";
            }
            catch (System.Exception ex)
            {
                // After logging, the text built up to the failing step is still returned.
                Logger.Write(ex, LogLevel.Error);
            }
            return strPrint;
        }
    }
}
