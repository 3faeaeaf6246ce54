/*
 * Records kiosk sales in two flows. The first sells a prepaid ticket paid in full with
 * RenlarenPay, which may include bundled goods and may start a seat session or change the wait
 * list. The second sells goods with option items, paid by one of several methods. Both flows first
 * insert one goods order with its detail rows, then walk the same item list again to write goods
 * logs, settlement report logs, stock decrements and kiosk system logs. The system log results are
 * collected into an out list for the caller. Member totals change only for grades above Guest, and
 * any exception is logged with shop, PC and Oid and turns into a false return; nothing in these
 * methods rolls back inserts made before the failure.
 */
using MySql.Data.MySqlClient;
using VallaVia.Model;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    /// <summary>
    /// 키오스크 결제(상품/이용료충전) 처리 담당
    /// </summary>
    public partial class PaymentService
    {
        /// <summary>
        /// Fills in and inserts the ticket, writes its report and system logs, and records bundled
        /// goods when UseGoods is set. It then handles the seat according to useStatus: USE_NOW
        /// reads the running session, and any other status starts a new session when a PC is chosen
        /// and then updates the wait list. It returns true on success and also on the early exit
        /// when no usage ticket is found, and false only when an exception is caught.
        /// </summary>
        public bool KioskTicketSaleWithRenlarenPay(PaymentMember paymentMember, SalesTicket salesTicketInfo, Member memberInfo, int useStatus, bool IsGoodsSelfManage, out List<ResultSystemLog> systemLogList, out PcInfoDetail pcUseInfo)
        {
            bool bResult = false;
            CommonService cmd = new CommonService();
            SalesTicketService ticketCmd = new SalesTicketService();
            SystemLogService logCmd = new SystemLogService();
            // Both out parameters are assigned before the try block, so the caller gets non-null
            // values even on the exception path. In that case pcUseInfo is an empty object, or
            // holds whatever was set before the failure.
            systemLogList = new List<ResultSystemLog>();
            pcUseInfo = new PcInfoDetail();

            try
            {
                //키오스크 정보
                KioskInfo kioskInfo = cmd.GetKioskInfo(paymentMember.ShopNo, paymentMember.KioskNo);

                // The whole ticket price is recorded as RenlarenPay and cash is fixed at 0,
                // because this method handles only that payment type.
                int totalAmount = salesTicketInfo.TicketMoney;
                ReportPaymentInfo reportPay = new ReportPaymentInfo();
                reportPay.RenlarenPay = totalAmount;

                // The payer's identity and the kiosk fields are copied onto the ticket before it
                // is inserted. The wait-list calls at the end reuse the same salesTicketInfo, so
                // they see these values too.
                salesTicketInfo.ShopNo = paymentMember.ShopNo;
                salesTicketInfo.VisitKey = paymentMember.VisitKey;
                // A fresh ticket key is generated from PcNo for this sale. The report log below
                // uses this key, while the system log calls pass paymentMember.TicketKey.
                salesTicketInfo.TicketKey = HelperCommon.GetTicketKey(paymentMember.PcNo);
                salesTicketInfo.PcNo = paymentMember.PcNo;
                salesTicketInfo.MemNo = paymentMember.MemNo;
                salesTicketInfo.MemName = paymentMember.MemName;
                salesTicketInfo.GradeNo = paymentMember.GradeNo;
                salesTicketInfo.GradeName = paymentMember.GradeName;
                salesTicketInfo.Cash = 0;
                salesTicketInfo.Status = 0;
                salesTicketInfo.PaymentType = paymentMember.PaymentType;
                salesTicketInfo.Oid = paymentMember.Oid;
                salesTicketInfo.SalesShopNo = paymentMember.ShopNo;
                salesTicketInfo.SalesShopName = paymentMember.ShopName;
                salesTicketInfo.RegDate = paymentMember.RegDate;
                salesTicketInfo.KioskNo = paymentMember.KioskNo;
                salesTicketInfo.KioskTid = paymentMember.KioskTid;

                // The insert has to follow the field assignments above, because every value it
                // needs is set there.
                ticketCmd.SetSalesTicketInsert(salesTicketInfo);

                //요금제 판매로그 기록
                SystemLogCateEnum logCate = SystemLogCateEnum.KIOSK_SALE;

                // The log message is built from the kiosk name, the ticket name and the amount
                // formatted by AddComma.
                string message = string.Format("{0} [{1}] {2}원 판매", kioskInfo.KioskName, salesTicketInfo.TicketName, HelperCommon.AddComma((long)totalAmount));

                // The report log for the ticket sale. ServiceTime carries the ticket's AvailTime
                // only when TicketType is 2; for any other type it is 0.
                ReportLog reportLog = new ReportLog()
                {
                    TicketKey = salesTicketInfo.TicketKey,
                    Cate = int.Parse("10101"),
                    PayType = 1,    //결제형태(1:선불, 2:정액제, 3:후불)
                    TicketNo = salesTicketInfo.TicketNo,
                    ProductName = salesTicketInfo.TicketName,
                    TotalAmount = totalAmount,
                    Amount = totalAmount,
                    Cash = 0,
                    DiscountMoney = 0,
                    DischargeMoney = 0,
                    PaymentInfo = HelperCommon.ToPaymentString(reportPay),
                    Detail = salesTicketInfo.TicketName,
                    ServiceTime = (salesTicketInfo.TicketType == 2) ? salesTicketInfo.AvailTime : 0
                };

                // The report log is written through this class's helper together with
                // paymentMember, so the payer and visit context come from there rather than from
                // reportLog.
                SetReportLogInsert(paymentMember, reportLog);

                // The first system log result goes into the list. More entries are appended in
                // order as goods and seat events are logged.
                ResultSystemLog systemLogResult = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, logCate, message, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                systemLogList.Add(systemLogResult);

                // Grades at or below Guest are skipped, so only members have their accumulated use
                // money raised by the ticket price.
                if (paymentMember.GradeNo > (int)MemberGradeEnum.Guest)
                {
                    //비회원이 아니라면
                    cmd.SetMemberUseMoney(paymentMember.ShopNo, paymentMember.MemNo, totalAmount);
                }

                //함께 구매한 상품이 존재하면
                if (salesTicketInfo.UseGoods == (int)UseType.Use)
                {
                    // The bundled goods of this ticket come from the ticket configuration, not
                    // from the kiosk request. Each row is counted as a quantity of 1.
                    int nGoodsCount = 0;

                    // An empty list still produces an order insert with TotalAmount 0 and no
                    // detail rows, and the logging loop then does nothing.
                    List<SalesTicketGoods> salesTicketGoods = ticketCmd.GetTicketGoods(paymentMember.ShopNo, salesTicketInfo.TicketNo);

                    //주문서 데이터 DB Insert
                    GoodsOrder goodsOrder = new GoodsOrder()
                    {
                        Status = (IsGoodsSelfManage) ? (int)GoodsOrderStatus.SaleComplete : (int)GoodsOrderStatus.BeforeSale,
                        CookState = 0,        //조리상태
                        OrderType = 2,    //주문타입(1:STAFF, 2:KIOSK, 3:ONLINE)
                        OrderRequest = "선불기기",   //배달요청사항
                        MoneyToPay = 0,     //결제해야하는 금액
                        TotalAmount = 0,    //구매한 상품의 총 결제금액
                        TicketPayMoney = 0, //결제할 때 요금제로 사용된 금액(요금제가 기간권일 경우 기간(일)정보가 들어감)
                        TicketPayTime = 0   //결제할 때 요금제로 사용된 서비스타임
                    };

                    // Detail rows are built up first so the order and all its rows are inserted in
                    // one call.
                    List<GoodsOrderDetail> goodsOrderDetails = new List<GoodsOrderDetail>();

                    // OrderIdx is 1-based and follows list position. The logging loop resets the
                    // counter so that each goods log carries the same index as its detail row.
                    nGoodsCount = 0;
                    int nOrderTotalPrice = 0;
                    // The order total adds each bundled item's SaleMoney, for example 2000 + 1500
                    // = 3500. MoneyToPay is left at 0 here, while KioskGoodsSale sets it to the
                    // total.
                    foreach (SalesTicketGoods data in salesTicketGoods)
                    {
                        nGoodsCount++;
                        int goodsPrice = data.SaleMoney;

                        // This running total is also the amount later added to the member's goods
                        // money.
                        nOrderTotalPrice += goodsPrice;

                        // Every bundled item is one unit priced at its SaleMoney and has no option
                        // parent.
                        GoodsOrderDetail goodsOrderDetail = new GoodsOrderDetail()
                        {
                            OrderIdx = nGoodsCount,
                            GoodsNo = data.GoodsNo,
                            GoodsName = data.GoodsName,
                            GoodsMoney = goodsPrice,
                            GoodsCount = 1,
                            OptionParentGoodsNo = 0
                        };

                        goodsOrderDetails.Add(goodsOrderDetail);
                    }


                    // TotalAmount is set only after the loop, once every item has been summed.
                    goodsOrder.TotalAmount = nOrderTotalPrice;

                    // The result of the order insert is not checked here, so the per-item logging
                    // below runs regardless.
                    SetGoodsOrderInsert(paymentMember, goodsOrder, goodsOrderDetails);

                    // The counter is reset so iOrderIdx matches the OrderIdx values written to the
                    // detail rows above.
                    nGoodsCount = 0;
                    //판매로그 DB Insert
                    foreach (SalesTicketGoods data in salesTicketGoods)
                    {
                        nGoodsCount++;

                        int goodsNo = data.GoodsNo;
                        string goodsName = data.GoodsName;
                        int goodsCount = 1;
                        // The index is copied per item and used both for the item's own log and
                        // for the logs of its set components.
                        int iOrderIdx = nGoodsCount;

                        // Goods master data supplies the goods type and category name for the
                        // logs, and the type decides whether the item is expanded as a set.
                        Goods goodsInfo = GetGoodsInfo(paymentMember.ShopNo, goodsNo);

                        string goodsMemo = "";

                        // Self-managed sales get a different memo text. The same memo is reused
                        // for the goods log, the report log and the kiosk system log.
                        if (IsGoodsSelfManage)
                            goodsMemo = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", goodsName, goodsCount, HelperCommon.AddComma((long)data.SaleMoney));
                        else
                            goodsMemo = string.Format("[{0}] {1}개, {2}원 판매", goodsName, goodsCount, HelperCommon.AddComma((long)data.SaleMoney));

                        //단품 상품로그 기록
                        int nGoodsPrice = data.GoodsMoney;
                        // Amounts come straight from the bundled-goods row: TotalAmount is the
                        // list price GoodsMoney, Amount is SaleMoney and DiscountMoney is copied.
                        // For example, 3000 list with 500 discount and 2500 sale. The code does
                        // not check that these three values agree.
                        int nDiscountMoney = data.DiscountMoney;
                        int nSaleMoney = data.SaleMoney;

                        //상품 로그
                        ReportPaymentInfo reportPayGoods = new ReportPaymentInfo();
                        // Each item's payment info records its sale money as RenlarenPay, matching
                        // how the ticket itself was paid.
                        reportPayGoods.RenlarenPay = nSaleMoney;

                        // This is the parent goods log. Set and option parent numbers are 0
                        // because this row is the purchased item itself.
                        GoodsLog _goodsLog = new GoodsLog()
                        {
                            GoodsNo = goodsNo,
                            GoodsName = goodsName,
                            GoodsType = goodsInfo.GoodsType,
                            CategoryName = goodsInfo.CategoryName,
                            Cate = int.Parse("2"),
                            GoodsMoney = data.GoodsMoney,
                            GoodsCount = goodsCount,
                            TotalAmount = nGoodsPrice,
                            Amount = nSaleMoney,
                            Cash = 0,
                            DiscountMoney = nDiscountMoney,
                            DischargeMoney = 0,
                            GoodsMemo = goodsMemo,
                            OrderType = 2,
                            TicketPayMoney = 0,
                            TicketPayTime = 0,
                            OrderIdx = iOrderIdx,
                            SetParentGoodsNo = 0,
                            OptionParentGoodsNo = 0,
                            OrderRequest = "선불기기",
                            PaymentInfo = HelperCommon.ToPaymentString(reportPayGoods)
                        };

                        // The goods log is written before the report log and before the stock
                        // update for this item.
                        SetGoodsLogInsert(paymentMember, _goodsLog);


                        //정산 보고서를 위한 상품 로그 기록
                        ReportLog reportLogGoods = new ReportLog()
                        {
                            Cate = int.Parse("10301"),
                            PayType = 1,        //결제형태(1:선불, 2:정액제, 3:후불)
                            ProductName = goodsName,
                            TotalAmount = nGoodsPrice,
                            Amount = nSaleMoney,
                            Cash = 0,
                            DiscountMoney = nDiscountMoney,
                            DischargeMoney = 0,
                            FixPayMoney = 0,
                            PaymentInfo = HelperCommon.ToPaymentString(reportPayGoods),
                            Detail = goodsMemo
                        };

                        // A separate report log per item feeds settlement. It reuses the amounts
                        // and payment string of the goods log.
                        SetReportLogInsert(paymentMember, reportLogGoods);

                        /* 세트 상품일 때 세트 상품에 포함된 내역을 저장 */
                        if (goodsInfo.GoodsType == (int)GoodsTypeEnum.SET)
                        {
                            // A set item is logged once as the set and again for each component,
                            // with SetParentGoodsNo pointing to the set. Stock is taken from the
                            // components, not from the set. For example, a set holding 2 of one
                            // component with goodsCount 1 decrements that component by 2.
                            foreach (Goods data2 in GetGoodsSetProductList(paymentMember.ShopNo, goodsNo))
                            {
                                GoodsLog childGoodsLog = new GoodsLog()
                                {
                                    GoodsNo = data2.GoodsNo,
                                    GoodsName = data2.GoodsName,
                                    GoodsType = data2.GoodsType,
                                    CategoryName = data2.CategoryName,
                                    Cate = int.Parse("2"),
                                    GoodsMoney = data2.GoodsMoney,
                                    GoodsCount = data2.GoodsCount * goodsCount,
                                    GoodsMemo = goodsMemo,
                                    OrderType = 2,
                                    OrderIdx = iOrderIdx,
                                    SetParentGoodsNo = goodsNo,
                                    OptionParentGoodsNo = 0
                                };

                                // Component logs carry no amounts, only quantity and the parent
                                // link.
                                SetGoodsLogInsert(paymentMember, childGoodsLog);
                                // The component quantity is scaled by the set quantity, which is
                                // always 1 in this method.
                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, data2.GoodsNo, data2.GoodsCount * goodsCount, false);
                            }
                        }
                        else
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo, goodsCount, false);

                        // The POS order log is added only when the sale is not self-managed. The
                        // kiosk sale log below is written in both cases, with a different
                        // category.
                        if (IsGoodsSelfManage == false)
                        {
                            //POS상품주문 로그 기록
                            ResultSystemLog systemLogGoodsPosResult = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", goodsName, goodsCount), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                            systemLogList.Add(systemLogGoodsPosResult);
                        }

                        //키오스크상품판매 로그 기록
                        ResultSystemLog systemLogGoodsKioskResult = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo,
                            (IsGoodsSelfManage) ? SystemLogCateEnum.KIOSK_GOODS_ORDER_FOR_SELF_SHOP : SystemLogCateEnum.KIOSK_GOODS, goodsMemo, paymentMember.MemNo, paymentMember.MemName,
                                paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                        // There is one kiosk system log per bundled item, appended after the
                        // optional POS log.
                        systemLogList.Add(systemLogGoodsKioskResult);
                    }

                    // Members also get the bundled goods total added to their goods money,
                    // separately from the use money added for the ticket.
                    if (paymentMember.GradeNo > (int)MemberGradeEnum.Guest)
                    {
                        //비회원이 아니라면
                        cmd.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, nOrderTotalPrice);
                    }
                }

                // For USE_NOW the seat is already in use, so no new session is created. The
                // current session is read and its remaining time is recalculated at DateTime.Now.
                if (useStatus == (int)TicketUseMthdCulEnum.USE_NOW)
                {
                    //현재 좌석이 사용 중인 상태라면
                    PcUseInfoService pcUseCmd = new PcUseInfoService();

                    // The session read here is what is returned to the caller through pcUseInfo.
                    pcUseInfo = pcUseCmd.GetPcUseInfo(paymentMember.ShopNo, paymentMember.PcNo);

                    List<PaidGameUseInfo> paidGameUseList = pcUseCmd.GetPaidGameUseList(paymentMember.ShopNo, paymentMember.PcNo);
                    DateTime ExpectedEndTime;
                    DayUseTime dayUseTime;

                    // ExpectedEndTime and dayUseTime are computed but not used afterwards in this
                    // method.
                    pcUseCmd.GetPcUseInfoRemainTime(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo, paidGameUseList, DateTime.Now, out ExpectedEndTime, out dayUseTime);
                }
                else
                {
                    //정상적인 초기화 처리
                    if(paymentMember.PcNo > 0)
                    {
                        // A new seat session is started only when a PC is selected. With PcNo 0
                        // this block is skipped and only the wait-list handling below runs.
                        PcUseInfoService pcUseCmd = new PcUseInfoService();

                        // The session object is reset for this shop, PC and member before ticket
                        // data is copied in.
                        pcUseCmd.Initialize_PcUseInfo(pcUseInfo, paymentMember.ShopNo, paymentMember.PcNo , paymentMember.MemNo, paymentMember.GradeNo, memberInfo);

                        //PcUseInfo 나머지 데이터 설정
                        pcUseInfo.VisitKey = paymentMember.VisitKey;


                        SalesTicket usageSalesTicketInfo;

                        // When no usage ticket can be resolved, the method returns true right
                        // away. The sale and goods records are already written, but the session
                        // insert, the deduct start and the wait-list handling are all skipped.
                        if (!GetUsageSalesTicketInfo(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo, paymentMember.RegAdmin, out usageSalesTicketInfo))
                        {
                            bResult = true;
                            return bResult;
                        }

                        // Ticket fields are copied from the usage ticket that
                        // GetUsageSalesTicketInfo chose, which may be different from the ticket
                        // sold above.
                        pcUseInfo.TicketKey = usageSalesTicketInfo.TicketKey;
                        pcUseInfo.TicketNo = usageSalesTicketInfo.TicketNo;
                        pcUseInfo.TicketName = usageSalesTicketInfo.TicketName;
                        pcUseInfo.TicketType = usageSalesTicketInfo.TicketType;
                        pcUseInfo.TicketAvailTime = usageSalesTicketInfo.AvailTime;
                        pcUseInfo.TicketRemainTime = usageSalesTicketInfo.RemainTime;
                        // TicketType 1 records the ticket price, and any other type records
                        // PropDeductMoney.
                        pcUseInfo.TicketMoney = (usageSalesTicketInfo.TicketType == 1) ? usageSalesTicketInfo.TicketMoney : usageSalesTicketInfo.PropDeductMoney;
                        pcUseInfo.TicketUseUsage = usageSalesTicketInfo.UseUsage;
                        // Paid-game deduction is turned on because the session is prepaid.
                        pcUseInfo.TicketUsePaidGameDeduct = (int)UseType.Use; //유료 게임차감은 선불로 결제할 때는 값을 순익에 잡고 차감도 해야 한다.
                        pcUseInfo.UseState = (int)TicketUseMthdCulEnum.USE_NOW;
                        pcUseInfo.PayType = 1;
                        pcUseInfo.CTK = paymentMember.CTK;

                        // Only unlimited-usage tickets get a fixed end time, taken from the
                        // ticket's end time.
                        if (pcUseInfo.TicketUseUsage == (int)UseCalcType.UNLIMITED)
                        {
                            //좌석 종료시간 추가
                            pcUseInfo.EndTime = usageSalesTicketInfo.TicketEndTime;
                        }

                        // The session row is inserted before deduct start, the remaining-time
                        // query and pause start, all of which work on this PC's session.
                        pcUseCmd.InsertDB_PcUseInfo(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo);

                        // When deduct start reports true, a seat-deduct start log is written with
                        // the member's name.
                        PcDeductService pcDeductCmd = new PcDeductService();

                        //시간차감 시작 관련 처리
                        if (pcDeductCmd.PcDeductInfoStart(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo))
                        {
                            string memberName = pcUseInfo.MemName;
                            // Members get their number appended to the name, for example
                            // "name(15)", while Guests keep the bare name.
                            if (pcUseInfo.GradeNo > (int)MemberGradeEnum.Guest)
                            {
                                memberName = memberName + "(" + pcUseInfo.MemNo.ToString() + ")";
                            }

                            string sysMessage = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", memberName);

                            ResultSystemLog resultSys = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.SEAT_DEDUCT_START, sysMessage, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null);
                            systemLogList.Add(resultSys);
                        }

                        // Remaining and service time are totaled across the visit's tickets. A
                        // negative total is clamped to 0 before it is stored on the session.
                        int remainTime = 0;
                        int serviceTime = 0;

                        //남은시간과 서비스시간 계산
                        remainTime = cmd.GetSalesTicketTotalRemainTime(paymentMember.ShopNo, pcUseInfo.VisitKey, out serviceTime);
                        if (remainTime < 0)
                            remainTime = 0;

                        pcUseInfo.RemainTime = remainTime;
                        pcUseInfo.ServiceTime = serviceTime;

                        //좌석사용시작 로그 기록
                        string usageMessage = string.Format("[{0}]으로 사용시작", pcUseInfo.TicketName);
                        // The usage-start log is written after the deduct log, so the caller
                        // receives them in that order.
                        ResultSystemLog systemLogUsePcResult = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.PC_USAGE_START, usageMessage, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null);
                        systemLogList.Add(systemLogUsePcResult);

                        // Only members get a pause start call. Its start time is parsed from the
                        // session's StartTime text, and if DateTime.Parse fails the exception goes
                        // to the catch and the method returns false.
                        if (paymentMember.GradeNo > (int)MemberGradeEnum.Guest)
                        {
                            //비회원이 아니라면 시작 시간을 등록
                            List<PaidGameUseInfo> pauseList = new List<PaidGameUseInfo>();
                            List<ResultSystemLog> todayWorkSeatResult = pcUseCmd.PauseStart(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo, pauseList, DateTime.Parse(pcUseInfo.StartTime), paymentMember.RegAdmin,0);
                            // Any log results from the pause start are added to the same list in
                            // the order they come back.
                            if(todayWorkSeatResult.Count > 0)
                            {
                                systemLogList.AddRange(todayWorkSeatResult);
                            }
                        }
                    }


                    // This branch runs for every status other than USE_NOW, whether or not a seat
                    // was started above. For USE_HOLD without a seat, the wait entry's ticket is
                    // updated only while it still has the zero ticket number. For USE_HOLD with a
                    // seat, the wait entry is removed.
                    if (useStatus == (int)TicketUseMthdCulEnum.USE_HOLD)
                    {
                        //현재 좌석이 대기 중인 상태라면

                        if (paymentMember.PcNo == 0)
                        {
                            //좌석을 선택하지 않았다면

                            if (cmd.GetWaitMemberInfo(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo).TicketNo == (int)ConstCommonNo.ZeroValue)
                            {
                                //업데이트
                                SetWaitMemberTicketUpdate(salesTicketInfo);
                            }
                        }
                        else
                        {
                            //좌석을 선택했다면
                            SetWaitMemberDelete(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo, paymentMember.VisitKey);
                        }
                    }
                    else
                    {
                        // For other statuses, a wait entry is added only for a Guest who picked no
                        // seat. A member without a seat gets no wait-list change.
                        if (paymentMember.PcNo == 0 && paymentMember.GradeNo == (int)MemberGradeEnum.Guest)
                        {
                            //좌석을 선택하지 않았고 비회원일 때만
                            //대기 등록
                            SetWaitMemberInsert(salesTicketInfo);
                        }
                    }
                }

                // Success is set only after every step above has finished without an exception.
                bResult = true;
            }
            catch(System.Exception exp)
            {
                // The error log names the shop, PC and Oid. The out values keep whatever state
                // they reached before the exception.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskTicketSaleWithRenlarenPay Fail ShopNo={0}, pcNo={1}, OID={2}, 요금제 구매실패"
                    , paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid),string.Empty, exp);
            }

            // Returns true on success and false when an exception was caught.
            return bResult;
        }

        /// <summary>
        /// 키오스크에서의 상품구매 결제 처리
        /// </summary>
        /// <param name="paymentMember">결제 관련 정보를 담고 있는 객체(결제자 정보, IDX, 결제 정보)</param>
        /// <param name="goodsList">구매 상품 목록(상품번호, 상품명, 판매금액, 수량, 옵션 상품 목록)</param>
        /// <param name="IsGoodsSelfManage">무인매장 상품 구매 여부</param>
        /// <param name="systemLogList">시스템(상품주문, 상품판매, 서비스시간 지급) 로그 데이터</param>
        /// <returns>구매 성공 여부</returns>
        public bool KioskGoodsSale(
             PaymentMember paymentMember
            , List<ReceiveKioskPaymenGoodsList> goodsList
            , bool IsGoodsSelfManage
            , out List<ResultSystemLog> systemLogList
            )
        {
            // The out list is created before the try block, so it is never null for the caller.
            bool bResult = false;
            CommonService cmd = new CommonService();
            SystemLogService logCmd = new SystemLogService();
            systemLogList = new List<ResultSystemLog>();

            // One OrderIdx is shared by a goods item and its options, so their detail rows and
            // logs can be tied back together.
            int nOrderIdx = 0;      //주문 1건 내에서 연관되게 묶여 있는 상품 주문의 인덱스, POS의 Goods_Order Idx 컬럼에 대응
            int nOrderTotalPrice = 0; //주문 건 내의 총 구매 금액

            try
            {
                //주문서 데이터 DB Insert
                GoodsOrder goodsOrder = new GoodsOrder()
                {
                    Status = (IsGoodsSelfManage) ? (int)GoodsOrderStatus.SaleComplete : (int)GoodsOrderStatus.BeforeSale,
                    CookState = 0,        //조리상태
                    OrderType = 2,    //주문타입(1:STAFF, 2:KIOSK, 3:ONLINE)
                    OrderRequest = "선불기기",   //배달요청사항
                    MoneyToPay = 0,     //결제해야하는 금액
                    TotalAmount = 0,    //구매한 상품의 총 결제금액
                    TicketPayMoney = 0, //결제할 때 요금제로 사용된 금액(요금제가 기간권일 경우 기간(일)정보가 들어감)
                    TicketPayTime = 0   //결제할 때 요금제로 사용된 서비스타임
                };

                List<GoodsOrderDetail> goodsOrderDetails = new List<GoodsOrderDetail>();

                // The index starts at 0 and is raised before use, which makes the first item 1.
                nOrderIdx = 0;
                foreach (ReceiveKioskPaymenGoodsList data in goodsList)
                {
                    nOrderIdx++;

                    // The order total is price times count for each item plus each of its options.
                    // For example, 2000×2 plus an option 500×2 gives 5000. This is the
                    // kiosk-entered price, not the list price.
                    nOrderTotalPrice += ((data.GoodsPrice) * (data.Count));

                    GoodsOrderDetail goodsOrderDetail = new GoodsOrderDetail()
                    {
                        OrderIdx = nOrderIdx,
                        GoodsNo = data.GoodsNo,
                        GoodsName = data.GoodsName.Trim(),
                        GoodsMoney = data.GoodsPrice,
                        GoodsCount = data.Count,
                        OptionParentGoodsNo = 0 //일반 상품일 때는 부모 상품번호는 0
                    };

                    // The parent row is added before its options, so the detail rows list each
                    // item followed by its options.
                    goodsOrderDetails.Add(goodsOrderDetail);

                    //상품 주문에 대한 옵션상품들을 OrderDetail에 Insert하기 위한 처리
                    foreach (ReceiveKioskPaymenGoodsOptionList optionData in data.OptionList)
                    {
                        // An option adds to the total like a normal item.
                        nOrderTotalPrice += ((optionData.GoodsPrice) * (optionData.Count));
                        // An option row takes its parent's OrderIdx and sets OptionParentGoodsNo
                        // to the parent's goods number, while a normal item has 0 there.
                        goodsOrderDetail = new GoodsOrderDetail()
                        {
                            OrderIdx = nOrderIdx,
                            GoodsNo = optionData.GoodsNo,
                            GoodsName = optionData.GoodsName.Trim(),
                            GoodsMoney = optionData.GoodsPrice,
                            GoodsCount = optionData.Count,
                            OptionParentGoodsNo = data.GoodsNo //옵션상품일 때는 부모 상품번호 필수
                        };

                        goodsOrderDetails.Add(goodsOrderDetail);
                    }
                }

                // Here MoneyToPay equals the total, because the goods are the whole purchase.
                goodsOrder.TotalAmount = nOrderTotalPrice;
                goodsOrder.MoneyToPay = nOrderTotalPrice;

                // If the order insert fails, the method returns false before any goods log, report
                // log, stock change or system log is written.
                if(!SetGoodsOrderInsert(paymentMember, goodsOrder, goodsOrderDetails))
                {
                    HelperLogger.Log(LogLevel.ERROR, string.Format("KioskGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패"
                    , paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), string.Empty, null);

                    return bResult;
                }

                // The counter is reset so the logs get the same OrderIdx values as the detail
                // rows.
                nOrderIdx = 0;
                //판매로그 DB Insert
                foreach (ReceiveKioskPaymenGoodsList data in goodsList)
                {
                    nOrderIdx++;
                    int goodsNo = data.GoodsNo;
                    string goodsName = data.GoodsName.Trim();
                    int goodsPrice = data.GoodsPrice;
                    int goodsCount = data.Count;
                    int iOrderIdx = nOrderIdx;

                    // The master record supplies the list price for the discount, the goods type
                    // for set expansion and TicketNo for granting service time.
                    Goods goodsInfo = GetGoodsInfo(paymentMember.ShopNo, goodsNo);

                    string goodsMemo = "";

                    // The memo amount is the entered price times the count.
                    if (IsGoodsSelfManage)
                        goodsMemo = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", goodsName, goodsCount, HelperCommon.AddComma((long)(goodsPrice * goodsCount)));
                    else
                        goodsMemo = string.Format("[{0}] {1}개, {2}원 판매", goodsName, goodsCount, HelperCommon.AddComma((long)(goodsPrice * goodsCount)));

                    //할인금액 계산(원 금액 - 입력된 금액 = 할인금액, 할인금액이 없으면 0원)
                    int nDiscountPrice = (goodsInfo.GoodsMoney - goodsPrice);

                    //입력된 단위 금액이 기존 금액보다 크다면, 할인금액은 0
                    if (nDiscountPrice < 0)
                        nDiscountPrice = 0;

                    //단위 상품 금액
                    int nEachGoodsPrice = goodsPrice + nDiscountPrice;

                    // Worked example: list 3000, entered 2500, count 2 gives a discount of 500, a
                    // unit price of 3000, a TotalAmount of 6000, an Amount of 5000 and a
                    // DiscountMoney of 1000. If the entered price is 3500, the discount is clamped
                    // to 0, the unit price becomes 3500 and TotalAmount becomes 7000.
                    int nGoodsPrice = (nEachGoodsPrice) * (goodsCount);    //단위 상품 금액 * 수량
                    int nSaleMoney = goodsPrice * goodsCount;
                    int nDiscountMoney = nDiscountPrice * goodsCount;

                    // Only the Cash payment type fills nCash. The other methods record their
                    // amount only in the payment info.
                    int nCash = 0;

                    ReportPaymentInfo reportPayGoods = new ReportPaymentInfo();

                    // The sale amount is placed in the field for the payment type. A PaymentType
                    // not listed here leaves the payment info empty and cash at 0.
                    switch (paymentMember.PaymentType)
                    {
                        case (int)PaymentMethod.Cash:
                            nCash = nSaleMoney;
                            reportPayGoods.Cash = nSaleMoney;
                            break;
                        case (int)PaymentMethod.CreditCard:
                            reportPayGoods.CardMoney = nSaleMoney;
                            break;
                        case (int)PaymentMethod.RenlarenPay:
                            reportPayGoods.RenlarenPay = nSaleMoney;
                            break;
                        case (int)PaymentMethod.KakaoPay:
                            reportPayGoods.KakaoPay = nSaleMoney;
                            break;
                    }

                    // GoodsMoney is the unit price after undoing the discount, not the entered
                    // price.
                    GoodsLog _goodsLog = new GoodsLog()
                    {
                        GoodsNo = goodsNo,
                        GoodsName = goodsName,
                        GoodsType = goodsInfo.GoodsType,
                        CategoryName = goodsInfo.CategoryName,
                        Cate = int.Parse("2"),
                        GoodsMoney = nEachGoodsPrice,
                        GoodsCount = goodsCount,
                        TotalAmount = nGoodsPrice,
                        Amount = nSaleMoney,
                        Cash = nCash,
                        DiscountMoney = nDiscountMoney,
                        DischargeMoney = 0,
                        GoodsMemo = goodsMemo,
                        OrderType = 2,
                        TicketPayMoney = 0,
                        TicketPayTime = 0,
                        OrderIdx = iOrderIdx,
                        SetParentGoodsNo = 0,
                        OptionParentGoodsNo = 0,
                        OrderRequest = "선불기기",
                        PaymentInfo = HelperCommon.ToPaymentString(reportPayGoods)
                    };

                    // The goods log comes before the report log and the stock change, as in the
                    // ticket flow.
                    SetGoodsLogInsert(paymentMember, _goodsLog);


                    //정산 보고서를 위한 상품 로그 기록
                    ReportLog reportLogGoods = new ReportLog()
                    {
                        Cate = int.Parse("10301"),
                        PayType = 1,        //결제형태(1:선불, 2:정액제, 3:후불)
                        ProductName = goodsName,
                        TotalAmount = nGoodsPrice,
                        Amount = nSaleMoney,
                        Cash = nCash,
                        DiscountMoney = nDiscountMoney,
                        DischargeMoney = 0,
                        FixPayMoney = 0,
                        PaymentInfo = HelperCommon.ToPaymentString(reportPayGoods),
                        Detail = goodsMemo
                    };

                    // The settlement report log carries the same amounts and payment string as the
                    // goods log.
                    SetReportLogInsert(paymentMember, reportLogGoods);

                    /* 세트 상품일 때 세트 상품에 포함된 내역을 저장 */
                    if (goodsInfo.GoodsType == (int)GoodsTypeEnum.SET)
                    {
                        // Each set component is logged with the set as its parent, and its
                        // quantity is the component count times the ordered count. Stock is taken
                        // from the components, not from the set.
                        foreach (Goods data2 in GetGoodsSetProductList(paymentMember.ShopNo, goodsNo))
                        {
                            GoodsLog childGoodsLog = new GoodsLog()
                            {
                                GoodsNo = data2.GoodsNo,
                                GoodsName = data2.GoodsName,
                                GoodsType = data2.GoodsType,
                                CategoryName = data2.CategoryName,
                                Cate = int.Parse("2"),
                                GoodsMoney = data2.GoodsMoney,
                                GoodsCount = data2.GoodsCount * goodsCount,
                                GoodsMemo = goodsMemo,
                                OrderType = 2,
                                OrderIdx = iOrderIdx,
                                SetParentGoodsNo = goodsNo,
                                OptionParentGoodsNo = 0
                            };

                            SetGoodsLogInsert(paymentMember, childGoodsLog);
                            // For example, a component count of 2 with an ordered count of 3
                            // decrements that component by 6.
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, data2.GoodsNo, data2.GoodsCount * goodsCount, false);
                        }
                    }
                    else
                        SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo, goodsCount, false);

                    // The POS order log is skipped for self-managed sales, and the kiosk sale log
                    // below uses the self-shop category in that case.
                    if (IsGoodsSelfManage == false)
                    {
                        //POS상품주문 로그 기록
                        ResultSystemLog systemLogGoodsPosResult = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", goodsName, goodsCount), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                        systemLogList.Add(systemLogGoodsPosResult);
                    }

                    //키오스크상품판매 로그 기록
                    ResultSystemLog systemLogGoodsKioskResult = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo,
                        (IsGoodsSelfManage) ? SystemLogCateEnum.KIOSK_GOODS_ORDER_FOR_SELF_SHOP : SystemLogCateEnum.KIOSK_GOODS, goodsMemo, paymentMember.MemNo, paymentMember.MemName,
                            paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                    // There is one kiosk log per parent item. Its options add their own logs in
                    // the inner loop.
                    systemLogList.Add(systemLogGoodsKioskResult);

                    // An item linked to a ticket also grants service time through
                    // GoodsSaleServiceTicket. ticketName is returned but not used, and serviceTime
                    // is a string that goes straight into the message.
                    if (goodsInfo.TicketNo > 0)
                    {
                        //서비스 상품이라면
                        string ticketName;
                        string serviceTime;

                        GoodsSaleServiceTicket(paymentMember.ShopNo, paymentMember.PcNo, paymentMember.MemNo, paymentMember.MemName,
                            paymentMember.GradeNo, paymentMember.GradeName, paymentMember.MemSex, paymentMember.MemAge,
                            paymentMember.VisitKey, paymentMember.Oid, paymentMember.PaymentType, goodsInfo.TicketNo,
                            paymentMember.RegDate, paymentMember.RegAdmin, paymentMember.ShopName,
                            out ticketName, out serviceTime);

                        // The member number is shown only for grades above Guest.
                        string userInfo = ((paymentMember.GradeNo > (int)MemberGradeEnum.Guest) ? paymentMember.MemName + "(" + paymentMember.MemNo.ToString() + ")" : paymentMember.MemName);
                        string sysMsg = String.Format("{0}에게 [{1}] 서비스시간 지급", userInfo, serviceTime);

                        //서비스시간 지급 로그 기록
                        ResultSystemLog systemLogGoods = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.SERVICE_TIME_PAYMENT
                            , sysMsg, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                        // The service-time log is added after the item's sale logs and before its
                        // options' logs.
                        systemLogList.Add(systemLogGoods);
                    }

                    //옵션상품 처리 로직 -> 상품의 단품 금액 계산 처리를 옵션상품 Collection에 대해서도 실행하기 위한 중첩 ForEach 구문 사용
                    foreach (ReceiveKioskPaymenGoodsOptionList optionData in data.OptionList)
                    {
                        // Options go through the same discount, payment and logging steps as their
                        // parent. They share the parent's iOrderIdx and carry it as
                        // OptionParentGoodsNo. They are never expanded as sets and never grant
                        // service time.
                        int nOptionGoodsNo = optionData.GoodsNo;
                        string strOptionGoodsName = optionData.GoodsName.Trim();
                        int nOptionGoodsPrice = optionData.GoodsPrice;
                        int nOptionGoodsCount = optionData.Count;
                        int nOptionParentGoodsNo = goodsNo; //부모 상품번호

                        // An option's discount is measured against its own list price, not the
                        // parent's.
                        Goods optionGoodsInfo = GetGoodsInfo(paymentMember.ShopNo, nOptionGoodsNo);

                        string strOptionGoodsMemo = "";

                        if (IsGoodsSelfManage)
                            strOptionGoodsMemo = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", strOptionGoodsName, nOptionGoodsCount, HelperCommon.AddComma((long)(nOptionGoodsPrice * nOptionGoodsCount)));
                        else
                            strOptionGoodsMemo = string.Format("[{0}] {1}개, {2}원 판매", strOptionGoodsName, nOptionGoodsCount, HelperCommon.AddComma((long)(nOptionGoodsPrice * nOptionGoodsCount)));

                        //할인금액 계산(원 금액 - 입력된 금액 = 할인금액, 할인금액이 없으면 0원)
                        int nOptionDiscountPrice = (optionGoodsInfo.GoodsMoney - nOptionGoodsPrice);

                        //입력된 단위 금액이 기존 금액보다 크다면, 할인금액은 0
                        if (nOptionDiscountPrice < 0)
                            nOptionDiscountPrice = 0;

                        //단위 상품 금액
                        int nOptionEachGoodsPrice = nOptionGoodsPrice + nOptionDiscountPrice;

                        // The same arithmetic as the parent applies: if the entered price is above
                        // the list price, the discount is 0 and the totals use the entered price.
                        int nOptionGoodsTotalPrice = (nOptionEachGoodsPrice) * (nOptionGoodsCount);    //단위 상품 금액 * 수량
                        int nOptionSaleMoney = nOptionGoodsPrice * nOptionGoodsCount;
                        int nOptionDiscountMoney = nOptionDiscountPrice * nOptionGoodsCount;

                        // As for parents, only a Cash payment fills the cash amount.
                        int nOptionCash = 0;

                        ReportPaymentInfo reportPayOptionGoods = new ReportPaymentInfo();

                        // Unlisted payment types leave the option's payment info empty.
                        switch (paymentMember.PaymentType)
                        {
                            case (int)PaymentMethod.Cash:
                                nOptionCash = nOptionSaleMoney;
                                reportPayOptionGoods.Cash = nOptionSaleMoney;
                                break;
                            case (int)PaymentMethod.CreditCard:
                                reportPayOptionGoods.CardMoney = nOptionSaleMoney;
                                break;
                            case (int)PaymentMethod.RenlarenPay:
                                reportPayOptionGoods.RenlarenPay = nOptionSaleMoney;
                                break;
                            case (int)PaymentMethod.KakaoPay:
                                reportPayOptionGoods.KakaoPay = nOptionSaleMoney;
                                break;
                        }

                        // SetParentGoodsNo is 0 and OptionParentGoodsNo names the parent item,
                        // which marks this row as an option and not as a set component.
                        GoodsLog optionGoodsLog = new GoodsLog()
                        {
                            GoodsNo = nOptionGoodsNo,
                            GoodsName = strOptionGoodsName,
                            GoodsType = optionGoodsInfo.GoodsType,
                            CategoryName = optionGoodsInfo.CategoryName,
                            Cate = int.Parse("2"),
                            GoodsMoney = nOptionEachGoodsPrice,
                            GoodsCount = nOptionGoodsCount,
                            TotalAmount = nOptionGoodsTotalPrice,
                            Amount = nOptionSaleMoney,
                            Cash = nOptionCash,
                            DiscountMoney = nOptionDiscountMoney,
                            DischargeMoney = 0,
                            GoodsMemo = strOptionGoodsMemo,
                            OrderType = 2,
                            TicketPayMoney = 0,
                            TicketPayTime = 0,
                            OrderIdx = iOrderIdx, //부모 상품의 idx와 같은 값을 씀.
                            SetParentGoodsNo = 0,
                            OptionParentGoodsNo = nOptionParentGoodsNo, //부모 상품번호
                            OrderRequest = "선불기기",
                            PaymentInfo = HelperCommon.ToPaymentString(reportPayOptionGoods)
                        };

                        // The option's goods log is followed by its report log and then a stock
                        // decrement of the option count.
                        SetGoodsLogInsert(paymentMember, optionGoodsLog);

                        //옵션상품에 대한 정산보고서를 위한 상품 로그 기록
                        ReportLog reportLogOptionGoods = new ReportLog()
                        {
                            Cate = int.Parse("10301"),
                            PayType = 1,        //결제형태(1:선불, 2:정액제, 3:후불)
                            ProductName = strOptionGoodsName,
                            TotalAmount = nOptionGoodsTotalPrice,
                            Amount = nOptionSaleMoney,
                            Cash = nOptionCash,
                            DiscountMoney = nOptionDiscountMoney,
                            DischargeMoney = 0,
                            FixPayMoney = 0,
                            PaymentInfo = HelperCommon.ToPaymentString(reportPayOptionGoods),
                            Detail = strOptionGoodsMemo
                        };

                        // The option is recorded in the settlement report with its own amounts.
                        SetReportLogInsert(paymentMember, reportLogOptionGoods);

                        //옵션상품 재고 차감
                        SetGoodsDisplayCountUpdate(paymentMember.ShopNo, nOptionGoodsNo, nOptionGoodsCount ,false);

                        // The POS log is skipped for self-managed sales, matching the parent
                        // items.
                        if (IsGoodsSelfManage == false)
                        {
                            //POS상품주문 로그 기록
                            ResultSystemLog systemLogOptionPosResult = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", strOptionGoodsName, nOptionGoodsCount), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                            systemLogList.Add(systemLogOptionPosResult);
                        }

                        //키오스크상품판매 로그 기록
                        ResultSystemLog systemLogOptionKioskResult = logCmd.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo,
                            (IsGoodsSelfManage) ? SystemLogCateEnum.KIOSK_GOODS_ORDER_FOR_SELF_SHOP : SystemLogCateEnum.KIOSK_GOODS, strOptionGoodsMemo, paymentMember.MemNo, paymentMember.MemName,
                                paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                        // Option logs are added to the same list right after their parent's logs.
                        systemLogList.Add(systemLogOptionKioskResult);
                    }
                }

                // Members get the full order total added to their goods money, options included.
                // Guests are skipped.
                if (paymentMember.GradeNo > (int)MemberGradeEnum.Guest)
                {
                    //비회원이 아니라면
                    cmd.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, nOrderTotalPrice);
                }

                // Success is set only after every item and option has been processed.
                bResult = true;
            }
            catch (System.Exception exp)
            {
                // Errors are logged with shop, PC and Oid. Logs already added to the out list stay
                // there.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패"
                    , paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), string.Empty, exp);
            }

            // Returns true on success, and false on a failed order insert or a caught exception.
            return bResult;
        }   //end KioskGoodsSale method

    }   //end class
}
