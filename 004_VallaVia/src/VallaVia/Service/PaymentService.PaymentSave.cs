/*
 * Handles prepaid ticket time deduction and the saving, cancelling and status changes of payment
 * records. Each method makes its own DbConnection and QueryManager, looks up named SQL and runs it
 * through Dapper, and skips any statement whose lookup returns null. SetPaymentInsert writes the
 * payment header, then each detail row through SetPaymentDetailInsert, and calls SetPaymentDelete
 * to remove both if a detail fails. PaymentTicketPay spreads the requested time over the visit's
 * available tickets in the order the query returns them, and logs each deduction. The delete,
 * cancel and status methods change the list table first and the detail table second, using one
 * shared parameter set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {

        /// <summary>
        /// 선불권 차감 처리
        /// 선불권 차감은 정액권 차감과 동일하나 입력값이 다름
        /// </summary>
        /// <param name="paymentMember"></param>
        /// <param name="pcUseInfo"></param>
        /// <param name="availableTime"></param>
        /// <returns></returns>
        public bool PaymentTicketPay(PaymentMember paymentMember, PcInfoDetail pcUseInfo, int availableTime, int ticketPayTime, int currentRealTicketRemainTime, out int updateCurrentTicketRemainTime)
        {
            // Stays false only if an exception is caught. When availableTime is below
            // ticketPayTime, nothing is deducted, the method still returns true, and
            // updateCurrentTicketRemainTime stays 0.
            bool result = false;
            updateCurrentTicketRemainTime = 0;

            SalesTicketService sales = new SalesTicketService();
            PcUseInfoService pcuse = new PcUseInfoService();

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager manager = new QueryManager();

                string query;
                // Holds the time still to be paid and shrinks as each ticket is used.
                int requirePaymentTime = ticketPayTime;
                if (availableTime >= ticketPayTime)
                {
                    #region 만료시간이 적은 정액권/선불권 부터 사용처리
                    {
                        var param = new DynamicParameters();
                        param.Add("ShopNo", paymentMember.ShopNo);
                        param.Add("VisitKey", pcUseInfo.VisitKey);

                        query = manager.GetQuery(Core.SQL.SalesTicketSql.SelectAvailOrderSalesTicketList, null, null);
                        if (query != null)
                        {
                            // Rows are dynamic, so every column goes through NullVal with a
                            // default before use.
                            foreach (var ticketInfo in conn.Query(query, param))
                            {
                                string ticketKey = HelperCommon.NullVal(ticketInfo.TicketKey, "");
                                int usageType = HelperCommon.NullVal(ticketInfo.TicketNo, 0);
                                string ticketName = HelperCommon.NullVal(ticketInfo.TicketName, "");
                                int firstRemainTime = HelperCommon.NullVal(ticketInfo.RemainTime, 0);
                                int remainTime = firstRemainTime;

                                // For the ticket the PC is using now, the caller's live remaining
                                // time replaces the stored value when working out how much the
                                // ticket can give.
                                if (ticketKey == pcUseInfo.TicketKey) remainTime = currentRealTicketRemainTime;

                                // This check comes after the row is read, so the loop stops at the
                                // first row met once the time is fully covered.
                                if (requirePaymentTime <= 0) break;

                                // Example: 90 needed, tickets hold 60 and 120. The first gives 60,
                                // so 30 is still needed and it reaches 0. The second gives 30 and
                                // keeps 90.
                                int useTimeTemp = Math.Min(remainTime, requirePaymentTime);

                                requirePaymentTime -= useTimeTemp;
                                remainTime -= useTimeTemp;

                                #region 정액권 잔여시간 차감
                                // The ticket in use always gets its remaining time written, zero
                                // included, and the PC use record is updated too. This branch
                                // never marks it as ended.
                                if (ticketKey == pcUseInfo.TicketKey)
                                {
                                    // Starts from the stored firstRemainTime, not the live value.
                                    // Example: stored 100, live 80, used 30, so 70 is written.
                                    updateCurrentTicketRemainTime = firstRemainTime - useTimeTemp;

                                    sales.SetSalesTicketRemainTime(paymentMember.ShopNo, ticketKey, updateCurrentTicketRemainTime);
                                    pcuse.UpdateDB_PcUseInfo(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo
                                        , "TicketRemainTime", updateCurrentTicketRemainTime.ToString());
                                }
                                else if (remainTime > 0)
                                {
                                    sales.SetSalesTicketRemainTime(paymentMember.ShopNo, ticketKey, remainTime);
                                }
                                else
                                {
                                    sales.SetSalesTicketStatusEnd(paymentMember.ShopNo, ticketKey);
                                }
                                #endregion

                                #region 정액권잔여사용차감정보 기록
                                // Runs for every row the loop handles, including a ticket with no
                                // time left, which logs a use of 0.
                                sales.SetSalesTicketDeductLogInsert(ticketKey, usageType, ticketName, useTimeTemp, paymentMember);
                                #endregion

                            }
                        }
                    }
                    #endregion
                }

                result = true;
            }
            catch (Exception ex)
            {
                // Any failure returns false. Deductions already written for earlier tickets are
                // not rolled back here.
                HelperLogger.Log(LogLevel.ERROR,
                       string.Format("PaymentTicketPay Fail ShopNo={0}, pcNo={1}, 정액권결제 실패"
                                   , paymentMember.ShopNo, paymentMember.PcNo),
                       "", ex);
            }

            return result;
        }

        /// <summary>
        /// 이용권제출처리
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter CounterMemberTicketSale(int shopNo, ReceiveCounterTicketSale receiveData)
        {
            // Each rejection below returns ResponseData with ResCode 1 and no NotifyList.
            ResultParameter result = new ResultParameter();
            ResultCounter resultCounter = new ResultCounter();

            CommonService common = new CommonService();

            int pcNo = receiveData.PcNo;
            string nowUserId = receiveData.RegAdmin.Trim();
            int pcUseState = receiveData.PCUseStatus;
            int memberYN = receiveData.MemberYN;
            int memNo = receiveData.MemNo;
            string oid = receiveData.Oid.Trim();             //  인증시 결제내역에 대한 Oid를 넣는다.
            // Both lookups run before any check, even when pcNo is 0.
            PcInfoDetailCheck pcUseInfo = common.GetPcUseInfoCheck(shopNo, pcNo);
            PaymentInfo paymentInfo = GetPaymentInfo(shopNo, oid);

            if (pcNo == 0)
            {
                resultCounter.ResCode = 1;
                result.AddProperty("ResponseData", resultCounter);
                return result;
            }
            if (memberYN == 0)
            {
                resultCounter.ResCode = 1;
                result.AddProperty("ResponseData", resultCounter);
                return result;
            }
            // An empty VisitKey on the payment found by oid is treated as no usable payment.
            if (paymentInfo.VisitKey == "")
            {
                resultCounter.ResCode = 1;
                result.AddProperty("ResponseData", resultCounter);
                return result;
            }
            // The PC must be in use for the sale to be accepted.
            if (pcUseInfo.UseState != PcUseState.PCUSING)
            {
                resultCounter.ResCode = 1;
                result.AddProperty("ResponseData", resultCounter);
                return result;
            }
            // Notifications run only when the member matches both the PC user and the payment
            // owner, and both records show a grade above 1.
            if (pcUseInfo.GradeNo > 1 && memNo == pcUseInfo.MemNo && paymentInfo.GradeNo > 1 && memNo == paymentInfo.MemNo)
            {
                List<ResultNotify> notifyList = new List<ResultNotify>();
                long totalUsMoney = common.GetMemberTotUseMoney(shopNo, memNo);
                // Passes the member's total use money with and without this payment. Example:
                // total 50000, amount 10000 gives 50000 and 40000.
                notifyList = common.CheckTableNotifyOnUseMoney(shopNo, pcNo, totalUsMoney, totalUsMoney - paymentInfo.Amount);
                result.AddProperty("NotifyList", notifyList);
                notifyList = null;
            }

            // Success is returned whether or not a NotifyList was added.
            resultCounter.ResCode = (int)ErrorChk.OK;
            resultCounter.ResMsg = "성공";
            result.AddProperty("ResponseData", resultCounter);
            return result;
        }

        /// <summary>
        /// pay 저장
        /// </summary>
        /// <param name="paymentMember"></param>
        /// <param name="payment"></param>
        /// <param name="paymentDetailList"></param>
        /// <returns></returns>
        public bool SetPaymentInsert(PaymentMember paymentMember, Payment payment, List<PaymentDetail> paymentDetailList)
        {
            bool result = false;
            bool detailResult = false;
            int totalSupplyAmount = 0;
            int totalTaxAmount = 0;

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager manager = new QueryManager();

                // Coupon payments skip the VAT split and keep the TaxAmount they came with.
                if (paymentMember.PaymentType != (int)PaymentMethod.Coupon)           //상품권이 아닌경우만
                {
                    #region 부가세
                    // Splits a VAT-inclusive amount. Example: 11000 / 1.1 = 10000 supply and 1000
                    // tax; 1000 gives 909 supply and 91 tax. Math.Round rounds halves to even by
                    // default. An amount of zero or less writes a tax of 0.
                    if (payment.Amount > 0)
                    {
                        totalSupplyAmount = (int)Math.Round(payment.Amount / 1.1);
                        totalTaxAmount = payment.Amount - totalSupplyAmount;
                    }
                    payment.TaxAmount = totalTaxAmount;                 //부가세
                    #endregion
                }

                // Overwrites the header keys with the values from paymentMember. This must happen
                // before the details are saved, because SetPaymentDetailInsert copies ShopNo, Oid,
                // RegDate and ConfirmDate from payment.
                payment.ShopNo = paymentMember.ShopNo;
                payment.PcNo = paymentMember.PcNo;
                payment.Oid = paymentMember.Oid;

                payment.PaymentType = paymentMember.PaymentType;
                payment.PaymentDevice = paymentMember.PaymentDevice;
                payment.KioskNo = paymentMember.KioskNo;
                payment.KioskTid = paymentMember.KioskTid;
                payment.VisitKey = paymentMember.VisitKey;
                payment.TicketKey = paymentMember.TicketKey;
                payment.MemNo = paymentMember.MemNo;
                payment.MemName = paymentMember.MemName;
                payment.MemGradeNo = paymentMember.GradeNo;
                payment.MemGradeName = paymentMember.GradeName;
                payment.RegDate = paymentMember.RegDate;
                payment.ConfirmDate = paymentMember.RegDate;            //승인일자를 싱크로맞추기 위해 등록일자와 동일하게 쿼리에서만 변경
                payment.RegAdmin = paymentMember.RegAdmin;
                payment.CounterNo = paymentMember.CounterNo;
                payment.CounterIp = paymentMember.CounterIp;

                //결제기본정보 입력
                string query = manager.GetQuery(Core.SQL.PaymentSql.InsertPaymentList, null, null);
                // If the query lookup returns null, nothing is inserted but result still becomes
                // true.
                if (query != null)
                {
                    conn.Execute(query, payment);
                }

                result = true;
            }
            catch (Exception ex)
            {
                HelperLogger.Log(LogLevel.ERROR,
                        string.Format("Payment Insert Fail ShopNo={0}, pcNo={1}, OID={2}", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid),
                        "", ex);
            }

            #region PaymentDetail 저장
            // Details are saved only after the header insert succeeds.
            if (result)
            {
                try
                {
                    // Stops at the first detail that fails. An exception in the loop is swallowed
                    // and leaves detailResult at its last value.
                    foreach (PaymentDetail paymentDetail in paymentDetailList)
                    {
                        detailResult = SetPaymentDetailInsert(payment, paymentDetail);
                        if (!detailResult)
                        {
                            break;
                        }
                    }
                }
                catch { }

                //PaymentDetail 저장 실패시 처리되었던 PaymentList, PaymentDetail 제거
                if (!detailResult)
                {
                    // Removes the header and any details already written, matched by shop, Oid,
                    // member and visit. With an empty paymentDetailList, detailResult stays false,
                    // so the header is deleted and false is returned.
                    SetPaymentDelete(payment.ShopNo, payment.Oid, payment.MemNo, payment.VisitKey);
                }
            }
            #endregion

            // Uses the non-short-circuit &, so the result is true only when the header and every
            // detail were saved.
            return result & detailResult;
        }


        /// <summary>
        /// PaymentDetail 저장
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="paymentDetail"></param>
        /// <returns></returns>
        public bool SetPaymentDetailInsert(Payment payment, PaymentDetail paymentDetail)
        {
            bool result = false;
            int supplyAmount = 0;
            int taxAmount = 0;

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager manager = new QueryManager();

                #region 부가세                
                // Tax is worked out only when the caller left TaxAmount at 0, using the same 1.1
                // split as the header; a nonzero TaxAmount is kept. Example: 5500 gives 5000
                // supply and 500 tax.
                if (paymentDetail.Amount > 0 && paymentDetail.TaxAmount == 0)
                {
                    supplyAmount = (int)Math.Round(paymentDetail.Amount / 1.1);
                    taxAmount = paymentDetail.Amount - supplyAmount;

                    paymentDetail.TaxAmount = taxAmount;        //부가세
                }
                #endregion

                // Copies the shared keys and dates from the header so each detail row matches its
                // payment by ShopNo and Oid.
                paymentDetail.ShopNo = payment.ShopNo;
                paymentDetail.Oid = payment.Oid;
                paymentDetail.RegDate = payment.RegDate;
                paymentDetail.ConfirmDate = payment.ConfirmDate;

                //결제상세정보 입력
                string query = manager.GetQuery(Core.SQL.PaymentSql.InsertPaymentDetail, null, null);
                if (query != null)
                {
                    conn.Execute(query, paymentDetail);
                }

                result = true;
            }
            catch (Exception ex)
            {
                // A false return here makes SetPaymentInsert stop and delete the whole payment.
                HelperLogger.Log(LogLevel.ERROR,
                        string.Format("PaymentDetail Insert Fail ShopNo={0}, pcNo={1}, OID={2}, TID={3}", payment.ShopNo, payment.PcNo, payment.Oid, paymentDetail.Tid),
                        "", ex);
            }
            return result;
        }

        /// <summary>
        /// PaymentList 삭제
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="oid"></param>
        /// <param name="memNo"></param>
        /// <param name="visitKey"></param>
        /// <returns></returns>
        public bool SetPaymentDelete(int shopNo, string oid, int memNo, string visitKey)
        {
            bool result = false;

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager manager = new QueryManager();

                string query;
                //지억변수
                var param = new DynamicParameters();
                // One parameter set serves both delete statements, so both tables are matched on
                // the same four keys.
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);
                param.Add("MemNo", memNo);
                param.Add("VisitKey", visitKey);
                //결제정보 리스트
                query = manager.GetQuery(Core.SQL.PaymentSql.DeletePaymentList, null, null);
                if (query != null)
                {
                    // The list row is deleted first. If this throws, the detail delete is skipped
                    // and false is returned without logging.
                    conn.Execute(query, param);
                }
                //결제정보 상세
                query = manager.GetQuery(Core.SQL.PaymentSql.DeletePaymentDetail, null, null);
                if (query != null)
                {
                    conn.Execute(query, param);
                }

                result = true;
            }
            catch { }

            // Returns false only when an exception occurred. A null query lookup still counts as
            // success.
            return result;

        }
        /// <summary>
        /// PaymentList 취소 업데이트
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="oid"></param>
        /// <param name="memNo"></param>
        /// <param name="visitKey"></param>
        /// <returns></returns>
        public bool SetPaymentCancelUpdate(int shopNo, string oid, int memNo, string visitKey
            , int amount, string now)
        {
            bool result = false;

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager manager = new QueryManager();

                string query;
                //지억변수
                var param = new DynamicParameters();
                // CancelAmount and CancelDate go to both the list and detail updates. The date is
                // passed as the caller's string, unchanged.
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);
                param.Add("MemNo", memNo);
                param.Add("VisitKey", visitKey);
                param.Add("CancelAmount", amount);
                param.Add("CancelDate", now);
                //결제정보 리스트
                query = manager.GetQuery(Core.SQL.PaymentSql.UpdatePaymentListCancel, null, null);
                if (query != null)
                {
                    conn.Execute(query, param);
                }
                //결제정보 상세
                query = manager.GetQuery(Core.SQL.PaymentSql.UpdatePaymentDetailCancel, null, null);
                if (query != null)
                {
                    conn.Execute(query, param);
                }

                // Set even if one or both query lookups returned null. Exceptions are swallowed
                // without logging.
                result = true;
            }
            catch { }

            return result;
        }
        /// <summary>
        /// PaymentList Status 업데이트
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="oid"></param>
        /// <param name="memNo"></param>
        /// <param name="visitKey"></param>
        /// <returns></returns>
        public bool SetPaymentStatusUpdate(int shopNo, string oid, int memNo, string visitKey
            , int status, string now)
        {
            bool result = false;

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager manager = new QueryManager();

                string query;
                //지억변수
                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);
                param.Add("MemNo", memNo);
                param.Add("VisitKey", visitKey);
                param.Add("Status", status);
                // Both tables get the same Status and a ConfirmDate taken from now.
                param.Add("ConfirmDate", now);
                //결제정보 리스트
                query = manager.GetQuery(Core.SQL.PaymentSql.UpdatePaymentListStatus, null, null);
                if (query != null)
                {
                    conn.Execute(query, param);
                }
                //결제정보 상세
                query = manager.GetQuery(Core.SQL.PaymentSql.UpdatePaymentDetailStatus, null, null);
                if (query != null)
                {
                    conn.Execute(query, param);
                }

                result = true;
            }
            catch { }

            // Returns false only when an exception was swallowed. If the list update succeeded and
            // the detail update failed, the list change stays.
            return result;
        }
    }
}
