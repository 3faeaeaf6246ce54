/*
 * Records one ticket purchase made at a kiosk and, depending on the use option, either starts the
 * ticket on a PC or parks it on the wait list. It first stores the sale, the sales report log and
 * a system log, and adds the price to a member's total spending. When the ticket includes goods,
 * it creates one goods order and then writes per-goods logs, report logs and stock changes. Each
 * step writes through its own service call, and nothing in this method rolls back earlier writes
 * when a later step throws. The caller receives every system log produced, plus the PC use state
 * when a seat was touched.
 */
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using static System.Collections.Specialized.BitVector32;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        #region 특정PC이용티켓 구매 (키오스크 상품구매로 결제)
        /**
         * 특정PC이용티켓 상품구매(request) (키오스크 상품구매로 결제)
         * 몇가지 추가정보를 setting하여 DB조회하여 맞는결과 반환.
         * @version 1.0.0
         * @param (paymentMember, salesTicketInfo, memberInfo, isJallafen, ticketPrice, useStatus) : 결제시 완료된 결제회원pc기본정보, goodslist
         * @return paymentMember,(goodslist)
         **/
        public bool KioskTicketSale(PaymentMember paymentMember, SalesTicket salesTicketInfo, Member memberInfo, int isJallafen, int ticketPrice, int useStatus, List<ReceiveKioskPaymenServiceGoods> goodsList, Boolean IsGoodsSelfManage,out List<ResultSystemLog> systemLogList, out PcInfoDetail pcUseInfo)
        {
            // Becomes true only when the whole try block finishes (or via the early return in the
            // seat path); the catch only logs, so any exception yields false.
            bool ret = false;

            //dao object생성
            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();
            SystemLogService systemLogService = new SystemLogService();

            //결과
            systemLogList = new List<ResultSystemLog>();
            // Starts as an empty object so the out value is never null; the use-now path replaces
            // it with a fresh read, and the seat path fills it in place.
            pcUseInfo = new PcInfoDetail();

            try
            {
                // Used here only for the kiosk name in the sale log text.
                KioskInfo kioskInfo = commonService.GetKioskInfo(paymentMember.ShopNo, paymentMember.KioskNo);
                // The caller's ticketPrice is replaced by the ticket's own TicketMoney, so every
                // amount below comes from the ticket record.
                ticketPrice = salesTicketInfo.TicketMoney;

                // Stays zero unless the payment is cash; it feeds the ticket's Cash field and the
                // report log's Cash.
                int cashMoney = 0;
                //판매지출 - 결제수단
                ReportPaymentInfo cashTran = new ReportPaymentInfo();
                // Puts the full price into exactly one payment bucket, e.g. a 5000 card payment
                // gives CardMoney=5000 and cashMoney=0. A payment type not listed here leaves
                // cashTran as constructed.
                switch ((int)paymentMember.PaymentType)
                {
                    case (int)PaymentMethod.Cash:
                        cashMoney = ticketPrice;
                        cashTran.Cash = ticketPrice;
                        break;
                    case (int)PaymentMethod.CreditCard:
                        cashTran.CardMoney = ticketPrice;
                        break;
                    case (int)PaymentMethod.RenlarenPay:
                        cashTran.RenlarenPay = ticketPrice;
                        break;
                    case (int)PaymentMethod.KakaoPay:
                        cashTran.KakaoPay = ticketPrice;
                        break;
                }

                //1.티켓판매등록
                salesTicketInfo.ShopNo = paymentMember.ShopNo;
                // The passed-in ticket object is filled and kept; the wait-list calls at the end
                // reuse this same instance.
                salesTicketInfo.VisitKey = paymentMember.VisitKey;
                // A new key is built from the PC number; the sales report log uses this key, while
                // the system logs below send paymentMember.TicketKey.
                salesTicketInfo.TicketKey = HelperCommon.GetTicketKey(paymentMember.PcNo);
                salesTicketInfo.PcNo = paymentMember.PcNo;

                //티켓의 회원정보 생성
                salesTicketInfo.MemNo = paymentMember.MemNo;
                salesTicketInfo.MemName = paymentMember.MemName;
                salesTicketInfo.GradeNo = paymentMember.GradeNo;
                salesTicketInfo.GradeName = paymentMember.GradeName;
                salesTicketInfo.Cash = cashMoney;
                // Stored as not-yet-used; starting the ticket happens in a later step.
                salesTicketInfo.Status = (int)TicketUsageStatusEnum.NOUSE;
                salesTicketInfo.PaymentType = paymentMember.PaymentType;
                salesTicketInfo.Oid = paymentMember.Oid;
                salesTicketInfo.SalesShopNo = paymentMember.ShopNo;
                salesTicketInfo.SalesShopName = paymentMember.ShopName;
                salesTicketInfo.RegDate = paymentMember.RegDate;
                salesTicketInfo.KioskNo = paymentMember.KioskNo;
                salesTicketInfo.KioskTid = paymentMember.KioskTid;
                // TicketNo is read from this object after the insert, for the report log and the
                // ticket-goods lookup.
                salesTicketService.SetSalesTicketInsert(salesTicketInfo);

                //2.매출로그
                SystemLogCateEnum systemLogCate = SystemLogCateEnum.KIOSK_SALE;
                // Default sale text; a SERVICE ticket replaces both the text and the log category.
                string detailTmp = string.Format("{0} [{1}] {2}원 판매", kioskInfo.KioskName, salesTicketInfo.TicketName, HelperCommon.AddComma(ticketPrice));
                if (salesTicketInfo.TicketType == (int)TicketTypeEnum.SERVICE)
                {
                    // The member number is appended in parentheses only for grades above
                    // NONMEMBER, e.g. a graded member number 123 gives "Name(123)", a non-member
                    // just "Name".
                    string memberInfoTmp = paymentMember.MemName + (paymentMember.GradeNo <= (int)MemberGradeEnum.NONMEMBER ? "" : "(" + paymentMember.MemNo + ")");
                    systemLogCate = SystemLogCateEnum.SERVICE_TIME_ADD;
                    detailTmp = string.Format("{0}에게 [{1}] 서비스시간 지급", memberInfoTmp, salesTicketInfo.TicketName);
                }
                // PayType is the CASH constant for every payment method; the real split is carried
                // in PaymentInfo. ServiceTime is the ticket's AvailTime only for service tickets,
                // otherwise 0.
                ReportLog salesReportLog = new ReportLog
                {
                    TicketKey = salesTicketInfo.TicketKey,
                    Cate = int.Parse("10101"),
                    PayType = (int)ReportPayTypeEnum.CASH,
                    TicketNo = salesTicketInfo.TicketNo,
                    ProductName = salesTicketInfo.TicketName,
                    TotalAmount = ticketPrice,
                    Amount = ticketPrice,
                    Cash = cashMoney,
                    DiscountMoney = 0,
                    DischargeMoney = 0,
                    PaymentInfo = HelperCommon.ToPaymentString(cashTran),
                    Detail = salesTicketInfo.TicketName,
                    ServiceTime = (salesTicketInfo.TicketType == (int)TicketTypeEnum.SERVICE) ? salesTicketInfo.AvailTime : 0,
                };
                SetReportLogInsert(paymentMember, salesReportLog);
                // Each system log result is collected in systemLogList so the caller gets all of
                // them in order.
                ResultSystemLog systemLogResult = systemLogService.SetSystemLog_Kiosk(
                        paymentMember.ShopNo,
                        paymentMember.PcNo,
                        systemLogCate,
                        detailTmp,
                        paymentMember.MemNo,
                        paymentMember.MemName,
                        paymentMember.GradeNo,
                        paymentMember.KioskNo,
                        paymentMember.RegAdmin,
                        paymentMember.VisitKey,
                        paymentMember.TicketKey,
                        paymentMember.PaymentType.ToString()
                        );
                systemLogList.Add(systemLogResult);

                //1.1 비회원이 아닐 경우 회원의 총 사용금액을 갱신
                if (paymentMember.GradeNo > (int)MemberGradeEnum.NONMEMBER)
                {
                    // Non-members are skipped because they have no member record to update.
                    commonService.SetMemberUseMoney(paymentMember.ShopNo, paymentMember.MemNo, ticketPrice);
                }


                //1.2 구매한 티켓에 상품이 반드시 포함된경우 -> 주문한상품이 없다면 충전만한것이기때문에 일단 주문정보 생성하지 않도록한다.
                //(요금제구매시 티켓에 포함상품이 있는경우, 티켓에 포함된 상품들도 주문정보 생성해서 판매건으로 주문목록에 표시한다.)
                if (salesTicketInfo.UseGoods == (int)IncludeGoodsCulEnum.USE_ARE_YESnNO)
                {
                    // Sum of the kiosk prices of all received goods; it sets the order total and,
                    // for members, the goods spending added at the end.
                    int totalAmount = 0;
                    int goodsIdx = 0;

                    //판매지출 - 상품주문 생성
                    GoodsOrder goodsOrder = new GoodsOrder()
                    {
                        Status = (IsGoodsSelfManage == true) ? (int)GoodsOrderStatusEnum.GET : (int)GoodsOrderStatusEnum.CONFIRM // 무인추가일경우 주문획득상태
                        ,
                        CookState = 0,
                        OrderType = (int)GoodsOrderType.Kiosk,
                        OrderRequest = "선불기기",
                        MoneyToPay = 0,
                        TotalAmount = 0,
                        TicketPayMoney = 0,
                        TicketPayTime = 0,
                    };
                    // Built in the first loop and inserted together with the order header.
                    List<GoodsOrderDetail> goodsOrderDetailList = new List<GoodsOrderDetail>();
                    
                    goodsIdx = 0;
                    // Each received goods becomes one detail line with count 1 and a 1-based
                    // OrderIdx; e.g. goods priced 1500 and 2000 give indexes 1 and 2 and a total
                    // of 3500. An empty goodsList still inserts an order with total 0.
                    foreach (ReceiveKioskPaymenServiceGoods eachGoods in goodsList)
                    {
                        goodsIdx = goodsIdx + 1;
                        totalAmount = totalAmount + eachGoods.GoodsPrice;

                        GoodsOrderDetail eachDetail = new GoodsOrderDetail()
                        {
                            OrderIdx = goodsIdx,
                            GoodsNo = eachGoods.GoodsNo,
                            GoodsName = eachGoods.GoodsName.Trim(),
                            GoodsMoney = eachGoods.GoodsPrice,
                            GoodsCount = 1,
                            OptionParentGoodsNo = 0
                        };
                        goodsOrderDetailList.Add(eachDetail);
                    }
                    goodsOrder.TotalAmount = totalAmount;
                    goodsOrder.MoneyToPay = totalAmount;
                    // The order is stored before any goods log, and the totals are set just above
                    // because the header was built with zero amounts.
                    SetGoodsOrderInsert(paymentMember,goodsOrder, goodsOrderDetailList);

                    // Reset so the second loop gives each log the same OrderIdx as its detail
                    // line.
                    goodsIdx = 0;
                    // The ticket's configured goods supply the list price and discount used in the
                    // logs.
                    List<SalesTicketGoods> listTicketGoods = salesTicketService.GetTicketGoods(paymentMember.ShopNo,salesTicketInfo.TicketNo);
                    foreach (ReceiveKioskPaymenServiceGoods eachGoods in goodsList)
                    {                       
                        int receivedGoodsNo = eachGoods.GoodsNo;
                        string receivedGoodsName = eachGoods.GoodsName.Trim();
                        int receivedGoodsCount = 1;

                        goodsIdx = goodsIdx + 1;

                        // 기본 판매금액
                        int defaultGoodsAmount = 0;
                        int defaultDiscountMoney = 0;

                        // 상품 기본 정보 
                        Goods goodsData = GetGoodsInfo(paymentMember.ShopNo, receivedGoodsNo);

                        // Any lookup failure is swallowed, leaving both defaults at 0. A goods
                        // absent from the ticket list also keeps 0, so its log shows TotalAmount 0
                        // while Amount is the kiosk price.
                        try
                        {
                            // With duplicate goods numbers in the ticket list, the first match
                            // wins.
                            var goodsPrice = listTicketGoods.Where(x => x.GoodsNo == receivedGoodsNo).Select(x => new
                            {
                                GoodsMoney = x.GoodsMoney,
                                DiscountMoney = x.DiscountMoney,
                            }).FirstOrDefault();
                            if (goodsPrice != null)
                            {
                                defaultGoodsAmount = goodsPrice.GoodsMoney;
                                defaultDiscountMoney = goodsPrice.DiscountMoney;
                            }
                        }
                        catch
                        {
                        }

                        //판매지출 - 상품로그
                        string detailContents = "";
                        // Self-managed sales get a different log text and, further down, a
                        // different system log category.
                        if (IsGoodsSelfManage == true)
                        {
                            detailContents = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", receivedGoodsName, receivedGoodsCount, HelperCommon.AddComma(eachGoods.GoodsPrice));
                        }
                        else
                        {
                            detailContents = string.Format("[{0}] {1}개, {2}원 판매", receivedGoodsName, receivedGoodsCount, HelperCommon.AddComma(eachGoods.GoodsPrice));
                        }
                        // Amount is what the kiosk charged, split by payment method the same way
                        // as the ticket price.
                        int amount = eachGoods.GoodsPrice;
                        int cashIn = 0;

                        ReportPaymentInfo paymentInfo = new ReportPaymentInfo();
                        switch ((int)paymentMember.PaymentType)
                        {
                            case (int)PaymentMethod.Cash:
                                cashIn = amount;
                                paymentInfo.Cash = amount;
                                break;
                            case (int)PaymentMethod.CreditCard:
                                paymentInfo.CardMoney = amount;
                                break;
                            case (int)PaymentMethod.RenlarenPay:
                                paymentInfo.RenlarenPay = amount;
                                break;
                            case (int)PaymentMethod.KakaoPay:
                                paymentInfo.KakaoPay = amount;
                                break;
                        }

                        // GoodsMoney and TotalAmount come from the ticket configuration, while
                        // Amount and Cash come from the kiosk price.
                        GoodsLog goodsLogResultEach = new GoodsLog
                        {
                            GoodsNo = receivedGoodsNo,
                            GoodsName = receivedGoodsName,
                            GoodsType = goodsData.GoodsType,
                            CategoryName = goodsData.CategoryName,
                            Cate = int.Parse("2"),
                            GoodsMoney = defaultGoodsAmount,
                            GoodsCount = receivedGoodsCount,
                            TotalAmount = defaultGoodsAmount,
                            Amount = amount,
                            Cash = cashIn,
                            DiscountMoney = defaultDiscountMoney,
                            DischargeMoney = 0,
                            GoodsMemo = detailContents,
                            OrderType = (int)GoodsOrderType.Kiosk,
                            TicketPayMoney = 0,
                            TicketPayTime = 0,
                            OrderIdx = goodsIdx,
                            SetParentGoodsNo = 0,
                            OptionParentGoodsNo = 0,
                            OrderRequest = "선불기기",
                            PaymentInfo = HelperCommon.ToPaymentString(paymentInfo),
                        };
                        SetGoodsLogInsert(paymentMember, goodsLogResultEach);


                        //판매지출 - 상품관리용 매출로그
                        ReportLog goodsReportLog = new ReportLog
                        {
                            Cate = int.Parse("10301"),
                            PayType = (int)ReportPayTypeEnum.CASH,
                            ProductName = receivedGoodsName,
                            TotalAmount = defaultGoodsAmount,
                            Amount = amount,
                            Cash = cashIn,
                            DiscountMoney = defaultDiscountMoney,
                            DischargeMoney = 0,
                            FixPayMoney = 0,
                            PaymentInfo = HelperCommon.ToPaymentString(paymentInfo),
                            Detail = detailContents,
                        };
                        // A second report row per goods, separate from the ticket's own report
                        // row.
                        SetReportLogInsert(paymentMember, goodsReportLog);

                        //3. 상품로그와 종합로그 등록
                        if (goodsData.GoodsType == (int)GoodsTypeEnum.PKG)
                        {
                            // For a package, each component gets its own goods log linked by
                            // SetParentGoodsNo, and the stock change is applied to the components,
                            // not to the package.
                            List<Goods> goodsPkgList = GetGoodsSetProductList(paymentMember.ShopNo, receivedGoodsNo);
                            foreach (Goods goodsPkgData in goodsPkgList)
                            {
                                GoodsLog goodsLogSetProduct = new GoodsLog
                                {
                                    GoodsNo = goodsPkgData.GoodsNo,
                                    GoodsName = goodsPkgData.GoodsName,
                                    GoodsType = goodsPkgData.GoodsType,
                                    CategoryName = goodsPkgData.CategoryName,
                                    Cate = int.Parse("2"),
                                    GoodsMoney = goodsPkgData.GoodsMoney,
                                    GoodsCount = (goodsPkgData.GoodsCount * receivedGoodsCount),
                                    GoodsMemo = detailContents,
                                    OrderType = (int)GoodsOrderType.Kiosk,
                                    OrderIdx = goodsIdx,
                                    SetParentGoodsNo = receivedGoodsNo,
                                    OptionParentGoodsNo = 0,
                                };
                                SetGoodsLogInsert(paymentMember, goodsLogSetProduct);
                                // Component count times received count, e.g. a component counted 2
                                // in the package changes stock by 2, since received count is
                                // always 1.
                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsPkgData.GoodsNo, (goodsPkgData.GoodsCount * receivedGoodsCount), false);

                            }
                        }
                        else
                        {
                            // Plain goods change their own display count by the received count.
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, receivedGoodsNo, receivedGoodsCount, false);
                        }
                        if (IsGoodsSelfManage == false)
                        {
                            //추가로직 : 무인시간에 판매하는 상품에 대해서는 시스템로그 추가하지않는다.
                            ResultSystemLog systemLogOrder = systemLogService.SetSystemLog_Kiosk(
                            paymentMember.ShopNo,
                            paymentMember.PcNo,
                            SystemLogCateEnum.GOODS_ORDER,
                            string.Format("상품주문: [{0}] {1}개", receivedGoodsName, receivedGoodsCount),
                            paymentMember.MemNo,
                            paymentMember.MemName,
                            paymentMember.GradeNo,
                            paymentMember.KioskNo,
                            paymentMember.RegAdmin,
                            paymentMember.VisitKey,
                            paymentMember.TicketKey,
                            paymentMember.PaymentType.ToString()
                            );
                            // The order log is skipped for self-managed sales, so each goods adds
                            // one or two system logs.
                            systemLogList.Add(systemLogOrder);
                        }
                        //판매지출 - 상품주문 시스템로그
                        ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(
                        paymentMember.ShopNo,
                        paymentMember.PcNo,
                        ((IsGoodsSelfManage == true) ? SystemLogCateEnum.KIOSK_GOODS_SALE_SELFSHOP : SystemLogCateEnum.KIOSK_GOODS_SALE),  //무인시간에 판매할경우 시스템로그 다르게 등록
                        detailContents,
                        paymentMember.MemNo,
                        paymentMember.MemName,
                        paymentMember.GradeNo,
                        paymentMember.KioskNo,
                        paymentMember.RegAdmin,
                        paymentMember.VisitKey,
                        paymentMember.TicketKey,
                        paymentMember.PaymentType.ToString()
                        );
                        // Added for every goods regardless of the self-managed flag.
                        systemLogList.Add(systemLog);
                    }

                    //1.1 비회원이 아닐 경우 회원의 총 상품사용금액을 갱신
                    if (paymentMember.GradeNo > (int)MemberGradeEnum.NONMEMBER)
                    {
                        // Uses the sum of kiosk prices, not the ticket-configured prices.
                        commonService.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, totalAmount);
                    }
                }

                //1.3 구매한 티켓을 바로사용하여야 하는경우
                //3. 사용시작
                if (useStatus == 1)
                {
                    // Use-now path: the PC use record is updated with the new CTK state rather
                    // than rebuilt.
                    PcUseInfoService pcUseInfoService = new PcUseInfoService();

                    pcUseInfoService.UpdateDB_PcUseInfo(paymentMember.ShopNo
                                                            , paymentMember.PcNo
                                                            , paymentMember.VisitKey
                                                            , paymentMember.MemNo
                                                            //이번 티켓의 타입정보 전달: CTK : 기기요금제방문상태(1:시간권, 2:일권, 3:기간권)
                                                            , "CTK"
                                                            , paymentMember.CTK
                                                            );

                    // Reloaded after the update so the caller receives the stored state.
                    pcUseInfo = pcUseInfoService.GetPcUseInfo(paymentMember.ShopNo, paymentMember.PcNo);
                    List<PaidGameUseInfo> paidGameUseInfoList = pcUseInfoService.GetPaidGameUseList(paymentMember.ShopNo, paymentMember.PcNo);
                    //이용중인 기기사용정보 남은시간 계산
                    DateTime endTime;
                    DayUseTime dayUseTime;
                    // The end time and day-use results stay local to this block.
                    pcUseInfoService.GetPcUseInfoRemainTime(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo, paidGameUseInfoList, DateTime.Now, out endTime, out dayUseTime);
                }
                else
                {
                    //1.3 구매한 티켓을 좌석에서 바로사용하지 않는경우
                    //5. 사용대기설정
                    if (paymentMember.PcNo > 0)
                    {
                        // Seat path without immediate use: builds a fresh use record for the PC
                        // from the member data.
                        PcUseInfoService pcUseInfoService = new PcUseInfoService();

                        //1.3 or.1/2. 이용중인 기기의 이용정보 생성
                        pcUseInfoService.Initialize_PcUseInfo(pcUseInfo, paymentMember.ShopNo, paymentMember.PcNo, paymentMember.MemNo, paymentMember.GradeNo, memberInfo);
                        // Links the use record to the visit so the remaining-time sum below covers
                        // this visit's tickets.
                        pcUseInfo.VisitKey = paymentMember.VisitKey;

                        //설정된 좌석정보,  요금제 사용시작가능 만 나온다(좌석수정/사용가능예외처리)
                        SalesTicket useSalesTicketInfo;
                        // When no startable ticket is found, the method returns true at once,
                        // skipping deduction, logs, remaining time and wait-list handling; the
                        // sale and its logs stay written.
                        if (GetUsageSalesTicketInfo(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo, paymentMember.RegAdmin, out useSalesTicketInfo) == false )
                        {
                            return true;
                        }

                        //차감좌석 check(지정일때만 TicketUsePaidGameDeduct 를 아니면 0으로 업데이트시키기위해 무조건 셋팅)
                        pcUseInfo.TicketKey = useSalesTicketInfo.TicketKey;
                        // The selected ticket may differ from the one just sold; its values drive
                        // the use record.
                        pcUseInfo.TicketNo = useSalesTicketInfo.TicketNo;
                        pcUseInfo.TicketName = useSalesTicketInfo.TicketName;
                        pcUseInfo.TicketType = useSalesTicketInfo.TicketType;
                        pcUseInfo.TicketAvailTime = useSalesTicketInfo.AvailTime;
                        pcUseInfo.TicketRemainTime = useSalesTicketInfo.RemainTime;
                        // Time-usage tickets carry their full money; other types carry
                        // PropDeductMoney.
                        pcUseInfo.TicketMoney = (useSalesTicketInfo.TicketType == (int)TicketType.TIME_USAGE) ? useSalesTicketInfo.TicketMoney : useSalesTicketInfo.PropDeductMoney;
                        pcUseInfo.TicketUseUsage = useSalesTicketInfo.UseUsage;
                        // Set for every ticket so the stored value is always defined when the
                        // record is inserted.
                        pcUseInfo.TicketUsePaidGameDeduct = (int)UseType.Use;
                        pcUseInfo.UseState = (int)PcUseState.PCUSING;
                        pcUseInfo.PayType = (int)ReportPayTypeEnum.CASH;
                        // CTK comes from the payment data, not from the selected ticket.
                        pcUseInfo.CTK = paymentMember.CTK;

                        //1.4 좌석종료시간
                        if (pcUseInfo.TicketUseUsage == (int)UseType.Use)
                        {
                            // Only tickets whose usage flag is Use get an end time; others keep
                            // the value set by Initialize_PcUseInfo.
                            pcUseInfo.EndTime = useSalesTicketInfo.TicketEndTime;
                        }

                        //좌석상태 업데이트
                        pcUseInfoService.InsertDB_PcUseInfo(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo);

                        //1.4 티켓차감처리 - 좌석차차감 start
                        PcDeductService pcDeductService = new PcDeductService();
                        // The seat deduction log is written only when starting the deduction
                        // reports success.
                        if (pcDeductService.PcDeductInfoStart(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo))
                        {
                            // Same member label rule as the sale log: the number is shown only for
                            // graded members.
                            string memberInfoStr = pcUseInfo.MemName + ((pcUseInfo.GradeNo <= (int)MemberGradeEnum.NONMEMBER) ? "" : "(" + pcUseInfo.MemNo + ")");

                            string job = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", memberInfoStr);
                            ResultSystemLog seatDeductLog = systemLogService.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.SEAT_DEDUCT_START, job, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, pcUseInfo.VisitKey, pcUseInfo.TicketKey);
                            systemLogList.Add(seatDeductLog);
                        }

                        //남은시간 갱신
                        int serviceTime;
                        // Remaining time is summed over the visit and clamped at 0, e.g. -30
                        // becomes 0, while serviceTime is stored as returned.
                        int remainTime = commonService.GetSalesTicketTotalRemainTime(paymentMember.ShopNo, pcUseInfo.VisitKey, out serviceTime);
                        if (remainTime < 0)
                        {
                            remainTime = 0;
                        }
                        pcUseInfo.RemainTime = remainTime;
                        pcUseInfo.ServiceTime = serviceTime;

                        //사용시작시스템로그
                        string job1 = string.Format("[{0}]으로 사용시작", pcUseInfo.TicketName);
                        // Logged after the use record and deduction are in place.
                        ResultSystemLog systemLogResult1 = systemLogService.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.PC_USAGE_START, job1, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, pcUseInfo.VisitKey, pcUseInfo.TicketKey);
                        systemLogList.Add(systemLogResult1);

                        //JALLAFEN처리중 - 시작
                        if(isJallafen == (int)UseType.Use)
                        {
                            List<PaidGameUseInfo> paidGameUseInfoInputList = new List<PaidGameUseInfo>();  // INPUT은 존재한다.
                            // An empty paid-game list is passed in. DateTime.Parse throws if
                            // StartTime cannot be parsed, which sends control to the outer catch
                            // and returns false after the seat was already stored.
                            List<ResultSystemLog> systemLogList2 = pcUseInfoService.PauseStart(paymentMember.ShopNo, paymentMember.PcNo, pcUseInfo, paidGameUseInfoInputList, DateTime.Parse(pcUseInfo.StartTime), paymentMember.RegAdmin, 0, null);

                            // Only non-empty results are merged into the caller's log list.
                            if (systemLogList2.Count > 0)
                            {
                                systemLogList.AddRange(systemLogList2);
                            }
                        }
                    }

                    //1.3 or.3 대기회원 정보에 판매티켓 입력
                    //6. 대기열입력
                    if (useStatus == (int)TicketUseMthdCulEnum.USE_HOLD)
                    {
                        // Runs for both seat and no-seat purchases once the seat path has
                        // completed. Holding without a PC attaches the ticket to the wait entry
                        // only when that entry has TicketNo -1; holding with a PC removes the wait
                        // entry instead.
                        if (paymentMember.PcNo == 0)
                        {
                            if (commonService.GetWaitMemberInfo(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo).TicketNo == -1)
                            {
                                SetWaitMemberTicketUpdate(salesTicketInfo);
                            }
                        }
                        else
                        {
                            SetWaitMemberDelete(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo, paymentMember.VisitKey);
                        }
                    }
                    else
                    {
                        // For other use options, a wait entry is created only for a non-member
                        // with no PC.
                        if (paymentMember.PcNo == 0 && paymentMember.GradeNo == (int)MemberGradeEnum.NONMEMBER)
                        {
                            SetWaitMemberInsert(salesTicketInfo);
                        }
                    }

                }

                // Reached only when every step above ran without an exception.
                ret = true;
            }
            catch (Exception e)
            {
                // Shop, PC and order id are logged to trace the failed sale; writes made before
                // the exception are not undone here.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskTicketSale Fail ShopNo={0}, pcNo={1}, OID={2}, 요금제 구매실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", e);
            }

            return ret;
        }
        #endregion    
    }
}
