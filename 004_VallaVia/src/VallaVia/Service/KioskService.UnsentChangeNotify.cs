/*
 * Records kiosk cash and change-safe events and raises low-change and over-full alerts from the
 * resulting counts. KioskUnsentData replays a kiosk transaction: if a payment for the kiosk TID
 * already exists, it only adds the safe event. Otherwise it records the payment through
 * PaymentService and then the safe event, but only if the payment succeeded. KioskUnsentSafeLog
 * skips safe sequences already stored, builds running safe totals from the latest withdrawal plus
 * this event's counts, and inserts a KIOSK_SAFE_LOG row. It then writes change return or deposit
 * logs and, when CoinOutUse is not 2, runs the note lack and over checks; KioskChangeCashNotify
 * runs the coin variants only when CoinOutUse is 2. System log entries are gathered into lists and
 * handed back inside a ResultParameter.
 */
using Dapper;
using Newtonsoft.Json;
using VallaVia.Common;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class KioskService
    {

        #region KioskWithdrawalCashInOut
        /// <summary>
        /// 정산후 현금 입/출금
        /// </summary>
        public bool KioskWithdrawalCashInOut(int shopNo, int kioskNo, string kioskName, string regDate, string visitKey, string ticketKey, int totalBankMoney, string regAdmin)
        {
            // Used both to read the shop name for the report row and to write that report row.
            CommonService commonService = new CommonService();
            try
            {
                
                // This cash item name is both the key checked below and the Item stored on the
                // cash in/out row.
                string item = "선불기기 정산";

                // Creates the category 2 cash item on first use, so the cash in/out row below
                // always refers to an existing item; when the count is zero or less it is inserted
                // with regDate.
                if (GetCashItemCnt(shopNo, 2, item) <= 0)
                {
                    SetCashItemInsert(shopNo, 2, item, regDate);
                }

                // The settled amount is stored with its sign flipped, e.g. totalBankMoney 50000
                // gives Money -50000 and a detail with -50000 passed through AddComma.
                string detail = kioskName + string.Format(" [{0}원] 정산", HelperCommon.AddComma(totalBankMoney * -1));
                // The report detail carries only the kiosk name; the amount lives in the numeric
                // fields.
                string reportDetail = kioskName + " 정산";
                
                //현금 출납
                CashInOut cashInOut = new CashInOut()
                {
                    ShopNo = shopNo,
                    Cate = 2,
                    Item = item,
                    Money = totalBankMoney * -1,
                    Detail = detail,
                    InOutDate = regDate,
                    RegAdmin = regAdmin,
                    RegDate = regDate,
                    VisitKey = visitKey,
                    TicketKey= ticketKey,
                    KioskNo = kioskNo
                };

                // The cash row and the report row below share regDate, visitKey, ticketKey and
                // kioskNo, which is what ties the two records of one settlement together.
                SetCashInOutInsert(cashInOut);

                //매출내역
                ReportPaymentInfo paymentInfo = new ReportPaymentInfo();
                // Only the cash field is set, so the serialized PaymentInfo describes a cash-only
                // movement of the negated amount.
                paymentInfo.Cash = totalBankMoney * -1;

                // Every amount field repeats the same negated value, so totals, amount and cash
                // agree on the report row.
                ReportLog reportLog = new ReportLog()
                {
                    ShopNo = shopNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    Cate = int.Parse("10506"),
                    PayType = 0,
                    StartTime = regDate,
                    EndTime = regDate,
                    TotalAmount = totalBankMoney * -1,
                    Amount = totalBankMoney * -1,
                    Cash = totalBankMoney * -1,
                    SalesShopName = commonService.GetShopName(shopNo),
                    Detail = reportDetail,
                    RegDate = regDate,
                    PaymentType = 0,
                    PaymentInfo = HelperCommon.ToPaymentString(paymentInfo),
                    KioskNo = kioskNo,
                    RegAdmin = regAdmin
                        
                };

                // Written after the cash row; a failure here still leaves the cash row and cash
                // item already inserted.
                commonService.SetReportLog(reportLog);

                // True only when every step above finished without an exception.
                return true;
            }
            catch
            {
                // Any exception from any step is turned into false, so the caller cannot tell
                // which step failed.
                return false;
            }
        }
            
        #endregion

        #region KioskUnsentData
        /// <summary>
        /// 키오스크 미전송 내역
        /// </summary>
        public ResultParameter KioskUnsentData(int shopNo, ReceiveKioskUnsentData receiveData)
        {

            // Filled with ResponseData on both paths; SystemLog and SafeMoeny are added only on
            // success.
            ResultParameter resultParameter = new ResultParameter();
            // Echoes kiosk number and TID so the kiosk can match the reply to the transaction it
            // resent.
            ResultKioskTid responseData = new ResultKioskTid();
            // Collects system log entries from payment, safe log and alert checks in the order
            // they ran.
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();
            PaymentService paymentService = new PaymentService();

            int kioskNo = receiveData.KioskNo;
            string kioskTid = receiveData.KioskTid;
            // This admin is passed as the registering admin for both the payment and the safe log
            // rows.
            string mainCounterAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            // Missing sections are replaced by default-constructed objects, so later reads such as
            // safe.Cate do not hit a null reference.
            ReceiveKioskUnsentOrder order = receiveData.Order ?? new ReceiveKioskUnsentOrder();
            ReceiveKioskUnsentSafe safe = receiveData.Safe ?? new ReceiveKioskUnsentSafe();
            ReceiveKioskUnsentError error = receiveData.Error ?? new ReceiveKioskUnsentError();

            try
            {
                // One timestamp is shared by every row written during this call, so payment, safe
                // log and alerts line up.
                string regDate = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
                // Stays true on the already-paid path, where no payment is attempted.
                bool isSuccess = true;
                // Overwritten by the payment service's message when a payment is recorded.
                string resultMsg = "성공";

                // Kiosk info and change settings are read once and handed to every helper below.
                var kioskInfo = commonService.GetKioskInfo(shopNo, kioskNo);
                // CoinOutUse from these settings later picks the note or coin accounting path.
                var kioskChangeSet = commonService.GetKioskChangeSet(shopNo, kioskNo);

                //01. 결제 처리
                var paymentInfo = paymentService.GetKioskPaymentInfo(shopNo, kioskNo, kioskTid);
                // A non-empty VisitKey means a payment for this TID was already stored, so only a
                // missing safe log is added and the payment is not recorded twice.
                if(paymentInfo.VisitKey != "")
                {
                    //결제내역이 있으면 금고로그를 체크해서 금고로그에 내역이 없는 경우 들어가야 하는 금고로그 처리
                    if (safe.Cate > 0)
                    {
                        // Receives the entries KioskUnsentSafeLog produced; the list is empty when
                        // that safe sequence already exists.
                        List<ResultSystemLog> safeLogSystemLogList;
                        // Safe.Cate above 0 is the only condition here; the method itself checks
                        // for a duplicate safe sequence.
                        KioskUnsentSafeLog(shopNo, kioskNo, kioskTid, regDate, mainCounterAdmin, kioskInfo, kioskChangeSet, safe, out safeLogSystemLogList);
                    
                        // Only non-empty lists are merged, keeping the response order payment,
                        // safe, alerts.
                        if (safeLogSystemLogList.Count > 0)
                        {
                            // Appends safe log entries after any already collected.
                            systemLogList.AddRange(safeLogSystemLogList);
                        }
                    }
                }
                else
                {
                    //결제 내역
                    List<ResultSystemLog> paymentSystemLogList;
                    // Records the payment for this TID and returns its own success flag and
                    // message, which become the response values.
                    isSuccess = paymentService.KioskUnsentPayment(shopNo, kioskNo, kioskTid, regDate, mainCounterAdmin, kioskInfo, order, out paymentSystemLogList, out resultMsg);
                    // Payment log entries are kept only when the payment succeeded.
                    if (isSuccess)
                    {
                        // An empty list adds nothing to the response.
                        if (paymentSystemLogList.Count > 0)
                        {
                            // Payment entries go first, before any safe log entries.
                            systemLogList.AddRange(paymentSystemLogList);
                        }
                    }
                    // A safe event is logged only after a successful payment, so a failed payment
                    // leaves the safe untouched.
                    if (isSuccess && safe.Cate > 0)
                    {
                        // Filled by KioskUnsentSafeLog with the change return or deposit entry and
                        // any lack or over alerts.
                        List<ResultSystemLog> safeLogSystemLogList;
                        // Uses the same regDate as the payment so both rows carry one time.
                        KioskUnsentSafeLog(shopNo, kioskNo, kioskTid, regDate, mainCounterAdmin, kioskInfo, kioskChangeSet, safe, out safeLogSystemLogList);

                        // Empty when the safe sequence was already stored.
                        if (safeLogSystemLogList.Count > 0)
                        {
                            // Appended after the payment entries.
                            systemLogList.AddRange(safeLogSystemLogList);
                        }
                    }
                }                
                // Echoes the request so the kiosk can match this reply to its resent transaction.
                responseData.KioskNo = kioskNo;
                responseData.KioskTid = kioskTid;
                // Result code 0 means success and 1 means the payment service reported failure;
                // 800 is used only for exceptions.
                responseData.ResultCode = isSuccess ? 0 : 1;
                // Message is the payment service's text, or the default success text when no
                // payment was attempted.
                responseData.ResultMsg = resultMsg;
                

                // Added only after all writes finished, so the response reflects every row above.
                resultParameter.AddProperty("ResponseData", responseData);
                // Carries every log entry produced during the call, possibly empty.
                resultParameter.AddProperty("SystemLog", systemLogList);

                // Safe totals are read after all inserts, so they include the event just recorded.
                MainService mainService = new MainService();
                // Current safe money for the whole shop, returned with the response.
                ResultMainMoney mainMoeny = mainService.GetSafeMoeny(shopNo);
                // The property name is spelled as in the call above and is returned under that
                // exact key.
                resultParameter.AddProperty("SafeMoeny", mainMoeny);
            }
            catch
            {
                // Any exception, including one rethrown by KioskUnsentSafeLog, ends up here.
                responseData.KioskNo = kioskNo;
                responseData.KioskTid = kioskTid;
                // Code 800 marks an exception, as opposed to 1 for a payment failure.
                responseData.ResultCode = 800;
                // Asks the kiosk to retry; a retry of an already-paid TID goes through the
                // safe-log-only path.
                responseData.ResultMsg = "적용중 오류가 발생되었습니다. 다시 시도해 주십시오.";

                // Only ResponseData is returned here; SystemLog and SafeMoeny are left out.
                resultParameter.AddProperty("ResponseData", responseData);
            }
            
            // Always returns a result; exceptions are never passed on to the caller.
            return resultParameter; 
        }


        /// <summary>
        /// 키오스크 미전송 내역 - 금고로그(KIOSK_SAFE_LOG)
        /// </summary>
        public void KioskUnsentSafeLog(int shopNo, int kioskNo, string kioskTid, string regDate, string regAdmin, KioskInfo kioskInfo, KioskChangeSet kioskChangeSet, ReceiveKioskUnsentSafe safeInfo, out List<ResultSystemLog> systemLogList)
        {
            // Used only for the change return and change deposit log entries.
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            // Assigned first so the out list exists even on the early duplicate return or an
            // exception.
            systemLogList = new List<ResultSystemLog>();

            try
            {
                // Holds the connection used for both the duplicate check and the insert.
                DbConnection dbConnection = new DbConnection();
                // Resolves the SQL text for the check and the insert by key.
                QueryManager queryManager = new QueryManager();

                //이미 있는지 체크
                string query;
                // The duplicate check is keyed on shop, kiosk, TID and the kiosk's safe sequence
                // number.
                var parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("KioskNo", kioskNo);
                parameters.Add("KioskTid", kioskTid);
                // The same sequence number is stored as SafeSeqNo on the inserted row.
                parameters.Add("SafeSeqNo", safeInfo.Seq);

                // When no query text is returned, the check is skipped and the insert goes ahead.
                query = queryManager.GetQuery(KioskSql.SelectKioskSafeLogCheck, null, null);
                if (query != null)
                {
                    // Any row found means this safe event is already recorded.
                    var data = dbConnection.Query<Object>(query, parameters);
                    // Count above zero means at least one matching stored row.
                    if(data.Count() > 0)
                    {
                        // Returns with an empty log list, so a resent event adds no row and no
                        // alerts.
                        return;
                    }
                }

                //최종 정산 데이터(마지막 금고 로그 대신)
                KioskWithdrawInfo latestKioskWithdrawInfo = GetLatestKioskWithdrawInfo(shopNo, kioskNo);
                
                // Running totals since the latest withdrawal, filled by reference and then
                // increased by this event.
                int totalDepositSafe = 0;
                int totalPaperSafe = 0;
                // Coin total; what it counts differs between the two branches below.
                int totalCoinSafe = 0;

                // Only the CoinOutUse 2 branch fills these; on the other path they are stored as
                // 0.
                int totalPaperSafe_Coin = 0;
                // Inserted coin value only, built in the CoinOutUse 2 branch.
                int totalCoinSafe_Coin = 0;

                //투입 + 방출
                if(kioskChangeSet.CoinOutUse != 2)
                {                    
                    // Loads totals since the latest withdrawal before this event is added on top.
                    GetTotalKioskSafeMoney(shopNo, kioskNo, regDate, latestKioskWithdrawInfo, ref totalDepositSafe, ref totalPaperSafe, ref totalCoinSafe);
                    
                    // Inserted notes go to the deposit safe, e.g. 2 thousand notes and 1
                    // fifty-thousand note add 52000.
                    totalDepositSafe += (safeInfo.In1000Cnt * 1000) + (safeInfo.In5000Cnt * 5000) + (safeInfo.In10000Cnt * 10000) + (safeInfo.In50000Cnt * 50000);
                    // Notes paid out as change raise the paper safe total, e.g. 3 five-thousand
                    // notes add 15000.
                    totalPaperSafe += (safeInfo.Out1000Cnt * 1000) + (safeInfo.Out5000Cnt * 5000) + (safeInfo.Out10000Cnt * 10000);
                    // In this mode both inserted and paid-out coins count toward the coin safe,
                    // e.g. 3 inserted 100s and 1 paid-out 500 add 800.
                    totalCoinSafe += (safeInfo.In100Cnt * 100) + (safeInfo.Out100Cnt * 100) + (safeInfo.In500Cnt * 500) + (safeInfo.Out500Cnt * 500);
                }
                else
                {
                    // The coin variant also fills the two _Coin totals and uses the change
                    // settings.
                    GetTotalKioskSafeMoney_Coin(shopNo, kioskNo, regDate, latestKioskWithdrawInfo, kioskChangeSet, ref totalDepositSafe, ref totalPaperSafe, ref totalCoinSafe, ref totalPaperSafe_Coin, ref totalCoinSafe_Coin);
                    
                    // Here inserted coins join inserted notes in the deposit safe, e.g. 1
                    // ten-thousand note and 4 100s add 10400.
                    totalDepositSafe += (safeInfo.In1000Cnt * 1000) + (safeInfo.In5000Cnt * 5000) + (safeInfo.In10000Cnt * 10000) + (safeInfo.In50000Cnt * 50000) + (safeInfo.In100Cnt * 100) + (safeInfo.In500Cnt * 500);
                    // Paid-out notes are counted the same way as in the other branch.
                    totalPaperSafe += (safeInfo.Out1000Cnt * 1000) + (safeInfo.Out5000Cnt * 5000) + (safeInfo.Out10000Cnt * 10000);
                    // Only paid-out 100 coins go to the coin safe in this mode; paid-out 500s are
                    // not added.
                    totalCoinSafe += (safeInfo.Out100Cnt * 100);

                    // Inserted note value again, kept apart from the deposit total.
                    totalPaperSafe_Coin += (safeInfo.In1000Cnt * 1000) + (safeInfo.In5000Cnt * 5000) + (safeInfo.In10000Cnt * 10000) + (safeInfo.In50000Cnt * 50000);
                    // Inserted coin value, e.g. 2 100s and 1 500 add 700.
                    totalCoinSafe_Coin += (safeInfo.In100Cnt * 100) + (safeInfo.In500Cnt * 500);
                }

                // The row stores both the running totals and the raw counts of this event, so
                // later totals can be rebuilt from counts.
                KioskSafeLog safeLog = new KioskSafeLog()
                {
                    ShopNo = shopNo,
                    KioskNo = kioskNo,
                    KioskTid = kioskTid,
                    RegDate = regDate,
                    Cate = safeInfo.Cate,
                    DepositSafe = totalDepositSafe,
                    PaperSafe = totalPaperSafe,
                    CoinSafe = totalCoinSafe,
                    Insert50000Cnt = safeInfo.In50000Cnt,
                    Insert10000Cnt = safeInfo.In10000Cnt,
                    Insert5000Cnt = safeInfo.In5000Cnt,
                    Insert1000Cnt = safeInfo.In1000Cnt,
                    Insert500Cnt = safeInfo.In500Cnt,
                    Insert100Cnt = safeInfo.In100Cnt,
                    Change10000Cnt = safeInfo.Out10000Cnt,
                    Change5000Cnt = safeInfo.Out5000Cnt,
                    Change1000Cnt = safeInfo.Out1000Cnt,
                    Change500Cnt = safeInfo.Out500Cnt,
                    Change100Cnt = safeInfo.Out100Cnt,
                    SafeSeqNo = safeInfo.Seq,
                    Memo = safeInfo.Memo,
                    PaperSafe_Coin = totalPaperSafe_Coin,
                    CoinSafe_Coin= totalCoinSafe_Coin,
                };

                // Without query text the row is silently not inserted.
                query = queryManager.GetQuery(KioskSql.InsertKioskSafeLog, null, null);
                if (query != null)
                {
                    // Inserted before the alert checks below, which read safe data from the store.
                    dbConnection.Execute(query, safeLog);
                }
                
                //거스름돈 방출
                if (safeInfo.Cate == 1)
                {

                    // Total paid out, e.g. 2 ten-thousand notes and 3 thousand notes give 23000.
                    int totalAmt = (safeInfo.Out10000Cnt * 10000) + (safeInfo.Out5000Cnt * 5000) + (safeInfo.Out1000Cnt * 1000) + (safeInfo.Out500Cnt * 500) + (safeInfo.Out100Cnt * 100);

                    // An event with no paid-out money adds no change return log.
                    if (totalAmt != 0)
                    {
                        // The message text is built from the kiosk name plus the negated amount.
                        string logMessage = kioskInfo.KioskName + "에 거스름돈 반환 : ";
                        // Shown as a negative amount, e.g. 23000 is logged as -23000 through
                        // AddComma.
                        string logMoneyMessage = HelperCommon.AddComma((long)(totalAmt * -1));
                        // Logged under the registering admin passed in, as a change return entry.
                        ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_CHANGE_RETURN, logMessage + "반환금액[" + logMoneyMessage + "]", 0, "", 0, kioskNo, regAdmin);
                        // Returned to the caller through the out list.
                        systemLogList.Add(systemLog);
                    }
                    
                }
                //거스름돈 투입
                else if (safeInfo.Cate == 2)
                {
                    // Category 2 is change being loaded; the Out counts are read here as the
                    // loaded amounts.
                    string logMessage =  kioskInfo.KioskName + " 거스름돈 입금 : ";
                    
                    // GetPaperChangeType builds dispenser A's text from its configured note type
                    // and the three note counts.
                    string paperChangeAType = GetPaperChangeType(kioskChangeSet.PaperChangeA, safeInfo.Out10000Cnt, safeInfo.Out5000Cnt, safeInfo.Out1000Cnt);
                    // Same for dispenser B, using its own configured note type.
                    string paperChangeBType = GetPaperChangeType(kioskChangeSet.PaperChangeB, safeInfo.Out10000Cnt, safeInfo.Out5000Cnt, safeInfo.Out1000Cnt);

                    // Type 2 lists both dispensers plus 500 and 100 coins, type 3 only dispenser
                    // A, type 4 both dispensers and 100 coins; other types log just the heading.
                    if (kioskInfo.KioskType == 2)
                    {
                        // Dispenser A text comes first, followed by B and the coins.
                        logMessage += "[지폐방출기A]" + paperChangeAType + ", ";
                        logMessage += "[지폐방출기B]" + paperChangeBType + ", ";
                        // Each coin part shows count and value, e.g. 4 coins shows 4 and 2000.
                        logMessage += "오백원[" + safeInfo.Out500Cnt.ToString() + "개, " + HelperCommon.AddComma(safeInfo.Out500Cnt * 500) + "], ";
                        logMessage += "백원[" + safeInfo.Out100Cnt.ToString() + "개, " + HelperCommon.AddComma(safeInfo.Out100Cnt * 100) + "]";
                    }
                    else if (kioskInfo.KioskType == 3)
                    {
                         // Single dispenser kiosks describe only dispenser A.
                         logMessage += paperChangeAType + "";
                    }
                    else if (kioskInfo.KioskType == 4)
                    {
                        // Like type 2 but without the 500 coin part.
                        logMessage += "[지폐방출기A]" + paperChangeAType + ", ";
                        logMessage += "[지폐방출기B]" + paperChangeBType + ", ";
                        // Only the 100 coin part is added for type 4.
                        logMessage += "백원[" + safeInfo.Out100Cnt.ToString() + "개, " + HelperCommon.AddComma(safeInfo.Out100Cnt * 100) + "]";
                    }

                    // Logged as a change deposit entry under the registering admin.
                    ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_CHANGE_IN, logMessage, 0, "", 0, kioskNo, regAdmin);
                    // Returned to the caller through the out list.
                    systemLogList.Add(systemLog);
                }
                //거스름돈 체크(지폐, 동전)
                if (kioskChangeSet.CoinOutUse != 2)
                {
                    //거스름돈 부족 안내(지폐)
                    List<ResultSystemLog> lackResultSystemLogList;
                    // Runs after the insert, with the same latest withdrawal info used for the
                    // totals above.
                    KioskChangeLackAlert(shopNo, kioskNo, kioskInfo, regDate, kioskChangeSet, latestKioskWithdrawInfo, out lackResultSystemLogList);

                    //거스름돈 과다 안내(지폐)
                    List<ResultSystemLog> overResultSystemLogList;
                    // Checks whether any denomination is near full and needs settlement.
                    KioskChangeOverAlert(shopNo, kioskNo, kioskInfo, regDate, kioskChangeSet, latestKioskWithdrawInfo, out overResultSystemLogList);

                    //시스템 로그(지폐)
                    if (lackResultSystemLogList.Count > 0)
                    {
                        // Lack alerts come before over alerts in the returned list.
                        systemLogList.AddRange(lackResultSystemLogList);
                    }
                    if (overResultSystemLogList.Count > 0)
                    {
                        // Appended after any lack alerts.
                        systemLogList.AddRange(overResultSystemLogList);
                    }
                }

            }
            catch
            {
                // Rethrown so KioskUnsentData's handler turns it into result code 800.
                throw;
            }
            // Reached on success; the out list holds every entry produced.
            return;
        }

        #endregion

        #region KioskChangeCashNotify
        /// <summary>
        /// 키오스크 거스름돈 입금 알림
        /// </summary>
        public ResultParameter KioskChangeCashNotify(int shopNo, ReceiveKioskChangeCashNotify receiveData)
        {

            // Both paths add ResponseData; only success adds SystemLog.
            ResultParameter resultParameter = new ResultParameter();
            // Carries kiosk number, result code and message back to the kiosk.
            ResultKiosk responseData = new ResultKiosk();
            // Stays empty unless the coin checks below find a lack or over condition.
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();


            // The kiosk number from the request; the rest of the request is not read here.
            int kioskNo = receiveData.KioskNo;

            try
            {
                // The coin alert variants run only for kiosks whose CoinOutUse is 2; others get
                // success with an empty log list.
                KioskChangeSet kioskChangeSet = commonService.GetKioskChangeSet(shopNo, kioskNo);
                // Only setting value 2 enables the coin checks.
                if (kioskChangeSet.CoinOutUse == 2)
                {
                    // Only the kiosk name is taken from this for the alert messages.
                    KioskInfo kioskInfo = commonService.GetKioskInfo(shopNo, kioskNo);

                    // Time bound passed to the safe count lookups.
                    string regDate = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);

                    // Counts are measured from this latest withdrawal.
                    KioskWithdrawInfo latestKioskWithdrawInfo = GetLatestKioskWithdrawInfo(shopNo, kioskNo);

                    //거스름돈 부족 안내(동전)
                    List<ResultSystemLog> lackResultSystemLogList;
                    // Coin-mode lack check; may advance the lack notice stage.
                    KioskChangeLackAlert_Coin(shopNo, kioskNo, kioskInfo.KioskName, regDate, kioskChangeSet, latestKioskWithdrawInfo, out lackResultSystemLogList);

                    //거스름돈 과다 안내(동전)
                    List<ResultSystemLog> overResultSystemLogList;
                    // Coin-mode check for denominations near full.
                    KioskChangeOverAlert_Coin(shopNo, kioskNo, kioskInfo.KioskName, regDate, kioskChangeSet, latestKioskWithdrawInfo, out overResultSystemLogList);

                    //시스템 로그(동전)
                    if (lackResultSystemLogList.Count > 0)
                    {
                        // Lack entries are listed before over entries.
                        systemLogList.AddRange(lackResultSystemLogList);
                    }
                    if (overResultSystemLogList.Count > 0)
                    {
                        // Appended after any lack entries.
                        systemLogList.AddRange(overResultSystemLogList);
                    }
                }

                // Reached for both coin and non-coin kiosks when no exception occurred.
                responseData.KioskNo = kioskNo;
                // Code 0 marks success.
                responseData.ResultCode = 0;
                responseData.ResultMsg = "성공";
                
                // Returned on success together with the log list.
                resultParameter.AddProperty("ResponseData", responseData);
                // The list of system log entries, possibly empty.
                resultParameter.AddProperty("SystemLog", systemLogList);

            }
            catch
            {
                // Echoes the kiosk number on failure as well.
                responseData.KioskNo = kioskNo;
                // Code 800 marks an exception; SystemLog is not added on this path.
                responseData.ResultCode = 800;
                responseData.ResultMsg = "실패";

                // Only ResponseData is returned on failure.
                resultParameter.AddProperty("ResponseData", responseData);
            }

            // Always returns a result object.
            return resultParameter;
        }

        /// <summary>
        /// 거스름돈 부족 안내
        /// </summary>
        public void KioskChangeLackAlert(int shopNo, int kioskNo, KioskInfo kioskInfo, string regDate, KioskChangeSet kioskChangeSet, KioskWithdrawInfo kioskWithdrawInfo, out List<ResultSystemLog> systemLogList)
        {
            // Used for the admin lookup, the notification entry and nothing else.
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            // Assigned first so the out list exists on every early return and after a swallowed
            // exception.
            systemLogList = new List<ResultSystemLog>();

            // Alert entries are registered under the main counter admin rather than any caller
            // value.
            string mainCounterAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            try
            {
                //거스름돈 부족 기준 변경 전 체크
                int lackCriteria = 0;
                // 1000 marks a denomination as excluded from the check; such counts are later
                // reset to 0 so they never show as needing a refill.
                int limitCount = 1000;
                // Threshold every counted denomination is compared against.
                int limitMoney = 0;

                // Starting values passed by reference to the lookup below.
                int safeCount100 = limitCount;
                int safeCount500 = limitCount;
                int safeCount1000 = limitCount;
                int safeCount5000 = limitCount;
                int safeCount10000 = limitCount;

                // Coins whose change setting is not 1 are excluded from the lack check.
                bool isUse100 = kioskChangeSet.Use100 == 1 ? true : false;
                bool isUse500 = kioskChangeSet.Use500 == 1 ? true : false;

                bool isPaperChangeA1000 = false;
                bool isPaperChangeA5000 = false;
                bool isPaperChangeA10000 = false;
                bool isPaperChangeB1000 = false;
                bool isPaperChangeB5000 = false;
                bool isPaperChangeB10000 = false;

                // LackNotice is an escalation stage: 0 gives 150, 1 gives 100, 2 and above give
                // 50, so each alert lowers the next trigger.
                switch (kioskChangeSet.LackNotice)
                {
                    case 0: lackCriteria = 150; break;
                    case 1: lackCriteria = 100; break;
                    case 2: lackCriteria = 50; break;
                    default: lackCriteria = 50; break;
                }

                // PaperChangeA 0, 1 and 2 mean dispenser A holds thousand, five-thousand or
                // ten-thousand notes; other values set no flag.
                switch (kioskChangeSet.PaperChangeA)
                {
                    case 0: isPaperChangeA1000 = true; break;
                    case 1: isPaperChangeA5000 = true; break;
                    case 2: isPaperChangeA10000 = true; break;
                }
                // Same mapping for dispenser B.
                switch (kioskChangeSet.PaperChangeB)
                {
                    case 0: isPaperChangeB1000 = true; break;
                    case 1: isPaperChangeB5000 = true; break;
                    case 2: isPaperChangeB10000 = true; break;
                }

                //각 금액별 투입 방출 내역
                GetKioskChangeSafeInfo(shopNo, kioskNo, regDate, kioskChangeSet, kioskWithdrawInfo, ref safeCount10000, ref safeCount5000, ref safeCount1000, ref safeCount500, ref safeCount100);

                // Real counts saved before masking, so the message shows actual stock, not the
                // 1000 marker.
                int checkSafeCount10000 = safeCount10000;
                int checkSafeCount5000 = safeCount5000;
                int checkSafeCount1000 = safeCount1000;
                int checkSafeCount500 = safeCount500;
                int checkSafeCount100 = safeCount100;

                // A note type held by neither dispenser is never paid out as change and is
                // excluded.
                if (!isPaperChangeA10000 && !isPaperChangeB10000)
                {
                    safeCount10000 = limitCount;
                }
                if (!isPaperChangeA5000 && !isPaperChangeB5000)
                {
                    safeCount5000 = limitCount;
                }
                if (!isPaperChangeA1000 && !isPaperChangeB1000)
                {
                    safeCount1000 = limitCount;
                }

                // Coins not enabled for change are excluded as well.
                if (!isUse500)
                {
                    safeCount500 = limitCount;
                }
                if (!isUse100)
                {
                    safeCount100 = limitCount;
                }

                // At the final stage the shop's alert settings decide: AlertUse 0 stops all
                // alerts, each AlertNNNN 0 excludes that denomination, and AlertUseLimit becomes
                // the threshold.
                if (lackCriteria == 50)
                {
                    if(kioskChangeSet.AlertUse == 0)
                    {
                        // No alert and no stage change while alerts are switched off.
                        return;
                    }
                    if (kioskChangeSet.Alert10000 == 0)
                    {
                        safeCount10000 = limitCount;
                    }
                    if (kioskChangeSet.Alert5000 == 0)
                    {
                        safeCount5000 = limitCount;
                    }
                    if (kioskChangeSet.Alert1000 == 0)
                    {
                        safeCount1000 = limitCount;
                    }
                    if (kioskChangeSet.Alert500 == 0)
                    {
                        safeCount500 = limitCount;
                    }
                    if (kioskChangeSet.Alert100 == 0)
                    {
                        safeCount100 = limitCount;
                    }
                    // The configured limit replaces the built-in 50.
                    limitMoney = kioskChangeSet.AlertUseLimit;
                }
                else
                {
                    // Earlier stages use the fixed stage value, e.g. stage 1 and 80 thousand notes
                    // gives 80 < 100, so an alert fires.
                    limitMoney = lackCriteria;
                }

                // One counted denomination below the threshold is enough to go on.
                if (safeCount10000 < limitMoney || safeCount5000 < limitMoney || safeCount1000 < limitMoney || safeCount500 < limitMoney || safeCount100 < limitMoney)
                {
                    // Negative counts and the 1000 marker both become 0, so only positive real
                    // counts survive.
                    if (safeCount100 < 0 || safeCount100 == limitCount)
                    {
                        safeCount100 = 0;
                    }
                    if (safeCount500 < 0 || safeCount500 == limitCount)
                    {
                        safeCount500 = 0;
                    }
                    if (safeCount1000 < 0 || safeCount1000 == limitCount)
                    {
                        safeCount1000 = 0;
                    }
                    if (safeCount5000 < 0 || safeCount5000 == limitCount)
                    {
                        safeCount5000 = 0;
                    }
                    if (safeCount10000 < 0 || safeCount10000 == limitCount)
                    {
                        safeCount10000 = 0;
                    }

                    // If nothing positive survives, no alert is logged and the stage does not
                    // advance.
                    if (safeCount100 == 0 && safeCount500 == 0 && safeCount1000 == 0 && safeCount5000 == 0 && safeCount10000  == 0)
                    {
                        return;
                    }

                    // Built from the saved real counts, not the masked ones.
                    string logMessage = "";
                    logMessage = kioskInfo.KioskName + " 거스름돈 충전필요 : ";

                    // Type 2 lists all five denominations, type 3 only thousand notes; other types
                    // get just the heading.
                    if (kioskInfo.KioskType == 2)
                    {
                        logMessage += "만원권[" + checkSafeCount10000.ToString() + "]매, ";
                        logMessage += "오천원권[" + checkSafeCount5000.ToString() + "]매, ";
                        logMessage += "천원권[" + checkSafeCount1000.ToString() + "]매, ";
                        logMessage += "오백원[" + checkSafeCount500.ToString() + "]개, ";
                        logMessage += "백원[" + checkSafeCount100.ToString() + "]개 ";
                    }
                    else if (kioskInfo.KioskType == 3)
                    {
                        logMessage += "천원권[" + checkSafeCount1000.ToString() + "]매 ";
                    }


                    // Category 3 notification shown to staff, in addition to the system log entry.
                    commonService.SetNotificationLog(shopNo, 3, kioskInfo.KioskName + "의 거스름돈이 얼마 남지 않았습니다. 거스름돈을 입금해 주세요.");

                    //시스템 로그
                    ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_CHANGE_LACK, logMessage, 0, "", 0, kioskNo, mainCounterAdmin);
                    // Returned to the caller through the out list.
                    systemLogList.Add(systemLog);

                    //안내 차수 변경
                    if (kioskChangeSet.LackNotice < 3)
                    {
                        // Advances the stage, e.g. 0 to 1 makes the next trigger 100; it stops at
                        // 3, and stages 2 and 3 both use the final-stage rules.
                        SetKioskChangeSetLackNoticeUpdate(shopNo,kioskNo, kioskChangeSet.LackNotice + 1);
                    }
                }
            }
            catch
            {

            }
            // Exceptions are swallowed above, so the caller gets whatever entries were added
            // before the failure.
            return;
        }

        /// <summary>
        /// 거스름돈 부족 안내
        /// </summary>
        public void KioskChangeLackAlert_Coin(int shopNo, int kioskNo, string kioskName, string regDate, KioskChangeSet kioskChangeSet, KioskWithdrawInfo kioskWithdrawInfo, out List<ResultSystemLog> systemLogList)
        {
            // Used for the admin lookup and the notification entry.
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            // Assigned first so the out list exists on every return path.
            systemLogList = new List<ResultSystemLog>();

            // Alert entries are registered under the main counter admin.
            string mainCounterAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            try
            {
                //거스름돈 부족 기준 변경 전 체크
                int lackCriteria = 0;
                // Same exclusion marker as the note variant; excluded counts are later reset to 0.
                int limitCount = 1000;
                int limitMoney = 0;

                int safeCount100 = limitCount;
                int safeCount500 = limitCount;
                int safeCount1000 = limitCount;
                int safeCount5000 = limitCount;
                int safeCount10000 = limitCount;

                // Only the 100 coin is considered; the 500 coin is not part of this check.
                bool isUse100 = kioskChangeSet.Use100 == 1 ? true : false;

                bool isPaperChangeA1000 = false;
                bool isPaperChangeA5000 = false;
                bool isPaperChangeA10000 = false;
                bool isPaperChangeB1000 = false;
                bool isPaperChangeB5000 = false;
                bool isPaperChangeB10000 = false;

                bool isPaperChangeC1000 = false;
                bool isPaperChangeC5000 = false;
                bool isPaperChangeC10000 = false;

                // Same stage thresholds: 150, then 100, then 50.
                switch (kioskChangeSet.LackNotice)
                {
                    case 0: lackCriteria = 150; break;
                    case 1: lackCriteria = 100; break;
                    case 2: lackCriteria = 50; break;
                    default: lackCriteria = 50; break;
                }

                // PaperChangeA 0, 1 and 2 select thousand, five-thousand and ten-thousand notes.
                switch (kioskChangeSet.PaperChangeA)
                {
                    case 0: isPaperChangeA1000 = true; break;
                    case 1: isPaperChangeA5000 = true; break;
                    case 2: isPaperChangeA10000 = true; break;
                }
                // Same mapping for dispenser B.
                switch (kioskChangeSet.PaperChangeB)
                {
                    case 0: isPaperChangeB1000 = true; break;
                    case 1: isPaperChangeB5000 = true; break;
                    case 2: isPaperChangeB10000 = true; break;
                }

                //각 금액별 투입 방출 내역
                GetKioskChangeSafeInfo_Coin(shopNo, kioskNo, regDate, kioskWithdrawInfo, ref safeCount10000, ref safeCount5000, ref safeCount1000, ref safeCount500, ref safeCount100);

                // Real counts kept for the message; there is no 500 snapshot because 500 is not
                // checked.
                int checkSafeCount10000 = safeCount10000;
                int checkSafeCount5000 = safeCount5000;
                int checkSafeCount1000 = safeCount1000;
                int checkSafeCount100 = safeCount100;

                // A note type held by none of the dispenser flags is excluded.
                if (!isPaperChangeA10000 && !isPaperChangeB10000 && !isPaperChangeC10000)
                {
                    safeCount10000 = limitCount;
                }
                if (!isPaperChangeA5000 && !isPaperChangeB5000 && !isPaperChangeC5000)
                {
                    safeCount5000 = limitCount;
                }
                if (!isPaperChangeA1000 && !isPaperChangeB1000 && !isPaperChangeC1000)
                {
                    safeCount1000 = limitCount;
                }

                // The 100 coin is excluded when its change setting is not 1.
                if (!isUse100)
                {
                    safeCount100 = limitCount;
                }

                // Final stage rules as in the note variant, without the 500 toggle.
                if (lackCriteria == 50)
                {
                    if (kioskChangeSet.AlertUse == 0)
                    {
                        // Alerts switched off leave the stage unchanged.
                        return;
                    }
                    if (kioskChangeSet.Alert10000 == 0)
                    {
                        safeCount10000 = limitCount;
                    }
                    if (kioskChangeSet.Alert5000 == 0)
                    {
                        safeCount5000 = limitCount;
                    }
                    if (kioskChangeSet.Alert1000 == 0)
                    {
                        safeCount1000 = limitCount;
                    }
                    if (kioskChangeSet.Alert100 == 0)
                    {
                        safeCount100 = limitCount;
                    }
                    // The configured limit becomes the threshold.
                    limitMoney = kioskChangeSet.AlertUseLimit;
                }
                else
                {
                    // Stage value is the threshold, e.g. stage 0 with 120 thousand notes gives 120
                    // < 150, an alert.
                    limitMoney = lackCriteria;
                }

                // The 500 coin is absent from this test.
                if (safeCount10000 < limitMoney || safeCount5000 < limitMoney || safeCount1000 < limitMoney || safeCount100 < limitMoney)
                {
                    // Negative counts and the 1000 marker become 0.
                    if (safeCount100 < 0 || safeCount100 == limitCount)
                    {
                        safeCount100 = 0;
                    }
                    if (safeCount1000 < 0 || safeCount1000 == limitCount)
                    {
                        safeCount1000 = 0;
                    }
                    if (safeCount5000 < 0 || safeCount5000 == limitCount)
                    {
                        safeCount5000 = 0;
                    }
                    if (safeCount10000 < 0 || safeCount10000 == limitCount)
                    {
                        safeCount10000 = 0;
                    }

                    // Nothing positive left means no alert and no stage change.
                    if (safeCount100 == 0 && safeCount1000 == 0 && safeCount5000 == 0 && safeCount10000 == 0)
                    {
                        return;
                    }

                    string logMessage = "";
                    // The heading is already in logMessage, so every later item after the
                    // ten-thousand one is preceded by a comma.
                    logMessage += kioskName + " 거스름돈 충전필요 : ";

                    // Items appear only for denominations whose Alert flag is 1, at every stage,
                    // not just the final one.
                    if (kioskChangeSet.Alert10000 == 1)
                    {
                        logMessage += "만원권[" + checkSafeCount10000.ToString() + "]매";
                    }
                    if (kioskChangeSet.Alert5000 == 1)
                    {
                        logMessage += (logMessage.Length > 0 ? ", " : "") + "오천원권[" + checkSafeCount5000.ToString() + "]매 ";
                    }
                    if (kioskChangeSet.Alert1000 == 1)
                    {
                        logMessage += (logMessage.Length > 0 ? ", " : "") + "천원권[" + checkSafeCount1000.ToString() + "]매 ";
                    }
                    if (kioskChangeSet.Alert100 == 1)
                    {
                        // Shown with the note unit text, the same as the note items.
                        logMessage += (logMessage.Length > 0 ? ", " : "") + "백원[" + checkSafeCount100.ToString() + "]매 ";
                    }


                    // Category 3 notification shown to staff.
                    commonService.SetNotificationLog(shopNo, 3, kioskName + "의 거스름돈이 얼마 남지 않았습니다. 거스름돈을 입금해 주세요.");

                    //시스템 로그
                    ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_CHANGE_LACK, logMessage, 0, "", 0, kioskNo, mainCounterAdmin);
                    // Returned to the caller through the out list.
                    systemLogList.Add(systemLog);

                    //안내 차수 변경
                    if (kioskChangeSet.LackNotice < 3)
                    {
                        // Advances the stage up to 3, lowering the next trigger.
                        SetKioskChangeSetLackNoticeUpdate(shopNo, kioskNo, kioskChangeSet.LackNotice + 1);
                    }
                }
            }
            catch
            {

            }
            // Exceptions are swallowed above; the caller keeps whatever was added.
            return;
        }

        /// <summary>
        /// 거스름돈 정산 필요 안내
        /// </summary>
        public void KioskChangeOverAlert(int shopNo, int kioskNo, KioskInfo kioskInfo, string regDate, KioskChangeSet kioskChangeSet, KioskWithdrawInfo kioskWithdrawInfo, out List<ResultSystemLog> systemLogList)
        {
            // Used only for the admin lookup.
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            // Assigned first so the out list exists even after a swallowed exception.
            systemLogList = new List<ResultSystemLog>();

            // Settlement alerts are registered under the main counter admin.
            string mainCounterAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            try
            {
                // Alert at 90 percent of a 500 count, i.e. 500 × 90 / 100 = 450.
                int defaultCriteria = 90;
                int defaultCount = 500;

                // Starting values passed by reference to the lookup below.
                int safeCount50000 = defaultCount;
                int safeCount10000 = defaultCount;
                int safeCount5000 = defaultCount;
                int safeCount1000 = defaultCount;
                int safeCount500 = defaultCount;
                int safeCount100 = defaultCount;

                bool isUse100 = kioskChangeSet.Use100 == 1 ? true : false;
                bool isUse500 = kioskChangeSet.Use500 == 1 ? true : false;

                // Coins not used for change start at 0 instead of 500.
                if (!isUse100)
                {
                    safeCount100 = 0;
                }
                if (!isUse500)
                {
                    // Same for the 500 coin.
                    safeCount500 = 0;
                }

                //각 금액별 투입 방출 내역
                GetKioskDepositSafeInfo(shopNo, kioskNo, regDate, kioskChangeSet, kioskWithdrawInfo, ref safeCount50000, ref safeCount10000, ref safeCount5000, ref safeCount1000, ref safeCount500, ref safeCount100);

                // Coins moved at the latest withdrawal are added on top of the counted deposits.
                safeCount500 += kioskWithdrawInfo.Transfer500Cnt;
                safeCount100 += kioskWithdrawInfo.Transfer100Cnt;

                // Type 2 alerts when any single denomination reaches 450; type 3 sums the notes;
                // other types are not checked.
                if (kioskInfo.KioskType == 2)
                {
                    //거스름돈 정산 경고(지폐)
                    int saleCriteria = (defaultCount * defaultCriteria) / 100;

                    // One denomination at or above 450 is enough, e.g. 460 ten-thousand notes.
                    if (safeCount50000 >= saleCriteria || safeCount10000 >= saleCriteria || safeCount5000 >= saleCriteria || safeCount1000 >= saleCriteria || safeCount500 >= saleCriteria || safeCount100 >= saleCriteria)
                    {
                        //시스템 로그
                        ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_WITHDRAW_NEED, kioskInfo.KioskName + "의 정산이 필요합니다.", 0, "", 0, kioskNo, mainCounterAdmin);
                        // A single settlement-needed entry however many denominations are over.
                        systemLogList.Add(systemLog);
                    }
                }
                else if (kioskInfo.KioskType == 3)
                {
                    //거스름돈 정산 경고(단일지폐)
                    int safeCount = safeCount50000 + safeCount10000 + safeCount5000 + safeCount1000;
                    
                    // Notes are summed because they share one store, e.g. 200 + 150 + 100 + 10 =
                    // 460 ≥ 450; coins are not included.
                    int saleCriteria = (defaultCount * defaultCriteria) / 100;
                    if (safeCount >= saleCriteria)
                    {
                        //시스템 로그
                        ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_WITHDRAW_NEED, kioskInfo.KioskName + "의 정산이 필요합니다.", 0, "", 0, kioskNo, mainCounterAdmin);
                        // Same settlement-needed entry as for type 2.
                        systemLogList.Add(systemLog);
                    }
                }

            }
            catch
            {

            }
            // Exceptions are swallowed above, so an error simply yields no entry.
            return;
        }

        /// <summary>
        /// 거스름돈 정산 필요 안내(동전)
        /// </summary>
        public void KioskChangeOverAlert_Coin(int shopNo, int kioskNo, string kioskName, string regDate, KioskChangeSet kioskChangeSet, KioskWithdrawInfo kioskWithdrawInfo, out List<ResultSystemLog> systemLogList)
        {
            // Used only for the admin lookup.
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            // Assigned first so the out list exists on every path.
            systemLogList = new List<ResultSystemLog>();

            // Settlement alerts are registered under the main counter admin.
            string mainCounterAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            try
            {
                // Same 90 percent of 500, i.e. 450.
                int defaultCriteria = 90;
                int defaultCount = 500;

                // Starting values passed by reference to the coin lookup.
                int safeCount50000 = defaultCount;
                int safeCount10000 = defaultCount;
                int safeCount5000 = defaultCount;
                int safeCount1000 = defaultCount;
                int safeCount500 = defaultCount;
                int safeCount100 = defaultCount;

                bool isUse100 = kioskChangeSet.Use100 == 1 ? true : false;
                bool isUse500 = kioskChangeSet.Use500 == 1 ? true : false;

                // Unused coins start at 0, so they add nothing to the coin sum below.
                if (!isUse100)
                {
                    safeCount100 = 0;
                }
                if (!isUse500)
                {
                    safeCount500 = 0;
                }

                //각 금액별 투입 방출 내역
                GetKioskDepositSafeInfo_Coin(shopNo, kioskNo, regDate, kioskWithdrawInfo, ref safeCount50000, ref safeCount10000, ref safeCount5000, ref safeCount1000, ref safeCount500, ref safeCount100);

                // 500 × 90 / 100 = 450.
                int saleCriteria = (defaultCount * defaultCriteria) / 100;

                // Notes are tested one by one while both coins share one limit, e.g. 300 500s plus
                // 200 100s give 500 ≥ 450.
                if (safeCount50000 >= saleCriteria || safeCount10000 >= saleCriteria || safeCount5000 >= saleCriteria || safeCount1000 >= saleCriteria || safeCount500 + safeCount100 >= saleCriteria)
                {
                    //시스템 로그
                    ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_WITHDRAW_NEED, kioskName + "의 정산이 필요합니다.", 0, "", 0, kioskNo, mainCounterAdmin);
                    // One settlement-needed entry for the kiosk.
                    systemLogList.Add(systemLog);
                }
            }
            catch
            {

            }
            // Exceptions are swallowed above; an error yields no entry.
            return;
        }
        #endregion

    }
}
