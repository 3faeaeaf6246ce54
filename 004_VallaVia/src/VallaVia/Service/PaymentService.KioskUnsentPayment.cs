/*
 * Records kiosk sales by writing payment, goods-order, goods-log, report-log and system-log rows
 * through the insert helpers of the partial PaymentService. KioskUnsentPayment works from a
 * ReceiveKioskUnsentOrder. It rebuilds the buyer context (member lookup, PC occupancy, guest card,
 * visit and ticket keys, order id) and writes one payment record. It then passes the goods to
 * KioskUnsentGoodsSale and the plan to KioskUnsentTicketSale, and deletes the payment and
 * goods-order rows when either returns false. KioskUnsentTicketSale records the sold plan, its
 * logs and any goods bundled with it, while KioskGoodsSaleWithRenlarenPay records only SellType
 * "4" items from a product list. Each public method returns a bool and hands back the system log
 * entries it created through an out list.
 */
using MySql.Data.MySqlClient;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using System.Transactions;
using VallaVia.Service;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// 상품 구매 내역 (키오스크 네이버페이 결제)
        /// 상품구성 필수
        /// 세트상품일 경우 하위 상품에 대한 로그 내역 저장 및 판매시간 업데이트
        /// 서비스권인 경우 로그내역 저장(회원정보에 따라 서비스 상품 지급)
        /// </summary>
        /// <param name="paymentMember"></param>
        /// <param name="productItems"></param>
        /// <param name="IsGoodsSelfManage"></param>
        /// <param name="systemLogList"></param>
        /// <returns></returns>
        public bool KioskGoodsSaleWithRenlarenPay(VallaVia.Model.PaymentMember paymentMember, List<ReceiveJallaFenPaymentProductItem> productItems, bool IsGoodsSelfManage, out List<ResultSystemLog> systemLogList)
        {
            // Stays false on every early return and in the catch block; it becomes true only after
            // the whole sequence inside the try has run.
            bool bResult = false;
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            // Assigned before the try, so the caller gets a list, possibly empty or partly filled,
            // even when the method fails.
            systemLogList = new List<ResultSystemLog>();

            // Running sum over the filtered items. It sets the order header totals and, for
            // members with GradeNo above 1, the amount added to their goods spending.
            int totalAmount = 0;

            // Any exception in the block is logged and turns into a false return. This includes
            // int.Parse failing on a non-numeric ProductCode or ParentCode, or a null item field.
            try
                {
                // 상품 판매
                GoodsOrder goodsOrder = new GoodsOrder()
                {
                    Status = IsGoodsSelfManage == true ? 1 : 3,
                    CookState = 0,
                    OrderType = 2,
                    OrderRequest = "선불기기",
                    MoneyToPay = 0,
                    TotalAmount = 0,
                    TicketPayMoney = 0,
                    TicketPayTime = 0,
                };

                // Lines are collected first so that the header and all detail lines go to the
                // store in one SetGoodsOrderInsert call.
                var listDetail = new List<GoodsOrderDetail>();

                // First pass builds the order lines. Only items whose trimmed SellType is "4" are
                // used, and the second pass below applies the same filter, so the two must stay in
                // step.
                foreach(ReceiveJallaFenPaymentProductItem item in productItems)
                {
                    //SellType : 1= 일반상품, 2=선생님상품, 3=일반+이벤트, 4=세트상품
                    if (item.SellType.Trim() != "4") continue;

                    // Example: ProductPrice 2500 with ProductCount 2 adds 5000 to totalAmount.
                    totalAmount += item.ProductPrice * item.ProductCount;

                    // OrderIdx comes from the incoming ProductIndex, and the second pass reuses it
                    // in each goods log so that logs and order lines share the same index.
                    var goodsOrderDetail = new GoodsOrderDetail()
                    {
                        OrderIdx = item.ProductIndex,
                        GoodsNo = int.Parse(item.ProductCode.Trim()),
                        GoodsName = item.ProductName.Trim(),
                        GoodsMoney = item.ProductPrice,
                        GoodsCount = item.ProductCount,
                        OptionParentGoodsNo = int.Parse(item.ParentCode.Trim()),
                        JallaFenEventNo = item.EventSeq
                    };

                    listDetail.Add(goodsOrderDetail);
                }

                // If no item passes the filter, the header is inserted with zero totals and an
                // empty detail list, and the second pass writes nothing.
                goodsOrder.TotalAmount = totalAmount;
                goodsOrder.MoneyToPay = totalAmount;

                // The order must be stored before any per-item logs are written. On failure only
                // an error line is logged and the method returns false without touching the logs.
                if (!SetGoodsOrderInsert(paymentMember, goodsOrder, listDetail))
                {
                    HelperLogger.Log(LogLevel.ERROR, string.Format("KioskGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패",
                                        paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "");
                        return bResult;
                    }

                // Second pass writes the per-item logs, the display count updates and the system
                // logs, item by item in input order.
                foreach (ReceiveJallaFenPaymentProductItem item in productItems)
                    {
                        if (item.SellType.Trim() != "4") continue;

                        int goodsNo = int.Parse(item.ProductCode.Trim());
                        string goodsName = item.ProductName.Trim();
                        int goodsMoney = item.ProductPrice;
                        int goodsCount = item.ProductCount;
                        int orderIdx = item.ProductIndex;
                        int optionParentGoodsNo = int.Parse(item.ParentCode.Trim());
                        int jallaFenEventNo = item.EventSeq;

                        // 상품정보 가져오기
                        Goods goods = GetGoodsInfo(paymentMember.ShopNo, goodsNo);
                        // One message text is reused as the goods-log memo, the report-log detail
                        // and the text of the sold system log. Only its wording changes with the
                        // self-manage flag.
                        string log_message = "";
                        if (IsGoodsSelfManage)
                        {
                            // The amount is multiplied as long, so a large price times count is
                            // formatted without int overflow.
                            log_message = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", goodsName, goodsCount, HelperCommon.AddComma((long)goodsMoney * goodsCount));
                        }
                        else
                        {
                            log_message = string.Format("[{0}] {1}개, {2}원 판매", goodsName, goodsCount, HelperCommon.AddComma((long)goodsMoney * goodsCount));
                        }


                        // 할인금액
                        int discountMoney = goods.GoodsMoney - goodsMoney;
                        // Discount is the store list price minus the price that was sent, floored
                        // at zero. Example: list 3000, sent 2500 gives 500; list 3000, sent 3500
                        // gives -500, which becomes 0.
                        if (discountMoney < 0)
                            discountMoney = 0;

                        // Because the discount is floored, this equals the larger of the list
                        // price and the sent price. Example: 2500 + 500 = 3000; with the 3500 case
                        // it is 3500 + 0 = 3500.
                        int calPayment = goodsMoney + discountMoney;

                    // 로그내역
                    var totalGoodsLogAmount = calPayment * goodsCount;
                    // Worked example: calPayment 3000 and count 2 give totalGoodsLogAmount 6000,
                    // and discount 500 gives goodsDiscountMoney 1000.
                    var goodsDiscountMoney = discountMoney * goodsCount;
                    // Always ends up as the sent price times the count. In the example 6000 - 1000
                    // = 5000 = 2500 × 2.
                    var telecomPaymentAmount = totalGoodsLogAmount - goodsDiscountMoney; // 통신사 PaymentAmount
                    // Only the RenlarenPay share is filled. The serialized form of this object is
                    // written into both the goods log and the report log.
                    var reportPaymentInfo = new ReportPaymentInfo()
                    {
                        RenlarenPay = telecomPaymentAmount,
                    };

                        // GoodsType and CategoryName come from the store's goods record, fetched
                        // by shop and goods number. Name, price and count come from the incoming
                        // item.
                        var goodsLog = new GoodsLog()
                        {
                            GoodsNo = goodsNo,
                            GoodsName = goodsName,
                            GoodsType = goods.GoodsType,
                            CategoryName = goods.CategoryName,
                            Cate = int.Parse("2"), // 상품
                            GoodsMoney = calPayment,
                            GoodsCount = goodsCount,
                            TotalAmount = totalGoodsLogAmount,
                            Amount = telecomPaymentAmount,
                            Cash = 0,
                            DiscountMoney = goodsDiscountMoney,
                            DischargeMoney = 0,
                            GoodsMemo = log_message,
                            OrderType = 2,
                            TicketPayMoney = 0,
                            TicketPayTime = 0,
                            OrderIdx = orderIdx,
                            SetParentGoodsNo = 0,
                            OptionParentGoodsNo = optionParentGoodsNo,
                            JallaFenEventNo = jallaFenEventNo,
                            OrderRequest = "선불기기",
                            PaymentInfo = HelperCommon.ToPaymentString(reportPaymentInfo)
                        };
                        // Logs the sold item itself. Set children get their own rows below, each
                        // with SetParentGoodsNo pointing back to this goods number.
                        SetGoodsLogInsert(paymentMember, goodsLog);


                    // 매출내역
                    var reportLog = new VallaVia.Model.ReportLog()
                        {
                            Cate = int.Parse("10301"), // 상품
                            PayType = 1, // 선불기기
                            ProductName = goodsName,
                            TotalAmount = totalGoodsLogAmount,
                            Amount = telecomPaymentAmount,
                            Cash = 0,
                            DiscountMoney = goodsDiscountMoney,
                            DischargeMoney = 0,
                            FixPayMoney = 0,
                            PaymentInfo = HelperCommon.ToPaymentString(reportPaymentInfo),
                            Detail = log_message,
                            JallaFenEventNo = jallaFenEventNo
                        };
                        // Sales report row for the item, carrying the same amounts and payment
                        // info as the goods log above it.
                        SetReportLogInsert(paymentMember, reportLog);

                        // Set products are expanded into their components. Each child's count is
                        // multiplied by the quantity sold. Example: a child count of 2 in a set
                        // sold 3 times logs 6.
                        if (goods.GoodsType == (int)GoodsTypeEnum.SetProduct)
                        {
                            List<Goods> lstGoods = GetGoodsSetProductList(paymentMember.ShopNo, goodsNo);

                            foreach(Goods iGoods in lstGoods)
                            {
                                // Child rows carry no amount, cash or payment info, only the
                                // child's own price and the multiplied count, so sales totals stay
                                // on the parent row.
                                GoodsLog goodsLogSet = new GoodsLog()
                                {
                                    GoodsNo = iGoods.GoodsNo,
                                    GoodsName = iGoods.GoodsName,
                                    GoodsType = iGoods.GoodsType,
                                    CategoryName = iGoods.CategoryName,
                                    Cate = int.Parse("2"), // 상품
                                    GoodsMoney = iGoods.GoodsMoney,
                                    GoodsCount = iGoods.GoodsCount * goodsCount,
                                    GoodsMemo = log_message,
                                    OrderType = 2,
                                    OrderIdx = orderIdx,
                                    SetParentGoodsNo = goodsNo,
                                    OptionParentGoodsNo = 0,
                                };
                                SetGoodsLogInsert(paymentMember, goodsLogSet);
                                // Display counts for a set are updated on the children only. The
                                // check further down skips the parent, so each sale updates
                                // exactly one level.
                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, iGoods.GoodsNo, iGoods.GoodsCount * goodsCount); // 상품 판매시간 업데이트
                            }
                        }

                        // 판매시간 업데이트 (세트상품은 하위 상품에서 처리)
                        if (goods.GoodsType != (int)GoodsTypeEnum.SetProduct)
                        {
                            // Plain goods update their own display count with the quantity sold.
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo, goodsCount);
                        }

                        // The member order log is added only outside self-managed mode. The sold
                        // log below is added in both modes under different categories.
                        if (IsGoodsSelfManage == false)
                        {
                            // 시스템 로그 (회원구매)
                            ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_ORDER, string.Format("상품주문: [{0}] {1}개", goodsName, goodsCount), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo,
                                    paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());

                            systemLogList.Add(systemLog);
                    }

                            // 시스템 로그 (판매)
                            ResultSystemLog systemLogSold = systemLogService.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, IsGoodsSelfManage == true ? SystemLogCateEnum.GOODS_ORDER_SELF_MOVE_SOLD : SystemLogCateEnum.GOODS_SOLD
                                            , log_message, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo,
                                    paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());

                            // One sold entry per item is added in every mode.
                            systemLogList.Add(systemLogSold);



                    // 서비스권 발권
                    if (optionParentGoodsNo == 0 // 상품은 통신사에서 보내주는걸 그대로 사용
                    && goods.TicketNo > 0) // 서비스권
                            {
                                // Both are out values filled by GoodsSaleServiceTicket, and only
                                // serviceminute is used in the message.
                                string servicetime_hmmss;
                                string serviceminute;
                                // Runs only for top-level items (ParentCode parsed to 0) whose
                                // store goods record has a positive TicketNo. It issues the linked
                                // service ticket to the buyer of this payment.
                                GoodsSaleServiceTicket(paymentMember.ShopNo, paymentMember.PcNo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.GradeName, paymentMember.MemSex, paymentMember.MemAge, paymentMember.VisitKey,
                                        paymentMember.Oid, paymentMember.PaymentType, goods.TicketNo, paymentMember.RegDate, paymentMember.RegAdmin, paymentMember.ShopName, out servicetime_hmmss, out serviceminute);

                                // Grades above 1 show the member number after the name. Example:
                                // "Kim(57)" for grade 2, just "Kim" for grade 1.
                                string name = paymentMember.GradeNo > 1 ? paymentMember.MemName + "(" + paymentMember.MemNo + ")" : paymentMember.MemName;
                                string msg = string.Format("{0}에게 [{1}] 서비스시간 지급", name, serviceminute);

                                ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.SERVICE_TIME_ADD, msg,
                                        paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo, paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());
                                systemLogList.Add(systemLog);
                            }
                        }

                        // After the loop, the summed totalAmount of all filtered items is added to
                        // the member's goods spending once, only for GradeNo above 1.
                        if (paymentMember.GradeNo > 1)
                        {
                            // 회원 그룹 상품 구매금액 갱신
                            commonService.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, totalAmount);
                        }

                        bResult = true;
                
            }
            catch (Exception ex)
            {
                // The catch logs the same context as the insert-failure path, plus the exception.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskGoodsSale Fail ShopNo={0}, pcNo={1}, OID={2}, 상품구매실패",
                        paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }
            return bResult;
        }



        /// <summary>
        /// 미전송 된 금액 정보 적용
        /// </summary>
        /// <returns></returns>
        public bool KioskUnsentPayment(int shopNo, int kioskNo, string kioskTid, string regDate, string regAdmin, VallaVia.Model.KioskInfo kioskInfo, ReceiveKioskUnsentOrder orderInfo, out List<ResultSystemLog> systemLogList, out string resultMsg)
        {
            // Fresh service instances are created per call, and no state is shared between calls.
            CommonService commonService = new CommonService();
            // Assigned before any early return, so every return path gives the caller a list.
            systemLogList = new List<ResultSystemLog>();

            resultMsg = "";
            SalesTicketService salesTicketService = new SalesTicketService();
            PcUseInfoService pcUseInfoService = new PcUseInfoService();

            VallaVia.Model.Member member = new VallaVia.Model.Member();
            VallaVia.Model.SalesTicket salesTicket = new VallaVia.Model.SalesTicket();

            // Visit key, ticket key and order id start empty. They are filled from an occupied PC,
            // a waiting-member record or generated values further down.
            string oid = "";
            string visitKey = ""; 
            string ticketKey = "";
            string shopName = "";

            // Guest defaults, with the display name built from the incoming card number. They are
            // all replaced when the order is flagged as a member order and the member lookup
            // succeeds.
            string memName = "손님(" + orderInfo.MemberNo + ")";
            int gradeNo = 1;
            string gradeName = "비회원";
            int memSex = 2;
            int memAge = 0;

            // Stays 0 unless the member is found on a PC in use or in the waiting records. A
            // non-zero value skips the PC state check and the guest-card allocation below.
            int memberReceivePass = 0; // 비회원 일 때 회원 점유신호 적용 유무

            int isGoodsSelfManage;
            string goodsSelfManageMsg = "";
            isGoodsSelfManage = commonService.IsGoodsSelfManage(shopNo, out _, out goodsSelfManageMsg) ? 1 : 0;

            // PayMethod 1, 2 and 3 map to specific methods. Every other value, including 0 and
            // negatives, is treated as cash.
            int paymentType = 0;
            switch (orderInfo.PayMethod)
            {
                case 1: // CARD
                    paymentType = (int)PaymentMethod.CreditCard;
                    break;
                case 2: // KakaoPay
                    paymentType = (int)PaymentMethod.KakaoPay;
                    break;
                case 3: // RenlarenPay
                    paymentType = (int)PaymentMethod.RenlarenPay;
                    break;
                default:// CASH
                    paymentType = (int)PaymentMethod.Cash;
                    break;
            }

            // Inside this block every failure returns false with resultMsg set. An unexpected
            // exception gets the generic failure message from the catch.
            try
            {
                //서비스 상품(요금제) 정보
                if (orderInfo.TicketNo > 0)
                {
                    // The plan is looked up only when a plan number was sent. Otherwise
                    // salesTicket stays a default instance and is used only for the name strings
                    // below, which then stay empty.
                    if (!salesTicketService.GetTicketInfo(shopNo, orderInfo.TicketNo, out salesTicket))
                    {
                        resultMsg = "요금제를 찾을 수 없습니다.";
                        return false;
                    }
                }

                //회원일 경우 처리
                if (orderInfo.IsMember == 1)
                {
                    // A result of 0 means no member record. The method stops before anything is
                    // written.
                    int result = commonService.GetMemberInfo(shopNo, orderInfo.MemberNo, out member);
                    if (result == 0)
                    {
                        resultMsg = "회원을 찾을 수 없습니다.";
                        return false;
                    }

                    memName = member.MemName;
                    gradeNo = member.MemGrade;
                    gradeName = member.MemGradeName;
                    // An empty sex field defaults to 2. Any other value must parse as an int,
                    // otherwise the exception reaches the catch and the call fails.
                    memSex = (member.MemSex == "") ? 2 : int.Parse(member.MemSex);
                    memAge = HelperCommon.GetAge(member.MemBirth, 1);

                    // 임시회원일 경우 점유신호 안함.
                    if (member.IsTemp == 2)
                    {
                        // Temporary members (IsTemp 2) get PcNo 0. This skips the occupancy branch
                        // below and the PC state check, and makes the generated keys use PC 0.
                        orderInfo.PcNo = 0;
                    }
                }

                // 회원점유 중일 경우
                // 회원 요금제 구매/상품 판매 키오스크에서 결제 완료가 늦게 진행되어 일반 손님이나 다른 회원이 점유한 경우 방지
                if (orderInfo.MemberNo > 0 && orderInfo.PcNo > 0)
                {
                    // 선불기기에 사용 중인지 확인 
                    if (gradeNo > (int)MemberGradeEnum.Guest)
                    {
                        // IsUsePc returns the number of the PC the member is using now, or a
                        // non-positive value if none.
                        int pcNo = commonService.IsUsePc(shopNo, orderInfo.MemberNo, gradeNo);
                        if (pcNo > 0)
                        {
                            // 사용중 (회원 복귀)
                            PcInfoDetailCheck pcInfo = commonService.GetPcUseInfoCheck(shopNo, pcNo);

                            // A member already seated keeps their current session. PcNo is
                            // replaced by the actual PC, and its visit and ticket keys are reused
                            // so the payment joins that visit.
                            memberReceivePass = (int)ReceivePassEnum.MemberReceivePass;

                            orderInfo.PcNo = pcNo;
                            visitKey = pcInfo.VisitKey;
                            ticketKey = pcInfo.TicketKey;
                        }
                        else
                        {
                            // 지금 사용하지는 않지만 앞서 사용한 이력이 있는지 확인
                            WaitMember waitMember = commonService.GetWaitMemberInfo(shopNo, orderInfo.MemberNo, gradeNo);
                            // A non-empty VisitKey in the waiting records marks a held session.
                            // Its keys are reused, while PcNo keeps the value sent by the kiosk.
                            if (waitMember.VisitKey != "")
                            {
                                memberReceivePass = (int)ReceivePassEnum.MemberHoldingPass;
                                visitKey = waitMember.VisitKey;
                                ticketKey = waitMember.TicketKey;
                            }
                        }
                    }
                }
                else if (orderInfo.MemberNo > 0 && gradeNo > (int)MemberGradeEnum.Guest)
                {
                    // 선불기기에 사용 중인지 확인
                    int pcNo = commonService.IsUsePc(shopNo, orderInfo.MemberNo, gradeNo);
                    // Same lookup as the branch above, for orders that arrive without a positive
                    // PcNo. Together the two branches cover every MemberNo above 0 with a grade
                    // above Guest.
                    if (pcNo > 0)
                    {
                        // 사용중 (회원 복귀)
                        PcInfoDetailCheck pcInfo = commonService.GetPcUseInfoCheck(shopNo, pcNo);

                        memberReceivePass = (int)ReceivePassEnum.MemberReceivePass;

                        orderInfo.PcNo = pcNo;
                        visitKey = pcInfo.VisitKey;
                        ticketKey = pcInfo.TicketKey;
                    }
                    else
                    {
                        // 지금 사용하지는 않지만 앞서 사용한 이력이 있는지 확인
                        WaitMember waitMember = commonService.GetWaitMemberInfo(shopNo, orderInfo.MemberNo, gradeNo);
                        if (waitMember.VisitKey != "")
                        {
                            memberReceivePass = (int)ReceivePassEnum.MemberHoldingPass;
                            visitKey = waitMember.VisitKey;
                            ticketKey = waitMember.TicketKey;
                        }
                    }
                }

                // 사용중이던 PC가 더 이상 사용불가 상태일경우 처리 (전원 다운, 트러블Lock 설정 등)
                if (memberReceivePass == 0 && orderInfo.PcNo > 0)
                {
                    // Runs only when no session was matched and a PC number is still set. A PC
                    // that is not in PCUSING state, or is marked as in trouble, drops to PcNo 0.
                    PcInfoState pc = commonService.GetPcInfoState(shopNo, orderInfo.PcNo);
                    if (pc.UseState != PcUseState.PCUSING
                        || pc.Trouble == true)
                    {
                        orderInfo.PcNo = 0;
                    }
                }

                // 비회원, 선결제가 아닐 경우 비회원에게 카드 부여
                if (orderInfo.IsMember == 0 && orderInfo.MemberNo == 0 && memberReceivePass == 0)
                {
                    // Takes a free store card only for a non-member order with no card number and
                    // no matched session. A non-positive result means none is available and the
                    // call ends.
                    orderInfo.MemberNo = commonService.GetGuestInfoMin(shopNo);

                    if (orderInfo.MemberNo <= 0)
                    {
                        resultMsg = "사용 할 수 있는 매장카드가 없습니다.\n매장 카운터로 문의해 주세요.";
                        return false;
                    }

                    // 비회원 입실 상태 변경 (2), 비회원 방문 수 증가
                    if (commonService.SetGuestInfo(shopNo, orderInfo.MemberNo, 0, 1) == 0)
                    {
                        resultMsg = "매장카드 발급이 실패하였습니다.\n재시도 해주세요.";
                        return false;
                    }
                }

                // Keys found on an occupied PC or a waiting record are kept. Only empty ones are
                // generated from the final PcNo, which can be 0 after the resets above.
                if (visitKey == "")
                {
                    visitKey = HelperCommon.GetVisitKey(orderInfo.PcNo);
                }

                if (ticketKey == "")
                {
                    ticketKey = HelperCommon.GetTicketKey(orderInfo.PcNo);
                }

                // 주문번호
                oid = commonService.GetPaymentOid(shopNo, orderInfo.PcNo, visitKey);
                // The order id fetched just above from shop, PC and visit key ties together the
                // payment, goods order, plan and cleanup deletes. The shop name is copied into pm
                // for the plan sale record.
                shopName = commonService.GetShopName(shopNo);

                // Defaults to the ticket category, so an order with neither a plan nor goods is
                // still recorded under it with an empty name.
                int paymentCate = (int)PaymentCate.Ticket; //전체분류 (1.이용권, 2.상품, 3.이용권상품)
                string goodsName = "";
                string detail = "";
                // Plan plus goods: with plan "Day" and 3 goods lines, goodsName becomes "Day 외 3건"
                // and detail starts as "Day", followed by the goods from the loop below.
                if (orderInfo.TicketNo > 0 && orderInfo.GoodsList.Count > 0)
                {
                    paymentCate = (int)PaymentCate.TicketAndGoods; //전체분류 (1.이용권, 2.상품, 3.이용권상품)
                    goodsName = salesTicket.TicketName;
                    goodsName += " 외 " + orderInfo.GoodsList.Count + "건";

                    detail = salesTicket.TicketName;
                }
                else if (orderInfo.TicketNo > 0)
                {
                    paymentCate = (int)PaymentCate.Ticket; //전체분류 (1.이용권, 2.상품, 3.이용권상품)
                    goodsName = salesTicket.TicketName;

                    detail = goodsName;
                }
                else if (orderInfo.GoodsList.Count > 0)
                {
                    //주문번호 만들기 위해 전체분류를 정함.
                    paymentCate = (int)PaymentCate.Goods; //전체분류 (1.이용권, 2.상품, 3.이용권상품)
                    // The counter stops the loop after the first element, so only the first goods
                    // name is taken.
                    int i = 0;

                    foreach (var goodsItem in orderInfo.GoodsList)
                    {
                        i++;
                        if (i != 1) break;

                        goodsName = goodsItem.GoodsName.Trim();
                    }
                    // Goods only: with 3 lines the name is the first item's name plus " 외 2건". A
                    // single line keeps the bare name.
                    if (orderInfo.GoodsList.Count > 1)
                    {
                        goodsName += " 외 " + (orderInfo.GoodsList.Count - 1) + "건";
                    }
                }

                // Every goods line is appended as name(count), comma-separated. Example: detail
                // "Day" with goods A×1 and B×2 gives "Day, A(1), B(2)". With no plan it starts
                // without a leading comma.
                foreach (ReceiveKioskPaymenGoodsList item in orderInfo.GoodsList)
                {
                    detail += (detail.Length > 0 ? ", " : "") + item.GoodsName.Trim() + "(" + item.Count + ")";
                }

                // This buyer context is passed unchanged to the payment insert and to both sale
                // methods. Its PcNo, keys and MemNo reflect all the reassignments made above.
                PaymentMember pm = new PaymentMember()
                {
                    // 회원기본정보
                    ShopNo = shopNo,
                    PcNo = orderInfo.PcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = orderInfo.MemberNo,
                    MemName = memName,
                    GradeNo = gradeNo,
                    GradeName = gradeName,
                    MemSex = memSex,
                    MemAge = memAge,
                    Oid = oid,
                    PaymentType = paymentType,
                    PaymentDevice = (int)PaymentMethodDevice.Kiosk,
                    KioskNo = kioskNo,
                    KioskTid = kioskTid,
                    CTK = orderInfo.CraftBoxKey,
                    ShopName = shopName,
                    RegDate = regDate,
                    RegAdmin = regAdmin,
                    CounterNo = 0,
                    CounterIp = ""
                };

                // 매출 정보
                Payment paymentInfo = new Payment()
                {
                    Cate = paymentCate,
                    GoodsName = goodsName,
                    TotalAmount = orderInfo.TotalPrice,
                    Amount = orderInfo.TotalPrice,
                    DiscountAmount = 0,
                    Status = (int)PaymentStatusEnum.Sale,
                    Detail = detail,
                    KioskNo = kioskNo,
                    KioskTid = kioskTid,
                    
                };

                // 매출이 되고 난 뒤에 티켓발권이 되야 미전송 금액이 중복 적용되지 않으므로 순서 변경함.
                List<PaymentDetail> paymentDetail = new List<PaymentDetail>();
                // One detail row carries the kiosk transaction id, the full TotalPrice and the
                // barcode, whatever the payment method.
                PaymentDetail kioskTrans = new PaymentDetail()
                {
                    Tid = kioskTid,
                    Amount = orderInfo.TotalPrice,
                    Status = (int)PaymentStatusEnum.Sale,
                    PaymentType = paymentType,
                    Barcode = orderInfo.KakaoPayBarcode
                };
                paymentDetail.Add(kioskTrans);

                // 요금제 구매건 먼저 처리
                if (!SetPaymentInsert(pm, paymentInfo, paymentDetail))
                {
                    // If the payment row cannot be written, nothing else has been stored yet, so
                    // the method simply returns false.
                    resultMsg = "매출 내역이 적용 실패 했습니다.";
                    return false;
                }

                // Starts true, so an order with only a plan goes straight to the plan sale.
                bool resultState = true;
                PcInfoDetail resultPc = new PcInfoDetail();

                // 상품판매 처리
                if (orderInfo.GoodsList.Count > 0)
                {
                    // System logs from the goods sale are copied only when that sale reports
                    // success.
                    resultState = KioskUnsentGoodsSale(pm, orderInfo.GoodsList, out List<ResultSystemLog> systemLogListGoodsSale);

                    if (resultState && systemLogListGoodsSale.Count > 0)
                    {
                        systemLogList.AddRange(systemLogListGoodsSale);
                    }
                }

                // 요금제 판매 처리
                if (resultState && orderInfo.TicketNo > 0)
                {
                    // Runs only if the goods sale succeeded or was skipped. The plan price is
                    // passed separately from the order total, together with the goods bundled with
                    // the plan.
                    resultState = KioskUnsentTicketSale(pm, salesTicket, orderInfo.TicketPrice, orderInfo.ServiceGoods, out List<ResultSystemLog> systemLogListTicketSale);

                    if (resultState && systemLogListTicketSale.Count > 0)
                    {
                        systemLogList.AddRange(systemLogListTicketSale);
                    }
                }

                if (resultState)
                {
                    // The success message names the kiosk from the passed KioskInfo.
                    resultMsg = kioskInfo.KioskName + "에서 전송되지 않은 매출 내역이 적용 되었습니다.";
                    return true;
                }
                else
                {
                    // 처리 중 오류 발생시
                    // 매출로그와 상품로그에 남은 로그를 삭제함.
                    SetPaymentDelete(shopNo, oid, orderInfo.MemberNo, visitKey);
                    // Cleanup uses the final oid, member number and visit key, which may differ
                    // from the incoming values after the card and session reassignments.
                    SetGoodsOrderDelete(shopNo, oid, orderInfo.MemberNo, visitKey);

                    HelperLogger.Log(LogLevel.ERROR, string.Format("KioskPayment Sale Fail ShopNo={0}, pcNo={1}, OID={2}, PaymentType={3}, paymentCate={4}",
                    shopNo, orderInfo.PcNo, oid, paymentType, paymentCate), "");

                    resultMsg = "매출 내역이 적용 실패 했습니다.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try is logged with the kiosk transaction id and turned into
                // the generic failure message.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskPayment Fail ShopNo={0}, PcNo={1}, KioskNo={2}, KioskTid={3}",
                        shopNo, orderInfo.PcNo, kioskNo, kioskTid), "", ex);

                resultMsg = "매출 내역이 적용 실패 했습니다.";
                return false;
            }
        }

        /// <summary>
        /// 키오스크 티켓 미전송 건 정상처리
        /// </summary>
        /// <param name="paymentMember"></param>
        /// <param name="salesTicketInfo"></param>
        /// <param name="ticketPrice"></param>
        /// <param name="goodsList"></param>
        /// <param name="systemLogList"></param>
        public bool KioskUnsentTicketSale(VallaVia.Model.PaymentMember paymentMember, SalesTicket salesTicketInfo, int ticketPrice, List<ReceiveKioskPaymenServiceGoods> goodsList, out List<ResultSystemLog> systemLogList)
        {
            // Becomes true only after every step inside the try has finished without an exception.
            bool bResult = false;
            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();
            SystemLogService systemLogService = new SystemLogService();
            systemLogList = new List<ResultSystemLog>();

            try
            {
                // Fetched only to put the kiosk name into the default sale log text.
                KioskInfo kioskInfo = commonService.GetKioskInfo(paymentMember.ShopNo, paymentMember.KioskNo);

                // Only the cash method fills both this local value and the payment info. Card and
                // the other methods fill only their own field, and any unlisted type leaves both
                // empty.
                int cash = 0;	// 현금
                ReportPaymentInfo pmi = new ReportPaymentInfo();
                switch (paymentMember.PaymentType)
                {
                    case (int)PaymentMethod.Cash:
                        cash = ticketPrice;
                        pmi.Cash = ticketPrice;
                        break;
                    case (int)PaymentMethod.CreditCard:
                        pmi.CardMoney = ticketPrice;
                        break;
                    case (int)PaymentMethod.RenlarenPay:
                        pmi.RenlarenPay = ticketPrice;
                        break;
                    case (int)PaymentMethod.KakaoPay:
                        pmi.KakaoPay = ticketPrice;
                        break;
                }

                // These assignments change the SalesTicket object passed in by the caller before
                // it is stored.
                salesTicketInfo.ShopNo = paymentMember.ShopNo;
                salesTicketInfo.VisitKey = paymentMember.VisitKey;
                // The ticket key is regenerated from the PC number rather than taken from
                // paymentMember.TicketKey. This value is reused in the report log and the system
                // log below.
                salesTicketInfo.TicketKey = HelperCommon.GetTicketKey(paymentMember.PcNo);
                salesTicketInfo.PcNo = paymentMember.PcNo;
                salesTicketInfo.MemNo = paymentMember.MemNo;
                salesTicketInfo.MemName = paymentMember.MemName;
                salesTicketInfo.GradeNo = paymentMember.GradeNo;
                salesTicketInfo.GradeName = paymentMember.GradeName;
                salesTicketInfo.Cash = cash;
                salesTicketInfo.Status = 0;
                salesTicketInfo.PaymentType = paymentMember.PaymentType;
                salesTicketInfo.Oid = paymentMember.Oid;
                salesTicketInfo.SalesShopNo = paymentMember.ShopNo;
                salesTicketInfo.SalesShopName = paymentMember.ShopName;
                salesTicketInfo.RegDate = paymentMember.RegDate;
                salesTicketInfo.KioskNo = paymentMember.KioskNo;
                salesTicketInfo.KioskTid = paymentMember.KioskTid;
                // The sold plan is stored before any log, so the logs refer to a registered plan.
                salesTicketService.SetSalesTicketInsert(salesTicketInfo);

                int serviceTime = 0;
                // Default log category and text for a normal plan sale. A service-time plan
                // overrides both below.
                SystemLogCateEnum logCate = SystemLogCateEnum.KIOSK_SENDFAILLIST_CHECK;
                string log_message = string.Format("{0} [{1}] {2}원 판매", kioskInfo.KioskName, salesTicketInfo.TicketName, HelperCommon.AddComma((long)ticketPrice));
               
                // A service-time plan reports its AvailTime as service time in the report log.
                // Other plans report 0.
                if (salesTicketInfo.TicketType == (int)TicketTypeEnum.SERVICE_TIME)
                {
                    serviceTime = salesTicketInfo.AvailTime; // 서비스분충전
                    logCate = SystemLogCateEnum.SERVICE_TIME_ADD;
                    // The member number is appended in parentheses only for GradeNo above 1.
                    log_message = string.Format("{0}{1}에게 [{2}] 서비스시간 지급", paymentMember.MemName, paymentMember.GradeNo > 1 ? "(" + paymentMember.MemNo + ")" : "", salesTicketInfo.TicketName);
                }

                // PaymentInfo serializes the single method field set by the switch above.
                // TotalAmount and Amount are both the plan price, with no discount.
                var reportLog = new ReportLog()
                {
                    TicketKey = salesTicketInfo.TicketKey,
                    Cate = int.Parse("10101"),
                    PayType = 1,
                    TicketNo = salesTicketInfo.TicketNo,
                    ProductName = salesTicketInfo.TicketName,
                    TotalAmount = ticketPrice,
                    Amount = ticketPrice,
                    Cash = cash,
                    DiscountMoney = 0,
                    DischargeMoney = 0,
                    PaymentInfo = HelperCommon.ToPaymentString(pmi),
                    Detail = salesTicketInfo.TicketName,
                    ServiceTime = serviceTime
                };
                SetReportLogInsert(paymentMember, reportLog);


                // 시스템 로그 (판매)
                ResultSystemLog systemLog = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, logCate, log_message, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, salesTicketInfo.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.PaymentType.ToString());
                // This entry uses SetSystemLog rather than the kiosk variant used for goods, and
                // passes the payment type string in two argument positions.
                systemLogList.Add(systemLog);

                // 회원 요금제 구매금액 갱신
                if (paymentMember.GradeNo > 1)
                {
                    // Grades above 1 have the plan price added to their plan spending.
                    commonService.SetMemberUseMoney(paymentMember.ShopNo, paymentMember.MemNo, ticketPrice);
                }

                // 상품 판매 처리
                if (salesTicketInfo.UseGoods == (int)UseType.Use)
                {
                    // totalAmount sums the kiosk-sent prices of the bundled goods and is used for
                    // both the order header and the member's goods spending.
                    int totalAmount = 0;
                    int goodsIdx = 0;

                    // Bundled goods get their own order, separate from any order written by the
                    // goods sale, with status 1 and OrderTypeEnum.GoodsOrder_Yet.
                    var goodsOrder = new GoodsOrder()
                    {
                        Status = 1,
                        CookState = 0,
                        OrderType = (int)OrderTypeEnum.GoodsOrder_Yet,
                        OrderRequest = "선불기기",
                        MoneyToPay = 0,
                        TotalAmount = 0,
                        TicketPayMoney = 0,
                        TicketPayTime = 0,
                    };

                    List<GoodsOrderDetail> listGoodsOrderDetail = new List<GoodsOrderDetail>();
                    goodsIdx = 0;
                    // OrderIdx is a 1-based sequence over goodsList, and the second loop rebuilds
                    // it the same way so that order lines and logs match. Each line has count 1.
                    foreach (ReceiveKioskPaymenServiceGoods item in goodsList)
                    {
                        goodsIdx++;
                        int goodsMoney = item.GoodsPrice;

                        totalAmount += item.GoodsPrice;

                        var goodsOrderDetail = new GoodsOrderDetail()
                        {
                            OrderIdx = goodsIdx,
                            GoodsNo = item.GoodsNo,
                            GoodsName = item.GoodsName.Trim(),
                            GoodsMoney = goodsMoney,
                            GoodsCount = 1, // 상품 판매의 경우 상품 수량 1
                            OptionParentGoodsNo = 0, // 상품 판매의 경우 옵션상품 아님
                        };

                        listGoodsOrderDetail.Add(goodsOrderDetail);
                    }

                    // A null goodsList throws in the loop above and ends in the catch, returning
                    // false.
                    goodsOrder.TotalAmount = totalAmount;
                    goodsOrder.MoneyToPay = totalAmount;

                    // 상품로그 > 상품 구매
                    // 회원정보, 요금제 정보에 따른 상품로그 입력
                    SetGoodsOrderInsert(paymentMember, goodsOrder, listGoodsOrderDetail);


                    // 요금제 상품 처리
                    goodsIdx = 0;
                    // Plan goods settings supply the price and discount per goods number, looked
                    // up inside the loop below.
                    List<SalesTicketGoods> goodsToSales = salesTicketService.GetTicketGoods(paymentMember.ShopNo, salesTicketInfo.TicketNo);
                    foreach (ReceiveKioskPaymenServiceGoods item in goodsList)
                    {
                        goodsIdx++;
                        int goodsNo = item.GoodsNo;
                        string goodsName = item.GoodsName.Trim();
                        int goodsCount = 1;
                        int orderIdx = goodsIdx;

                        // Both stay 0 when the goods number is not among the plan goods or the
                        // lookup throws, since the catch below ignores the error.
                        int goodsMoney = 0;
                        int discountMoney = 0;

                        try
                        {
                            // If a goods number appears more than once in the plan settings, the
                            // first match is used.
                            var salesTicketGoods = goodsToSales.Where(x => x.GoodsNo == goodsNo).Select(x => new
                            {
                                x.GoodsMoney,
                                x.DiscountMoney
                            }).FirstOrDefault();

                            if (salesTicketGoods != null)
                            {
                                goodsMoney = salesTicketGoods.GoodsMoney;
                                discountMoney = salesTicketGoods.DiscountMoney;
                            }

                        }
                        catch { }

                        // The message shows count 1 and the kiosk-sent price, not the plan setting
                        // price.
                        string goodsLogMessage = string.Format("[{0}] {1}개, {2}원 판매", goodsName, goodsCount, HelperCommon.AddComma((long)item.GoodsPrice));

                        int cashData = 0;
                        ReportPaymentInfo pmiData = new ReportPaymentInfo();
                        // Same split as the plan payment above, applied to this item's kiosk
                        // price, so each item's logs carry only its own amount.
                        int goodsPriceData = item.GoodsPrice;
                        switch (paymentMember.PaymentType)
                        {
                            case (int)PaymentMethod.Cash:
                                cashData = goodsPriceData;
                                pmiData.Cash = goodsPriceData;
                                break;

                            case (int)PaymentMethod.CreditCard:
                                pmiData.CardMoney = goodsPriceData;
                                break;

                            case (int)PaymentMethod.RenlarenPay:
                                pmiData.RenlarenPay = goodsPriceData;
                                break;

                            case (int)PaymentMethod.KakaoPay:
                                pmiData.KakaoPay = goodsPriceData;
                                break;
                        }

                        // Store goods data supplies the type and category name, and decides
                        // whether the item is expanded as a set.
                        Goods goods = GetGoodsInfo(paymentMember.ShopNo, goodsNo);

                        // 상품로그 > 상품 구매
                        //(상품로그) 회원정보, 요금제 정보에 따른 상품로그 입력
                        var goodsLog = new GoodsLog()
                        {
                            GoodsNo = goodsNo,
                            GoodsName = goodsName,
                            GoodsType = goods.GoodsType,
                            CategoryName = goods.CategoryName,
                            Cate = int.Parse("2"), // 상품
                            GoodsMoney = goodsMoney,
                            GoodsCount = goodsCount,
                            TotalAmount = goodsMoney,
                            Amount = goodsPriceData,
                            Cash = cashData,
                            DiscountMoney = discountMoney,
                            DischargeMoney = 0,
                            GoodsMemo = goodsLogMessage,
                            OrderType = (int)OrderTypeEnum.GoodsOrder_Yet,
                            TicketPayMoney = 0,
                            TicketPayTime = 0,
                            OrderIdx = orderIdx,
                            SetParentGoodsNo = 0,
                            OptionParentGoodsNo = 0,
                            OrderRequest = "선불기기",
                            PaymentInfo = HelperCommon.ToPaymentString(pmiData),
                        };
                        SetGoodsLogInsert(paymentMember, goodsLog);

                        // 매출내역 insert
                        var goodsReportLog = new ReportLog()
                        {
                            Cate = int.Parse("10301"), // 상품
                            PayType = 1, // 선불기기
                            ProductName = goodsName,
                            TotalAmount = goodsMoney,
                            Amount = goodsPriceData,
                            Cash = cashData,
                            DiscountMoney = discountMoney,
                            DischargeMoney = 0,
                            FixPayMoney = 0,
                            PaymentInfo = HelperCommon.ToPaymentString(pmiData),
                            Detail = goodsLogMessage
                        };
                        // Report row with the same split of amounts as the goods log.
                        SetReportLogInsert(paymentMember, goodsReportLog);

                        // 세트상품 하위 상품 로그 처리 (차감 처리 없음)
                        if (goods.GoodsType == (int)GoodsTypeEnum.SetProduct)
                        {
                            // 하위 상품 로그 처리 (차감 처리 없음)
                            List<Goods> lstGoods = GetGoodsSetProductList(paymentMember.ShopNo, goodsNo);

                            // Children are logged with count times 1 and no amounts, and their
                            // display counts are updated. The parent set's own count is left
                            // unchanged.
                            foreach (Goods iGoods in lstGoods)
                            {
                                GoodsLog goodsLogSet = new GoodsLog()
                                {
                                    GoodsNo = iGoods.GoodsNo,
                                    GoodsName = iGoods.GoodsName,
                                    GoodsType = iGoods.GoodsType,
                                    CategoryName = iGoods.CategoryName,
                                    Cate = int.Parse("2"), // 상품
                                    GoodsMoney = iGoods.GoodsMoney,
                                    GoodsCount = iGoods.GoodsCount * goodsCount,
                                    GoodsMemo = goodsLogMessage,
                                    OrderType = (int)OrderTypeEnum.GoodsOrder_Yet,
                                    OrderIdx = orderIdx,
                                    SetParentGoodsNo = goodsNo, // 상위 세트상품 기록용,
                                    OptionParentGoodsNo = 0,
                                };
                                SetGoodsLogInsert(paymentMember, goodsLogSet);
                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, iGoods.GoodsNo, iGoods.GoodsCount * goodsCount); // 상품 판매시간 업데이트
                            }
                        }
                        else
                        {
                            // Plain goods update their own display count by 1.
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo, goodsCount); // 상품 판매시간 업데이트
                        }


                        // 시스템 로그 (판매)
                        ResultSystemLog systemLogSold = systemLogService.SetSystemLog_Kiosk(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_SOLD
                                        , goodsLogMessage, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.KioskNo,
                                paymentMember.RegAdmin, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString());

                        // One sold entry per bundled item, categorized as GOODS_SOLD.
                        systemLogList.Add(systemLogSold);
                    }

                    // Grades above 1 have the summed kiosk prices of the bundled goods added to
                    // their goods spending.
                    if (paymentMember.GradeNo > 1)
                    {
                        // 회원 그룹 상품 구매금액 갱신
                        commonService.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, totalAmount);
                    }
                }

                bResult = true;
            }
            catch (Exception ex)
            {
                // The error log holds the shop, PC and order id. Entries already added to
                // systemLogList remain in the out list.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskTicketSale Fail ShopNo={0}, pcNo={1}, OID={2}, 요금제 구매실패",
                        paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            // KioskUnsentPayment reads this result to decide between the success message and the
            // cleanup of payment and goods-order rows.
            return bResult;
        }
    }
}
