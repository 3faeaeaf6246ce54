/*
 * Reverses ticket and goods sales and issues the free service ticket that a goods purchase can
 * include, writing negated report, goods and system log entries as it goes. TicketSaleCancel marks
 * the ticket refunded, builds a negated payment breakdown from the earlier report log or from the
 * payment list, then adjusts the member's usage money and any waiting-member record.
 * GoodsSaleCancel cancels the order, restores stock, and for orders with a non-zero status writes
 * negated goods and report logs per line before cancelling a linked service ticket through
 * GoodsSaleServiceTicketCancel. GoodsSaleServiceTicket creates that service ticket with category
 * 10101, and both ticket cancels log category 10104. Each public method returns false after
 * logging any exception, and system log entries are handed back through an out list.
 */
using System;
using System.Collections.Generic;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// 회원 요금제 취소
        /// 1.요금제 상태 업데이트
        /// 2.요금제결제 리포트로그 추가
        /// 3.시스템 로그 추가
        /// 4.회원 이용금액 업데이트
        /// 5.입실대기 여부 확인
        /// 6.입실대기회원의 요금제 이용내역이 있으면 업데이트, 없으면 입실대기 회원 정보 삭제
        /// </summary>
        public bool TicketSaleCancel(PaymentMember paymentMember, List<PaymentDetail> paymentList, SalesTicket salesTicketInfo, string cancelReason, out List<ResultSystemLog> systemLogList)
        {
            // ret only becomes true after every step has run; any exception jumps to the catch,
            // which logs and leaves it false.
            bool ret = false;
            SystemLogService systemLogService = new SystemLogService();
            // The out list is assigned before the try, so callers get an empty list rather than
            // null when an early step throws.
            systemLogList = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();

            try
            {
                // 1.요금제 상태 업데이트
                SetSalesTicketRefund(paymentMember.ShopNo, salesTicketInfo.TicketKey);

                // 2.요금제결제 리포트로그 추가
                int payMoney = salesTicketInfo.TicketMoney - salesTicketInfo.DiscountMoney - salesTicketInfo.DischargeMoney;

                // The lookup uses category 10101, the same category GoodsSaleServiceTicket writes
                // for a new ticket, to find the earlier report log entry for this order id.
                int paymentType = int.Parse("10101");
                // The whole ticket cancel depends on reportLog being returned here, because its
                // VisitKey is read right after.
                ReportLog reportLog = GetReportLogInfo(paymentMember.ShopNo, paymentType, paymentMember.Oid);

                // An empty paymentInfo after the next block is the signal to rebuild the breakdown
                // from paymentList instead.
                string paymentInfo = "";

                // 요금제 결제정보 가져온후 (-) 로 변경하고 저장
                if (reportLog.VisitKey != "")
                {
                    // TBL_REPORTLOG 내역이 있는 경우
                    try
                    {
                        // The stored text has the form {key:amount,key:amount}; braces are
                        // trimmed, then pairs split on commas and each pair on a colon. For
                        // example {0:3000,1:5000} yields 0:-3000 and 1:-5000.
                        string[] payArray = reportLog.PaymentInfo.Trim('{', '}').Split(',');
                        List<string> payList = new List<string>();
                        foreach (string s in payArray)
                        {
                            string[] item = s.Split(':');
                            string paytype = item[0];
                            // A pair with no colon or a non-numeric amount throws here; the empty
                            // catch below then leaves paymentInfo empty, so the fallback rebuild
                            // runs.
                            int amount = int.Parse(item[1]);

                            // Only positive amounts are flipped, so zero stays zero and an already
                            // negative amount is kept as it is rather than turned positive.
                            if (amount > 0)
                            {
                                amount *= -1;
                            }

                            payList.Add($"{paytype}:{amount}");
                        }

                        // paymentInfo is assigned only after every pair parsed, so a failure
                        // partway leaves no half-built string.
                        paymentInfo = "{" + string.Join(",", payList) + "}";
                    }
                    catch
                    {
                    }
                }

                // Rebuild path: the paid amount is spread over the payment types in a fixed order
                // and each share is stored negated.
                if (paymentInfo.Length == 0)
                {
                    // 요금제 결제정보가 없는 경우 (-) 로 저장처리
                    int cash = 0, cardMoney = 0, alvafenMoney = 0, kakaoMoney = 0, renlarenMoney = 0;
                    int useCash = 0, useCardMoney = 0, useAlvafenMoney = 0, useKakaoMoney = 0, useRenlarenMoney = 0;
                    // Each payment type keeps only the last amount seen, so two entries of the
                    // same type do not add up; types other than 0, 1, 4, 5 and 6 are ignored.
                    foreach (PaymentDetail pd in paymentList)
                    {
                        paymentType = pd.PaymentType;
                        switch (paymentType)
                        {
                            case 0:
                                cash = pd.Amount;
                                break;
                            case 1:
                                cardMoney = pd.Amount;
                                break;
                            case 4:
                                alvafenMoney = pd.Amount;
                                break;
                            case 5:
                                kakaoMoney = pd.Amount;
                                break;
                            case 6:
                                renlarenMoney = pd.Amount;
                                break;
                        }
                    }

                    // The amount to reverse is taken from alvafenMoney first, then renlarenMoney,
                    // kakaoMoney, cardMoney and cash. Example: payMoney 8500, alvafenMoney 3000,
                    // cardMoney 20000 gives useAlvafenMoney 3000, leaving 5500, then useCardMoney
                    // 5500, leaving 0.
                    if (payMoney > 0)
                    {
                        if (alvafenMoney > 0)
                        {
                            // Math.Min caps the share at what is still owed, so a bucket larger
                            // than the price never takes more than payMoney.
                            int usemoney = Math.Min(payMoney, alvafenMoney);
                            useAlvafenMoney = usemoney;
                            alvafenMoney -= usemoney;
                            payMoney -= usemoney;
                        }
                    }

                    if (payMoney > 0)
                    {
                        if (renlarenMoney > 0)
                        {
                            int usemoney = Math.Min(payMoney, renlarenMoney);
                            useRenlarenMoney = usemoney;
                            renlarenMoney -= usemoney;
                            payMoney -= usemoney;
                        }
                    }

                    if (payMoney > 0)
                    {
                        if (kakaoMoney > 0)
                        {
                            int usemoney = Math.Min(payMoney, kakaoMoney);
                            useKakaoMoney = usemoney;
                            kakaoMoney -= usemoney;
                            payMoney -= usemoney;
                        }
                    }

                    if (payMoney > 0)
                    {
                        if (cardMoney > 0)
                        {
                            int usemoney = Math.Min(payMoney, cardMoney);
                            useCardMoney = usemoney;
                            cardMoney -= usemoney;
                            payMoney -= usemoney;
                        }
                    }

                    // If payMoney is still positive after cash, the leftover is not recorded in
                    // any payment field.
                    if (payMoney > 0)
                    {
                        if (cash > 0)
                        {
                            int usemoney = Math.Min(payMoney, cash);
                            useCash = usemoney;
                            cash -= usemoney;
                            payMoney -= usemoney;
                        }
                    }

                    // Only the used shares go into the report, each negated; zero shares stay
                    // zero.
                    VallaVia.Model.ReportPaymentInfo reportPaymentInfo = new ReportPaymentInfo();
                    reportPaymentInfo.Cash = useCash * -1;
                    reportPaymentInfo.CardMoney = useCardMoney * -1;
                    reportPaymentInfo.AlvafenPay = useAlvafenMoney * -1;
                    reportPaymentInfo.RenlarenPay = useRenlarenMoney * -1;
                    reportPaymentInfo.KakaoPay = useKakaoMoney * -1;

                    // HelperCommon.ToPaymentString turns the negated shares into the same braced
                    // text form that the parse branch produces.
                    paymentInfo = HelperCommon.ToPaymentString(reportPaymentInfo);
                }

                // 요금제 결제정보 추가
                ReportLog reportLogTicket = new ReportLog()
                {
                    Cate = int.Parse("10104"),
                    PayType = 1,
                    TicketNo = salesTicketInfo.TicketNo,
                    TicketKey = salesTicketInfo.TicketKey,
                    ProductName = salesTicketInfo.TicketName,
                    TotalAmount = salesTicketInfo.TicketMoney * -1,
                    Amount = (salesTicketInfo.TicketMoney - salesTicketInfo.DiscountMoney - salesTicketInfo.DischargeMoney) * -1,
                    Cash = salesTicketInfo.Cash * -1,
                    DiscountMoney = salesTicketInfo.DiscountMoney * -1,
                    DischargeMoney = salesTicketInfo.DischargeMoney * -1,
                    FixPayMoney = 0,
                    PaymentInfo = paymentInfo,
                    Detail = "요금제 취소",
                    CancelReason = cancelReason
                };

                // The new entry carries category 10104 and negates the ticket price, the paid
                // amount (price minus discount and discharge), cash, discount and discharge, with
                // FixPayMoney set to 0.
                SetReportLogInsert(paymentMember, reportLogTicket);

                // 3.시스템 로그 추가

                string tempStr = string.Format("[{0}], {1}원 결제취소", salesTicketInfo.TicketName, HelperCommon.AddComma(salesTicketInfo.TicketMoney - salesTicketInfo.DiscountMoney - salesTicketInfo.DischargeMoney));

                // The message shows the paid amount, price minus discount and discharge; the
                // reason goes into its own argument.
                ResultSystemLog systemLog = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.TicketSaleCancel, tempStr, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, salesTicketInfo.TicketKey,
                                        paymentMember.PaymentType.ToString(), paymentMember.RegAdmin, cancelReason, null);
                // One system log entry is returned for a ticket cancel.
                systemLogList.Add(systemLog);

                // 4.회원 이용금액 업데이트
                if (paymentMember.GradeNo > 1)
                {
                    // Only grades above 1 have usage money; it is reduced by the paid amount.
                    // Example: price 10000, discount 1000, discharge 500 passes -8500.
                    commonService.SetMemberUseMoney(paymentMember.ShopNo, paymentMember.MemNo, ((salesTicketInfo.TicketMoney - salesTicketInfo.DiscountMoney - salesTicketInfo.DischargeMoney) * -1));
                }

                // 5.입실대기 회원 정보 확인
                string waitCheck = commonService.GetWaitMemberCheck(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo);
                // An empty string means the member is not on the waiting list, and the
                // waiting-member steps are skipped.
                if (waitCheck != "")
                {
                    // 대기회원으로 등록되어있는 경우 처리
                    List<SalesTicket> salesTicketList = commonService.GetSalesTicketList(paymentMember.ShopNo, paymentMember.VisitKey, paymentMember.MemNo, paymentMember.GradeNo);

                    // If tickets still remain for the visit, the waiting record is kept and
                    // pointed at the first ticket in the list.
                    if (salesTicketList != null && salesTicketList.Count > 0)
                    {
                        // 6.대기회원의 요금제 이용내역이 있으면 업데이트, 
                        if (paymentMember.GradeNo == 1)
                        {
                            // 비회원은 visitkey 체크
                            if (waitCheck == paymentMember.VisitKey)
                            {
                                // Grade 1 updates the waiting ticket only when the waiting check
                                // returned this member's own visit key.
                                SetWaitMemberTicketUpdate(salesTicketList[0]);
                            }
                        }
                        else
                        {
                            // Other grades update it whatever visit key the waiting check
                            // returned.
                            SetWaitMemberTicketUpdate(salesTicketList[0]);
                        }
                    }
                    else
                    {
                        // With no tickets left, the waiting record is deleted; grade 1 deletes by
                        // its own visit key and also resets guest info, while other grades pass
                        // the value from the waiting check.
                        if (paymentMember.GradeNo == 1)
                        {
                            // 6.입실대기회원의 요금제 이용내역이 없으면 입실대기 회원 정보 삭제
                            SetWaitMemberDelete(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo, paymentMember.VisitKey);
                            // The 1 and 0 arguments are passed as they stand to reset the guest
                            // entry for this member number.
                            commonService.SetGuestInfo(paymentMember.ShopNo, paymentMember.MemNo, 1, 0);
                        }
                        else
                        {
                            // 6.입실대기회원의 요금제 이용내역이 없으면 입실대기 회원 정보 삭제
                            SetWaitMemberDelete(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo, waitCheck);
                        }
                    }
                }

                // Reached only after every step above completed without throwing.
                ret = true;
            }
            catch (Exception ex)
            {
                // The exception is logged with shop, PC and order id, and the method returns
                // false.
                HelperLogger.Log(LogLevel.ERROR, string.Format("TicketPaymentCancel Fail ShopNo={0}, pcNo={1}, OID={2}, 요금제결제취소실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            return ret;
        }

        /// <summary>
        /// orderStatus 0 only restocks and writes system logs; any other status also writes negated
        /// goods and report logs, reduces member goods money and may cancel a linked service
        /// ticket.
        /// </summary>
        public bool GoodsSaleCancel(PaymentMember paymentMember, int orderStatus, string cancelReason, out List<ResultSystemLog> systemLogList)
        {
            // As in the ticket cancel, true is returned only when nothing threw.
            bool ret = false;

            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            // One system log entry is added per order line or goods log line, depending on the
            // branch.
            systemLogList = new List<ResultSystemLog>();

            try
            {
                // 주문상태 일반, 주문한 상품 재고 업데이트 및 상품판매 결제정보 리포트로그에 추가
                // 일반 주문상태 취소인 경우 모두 복원

                SetGoodsOrderCancel(paymentMember.ShopNo, paymentMember.Oid, paymentMember.RegDate, paymentMember.RegAdmin);

                // Status 0 works from the order detail rows, not from goods logs, and writes no
                // goods or report log.
                if (orderStatus == 0)
                {
                    // 일반상품 - 하위로그에 로그 기록으로 처리
                    List<GoodsOrderDetail> orderList = GetGoodsOrderDetail(paymentMember.ShopNo, paymentMember.Oid);

                    // Each order line loads its product to decide whether it is a set.
                    foreach (GoodsOrderDetail order in orderList)
                    {
                        // The product row is also the source of the name used in the system log
                        // message.
                        Goods goods = GetGoodsInfo(paymentMember.ShopNo, order.GoodsNo);

                        // 묶음 상품
                        if (goods.GoodsType == int.Parse("3"))
                        {
                            // A set product (type 3) restores each component by its per-set count
                            // times the order count. Example: a set holding 2 of an item, ordered
                            // 3 times, restores 6.
                            List<Goods> subGoodsList = GetGoodsSetProductList(paymentMember.ShopNo, order.GoodsNo);

                            foreach (Goods subProd in subGoodsList)
                            {
                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, subProd.GoodsNo, subProd.GoodsCount * order.GoodsCount, true);
                            }
                        }
                        else
                        {
                            // A plain product restores exactly the ordered count.
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, order.GoodsNo, order.GoodsCount, true);
                        }

                        // 주문취소의 경우 상품로그는 쌓지 않고 시스템로그에만 쌓음
                        string goodsMemo = string.Format("[{0}] {1}개, {2}원 주문취소", goods.GoodsName, order.GoodsCount, HelperCommon.AddComma(order.GoodsMoney * order.GoodsCount));
                        // The system log is keyed to the member's ticket key, not to a product
                        // key.
                        ResultSystemLog systemLog = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GoodsOrderCancel, goodsMemo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey,
                                                paymentMember.PaymentType.ToString(), paymentMember.RegAdmin, cancelReason, null);
                        systemLogList.Add(systemLog);
                    }
                }
                else
                {
                    // 일반 주문을 제외한 다른 주문 (주문한 상품 재고 업데이트 및 상품판매 결제정보 리포트로그에 추가)

                    // 주문상품
                    List<GoodsLog> orderGoodsList = GetGoodsLogList(paymentMember.ShopNo, paymentMember.Oid, 0, 0);

                    // Filled only by the lookup after the loop and used for the linked service
                    // ticket.
                    SalesTicket salesTicketInfo = null;

                    // 상품수, 이용 서비스리스트 
                    foreach (GoodsLog goodsLog in orderGoodsList)
                    {
                        // goodsMemo without the reason is used for the report log and system log;
                        // fullGoodsMemo adds the reason after a comma for the goods log only.
                        string goodsMemo = string.Format("[{0}] {1}개, {2}원 결제취소", goodsLog.GoodsName, goodsLog.GoodsCount, HelperCommon.AddComma(goodsLog.GoodsMoney * goodsLog.GoodsCount));
                        string fullGoodsMemo = goodsMemo;
                        if (cancelReason != "")
                        {
                            fullGoodsMemo = fullGoodsMemo + ", " + cancelReason;
                        }

                        // 결제유형 값 (-) 처리
                        string paymentInfo = goodsLog.PaymentInfo;
                        // Stays empty when the log holds no payment info or when parsing fails,
                        // and that empty value is what both new log entries receive.
                        string newPaymentInfo = "";

                        try
                        {
                            // Same negation as in the ticket cancel: strip braces, split pairs,
                            // flip positive amounts.
                            if (paymentInfo.Length > 0)
                            {
                                paymentInfo = paymentInfo.Trim('{', '}');
                                List<string> payList = new List<string>();

                                foreach (string payItem in paymentInfo.Split(','))
                                {
                                    // A pair without a colon throws, and the empty catch below
                                    // leaves newPaymentInfo empty.
                                    string[] item = payItem.Split(':');

                                    string paytype = item[0];
                                    // The stored amount is parsed as an int, so a non-numeric
                                    // value also ends in the empty catch.
                                    int amount = int.Parse(item[1]);

                                    // 금액은 양수로 저장되므로 다시 원래 값으로 업데이트 해준다.
                                    if (amount > 0)
                                    {
                                        // Zero and negative amounts are copied unchanged.
                                        amount *= -1;
                                    }

                                    payList.Add($"{paytype}:{amount}");
                                }

                                // Built only after every pair parsed, so a failure never leaves a
                                // partial string.
                                newPaymentInfo = "{" + string.Join(",", payList) + "}";
                            }
                        }
                        catch
                        {
                        }

                        // 상품판매 로그 취소 결제내역 추가
                        GoodsLog orderLog = new GoodsLog()
                        {
                            GoodsNo = goodsLog.GoodsNo,
                            GoodsName = goodsLog.GoodsName,
                            GoodsType = goodsLog.GoodsType,
                            CategoryName = goodsLog.CategoryName,
                            Cate = int.Parse("5"),
                            GoodsMoney = goodsLog.GoodsMoney,
                            GoodsCount = goodsLog.GoodsCount * -1,
                            TotalAmount = goodsLog.TotalAmount * -1,
                            Amount = goodsLog.Amount * -1,
                            Cash = goodsLog.Cash * -1,
                            DiscountMoney = goodsLog.DiscountMoney * -1,
                            DischargeMoney = 0,
                            GoodsMemo = fullGoodsMemo,
                            OrderType = goodsLog.OrderType,
                            TicketPayMoney = goodsLog.TicketPayMoney * -1,
                            TicketPayTime = goodsLog.TicketPayTime * -1,
                            OrderIdx = goodsLog.OrderIdx,
                            SetParentGoodsNo = 0,
                            OptionParentGoodsNo = goodsLog.OptionParentGoodsNo,
                            JallaFenEventNo = goodsLog.JallaFenEventNo,
                            PaymentInfo = newPaymentInfo
                        };

                        // The reversing goods log uses category 5, negates counts and money
                        // fields, keeps the order index and option parent, and sets the set parent
                        // and discharge to 0.
                        SetGoodsLogInsert(paymentMember, orderLog);

                        // 리포트 로그에 추가
                        ReportLog reportLog = new ReportLog()
                        {
                            Cate = int.Parse("10304"),
                            PayType = 1,
                            ProductName = goodsLog.GoodsName,
                            TotalAmount = goodsLog.TotalAmount * -1,
                            Amount = goodsLog.Amount * -1,
                            Cash = goodsLog.Cash * -1,
                            DiscountMoney = goodsLog.DiscountMoney * -1,
                            DischargeMoney = 0,
                            FixPayMoney = goodsLog.TicketPayMoney * -1,
                            PaymentInfo = newPaymentInfo,
                            Detail = goodsMemo,
                            JallaFenEventNo = goodsLog.JallaFenEventNo,
                            CancelReason = cancelReason
                        };

                        // The report entry uses category 10304 and records the negated ticket pay
                        // money as FixPayMoney.
                        SetReportLogInsert(paymentMember, reportLog);

                        // 상품수량 복원, 결제로그 재추가
                        if (goodsLog.GoodsType == int.Parse("3"))
                        {
                            // For a set, its component logs are fetched by goods number and order
                            // index, and each gets a negated child log pointing back through
                            // SetParentGoodsNo.
                            List<GoodsLog> parentLogList = GetGoodsLogList(paymentMember.ShopNo, paymentMember.Oid, goodsLog.GoodsNo, goodsLog.OrderIdx);
                            foreach (GoodsLog setLog in parentLogList)
                            {
                                // 묶음으로 구성된 상품은 결제정보를 상품로그에 기록하지 않으므로 생략한다.
                                // 하위상품 주문정보 추가
                                GoodsLog suborderLog = new GoodsLog()
                                {
                                    GoodsNo = setLog.GoodsNo,
                                    GoodsName = setLog.GoodsName,
                                    GoodsType = setLog.GoodsType,
                                    CategoryName = setLog.CategoryName,
                                    Cate = int.Parse("5"),
                                    GoodsMoney = setLog.GoodsMoney,
                                    GoodsCount = setLog.GoodsCount * -1,
                                    GoodsMemo = fullGoodsMemo,
                                    OrderType = setLog.OrderType,
                                    OrderIdx = setLog.OrderIdx,
                                    SetParentGoodsNo = goodsLog.GoodsNo,
                                    OptionParentGoodsNo = 0
                                };

                                // Component logs carry no money or payment fields, only name,
                                // type, count and order data.
                                SetGoodsLogInsert(paymentMember, suborderLog);

                                // 재고관리에서 수량이 삭제된 경우임으로 상품 수량 추가
                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, setLog.GoodsNo, setLog.GoodsCount, true);
                            }
                        }
                        else
                        {
                            // 재고관리에서 수량이 삭제된 경우임으로 상품 수량 추가
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsLog.GoodsNo, goodsLog.GoodsCount, true);
                        }

                        // The system log uses the GoodsSaleCancel category, unlike the status-0
                        // branch, and takes the short memo.
                        ResultSystemLog systemLog = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GoodsSaleCancel, goodsMemo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey,
                                        paymentMember.PaymentType.ToString(), paymentMember.RegAdmin, cancelReason, null);
                        systemLogList.Add(systemLog);

                        // 일반회원 인 경우에만 이용금액 처리 진행
                        if (paymentMember.GradeNo > int.Parse("1"))
                        {
                            // Grades above 1 have their goods money reduced by the line's paid
                            // amount.
                            commonService.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, goodsLog.Amount * -1);
                        }
                    }

                    // Runs once after all lines; the lookup takes the order id and the value 2. A
                    // ticket whose Status is 0 is cancelled, other statuses are left alone.
                    if (commonService.GetSalesTicketInfo(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo, paymentMember.Oid, 2, out salesTicketInfo))
                    {
                        if (salesTicketInfo.Status == 0)
                        {
                            // The return value is not checked, so a failed service ticket cancel
                            // still lets this method return true.
                            GoodsSaleServiceTicketCancel(paymentMember, salesTicketInfo);
                        }
                    }
                }

                // Set only when both branches completed without an exception.
                ret = true;
            }
            catch (Exception ex)
            {
                // The exception is logged with shop, PC and order id, and the method returns
                // false.
                HelperLogger.Log(LogLevel.ERROR, string.Format("GoodsPaymentCancel Fail ShopNo={0}, pcNo={1}, OID={2}, 상품주문취소실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            return ret;
        }

        /// <summary>
        /// Creates a service ticket for a goods purchase from the ticket definition and returns its
        /// new key and name; both are empty if the definition cannot be loaded.
        /// </summary>
        public bool GoodsSaleServiceTicket(int shopNo, int pcNo, int memNo, string memName, int gradeNo, string gradeName, int memSex, int memAge, string visitKey, string oid, int paymentType, int ticketNo, string regDate, string regAdmin, string shopName, out string serviceTicketKey, out string serviceTicketName)
        {
            bool ret = false;

            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();

            // Outputs start empty so they are defined on every return path.
            serviceTicketKey = "";
            serviceTicketName = "";

            try
            {
                SalesTicket salesTicketInfo;

                // A missing definition is logged and returns false before any key is made or
                // anything is written.
                if (salesTicketService.GetTicketInfo(shopNo, ticketNo, out salesTicketInfo) == false)
                {
                    HelperLogger.Log(LogLevel.ERROR, string.Format("GoodsSalesTicket ShopNo={0}, pcNo={1}, OID={2}, MemNo={3}, MemName={4}, TicketNo={5}, 상품구매시 서비스시간 추가 실패", shopNo, pcNo, oid, memNo, memName, ticketNo), "", null);
                    return ret;
                }

                // The key is generated from the PC number and set before the inserts, so if an
                // insert throws the caller still gets this key while the return value is false.
                serviceTicketKey = HelperCommon.GetTicketKey(pcNo);
                serviceTicketName = salesTicketInfo.TicketName;

                // The loaded definition is reused as the new sale record by overwriting its shop,
                // visit, member, order and date fields; Status 0 is the value GoodsSaleCancel
                // checks for before cancelling.
                salesTicketInfo.ShopNo = shopNo;
                salesTicketInfo.VisitKey = visitKey;
                salesTicketInfo.TicketKey = serviceTicketKey;
                salesTicketInfo.PcNo = pcNo;
                salesTicketInfo.MemNo = memNo;
                salesTicketInfo.MemName = memName;
                salesTicketInfo.GradeNo = gradeNo;
                salesTicketInfo.GradeName = gradeName;
                salesTicketInfo.Status = 0;
                salesTicketInfo.PaymentType = paymentType;
                salesTicketInfo.Oid = oid;
                salesTicketInfo.SalesShopNo = shopNo;
                salesTicketInfo.SalesShopName = shopName;
                salesTicketInfo.RegDate = regDate;

                // The ticket row is inserted before the report log, so a failed report write
                // follows a ticket that already exists.
                salesTicketService.SetSalesTicketInsert(salesTicketInfo);

                // Category 10101 is the value TicketSaleCancel searches for. Start and end time
                // are both the registration date, and ServiceTime carries the ticket's available
                // time; no money fields are set here.
                ReportLog reportLog = new ReportLog()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = serviceTicketKey,
                    MemNo = memNo,
                    MemName = memName,
                    MemSex = memSex,
                    MemAge = memAge,
                    GradeNo = gradeNo,
                    GradeName = gradeName,
                    Cate = int.Parse("10101"),
                    PayType = 1,
                    TicketNo = salesTicketInfo.TicketNo,
                    StartTime = regDate,
                    EndTime = regDate,
                    PaymentType = paymentType,
                    ProductName = salesTicketInfo.TicketName,
                    Oid = oid,
                    SalesShopName = shopName,
                    Detail = salesTicketInfo.TicketName,
                    RegDate = regDate,
                    RegAdmin = regAdmin,
                    ServiceTime = salesTicketInfo.AvailTime
                };

                // Uses CommonService.SetReportLog with every field filled in here, not
                // SetReportLogInsert with a PaymentMember.
                commonService.SetReportLog(reportLog);

                // True only when both the ticket insert and the report log completed.
                ret = true;
            }
            catch (Exception ex)
            {
                // Logs shop, PC and order id; the out values keep whatever was set before the
                // failure.
                HelperLogger.Log(LogLevel.ERROR, string.Format("GoodsSalesTicket Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매시 서비스시간 추가 실패", shopNo, pcNo, oid), "", ex);
            }

            return ret;
        }

        // 상품 구매시 포함되는 서비스 요금제 취소 처리
        public bool GoodsSaleServiceTicketCancel(PaymentMember paymentMember, SalesTicket salesTicketInfo)
        {
            // Called from GoodsSaleCancel once per order, with a ticket whose Status is 0.
            bool ret = false;

            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();

            try
            {

                // The ticket is marked refunded first, the same step the full ticket cancel starts
                // with.
                SetSalesTicketRefund(paymentMember.ShopNo, salesTicketInfo.TicketKey);

                // The entry uses the cancel category 10104 like TicketSaleCancel, but has no money
                // fields; only the available time is negated, offsetting the ServiceTime written
                // by GoodsSaleServiceTicket.
                ReportLog reportLog = new ReportLog()
                {
                    Cate = int.Parse("10104"),
                    PayType = 1,
                    TicketNo = salesTicketInfo.TicketNo,
                    TicketKey = salesTicketInfo.TicketKey,
                    ProductName = salesTicketInfo.TicketName,
                    Detail = "서비스 요금제 취소",
                    ServiceTime = salesTicketInfo.AvailTime * -1
                };

                // SetReportLogInsert receives the member record, which supplies the member and
                // shop fields this entry leaves unset.
                SetReportLogInsert(paymentMember, reportLog);

                // Set only after both the refund and the report insert complete.
                ret = true;
            }
            catch (Exception ex)
            {
                // On failure the exception is logged with the order id and false is returned,
                // which GoodsSaleCancel ignores.
                HelperLogger.Log(LogLevel.ERROR, string.Format("GoodsSalesTicket Fail ShopNo={0}, pcNo={1}, OID={2}, 상품취소시 서비스시간 취소 실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            return ret;
        }
    }
}
