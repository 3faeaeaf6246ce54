/*
 * Records a goods sale for a payment member that has already been resolved. Each ClientGoodsSale
 * overload first writes one order header and its detail rows through SetGoodsOrderInsert. Only
 * when that insert succeeds does it walk the items a second time to write goods and report logs,
 * update display counts for the item or its set components, and collect system log entries in the
 * out list. The first overload takes pre-priced product items, keeps only sell type "4", and
 * spreads the mixed-payment charge balances across items in order. The second takes client goods
 * with nested option goods and numbers the items itself; for cash, credit card and AlvafenOrder
 * payments it only records stock updates and order entries. The last two methods store a kiosk
 * payment-gateway check log and reply with result code 0 or 800.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Linq.Expressions;
using VallaVia.Model;


namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// 상품 결제 일반/선불/무인매장 공통
        /// </summary>
        /// <param name="paymentMember"></param>
        /// <param name="productItems"></param>
        /// <param name="amount"></param>
        /// <param name="memo"></param>
        /// <param name="alvafenPayAmount">AlvafenPay 할인충전금 할당액(혼합결제 시 사용)</param>
        /// <param name="renlarenPayAmount">네이버페이 할인충전금 할당액(혼합결제 시 사용)</param>
        /// <returns></returns>
        public bool ClientGoodsSale(PaymentMember paymentMember, List<ReceiveJallaFenPaymentProductItem> productItems, int amount, string memo, bool IsGoodsSelfManage, out List<ResultSystemLog> systemLogList, int alvafenPayAmount = 0, int renlarenPayAmount = 0)
        {
            // Stays false until every step has run, so the early return after a failed order
            // insert and the catch path both give the caller false.
            bool result = false;
            CommonService common = new CommonService();
            SystemLogService systemLogSvc = new SystemLogService();
            // Created before any work, so the caller always gets a non-null list. Entries added
            // before a failure stay in it.
            systemLogList = new List<ResultSystemLog>();
            // Running balances for the combined-card split, shared by every item of this call and
            // used up in item order. Earlier items draw on them first; for example,
            // alvafenPayAmount 4000 and a first item of 5000 leave this at 0.
            int alvafenPayRemaining = alvafenPayAmount;
            int renlarenPayRemaining = renlarenPayAmount;

            try
            {
                // The header stores the caller's amount as TotalAmount, with zero MoneyToPay and
                // ticket fields. The per-item money is worked out later from the catalog.
                GoodsOrder goodsOrder = new GoodsOrder()
                {
                    Status = IsGoodsSelfManage ? 1 : 3,     // 무인매장면 1.결제완료 아니면 3.처리완료 
                    CookState = 0,
                    OrderType = 1,
                    OrderRequest = memo,
                    MoneyToPay = 0,
                    TotalAmount = amount,
                    TicketPayMoney = 0,
                    TicketPayTime = 0
                };

                List<GoodsOrderDetail> orderDetailList = new List<GoodsOrderDetail>();

                foreach (var item in productItems)
                {
                    // Only sell type "4" rows become goods orders, and the value is compared after
                    // trimming. The second loop applies the same filter, so both loops must keep
                    // it identical or the details and logs stop matching.
                    if (item.SellType.Trim() != "4") { continue; }

                    // ProductCode and ParentCode must be numeric strings. int.Parse throws on
                    // anything else, the catch then returns false, and the order header is never
                    // written because the insert comes after this loop.
                    GoodsOrderDetail goodsOrderDetail = new GoodsOrderDetail()
                    {
                        OrderIdx = item.ProductIndex,
                        GoodsNo = int.Parse(item.ProductCode.Trim()),
                        GoodsName = item.ProductName.Trim(),
                        GoodsMoney = item.ProductPrice,
                        GoodsCount = item.ProductCount,
                        OptionParentGoodsNo = int.Parse(item.ParentCode.Trim()),
                        JallaFenEventNo = item.EventSeq
                    };

                    orderDetailList.Add(goodsOrderDetail);
                }

                // The order and its details go in before anything else. If this insert reports
                // failure, nothing more is written and false comes back with an empty log list.
                if (!SetGoodsOrderInsert(paymentMember, goodsOrder, orderDetailList))
                {
                    HelperLogger.Log(LogLevel.ERROR, string.Format("ClientGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid));
                    return result;
                }

                // Second pass over the same filtered rows, now that the order exists. Each row
                // yields a goods log, a report log, display count updates, system log entries and,
                // for ticket goods, granted service time.
                foreach (var item in productItems)
                {
                    if (item.SellType.Trim() != "4") { continue; }

                    // These parses cannot fail here, since the first loop already parsed the same
                    // strings successfully.
                    int goodsNo = int.Parse(item.ProductCode.Trim());
                    string goodsName = item.ProductName.Trim();
                    int money = item.ProductPrice;
                    int count = item.ProductCount;
                    int orderIndex = item.ProductIndex;
                    int parntGoodsNo = int.Parse(item.ParentCode.Trim());
                    int eventSeq = item.EventSeq;

                    // Shop catalog record for the item. Its GoodsMoney is the list price used for
                    // the discount, and its GoodsType and TicketNo drive the set and service-time
                    // branches below.
                    Goods goodsInfo = GetGoodsInfo(paymentMember.ShopNo, goodsNo);

                    string goodsMemo = "";
                    // The memo is reused as the goods log memo, the report log detail and the sale
                    // system log text, so all three show the same wording.
                    if (IsGoodsSelfManage)
                    {
                        goodsMemo = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", goodsName, count, HelperCommon.AddComma((long)(money * count)));
                    }
                    else
                    {
                        goodsMemo = string.Format("[{0}] {1}개, {2}원 판매", goodsName, count, HelperCommon.AddComma((long)(money * count)));
                    }

                    // The discount is list price minus sold price, clamped at zero so a sale above
                    // list price records no discount. Example: list 3000 and sold 2500 gives 500;
                    // sold 3500 gives -500, clamped to 0.
                    int discountMoney = goodsInfo.GoodsMoney - money;
                    if (discountMoney < 0) { discountMoney = 0; }

                    int goodsMoney = money + discountMoney; // 할인후 판매될 금액
                    int totalAmount = goodsMoney * count;   // 총 결제 금액
                    int totalDiscountMoney = discountMoney * count;          // 총 할인 금액

                    // Whichever way the clamp went, this comes out to the sold price times count.
                    // Example: list 3000, sold 2500, count 2 gives goodsMoney 3000, totalAmount
                    // 6000, totalDiscountMoney 1000 and amountCash 5000. Sold 3500 gives 3500,
                    // 7000, 0 and 7000.
                    int amountCash = totalAmount - totalDiscountMoney;       // 현금/카드로 결제할 금액
                    // For payment types other than the three handled below, this keeps its default
                    // values and is serialized that way into both logs.
                    ReportPaymentInfo paymentInfo = new ReportPaymentInfo();

                    // 혼합결제 시: AlvafenPay/네이버페이 할인충전금 각각 할당
                    if (paymentMember.PaymentType == (int)PaymentMethod.AlvafenPay)
                    {
                        // A single-method payment puts the whole item amount on one field. The
                        // alvafenPayAmount and renlarenPayAmount arguments are not read on this
                        // path.
                        paymentInfo.AlvafenPay = amountCash;
                    }
                    else if (paymentMember.PaymentType == (int)PaymentMethod.RenlarenPay)
                    {
                        paymentInfo.RenlarenPay = amountCash;
                    }
                    else if (paymentMember.PaymentType == (int)PaymentMethod.CreditCardCombine)
                    {
                        // For a combined card payment, the item amount is filled from the
                        // remaining AlvafenPay balance first, then from the RenlarenPay balance.
                        // Anything still left in remaining is not written to paymentInfo. Example:
                        // balances 4000 and 3000 with an item of 5000 assign 4000 and 1000,
                        // leaving 0 and 2000. A next item of 3000 then gets 0 and 2000, with 1000
                        // unassigned.
                        int alvafenPayAssigned = 0, renlarenPayAssigned = 0;
                        int remaining = amountCash;

                        // AlvafenPay 할당
                        if (remaining > 0 && alvafenPayRemaining > 0)
                        {
                            // Math.Min keeps each assignment within both the item's unpaid amount
                            // and the balance still left.
                            int assign = Math.Min(remaining, alvafenPayRemaining);
                            alvafenPayAssigned = assign;
                            alvafenPayRemaining -= assign;
                            remaining -= assign;
                        }

                        // 네이버페이 할당
                        if (remaining > 0 && renlarenPayRemaining > 0)
                        {
                            int assign = Math.Min(remaining, renlarenPayRemaining);
                            renlarenPayAssigned = assign;
                            renlarenPayRemaining -= assign;
                            remaining -= assign;
                        }

                        paymentInfo.AlvafenPay = alvafenPayAssigned;
                        paymentInfo.RenlarenPay = renlarenPayAssigned;
                    }

                    // Cash is 0 and Amount holds the sold total. DiscountMoney is the discount for
                    // the whole line, so TotalAmount minus DiscountMoney always equals Amount, for
                    // example 6000 - 1000 = 5000.
                    GoodsLog goodsLog = new GoodsLog()
                    {
                        GoodsNo = goodsNo,
                        GoodsName = goodsName,
                        GoodsType = goodsInfo.GoodsType,
                        CategoryName = goodsInfo.CategoryName,
                        Cate = int.Parse("2"),        // 판매
                        GoodsMoney = goodsMoney,
                        GoodsCount = count,
                        TotalAmount = totalAmount,
                        Amount = amountCash,
                        Cash = 0,
                        DiscountMoney = totalDiscountMoney,
                        DischargeMoney = 0,
                        GoodsMemo = goodsMemo,
                        OrderType = 1,
                        TicketPayMoney = 0,
                        TicketPayTime = 0,
                        OrderIdx = orderIndex,
                        SetParentGoodsNo = 0,
                        OptionParentGoodsNo = parntGoodsNo,
                        JallaFenEventNo = eventSeq,
                        OrderRequest = memo,
                        PaymentInfo = HelperCommon.ToPaymentString(paymentInfo)
                    };
                    // The goods log is written before the report log, and both carry the same
                    // serialized payment info string.
                    SetGoodsLogInsert(paymentMember, goodsLog);

                    ReportLog reportLog = new ReportLog()
                    {
                        Cate = int.Parse("10301"),        //상품 판매
                        PayType = 1,
                        ProductName = goodsName,
                        TotalAmount = totalAmount,
                        Amount = amountCash,
                        Cash = 0,
                        DiscountMoney = totalDiscountMoney,
                        DischargeMoney = 0,
                        FixPayMoney = 0,
                        PaymentInfo = HelperCommon.ToPaymentString(paymentInfo),
                        Detail = goodsMemo,
                        JallaFenEventNo = eventSeq
                    };
                    // The report log repeats the goods log figures for the same line, with
                    // FixPayMoney 0 because no ticket money is used in this overload.
                    SetReportLogInsert(paymentMember, reportLog);

                    // For a set, the parent line is logged above. Each component then gets its own
                    // goods log, linked by SetParentGoodsNo, and a display count update scaled by
                    // the set quantity; the set itself gets no display update. Example: a set
                    // holding 2 of a component, sold 3 times, updates that component by 6.
                    if (goodsInfo.GoodsType == (int)GoodsTypeEnum.SET) // 세트
                    {
                        List<Goods> goodsSetInfo = GetGoodsSetProductList(paymentMember.ShopNo, goodsNo);

                        foreach (var setItem in goodsSetInfo)
                        {
                            // Component logs carry only quantity, price and linkage. The amount,
                            // discount and payment info fields keep their default values.
                            GoodsLog goodsLogSet = new GoodsLog()
                            {
                                GoodsNo = setItem.GoodsNo,
                                GoodsName = setItem.GoodsName,
                                GoodsType = setItem.GoodsType,
                                CategoryName = setItem.CategoryName,
                                Cate = int.Parse("2"),
                                GoodsMoney = setItem.GoodsMoney,
                                GoodsCount = setItem.GoodsCount * count,
                                GoodsMemo = goodsMemo,
                                OrderType = 1,
                                OrderIdx = orderIndex,
                                SetParentGoodsNo = goodsNo,
                                OptionParentGoodsNo = 0
                            };
                            SetGoodsLogInsert(paymentMember, goodsLogSet);

                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, setItem.GoodsNo, setItem.GoodsCount * count, false);
                        }
                    }
                    else
                    {
                        // Non-set goods update their own display count by the sold quantity.
                        SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo, count, false);

                    }

                    // Order entries are logged only for staffed sales. Self-managed sales get just
                    // the sale entry below.
                    if (!IsGoodsSelfManage)
                    {
                        ResultSystemLog systemLogOrder = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", goodsName, count), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                        systemLogList.Add(systemLogOrder);
                    }

                    // The category follows IsGoodsSelfManage. Each returned entry is appended to
                    // the out list in the order it was written.
                    ResultSystemLog systemLog = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, (IsGoodsSelfManage ? SystemLogCateEnum.GOODS_AUTO_SALE : SystemLogCateEnum.GOODS_SALE), goodsMemo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                    systemLogList.Add(systemLog);

                    // 부모상품이 서비스이용권인 경우 서비스 지급
                    if (parntGoodsNo == 0 && goodsInfo.TicketNo > 0)
                    {
                        string endDate;
                        string endTime;

                        // The new end date and time come back through the out parameters and are
                        // used only for the follow-up log entry.
                        GoodsSaleServiceTicket(paymentMember.ShopNo, paymentMember.PcNo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.GradeName, paymentMember.MemSex, paymentMember.MemAge, paymentMember.VisitKey, paymentMember.Oid, paymentMember.PaymentType, goodsInfo.TicketNo, paymentMember.RegDate, paymentMember.RegAdmin, paymentMember.ShopName, out endDate, out endTime);

                        // Members with GradeNo above 1 are shown with their member number in
                        // parentheses; everyone else is shown by name only.
                        string memberText = paymentMember.GradeNo > 1 ? paymentMember.MemName + "(" + paymentMember.MemNo.ToString() + ")" : paymentMember.MemName;

                        string memoText = string.Format("{0}에게 [{1}] 서비스시간 지급", memberText, endTime);

                        // The end date is passed in the position where the other entries pass
                        // TicketKey.
                        ResultSystemLog systemLogServiceTime = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.SERVICE_TIME_ADD, memoText, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, endDate, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                        systemLogList.Add(systemLogServiceTime);
                    }
                }

                // 일반회원일경우 상품 판매금액 리턴(로그 입력 아님)   
                if (paymentMember.GradeNo > 1)
                {
                    // Runs once after all rows, and only for GradeNo above 1. It uses the caller's
                    // amount, not a sum of the per-row amounts.
                    common.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, amount);
                }

                result = true;
            }
            catch (Exception ex)
            {
                // Any exception ends here, for example a FormatException from int.Parse. The catch
                // only logs, makes no calls to undo earlier writes, and leaves result false.
                HelperLogger.Log(LogLevel.ERROR, string.Format("ClientGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            return result;
        }

        /// <summary>
        /// 상품 결제
        /// </summary>
        /// <param name="paymentMember"></param>
        /// <param name="goodsList"></param>
        /// <param name="amount">실질 결제 금액</param>
        /// <param name="tenderedAmount">회원이 결제시 냄 : amount/tenderedAmount</param>
        /// <param name="memo"></param>
        /// <param name="systemLogList"></param>
        /// <returns></returns>
        public bool ClientGoodsSale(PaymentMember paymentMember, List<ReceiveClientPaymenGoodsList> goodsList, int amount, int tenderedAmount, string memo, bool IsGoodsSelfManage, out List<ResultSystemLog> systemLogList)
        {
            // Same false-on-failure contract and out list handling as the other overload.
            bool result = false;
            CommonService common = new CommonService();
            SystemLogService systemLogSvc = new SystemLogService();
            systemLogList = new List<ResultSystemLog>();

            int orderIndex = 0;
            int status = 3; // 1.결제완료(무인판매기상품) 2.조리중 3.처리완료(관리페이지 즉시 처리) 4.주문취소
            int moneyToPay = 0;
            int totalAmount = 0;
            int ticketPayMoney = 0;
            int ticketPayTime = 0;

            // 무인매장 상품 판매
            if (IsGoodsSelfManage)
            {
                // A self-managed sale takes status 1 whatever the payment type.
                status = 1;
            }
            else
            {
                // Staffed sales paid by cash, credit card or AlvafenOrder get status 0; any other
                // payment type keeps status 3.
                if (paymentMember.PaymentType == (int)PaymentMethod.Cash || paymentMember.PaymentType == (int)PaymentMethod.CreditCard || paymentMember.PaymentType == (int)PaymentMethod.AlvafenOrder) // 서비스 없이 일반 결제
                {
                    status = 0; // 대기상태(무인키오스크에서 즉시 결제시)
                }
            }

            // For a Ticket payment, amount goes to TicketPayMoney and tenderedAmount to
            // TicketPayTime, while MoneyToPay and TotalAmount stay 0. Otherwise tenderedAmount
            // becomes MoneyToPay and amount becomes TotalAmount. The local totalAmount therefore
            // stays 0 on the Ticket path, and that value later reaches SetMemberGoodsMoney.
            if (paymentMember.PaymentType == (int)PaymentMethod.Ticket)
            {
                ticketPayMoney = amount;
                ticketPayTime = tenderedAmount;
            }
            else // 상품 결제시
            {
                moneyToPay = tenderedAmount; // 기본적으로 JallaFen Key 에 저장되야 할 실질 금액
                totalAmount = amount; // 상품 결제 금액
            }

            try
            {
                // 주문 마스터 테이블
                GoodsOrder goodsOrder = new GoodsOrder()
                {
                    Status = status,
                    CookState = 0,
                    OrderType = 1,
                    OrderRequest = memo,
                    MoneyToPay = moneyToPay,
                    TotalAmount = totalAmount,
                    TicketPayMoney = ticketPayMoney,
                    TicketPayTime = ticketPayTime
                };

                // 주문 상품 테이블
                List<GoodsOrderDetail> orderDetailList = new List<GoodsOrderDetail>();

                // Top-level goods are numbered from 1 in list order, and option rows reuse their
                // parent's number. The logging loop below recounts the same way, so both must walk
                // goodsList in the same order.
                orderIndex = 0;
                foreach (var item in goodsList)
                {
                    orderIndex += 1;

                    // Goods names come from the shop catalog through GetGoodsName, not from the
                    // client payload.
                    GoodsOrderDetail goodsOrderDetail = new GoodsOrderDetail()
                    {
                        OrderIdx = orderIndex,
                        GoodsNo = item.GoodsNo,
                        GoodsName = GetGoodsName(paymentMember.ShopNo, item.GoodsNo),
                        GoodsMoney = item.GoodsPrice,
                        GoodsCount = item.GoodsCount,
                        OptionParentGoodsNo = 0,
                        JallaFenEventNo = item.GoodsEventCode
                    };

                    orderDetailList.Add(goodsOrderDetail);

                    // 상품 결제인 경우 옵션 상품 처리
                    foreach (var optionItem in item.OptionGoodsList)
                    {
                        // Option rows link to their parent through OptionParentGoodsNo and carry
                        // no event number.
                        GoodsOrderDetail goodsOrderDetailOption = new GoodsOrderDetail()
                        {
                            OrderIdx = orderIndex,
                            GoodsNo = optionItem.GoodsNo,
                            GoodsName = GetGoodsName(paymentMember.ShopNo, optionItem.GoodsNo),
                            GoodsMoney = optionItem.GoodsPrice,
                            GoodsCount = optionItem.GoodsCount,
                            OptionParentGoodsNo = item.GoodsNo
                        };

                        orderDetailList.Add(goodsOrderDetailOption);
                    }                    
                }

                // If the order insert fails, no stock, log or ticket work follows and false is
                // returned.
                if (!SetGoodsOrderInsert(paymentMember, goodsOrder, orderDetailList))
                {
                    HelperLogger.Log(LogLevel.ERROR, string.Format("ClientGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid));
                    return result;
                }

                // 서비스 없이 일반 결제
                if (paymentMember.PaymentType == (int)PaymentMethod.Cash || paymentMember.PaymentType == (int)PaymentMethod.CreditCard || paymentMember.PaymentType == (int)PaymentMethod.AlvafenOrder)
                {
                    // On this path only display counts are updated and order entries written. No
                    // goods log, report log, service time or member goods money is recorded, and
                    // IsGoodsSelfManage does not change what is logged.
                    foreach (var item in goodsList)
                    {
                        Goods goodsInfo = GetGoodsInfo(paymentMember.ShopNo, item.GoodsNo);

                        // 먼저 상품 구매수를 업그레이드(이유: 서비스 이용권 수량 체크때문)
                        if (goodsInfo.GoodsType == (int)GoodsTypeEnum.SET) // 세트
                        {
                            List<Goods> goodsSetInfo = GetGoodsSetProductList(paymentMember.ShopNo, item.GoodsNo);

                            foreach (var setItem in goodsSetInfo)
                            {
                                // Set components are scaled by the number of sets bought.
                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, setItem.GoodsNo, setItem.GoodsCount * item.GoodsCount, false);
                            }
                        }
                        else
                        {
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, item.GoodsNo, item.GoodsCount, false);
                        }

                        // The order entry uses the catalog name from goodsInfo.
                        ResultSystemLog systemLogOrder = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", goodsInfo.GoodsName, item.GoodsCount), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                        systemLogList.Add(systemLogOrder);


                        // 주문 상품 처리
                        foreach (var optionItem in item.OptionGoodsList)
                        {
                            // Options update their own display count directly, with no set
                            // expansion.
                            Goods goodsInfoOption = GetGoodsInfo(paymentMember.ShopNo, optionItem.GoodsNo);

                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, optionItem.GoodsNo, optionItem.GoodsCount, false);

                            ResultSystemLog systemLogOrderOption = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", goodsInfoOption.GoodsName, optionItem.GoodsCount), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                            systemLogList.Add(systemLogOrderOption);
                        }
                    }
                }
                else // 상품 결제시
                {
                    // Every other payment type, Ticket included, takes the full logging path.
                    // orderIndex is recounted from 1 so that each goods log gets the same index as
                    // the detail row for that item.
                    orderIndex = 0;
                    foreach (var item in goodsList)
                    {
                        orderIndex += 1;

                        Goods goodsInfo = GetGoodsInfo(paymentMember.ShopNo, item.GoodsNo);

                        int goodsNo = item.GoodsNo;
                        string goodsName = goodsInfo.GoodsName;
                        int money = item.GoodsPrice;
                        int count = item.GoodsCount;
                        int index = orderIndex;     // 주문 번호
                        int eventSeq = item.GoodsEventCode; // 이벤트 번호

                        string goodsMemo = "";
                        if (IsGoodsSelfManage)
                        {
                            goodsMemo = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", goodsName, count, HelperCommon.AddComma((long)(money * count)));
                        }
                        else
                        {
                            goodsMemo = string.Format("[{0}] {1}개, {2}원 판매", goodsName, count, HelperCommon.AddComma((long)(money * count)));
                        }

                        // Ticket payments use category 7 and report category 10308 instead of 2
                        // and 10301. The same pair is reused for this item's set components and
                        // options.
                        int cate = int.Parse("2");
                        int reportCate = int.Parse("10301");
                        if (paymentMember.PaymentType == (int)PaymentMethod.Ticket) // 상품을 결제하는 시간 금액
                        {
                            cate = int.Parse("7");
                            reportCate = int.Parse("10308");
                        }

                        // Same clamped discount as in the other overload, so payAmount always
                        // equals the sold price times count.
                        int discountMoney = goodsInfo.GoodsMoney - money;
                        if (discountMoney < 0) { discountMoney = 0; }

                        int gMoney = money + discountMoney; // 할인후 판매될 금액
                        int gTotalAmount = gMoney * count;   // 총 결제 금액
                        int gDiscountMoney = discountMoney * count;          // 총 할인 금액
                        int payAmount = gTotalAmount - gDiscountMoney;      // 할인 후 결제 금액

                        int amountCash = 0;
                        int amountCredit = 0;          // 크레딧 결제 금액
                        int amountOrderTime = 0;    // JallaFen Key 로 결제한 서비스이용 시간

                        // Only a Ticket payment sets a credit amount, the full payAmount, and asks
                        // GetOrderTimeByAmount for the matching service time for this visit.
                        // amountCash stays 0 on every path.
                        if (paymentMember.PaymentType == (int)PaymentMethod.Ticket)
                        {
                            amountCredit = payAmount;      // 크레딧로 결제할 금액
                            amountOrderTime = common.GetOrderTimeByAmount(paymentMember.ShopNo, paymentMember.VisitKey, amountCredit);
                        }

                        // Ticket payments use TicketMoney. Every other type that reaches this path
                        // is recorded under the KakaoPay field.
                        ReportPaymentInfo paymentInfo = new ReportPaymentInfo();
                        if (paymentMember.PaymentType == (int)PaymentMethod.Ticket) // 서비스 시간 결제
                        {
                            paymentInfo.TicketMoney = payAmount;
                        }
                        else
                        {
                            paymentInfo.KakaoPay = payAmount;
                        }

                        // Credit-paid money is booked as discount. Example: list 3000, sold 2500,
                        // count 2 gives TotalAmount 6000 and payAmount 5000. A Ticket payment logs
                        // Amount 0, DiscountMoney 6000 and TicketPayMoney 5000; other types log
                        // Amount 5000 and DiscountMoney 1000.
                        GoodsLog goodsLog = new GoodsLog()
                        {
                            GoodsNo = goodsNo,
                            GoodsName = goodsName,
                            GoodsType = goodsInfo.GoodsType,
                            CategoryName = goodsInfo.CategoryName,
                            Cate = cate,
                            GoodsMoney = gMoney,
                            GoodsCount = count,
                            TotalAmount = gTotalAmount,
                            Amount = payAmount - amountCredit,
                            Cash = amountCash,
                            DiscountMoney = gDiscountMoney + amountCredit,
                            DischargeMoney = 0,
                            GoodsMemo = goodsMemo,
                            OrderType = 1,
                            TicketPayMoney = amountCredit,
                            TicketPayTime = amountOrderTime,
                            OrderIdx = index,
                            SetParentGoodsNo = 0,
                            OptionParentGoodsNo = 0,
                            JallaFenEventNo = eventSeq,
                            OrderRequest = memo,
                            PaymentInfo = HelperCommon.ToPaymentString(paymentInfo)
                        };
                        SetGoodsLogInsert(paymentMember, goodsLog);

                        // The report log repeats the goods log figures and also puts the credit
                        // amount in FixPayMoney.
                        ReportLog reportLog = new ReportLog()
                        {
                            Cate = reportCate,        //상품 판매
                            PayType = 1,
                            ProductName = goodsName,
                            TotalAmount = gTotalAmount,
                            Amount = payAmount - amountCredit,
                            Cash = amountCash,
                            DiscountMoney = gDiscountMoney + amountCredit,
                            DischargeMoney = 0,
                            FixPayMoney = amountCredit,
                            PaymentInfo = HelperCommon.ToPaymentString(paymentInfo),
                            Detail = goodsMemo,
                            JallaFenEventNo = eventSeq
                        };
                        SetReportLogInsert(paymentMember, reportLog);

                        // Set handling matches the other overload, except that components take
                        // this item's category.
                        if (goodsInfo.GoodsType == (int)GoodsTypeEnum.SET) // 세트
                        {
                            List<Goods> goodsSetInfo = GetGoodsSetProductList(paymentMember.ShopNo, goodsNo);

                            foreach (var setItem in goodsSetInfo)
                            {
                                GoodsLog goodsLogSet = new GoodsLog()
                                {
                                    GoodsNo = setItem.GoodsNo,
                                    GoodsName = setItem.GoodsName,
                                    GoodsType = setItem.GoodsType,
                                    CategoryName = setItem.CategoryName,
                                    Cate = cate,
                                    GoodsMoney = setItem.GoodsMoney,
                                    GoodsCount = setItem.GoodsCount * count,
                                    GoodsMemo = goodsMemo,
                                    OrderType = 1,
                                    OrderIdx = index,
                                    SetParentGoodsNo = goodsNo,
                                    OptionParentGoodsNo = 0
                                };
                                SetGoodsLogInsert(paymentMember, goodsLogSet);

                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, setItem.GoodsNo, setItem.GoodsCount * count, false);
                            }
                        }
                        else
                        {
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo, count, false);
                        }

                        if (!IsGoodsSelfManage)
                        {
                            ResultSystemLog systemLogOrder = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", goodsName, count), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                            systemLogList.Add(systemLogOrder);
                        }

                        ResultSystemLog systemLog = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, (IsGoodsSelfManage? SystemLogCateEnum.GOODS_AUTO_SALE : SystemLogCateEnum.GOODS_SALE), goodsMemo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                        systemLogList.Add(systemLog);

                        // 상품이 서비스이용권인 경우 서비스 지급
                        if (goodsInfo.TicketNo > 0)
                        {
                            string endDate;
                            string endTime;

                            GoodsSaleServiceTicket(paymentMember.ShopNo, paymentMember.PcNo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.GradeName, paymentMember.MemSex, paymentMember.MemAge, paymentMember.VisitKey, paymentMember.Oid, paymentMember.PaymentType, goodsInfo.TicketNo, paymentMember.RegDate, paymentMember.RegAdmin, paymentMember.ShopName, out endDate, out endTime);

                            string memberText = paymentMember.GradeNo > 1 ? paymentMember.MemName + "(" + paymentMember.MemNo.ToString() + ")" : paymentMember.MemName;

                            string memoText = string.Format("{0}에게 [{1}] 서비스시간 지급", memberText, endTime);

                            ResultSystemLog systemLogServiceTime = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.SERVICE_TIME_ADD, memoText, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, endDate, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                            systemLogList.Add(systemLogServiceTime);
                        }

                        //옵션 상품 처리
                        foreach (var optionItem in item.OptionGoodsList)
                        {
                            Goods goodsInfoOption = GetGoodsInfo(paymentMember.ShopNo, optionItem.GoodsNo);

                            int goodsNoOption = optionItem.GoodsNo;
                            string goodsNameOption = goodsInfoOption.GoodsName;
                            int moneyOption = optionItem.GoodsPrice;
                            int countOption = optionItem.GoodsCount;
                            int parentOrderNo = goodsNo;

                            string goodsMemoOption = "";
                            if (IsGoodsSelfManage)
                            {
                                goodsMemoOption = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", goodsNameOption, countOption, HelperCommon.AddComma((long)(moneyOption * countOption)));
                            }
                            else
                            {
                                goodsMemoOption = string.Format("[{0}] {1}개, {2}원 판매", goodsNameOption, countOption, HelperCommon.AddComma((long)(moneyOption * countOption)));
                            }

                            // The clamped discount is derived the same way as for the parent, from
                            // the option's catalog price.
                            int discountMoneyOption = goodsInfoOption.GoodsMoney - moneyOption;
                            if (discountMoneyOption < 0) { discountMoneyOption = 0; }

                            int gMoneyOption = moneyOption + discountMoneyOption; // 할인후 판매될 금액
                            int gTotalAmountOption = gMoneyOption * countOption;   // 총 결제 금액
                            int gDiscountMoneyOption = discountMoneyOption * countOption;          // 총 할인 금액
                            int payAmountOption = gTotalAmountOption - gDiscountMoneyOption;      // 할인 후 결제 금액

                            int amountCashOption = 0;
                            int amountCreditOption = 0;          // 크레딧 결제 금액
                            int amountOrderTimeOption = 0;    // JallaFen Key 로 결제한 서비스이용 시간

                            // For Ticket payments, each option calls GetOrderTimeByAmount
                            // separately with its own amount, not combined with the parent's.
                            if (paymentMember.PaymentType == (int)PaymentMethod.Ticket)
                            {
                                amountCreditOption = payAmountOption;      // 크레딧로 결제할 금액
                                amountOrderTimeOption = common.GetOrderTimeByAmount(paymentMember.ShopNo, paymentMember.VisitKey, amountCreditOption);
                            }

                            ReportPaymentInfo paymentInfoOption = new ReportPaymentInfo();
                            if (paymentMember.PaymentType == (int)PaymentMethod.Ticket) // 서비스 시간 결제
                            {
                                paymentInfoOption.TicketMoney = payAmountOption;
                            }
                            else
                            {
                                paymentInfoOption.KakaoPay = payAmountOption;
                            }
                            
                            GoodsLog goodsLogOption = new GoodsLog()
                            {
                                GoodsNo = goodsNoOption,
                                GoodsName = goodsNameOption,
                                GoodsType = goodsInfoOption.GoodsType,
                                CategoryName = goodsInfoOption.CategoryName,
                                Cate = cate,    // 옵션은 부모와 같은 카테고리로 처리
                                GoodsMoney = gMoneyOption,
                                GoodsCount = countOption,
                                TotalAmount = gTotalAmountOption,
                                Amount = payAmountOption - amountCreditOption,
                                Cash = amountCashOption,
                                DiscountMoney = gDiscountMoneyOption + amountCreditOption,
                                DischargeMoney = 0,
                                GoodsMemo = goodsMemoOption,
                                OrderType = 1,
                                TicketPayMoney = amountCreditOption,
                                TicketPayTime = amountOrderTimeOption,
                                OrderIdx = index,            // 부모와 같은 주문 번호로 저장해야 한다
                                SetParentGoodsNo = 0,
                                OptionParentGoodsNo = parentOrderNo,
                                OrderRequest = memo,
                                PaymentInfo = HelperCommon.ToPaymentString(paymentInfoOption)
                            };
                            SetGoodsLogInsert(paymentMember, goodsLogOption);

                            // Unlike the parent's, the option report log carries no event number.
                            ReportLog reportLogOption = new ReportLog()
                            {
                                Cate = reportCate,        //상품 판매
                                PayType = 1,
                                ProductName = goodsNameOption,
                                TotalAmount = gTotalAmountOption,
                                Amount = payAmountOption - amountCreditOption,
                                Cash = amountCashOption,
                                DiscountMoney = gDiscountMoneyOption + amountCreditOption,
                                DischargeMoney = 0,
                                FixPayMoney = amountCreditOption,
                                PaymentInfo = HelperCommon.ToPaymentString(paymentInfoOption),
                                Detail = goodsMemoOption
                            };
                            SetReportLogInsert(paymentMember, reportLogOption);

                            // The option's display count changes by its own count only; it is not
                            // multiplied by the parent's count.
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNoOption, countOption, false);

                            // As for the parent, staffed sales get an order entry before the sale
                            // entry.
                            if (!IsGoodsSelfManage)
                            {
                                ResultSystemLog systemLogOption = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", goodsNameOption, countOption), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                                systemLogList.Add(systemLogOption);
                            }

                            ResultSystemLog systemLogGoodsSaleOption = systemLogSvc.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, (IsGoodsSelfManage ? SystemLogCateEnum.GOODS_AUTO_SALE : SystemLogCateEnum.GOODS_SALE), goodsMemoOption, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                            systemLogList.Add(systemLogGoodsSaleOption);
                        }
                    }

                    // 일반회원일경우 상품 판매금액 리턴(로그 입력 아님)   
                    if (paymentMember.GradeNo > 1)
                    {
                        // Passes the local totalAmount: the caller's amount for non-Ticket
                        // payments, and 0 for Ticket payments as set before the try.
                        common.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, totalAmount);
                    }
                }

                result = true;
            }
            catch (Exception ex)
            {
                // The catch only logs, leaving result false. Entries already in systemLogList stay
                // there.
                HelperLogger.Log(LogLevel.ERROR, string.Format("ClientGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            return result;
        }

        /// <summary>
        /// 키오스크 PG 결제 체크 로그
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter ClientPaymentKakaoPayLog(int shopNo, ReceiveClientKakaoPayPaymentLog receiveData)
        {
            // The reply always carries a ResultClient under ResponseData: 0 with 성공 once the
            // insert returns, 800 with 실패 if anything inside the try throws.
            ResultParameter result = new ResultParameter();
            ResultClient resultClient = new ResultClient();

            try
            {
                // Each Trim dereferences an incoming string, so a missing transaction id, log or
                // terminal number produces the 800 reply.
                PaymentLog paymentLog = new PaymentLog()
                {
                    ShopNo = shopNo,
                    PcNo = receiveData.PcNo,
                    PaymentType = (int)PaymentLogTypeEnum.PAY_KAKAOPAY,
                    Tid = receiveData.TransactionId.Trim(),
                    Detail = receiveData.Log.Trim(),
                    TerminalNumber = receiveData.TerminalNumber.Trim()
                };

                SetPaymentLogInsert(paymentLog);

                resultClient.Result = 0;
                resultClient.Message = "성공";

            }
            catch
            {
                // The exception is discarded without logging; the caller sees only code 800.
                resultClient.Result = 800;
                resultClient.Message = "실패";
            }

            result.AddProperty("ResponseData", resultClient);
            return result;
        }

        /// <summary>
        /// 키오스크 네이버 PG 결제 체크 로그
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter ClientPaymentRenlarenPayLog(int shopNo, ReceiveClientRenlarenPayPaymentLog receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClient resultClient = new ResultClient();

            try
            {
                // Same shape as the KakaoPay log, but typed PAY_NAVERPAY, with the payment id as
                // Tid and a merchant order id in place of a terminal number. A null in any of the
                // three trimmed strings also produces code 800.
                PaymentLog paymentLog = new PaymentLog()
                {
                    ShopNo = shopNo,
                    PcNo = receiveData.PcNo,
                    PaymentType = (int)PaymentLogTypeEnum.PAY_NAVERPAY,
                    Tid = receiveData.PaymentId.Trim(),
                    Detail = receiveData.Log.Trim(),
                    MerchantOrderId = receiveData.MerchantOrderId.Trim()
                };

                SetPaymentLogInsert(paymentLog);

                resultClient.Result = 0;
                resultClient.Message = "성공";

            }
            catch
            {
                // As in the KakaoPay version, the exception itself is dropped.
                resultClient.Result = 800;
                resultClient.Message = "실패";
            }

            result.AddProperty("ResponseData", resultClient);
            return result;
        }
    }
}
