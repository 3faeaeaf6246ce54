/*
 * Records kiosk goods sales and cancels kiosk payments. KioskUnsentGoodsSale builds one goods
 * order with a detail row for each item and each option, and inserts it. It then walks the same
 * list again, and for each item writes goods and report logs, deducts stock, issues service
 * tickets and gathers system log entries for the caller. KioskPaymentCancelCheck finds a payment
 * by kiosk number and transaction id and runs a chain of guards, returning the first failure
 * message or success. KioskPaymentCancel reloads that payment, repeats the sales-ticket status
 * guards, then inside a transaction scope updates the payment and cancels goods and ticket sales
 * in that order. Both cancel methods reply through the "ResponseData" property of a
 * ResultParameter.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        #region 키오스크 상품 판매
        /// <summary>
        /// Returns true only when the whole sale completes. It returns false when the order insert
        /// fails or any later step throws. systemLogList is created before any work, so callers
        /// always get a list, though it may hold only the entries added before a failure.
        /// </summary>
        public bool KioskUnsentGoodsSale(PaymentMember paymentMember, List<ReceiveKioskPaymenGoodsList> goodsList, out List<ResultSystemLog> systemLogList)
        {
            bool result = false;
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            systemLogList = new List<ResultSystemLog>();

            // sortNo is reset before each of the two passes over goodsList, so both passes give
            // the same item the same 1-based index. That is how the logs line up with the order
            // detail rows inserted first.
            int sortNo = 0;

            try
            {
                // The order starts with zero amounts. TotalAmount and MoneyToPay are filled in
                // only after the detail loop has summed the kiosk prices.
                GoodsOrder goodsOrder = new GoodsOrder
                {
                    Status = 1,
                    CookState = 2,
                    OrderType = 2,
                    OrderRequest = "선불기기",
                    MoneyToPay = 0,
                    TotalAmount = 0,
                    TicketPayMoney = 0,
                    TicketPayTime = 0
                };

                List<GoodsOrderDetail> goodsOrderDetailList = new List<GoodsOrderDetail>();

                sortNo = 0;

                int totalAmount = 0;

                foreach (ReceiveKioskPaymenGoodsList goods in goodsList)
                {
                    sortNo++;

                    // The total uses the kiosk-sent price, not the catalog price. Each option adds
                    // its own price times its own count, not multiplied by the parent count. For
                    // example, 2 items at 2500 plus one option of count 1 at 500 gives 5000 + 500
                    // = 5500.
                    totalAmount += goods.GoodsPrice * goods.Count;

                    GoodsOrderDetail goodsOrderDetail = new GoodsOrderDetail
                    {
                        OrderIdx = sortNo,
                        GoodsNo = goods.GoodsNo,
                        GoodsName = goods.GoodsName.Trim(),
                        GoodsMoney = goods.GoodsPrice,
                        GoodsCount = goods.Count,
                        OptionParentGoodsNo = 0
                    };

                    goodsOrderDetailList.Add(goodsOrderDetail);

                    // Option rows reuse the parent's OrderIdx and carry the parent GoodsNo in
                    // OptionParentGoodsNo. That ties each option to its item within the order.
                    foreach (ReceiveKioskPaymenGoodsOptionList goodsOption in goods.OptionList)
                    {
                        totalAmount += goodsOption.GoodsPrice * goodsOption.Count;

                        GoodsOrderDetail goodsOrderDetailOption = new GoodsOrderDetail
                        {
                            OrderIdx = sortNo,
                            GoodsNo = goodsOption.GoodsNo,
                            GoodsName = goodsOption.GoodsName.Trim(),
                            GoodsMoney = goodsOption.GoodsPrice,
                            GoodsCount = goodsOption.Count,
                            OptionParentGoodsNo = goods.GoodsNo
                        };

                        goodsOrderDetailList.Add(goodsOrderDetailOption);
                    }
                }

                // The same sum is used as both the total and the amount to pay. It is also used
                // later for the member's cumulative goods amount.
                goodsOrder.TotalAmount = totalAmount;
                goodsOrder.MoneyToPay = totalAmount;

                // The order and its details are inserted before any log, stock or ticket work. If
                // the insert fails, nothing else is written and false is returned.
                if (!SetGoodsOrderInsert(paymentMember, goodsOrder, goodsOrderDetailList))
                {
                    HelperLogger.Log(LogLevel.ERROR, string.Format("KioskGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid));
                    return result;
                }

                // Second pass over the same list. Its sortNo sequence must match the first pass,
                // because groupNo becomes OrderIdx in the goods logs.
                sortNo = 0;
                foreach (ReceiveKioskPaymenGoodsList goods in goodsList)
                {
                    sortNo++;

                    int goodsNo = goods.GoodsNo;
                    string goodsName = goods.GoodsName.Trim();
                    int goodsCount = goods.Count;
                    int goodsMoney = goods.GoodsPrice;

                    int groupNo = sortNo;

                    // Catalog data for the item supplies the catalog price, goods type, category
                    // and ticket number. The kiosk payload does not carry these.
                    Goods g = GetGoodsInfo(paymentMember.ShopNo, goodsNo);

                    string goodsMemo = string.Format("[{0}] {1}개, {2}원 판매", goodsName, goodsCount, HelperCommon.AddComma(goodsMoney * goodsCount));

                    // The gap between catalog price and kiosk price is treated as a discount per
                    // unit, and clamped so it is never negative. Example: catalog 3000, kiosk
                    // 2500, count 2 gives base 500, unit 3000, total 6000, discount 1000, settled
                    // 5000. With kiosk 3500 the base clamps to 0, giving total 7000, discount 0,
                    // settled 7000.
                    int goodsBaseMoney = g.GoodsMoney - goodsMoney;
                    if (goodsBaseMoney < 0)
                    {
                        goodsBaseMoney = 0;
                    }

                    // childGoodsMoney is at least the catalog price: it is the kiosk price raised
                    // to the catalog price when lower. The settled amount (total minus discount)
                    // therefore always equals kiosk price times count.
                    int childGoodsMoney = goodsMoney + goodsBaseMoney;
                    int goodsTotalAmount = childGoodsMoney * goodsCount;
                    int goodsDiscountMoney = goodsBaseMoney * goodsCount;
                    int goodsLogAmount = goodsTotalAmount - goodsDiscountMoney;

                    int goodsCash = 0;
                    ReportPaymentInfo reportPaymentInfo = new ReportPaymentInfo();
                    // Puts the settled amount in the payment-info field for the payment type: 0
                    // fills Cash and also the log's cash column, 1 CardMoney, 5 RenlarenPay, 6
                    // KakaoPay. Any other type leaves every field at its default and cash at 0.
                    switch (paymentMember.PaymentType)
                    {
                        case 0:
                            goodsCash = goodsLogAmount;
                            reportPaymentInfo.Cash = goodsLogAmount;
                            break;
                        case 1:
                            reportPaymentInfo.CardMoney = goodsLogAmount;
                            break;
                        case 5:
                            reportPaymentInfo.RenlarenPay = goodsLogAmount;
                            break;
                        case 6:
                            reportPaymentInfo.KakaoPay = goodsLogAmount;
                            break;
                        default:
                            break;
                    }
                    //상품로그
                    GoodsLog goodsLog = new GoodsLog
                    {
                        GoodsNo = goodsNo,
                        GoodsName = goodsName,
                        GoodsType = g.GoodsType,
                        CategoryName = g.CategoryName,
                        Cate = int.Parse("2"), //구분
                        GoodsMoney = childGoodsMoney, //상품금액
                        GoodsCount = goodsCount, //수량
                        TotalAmount = goodsTotalAmount, //금액
                        Amount = goodsLogAmount, //정산금액
                        Cash = goodsCash, //현금
                        DiscountMoney = goodsDiscountMoney, //할인금액
                        DischargeMoney = 0, //충전금액
                        GoodsMemo = goodsMemo, //적요
                        OrderType = 2,
                        TicketPayMoney = 0,
                        TicketPayTime = 0,
                        OrderIdx = groupNo,
                        SetParentGoodsNo = 0,
                        OptionParentGoodsNo = 0,
                        OrderRequest = "선불기기",
                        PaymentInfo = HelperCommon.ToPaymentString(reportPaymentInfo)
                    };

                    // Every item gets a goods log, and then a report log below, before stock is
                    // touched. The report log uses the same total, settled, cash and discount
                    // figures as the goods log.
                    SetGoodsLogInsert(paymentMember, goodsLog);

                    //리포트로그
                    ReportLog reportLog = new ReportLog
                    {
                        Cate = int.Parse("10301"), //구분
                        PayType = 1, //정산할 점유율 여부
                        ProductName = goodsName, //상품명
                        TotalAmount = goodsTotalAmount,
                        Amount = goodsLogAmount, //정산금액
                        Cash = goodsCash, //현금
                        DiscountMoney = goodsDiscountMoney, //할인금액
                        DischargeMoney = 0,
                        FixPayMoney = 0,
                        PaymentInfo = HelperCommon.ToPaymentString(reportPaymentInfo),
                        Detail = goodsMemo
                    };

                    SetReportLogInsert(paymentMember, reportLog);

                    //세트상품
                    if (g.GoodsType == 3)
                    {
                        //세트 상품종류 조회
                        List<Goods> goodsList2 = GetGoodsSetProductList(paymentMember.ShopNo, goodsNo);
                        // A set item (GoodsType 3) logs each component with SetParentGoodsNo
                        // pointing at the set. Stock is deducted from each component by its
                        // per-set count times the number of sets sold, and not from the set item
                        // itself.
                        foreach (Goods setGoods in goodsList2)
                        {
                            //상품로그
                            GoodsLog setGoodsLog = new GoodsLog
                            {
                                GoodsNo = setGoods.GoodsNo, //상품번호
                                GoodsName = setGoods.GoodsName, //상품명
                                GoodsType = setGoods.GoodsType, //상품종류
                                CategoryName = setGoods.CategoryName, //카테고리 명
                                Cate = int.Parse("2"), //구분
                                GoodsMoney = setGoods.GoodsMoney, //상품금액
                                GoodsCount = setGoods.GoodsCount * goodsCount, //수량
                                GoodsMemo = goodsMemo, //적요
                                OrderType = 2,
                                OrderIdx = groupNo,
                                SetParentGoodsNo = goodsNo,
                                OptionParentGoodsNo = 0
                            };

                            SetGoodsLogInsert(paymentMember, setGoodsLog);

                            //재고차감
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, setGoods.GoodsNo, (setGoods.GoodsCount * goodsCount), false);
                        } 
                    }
                    else
                    {
                        //상품 재고 차감
                        SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo, goodsCount, false);
                    }

                    // One system log entry per sold item, built from the item's memo and the
                    // payment member's context. It is added after stock deduction, so it reflects
                    // completed work.
                    systemLogList.Add(systemLogService.SetSystemLog(
                        paymentMember.ShopNo, 
                        paymentMember.PcNo,
                        SystemLogCateEnum._210070,
                        goodsMemo,
                        paymentMember.MemNo,
                        paymentMember.MemName,
                        paymentMember.GradeNo,
                        paymentMember.VisitKey,
                        paymentMember.TicketKey,
                        paymentMember.PaymentType.ToString(),
                        paymentMember.RegAdmin));

                    //티켓상품
                    if (g.TicketNo > 0)
                    {
                        //티켓지급
                        string ticketKey;
                        string ticketName;
                        // Issued only when the catalog item has a ticket number. The call returns
                        // the key and name of the issued ticket, which feed the second system log
                        // entry.
                        GoodsSaleServiceTicket(
                            paymentMember.ShopNo,
                            paymentMember.PcNo,
                            paymentMember.MemNo,
                            paymentMember.MemName,
                            paymentMember.GradeNo,
                            paymentMember.GradeName,
                            paymentMember.MemSex,
                            paymentMember.MemAge,
                            paymentMember.VisitKey,
                            paymentMember.Oid,
                            paymentMember.PaymentType,
                            g.TicketNo,
                            paymentMember.RegDate,
                            paymentMember.RegAdmin,
                            paymentMember.ShopName,
                            out ticketKey,
                            out ticketName);

                        //시스템 로그 등록
                        string memberInfo = (paymentMember.GradeNo <= 1 ? paymentMember.MemName : paymentMember.MemName + "(" + paymentMember.MemNo + ")");
                        // Members at grade 1 or lower are shown by name only; higher grades get
                        // the member number appended in parentheses.
                        string logCmd = string.Format("{0}에게 [{1}] 서비스시간 지급", memberInfo, ticketName);
                        systemLogList.Add(systemLogService.SetSystemLog(
                            paymentMember.ShopNo,
                            paymentMember.PcNo,
                            SystemLogCateEnum._250010,
                            logCmd,
                            paymentMember.MemNo,
                            paymentMember.MemName,
                            paymentMember.GradeNo,
                            paymentMember.VisitKey,
                            ticketKey,
                            paymentMember.PaymentType.ToString(),
                            paymentMember.RegAdmin));
                    }

                    // Options repeat the item pricing, logging and stock steps for each option
                    // row. They share the parent's groupNo and record the parent in
                    // OptionParentGoodsNo. Unlike items, options skip the set and ticket handling.
                    foreach (ReceiveKioskPaymenGoodsOptionList goodsOption in goods.OptionList)
                    {
                        int goodsNo2 = goodsOption.GoodsNo;
                        string goodsName2 = goodsOption.GoodsName.Trim();
                        int goodsMoney2 = goodsOption.GoodsPrice;
                        int goodsCount2 = goodsOption.Count;
                        int optionParentGoodsNo = goodsNo;

                        Goods g2 = GetGoodsInfo(paymentMember.ShopNo, goodsNo2);

                        string goodsMemo2 = string.Format("[{0}] {1}개, {2}원 판매", goodsName2, goodsCount2, HelperCommon.AddComma(goodsMoney2 * goodsCount2));

                        // Same clamp as for items: a kiosk option price above catalog gives a zero
                        // discount, and one below it is recorded as a discount per unit.
                        int goodsBaseMoney2 = g2.GoodsMoney - goodsMoney2;
                        if (goodsBaseMoney2 < 0)
                        {
                            goodsBaseMoney2 = 0;
                        }

                        int childGoodsMoney2 = goodsMoney2 + goodsBaseMoney2;
                        int goodsTotalAmount2 = childGoodsMoney2 * goodsCount2;
                        int goodsDiscountMoney2 = goodsBaseMoney2 * goodsCount2;
                        int goodsLogAmount2 = goodsTotalAmount2 - goodsDiscountMoney2;

                        int goodsCash2 = 0;
                        ReportPaymentInfo reportPaymentInfo2 = new ReportPaymentInfo();
                        // Same payment-type mapping as for items, applied to the option's settled
                        // amount.
                        switch (paymentMember.PaymentType)
                        {
                            case 0:
                                goodsCash2 = goodsLogAmount2;
                                reportPaymentInfo2.Cash = goodsLogAmount2;
                                break;
                            case 1:
                                reportPaymentInfo2.CardMoney = goodsLogAmount2;
                                break;
                            case 5:
                                reportPaymentInfo2.RenlarenPay = goodsLogAmount2;
                                break;
                            case 6:
                                reportPaymentInfo2.KakaoPay = goodsLogAmount2;
                                break;
                            default:
                                break;
                        }
                        //상품로그
                        GoodsLog goodsLog2 = new GoodsLog
                        {
                            GoodsNo = goodsNo2,
                            GoodsName = goodsName2,
                            GoodsType = g2.GoodsType,
                            CategoryName = g2.CategoryName,
                            Cate = int.Parse("2"), //구분
                            GoodsMoney = childGoodsMoney2, //상품금액
                            GoodsCount = goodsCount2, //수량
                            TotalAmount = goodsTotalAmount2, //금액
                            Amount = goodsLogAmount2, //정산금액
                            Cash = goodsCash2, //현금
                            DiscountMoney = goodsDiscountMoney2, //할인금액
                            DischargeMoney = 0, //충전금액
                            GoodsMemo = goodsMemo2, //적요
                            OrderType = 2,
                            TicketPayMoney = 0,
                            TicketPayTime = 0,
                            OrderIdx = groupNo,
                            SetParentGoodsNo = 0,
                            OptionParentGoodsNo = optionParentGoodsNo,
                            OrderRequest = "선불기기",
                            PaymentInfo = HelperCommon.ToPaymentString(reportPaymentInfo2)
                        };

                        SetGoodsLogInsert(paymentMember, goodsLog2);

                        //리포트로그
                        ReportLog reportLog2 = new ReportLog
                        {
                            Cate = int.Parse("10301"), //구분
                            PayType = 1, //정산할 점유율 여부
                            ProductName = goodsName2, //상품명
                            TotalAmount = goodsTotalAmount2,
                            Amount = goodsLogAmount2, //정산금액
                            Cash = goodsCash2, //현금
                            DiscountMoney = goodsDiscountMoney2, //할인금액
                            DischargeMoney = 0,
                            FixPayMoney = 0,
                            PaymentInfo = HelperCommon.ToPaymentString(reportPaymentInfo2),
                            Detail = goodsMemo2
                        };

                        SetReportLogInsert(paymentMember, reportLog2);
                        
                        //상품 재고 차감
                        SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo2, goodsCount2, false);

                        // Each option also adds its own system log entry, so a sale with N items
                        // and M options in total yields N + M entries, plus one for each issued
                        // ticket.
                        systemLogList.Add(systemLogService.SetSystemLog(
                            paymentMember.ShopNo, 
                            paymentMember.PcNo,
                            SystemLogCateEnum._210070,
                            goodsMemo2,
                            paymentMember.MemNo,
                            paymentMember.MemName,
                            paymentMember.GradeNo,
                            paymentMember.VisitKey,
                            paymentMember.TicketKey,
                            paymentMember.PaymentType.ToString(),
                            paymentMember.RegAdmin));
                    }
                }

                //회원 판매금액 합계
                if (paymentMember.GradeNo > 1)
                {
                    //회원 판매금액 합계 UPDATE
                    commonService.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, totalAmount);
                }

                // Member total update runs only for grades above 1. It adds the kiosk-price total
                // that was computed in the first pass, options included.
                result = true;
            }
            catch (Exception ex)
            {
                // Any exception in the steps above ends here. It is logged with shop, PC and order
                // id, and the method returns false.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            return result;
        }
        #endregion

        #region 키오스크 거래취소 체크
        /// <summary>
        /// Guards run in a fixed order and the first failing one decides the reply: issued service
        /// time, already cancelled, awaiting approval, age of card-like payments, then sales-ticket
        /// state. Only when all pass does it return code 0, with the shop's cancel-reason setting.
        /// </summary>
        public ResultParameter KioskPaymentCancelCheck(int shopNo, ReceiveKioskPaymentCancelCheck receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultKioskPaymentCancelCheck resultKioskPaymentCancelCheck = new ResultKioskPaymentCancelCheck();

            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();

            //매개변수 설정
            int kioskNo = receiveData.KioskNo;
            string kioskTid = receiveData.KioskTid;

            resultKioskPaymentCancelCheck.KioskNo = kioskNo;
            resultKioskPaymentCancelCheck.KioskTid = kioskTid;

            //결제에 대한 정보 가져오기
            PaymentInfo paymentInfo = GetKioskPaymentInfo(shopNo, kioskNo, kioskTid);
            // A payment whose VisitKey is empty counts as not found and ends the check with code
            // 1.
            if (paymentInfo.VisitKey == "")
            {
                resultKioskPaymentCancelCheck.ResultCode = 1;
                resultKioskPaymentCancelCheck.ResultMsg = "결제 정보가 없습니다.";
                result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                return result;
            }

            string orderId = paymentInfo.Oid;
            int memNo = paymentInfo.MemNo;
            int gradeNo = paymentInfo.GradeNo;
            int paymentType = paymentInfo.PaymentType;
            // The current time is formatted to a string and parsed back later, so it is compared
            // with ConfirmDate and ExpireDate at whole-second precision.
            string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            GoodsOrderDefault goodsOrderDefault = commonService.GetConfigGoodsOrder(shopNo);
            SalesTicket salesTicket;
            // The config and sales-ticket lookups run before the try block, so exceptions thrown
            // by them are not turned into the failure reply below.
            bool salesTicketResult = commonService.GetSalesTicketInfo(shopNo, memNo, gradeNo, orderId, 1, out salesTicket);

            try
            {
                bool ticketServiceCrash;
                // A positive count means service time was already issued for this order.
                // Cancellation is refused before any status check runs.
                int goodsOrderTicketCount = commonService.GetGoodsOrderTicketCount(shopNo, memNo, gradeNo, orderId, 2, out ticketServiceCrash);

                //서비스시간 지급
                if (goodsOrderTicketCount > 0)
                {
                    resultKioskPaymentCancelCheck.ResultCode = 1;
                    resultKioskPaymentCancelCheck.ResultMsg = "서비스시간이 지급된 상품은 판매취소를 할 수 없습니다.";
                    result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                    return result;
                }

                //거래 취소 여부 체크
                if (paymentInfo.Status == 2)
                {
                    // Status 2 on the payment is treated as already cancelled.
                    resultKioskPaymentCancelCheck.ResultCode = 1;
                    resultKioskPaymentCancelCheck.ResultMsg = "이미 거래취소 된 내역입니다.";
                    result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                    return result;
                }

                // Status 0 is treated as awaiting approval and cannot be cancelled.
                if (paymentInfo.Status == 0)
                {
                    resultKioskPaymentCancelCheck.ResultCode = 1;
                    resultKioskPaymentCancelCheck.ResultMsg = "승인대기 거래내역 입니다.";
                    result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                    return result;
                }

                //신용카드 예외처리
                int dateGap = HelperCommon.DateDiff("D", DateTime.Parse(paymentInfo.ConfirmDate), DateTime.Parse(regDate));

                // Payment types 1, 7, 6 and 5 share the same limit. A day gap above 7 between
                // confirmation and now is rejected, so a gap of 7 still passes and 8 fails. Other
                // types have no age limit here.
                if (paymentType == 1 || paymentType == 7)
                {
                    if (dateGap > 7)
                    {
                        resultKioskPaymentCancelCheck.ResultCode = 1;
                        resultKioskPaymentCancelCheck.ResultMsg = "신용카드 결제 후 7일이 지난 내역은\r\n취소할 수 없습니다.";
                        result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                        return result;
                    }
                }
                else if (paymentType == 6)
                {
                    if (dateGap > 7)
                    {
                        resultKioskPaymentCancelCheck.ResultCode = 1;
                        resultKioskPaymentCancelCheck.ResultMsg = "카카오페이 결제 후 7일이 지난 내역은\r\n취소할 수 없습니다.";
                        result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                        return result;
                    }
                }
                else if (paymentType == 5)
                {
                    if (dateGap > 7)
                    {
                        resultKioskPaymentCancelCheck.ResultCode = 1;
                        resultKioskPaymentCancelCheck.ResultMsg = "네이버페이 결제 후 7일이 지난 내역은\r\n취소할 수 없습니다.";
                        result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                        return result;
                    }
                }

                //요금제 조회
                if (salesTicketResult)
                {
                    // Only checked when an active-order sales ticket was found. Statuses 1, 2 and
                    // 3 each block cancellation with their own message, and any other status falls
                    // through to the expiry test.
                    if (salesTicket.Status == 1)
                    {
                        resultKioskPaymentCancelCheck.ResultCode = 1;
                        resultKioskPaymentCancelCheck.ResultMsg = "사용중인 요금제는 취소 할 수 없습니다.";
                        result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                        return result;
                    }
                    else if (salesTicket.Status == 2)
                    {
                        resultKioskPaymentCancelCheck.ResultCode = 1;
                        resultKioskPaymentCancelCheck.ResultMsg = "사용 완료된 요금제는 취소 할 수 없습니다.";
                        result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                        return result;
                    }
                    else if (salesTicket.Status == 3)
                    {
                        resultKioskPaymentCancelCheck.ResultCode = 1;
                        resultKioskPaymentCancelCheck.ResultMsg = "환불된 요금제는 취소 할 수 없습니다.";
                        result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                        return result;
                    }
                    else if (DateTime.Parse(salesTicket.ExpireDate) < DateTime.Parse(regDate))
                    {
                        // Reached when the ticket's expiry is before the current time. An expired
                        // ticket blocks cancellation even if its status would allow it.
                        resultKioskPaymentCancelCheck.ResultCode = 1;
                        resultKioskPaymentCancelCheck.ResultMsg = "유효기간이 지난 요금제 입니다.";
                        result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                        return result;
                    }
                }

                // Success carries the shop's GoodsCancelReason setting, so the kiosk can tell
                // whether to ask for a cancel reason before calling KioskPaymentCancel.
                resultKioskPaymentCancelCheck.ResultCode = 0;
                resultKioskPaymentCancelCheck.ResultMsg = "성공";
                resultKioskPaymentCancelCheck.IsUseCancelReason = goodsOrderDefault.GoodsCancelReason;

                result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                return result;
            }
            catch (Exception ex)
            {
                // Any exception after the lookups, including a date that cannot be parsed, is
                // logged and answered with code 1.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskPaymentCancelCheck Fail ShopNo={0}, KioskNo={1}, KioskTid={2}", shopNo, kioskNo, kioskTid), "", ex);
                resultKioskPaymentCancelCheck.ResultCode = 1;
                resultKioskPaymentCancelCheck.ResultMsg = "키오스크 거래 취소 실패 했습니다.";
                result.AddProperty<ResultKioskPaymentCancelCheck>("ResponseData", resultKioskPaymentCancelCheck);
                return result;
            }
        }
        #endregion

        #region 키오스크 거래취소
        /// <summary>
        /// Performs the cancellation that KioskPaymentCancelCheck vets, but repeats only the
        /// missing-payment and ticket-status guards itself. On success the reply also carries the
        /// safe money, the waiting member list when a ticket was cancelled, and the gathered system
        /// logs.
        /// </summary>
        public ResultParameter KioskPaymentCancel(int shopNo, ReceiveKioskPaymentCancel receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultKioskPaymentCancel resultKioskPaymentCancel = new ResultKioskPaymentCancel();
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();

            //매개변수 설정
            int kioskNo = receiveData.KioskNo;
            string kioskTid = receiveData.KioskTid;
            string regAdmin = receiveData.RegAdmin;
            string cancelReason = receiveData.CancelReason;

            resultKioskPaymentCancel.KioskNo = kioskNo;
            resultKioskPaymentCancel.KioskTid = kioskTid;

            //결제에 대한 정보 가져오기
            PaymentInfo paymentInfo = GetKioskPaymentInfo(shopNo, kioskNo, kioskTid);
            // As in the check, an empty VisitKey means no payment was found for the kiosk number
            // and transaction id.
            if (paymentInfo.VisitKey == "")
            {
                resultKioskPaymentCancel.ResultCode = 1;
                resultKioskPaymentCancel.ResultMsg = "결제 정보가 없습니다.";
                result.AddProperty<ResultKioskPaymentCancel>("ResponseData", resultKioskPaymentCancel);
                return result;
            }

            //초기화
            string orderId = paymentInfo.Oid;
            int pcNo = paymentInfo.PcNo;
            string visitKey = paymentInfo.VisitKey;
            string ticketKey = paymentInfo.TicketKey;
            int memNo = paymentInfo.MemNo;
            string memName = paymentInfo.MemName;
            int gradeNo = paymentInfo.GradeNo;
            string gradeName = paymentInfo.GradeName;
            int paymentType = paymentInfo.PaymentType;

            // Defaults of 2 and 0 are used for non-members or when the member lookup does not
            // return 1. An empty stored MemSex also falls back to 2.
            int memSex = 2;
            int memAge = 0;
            string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            Member member;
            if (memNo > 0 && gradeNo > 1 && commonService.GetMemberInfo(shopNo, memNo, out member) == 1)
            {
                memSex = member.MemSex == "" ? 2 : int.Parse(member.MemSex);
                memAge = HelperCommon.GetAge(member.MemBirth, 1);
            }

            // Payment details and the goods order are read before the transaction scope opens.
            // They are passed on to the ticket and goods cancel steps.
            List<PaymentDetail> paymentDetailList = GetPaymentDetail(shopNo, orderId);

            GoodsOrder goodsOrder = GetGoodsOrderInfo(shopNo, orderId);
            // Goods are cancelled only for payment categories 2 and 3.
            bool goodsResult = paymentInfo.Cate == 2 || paymentInfo.Cate == 3;
            // When no goods order is found (empty VisitKey), status 1 is passed to the goods
            // cancel step. The empty VisitKey also leaves Oid blank in the reply.
            int goodsOrderStatus = goodsOrder.VisitKey != "" ? goodsOrder.Status : 1;

            SalesTicket salesTicket;
            // The ticket found here decides three things: whether status guards apply, whether a
            // ticket cancel runs, and whether the waiting list is returned.
            bool salesTicketResult = commonService.GetSalesTicketInfo(shopNo, memNo, gradeNo, orderId, 1, out salesTicket);
            if (salesTicketResult)
            {
                if (salesTicket.Status == 1)
                {
                    resultKioskPaymentCancel.ResultCode = 1;
                    resultKioskPaymentCancel.ResultMsg = "사용중인 요금제는 취소 할 수 없습니다.";
                    result.AddProperty<ResultKioskPaymentCancel>("ResponseData", resultKioskPaymentCancel);
                    return result;
                }
                else if (salesTicket.Status == 2)
                {
                    resultKioskPaymentCancel.ResultCode = 1;
                    resultKioskPaymentCancel.ResultMsg = "사용 완료된 요금제는 취소 할 수 없습니다.";
                    result.AddProperty<ResultKioskPaymentCancel>("ResponseData", resultKioskPaymentCancel);
                    return result;
                }
                else if (salesTicket.Status == 3)
                {
                    resultKioskPaymentCancel.ResultCode = 1;
                    resultKioskPaymentCancel.ResultMsg = "환불된 요금제는 취소 할 수 없습니다.";
                    result.AddProperty<ResultKioskPaymentCancel>("ResponseData", resultKioskPaymentCancel);
                    return result;
                }
            }

            // Every return inside this block before scope.Complete() disposes the scope without
            // completing it. Work enlisted in it is then rolled back, so a failure part way does
            // not leave a half-cancelled payment.
            try
            {
                using TransactionScope scope = DbConnection.BeginTransaction();

                //결제에 대한 정보
                PaymentMember paymentMember = new PaymentMember
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = gradeNo,
                    GradeName = gradeName,
                    MemSex = memSex,
                    MemAge = memAge,
                    Oid = orderId,
                    PaymentType = paymentType,
                    KioskNo = kioskNo,
                    KioskTid = kioskTid,
                    ShopName = commonService.GetShopName(shopNo),
                    RegDate = regDate,
                    RegAdmin = regAdmin,
                    CounterNo = 0,
                    CounterIp = ""
                };

                //결제 sales 데이터 UPDATE
                if (!SetPaymentCancelUpdate(shopNo, orderId, memNo, visitKey, paymentInfo.Amount, regDate))
                {
                    // Failure to update the payment record stops everything before goods or
                    // tickets are touched. The scope is left uncompleted.
                    resultKioskPaymentCancel.ResultCode = 1;
                    resultKioskPaymentCancel.ResultMsg = "거래 취소 실패 했습니다.(1)";
                    result.AddProperty<ResultKioskPaymentCancel>("ResponseData", resultKioskPaymentCancel);
                    return result;
                }

                //상품 판매 취소금액
                bool goodsBackResult = true;
                // goodsBackResult starts true, so a payment with no goods still lets the ticket
                // step run.
                if (goodsResult)
                {
                    List<ResultSystemLog> goodsSystemLogList;

                    // The goods cancel's system logs are kept only when it succeeded, and its
                    // result gates the ticket cancel below.
                    goodsBackResult = GoodsSaleCancel(paymentMember, goodsOrderStatus, cancelReason, out goodsSystemLogList);
                    if (goodsBackResult && goodsSystemLogList.Count > 0)
                    {
                        systemLogList.AddRange(goodsSystemLogList);
                    }
                }

                //요금제 판매 취소금액
                if (goodsBackResult && salesTicketResult)
                {
                    List<ResultSystemLog> ticketSystemLogList;
                    // The ticket cancel runs only after a successful goods cancel, and its result
                    // overwrites goodsBackResult. Both steps must succeed for the scope to be
                    // completed.
                    goodsBackResult = TicketSaleCancel(paymentMember, paymentDetailList, salesTicket, cancelReason, out ticketSystemLogList);
                    if (goodsBackResult && ticketSystemLogList.Count > 0)
                    {
                        systemLogList.AddRange(ticketSystemLogList);
                    }
                }
                
                if (goodsBackResult)
                {
                    MainService mainService = new MainService();

                    // Refreshed totals are attached under the key "SafeMoeny". The waiting member
                    // list is attached only when a sales ticket was cancelled.
                    result.AddProperty<ResultMainMoney>("SafeMoeny",  mainService.GetSafeMoeny(shopNo));
                    if (salesTicketResult)
                    {
                        result.AddProperty<List<ResultWaitMember>>("WaitMemeberList", mainService.GetWaitMemberList(shopNo));
                    }
                    mainService = null;

                    resultKioskPaymentCancel.ResultCode = 0;
                    resultKioskPaymentCancel.ResultMsg = "성공";
                    //완전 취소일때만
                    resultKioskPaymentCancel.Oid = goodsOrder.VisitKey != "" ? orderId : "";

                    result.AddProperty<ResultKioskPaymentCancel>("ResponseData", resultKioskPaymentCancel);
                    result.AddProperty<List<ResultSystemLog>>("SystemLog", systemLogList);

                    // Completing the scope is the last step before returning success, after the
                    // reply has been fully built.
                    scope.Complete();
                    return result;
                }
                else
                {
                    // A goods or ticket cancel failure returns ResultCodeInfo._800 rather than 1.
                    // The uncompleted scope rolls back the payment update.
                    HelperLogger.Log(LogLevel.ERROR, string.Format("KioskPaymentCancel Sale Fail ShopNo={0}, KioskNo={1}, KioskTid={2}", shopNo, kioskNo, kioskTid));
                    resultKioskPaymentCancel.ResultCode = ResultCodeInfo._800;
                    resultKioskPaymentCancel.ResultMsg = "거래 취소 실패 하였습니다.(2)";
                    result.AddProperty<ResultKioskPaymentCancel>("ResponseData", resultKioskPaymentCancel);
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Exceptions inside the scope are logged and answered with code 1. Because
                // Complete was not reached, the scope's work is rolled back when it is disposed.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskPaymentCancel Fail ShopNo={0}, KioskNo={1}, KioskTid={2}", shopNo, kioskNo, kioskTid), "", ex);
                resultKioskPaymentCancel.ResultCode = 1;
                resultKioskPaymentCancel.ResultMsg = "거래 취소 실패 했습니다.";
                result.AddProperty<ResultKioskPaymentCancel>("ResponseData", resultKioskPaymentCancel);
                return result;
            }
        }
        #endregion
    }
}
