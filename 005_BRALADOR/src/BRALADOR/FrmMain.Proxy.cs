/*
 * Reads JSON messages that arrive on proxy broker connections and routes them to the counter's UI
 * handlers. HandleProxyMessage pulls one native NPL_MESSAGE per call and copies its buffer into a
 * UTF-8 string. It handles the handshake, admin-list and login replies itself and passes every
 * other id through proc_recv_npl_data_delegate to NplRecvData on a thread-pool thread. NplRecvData
 * drops most ids while AdminName is empty and otherwise switches on the id to one handler; the
 * handlers in this file move to the UI thread with BeginInvoke before touching forms. They share
 * proxyConnections keyed by access id, ProxyHandleNames, connectionHandle, the admin fields and
 * the AppSettings singleton, and a successful handshake can trigger the admin-list request that
 * gives SendLogin its handle.
 */
using App.Services;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using BRALADOR.Class;
using BRALADOR.Core;
using BRALADOR.CustomControl;
using NPL.Popup;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace BRALADOR
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Native entry point CAT_Print, bound under the managed name CAT_Print2 with the cdecl
        /// convention; the caller passes a port number, a speed index, the message bytes and their
        /// length, and gets an int status back.
        /// </summary>
        [DllImport("KisCatDll.dll", EntryPoint = "CAT_Print", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CAT_Print2(int PortNumber, int SpeedIdx, byte[] message, int lenMessage);

        /// <summary>
        /// Processes exactly one message from the broker handle per call; accessid is the key into
        /// proxyConnections, and every indexer use below throws KeyNotFoundException if that entry
        /// has already been removed. The handshake, admin-list and login ids return early and never
        /// reach the generic dispatch at the bottom, while all other ids are logged (except live PC
        /// data) and forwarded asynchronously.
        /// </summary>
        private void HandleProxyMessage(IntPtr pHandle, string accessid)
        {
            // Starts at Zero so the finally block frees only a buffer the native read actually
            // handed back; a non-zero pointer is released even when the read result is negative.
            IntPtr pMessage = IntPtr.Zero;

            try
            {
                // Read(recv) 
                if (Win32Api.PPRXReadMsg(pHandle, out pMessage) >= 0)
                {
                    // pMessage 구조체로 변환
                    Win32Api.NPL_MESSAGE rMessage =
                    (Win32Api.NPL_MESSAGE)System.Runtime.InteropServices.Marshal.PtrToStructure(pMessage, typeof(Win32Api.NPL_MESSAGE));

                    // 만약 데이터가 있다면 byte[] 의 데이터를 string 으로 변환
                    string messageString = string.Empty;
                    // A null buffer or a size of zero or less leaves messageString empty, and that
                    // empty string is what the deserializers and the dispatcher then receive.
                    if (rMessage.data_buf != IntPtr.Zero && rMessage.data_size > 0)
                    {
                        // IntPtr 을 byte[] 로 변환
                        byte[] dataBuffer = new byte[rMessage.data_size];
                        // The native payload is copied into a managed array before decoding, so
                        // nothing below reads native memory after PPRXFreeMsg runs in the finally
                        // block.
                        Marshal.Copy(rMessage.data_buf, dataBuffer, 0, rMessage.data_size);
                        // Trailing NUL bytes counted in data_size are stripped, so a payload of
                        // the JSON text followed by one or more zero bytes decodes to just the
                        // JSON text.
                        messageString = Encoding.UTF8.GetString(dataBuffer).TrimEnd('\0');
                    }
                    // The relay token is only used by the generic path, where it is handed to
                    // proc_recv_npl_data_delegate along with the id and payload.
                    uint nRelayToken = rMessage.relay_token;
                    // Handshake reply: ResCode 0 either sends base info (Type 1 connections) or
                    // records the counter's identity; any other code closes the broker and, for
                    // code 9, ends the connection's use.
                    if (rMessage.msg_id == (int)Win32Api.NPL_COMMAND.NPL_MSG_HANDSHAKE_RECV)
                    {
                        try
                        {
                            // A fresh JavaScriptSerializer is created for each message; the same
                            // pattern repeats in every handler in this file.
                            var serializer = new JavaScriptSerializer();
                            Win32Api.NPL_MESSAGE_HANDSHAKE_RECV npl_message_handshake_recv = serializer.Deserialize<Win32Api.NPL_MESSAGE_HANDSHAKE_RECV>(messageString);

                            // The inner try catches only ExternalException; deserialization
                            // failures, missing dictionary keys and other exceptions fall through
                            // to the outer catch, which logs them before doing the same broker
                            // cleanup.
                            try
                            {
                                // ResCode 0 is the only success value; every non-zero code goes to
                                // the failure branch that closes the broker.
                                if (npl_message_handshake_recv.ResCode == 0)
                                {
                                    // Type 1 connections only report the admin name and counter
                                    // number back through SendAdminNo; every other Type stores the
                                    // handshake data as this counter's own identity.
                                    if (this.proxyConnections[accessid].Type == 1)
                                    {
                                        SendAdminNo(pHandle, npl_message_handshake_recv.CounterNo);
                                    }
                                    else
                                    {
                                        // These AppSettings values are read later: ShopNo and
                                        // CounterNo by the admin-list request and SendLogin, and
                                        // UpdateVersion and ServerVersion by CheckUpdateVersion.
                                        AppSettings.getInstance.CounterNo = npl_message_handshake_recv.CounterNo;
                                        AppSettings.getInstance.ShopName = npl_message_handshake_recv.ShopName;
                                        AppSettings.getInstance.ShopNo = npl_message_handshake_recv.ShopNo;
                                        AppSettings.getInstance.DownloadURL = npl_message_handshake_recv.URL;
                                        // The download URL is also written to the current user's
                                        // registry as UpdateUrl under the same Counter key whose
                                        // subkeys DeleteAuthRegistryKey removes.
                                        RegistryHelper.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\QuareRa\AlvafenAI\Counter", "UpdateUrl", npl_message_handshake_recv.URL);
                                        this.SerialNumber = npl_message_handshake_recv.SerialNo;
                                        this.CounterPid = npl_message_handshake_recv.PID;
                                        AppSettings.getInstance.UpdateVersion = npl_message_handshake_recv.Version;
                                        AppSettings.getInstance.ServerVersion = npl_message_handshake_recv.ServerVersion;

                                        // The admin-list request is sent only when
                                        // FormRegistry.IsIdle("", false) returns true; otherwise
                                        // the identity is stored but nothing further is requested
                                        // here.
                                        if (FormRegistry.IsIdle("", false))
                                        {
                                            // Sent after the assignments above so the request
                                            // carries the ShopNo and CounterNo that this handshake
                                            // just supplied.
                                            serverMessenger.SendNplServer_MSG_NPL_LOGIN_ADMIN_LIST(pHandle, AppSettings.getInstance.ShopNo, AppSettings.getInstance.CounterNo);
                                        }
                                    }
                                }
                                else
                                {
                                    // Failure cleanup: the broker is closed first, then the
                                    // connection's Handle is set to IntPtr(-1) and the native
                                    // handle is dropped from ProxyHandleNames; the same three
                                    // steps recur in both catch blocks.
                                    Win32Api.PPRXCloseBroker(pHandle);
                                    proxyConnections[accessid].Handle = new IntPtr(-1);
                                    ProxyHandleNames.Remove(pHandle);

                                    // Code 9 is the case the message text describes as an invalid
                                    // counter authentication token; any other non-zero code only
                                    // shows a connection-failure box with the server's ResMsg.
                                    if (npl_message_handshake_recv.ResCode == 9)
                                    {
                                        // The shop name is captured before the entry can be
                                        // removed, because reading proxyConnections[accessid]
                                        // after the Remove below would throw.
                                        string shopName = proxyConnections[accessid].ShopName;

                                        // A Type 0 connection loses its entry, its registry subkey
                                        // and the admin name, and the application restarts; other
                                        // Types stay in the dictionary and are marked Type 2
                                        // instead.
                                        if (proxyConnections[accessid].Type == 0)
                                        {
                                            proxyConnections.Remove(accessid);
                                            FrmMessageBox.MsgBox($"{shopName} 매장의 카운터 인증토큰이 유효하지 않아 카운터가 종료됩니다.", null, "알림", MessageBoxButtons.OK);
                                            // Deletes the registry subkey named by accessid before
                                            // the admin name is cleared and RestartApp is called.
                                            DeleteAuthRegistryKey(accessid);
                                            adminName = "";
                                            RestartApp();
                                        }
                                        else
                                        {
                                            // 더보기에서 연결 끊김
                                            proxyConnections[accessid].Type = 2;

                                            // The form registered as "더보기" is cast directly, so a
                                            // form of another type under that name throws
                                            // InvalidCastException, which the outer catch logs.
                                            FrmWebView frmWebView = (FrmWebView)FormRegistry.GetForm("더보기");
                                            if(frmWebView != null)
                                            {
                                                // The open "더보기" view is told about the state change
                                                // for this accessid instead of a message box being
                                                // shown.
                                                frmWebView.NotifyConnectionState(1, accessid, 0, 0, 0, 0, 0, "");
                                            }
                                            else if(frmWebView == null)
                                            {
                                                // With no "더보기" view, the token message is shown
                                                // only while the login form is registered; otherwise
                                                // the failure stays silent.
                                                FrmLogin frmLogin = (FrmLogin)FormRegistry.GetForm($"로그인");
                                                if(frmLogin != null)
                                                {
                                                    FrmMessageBox.MsgBox($"{shopName} 매장의 카운터 인증토큰이 유효하지 않아 접속할 수 없습니다.", null, "알림", MessageBoxButtons.OK);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The flag is set before MsgBox and cleared after it
                                        // returns, so a failure handled while another failure box
                                        // is still inside MsgBox skips showing a second one.
                                        if (!IsConnectErrorShown)
                                        {
                                            IsConnectErrorShown = true;
                                            // Reads the shop name from the still-present
                                            // dictionary entry, since this branch never removes
                                            // it.
                                            FrmMessageBox.MsgBox($"{proxyConnections[accessid].ShopName} 매장 연결 실패: {npl_message_handshake_recv.ResMsg}", null, "알림", MessageBoxButtons.OK);
                                            IsConnectErrorShown = false;
                                        }
                                    }
                                }
                            }
                            catch (System.Runtime.InteropServices.ExternalException)
                            {
                                // ExternalException during the handshake handling gets the same
                                // broker cleanup as a failed ResCode but without logging.
                                Win32Api.PPRXCloseBroker(pHandle);
                                proxyConnections[accessid].Handle = new IntPtr(-1);
                                ProxyHandleNames.Remove(pHandle);
                                return;
                            }
                        }
                        catch (System.Exception e)
                        {
                            // Any other exception is logged, then the connection is closed exactly
                            // as in the failure branch.
                            Logger.Write(e);
                            Win32Api.PPRXCloseBroker(pHandle);
                            proxyConnections[accessid].Handle = new IntPtr(-1);
                            ProxyHandleNames.Remove(pHandle);
                            return;
                        }
                        // Handshake messages stop here whatever the outcome, so they are never
                        // logged or dispatched by the generic path.
                        return;
                    }
                    else if (rMessage.msg_id == (int)Win32Api.NPL_COMMAND.NPL_MSG_LOGIN_ADMIN_LIST_RECV)
                    {
                        // These two assignments happen before deserialization, so they stick even
                        // when the payload fails to parse.
                        PendingConnectionKey = accessid;
                        proxyConnections[accessid].Type = 0;

                        try
                        {
                            // Records the handle of the connection that delivered the admin list;
                            // SendLogin later sends credentials over this handle.
                            this.connectionHandle = pHandle;
                            var serializer = new JavaScriptSerializer();
                            // An exception here, such as a malformed payload, is logged by the
                            // outer catch and no form is shown.
                            Win32Api.NPL_MESSAGE_LOGIN_ADMIN_LIST_RECV npl_message_login_admin_list_recv = serializer.Deserialize<Win32Api.NPL_MESSAGE_LOGIN_ADMIN_LIST_RECV>(messageString);

                            try
                            {
                                // Only ResCode 0 opens a form with the admin list; any other code
                                // shows the server's ResMsg.
                                if (npl_message_login_admin_list_recv.ResCode == 0)
                                {
                                    // Forms are matched by window text; the first one titled "로그인"
                                    // gets the list, and the return ensures the collection is not
                                    // enumerated after ShowLoginPanel runs.
                                    foreach (Form item in Application.OpenForms)
                                    {
                                        if (item.Text == "로그인")
                                        {
                                            // The as-cast yields null if a form with that title is
                                            // not a FrmLogin, and the property assignment below
                                            // would then throw into the outer catch after Activate
                                            // has already run.
                                            FrmLogin frmLogin = item as FrmLogin;
                                            item.Activate();
                                            frmLogin.AdminList = npl_message_login_admin_list_recv.AdminList;
                                            frmLogin.ShowLoginPanel();
                                            return;
                                        }
                                    }
                                    // With no login form open, the list is shown in
                                    // FrmAdminChange, and ShowDialog blocks this call until that
                                    // dialog closes.
                                    var form = new FrmAdminChange(this, npl_message_login_admin_list_recv.AdminList);
                                    form.ShowDialog();
                                }
                                else
                                    FrmMessageBox.MsgBox(npl_message_login_admin_list_recv.ResMsg, null, "알림", MessageBoxButtons.OK);
                            }
                            catch (System.Runtime.InteropServices.ExternalException ex)
                            {
                                // Interop failures here are written to the console only, not to
                                // Logger.
                                Console.WriteLine(rMessage.msg_id.ToString() + " NPL서버와 작업이 실패하였습니다.\n" + $"catch = {ex.Message}");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logger.Write(ex);
                            // Unlike the inner catch, this path writes to Logger and also echoes
                            // the message to the console.
                            Console.WriteLine("EVENT_READ connect\n" + $"catch = {ex.Message}");
                        }
                        // Admin-list messages also bypass the generic dispatch.
                        return;
                    }
                    else if (rMessage.msg_id == (int)Win32Api.NPL_COMMAND.NPL_MSG_LOGIN_RECV)
                    {
                        try
                        {
                            var serializer = new JavaScriptSerializer();
                            // Login reply: on ResCode 0 the session fields are stored, popups
                            // refreshed and the waiting form notified; any other code shows
                            // ResMsg.
                            Win32Api.NPL_MESSAGE_LOGIN_RECV npl_message_login_recv = serializer.Deserialize<Win32Api.NPL_MESSAGE_LOGIN_RECV>(messageString);

                            try
                            {
                                if (npl_message_login_recv.ResCode == 0)
                                {
                                    // The session values are stored ahead of RefreshPopup and the
                                    // form updates that follow.
                                    this.AuthoritySeqNo = npl_message_login_recv.AuthoritySeqNo;
                                    this.adminName = npl_message_login_recv.AdminName;
                                    this.WebToken = npl_message_login_recv.WToken;
                                    this.adminNo = npl_message_login_recv.AdminNo;

                                    RefreshPopup();
                                    
                                    // The open forms are copied into a list first because closing
                                    // forms inside the loop changes Application.OpenForms, which
                                    // would break enumeration of the live collection.
                                    foreach(Form item in Application.OpenForms.Cast<Form>().ToList())
                                    {
                                        // A login form ends the scan as soon as it is found; a
                                        // "관리자 변경" form is closed, followed by CloseFormsAll, and
                                        // the scan continues over the copied list.
                                        if (item.Text == "로그인")
                                        {
                                            (item as FrmLogin).SuccessLogin();
                                            // Returning here means forms later in the list are not
                                            // examined once the login form has been handled.
                                            return;
                                        }
                                        else if (item.Text == "관리자 변경")
                                        {
                                            item.Close();   // 모달 창이 떠 있는 동안 다른 창은 닫히지 않는다
                                            // Runs after the dialog itself is closed, matching the
                                            // note above about other windows not closing while the
                                            // modal dialog is up.
                                            CloseFormsAll();
                                        }
                                    }
                                }
                                else
                                    FrmMessageBox.MsgBox(npl_message_login_recv.ResMsg, null, "알림", MessageBoxButtons.OK);
                            }
                            catch (System.Runtime.InteropServices.ExternalException ex)
                            {
                                // As in the admin-list branch, interop failures are only written
                                // to the console.
                                Console.WriteLine(rMessage.msg_id.ToString() + " NPL서버와 작업이 실패하였습니다.\n" + $"catch = {ex.Message}");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Parsing failures and other exceptions in the login branch are logged
                            // and the reply is otherwise ignored.
                            Logger.Write(ex);
                            Console.WriteLine("EVENT_READ connect\n" + $"catch = {ex.Message}");
                        }
                        return;
                    }
                    else if (rMessage.msg_id != (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_PC_LIVE_DATA_RECV)
                    {
                        AddDeveloperLog("Recv : " + rMessage.msg_id.ToString() + " - " + messageString);
                        Logger.Write("Recv : " + rMessage.msg_id.ToString() + " - " + messageString, LogLevel.Debug, includeService: false);
                    }

                    // Hands the message to another thread and returns at once, so the native
                    // buffer is freed in finally while the handler may still be running on its
                    // copied string.
                    proc_recv_npl_data_delegate(rMessage.msg_id, pHandle, nRelayToken, messageString);
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns in the handshake,
                // admin-list and login branches.
                if (pMessage != IntPtr.Zero)
                {
                    Win32Api.PPRXFreeMsg(pMessage);
                }
            }
        }

        /// <summary>
        /// Compares the announced UpdateVersion with the running counter version and with the
        /// server version and colors the version label and its tooltip by the result; the combined
        /// check comes first because either single check would otherwise catch that case. Example:
        /// UpdateVersion "2", counter "1", server "2" fails the first test, matches the second and
        /// shows the counter-update message in orange.
        /// </summary>
        private void CheckUpdateVersion()
        {
            // Strips the "Ver : " prefix from the assembly description, so a value like "Ver : X"
            // compares as "X".
            string counterVersion = FormRegistry.AssemblyDescriptionVersion.Replace("Ver : ", "");
            string serverVersion = AppSettings.getInstance.ServerVersion;

            // Both differ: the general update message is shown and the later checks are skipped.
            if (AppSettings.getInstance.UpdateVersion != counterVersion && AppSettings.getInstance.UpdateVersion != serverVersion)
            {
                VersionLabel.ForeColor = ColorTranslator.FromHtml("#FF9900");
                ShowBalloonTooltip(VersionLabel, "업데이트 버전이 있습니다.\n업데이트 내역은 updates.example에서\n확인해 주세요.");
                return;
            }
            // Only the counter differs, since the server case was already ruled out above.
            if (AppSettings.getInstance.UpdateVersion != counterVersion)
            {
                VersionLabel.ForeColor = ColorTranslator.FromHtml("#FF9900");
                ShowBalloonTooltip(VersionLabel, "카운터 업데이트 버전이 있습니다.\n업데이트 내역은 updates.example에서\n확인해 주세요.");
                return;
            }
            // Only the server differs, because both the combined and the counter-only cases
            // returned earlier.
            if (AppSettings.getInstance.UpdateVersion != serverVersion)
            {
                VersionLabel.ForeColor = ColorTranslator.FromHtml("#FF9900");
                ShowBalloonTooltip(VersionLabel, "서버 업데이트 버전이 있습니다.\n업데이트 내역은 updates.example에서\n확인해 주세요.");
                return;
            }
            // All three versions agree: the label goes back to gray with the up-to-date message.
            VersionLabel.ForeColor = ColorTranslator.FromHtml("#6A6A6A");
            ShowBalloonTooltip(VersionLabel, "최신버전입니다.\n업데이트 내역은 updates.example에서\n확인해 주세요.");
        }

        /// <summary>
        /// Deletes the per-connection subkey named accessid under the current user's Counter key;
        /// returns false with a message box when the parent key is missing or deletion throws, and
        /// true otherwise.
        /// </summary>
        private bool DeleteAuthRegistryKey(string accessid)
        {
            try
            {
                // Opened writable because the deletion below needs write access; the using block
                // closes the key on every path.
                using (Microsoft.Win32.RegistryKey counterKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\QuareRa\AlvafenAI\Counter", true))
                {
                    // OpenSubKey returns null when the Counter key does not exist, and that case
                    // is reported separately from a deletion error.
                    if (counterKey == null)
                    {
                        FrmMessageBox.MsgBox("인증 초기화 중 실패\n상위 경로가 존재하지 않습니다.", null, "알림", MessageBoxButtons.OK);
                        return false;
                    }
                    // Passing false means a missing accessid subkey raises no exception, so the
                    // method also returns true when there was nothing to delete.
                    counterKey.DeleteSubKeyTree(accessid, false);
                }
            }
            catch (System.Exception ex)
            {
                // Errors such as missing permissions are logged and shown with their message, and
                // the method reports failure.
                Logger.Write(ex);
                FrmMessageBox.MsgBox("인증 초기화 중 실패\n삭제 중 오류 발생: " + ex.Message, null, "알림", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports the current admin name and the counter number from the handshake over the given
        /// proxy handle; called only for Type 1 connections.
        /// </summary>
        private void SendAdminNo(IntPtr hProxy, int counterNo)
        {
            serverMessenger.SendBaseInfoCounter(hProxy, adminName, counterNo);
        }

        /// <summary>
        /// Sends the entered credentials over connectionHandle, which is the handle of the
        /// connection that last delivered an admin list, together with the stored ShopNo and
        /// CounterNo.
        /// </summary>
        public void SendLogin(string id, string password)
        {
            serverMessenger.SendNplServer_MSG_NPL_LOGIN(connectionHandle, AppSettings.getInstance.ShopNo, AppSettings.getInstance.CounterNo, id, password);
        }

        //읽기(recv) 스레드(읽기받는 메시지별 처리)
        public delegate void ReceiveMessageHandler(int recv_command, IntPtr Handle, uint nRelayToken, string strRecvMsg);
        /// <summary>
        /// Calls NplRecvData through the delegate's BeginInvoke, which runs it on a thread-pool
        /// thread and returns immediately; nothing here orders successive messages, so each handler
        /// must marshal to the UI thread itself.
        /// </summary>
        public void proc_recv_npl_data_delegate(int nCmd, IntPtr hProxy, uint nRelayToken, string strRecvMsg)
        {
            // A new delegate instance is created for each message.
            ReceiveMessageHandler invoker = new ReceiveMessageHandler(NplRecvData);
            invoker.BeginInvoke(nCmd, hProxy, nRelayToken, strRecvMsg, null, null);
        }

        /// <summary>
        /// Dispatches one forwarded message by command id; any exception a handler throws on this
        /// thread is logged and swallowed so the thread-pool call ends quietly.
        /// </summary>
        private void NplRecvData(int nCmd, IntPtr hProxy, uint nRelayToken, string strRecvMsg)
        {
            try
            {
                // While AdminName is empty only the shop PC use-info message passes; for example,
                // after a code 9 handshake clears adminName, every other id is dropped here.
                if (nCmd != (int)Win32Api.NPL_COMMAND.NPL_MSG_SHOP_PC_USE_INFO_RECV && AdminName == "")
                {
                    return;
                }

                // Each recognised id goes to exactly one handler with the raw JSON; the handler
                // decides how to parse it.
                switch (nCmd)
                {
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_INFO_SETTING_RECV:
                        HandleMainInfoSetting(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_VIEW_POSITION_UPDATE_RECV:
                        MsgViewPositionUpdate(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_INFO_DATA_ALL_RECV:
                        HandleMainInfoDataAll(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_INFO_DATA_MONEY_RECV:
                        HandleMainMoneyData(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_INFO_DATA_WAITMEMBER_RECV:
                        HandleMainWaitMemberData(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_INFO_DATA_CALCMEMBER_RECV:
                        HandleMainCalcMemberData(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_PC_DATA_CHANGE_RECV:
                        HandleMainPcDataChange(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_PC_LIVE_DATA_RECV:
                        HandleMainPcLiveData(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PC_INFO_DETAIL_RECV:
                        HandlePcInfoDetail(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_WAITMEMBER_DRAG_START_RECV:
                        HandleWaitMemberDragStart(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PC_USE_PROGRAM_LIST_RECV:
                        ShowPcUseProgramList(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MAIN_ADMIN_MEMO_RECV:
                        MsgMainAdminMemo(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_ADMIN_MEMO_SAVE_RECV:
                        ShowAdminMemoSaved(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_SYSTEM_LOG_NOTIFY:
                        AddSystemLog(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_FREE_LOGIN_RECV:
                        CheckFreeLogin(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_ADD_WAITMEMBER_RECV:
                        OnAddWaitMember(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PC_COMMAND_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PC_STATE_SET_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PC_PAUSE_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_COUNTER_ADMIN_LOGIN_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_WAITMEMBER_DRAG_END_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_SEAT_MOVE_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_CALC_END_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_START_TIME_CHANGE_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_FREE_USE_LOGIN_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PC_POWER_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_SALE_SEND_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_WASTE_BASKET_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_FREE_LOGIN_PCS_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_CANCEL_USAGE_END_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_DELETE_GUEST_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_CANCEL_CALC_MEMBER_RECV:
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MEMBER_INFO_SEND_RECV:
                        // This group shares one handler, which receives nCmd so it can distinguish
                        // the ids listed above.
                        HandleCommonRecv(nCmd, strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MEMBER_SEARCH_RECV:
                        HandleMemberSearch(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GET_START_TIME_RECV:
                        HandleGetStartTime(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_START_TIME_UPDATE_RECV:
                        HandleStartTimeUpdate(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_CHATTING_MESSAGE_NOTIFY:
                        NotifyChattingMessage(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_HANDOVER_ADMIN_INFO_RECV:
                        ShowHandoverAdminInfo(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_HANDOVER_INFO_RECV:
                        ShowHandoverInfo(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_HANDOVER_SAVE_RECV:
                        HandleHandoverSave(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_HANDOVER_INFO_PAGE_RECV:
                        ShowHandoverInfoPage(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_CALCMEMBER_CANCEL_RECV:
                        ConfirmCalcMemberCancel(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PC_CALC_INFO_RECV:
                        ShowPcCalcInfo(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_HARDWARE_INFO_LIST_RECV:
                        LoadHardwareInfoList(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_HARDWARE_INFO_NOTIFY:
                        UpdateHardwareInfoSingle(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_HARDWARE_INFO_DETAIL_RECV:
                        ShowHardwareInfoDetail(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PICAPAY_APPROVAL_RECV:
                        OnAlvafenPayApproval(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PICAPAY_APPROVAL_COMPLETE_RECV:
                        OnAlvafenPayApprovalComplete(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_LIST_ALL_RECV:
                        OnGoodsListAll(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_OPTION_LIST_RECV:
                        OnGoodsOptionList(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_SALE_RESULT_RECV:
                        OnGoodsSaleResult(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_SHOP_PC_USE_INFO_RECV:
                        // The only handler that is also given the proxy handle the message arrived
                        // on.
                        OnShopPcUseInfo(strRecvMsg, hProxy);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_QUICK_MENU_INFO_RECV:
                        OnQuickMenuInfo(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_ORDER_INFO_RECV:
                        OnGoodsOrderInfo(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_ORDER_LIST_SALE_RECV:
                        OnGoodsOrderListSale(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PAYMENT_CANCEL_RECV:
                        OnPaymentCancel(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_STOCK_MGR_RECV:
                        OnGoodsStockMgr(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_STOCK_SAVE_RECV:
                        OnGoodsStockSave(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_STOCK_SETTING_INFO_RECV:
                        OnGoodsStockSettingInfo(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GOODS_STOCK_SETTING_SAVE_RECV:
                        OnGoodsStockSettingSave(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_MEMBER_USE_INFO_RECV:
                        HandleMemberUseInfo(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_KIOSK_DEPOSIT_RECV:
                        HandleKioskDeposit(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_KIOSK_UNSENT_SALES_DATA_RECV:
                        HandleKioskUnsentSalesData(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_KIOSK_UNSENT_SALES_DATA_COMPLETE_RECV:
                        HandleKioskUnsentSalesDataComplete(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_KIOSK_SAFE_STATUS_RECV:
                        HandleKioskSafeStatus(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_KIOSK_WITHDRAWAL_RECV:
                        HandleKioskWithdrawal(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_KIOSK_RECEIPT_REPRINT_RECV:
                        HandleKioskReceiptReprint(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_SOUND_PLAY_NOTIFY:
                        HandleSoundPlayNotify(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_WRONG_CONNECT_LIST_RECV:
                        HandleWrongConnectList(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_WRONG_CONNECT_UNCONFIRMED_COUNT_RECV:
                        HandleWrongConnectUnconfirmedCount(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_WRONG_CONNECT_CONFIRM_RECV:
                        HandleWrongConnectConfirm(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_JALLAFEN_RESERVE_LIST_RECV:
                        HandleJallaFenReserveList(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_JALLAFEN_RESERVE_COUNT_RECV:
                        HandleJallaFenReserveCount(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_NOTIFICATION_LIST_RECV:
                        HandleNotificationList(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_NOTIFICATION_COUNT_RECV:
                        HandleNotificationCount(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_COUNTER_CLOSE_SOUND_FLAG_RECV:
                        HandleCounterCloseSoundFlag(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_GRADE_ICON_UPDATE_NOTIFY:
                        HandleGradeIconUpdate(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_REMOTE_CONTROL_RECV:
                        HandleRemoteControl(strRecvMsg);
                        break;
                    //차감이력
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_DEDUCT_LIST_RECV:
                        MsgDeductList(strRecvMsg);
                        break;
                    //알림창 알림
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_ALERT_MESSAGE_NOTIFY:
                        MsgAlertMessage(strRecvMsg); 
                        break;
                    //파일전송 명령폼
                    case (int)Win32Api.NPL_COMMAND.NPL_MNG_MSG_FILE_TRANSFER_NOTIFY:
                        MsgFileTransferForm(strRecvMsg); 
                        break;
                    //파일전송 상태
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_FILE_TRANSFER_STATE_RECV:
                        MsgFileTransferState(strRecvMsg);
                        break;
                    //파일전송 명령
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_FILE_TRANSFER_RECV:
                        MsgFileTransferStart(strRecvMsg);
                        break;
                    //컬러테마개체 적용
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_PC_CUSTOM_COLOR_ACTION_NOTIFY:
                        MsgPcCustomColorAction(strRecvMsg);
                        break;
                    //카운터 권한
                    case (int)Win32Api.NPL_COMMAND.NPL_MNG_MSG_COUNTER_AUTHORITY_NOTIFY:
                        MsgCounterAuthority(strRecvMsg);
                        break;
                    //카운터 로그아웃
                    case (int)Win32Api.NPL_COMMAND.NPL_MNG_MSG_COUNTER_ADMIN_LOGOUT_NOTIFY:
                        MsgCounterLogout(strRecvMsg);
                        break;
                    //업데이트 버전 NPL_MSG_UPDATE_VERSION_NOTIFY
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_UPDATE_VERSION_NOTIFY:
                        MsgUpdateVersionNotify(strRecvMsg);
                        break;
                    case (int)Win32Api.NPL_COMMAND.NPL_MSG_CONNECTION_ADMIN_LIST_RECV:
                        MsgConnectionAdminList(strRecvMsg);
                        break;

                    // Ids with no case are ignored here; apart from live PC data they were already
                    // logged in HandleProxyMessage.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Passes the connected-admin list to the "더보기" view; a non-zero ResCode shows ResMsg
        /// instead, and the list is dropped when that view is not open.
        /// </summary>
        private void MsgConnectionAdminList(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                // On a worker thread the method posts itself to the UI thread and returns; the
                // posted second call sees InvokeRequired false and does the work.
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        MsgConnectionAdminList(strMsg);
                    }
                    ));
                    return;
                }
                var serializer = new JavaScriptSerializer();
                var npl_message_connection_admin_list_recv = serializer.Deserialize<Win32Api.NPL_MESSAGE_CONNECTION_ADMIN_LIST_RECV>(strMsg);

                if (npl_message_connection_admin_list_recv.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(npl_message_connection_admin_list_recv.ResMsg, null, "알림", MessageBoxButtons.OK);
                    return;
                }

                // The direct cast throws InvalidCastException if a non-FrmWebView is registered as
                // "더보기", which the catch logs.
                FrmWebView frmWebView = (FrmWebView)FormRegistry.GetForm("더보기");
                if (frmWebView != null)
                    frmWebView.SetConnectionAdminList(npl_message_connection_admin_list_recv.ConnectionAdminList);
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Stores the newly announced update version and recomputes the version label through
        /// CheckUpdateVersion on the UI thread.
        /// </summary>
        private void MsgUpdateVersionNotify(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        MsgUpdateVersionNotify(strMsg);
                    }
                    ));
                    // Returns after posting; the posted call repeats the method on the UI thread.
                    return;
                }
                var serializer = new JavaScriptSerializer();
                var npl_message_update_version_notify = serializer.Deserialize<Win32Api.NPL_MESSAGE_UPDATE_VERSION_NOTIFY>(strMsg);
                // UpdateVersion is replaced before CheckUpdateVersion runs, so the comparison uses
                // the announced value against the unchanged counter and server versions.
                AppSettings.getInstance.UpdateVersion = npl_message_update_version_notify.Version;
                CheckUpdateVersion();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forwards a custom color action notification unchanged to the main table view, which
        /// starts the blink effect from its fields.
        /// </summary>
        private void MsgPcCustomColorAction(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        MsgPcCustomColorAction(strMsg);
                    }
                    ));
                    return;
                }
                var serializer = new JavaScriptSerializer();
                var npl_message_pc_custom_color_action_notify = serializer.Deserialize<Win32Api.NPL_MESSAGE_PC_CUSTOM_COLOR_ACTION_NOTIFY>(strMsg);
                // The whole deserialized notification object is handed over, not individual
                // fields.
                mainTableView2.StartColorBlink(npl_message_pc_custom_color_action_notify);
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Replaces the counter's authority list, rebuilds the side tab and shows or masks the
        /// sales totals according to the new rights.
        /// </summary>
        private void MsgCounterAuthority(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        MsgCounterAuthority(strMsg);
                    }
                    ));
                    return;
                }
                var serializer = new JavaScriptSerializer();
                var npl_message_counter_authority_notify = serializer.Deserialize<Win32Api.NPL_MESSAGE_COUNTER_AUTHORITY_NOTIFY>(strMsg);
                // The new list must be in place before the side tab is rebuilt and the permission
                // check below runs, since both follow it.
                authority.SetAuthorityList(npl_message_counter_authority_notify.AuthorityList);
                // Calls the side-tab click handler as if InfoLabel had been clicked, passing null
                // for the event arguments.
                OnSideTabClick(InfoLabel, null);

                // Without the "메인-하단매출금액" right all four sales labels show the fixed masked text
                // instead of amounts.
                if (!authority.IsAuthorityFromName("메인-하단매출금액"))
                {
                    TotalSalesLabel.Text = "***,*** 원";
                    CashSalesLabel.Text = "***,*** 원";
                    CardSalesLabel.Text = "***,*** 원";
                    OtherSalesLabel.Text = "***,*** 원";
                }
                else
                {
                    // The stored amounts are formatted with N0, so 1234567 shows as "1,234,567 원"
                    // under a culture that groups with commas.
                    TotalSalesLabel.Text = SalesTotalAmount.ToString("N0") + " 원";
                    CashSalesLabel.Text = SalesCashAmount.ToString("N0") + " 원";
                    CardSalesLabel.Text = SalesCardAmount.ToString("N0") + " 원";
                    OtherSalesLabel.Text = SalesOtherAmount.ToString("N0") + " 원";
                }
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Shows the server's logout message and then logs the admin out; the UI-thread work is
        /// written out in both branches rather than posting the method back to itself.
        /// </summary>
        private void MsgCounterLogout(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        // This delegate runs later on the UI thread, after the surrounding try has
                        // exited, so the catch below covers only the direct branch.
                        var serializer = new JavaScriptSerializer();
                        var npl_message_counter_authority_notify = serializer.Deserialize<Win32Api.NPL_MESSAGE_COUNTER_ADMIN_LOGOUT_NOTIFY>(strMsg);
                        FrmMessageBox.MsgBox(npl_message_counter_authority_notify.LogoutMsg, null, "알림", MessageBoxButtons.OK);
                        // LogOut is called only after MsgBox returns.
                        LogOut();
                    }
                    ));
                    return;
                }
                var serializer2 = new JavaScriptSerializer();
                var npl_message_counter_authority_notify2 = serializer2.Deserialize<Win32Api.NPL_MESSAGE_COUNTER_ADMIN_LOGOUT_NOTIFY>(strMsg);
                FrmMessageBox.MsgBox(npl_message_counter_authority_notify2.LogoutMsg, null, "알림", MessageBoxButtons.OK);
                // Same order as the posted branch: message first, then LogOut.
                LogOut();
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Handles a file transfer start reply: a non-zero ResCode marks that PC in the file
        /// transfer status form with fixed values (1, "", "", 0, 3), while ResCode 0 changes
        /// nothing.
        /// </summary>
        private void MsgFileTransferStart(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        var serializer = new JavaScriptSerializer();
                        var npl_message_file_transfer_notify = serializer.Deserialize<Win32Api.NPL_MESSAGE_ADD_WAITMEMBER_RECV>(strMsg);

                        // The status form is updated only for a non-zero ResCode and only if the
                        // "파일전송 상태" form is registered.
                        if (npl_message_file_transfer_notify.ResCode != 0)
                        {
                            FrmFileSendState frmFileSendState = (FrmFileSendState)FormRegistry.GetForm("파일전송 상태");
                            if (frmFileSendState != null)
                                frmFileSendState.UpdateData(npl_message_file_transfer_notify.PcNo, 1, "", "", 0, 3);
                        }
                    }
                    ));
                    return;
                }
                var serializer2 = new JavaScriptSerializer();
                var npl_message_file_transfer_notify2 = serializer2.Deserialize<Win32Api.NPL_MESSAGE_ADD_WAITMEMBER_RECV>(strMsg);

                // Same check as the posted branch, run directly when already on the UI thread.
                if (npl_message_file_transfer_notify2.ResCode != 0)
                {
                    FrmFileSendState frmFileSendState = (FrmFileSendState)FormRegistry.GetForm("파일전송 상태");
                    if (frmFileSendState != null)
                        frmFileSendState.UpdateData(npl_message_file_transfer_notify2.PcNo, 1, "", "", 0, 3);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }
        /// <summary>
        /// Copies a transfer progress report (PC number, result, file name, percent, current count,
        /// total state) into the file transfer status form, if it is open.
        /// </summary>
        private void MsgFileTransferState(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        var serializer = new JavaScriptSerializer();
                        var npl_message_file_transfer_notify = serializer.Deserialize<Win32Api.NPL_MESSAGE_FILE_TRANSFER_STATE_NOTIFY>(strMsg);
                        // With no "파일전송 상태" form registered the progress report is dropped.
                        FrmFileSendState frmFileSendState = (FrmFileSendState)FormRegistry.GetForm("파일전송 상태");
                        if (frmFileSendState != null)
                            frmFileSendState.UpdateData(npl_message_file_transfer_notify.PcNo, npl_message_file_transfer_notify.Result,
                                                        npl_message_file_transfer_notify.FileName, npl_message_file_transfer_notify.Percent,
                                                        npl_message_file_transfer_notify.CurrentCount, npl_message_file_transfer_notify.TotalState);

                    }
                    ));
                    return;
                }
                var serializer2 = new JavaScriptSerializer();
                var npl_message_file_transfer_notify2 = serializer2.Deserialize<Win32Api.NPL_MESSAGE_FILE_TRANSFER_STATE_NOTIFY>(strMsg);
                // Same lookup and update as the posted branch, run directly when already on the UI
                // thread.
                FrmFileSendState frmFileSendState2 = (FrmFileSendState)FormRegistry.GetForm("파일전송 상태");
                if (frmFileSendState2 != null)
                    frmFileSendState2.UpdateData(npl_message_file_transfer_notify2.PcNo, npl_message_file_transfer_notify2.Result,
                                                npl_message_file_transfer_notify2.FileName, npl_message_file_transfer_notify2.Percent,
                                                npl_message_file_transfer_notify2.CurrentCount, npl_message_file_transfer_notify2.TotalState);
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }
        /// <summary>
        /// Opens the file execute-and-send form for the PC numbers in the notification, or shows a
        /// message when the list is empty.
        /// </summary>
        private void MsgFileTransferForm(string strRecvMsg)
        {
            // The form reference is kept in a local so the posted delegate can pass it as both the
            // constructor argument and the owner.
            FrmMain ce = this;
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        var serializer = new JavaScriptSerializer();
                        var npl_message_file_transfer = serializer.Deserialize<Win32Api.NPL_MESSAGE_FILE_TRANSFER_RECV>(strMsg);

                        // Projects the PC entries to their numbers; a null PcNoList makes Select
                        // throw ArgumentNullException.
                        List<int> ListPcNo = npl_message_file_transfer.PcNoList.Select(x => x.PcNo).ToList();

                        // An empty list shows the no-PC message and opens no form.
                        if (ListPcNo.Count == 0)
                        {
                            FrmMessageBox.MsgBox("전송할 수 있는 PC가 없습니다.", null, "알림", MessageBoxButtons.OK);
                            return;
                        }
                        // Shown modeless with the main form as owner, so this call does not wait
                        // for the transfer form to close.
                        FrmFileExecuteAndSend frmFile = new FrmFileExecuteAndSend(ce, npl_message_file_transfer.DownLoadPath, ListPcNo);
                        frmFile.Show(ce);
                    }
                    ));
                    return;
                }
                var serializer2 = new JavaScriptSerializer();
                var npl_message_file_transfer2 = serializer2.Deserialize<Win32Api.NPL_MESSAGE_FILE_TRANSFER_RECV>(strMsg);

                // Same projection as the posted branch; here a null list is caught and logged by
                // the catch below.
                List<int> ListPcNo2 = npl_message_file_transfer2.PcNoList.Select(x => x.PcNo).ToList();

                if (ListPcNo2.Count == 0)
                {
                    FrmMessageBox.MsgBox("전송할 수 있는 PC가 없습니다.", null, "알림", MessageBoxButtons.OK);
                    return;
                }
                // The direct branch creates and shows the form exactly as the posted branch does.
                FrmFileExecuteAndSend frmFile2 = new FrmFileExecuteAndSend(ce, npl_message_file_transfer2.DownLoadPath, ListPcNo2);
                frmFile2.Show(ce);
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Shows a server alert message; a non-empty Caption selects the registered form of that
        /// name as the box's owner, and without a match the box has no owner.
        /// </summary>
        private void MsgAlertMessage(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        var serializer = new JavaScriptSerializer();
                        var npl_message_alert_message_notify = serializer.Deserialize<Win32Api.NPL_MESSAGE_ALERT_MESSAGE_NOTIFY>(strMsg);

                        // An empty Caption means no owner form is looked up at all.
                        if (npl_message_alert_message_notify.Caption == "")
                        {
                            FrmMessageBox.MsgBox(npl_message_alert_message_notify.Message, null, "알림", MessageBoxButtons.OK);
                        }
                        else
                        {
                            // The form found by Caption is cast directly to FrmWebView, so a form
                            // of another type under that name throws InvalidCastException.
                            FrmWebView frmWebView = (FrmWebView)FormRegistry.GetForm(npl_message_alert_message_notify.Caption);
                            if (frmWebView == null)
                            {
                                FrmMessageBox.MsgBox(npl_message_alert_message_notify.Message, null, "알림", MessageBoxButtons.OK);
                            }
                            else
                                FrmMessageBox.MsgBox(npl_message_alert_message_notify.Message, frmWebView, "알림", MessageBoxButtons.OK);
                        }
                    }
                    ));
                    return;
                }
                var serializer2 = new JavaScriptSerializer();
                var npl_message_alert_message_notify2 = serializer2.Deserialize<Win32Api.NPL_MESSAGE_ALERT_MESSAGE_NOTIFY>(strMsg);

                // Empty Caption: plain box and return, mirroring the posted branch.
                if (npl_message_alert_message_notify2.Caption == "")
                {
                    FrmMessageBox.MsgBox(npl_message_alert_message_notify2.Message, null, "알림", MessageBoxButtons.OK);
                    return;
                }
                // Same direct cast as in the posted branch; in this branch an InvalidCastException
                // is caught and logged below.
                FrmWebView frmWebView2 = (FrmWebView)FormRegistry.GetForm(npl_message_alert_message_notify2.Caption);
                if (frmWebView2 == null)
                {
                    FrmMessageBox.MsgBox(npl_message_alert_message_notify2.Message, null, "알림", MessageBoxButtons.OK);
                    return;
                }
                // Reached only when a form with the given caption exists, which then owns the
                // message box.
                FrmMessageBox.MsgBox(npl_message_alert_message_notify2.Message, frmWebView2, "알림", MessageBoxButtons.OK);                
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Builds the deduction history for a member and shows it in the "차감내역" web popup, reusing
        /// an open popup through Reload. ResCode 10000 shows ResMsg and still continues; any other
        /// non-zero code stops after the message. Example: ResCode 10000 gives the message box and
        /// then the popup, while ResCode 5 gives only the message box.
        /// </summary>
        private void MsgDeductList(string strRecvMsg)
        {
            string strMsg = strRecvMsg;
            try
            {
                if (base.InvokeRequired)
                {
                    BeginInvoke(new System.Action(
                    delegate
                    {
                        var serializer = new JavaScriptSerializer();
                        var npl_message_deduct_list_recv = serializer.Deserialize<Win32Api.NPL_MESSAGE_DEDUCT_LIST_RECV>(strMsg);

                        if (npl_message_deduct_list_recv.ResCode != 0)
                        {
                            FrmMessageBox.MsgBox(npl_message_deduct_list_recv.ResMsg, null, "알림", MessageBoxButtons.OK);

                            // 10000 is the single non-zero code that continues past the message
                            // into the popup.
                            if (npl_message_deduct_list_recv.ResCode != 10000)
                                return;
                        }

                        // The received fields are copied into the web API's DeductInfoList shape
                        // so the popup gets JSON in that structure.
                        NplWebApi.DeductInfoList deductInfo = new NplWebApi.DeductInfoList();
                        deductInfo.CalcTime = npl_message_deduct_list_recv.CalcTime;
                        deductInfo.TotalDeductTime = npl_message_deduct_list_recv.TotalDeductTime;
                        // The null-conditional keeps a missing DeductList as null instead of
                        // throwing, and it serializes as null.
                        deductInfo.DeductList = npl_message_deduct_list_recv.DeductList?.Select(x => new NplWebApi.DeductInfo
                                                                       {
                                                                            CashAmount = x.CashAmount,
                                                                            RegDate = x.RegDate,
                                                                            RemainAmount = x.RemainAmount
                                                                       }).ToList();

                        // Serialized with System.Text.Json, unlike the JavaScriptSerializer used
                        // for the incoming message.
                        string deductInfoJson = System.Text.Json.JsonSerializer.Serialize(deductInfo);

                        int PCNo = npl_message_deduct_list_recv.PcNo;
                        string PopupName = "차감내역";
                        // The URL is the popup's base URL followed by PC number, grade, member
                        // number and name; each parenthesized part of the name is removed and the
                        // result trimmed, so "Abc (12)" becomes "Abc". A null MemName makes
                        // Regex.Replace throw.
                        string url = GetPopupURL(PopupName) + $"{PCNo}/{npl_message_deduct_list_recv.GradeNo}/{npl_message_deduct_list_recv.MemNo}/{Regex.Replace(npl_message_deduct_list_recv.MemName, @"\([^)]*\)", "").Trim()}";

                        // The popup is looked up by the same name used to open it, which decides
                        // whether it is opened or reloaded.
                        FrmWebViewPopup PopupForm = (FrmWebViewPopup)FormRegistry.GetForm($"차감내역");
                        if (PopupForm == null)
                        {
                            // No open popup: a new one is opened with the URL and the JSON
                            // payload.
                            OpenPopup(PopupName, url, deductInfoJson);
                        }
                        else
                        {
                            // An open popup is reloaded in place with the new URL and payload
                            // instead of opening a second one.
                            PopupForm.Reload(url, deductInfoJson);
                        }
                    }
                    ));
                    return;
                }
                var serializer2 = new JavaScriptSerializer();
                var npl_message_deduct_list_recv2 = serializer2.Deserialize<Win32Api.NPL_MESSAGE_DEDUCT_LIST_RECV>(strMsg);

                // Same ResCode rule as the posted branch: 10000 continues after the message, other
                // non-zero codes return.
                if (npl_message_deduct_list_recv2.ResCode != 0)
                {
                    FrmMessageBox.MsgBox(npl_message_deduct_list_recv2.ResMsg, null, "알림", MessageBoxButtons.OK);

                    if (npl_message_deduct_list_recv2.ResCode != 10000)
                        return;
                }

                // The direct branch builds the same DeductInfoList as the posted one.
                NplWebApi.DeductInfoList deductInfo2 = new NplWebApi.DeductInfoList();
                deductInfo2.CalcTime = npl_message_deduct_list_recv2.CalcTime;
                deductInfo2.TotalDeductTime = npl_message_deduct_list_recv2.TotalDeductTime;
                deductInfo2.DeductList = npl_message_deduct_list_recv2.DeductList?.Select(x => new NplWebApi.DeductInfo
                {
                    CashAmount = x.CashAmount,
                    RegDate = x.RegDate,
                    RemainAmount = x.RemainAmount
                }).ToList();

                string deductInfoJson2 = System.Text.Json.JsonSerializer.Serialize(deductInfo2);
                int PCNo2 = npl_message_deduct_list_recv2.PcNo;

                string PopupName2 = "차감내역";
                // Same URL construction as the posted branch, with parenthesized parts of the name
                // removed.
                string url2 = GetPopupURL(PopupName2) + $"{PCNo2}/{npl_message_deduct_list_recv2.GradeNo}/{npl_message_deduct_list_recv2.MemNo}/{Regex.Replace(npl_message_deduct_list_recv2.MemName, @"\([^)]*\)", "").Trim()}";

                // Reuses an open popup if there is one, otherwise opens it, as in the posted
                // branch.
                FrmWebViewPopup PopupForm2 = (FrmWebViewPopup)FormRegistry.GetForm($"차감내역");
                if (PopupForm2 == null)
                {
                    OpenPopup(PopupName2, url2, deductInfoJson2);
                }
                else
                {
                    PopupForm2.Reload(url2, deductInfoJson2);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex);
            }
        }
    }
}
