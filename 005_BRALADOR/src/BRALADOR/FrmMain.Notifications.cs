/*
 * Handles server messages for the main window, each arriving as a JSON string and deserialized
 * with JavaScriptSerializer into its own message type. Every handler first moves itself onto the
 * UI thread, then checks the result code, then updates badges, settings, per-PC data or other
 * forms. The handlers share main-window state: TpcInfoList, the notification, reserve and
 * wrong-connect badges, the lazily created trayNotification window, and the web view form titled
 * "더보기" that receives kiosk results. A remote-control reply can also trigger an encrypted HTTP
 * request and start an external viewer process. Any exception inside a handler is written to
 * Logger at Error level and is not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Web.Script.Serialization;

using DevExpress.XtraEditors;

using App.Services;
using BRALADOR.Core;
using BRALADOR.Class;
using NPL.Popup;
using static BRALADOR.Core.Win32Api;
using PMCRYPTLib;

namespace BRALADOR
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Acts on the server's answer to a remote-control request for one PC. Result 1 starts a
        /// session through the remote-control web service. Results 2 and 3 only report to the user
        /// why the session cannot start.
        /// </summary>
        private void HandleRemoteControl(string strRecvMsg)
        {
            try
            {
                // When called from a non-UI thread, the same handler is queued on the form's
                // thread with the same message and this call returns at once. Deserialization and
                // every control access happen only on the queued call, which sees InvokeRequired
                // as false. Every handler in this class opens with this step.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleRemoteControl(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_REMOTE_CONTROL_RECV stRecv = js.Deserialize<NPL_MESSAGE_REMOTE_CONTROL_RECV>(strRecvMsg);

                // A non-zero ResCode shows the server's ResMsg and ends the handler, so
                // ResultValue is read only from successful replies. A ResultValue other than 1, 2
                // or 3 does nothing.
                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }

                if (stRecv.ResultValue == 1)
                {
                    int iPCNo = stRecv.PcNo;
                    // The target IP comes from the locally cached PC table, keyed by the PcNo in
                    // the reply. If no address is stored, the handler returns without a message.
                    string strIp = TpcInfoList[iPCNo].IP;
                    if (strIp == "")
                        return;

                    #region 원격제어
                    string MBNo = string.Empty;
                    string MID = string.Empty;
                    string MBPw = CounterPid;
                    string Key1 = FormRegistry.GetRandomKey(3);
                    string Key2 = FormRegistry.GetRandomKey(3);
                    string Key3 = FormRegistry.GetRandomKey(3);
                    string Key4 = FormRegistry.GetRandomKey(3);
                    // The payload is eight pipe-separated fields with no trailing pipe:
                    // Key1|CounterPid|Key2|IP|Key3|PendingConnectionKey|Key4|hash. The four values
                    // from FormRegistry.GetRandomKey(3) sit between the real fields, and a new set
                    // is drawn on every call.
                    string xml = "";
                    xml += Key1 + "|";
                    xml += MBPw + "|";
                    xml += Key2 + "|";
                    xml += strIp + "|";
                    xml += Key3 + "|";
                    xml += PendingConnectionKey + "|";
                    xml += Key4 + "|";
                    // The last field is FormRegistry.MD5EncodeFull applied to
                    // PendingConnectionKey, CounterPid and SerialNumber joined in that order, with
                    // no separator. The receiver needs the same three values in the same order to
                    // reproduce the hash.
                    xml += FormRegistry.MD5EncodeFull(PendingConnectionKey.ToString() + MBPw + SerialNumber);
                    IpmCryptEx pmCryptEx = new pmCryptExClass();
                    // The whole pipe string is encrypted with the pmCrypt COM component, and only
                    // the encrypted text leaves this method.
                    string strEnc = pmCryptEx.Encrypt("YOUR_ENCRYPTION_KEY", xml);

                    XmlDocument xmlDoc;
                    XmlElement xmlRoot;
                    string strResData;

                    try
                    {
                        string mIP = FormRegistry.GetLocalIPAddress();
                        string url = BRALADOR.Class.ClsEnvironmentHelper.GetRemoteControlBaseUrl();
                        RemoteControlClient webPost = new RemoteControlClient(url);

                        // The encrypted payload is the only request field, under the name "d".
                        webPost.Add("d", strEnc);

                        // The reply must be XML. A malformed reply, or a missing "response" or
                        // "result" element, throws and lands in the empty catch below. In that
                        // case no message is shown and nothing is logged.
                        strResData = webPost.GetVNCSendResponse();

                        xmlDoc = new XmlDocument();
                        xmlDoc.InnerXml = strResData;
                        xmlRoot = xmlDoc.DocumentElement;

                        // MBNo receives the reply's status code from "response", and MID receives
                        // the value from "result" that is handed to the viewer.
                        MBNo = xmlRoot.GetElementsByTagName("response")[0].InnerText;
                        MID = xmlRoot.GetElementsByTagName("result")[0].InnerText;

                        // Only E000 starts a session. E001 asks the user to retry later, and E003,
                        // E007 and E008 report mismatched registration with the code appended. Any
                        // other code ends silently.
                        switch (MBNo)
                        {
                            case "E000":
                                string MBName = TpcInfoList[iPCNo].MemName;
                                if (TpcInfoList[iPCNo].GradeNo > 1)
                                {
                                    MBName += "(" + TpcInfoList[iPCNo].MemNo.ToString() + ")";
                                }
                                // The viewer is started from the application's startup folder, and
                                // the MID string returned by the service is its whole argument
                                // list. The process is started but not awaited or tracked.
                                string strVnc = string.Format("{0}\\Picaviewer.exe ", Application.StartupPath);
                                Process process = new Process();
                                process.StartInfo = new ProcessStartInfo()
                                {
                                    FileName = strVnc,
                                    Arguments = MID,
                                    UseShellExecute = true,
                                    Verb = "open",
                                    WindowStyle = ProcessWindowStyle.Normal
                                };
                                process.Start();
                                break;

                            case "E001":
                                FrmMessageBox.MsgBox("잠시 후 다시 시도해주시기 바랍니다.\n\n문제가 계속 발생되면 고객센터 0000-0000로 연락주십시오.");
                                break;

                            case "E003":
                            case "E007":
                            case "E008":
                                FrmMessageBox.MsgBox("등록된 정보가 일치하지 않습니다.\n\n고객센터 0000-0000로 연락주십시오." + " = " + MBNo);
                                break;
                        }
                    }
                    catch
                    {
                    }

                    #endregion
                }
                else if (stRecv.ResultValue == 2)
                {
                    // Both messages name the PC by the PcNo in the reply: 2 means the PC is busy
                    // in a game, 3 means it did not answer.
                    FrmMessageBox.MsgBox(stRecv.PcNo.ToString() + "번 PC에서 게임중이므로\n원격제어를 사용할 수 없습니다.");
                }
                else if (stRecv.ResultValue == 3)
                {
                    FrmMessageBox.MsgBox(stRecv.PcNo.ToString() + "번 PC에서 아무 응답이 없어 원격제어 시도를 종료 합니다.");
                }
            }
            catch (Exception ex)
            {
                // This catches deserialization failures and TpcInfoList lookup failures. Failures
                // inside the web request are already stopped by the inner catch.
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Applies a new grade-to-icon mapping to every cached PC, then redraws the table.
        /// </summary>
        private void HandleGradeIconUpdate(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleGradeIconUpdate(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_GRADE_ICON_LIST_NOTIFY stRecv = js.Deserialize<NPL_MESSAGE_GRADE_ICON_LIST_NOTIFY>(strRecvMsg);
                // The mapping is keyed by GradeNo, so two entries with the same GradeNo make
                // ToDictionary throw. A null GradeIconList throws as well. In either case the
                // error is logged and no PC is changed.
                Dictionary<int, int> gradeIcons = stRecv.GradeIconList.ToDictionary(x => x.GradeNo, x => x.IconNo);

                foreach (var kv in TpcInfoList)
                {
                    NPL_MESSAGE_MAIN_INFO_DATA_TPC tpc = kv.Value;
                    // PCs whose grade is missing from the mapping keep their old icon. For
                    // example, with entries (1→3) and (2→5), a PC of grade 2 gets icon 5 and a PC
                    // of grade 4 is left as it was.
                    if (gradeIcons.TryGetValue(tpc.GradeNo, out int iIconNo))
                    {
                        tpc.GradeIconNo = iIconNo;
                    }
                }

                //**(등급 아이콘 변경은 TableView를 갱신해야 적용되므로 리스트에서 데이터 변경 후 TableView를 다시 그림)
                RefreshTableView();

            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Stores the server's close-sound flag in the shared AppSettings instance. Other code
        /// reads it from there, and nothing else happens here.
        /// </summary>
        private void HandleCounterCloseSoundFlag(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleCounterCloseSoundFlag(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_COUNTER_CLOSE_SOUND_NOTIFY stRecv = js.Deserialize<NPL_MESSAGE_COUNTER_CLOSE_SOUND_NOTIFY>(strRecvMsg);

                AppSettings.getInstance.CounterCloseSoundPlayFlag = stRecv.CloseSoundFlag;
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Updates the notification badge from the unread count. For a positive count, it can also
        /// queue a tray message, show a balloon tip, and open the notification list.
        /// </summary>
        private void HandleNotificationCount(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleNotificationCount(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_NOTIFICATION_COUNT_NOTIFY stRecv = js.Deserialize<NPL_MESSAGE_NOTIFICATION_COUNT_NOTIFY>(strRecvMsg);

                // The count is capped for display: 15 shows "10+", 7 shows "7", and 0 or any
                // negative value clears the badge.
                if (stRecv.NotificationCount > 10)
                {
                    notificationBadge.BadgeValue = "10+";
                }
                else if (stRecv.NotificationCount <= 0)
                {
                    notificationBadge.BadgeValue = "";
                }
                else
                {
                    notificationBadge.BadgeValue = stRecv.NotificationCount.ToString();
                }

                // The colour follows the text chosen above: orange while a count is shown, grey
                // when the badge is cleared.
                if (notificationBadge.BadgeValue != "")
                    notificationBadge.ForeColor = ColorTranslator.FromHtml("#FF9900");
                else
                    notificationBadge.ForeColor = ColorTranslator.FromHtml("#6A6A6A");

                //푸시 갯수가 0 보다 크면
                if (stRecv.NotificationCount > 0)
                {
                    //푸시 타입이 24시간알림 (Cate : 5 공지사항 : 6)
                    if (stRecv.Noti.Cate == 5)
                    {
                        // Category 5 content goes to the tray window as type 1 and gets its own
                        // balloon wording. Other categories fall through to the generic balloon
                        // below.
                        FrmTrayNotification.TRAY_NOTIFICATION stMessage = new FrmTrayNotification.TRAY_NOTIFICATION();
                        stMessage.Message = stRecv.Noti.Contents;
                        stMessage.Type = 1;
                        // The tray window is created on first use and then reused, so later
                        // messages are added to the same instance.
                        if (trayNotification == null)
                        {
                            trayNotification = new FrmTrayNotification(this);
                        }
                        trayNotification.AddMessage(stMessage);
                        ShowBalloonTooltip(notificationBadge, "지금 해야 할 일을 확인해주세요.");
                    }
                    else
                    {
                        if (stRecv.Noti.Cate == 6)
                        {
                            // Category 6 content is queued as type 2 and still gets the generic
                            // balloon. Any other category shows only the balloon.
                            FrmTrayNotification.TRAY_NOTIFICATION stMessage = new FrmTrayNotification.TRAY_NOTIFICATION();
                            stMessage.Message = stRecv.Noti.Contents;
                            stMessage.Type = 2;
                            if (trayNotification == null)
                            {
                                trayNotification = new FrmTrayNotification(this);
                            }
                            trayNotification.AddMessage(stMessage);
                        }

                        ShowBalloonTooltip(notificationBadge, "새로운 알림이 도착했어요.");

                    }
                }

                // This runs after the badge and tray updates. When FormRegistry.IsFormOpen returns
                // true for these arguments, the list is reloaded through the same path as a user
                // click, passing null sender and event args. A null Noti with a positive count
                // throws before reaching this step, but the badge has already been updated.
                if (stRecv.NotificationCount > 0 && FormRegistry.IsFormOpen("", true) == true)
                    OnNotificationClick(null, null);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Opens the notification list through FormManager once the server confirms success. Only
        /// ResCode and ResMsg are read from the reply, and the setup callback passes nothing to the
        /// form.
        /// </summary>
        private void HandleNotificationList(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleNotificationList(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_NOTIFICATION_LIST_RECV stRecv = js.Deserialize<NPL_MESSAGE_NOTIFICATION_LIST_RECV>(strRecvMsg);                

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }
                FormManager.ShowForm<FrmNotificationList>(this, () => new FrmNotificationList(), msg =>
                {

                });
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Mirrors HandleNotificationCount for reservations: the same 10+ cap, the same clearing at
        /// zero or below, and the same two colours, applied to jallaFenBadge.
        /// </summary>
        private void HandleJallaFenReserveCount(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleJallaFenReserveCount(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_JALLAFEN_RESERVE_COUNT_NOTIFY stRecv = js.Deserialize<NPL_MESSAGE_JALLAFEN_RESERVE_COUNT_NOTIFY>(strRecvMsg);

                if (stRecv.ReserveCount > 10)
                {
                    jallaFenBadge.BadgeValue = "10+";
                }
                else if (stRecv.ReserveCount <= 0)
                {
                    jallaFenBadge.BadgeValue = "";
                }
                else
                {
                    jallaFenBadge.BadgeValue = stRecv.ReserveCount.ToString();
                }

                if (jallaFenBadge.BadgeValue != "")
                    jallaFenBadge.ForeColor = ColorTranslator.FromHtml("#FF9900");
                else
                    jallaFenBadge.ForeColor = ColorTranslator.FromHtml("#6A6A6A");

                // Requests a fresh reservation list when FormRegistry.IsFormOpen returns true for
                // these arguments. HandleJallaFenReserveList below is the handler for that list
                // reply.
                if (FormRegistry.IsFormOpen("", true) == true)
                    SendJallaFenReserveList();
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Opens the reservation list form on a successful reply. The setup callback is empty, so
        /// the list data in the reply is not applied here.
        /// </summary>
        private void HandleJallaFenReserveList(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleJallaFenReserveList(strRecvMsg)), null);
                    return;
                }
                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_JALLAFEN_RESERVE_LIST_RECV stRecv = js.Deserialize<NPL_MESSAGE_JALLAFEN_RESERVE_LIST_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }
                FormManager.ShowForm<FrmJallaFenReserveList>(this, () => new FrmJallaFenReserveList(), msg =>
                {

                });
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Only failures are visible: a non-zero ResCode shows ResMsg, and success does nothing.
        /// </summary>
        private void HandleWrongConnectConfirm(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleWrongConnectConfirm(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_COMMON_RECV stRecv = js.Deserialize<NPL_MESSAGE_COMMON_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Applies the same badge rules to wrongConnectBadge, using the unconfirmed count. For
        /// example, 11 shows "10+" in orange.
        /// </summary>
        private void HandleWrongConnectUnconfirmedCount(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleWrongConnectUnconfirmedCount(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_WRONG_CONNECT_UNCONFIRMED_COUNT_NOTIFY stRecv = js.Deserialize<NPL_MESSAGE_WRONG_CONNECT_UNCONFIRMED_COUNT_NOTIFY>(strRecvMsg);

                if (stRecv.UnconfirmedCount > 10)
                {
                    wrongConnectBadge.BadgeValue = "10+";
                }
                else if (stRecv.UnconfirmedCount <= 0)
                {
                    wrongConnectBadge.BadgeValue = "";
                }
                else
                {
                    wrongConnectBadge.BadgeValue = stRecv.UnconfirmedCount.ToString();
                }

                if (wrongConnectBadge.BadgeValue != "")
                    wrongConnectBadge.ForeColor = ColorTranslator.FromHtml("#FF9900");
                else
                    wrongConnectBadge.ForeColor = ColorTranslator.FromHtml("#6A6A6A");

                // Requests a fresh wrong-connect list when FormRegistry.IsFormOpen returns true
                // for these arguments. The reply is then handled by HandleWrongConnectList.
                if (FormRegistry.IsFormOpen("", true) == true)
                    SendWrongConnectList();
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Opens the wrong-connect list form on success, with an empty setup callback.
        /// </summary>
        private void HandleWrongConnectList(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleWrongConnectList(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_WRONG_CONNECT_LIST_RECV stRecv = js.Deserialize<NPL_MESSAGE_WRONG_CONNECT_LIST_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }

                FormManager.ShowForm<FrmWrongConnectList>(this, () => new FrmWrongConnectList(), msg =>
                {

                });
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        private void HandleSoundPlayNotify(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleSoundPlayNotify(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_SOUND_PLAY_NOTIFY stRecv = js.Deserialize<NPL_MESSAGE_SOUND_PLAY_NOTIFY>(strRecvMsg);

                // SoundType 1 plays only if IsGoodsAllowed passes for the PC, and SoundType 2 only
                // if IsMessageAllowed passes. Any other type skips both checks and always plays.
                if (stRecv.SoundType == 1)
                {                    
                    if (!IsGoodsAllowed(stRecv.PcNo))
                        return;
                }
                else if (stRecv.SoundType == 2)
                {
                    if (!IsMessageAllowed(stRecv.PcNo))
                        return;
                }

                // The whole file list from the message goes to PlaySoundList in the order
                // received.
                PlaySoundList(stRecv.SoundFileList);                
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }
        
        /// <summary>
        /// Forwards a receipt-reprint result to the web view form. Like the other kiosk handlers, a
        /// failure shows ResMsg in a standalone box, and a successful result is dropped when that
        /// form is not open.
        /// </summary>
        private void HandleKioskReceiptReprint(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleKioskReceiptReprint(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_KIOSKNO_RECV stRecv = js.Deserialize<NPL_MESSAGE_KIOSKNO_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }

                // The form is found by its title "더보기" and cast directly. A form of another type
                // under that title would make the cast throw, and the error would be logged.
                FrmWebView frmWeb = (FrmWebView)FormRegistry.IsFormOpen("더보기");

                if (stRecv.ResCode != 0)
                {
                    if (frmWeb != null)
                        FrmMessageBox.MsgBox(stRecv.ResMsg, frmWeb);

                    return;
                }

                // Only the kiosk number is passed on. The reprint itself is done by the web view
                // form.
                if (frmWeb != null)
                    frmWeb.Kiosk_ReceiptReprint(stRecv.KioskNo);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Passes a withdrawal result to the open web view form, identified by kiosk number and
        /// terminal id.
        /// </summary>
        private void HandleKioskWithdrawal(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleKioskWithdrawal(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_KIOSKNO_WITHDRAWAL_RECV stRecv = js.Deserialize<NPL_MESSAGE_KIOSKNO_WITHDRAWAL_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }

                FrmWebView frmWeb = (FrmWebView)FormRegistry.IsFormOpen("더보기");

                if (stRecv.ResCode != 0)
                {
                    if (frmWeb != null)
                        FrmMessageBox.MsgBox(stRecv.ResMsg, frmWeb);

                    return;
                }

                if (frmWeb != null)
                    frmWeb.Kiosk_Withdrawal(stRecv.KioskNo, stRecv.KioskTid);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Passes the entire safe-status reply object, not selected fields, to the web view form.
        /// </summary>
        private void HandleKioskSafeStatus(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleKioskSafeStatus(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_KIOSKNO_SAFE_STATUS_RECV stRecv = js.Deserialize<NPL_MESSAGE_KIOSKNO_SAFE_STATUS_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }

                FrmWebView frmWeb = (FrmWebView)FormRegistry.IsFormOpen("더보기");

                if (stRecv.ResCode != 0)
                {
                    if (frmWeb != null)
                        FrmMessageBox.MsgBox(stRecv.ResMsg, frmWeb);

                    return;
                }

                if (frmWeb != null)
                    frmWeb.Kiosk_SafeStatus(stRecv);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Reads the reply with the same message type as a withdrawal, because only KioskNo and
        /// KioskTid are needed to report that unsent sales data has been completed.
        /// </summary>
        private void HandleKioskUnsentSalesDataComplete(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleKioskUnsentSalesDataComplete(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_KIOSKNO_WITHDRAWAL_RECV stRecv = js.Deserialize<NPL_MESSAGE_KIOSKNO_WITHDRAWAL_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }

                FrmWebView frmWeb = (FrmWebView)FormRegistry.IsFormOpen("더보기");

                if (stRecv.ResCode != 0)
                {
                    if (frmWeb != null)
                        FrmMessageBox.MsgBox(stRecv.ResMsg, frmWeb);

                    return;
                }

                if (frmWeb != null)
                    frmWeb.Kiosk_UnSentSalesDataComplete(stRecv.KioskNo, stRecv.KioskTid);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Unlike the other kiosk handlers, this one looks up the web view before checking the
        /// result, and it shows errors only inside that form.
        /// </summary>
        private void HandleKioskUnsentSalesData(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleKioskUnsentSalesData(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_RECV stRecv = js.Deserialize<NPL_MESSAGE_KIOSK_UNSENT_SALES_DATA_RECV>(strRecvMsg);

                FrmWebView frmWeb = (FrmWebView)FormRegistry.IsFormOpen("더보기");

                // ResCode 3 is let through like 0, so the unsent list is forwarded for both codes.
                // Any other code shows ResMsg over the web view when it is open. When it is not
                // open, nothing is shown.
                if (stRecv.ResCode != 0 && stRecv.ResCode != 3)
                {
                    if (frmWeb != null)
                        FrmMessageBox.MsgBox(stRecv.ResMsg, frmWeb);

                    return;
                }

                if (frmWeb != null)
                    frmWeb.Kiosk_UnSentSalesData(stRecv.KioskNo, stRecv.UnsentDataList);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Forwards a kiosk deposit to the web view as per-denomination counts. The counts are
        /// passed in order for the 100, 500, 1000, 5000 and 10000 denominations.
        /// </summary>
        private void HandleKioskDeposit(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleKioskDeposit(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_KIOSK_DEPOSIT_RECV stRecv = js.Deserialize<NPL_MESSAGE_KIOSK_DEPOSIT_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }

                FrmWebView frmWeb = (FrmWebView)FormRegistry.IsFormOpen("더보기");

                if (stRecv.ResCode != 0)
                {
                    if (frmWeb != null)
                        FrmMessageBox.MsgBox(stRecv.ResMsg, frmWeb);

                    return;
                }

                if (frmWeb != null)
                    frmWeb.Kiosk_Deposit(stRecv.KioskNo, stRecv.KioskTid, stRecv.In100Cnt, stRecv.In500Cnt, stRecv.In1000Cnt, stRecv.In5000Cnt, stRecv.In10000Cnt);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Opens the member usage form and fills it from the successful reply.
        /// </summary>
        private void HandleMemberUseInfo(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => HandleMemberUseInfo(strRecvMsg)), null);
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                NPL_MESSAGE_MEMBER_USE_INFO_RECV stRecv = js.Deserialize<NPL_MESSAGE_MEMBER_USE_INFO_RECV>(strRecvMsg);

                if (stRecv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(stRecv.ResMsg);
                    return;
                }
                // The callback fills five labelled sections in a fixed order: fees, games,
                // start-time edits, pauses and goods orders. Each list is passed exactly as it
                // came from the reply.
                FormManager.ShowForm<FrmMemberUseInfo>(this, () => new FrmMemberUseInfo(), msg =>
                {
                    msg.SetList("요금", stRecv.PcMoneyList);
                    msg.SetList("게임", stRecv.GameUseList);
                    msg.SetList("시작시간 수정", stRecv.StartTimeList);
                    msg.SetList("일시정지", stRecv.PauseInfoList);
                    msg.SetList("상품주문", stRecv.GoodsOrderList);
                });
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }
    }
}
