/*
 * Handles server replies and notifications inside the main form: goods and stock settings, waiting
 * members, payment cancellation, kitchen orders, quick menus, shop PC usage and a pay approval
 * flow. Each On handler re-queues itself onto the UI thread with BeginInvoke, deserializes the
 * JSON string with JavaScriptSerializer, and hands the data to whichever open form FormRegistry
 * returns for a given name; most of them first show ResMsg in a popup and stop when ResCode is
 * nonzero. Payment cancel and goods sale are two-round exchanges. The first reply drives local
 * card or pay-gateway work using the request kept in paymentCancelSendInfo or goodsSaleSendInfo,
 * which is then resent with its type field advanced. The second reply refreshes views or queues
 * kitchen print data. Exceptions in every handler are logged and swallowed.
 */
using App.Services;
using BRALADOR.Class;
using static BRALADOR.Class.NplWebApi;
using BRALADOR.Core;
using BRALADOR.CustomControl;
using NPL.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using static BRALADOR.Core.Win32Api;

namespace BRALADOR
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Binds the native export CAT_Print under the managed name CAT_Print4 with the cdecl
        /// convention, so the caller clears the stack; the byte array is passed as a buffer whose
        /// length the caller gives separately in dataLength.
        /// </summary>
        [DllImport("KisCatDll.dll", EntryPoint = "CAT_Print", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CAT_Print4(int param1, int param2, byte[] data, int dataLength);

        /// <summary>
        /// Answers a stock-setting save: on success it closes the form registered as "재고 설정" and
        /// passes StorageStockUse to the active "상품" web form.
        /// </summary>
        private void OnGoodsStockSettingSave(string strRecvMsg)
        {
            try
            {
                // BeginInvoke returns at once and runs the same method later on the UI thread,
                // where InvokeRequired is false, so the body below always executes on the thread
                // that owns the forms.
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsStockSettingSave(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_STOCK_SETTING_INFO_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_STOCK_SETTING_INFO_RECV>(strRecvMsg);

                // The form is looked up before the ResCode check so it can own the error popup;
                // when no "상품" form is open, an error reply is dropped without any message.
                var ActiveWebForm = FormRegistry.GetActiveFormByName("상품") as FrmWebView;
                if (recvMsg.ResCode != 0)
                {
                    if (ActiveWebForm != null)
                        BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, ActiveWebForm, "알림", MessageBoxButtons.OK);

                    return;
                }

                // Closing the setting form happens only on success, so a failed save leaves it
                // open for the user to retry.
                FormRegistry.CloseFormByName("재고 설정");

                if (ActiveWebForm != null)
                {
                    ActiveWebForm.ok(recvMsg.StorageStockUse);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Loads stock settings into the active "상품" web form through its four-argument ok
        /// overload; unlike the save handler, errors are shown with no owner window even when that
        /// form is missing.
        /// </summary>
        private void OnGoodsStockSettingInfo(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsStockSettingInfo(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_STOCK_SETTING_INFO_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_STOCK_SETTING_INFO_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    var ActiveWebForm = FormRegistry.GetActiveFormByName("상품") as FrmWebView;
                    if (ActiveWebForm != null)
                    {
                        ActiveWebForm.ok(recvMsg.StorageStockUse, recvMsg.InboundStockType, recvMsg.ReturnLossCancelStockType, recvMsg.IsGoodsMinusStock);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Reacts to an add-waiting-member reply by switching tabs rather than showing data.
        /// </summary>
        private void OnAddWaitMember(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnAddWaitMember(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_ADD_WAITMEMBER_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_ADD_WAITMEMBER_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    // Code 59 is handled without a popup: when the reply names a PC number above
                    // zero, the overview tab is selected and that PC's panel is focused; with PcNo
                    // of zero or less nothing visible happens.
                    if (recvMsg.ResCode == 59)
                    {
                        if (recvMsg.PcNo > 0)
                        {
                            OnTabLabelClick(overviewTab, null);
                            mainTableView2.ApplyPanelIndex(recvMsg.PcNo);
                        }
                    }
                    else
                    {
                        BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    // Success moves the user to the tab behind addWaitMemberLabel by simulating a
                    // click on that label.
                    OnTabLabelClick(addWaitMemberLabel, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Forwards saved stock rows and failed goods to the active "상品" web form.
        /// </summary>
        private void OnGoodsStockSave(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsStockSave(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_STOCK_SAVE_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_STOCK_SAVE_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    // The form is updated only when at least one list has entries; two empty lists
                    // produce no call and no message.
                    if (recvMsg.GoodsStockList.Count > 0 || recvMsg.FailGoodsList.Count > 0)
                    {
                        var ActiveWebForm = FormRegistry.GetActiveFormByName("상품") as FrmWebView;
                        if (ActiveWebForm != null)
                        {
                            ActiveWebForm.ok(recvMsg.StorageStockUse, recvMsg.GoodsStockList, recvMsg.FailGoodsList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Passes stock-management flags and the stock list to the active "상品" web form through its
        /// four-argument ok overload.
        /// </summary>
        private void OnGoodsStockMgr(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsStockMgr(strRecvMsg)));
                    return;
                }
                
                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_STOCK_MGR_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_STOCK_MGR_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    var ActiveWebForm = FormRegistry.GetActiveFormByName("상품") as FrmWebView;
                    if (ActiveWebForm != null)
                    {
                        ActiveWebForm.ok(recvMsg.StorageStockUse, recvMsg.InventoryManagement, recvMsg.InventoryCountNotDisplay, recvMsg.GoodsStockList);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Drives the two rounds of a payment cancel. A reply with CancelType 0 means the local
        /// payment device or gateway must be reversed first, using the request saved in
        /// paymentCancelSendInfo; after that the same request is resent with CancelType 1. Any
        /// other CancelType is the final answer and only refreshes the view named by ViewType.
        /// </summary>
        private void OnPaymentCancel(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnPaymentCancel(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_PAYMENT_CANCEL_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_PAYMENT_CANCEL_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    if (recvMsg.CancelType == 0)
                    {
                        // Card payments go through the approval dialog only while Status is
                        // NonPayment or PartialPayment; other statuses skip straight to the
                        // resend.
                        if (paymentCancelSendInfo.PaymentType == (int)PaymentType.Card)
                        {
                            if (paymentCancelSendInfo.Status == (int)ApprovalStatus.NonPayment || paymentCancelSendInfo.Status == (int)ApprovalStatus.PartialPayment)
                            {
                                // Every cancel branch here passes 2 as the first dialog argument,
                                // while the sale path below passes 1.
                                BRALADOR.Popup.FrmCardApproval objCardApproval = new BRALADOR.Popup.FrmCardApproval(2, paymentCancelSendInfo.Amount, paymentCancelSendInfo.ApplNo, paymentCancelSendInfo.ApplDate);

                                // Cancelling the dialog returns before the resend, so the server
                                // never receives CancelType 1 for this request.
                                if (objCardApproval.ShowDialog(this) != DialogResult.OK)
                                {
                                    return;
                                }

                                
                            }
                        }
                        else if(paymentCancelSendInfo.PaymentType == (int)PaymentType.Mix)
                        {
                            // For a mixed payment only the first card entry is reversed, for that
                            // entry's own amount; the break stops the scan after one successful
                            // dialog. A mix with no card entry goes straight to the resend.
                            foreach(var MixPaymentInfo in paymentCancelSendInfo.MixPaymentList)
                            {
                                if(MixPaymentInfo.PaymentType == (int)PaymentType.Card)
                                {
                                    BRALADOR.Popup.FrmCardApproval objCardApproval = new BRALADOR.Popup.FrmCardApproval(2, MixPaymentInfo.Amount, paymentCancelSendInfo.ApplNo, paymentCancelSendInfo.ApplDate);

                                    if (objCardApproval.ShowDialog(this) != DialogResult.OK)
                                    {
                                        return;
                                    }

                                    break;
                                }
                            }

                        }
                        else if (paymentCancelSendInfo.PaymentType == (int)PaymentType.KakaoPay)
                        {
                            // The value only sets the StringBuilder's initial capacity to 2048
                            // characters, which the gateway call fills with its reply text.
                            int TIMEOUT_VALUE = 2 * 1024;
                            StringBuilder pReceive = new StringBuilder("", TIMEOUT_VALUE);
                            // A nonzero return means the call itself failed, so the reply buffer
                            // is not parsed.
                            int Ret = KakaoPayGateway.KakaoPayPaymentCancel(recvMsg.TerminalNo, recvMsg.Amount, recvMsg.Barcode, recvMsg.ApplNo, recvMsg.ApplDate, recvMsg.PayType, pReceive);
                            if (Ret != 0)
                            {
                                string strMsg = "카카오페이 네트워크 실패 : " + Ret.ToString();
                                BRALADOR.Popup.FrmMessageBox.MsgBox(strMsg, null, "알림", MessageBoxButtons.OK);
                                Logger.Write($"PrintDataInsert Exception : {strMsg}", LogLevel.Error, "D:\\MyProject\\New_NPL\\NPL\\NPL\\FrmMain.cs", "MsgPaymentCancel", 3946, false);
                                return;
                            }

                            // The gateway reply is parsed into a structure and only the result
                            // code "0000" lets the cancel continue; any other code is shown with
                            // its message and aborts the resend.
                            KakaoPayGateway.APPROVAL_CANCEL_RES kakaoMainRes = KakaoPayGateway.StringToStructCancel(pReceive.ToString());
                            string sCode = kakaoMainRes.sResCode;
                            if (sCode != "0000")
                            {
                                string strMsg = "카카오페이 승인취소 실패 : \n\n" + kakaoMainRes.sResMsg + sCode;
                                BRALADOR.Popup.FrmMessageBox.MsgBox(strMsg, null, "알림", MessageBoxButtons.OK);
                                Logger.Write($"PrintDataInsert Exception : {strMsg}", LogLevel.Error, "D:\\MyProject\\New_NPL\\NPL\\NPL\\FrmMain.cs", "MsgPaymentCancel", 3957, false);
                                return;
                            }

                        }
                        else if (paymentCancelSendInfo.PaymentType == (int)PaymentType.RenlarenPay || paymentCancelSendInfo.PaymentType == (int)PaymentType.SamsungPay)
                        {
                            // Builds a 12-character order number from six date digits (yyMMdd),
                            // one random digit 0–9, two second digits and three millisecond
                            // digits. For example, random digit 4 at second 07 and millisecond 123
                            // gives the date part followed by "407123".
                            string outData = "";
                            string orderNo = "";
                            orderNo = "";
                            DateTime orderIDXdt = DateTime.Now;
                            string orderIDXstr1 = orderIDXdt.ToString("yyMMdd");
                            Random random = new Random();
                            int intNumber = random.Next(0, 10);
                            string orderIDXstr2 = orderIDXdt.ToString("ssfff");
                            string orderIDXstr3 = intNumber.ToString() + orderIDXstr2;

                            orderNo = orderIDXstr1 + orderIDXstr3;

                            // The cancel amount defaults to the reply's amount; for SamsungPay it
                            // becomes the amount of the first RenlarenPay entry in the mix list,
                            // if one exists.
                            int cancelAmount = recvMsg.Amount;
                            
                            if(paymentCancelSendInfo.PaymentType == (int)PaymentType.SamsungPay)
                            {
                                foreach (var MixPaymentInfo in paymentCancelSendInfo.MixPaymentList)
                                {
                                    if (MixPaymentInfo.PaymentType == (int)PaymentType.RenlarenPay)
                                    {
                                        cancelAmount = MixPaymentInfo.Amount;
                                        break;
                                    }
                                }
                            }

                            // Substring(2, 6) skips the first two characters of ApplDate and keeps
                            // the next six, so ApplDate needs at least eight characters or the
                            // outer catch logs the exception.
                            if (RenlarenPayGateway.SendRenlarenPayCancelData(orderNo, recvMsg.TerminalNo, recvMsg.Barcode, recvMsg.ApplNo, recvMsg.ApplDate.Substring(2, 6), cancelAmount, ref outData))
                            {
                                // The reply is split on the ASCII file-separator character; field
                                // 2 must equal "00", and on failure fields 12 and 13 are added to
                                // the message.
                                string[] vomData = outData.Split('\u001C');
                                if (!(vomData[2] == "00"))
                                {
                                    BRALADOR.Popup.FrmMessageBox.MsgBox("네이버페이 결제취소가 실패 하였습니다." + "\n\n" + vomData[12] + "\n" + vomData[13], null, "알림", MessageBoxButtons.OK);
                                    return;
                                }
                            }
                            else
                            {
                                // When the send itself fails, outData holds the error text, which
                                // is shown and logged before aborting.
                                BRALADOR.Popup.FrmMessageBox.MsgBox(outData, null, "알림", MessageBoxButtons.OK);
                                Logger.Write($"RenlarenPay Fail : {outData}", LogLevel.Error, "D:\\MyProject\\New_NPL\\NPL\\NPL\\FrmMain.cs", "MsgPaymentCancel", 4018, false);
                                return;
                            }
                        }
                        else if(paymentCancelSendInfo.PaymentType == (int)PaymentType.NicePayCoupon)
                        {
                            // With a NicePay reader, unpaid or partly paid orders are refused here
                            // and the user is told to cancel on the wireless terminal; the resend
                            // does not happen.
                            if (AppSettings.getInstance.CardReaderInfo.ReaderType == (int)CardReaderType.NicePay)
                            {
                                if (paymentCancelSendInfo.Status == (int)ApprovalStatus.NonPayment || paymentCancelSendInfo.Status == (int)ApprovalStatus.PartialPayment)
                                {
                                    BRALADOR.Popup.FrmMessageBox.MsgBox("해당 주문내역은 무선단말기에서\n취소해 주세요.", null, "알림", MessageBoxButtons.OK);
                                    return;
                                }
                            }

                            // Any status other than CompletePayment opens the approval dialog
                            // using the reply's amount and approval number, and the six characters
                            // of ApplDate after its first two.
                            if (paymentCancelSendInfo.Status != (int)ApprovalStatus.CompletePayment)
                            {
                                BRALADOR.Popup.FrmCardApproval objCardApproval = new BRALADOR.Popup.FrmCardApproval(2, recvMsg.Amount, recvMsg.ApplNo, recvMsg.ApplDate.Substring(2, 6));

                                if (objCardApproval.ShowDialog(this) != DialogResult.OK)
                                {
                                    return;
                                }
                            }
                        }

                        // Reached only when no branch above returned early, including for payment
                        // types not listed, which need no local reversal. Marking CancelType 1
                        // turns the resent request into the second round.
                        paymentCancelSendInfo.CancelType = 1;
                        SendNplServer_MSG_NPL_PAYMENT_CANCEL(paymentCancelSendInfo.ViewType, paymentCancelSendInfo.CancelType, paymentCancelSendInfo.OID, paymentCancelSendInfo.PaymentType, paymentCancelSendInfo.MixPaymentList,
                                          paymentCancelSendInfo.Amount, paymentCancelSendInfo.CancelReason, paymentCancelSendInfo.ApplNo, paymentCancelSendInfo.ApplDate, paymentCancelSendInfo.Status);
                        return;
                    }

                    // Final-round refresh: the POS view reloads the order directly, while the
                    // other view types update the "결제" form, or the "회원" form falling back to the
                    // "회원정보" popup.
                    if(recvMsg.ViewType == (int)GoodsViewType.Pos)
                    {
                        ShowOrderInfo(recvMsg.OID);
                    }
                    else if(recvMsg.ViewType == (int)GoodsViewType.WebForm)
                    {
                        var ActiveWebForm = FormRegistry.GetActiveFormByName("결제") as FrmWebView;
                        if (ActiveWebForm != null)
                        {
                            ActiveWebForm.ok(recvMsg.OID);
                        }
                    }
                    else if (recvMsg.ViewType == (int)GoodsViewType.FanManage)
                    {
                        var ActiveWebForm = FormRegistry.GetActiveFormByName("회원") as FrmWebView;
                        if (ActiveWebForm != null)
                        {
                            ActiveWebForm.ok(recvMsg.OID);
                        }
                        else
                        {
                            var ActivePopupForm = FormRegistry.GetActiveFormByName("회원정보") as FrmWebViewPopup;
                            if (ActivePopupForm != null)
                            {
                                ActivePopupForm.UpdateOrderList(recvMsg.OID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// On success shows the order text for the returned OID; errors only produce the popup.
        /// </summary>
        private void OnGoodsOrderListSale(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsOrderListSale(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_ORDER_LIST_SALE_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_ORDER_LIST_SALE_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    ShowOrderText(recvMsg.OID);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Handles a pushed order notification: it may queue a kitchen receipt, then shows the
        /// notification.
        /// </summary>
        private void OnGoodsOrderInfo(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsOrderInfo(strRecvMsg)));
                    return;
                }
                
                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_ORDER_NOTIFY recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_ORDER_NOTIFY>(strRecvMsg);

                // Orders for a PC that IsGoodsAllowed rejects are dropped entirely, with no print
                // and no notification.
                if (!IsGoodsAllowed(recvMsg.PcNo))
                {
                    return;
                }

                string strPrintData = "";
                
                if(recvMsg.ManlessTime == 0) //무인매장인 경우 주문서 출력 안함.
                {
                    // A cooked order is printed under the order-complete status, so the printer
                    // setting for completed orders decides instead of the server's Status value.
                    int orderStatus = recvMsg.Status;
                    if(recvMsg.CookState == pCOOK_COMPLETE)
                    {
                        orderStatus = pORDER_COMPLETE;
                    }
                    // Orders with a kiosk number above zero use the client printer setting and all
                    // others the server printer setting; IsUsePrinter also weighs the status and
                    // whether this is an update.
                    if (AppSettings.getInstance.IsUsePrinter(recvMsg.KioskNo > 0 ? (int)PRINTER_KIND.CLIENT_PRINTER : (int)PRINTER_KIND.SERVER_PRINTER, orderStatus, recvMsg.OrderUpdate))
                    {
                        strPrintData = GetKitchenReceiptPrintData(recvMsg, this);
                    }
                }

                // An empty string means printing was skipped, so nothing is queued.
                if(strPrintData != "")
                        PrintDataInsertQueue(strPrintData, 0);

                // Runs for every allowed order, including those from unmanned stores that were not
                // printed.
                ShowOrderNotify(recvMsg);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Replaces the quick-menu list kept in AppSettings with the pushed one and rebuilds the
        /// buttons that show it.
        /// </summary>
        private void OnQuickMenuInfo(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnQuickMenuInfo(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_QUICK_MENU_NOTIFY recvMsg = jsonParse.Deserialize<NPL_MESSAGE_QUICK_MENU_NOTIFY>(strRecvMsg);
                AppSettings.getInstance.QuickMenuList = recvMsg.QuickMenuList;

                RefreshDynamicButtons();
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Removal runs before addition, so the buttons are rebuilt from the current
        /// AppSettings.QuickMenuList.
        /// </summary>
        private void RefreshDynamicButtons()
        {
            RemoveDynamicButtons();
            AddDynamicButtons();
        }

        /// <summary>
        /// hProxy identifies the proxy connection the message came through; ProxyHandleNames maps
        /// it to a terminal number, whose entry in proxyConnections holds the connection type and
        /// handle.
        /// </summary>
        private void OnShopPcUseInfo(string strRecvMsg, nint hProxy)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnShopPcUseInfo(strRecvMsg, hProxy)));
                    return;
                }

                // The dictionary lookup throws for a handle that is not mapped, for example one
                // already removed below, and the outer catch logs it.
                string TerminalNo = ProxyHandleNames[hProxy];
                if (proxyConnections[TerminalNo].Type != BRALADOR.Core.PPRX_LIB.PPRX_CONNECTION_TYPE_SERVER)
                {
                    //User가 Proxy Lib 에 접속했다가 다른 Kiosk 로 전환하는 경우 접속된 정보로 현재 실행중인 Window Update 한다.
                    //다른 Kiosk 로 Proxy Lib 가 재접속하므로 Broker 에서 해당 Handle Disconnect한다. 이후 요구 메시지는 들어오지 않아야 한다.
                    BRALADOR.Core.Win32Api.PPRXCloseBroker(hProxy);
                    // Setting the handle to -1 and removing the mapping run after the broker is
                    // closed, so the entry no longer points at a closed handle; the current
                    // message is still processed below.
                    proxyConnections[TerminalNo].Handle = new System.IntPtr(-1);
                    ProxyHandleNames.Remove(hProxy);
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_SHOP_PC_USE_INFO_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_SHOP_PC_USE_INFO_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    // Scans open forms by caption and updates only the first one captioned "로그인"
                    // or "더보기"; for "더보기" the update runs only if that form is a FrmWebView.
                    var activeForms = System.Windows.Forms.Application.OpenForms;
                    for (global::System.Int32 i = 0; i < activeForms.Count; i++)
                    {
                        Form activeForm = activeForms[i];
                        if (activeForms[i].Text == "로그인")
                        {
                            FrmLogin ActiveForm = activeForms[i] as FrmLogin;
                            ActiveForm.UpdateShopPcUse(TerminalNo, recvMsg.UseRate, recvMsg.UseCount, recvMsg.TotCount);
                            break;
                        }
                        else if(activeForms[i].Text == "더보기")
                        {
                            if (activeForm is FrmWebView activeForm1) activeForm1.ok((int)ENUM_PAYMENT.MORE_PAYMENT, TerminalNo, recvMsg.UseRate, recvMsg.UseCount, recvMsg.TotCount, recvMsg.TotalMoney, recvMsg.ReportBaseDay, recvMsg.ReportBaseTime);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Drives the two rounds of a goods sale. A PreSend reply runs card approval if needed and
        /// resends goodsSaleSendInfo as SendData. Any other Type is treated as the final sale: it
        /// closes the sale form and prints a kitchen receipt built from the locally kept request,
        /// not from the reply.
        /// </summary>
        private void OnGoodsSaleResult(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsSaleResult(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_SALE_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_SALE_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    if (recvMsg.Type == (int)CommunicateType.PreSend) // 사전전송
                    {
                        // With no card amount, the request is resent at once without the approval
                        // dialog.
                        if (goodsSaleSendInfo.CardMoney > 0)
                        {
                            BRALADOR.Popup.FrmCardApproval objCardApproval = new BRALADOR.Popup.FrmCardApproval(1, goodsSaleSendInfo.CardMoney, "", "");

                            // Cancelling the approval returns before the resend, so the sale stays
                            // at the pre-send stage on the server.
                            if (objCardApproval.ShowDialog() != DialogResult.OK)
                            {
                                return;
                            }

                            // The approval results are copied into the stored request so that the
                            // second send carries them.
                            goodsSaleSendInfo.ConfirmDate = objCardApproval.CardApprovalResp.ApplDate;
                            goodsSaleSendInfo.ConfirmNum = objCardApproval.CardApprovalResp.ApplNo;
                            goodsSaleSendInfo.TaxAmount = objCardApproval.CardApprovalResp.TaxAmount;
                            goodsSaleSendInfo.Installment = objCardApproval.CardApprovalResp.Installment;
                            goodsSaleSendInfo.CardCorp = objCardApproval.CardApprovalResp.CardCorp;
                            goodsSaleSendInfo.CardNo = objCardApproval.CardApprovalResp.CardNo;
                            goodsSaleSendInfo.ApplStoreNo = objCardApproval.CardApprovalResp.ApplStoreNo;
                        }

                        goodsSaleSendInfo.Type = (int)CommunicateType.SendData; // 실전송
                        SendGoodsSaleRecord(goodsSaleSendInfo);
                    }
                    else // 실전송
                    {
                        // The order notification is assembled locally in the same shape as a
                        // pushed order, so GetKitchenReceiptPrintData can be reused for it.
                        FormRegistry.CloseFormByName("상품판매");

                        //주방출력
                        NPL_MESSAGE_GOODS_ORDER_NOTIFY goi = new NPL_MESSAGE_GOODS_ORDER_NOTIFY();
                        //-- 상품 주방출력 필요 코드 --
                        goi.OrderIDX = recvMsg.OrderIDX;
                        goi.OrderUpdate = 0; // (0:신규,1:업데이트)
                        goi.ManlessTime = 0;
                        goi.PcNo = goodsSaleSendInfo.PcNo;
                        goi.MemNo = goodsSaleSendInfo.MemNo;
                        goi.GradeNo = goodsSaleSendInfo.GradeNo;
                        goi.MemName = goodsSaleSendInfo.MemName;
                        goi.CookState = 0;
                        goi.OrderType = 0;
                        goi.OrderRequest = "";
                        goi.MoneyToPay = goodsSaleSendInfo.MoneyToPay;
                        goi.ChangeMoney = goodsSaleSendInfo.ChangeMoney;
                        goi.TicketPayTime = goodsSaleSendInfo.TicketPayTime;
                        goi.TotalAmount = goodsSaleSendInfo.TotOrderMoney;
                        goi.RegDate = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
                        goi.Status = 1;
                        goi.PaymentType = goodsSaleSendInfo.PaymentType;
                        goi.KioskNo = 0;
                        goi.GoodsOrderList = new List<NPL_MESSAGE_GOODS_ORDER_INFO>();
                        //--------------------------
                        int lastOrderIdx = 0;
                        // Rows are grouped into items and options. A row becomes a new item only
                        // when its ParentGoodsNo is 0 and its OrderIdx differs from the previous
                        // item's; every other row is added as an option of the last item. For
                        // example, rows (OrderIdx 1, parent 0), (1, parent 5), (2, parent 0) give
                        // item 1 with one option and then item 2. Because lastOrderIdx starts at
                        // 0, the first row must open an item, otherwise Last() throws on the empty
                        // list and the outer catch logs it.
                        for (int i = 0; i < goodsSaleSendInfo.GoodsOrderList.Count; i++)
                        {
                            if (lastOrderIdx != goodsSaleSendInfo.GoodsOrderList[i].OrderIdx && goodsSaleSendInfo.GoodsOrderList[i].ParentGoodsNo == 0)
                            {
                                lastOrderIdx = goodsSaleSendInfo.GoodsOrderList[i].OrderIdx;

                                NPL_MESSAGE_GOODS_ORDER_INFO ResOrder = new NPL_MESSAGE_GOODS_ORDER_INFO();
                                ResOrder.GoodsName = goodsSaleSendInfo.GoodsOrderList[i].GoodsName;
                                ResOrder.GoodsMoney = goodsSaleSendInfo.GoodsOrderList[i].GoodsMoney;
                                ResOrder.GoodsCount = goodsSaleSendInfo.GoodsOrderList[i].GoodsCount;
                                ResOrder.IsPOSPrinter = goodsSaleSendInfo.GoodsOrderList[i].IsPOSPrinter;
                                ResOrder.GoodsOptionList = new List<NPL_MESSAGE_GOODS_ORDER_OPTION_INFO>();
                                goi.GoodsOrderList.Add(ResOrder);
                            }
                            else
                            {
                                NPL_MESSAGE_GOODS_ORDER_OPTION_INFO ResOption = new NPL_MESSAGE_GOODS_ORDER_OPTION_INFO();
                                ResOption.GoodsName = goodsSaleSendInfo.GoodsOrderList[i].GoodsName;
                                ResOption.GoodsMoney = goodsSaleSendInfo.GoodsOrderList[i].GoodsMoney;
                                ResOption.GoodsCount = goodsSaleSendInfo.GoodsOrderList[i].GoodsCount;
                                goi.GoodsOrderList.Last().GoodsOptionList.Add(ResOption);
                            }
                        }

                        string strPrintData = "";
                        // The fixed arguments 0, 1 and 0 ask IsUsePrinter about a new order with
                        // status 1, the same status set on the notification above.
                        if (AppSettings.getInstance.IsUsePrinter(0, 1, 0))
                        {
                            strPrintData = GetKitchenReceiptPrintData(goi, this);
                        }

                        if (strPrintData != "")
                            PrintDataInsertQueue(strPrintData, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Fills the open "상품판매" sale form with the option goods of the product given by GoodsNo.
        /// </summary>
        private void OnGoodsOptionList(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsOptionList(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_SALE_OPTION_LIST_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_SALE_OPTION_LIST_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    // An empty option list is reported to the user and leaves the sale form
                    // unchanged.
                    if (recvMsg.GoodsOptionList.Count == 0)
                    {
                        BRALADOR.Popup.FrmMessageBox.MsgBox("옵션 상품이 존재하지 않습니다.", null, "알림", MessageBoxButtons.OK);
                        return;
                    }

                    var activeForm = FormRegistry.GetActiveFormByName("상품판매") as BRALADOR.Popup.FrmGoodsSale;
                    if (activeForm != null)
                    {
                        activeForm.GoodsOptionListSetting(recvMsg.GoodsNo, recvMsg.GoodsOptionList);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Opens the goods sale dialog with everything the reply carries: categories, goods,
        /// balances, deduction info and an input barcode.
        /// </summary>
        private void OnGoodsListAll(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnGoodsListAll(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_GOODS_LIST_ALL_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_GOODS_LIST_ALL_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    BRALADOR.Popup.FrmGoodsSale objGoodsSale = new BRALADOR.Popup.FrmGoodsSale(this, recvMsg.PcNo, recvMsg.PaymentType, recvMsg.GoodsCountView, recvMsg.IsGoodsMinusStock, recvMsg.AvailableAmount, recvMsg.AvailableTime,
                                                recvMsg.TicketPayDeductTime, recvMsg.TicketPayDeductInfo, recvMsg.TotalTicketMoney, recvMsg.TotalTicketTime, recvMsg.GoodsCategoryList,
                                                recvMsg.GoodsList, recvMsg.InputBarcode);

                    // ShowDialog is modal, so this handler does not return until the sale dialog
                    // closes.
                    objGoodsSale.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Delivers a completed pay approval to the form whose caption the reply names; the form is
        /// used only if it implements AlvafenPayHandler.
        /// </summary>
        private void OnAlvafenPayApprovalComplete(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnAlvafenPayApprovalComplete(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_PICAPAY_APPROVAL_COMPLETE_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_PICAPAY_APPROVAL_COMPLETE_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    // The target form is chosen by recvMsg.Caption, so the reply decides which
                    // open window receives the amount, approval number and OID.
                    var activeForm = FormRegistry.GetActiveFormByName(recvMsg.Caption) as AlvafenPayHandler;
                    if (activeForm != null)
                    {
                        activeForm.MsgAlvafenPayApprovalComplete(recvMsg.Amount, recvMsg.ApplNo, recvMsg.OID);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Passes the approval number and barcode to the form named by the reply, then closes the
        /// "피카페이 승인" form.
        /// </summary>
        private void OnAlvafenPayApproval(string strRecvMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    // If not, invoke the method on the UI thread
                    BeginInvoke(new Action(() => OnAlvafenPayApproval(strRecvMsg)));
                    return;
                }

                JavaScriptSerializer jsonParse = new JavaScriptSerializer();
                NPL_MESSAGE_PICAPAY_APPROVAL_RECV recvMsg = jsonParse.Deserialize<NPL_MESSAGE_PICAPAY_APPROVAL_RECV>(strRecvMsg);

                if (recvMsg.ResCode != 0)
                {
                    BRALADOR.Popup.FrmMessageBox.MsgBox(recvMsg.ResMsg, null, "알림", MessageBoxButtons.OK);
                }
                else
                {
                    var activeForm = FormRegistry.GetActiveFormByName(recvMsg.Caption) as AlvafenPayHandler;
                    if (activeForm != null)
                    {
                        activeForm.MsgAlvafenPayApproval(recvMsg.ApplNo, recvMsg.Barcode);

                        // The approval form is closed only when a handler form was found;
                        // otherwise it stays open.
                        FormRegistry.CloseFormByName("피카페이 승인");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }
    }
}
