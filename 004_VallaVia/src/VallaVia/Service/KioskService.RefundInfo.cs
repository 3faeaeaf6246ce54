/*
 * Records a kiosk refund in the shop's books and reports the outcome. KioskRefundInfo picks a path
 * by refund type. Each path makes sure the needed cash item exists (GetCashItemCnt, then
 * SetCashItemInsert), writes cash in/out rows through SetCashInOutInsert, and adds report and
 * system log entries. For contents refunds it also looks up the original sale with
 * GetKioskContentsSaleCheck and then logs a cancellation with SetKioskContentsSaleLogInsert. Each
 * helper opens its own connection and turns errors into a false or zero return, except
 * GetKioskContentsSaleCheck, which lets exceptions reach the caller.
 */
using MySql.Data.MySqlClient;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using VallaVia.Core.SQL;
using Dapper;
using VallaVia.Core;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        /// <summary>
        /// Branches on RefundType: 4 books a single outflow, 5 only logs a contents-sale
        /// cancellation, and every other value books an inflow followed by an equal outflow, with 3
        /// also logging a cancellation. Any exception inside the try, including a false from
        /// SetCashInOutInsert turned into a throw, gives a REFUND_ERROR response with only
        /// ResponseData set.
        /// </summary>
        public ResultParameter KioskRefundInfo(int shopNo, ReceiveKioskRefundInfo receiveData)
        {

            ResultParameter resultData = new ResultParameter();
            ResultKioskTid responseData = new ResultKioskTid();
            // Gathers the system log results of the paths that write one (every type except 5); it
            // is returned under SystemLog only on success.
            List<ResultSystemLog> SystemLog = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();

            int kioskNo = receiveData.KioskNo;
            string tid = receiveData.KioskTid;
            int refundMoney = receiveData.RefundMoney;
            int refundType = receiveData.RefundType;
            // Read before the try, so an exception here leaves the method instead of producing a
            // REFUND_ERROR response; the value becomes RegAdmin on every row written below.
            string regAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            try
            {
                // One visit key and one ticket key are made per call and stamped on every cash,
                // report and system log row below, so all rows of one refund share them.
                string visitKey = HelperCommon.GetVisitKey(0);
                string ticketKey = HelperCommon.GetTicketKey(0);
                // Captured once so every row of this refund carries the same timestamp.
                string nowDateTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
                string detail = "";
                string toDetail = "";

                // Only KioskName is read from it, for the detail texts; the type 5 path never
                // touches it.
                KioskInfo kiosk = commonService.GetKioskInfo(shopNo, kioskNo);

                if (refundType == 4)
                {
                    string item = "선불기기 환불";
                    // Registers the category 2 cash item only when the count is zero or below;
                    // because GetCashItemCnt also returns 0 when its query fails, a failed lookup
                    // leads to another insert attempt.
                    if (GetCashItemCnt(shopNo, 2, item) <= 0)
                    {
                        SetCashItemInsert(shopNo, 2, item, nowDateTime);
                    }

                    // RefundMoney comes in positive and is negated for the outflow: for 5000, the
                    // detail amount, the row's Money, the report amounts and the PaymentInfo cash
                    // are all -5000.
                    detail = kiosk.KioskName + " 거스름돈 환불 : " + HelperCommon.AddComma(refundMoney * (-1)) + "원";
                    toDetail = kiosk.KioskName + " 거스름돈 환불";

                    CashInOut cashLog = new CashInOut
                    {
                        ShopNo = shopNo,
                        Cate = 2,
                        Item = item,
                        Money = refundMoney * (-1),
                        Detail = detail,
                        InOutDate = nowDateTime,
                        RegAdmin = regAdmin,
                        RegDate = nowDateTime,
                        VisitKey = visitKey,
                        TicketKey = ticketKey,
                        KioskNo = kioskNo,
                        KioskTid = tid
                    };
                    // A failed insert is turned into an exception so the catch reports
                    // REFUND_ERROR, and the report and system log steps after it are skipped.
                    if (!SetCashInOutInsert(cashLog)) throw new Exception();

                    
                    ReportPaymentInfo reportPaymentInfo = new ReportPaymentInfo();
                    reportPaymentInfo.Cash = refundMoney * (-1);

                    // Outflow report row under category 10506; unlike the 10505 inflow row in the
                    // last branch, it sets no KioskNo or KioskTid.
                    ReportLog reportCashInfo = new ReportLog
                    {
                        ShopNo = shopNo,
                        VisitKey = visitKey,
                        TicketKey = ticketKey,
                        Cate = int.Parse("10506"),
                        PayType = ReportPayType.NONE,
                        StartTime = nowDateTime,
                        EndTime = nowDateTime,
                        TotalAmount = refundMoney * (-1),
                        Amount = refundMoney * (-1),
                        Cash = refundMoney * (-1),
                        SalesShopName = commonService.GetShopName(shopNo),
                        Detail = toDetail,
                        RegDate = nowDateTime,
                        PaymentType = 0,
                        PaymentInfo = HelperCommon.ToPaymentString(reportPaymentInfo),
                        RegAdmin = regAdmin
                    };
                    commonService.SetReportLog(reportCashInfo);

                    // The system log gets the full detail text, including the formatted negative
                    // amount.
                    ResultSystemLog kioskRefundLog = systemLogService.SetSystemLog(shopNo, SystemLogBranchTypeEnum.COMMON_BRANCH, SystemLogCateEnum.KIOSK_REFUND, detail, 0, "", 0, visitKey, ticketKey, null, regAdmin);
                    SystemLog.Add(kioskRefundLog);

                }
                else if (refundType == 5)
                {
                    int contentsType;
                    string contentsName;

                    // 충전기기 상품 판매 취소 로그
                    if (GetKioskContentsSaleCheck(shopNo, kioskNo, tid, 1, out contentsType, out contentsName))
                    {
                        // Runs only when a status 1 sale row exists for this kiosk and
                        // transaction, adding a status 2 row with the negated amount as both
                        // Amount and Cash. With no match nothing is written and the call still
                        // succeeds. This path writes no cash, report or system log rows.
                        SetKioskContentsSaleLogInsert(shopNo, kioskNo, tid, 2, contentsType, contentsName, refundMoney * -1, refundMoney * -1, nowDateTime);
                    }
                }
                else
                {
                    // Types 1, 2, 3 and any other value but 4 or 5 land here. The money is first
                    // booked in under a category 1 item, then booked out under category 2, so for
                    // 5000 the cash rows are +5000 and then -5000.
                    string item = "선불기기 입금";
                    if (GetCashItemCnt(shopNo, 1, item) <= 0)
                    {
                        SetCashItemInsert(shopNo, 1, item, nowDateTime);
                    }

                    // 1 selects one pair of inflow texts; every other value in this branch,
                    // including 3, uses the other pair.
                    if (refundType == 1)
                    {
                        detail = kiosk.KioskName + " PC이용권 환불 입금 : " + HelperCommon.AddComma(refundMoney) + "원";
                        toDetail = kiosk.KioskName + " PC이용권 환불 입금";
                    }
                    else
                    {
                        detail = kiosk.KioskName + " 상품권 환불 입금 : " + HelperCommon.AddComma(refundMoney) + "원";
                        toDetail = kiosk.KioskName + " 상품권 환불 입금";
                    }

                    // Inflow row: category 1 with the positive amount.
                    CashInOut kioskCashInLog = new CashInOut
                    {
                        ShopNo = shopNo,
                        Cate = 1,
                        Item = item,
                        Money = refundMoney,
                        Detail = detail,
                        InOutDate = nowDateTime,
                        RegAdmin = regAdmin,
                        RegDate = nowDateTime,
                        VisitKey = visitKey,
                        TicketKey = ticketKey,
                        KioskNo = kioskNo,
                        KioskTid = tid

                    };
                    if (!SetCashInOutInsert(kioskCashInLog)) throw new Exception();

                    ReportPaymentInfo cashIn = new ReportPaymentInfo();
                    cashIn.Cash = refundMoney;

                    // Inflow report row, category 10505, with positive amounts and the kiosk
                    // number and transaction id attached.
                    ReportLog kioskCashInFromShopLog = new ReportLog
                    {
                        ShopNo = shopNo,
                        VisitKey = visitKey,
                        TicketKey = ticketKey,
                        Cate = int.Parse("10505"),
                        PayType = ReportPayType.NONE,
                        StartTime = nowDateTime,
                        EndTime = nowDateTime,
                        TotalAmount = refundMoney,
                        Amount = refundMoney,
                        Cash = refundMoney,
                        SalesShopName = commonService.GetShopName(shopNo),
                        Detail = toDetail,
                        RegDate = nowDateTime,
                        PaymentType = 0,
                        PaymentInfo = HelperCommon.ToPaymentString(cashIn),
                        KioskNo = kioskNo,
                        KioskTid = tid,
                        RegAdmin = regAdmin
                    };
                    commonService.SetReportLog(kioskCashInFromShopLog);

                    // The item variable is reused for the category 2 outflow item, which is
                    // registered the same way as above.
                    item = "선불기기 환불";
                    if (GetCashItemCnt(shopNo, 2, item) <= 0)
                    {
                        SetCashItemInsert(shopNo, 2, item, nowDateTime);
                    }

                    // Same type test as before; detail and toDetail are overwritten, so the system
                    // log written further down carries the outflow text.
                    if (refundType == 1)
                    {
                        detail = kiosk.KioskName + " PC이용권 환불 : " + HelperCommon.AddComma(refundMoney * (-1)) + "원";
                        toDetail = kiosk.KioskName + " PC이용권 환불";
                    }
                    else
                    {
                        detail = kiosk.KioskName + " 상품권 환불 : " + HelperCommon.AddComma(refundMoney * (-1)) + "원";
                        toDetail = kiosk.KioskName + " 상품권 환불";
                    }

                    CashInOut kioskRefundLog = new CashInOut
                    {
                        ShopNo = shopNo,
                        Cate = 2,
                        Item = item,
                        Money = refundMoney * (-1),
                        Detail = detail,
                        InOutDate = nowDateTime,
                        RegAdmin = regAdmin,
                        RegDate = nowDateTime,
                        VisitKey = visitKey,
                        TicketKey = ticketKey,
                        KioskNo = kioskNo,
                        KioskTid = tid
                    };
                    // As with the first insert, a failure aborts the rest through the catch; the
                    // inflow rows already written stay written.
                    if (!SetCashInOutInsert(kioskRefundLog)) throw new Exception();

                    ReportPaymentInfo paymentCashRefund = new ReportPaymentInfo();
                    paymentCashRefund.Cash = refundMoney * (-1);

                    ReportLog KioskRefundCashInFromShopLog = new ReportLog
                    {
                        ShopNo = shopNo,
                        VisitKey = visitKey,
                        TicketKey = ticketKey,
                        Cate = int.Parse("10506"),
                        PayType = ReportPayType.NONE,
                        StartTime = nowDateTime,
                        EndTime = nowDateTime,
                        TotalAmount = refundMoney * (-1),
                        Amount = refundMoney * (-1),
                        Cash = refundMoney * (-1),
                        SalesShopName = commonService.GetShopName(shopNo),
                        Detail = toDetail,
                        RegDate = nowDateTime,
                        PaymentType = 0,
                        PaymentInfo = HelperCommon.ToPaymentString(paymentCashRefund),
                        RegAdmin = regAdmin
                    };
                    commonService.SetReportLog(KioskRefundCashInFromShopLog);


                    // 충전기기 상품 
                    if (refundType == 3)
                    {
                        int contentsType;
                        string contentsName;

                        // 충전기기 상품 판매 취소 로그
                        if (GetKioskContentsSaleCheck(shopNo, kioskNo, tid, 1, out contentsType, out contentsName))
                        {
                            // Only for type 3: the sale-cancellation lookup and insert, the same
                            // as in the type 5 branch, done after both cash and report pairs.
                            SetKioskContentsSaleLogInsert(shopNo, kioskNo, tid, 2, contentsType, contentsName, refundMoney * -1, refundMoney * -1, nowDateTime);
                        }
                    }

                    // One system log per refund in this branch, written after both cash rows.
                    ResultSystemLog kioskRefundLog1 = systemLogService.SetSystemLog(shopNo, SystemLogBranchTypeEnum.COMMON_BRANCH, SystemLogCateEnum.KIOSK_REFUND, detail, 0, "", 0, visitKey, ticketKey, null, regAdmin);
                    SystemLog.Add(kioskRefundLog1);
                }

                responseData.KioskNo = kioskNo;
                responseData.KioskTid = tid;
                // Success fields are set only after every write above has returned without an
                // exception.
                responseData.ResultCode = (int)KioskResultCode.OK;
                responseData.ResultMsg = "성공";
                resultData.AddProperty("ResponseData", responseData);
                resultData.AddProperty("SystemLog", SystemLog);

                // Queried after all writes of this call, and added to the response only on
                // success.
                MainService mainService = new MainService();
                resultData.AddProperty("SafeMoeny", mainService.GetSafeMoeny(shopNo)); // 금고금액 조회
                mainService = null;
            }
            catch
            {
                // 오류발생시
                responseData.KioskNo = kioskNo;
                responseData.KioskTid = tid;
                // On failure, SystemLog and SafeMoeny are not added to the result; callers see
                // only ResponseData with REFUND_ERROR.
                responseData.ResultCode = (int)KioskResultCode.REFUND_ERROR;
                responseData.ResultMsg = "실패";
                resultData.AddProperty("ResponseData", responseData);
            }
            return resultData;
        }


        /// <summary>
        /// Counts cash items matching shop, category and item name. A missing query text or any
        /// exception yields 0, which callers treat as "not registered".
        /// </summary>
        public int GetCashItemCnt(int shopNo, int cate, string item)
        {
            int result = 0;
            try
            {
                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();

                parameters.Add("ShopNo", shopNo);
                parameters.Add("Cate", cate);
                parameters.Add("Item", item);

                string query = qm.GetQuery(CashInOutSql.SelectCashItemCount);

                if (query != null)
                {
                    result = db.ExecuteScalarQuery<int>(query, parameters);
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Inserts one cash item row; regAdmin defaults to null, and the refund path leaves it out.
        /// Returns true even when the query text is not found, since only an exception leaves the
        /// result false.
        /// </summary>
        public bool SetCashItemInsert(int shopNo, int cate, string item, string regDate, string regAdmin = null)
        {
            bool result = false;
            try
            {
                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();

                parameters.Add("ShopNo", shopNo);
                parameters.Add("Cate", cate);
                parameters.Add("Item", item);
                parameters.Add("RegAdmin", regAdmin);
                parameters.Add("RegDate", regDate);

                string query = qm.GetQuery(CashInOutSql.InsertCashItem);

                if (query != null)
                {
                    db.Execute(query, parameters);
                }
                result = true;
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Passes the whole CashInOut object as the parameter source rather than a
        /// DynamicParameters bag. Returns true unless an exception occurs, including when the query
        /// text is absent.
        /// </summary>
        public bool SetCashInOutInsert(CashInOut cashInOut)
        {
            bool result = false;
            try
            {
                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();

                string query = qm.GetQuery(CashInOutSql.InsertCashInOut);

                if (query != null)
                {
                    db.Execute(query, cashInOut);
                }
                result = true;
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Reads sale rows for the given shop, kiosk, transaction id and status, and uses the first
        /// one. With no rows the outputs stay 0 and empty and it returns false. There is no catch
        /// here, so a query failure propagates; inside KioskRefundInfo that becomes a REFUND_ERROR
        /// response.
        /// </summary>
        public bool GetKioskContentsSaleCheck(int shopNo, int kioskNo, string kioskTid, int status, out int contentsType, out string contentsName)
        {
            bool result = false;
            contentsType = 0;
            contentsName = "";

            DbConnection db = new DbConnection();
            QueryManager qm = new QueryManager();
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("ShopNo", shopNo);
            parameters.Add("KioskNo", kioskNo);
            parameters.Add("KioskTid", kioskTid);
            parameters.Add("Status", status);

            string query = qm.GetQuery(KioskSql.SelectKioskContentsSaleInfoTid);

            if (query != null)
            {
                var temp = db.Query<dynamic>(query, parameters);
                foreach (dynamic row in temp)
                {
                    result = true;
                    contentsType = HelperCommon.NullVal(row.ContentsType, 0);
                    contentsName = HelperCommon.NullVal(row.ContentsName, "");
                    // Stops after the first row, so with several matches only the first row's type
                    // and name are returned.
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes one contents-sale log row. Detail is the name with the formatted amount in
        /// parentheses, plus an extra suffix whenever status is not SALE. The refund path passes
        /// status 2 and a negative amount, so that negative amount appears in the text. Oid is
        /// always written as null, and the method returns true unless an exception occurs.
        /// </summary>
        public bool SetKioskContentsSaleLogInsert(int shopNo, int kioskNo, string kioskTid, int status, int contentsType, string contentsName, int amount, int cash, string regDate, string regAdmin = null)
        {
            bool result = false;
            try
            {
                string kioskContentsDetail = "";
                if (status == (int)KioskContentsStatusEnum.SALE)
                {
                    kioskContentsDetail = contentsName + "(" + HelperCommon.AddComma(amount) + ")";
                }
                else
                {
                    kioskContentsDetail = contentsName + "(" + HelperCommon.AddComma(amount) + ") 취소";
                }

                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();

                parameters.Add("ShopNo", shopNo);
                parameters.Add("KioskNo", kioskNo);
                parameters.Add("SaleDate", regDate);
                parameters.Add("KioskTid", kioskTid);
                parameters.Add("ContentsType", contentsType);
                parameters.Add("ContentsName", contentsName);
                parameters.Add("RegAdmin", regAdmin);
                parameters.Add("Amount", amount);
                parameters.Add("Cash", cash);
                parameters.Add("Oid", null);
                parameters.Add("Status", status);
                parameters.Add("Detail", kioskContentsDetail);
                string query = qm.GetQuery(KioskSql.InsertKioskContentsSaleLog);

                if (query != null)
                {
                    db.Execute(query, parameters);
                }

                result = true;
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Updates the LackNotice value for one kiosk of a shop. It returns true unless an
        /// exception occurs, even when the query text is absent and nothing runs.
        /// </summary>
        public bool SetKioskChangeSetLackNoticeUpdate(int shopNo, int kioskNo, int lackNotice)
        {
            bool result = false;
            try
            {
                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();

                parameters.Add("ShopNo", shopNo);
                parameters.Add("KioskNo", kioskNo);
                parameters.Add("LackNotice", lackNotice);

                string query = qm.GetQuery(KioskSql.UpdateKioskChangeSetLackNotice);

                if (query != null)
                {
                    db.Execute(query, parameters);
                }
                result = true;
            }
            catch (Exception)
            {

            }
            return result;
        }
    }
}
