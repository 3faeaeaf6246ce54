/*
 * Takes a customer-terminal or kiosk order that was paid through a RenlarenPay pending payment,
 * possibly split with a cash amount, and turns it into stored payments and sales.
 * ClientPaymentAlvafenPayAndRenlarenPay first works out the seat and session keys (visitKey,
 * ticketKey, day) from the member's PC in use, from a waiting reservation, or from freshly
 * generated keys. It then checks shop payment settings, amounts, ticket and goods sale rules, and
 * returns at the first failure. Inside a try block it confirms the pending payment, updates the
 * payment record for the kiosk or client path, and runs the goods sale before the ticket sale. On
 * success the reply carries system logs, counter notifications and event items; a failed sale
 * deletes the rows stored under the order id.
 */
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static VallaVia.HelperCommon;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// ALVAFEN PAY 결제 : 손님단말
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter ClientPaymentAlvafenPayAndRenlarenPay(int shopNo, ReceiveJallaFenPaymentAlvafenPay receiveData)
        {
            // Each early exit below sets rescode "1" on responseData, stores it under
            // "ResponseData" in this object and returns it. Most failure messages end in a
            // numbered suffix, which tells the caller which check stopped the payment.
            ResultParameter resultData = new ResultParameter();
            ResultJallaFen responseData = new ResultJallaFen();
            List<ResultSystemLog> systemLogResult = new List<ResultSystemLog>();
            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();
            Member memberInfo = new Member();
            SalesTicket ticketInfo = new SalesTicket();
            // String fields are trimmed as they are read. A null field throws here, before any
            // check runs and outside the try block further down, so the exception reaches the
            // caller.
            string productKey = receiveData.productkey.Trim();
            int pcNo = receiveData.pc_no;
            int kioskNo = receiveData.kioskNo;
            string payType = receiveData.ProductPaymentType.Trim();
            int unionMemNo = receiveData.jallafen_no;
            string cbarcode = receiveData.CBarcode.Trim();
            string useno = receiveData.useno.Trim();
            string pcbangSerial = receiveData.PcbangSerial.Trim();
            string userMemo = receiveData.UserMemo.Trim();
            // amount is the order total and must equal naverpay plus cash, which is checked
            // further down. Example: amount 10000 with cash 3000 needs naverpay 7000.
            int amount = receiveData.Amount;
            int cash = receiveData.Cash;
            int naverpay = receiveData.Naverpay;
            int ktAmount = receiveData.KtAmount;
            string paymentId = receiveData.PaymentId.Trim();
            string merchantOrderId = receiveData.MerchantOrderId.Trim();
            int memNo = receiveData.LocalMemNo;
            int memGrade = receiveData.LocalMemGradeNo;
            // pcUseInfo and paidGameUseList start as the seat data sent by the caller. The kiosk
            // path below replaces them with data loaded for the member's own PC. The PC path uses
            // the caller's copy for the same-member check and the remaining-time check.
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;

            // The product key is echoed in every handled response, success or failure, so the
            // caller can match the reply to its request.
            responseData.productkey = productKey;

            string visitKey = "";
            string ticketKey = "";
            // These defaults describe a guest: a placeholder name built from memNo, the guest
            // grade name, sex 2 and age 0. They are overwritten when a seat in use, a reservation
            // or a member record supplies real values.
            string memName = "손님(" + memNo + ")";
            string gradeName = "비회원";
            int sex = 2;
            int age = 0;
            string goodsName = "";
            string detail = "";
            // The goods order limits keep these defaults unless the order contains goods, in which
            // case the shop's goods order config replaces them. Without goods, useAlvafenPay stays
            // 1 for the type 8 route check.
            int useAlvafenPay = 1;
            int addOrderCount = 1;
            int useOrderMinMoney = 0;
            int orderMinMoney = 0;
            int useOrderTime = 0;
            int orderBlockTime = 0;
            int cmd = 0;
            int day = 0; // 요금제 이용 : 1 / 예약 : 2 / 요금제 미이용 : 0
            string productPaymentTypeName;
            int paymentType = 0;
            // One timestamp string is reused as RegDate and ConfirmDate for every record written
            // below, so all rows of one payment carry the same time.
            var dt = DateTime.Now;
            string regDate = dt.ToString("yyyy-MM-dd HH:mm:ss");
            paymentType = 0;
            productPaymentTypeName = "";
            int cate = 1;
            bool isTicket = false;
            bool isGoods = false;
            // Shop-level settings are read once, up front: the admin name recorded on logs and
            // payment member rows, the payment provider config, and whether a self-managed goods
            // window applies. The window's start and end times feed the sale-time rejection
            // messages.
            string regAdmin = commonService.GetMainCounterAccessAdmin(shopNo);
            PaymentConfig paymentConfig = commonService.GetConfigPayment(shopNo);
            bool isMusalegaAlert = commonService.IsGoodsSelfManage(shopNo, out string musalegaStartTime, out string musalegaEndTime);
            // payType selects the stored payment type: "1" maps to 4, "2" to 8 and "3" to 5. Any
            // other value leaves paymentType 0 and an empty display name, so its failure message
            // has no prefix.
            switch (payType)
            {
                case "1":
                    paymentType = 4; // 피카페이
                    productPaymentTypeName = "피카페이";
                    break;
                case "2": // 통합형
                    paymentType = 8;
                    productPaymentTypeName = "피카페이";
                    break;
                case "3":
                    paymentType = 5; // 네이버페이
                    productPaymentTypeName = "네이버페이";
                    break;
            }
            // A request must come from a PC or a kiosk. With both numbers zero there is no seat or
            // device to attach the payment to.
            if ((pcNo == 0 && kioskNo == 0))
            {
                responseData.rescode = "1";
                responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(1)";
                resultData.AddProperty("ResponseData", responseData);
                return resultData;
            }
            // Only types 5 and 8 go past this point, because unknown payTypes (0) and payType "1"
            // (4) are rejected here. Type 4 appears later only as the cash detail row of a type 8
            // payment.
            if (paymentType == 0 || paymentType == 4)
            {
                responseData.rescode = "1";
                responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(2)";
                resultData.AddProperty("ResponseData", responseData);
                return resultData;
            }


            // These are working variables for the seat lookups. Which branch runs depends on
            // whether the request names a PC or only a kiosk.
            int memPcNo;
            PcUseInfoService pcUseInfoService;
            DateTime useEndDateTime;
            DayUseTime remainTime;
            WaitMember waitMemberInfo;

            // Kiosk without a seat: IsUsePc returns the PC number the member currently occupies,
            // or 0. If the member is seated, that PC becomes the seat for this payment.
            if (pcNo == 0 && kioskNo > 0)
            {
                memPcNo = commonService.IsUsePc(shopNo, memNo, memGrade);
                if (memPcNo > 0)
                {
                    pcUseInfoService = new PcUseInfoService();
                    pcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, memPcNo);
                    // A PC waiting for settlement cannot take new charges, so the payment stops
                    // before the session is joined.
                    if (commonService.GetPcUseInfoCheck(shopNo, memPcNo).UseState == PcUseState.PCCALCWAIT)
                    {
                        responseData.rescode = "1";
                        responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(3)";
                        resultData.AddProperty("ResponseData", responseData);
                        return resultData;
                    }
                    // The paid game list and remaining time are recomputed for the member's PC.
                    // day becomes 1 to mark a purchase during an active session. pcNo switches to
                    // the member's PC, so everything written later goes to that seat.
                    paidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, memPcNo);
                    pcUseInfoService.GetPcUseInfoRemainTime(shopNo, memPcNo, pcUseInfo, paidGameUseList, DateTime.Now, out useEndDateTime, out remainTime);
                    day = 1;
                    pcNo = memPcNo;
                    visitKey = pcUseInfo.VisitKey;
                    ticketKey = pcUseInfo.TicketKey;
                    memName = pcUseInfo.MemName;
                    memGrade = pcUseInfo.GradeNo;
                    gradeName = pcUseInfo.GradeName;
                    sex = pcUseInfo.Sex;
                    age = pcUseInfo.Age;
                }
                else
                {
                    //키오스크에서 요금제 예약 인 경우 있다
                    //예약 중인 이용권 정보 찾기
                    //모바일에 자리 입실 예약을해서 요금제 결제를 진행 한 경우도 있다.
                    waitMemberInfo = commonService.GetWaitMemberInfo(shopNo, memNo, memGrade);
                    // A non-empty VisitKey means the member has a waiting reservation, so its keys
                    // and name are reused and day becomes 2. Otherwise new keys are generated from
                    // pcNo, which is still 0 on this path.
                    if (waitMemberInfo.VisitKey != "")
                    {
                        day = 2;
                        visitKey = waitMemberInfo.VisitKey;
                        ticketKey = waitMemberInfo.TicketKey;
                        memName = waitMemberInfo.MemName;
                    }
                    else
                    {
                        visitKey = HelperCommon.GetVisitKey(pcNo);
                        ticketKey = HelperCommon.GetTicketKey(pcNo);
                    }
                }
            }
            else
            {
                // On the PC path, a member already seated elsewhere cannot pay for a different
                // seat. Example: a member on PC 12 paying from PC 7 fails with (4), while paying
                // from PC 12 continues.
                int memPcNo1 = commonService.IsUsePc(shopNo, memNo, memGrade);
                if (memPcNo1 > 0 && pcNo != memPcNo1)
                {
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(4)";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }

                PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, pcNo);
                // Seats that are paused or waiting for settlement reject payments outright,
                // whoever is paying.
                if (pcInfoState.UseState == PcUseState.PCPAUSE || pcInfoState.UseState == PcUseState.PCCALCWAIT)
                {
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(5)";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }

                if (pcInfoState.UseState == PcUseState.PCUSING)    //사용중이라면 같은 계정여야함
                {
                    bool isSameMember = false;

                    // A guest (grade 1) matches only when both number and grade equal the seat's.
                    // A member matches on number only when the seat also holds a grade above 1. So
                    // a guest and a member sharing a number never take over each other's seat.
                    if (memGrade == 1)
                    {
                        if ((memNo == pcUseInfo.MemNo) && (memGrade == pcUseInfo.GradeNo))
                            isSameMember = true;
                    }
                    else
                    {
                        if (memNo == pcUseInfo.MemNo && (pcUseInfo.GradeNo > 1))
                            isSameMember = true;
                    }

                    if (!isSameMember)
                    {
                        responseData.rescode = "1";
                        responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(6)";
                        resultData.AddProperty("ResponseData", responseData);
                        return resultData;
                    }
                    // The seat's session keys and person data are adopted, so the new charges join
                    // the running session as day 1.
                    day = 1;
                    visitKey = pcUseInfo.VisitKey;
                    ticketKey = pcUseInfo.TicketKey;
                    memName = pcUseInfo.MemName;
                    memGrade = pcUseInfo.GradeNo;
                    gradeName = pcUseInfo.GradeName;
                    sex = pcUseInfo.Sex;
                    age = pcUseInfo.Age;
                }
                else
                {
                    // A free seat uses a waiting reservation's keys with day 2, or new keys
                    // generated for this pcNo. Unlike the kiosk branch, the name stays the guest
                    // default here until the member lookup below.
                    waitMemberInfo = commonService.GetWaitMemberInfo(shopNo, memNo, memGrade);
                    if (waitMemberInfo.VisitKey != "")
                    {
                        day = 2;
                        visitKey = waitMemberInfo.VisitKey;
                        ticketKey = waitMemberInfo.TicketKey;
                    }
                    else
                    {
                        visitKey = HelperCommon.GetVisitKey(pcNo);
                        ticketKey = HelperCommon.GetTicketKey(pcNo);
                    }
                }
            }

            //BRALADOR 회원인경우
            if (memNo > 0 && memGrade > 1)
            {
                // A member (number above 0 and grade above 1) must exist in the shop. Their record
                // then overrides name, grade, grade name, sex and age from every earlier source.
                // An empty MemSex falls back to 2, and age is computed from MemBirth. For guests
                // memberInfo stays a new Member, which the counter-table checks later read.
                if (commonService.GetMemberInfo(shopNo, memNo, out memberInfo) == 0)
                {
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(7)";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }
                memName = memberInfo.MemName;
                memGrade = memberInfo.MemGrade;
                gradeName = memberInfo.MemGradeName;
                sex = memberInfo.MemSex == "" ? 2 : int.Parse(memberInfo.MemSex);
                age = HelperCommon.GetAge(memberInfo.MemBirth);
            }

            // Type 5 needs a RenlarenPay store code. Type 8 needs the shop to be both integrated
            // and AlvafenPay-enabled.
            if (paymentType == 5)    //네이버페이
            {
                if (paymentConfig.RenlarenPayStoreCode == "")
                {
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(8)";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }
            }
            else
            {
                //pikapay 통합형 && 피카페이 결제가 가능 해야함.
                if (paymentConfig.IsJallaFenIntegrated != 1 || paymentConfig.IsAlvafenPayEnabled != 1)
                {
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(9)";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }
            }

            // The total and the provider part must both be positive, and the total must split
            // exactly into provider part plus cash. Example: amount 15000 with naverpay 10000 and
            // cash 5000 passes, but cash 4000 fails with (12). Cash may be zero, in which case
            // amount equals naverpay.
            if (amount <= 0)
            {
                responseData.rescode = "1";
                responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(10)";
                resultData.AddProperty("ResponseData", responseData);
                return resultData;
            }

            if (naverpay <= 0)
            {
                responseData.rescode = "1";
                responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(11)";
                resultData.AddProperty("ResponseData", responseData);
                return resultData;
            }

            if (amount != (naverpay + cash))
            {
                responseData.rescode = "1";
                responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(12)";
                resultData.AddProperty("ResponseData", responseData);
                return resultData;
            }

            // Items are classified by SellType: "4" is goods, "5" sets neither flag, and any other
            // value is a ticket. For a ticket, the ProductCode is parsed as an int and stored in
            // cmd. With several ticket items the last one wins, and a non-numeric code throws
            // before the try block.
            int m = 0;
            string sellType;
            foreach (var item in receiveData.ProductItems)
            {
                m++;
                sellType = item.SellType.Trim();

                switch (sellType)
                {
                    case "4":
                        {
                            isGoods = true;
                            break;
                        }
                    case "5":
                        {
                            break;
                        }
                    default:
                        {
                            cmd = int.Parse(item.ProductCode.Trim());
                            isTicket = true;
                            break;
                        }
                }

                // The first item names the order, and detail lists every item as name(count),
                // joined by commas.
                if (m == 1)
                {
                    goodsName = item.ProductName.Trim();
                }

                detail += (detail.Length > 0 ? ", " : "") + item.ProductName.Trim() + "(" + item.ProductCount + ")";
            }
            if (receiveData.ProductItems.Count > 1)
            {
                // Example: items A x1 and B x2 give goodsName "A 외 1건" and detail "A(1), B(2)".
                goodsName = goodsName + " 외 " + (receiveData.ProductItems.Count - 1).ToString() + "건";
            }

            //정산 구분
            if (isTicket && isGoods)
                cate = 3;
            else if (isTicket)
                cate = 1;
            else
                cate = 2;


            // cate, set just above, is 3 for tickets plus goods, 1 for tickets only, and 2
            // otherwise. The "otherwise" case includes orders made only of sellType "5" items. The
            // ticket in cmd must exist in the shop, and ticketInfo is kept for the ticket sale.
            if (isTicket)
            {
                if (salesTicketService.GetTicketInfo(shopNo, cmd, out ticketInfo) == false)
                {
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(13)";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }
            }

            if (isGoods)
            {
                // The shop's goods order settings replace the defaults only for orders that
                // contain goods.
                GoodsOrderDefault goodsOrderConfig = commonService.GetConfigGoodsOrder(shopNo);

                useAlvafenPay = goodsOrderConfig.UseAlvafenPay;
                addOrderCount = goodsOrderConfig.AddOrderCount;
                useOrderMinMoney = goodsOrderConfig.UseOrderMinMoney;
                orderMinMoney = goodsOrderConfig.OrderMinMoney;
                useOrderTime = goodsOrderConfig.UseOrderTime;
                orderBlockTime = goodsOrderConfig.OrderBlockTime;
            }

            // A type 8 payment must still have one usable route: an enabled RenlarenPay store, or
            // AlvafenPay enabled with the goods config allowing it. Orders without goods keep
            // useAlvafenPay at 1, so for them the second route depends on the shop flag alone.
            if (paymentType == 8)
            {
                if (paymentConfig.RenlarenPayStoreCode != "" && paymentConfig.IsRenlarenPayEnabled == 1)
                {
                }
                else if (paymentConfig.IsAlvafenPayEnabled == 1 && useAlvafenPay == 1)
                {
                }
                else
                {
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(14)";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }
            }

            // Tickets flagged UseGoods bundle goods, so they face the same rest-time, sale-time
            // and stock checks as goods orders. During rest time a RESTTIME_ORDER_BLOCK system log
            // is written and returned together with the failure.
            if (isTicket && (ticketInfo.UseGoods == 1))
            {
                if (commonService.IsGoodsRestTime(shopNo, out string resttimeStart, out string resttimeEnd))
                {
                    SystemLogService systemLogService = new SystemLogService();
                    ResultSystemLog systemLogInfo = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RESTTIME_ORDER_BLOCK, "휴게시간 적용으로 " + pcNo + "번PC의 상품주문 차단",
                        memNo, memName, memGrade, visitKey, ticketKey, paymentType.ToString(), regAdmin);
                    systemLogResult.Add(systemLogInfo);

                    responseData.rescode = "1";
                    responseData.resmsg = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                    resultData.AddProperty("ResponseData", responseData);
                    resultData.AddProperty("SystemLog", systemLogResult);
                    return resultData;
                }

                // Each bundled goods item is checked with count 0 and parent 1. The loop stops at
                // the first item outside its sale time or sold out, leaving alertGoodsName on that
                // item. An empty bundle leaves isSalesGoodsTime false, so the order gets the
                // sale-time rejection.
                bool isSalesGoodsTime = false;
                int isSoldOut = 0;
                string alertGoodsName = "";
                List<SalesTicketGoods> ticketGoodsList = salesTicketService.GetTicketGoods(shopNo, cmd);
                foreach (var ticketGoods in ticketGoodsList)
                {
                    alertGoodsName = ticketGoods.GoodsName;
                    isSalesGoodsTime = GetSalesGoodsCheck(shopNo, ticketGoods.GoodsNo, 0, 1, false, out Goods goodsInfo);
                    if (!isSalesGoodsTime)
                        break;

                    if (goodsInfo.IsSoldOut == 1)
                    {
                        isSoldOut = goodsInfo.IsSoldOut;
                        break;
                    }
                }

                // When the shop's self-managed window applies, the message shows that window's
                // times instead of the goods name.
                if (isSalesGoodsTime == false)
                {
                    string alertMsg;
                    if (isMusalegaAlert)
                    {
                        alertMsg = "[" + musalegaStartTime + " ~ " + musalegaEndTime + "]";
                        alertMsg += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                    }
                    else
                    {
                        alertMsg = "[" + alertGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                    }
                    responseData.rescode = "1";
                    responseData.resmsg = alertMsg;
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }

                if (isSoldOut == 1)
                {
                    responseData.rescode = "1";
                    responseData.resmsg = "[" + alertGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }
            }

            // Goods orders made during an active session (day 1) face extra limits on pending
            // orders, minimum total and remaining time. Orders without a session skip all three.
            if (isGoods)
            {
                if (day == 1)
                {
                    // Pending goods orders for this visit must stay below addOrderCount. Example:
                    // with addOrderCount 1, one order still waiting rejects another.
                    if (commonService.GetGoodsSaleWaitingCount(shopNo, pcNo, visitKey) >= addOrderCount)
                    {
                        responseData.rescode = "1";
                        responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(추가주문 개수가 초과 되었습니다.)";
                        resultData.AddProperty("ResponseData", responseData);
                        return resultData;
                    }

                    // The minimum is compared against the whole amount, including any ticket in
                    // the same order.
                    if (useOrderMinMoney == 1 && amount < orderMinMoney)
                    {
                        responseData.rescode = "1";
                        responseData.resmsg = "최소주문 금액은 " + HelperCommon.AddComma(orderMinMoney) + "원 입니다.\n금액 확인 후 다시 시도해 주세요.";
                        resultData.AddProperty("ResponseData", responseData);
                        return resultData;
                    }

                    // RemainTime is read from the caller's pcUseInfo on the PC path, or from the
                    // reloaded one on the kiosk path. orderBlockTime is in minutes.
                    if (useOrderTime == 1 && pcUseInfo.RemainTime < orderBlockTime)
                    {
                        responseData.rescode = "1";
                        responseData.resmsg = "요금제 " + orderBlockTime.ToString() + "분 미만으로 요금제, 먹거리를 구매 할 수 없습니다. 카운터 또는 키오스크에서 요금제 구매 후 다시 시도해 주세요.";
                        resultData.AddProperty("ResponseData", responseData);
                        return resultData;
                    }
                }

                // Rest time blocks every goods order, in or out of a session. The block is logged
                // the same way as for bundled tickets.
                if (commonService.IsGoodsRestTime(shopNo, out string resttimeStart, out string resttimeEnd))
                {
                    SystemLogService systemLogService = new SystemLogService();
                    ResultSystemLog systemLogInfo = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RESTTIME_ORDER_BLOCK, "휴게시간 적용으로 " + pcNo + "번PC의 상품주문 차단",
                        memNo, memName, memGrade, visitKey, ticketKey, paymentType.ToString(), regAdmin);
                    systemLogResult.Add(systemLogInfo);

                    responseData.rescode = "1";
                    responseData.resmsg = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                    resultData.AddProperty("ResponseData", responseData);
                    resultData.AddProperty("SystemLog", systemLogResult);
                    return resultData;
                }

                // Only sellType "4" items are checked, each with its count and ParentCode,
                // stopping at the first failure. isGoods guarantees at least one such item, so the
                // flag reflects a real check.
                bool isSalesGoodsTime = false;
                int isSoldOut = 0;
                string alertGoodsName = "";
                foreach (var item in receiveData.ProductItems)
                {
                    if (item.SellType.Trim() == "4")
                    {
                        alertGoodsName = item.ProductName.Trim();
                        int goodsNo = int.Parse(item.ProductCode.Trim());
                        int productCount = item.ProductCount;
                        int ParentNo = int.Parse(item.ParentCode.Trim());
                        isSalesGoodsTime = GetSalesGoodsCheck(shopNo, goodsNo, productCount, ParentNo, false, out Goods goodsInfo);

                        if (!isSalesGoodsTime)
                            break;

                        if (goodsInfo.IsSoldOut == 1)
                        {
                            isSoldOut = goodsInfo.IsSoldOut;
                            break;
                        }
                    }
                }

                if (isSalesGoodsTime == false)
                {
                    string alertMsg;
                    if (isMusalegaAlert)
                    {
                        alertMsg = "[" + musalegaStartTime + " ~ " + musalegaEndTime + "]";
                        alertMsg += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                    }
                    else
                    {
                        alertMsg = "[" + alertGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                    }
                    responseData.rescode = "1";
                    responseData.resmsg = alertMsg;
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }

                if (isSoldOut == 1)
                {
                    responseData.rescode = "1";
                    responseData.resmsg = "[" + alertGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }
            }

            // Writing starts here. Exceptions from this point are logged and turned into a generic
            // failure without a numbered suffix.
            try
            {
                // The pending payment is looked up by provider payment id and merchant order id.
                // An empty Oid means no matching pending record.
                PendingPaymentInfo pendingPaymentInfo = GetRenlarenPayPaymentInfo(shopNo, paymentId, merchantOrderId);
                string kioskTid = "";
                if (pendingPaymentInfo.Oid == "")
                {
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(15)";
                    resultData.AddProperty("ResponseData", responseData);
                    return resultData;
                }

                // Kiosk path: a goods-only order outside an active session is detached from the
                // seat (pcNo 0). The pending record's Oid replaces the request's serial as the
                // order id for everything written afterwards. Its kiosk tid goes into the member
                // log.
                if (kioskNo > 0)
                {
                    //키오스크 결제
                    if (pcNo > 0 && day != 1 && cate == 2)
                    {
                        pcNo = 0;
                    }
                    pcbangSerial = pendingPaymentInfo.Oid;
                    kioskTid = pendingPaymentInfo.KioskTid;

                    // A guest buying a ticket at a kiosk needs a shop card number. GetGuestInfoMin
                    // supplies one (0 or less means none is left) and SetGuestInfo claims it. The
                    // pending payment's member data is then updated to that number and a matching
                    // guest name.
                    if (isTicket && memNo == 0 && memGrade == 1)
                    {
                        memNo = commonService.GetGuestInfoMin(shopNo);
                        if (memNo <= 0)
                        {
                            responseData.rescode = "1";
                            responseData.resmsg = "사용 할 수 있는 매장카드가 없습니다.\n매장 카운터로 문의해 주세요.";
                            resultData.AddProperty("ResponseData", responseData);
                            return resultData;
                        }
                        else
                        {
                            if (commonService.SetGuestInfo(shopNo, memNo, 0, 1) == 0)
                            {
                                responseData.rescode = "1";
                                responseData.resmsg = "매장카드 발급이 실패하였습니다.\n재시도 해주세요.";
                                resultData.AddProperty("ResponseData", responseData);
                                return resultData;
                            }
                            memName = $"손님({memNo})";

                            SetPaymentMemberUpdate(shopNo, pcbangSerial, memNo, memName);
                        }
                    }

                    // The kiosk update object carries seat, category, names, confirm date and
                    // session keys. Amounts and payment type are not set on it.
                    Payment paymentInfo = new Payment()
                    {
                        ShopNo = shopNo,
                        PcNo = pcNo,
                        Oid = pcbangSerial,
                        Cate = cate,
                        GoodsName = goodsName,
                        Status = 1,
                        Detail = detail,
                        ConfirmDate = regDate,
                        KioskNo = kioskNo,
                        VisitKey = visitKey,
                        TicketKey = ticketKey
                    };

                    // A failed kiosk update stops the flow with (16) before any sale runs, so no
                    // goods order or ticket is created for it.
                    if (SetKioskRenlarenPayPaymentUpdate(paymentInfo, pendingPaymentInfo.Oid, paymentId) == false)
                    {
                        responseData.rescode = "1";
                        responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(16)";
                        resultData.AddProperty("ResponseData", responseData);
                        return resultData;
                    }
                }
                else
                {
                    //손님 단말 결제
                    int payTaxAmount = 0;
                    // Client path: the tax is the part of a total that includes 10% tax. Example:
                    // amount 10000 gives supply Math.Round(9090.9…) = 9091 and tax 909.
                    if (amount > 0)
                    {
                        int supplyAmount = (int)Math.Round(amount / 1.1);
                        payTaxAmount = amount - supplyAmount;
                    }

                    // Unlike the kiosk path, the client record keeps the request's pcbangSerial as
                    // Oid. It carries the member, the amounts and the payment type.
                    Payment paymentInfo = new Payment()
                    {
                        ShopNo = shopNo,
                        MemNo = memNo,
                        Oid = pcbangSerial,
                        Cate = cate,
                        GoodsName = goodsName,
                        TotalAmount = amount,
                        Amount = amount,
                        TaxAmount = payTaxAmount,
                        Status = 1,
                        PaymentType = paymentType,
                        Detail = detail,
                        RegDate = regDate,
                        ConfirmDate = regDate,
                        VisitKey = visitKey,
                        TicketKey = ticketKey
                    };

                    // The type 8 detail row below is written only after this update succeeds.
                    if (SetClientRenlarenPayPaymentUpdate(paymentInfo, pendingPaymentInfo.Oid, paymentId) == false)
                    {
                        responseData.rescode = "1";
                        responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(17)";
                        resultData.AddProperty("ResponseData", responseData);
                        return resultData;
                    }

                    //통합형
                    if (paymentType == 8)
                    {
                        // For type 8, the cash part is stored as a type 4 detail row. It uses the
                        // request's useno as tid, the cash amount and the barcode, and sits next
                        // to the main payment.
                        PaymentDetail paymentDetail = new PaymentDetail()
                        {
                            Tid = useno,
                            Amount = cash,
                            Status = 1,
                            PaymentType = 4, //피카페이
                            Barcode = cbarcode
                        };
                        SetPaymentDetailInsert(paymentInfo, paymentDetail);
                    }
                }

                // One PaymentMember record describes payer, seat, order id and device for every
                // sale call below. The counter number and IP are left at 0 and empty.
                string shopName = commonService.GetShopName(shopNo);
                PaymentMember payMemberLog = new PaymentMember()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = memGrade,
                    GradeName = gradeName,
                    MemSex = sex,
                    MemAge = age,
                    UnionMemNo = unionMemNo,
                    Oid = pcbangSerial,
                    PaymentType = paymentType,
                    KioskNo = kioskNo,
                    KioskTid = kioskTid,
                    ShopName = shopName,
                    RegDate = regDate,
                    RegAdmin = regAdmin,
                    CounterNo = 0,
                    CounterIp = ""
                };

                // isSale ends as the result of the last sale that ran. pcInfo is filled only by
                // the kiosk ticket sale and otherwise stays a new PcInfoDetail.
                bool isSale = false;
                PcInfoDetail pcInfo = new PcInfoDetail();

                if (kioskNo > 0)
                {
                    // Goods are sold first. The ticket sale runs only when there are no goods or
                    // the goods sale succeeded, so a failed goods sale leaves isSale false and
                    // skips the ticket. A sale's system logs are kept only when that sale
                    // succeeds.
                    if (isGoods)   //음식
                    {
                        isSale = KioskGoodsSaleWithRenlarenPay(payMemberLog, receiveData.ProductItems, isMusalegaAlert, out List<ResultSystemLog> resultSystemLog);
                        if (isSale && resultSystemLog.Count > 0)
                            systemLogResult.AddRange(resultSystemLog);
                    }

                    if (isTicket && (!isGoods || isSale))   //요금제
                    {
                        isSale = KioskTicketSaleWithRenlarenPay(payMemberLog, ticketInfo, memberInfo, day,
                            isMusalegaAlert, out List<ResultSystemLog> resultSystemLog, out pcInfo);
                        if (isSale && resultSystemLog.Count > 0)
                            systemLogResult.AddRange(resultSystemLog);
                    }
                }
                else
                {
                    if (isGoods)   //음식
                    {
                        // The client sales also receive the total and the cash and provider parts.
                        // The goods sale additionally gets the user memo.
                        isSale = ClientGoodsSale(payMemberLog, receiveData.ProductItems, amount, userMemo,
                            isMusalegaAlert, out List<ResultSystemLog> resultSystemLog,
                            cash, naverpay);
                        if (isSale && resultSystemLog.Count > 0)
                            systemLogResult.AddRange(resultSystemLog);
                    }
                    if (isTicket && (!isGoods || isSale))   //요금제
                    {
                        isSale = ClientTicketSale(payMemberLog, ticketInfo, amount, day,
                            isMusalegaAlert, out List<ResultSystemLog> resultSystemLog,
                            cash, naverpay);
                        if (isSale && resultSystemLog.Count > 0)
                            systemLogResult.AddRange(resultSystemLog);
                    }
                }

                // A successful reply also carries the shop's cash figure and waiting member list
                // from MainService. Their keys are spelled as shown, and callers read them by
                // those names.
                if (isSale)
                {
                    MainService mainService = new MainService();

                    responseData.rescode = "0";
                    responseData.resmsg = productPaymentTypeName + " 결제에 성공 했습니다.";
                    resultData.AddProperty("ResponseData", responseData);
                    resultData.AddProperty("SystemLog", systemLogResult);
                    resultData.AddProperty("SafeMoeny", mainService.GetSafeMoeny(shopNo));
                    resultData.AddProperty("WaitMemeberList", mainService.GetWaitMemberList(shopNo));

                    // The order id is returned only for goods orders. Kiosk replies add the seat
                    // info from the ticket sale, when it has a visit key, and memNo, which may be
                    // a newly issued guest card number.
                    if (isGoods)
                        resultData.AddProperty("Oid", pcbangSerial);

                    if (kioskNo > 0)
                    {
                        if (pcInfo.VisitKey != "")
                            resultData.AddProperty("PcUseInfo", pcInfo);

                        resultData.AddProperty<int>("MemNo", memNo);
                    }

                    if (systemLogResult != null)
                    {
                        List<ResultNotify> notifyList = new List<ResultNotify>();

                        // For a member buying during a session, table notifications are computed
                        // from the member's total spent amount with and without this payment.
                        // Example: a total of 50000 after a 10000 payment passes 50000 and 40000.
                        if ((day == 1 && memGrade > 1))  //이용권 구매
                        {
                            long totUsePoint = commonService.GetMemberTotUseMoney(shopNo, memNo);
                            notifyList = commonService.CheckTableNotifyOnUseMoney(shopNo, pcNo, totUsePoint, (totUsePoint - amount));
                        }

                        // Kiosk notifications: login notices are added only when the ticket sale
                        // produced seat info and logged a category 19 entry. A member seat adds a
                        // login notice and, depending on config and data, debt, blacklist and memo
                        // messages.
                        if (kioskNo > 0)  //카운터만 알림
                        {
                            if (pcInfo.VisitKey != "")
                            {
                                if (systemLogResult.Any(i => i.Cate == 19))  //요금제구매
                                {
                                    ClientConfig clientConf = commonService.GetConfigClient(shopNo);
                                    CounterConfig counterConf = commonService.GetConfigCounter(shopNo);

                                    if (pcInfo.GradeNo > 1) //NPL회원
                                    {
                                        notifyList.Add(new ResultNotify()
                                        {
                                            PcNo = pcNo,
                                            PositionType = 0,
                                            NotiType = (int)NotiType.PLAY,
                                            NotiMsg = ((int)PlayType.MEMBER_LOGIN).ToString()
                                        });

                                        // With positive debt, the position 0 message is always
                                        // added, and the position 1 message only when
                                        // AlramCreditMember is enabled.
                                        if (pcInfo.DischargeMoney > 0)
                                        {
                                            string msg;
                                            msg = string.Format("외상금액 [{0}] 원이 있는 \n {1} 회원이 [{2}번] 자리에 로그인 하였습니다.", HelperCommon.AddComma(pcInfo.DischargeMoney), pcInfo.MemName, pcNo);
                                            notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotiType.MSG, NotiMsg = msg });
                                            if (clientConf.AlramCreditMember == 1)
                                            {
                                                msg = string.Format("회원님께서는 현재 ({0})원의 외상금액이 있습니다.", HelperCommon.AddComma(pcInfo.DischargeMoney));
                                                notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 1, NotiType = (int)NotiType.MSG, NotiMsg = msg });
                                            }
                                        }

                                        if (pcInfo.BlackList == 1)
                                        {
                                            string msg = string.Format("블랙리스트 회원 [{0}]이 \n [{1}]번 PC에 로그인 하였습니다.", pcInfo.MemName, pcNo);
                                            notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotiType.MSG, NotiMsg = msg });
                                        }

                                        if (clientConf.AlramMemberMemo == 1)
                                        {
                                            if (pcInfo.Memo.Length > 0)
                                                notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotiType.MSG, NotiMsg = pcInfo.Memo });
                                        }

                                        // Counter-table rules: condition 17 fires when memberInfo
                                        // shows no visits, 18 when today's MM-dd equals MemBirth
                                        // from its sixth character on, and 19 when the grade
                                        // equals ConditionValue1 as text. Any exception here, such
                                        // as MemBirth shorter than five characters, is swallowed,
                                        // so notices already added are kept.
                                        try
                                        {
                                            //LOGIN FUNC
                                            /* 
                                             1. 회원생일
                                             2. 첫 방문 회원
                                             3. 지정회원등급 ( 등급 리스트 조회 - 등급1:비회원 표시 X)
                                             */
                                            List<CounterTableConfig> confList = commonService.GetConfigCounterTable(shopNo, 0);
                                            if (confList != null && confList.Count > 0)
                                            {
                                                foreach (CounterTableConfig item in confList)
                                                {
                                                    bool isNotify = false;
                                                    if (item.ConditionType == 17)   //첫방문 고객
                                                    {
                                                        if (memberInfo.TotVisitCount == 0)
                                                            isNotify = true;
                                                    }
                                                    else if (item.ConditionType == 18)  //생일
                                                    {
                                                        dt = DateTime.Now;
                                                        // With MemBirth in yyyy-MM-dd form, Substring(5)
                                                        // leaves MM-dd, so only month and day are compared.
                                                        if (dt.ToString("MM-dd") == memberInfo.MemBirth.Substring(5))
                                                        {
                                                            isNotify = true;
                                                        }
                                                    }
                                                    else if (item.ConditionType == 19)  //특정 회원등급
                                                    {
                                                        int memberGrade = memberInfo.MemGrade;
                                                        if (memberGrade.ToString() == item.ConditionValue1)
                                                        {
                                                            isNotify = true;
                                                        }
                                                    }

                                                    if (isNotify)
                                                        notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotiType.COLOR, TableColor = item.CustomColor, TableColorTime = item.TableColorTime, TableEffect = item.TableEffect });
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        // A non-member seat gets the guest login play notice
                                        // instead. Both branches then add the welcome notice at
                                        // position 1 and, when BlinkLogin is set, a blink effect
                                        // lasting BlinkLoginTime.
                                        notifyList.Add(new ResultNotify()
                                        {
                                            PcNo = pcNo,
                                            PositionType = 0,
                                            NotiType = (int)NotiType.PLAY,
                                            NotiMsg = ((int)PlayType.NOMEMBER_LOGIN).ToString()
                                        });
                                    }

                                    notifyList.Add(new ResultNotify()
                                    {
                                        PcNo = pcNo,
                                        PositionType = 1,
                                        NotiType = (int)NotiType.PLAY,
                                        NotiMsg = ((int)PlayType.WELCOME).ToString()
                                    });

                                    if (counterConf.BlinkLogin == 1)    //미확인 PC 로그인 알림설정시
                                        notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotiType.BLINK, TableEffect = counterConf.BlinkLoginTime });
                                }
                            }

                            // A category 30 log adds an order-created notice. This check runs for
                            // every kiosk success, even without seat info.
                            if (systemLogResult.Any(i => i.Cate == 30))  //음식주문
                            {
                                notifyList.Add(new ResultNotify()
                                {
                                    PcNo = pcNo,
                                    PositionType = 0,
                                    NotiType = (int)NotiType.PLAY,
                                    NotiMsg = ((int)PlayType.CREATE_ORDER).ToString()
                                });
                            }
                        }
                        else
                        {
                            // Non-kiosk payments notify only for category 29 and 28 logs, each
                            // mapped to its own play notice.
                            if (systemLogResult.Any(i => i.Cate == 29))  //요금제연장
                            {
                                notifyList.Add(new ResultNotify()
                                {
                                    PcNo = pcNo,
                                    PositionType = 0,
                                    NotiType = (int)NotiType.PLAY,
                                    NotiMsg = ((int)PlayType.EXTEND).ToString()
                                });
                            }

                            if (systemLogResult.Any(i => i.Cate == 28))  //요금제업그레이드
                            {
                                notifyList.Add(new ResultNotify()
                                {
                                    PcNo = pcNo,
                                    PositionType = 0,
                                    NotiType = (int)NotiType.PLAY,
                                    NotiMsg = ((int)PlayType.UPGRADE).ToString()
                                });
                            }
                        }

                        // NotifyList is added on every success, even when it is empty.
                        resultData.AddProperty("NotifyList", notifyList);
                        notifyList = null;
                    }

                    try
                    {
                        // Event items (IsEvent 1) are returned with prices both comma-formatted
                        // and raw. A parse error here is swallowed, so only this list is lost
                        // while the successful result stands.
                        if (receiveData.ProductItems.Count > 0)
                        {
                            List<ResultJallaFenEventProduct> eventProductList = receiveData.ProductItems
                                .Where(pp => pp.IsEvent == 1)
                                .Select(item => new ResultJallaFenEventProduct
                                {
                                    SellType = int.Parse(item.SellType.Trim()),
                                    ProductCode = item.ProductCode.Trim(),
                                    OriginPrice = HelperCommon.AddComma(item.OriginPrice),
                                    ProductPrice = HelperCommon.AddComma(item.ProductPrice),
                                    ProductCount = item.ProductCount,
                                    EventName = item.EventName.Trim(),
                                    ProductOriginPrice = item.OriginPrice,
                                    ProductOnePrice = item.ProductOnePrice
                                })
                                .ToList();

                            resultData.AddProperty("EventProductList", eventProductList);
                        }
                    }
                    catch { }

                    mainService = null;
                }
                else
                {
                    // A sale that did not complete removes the payment and goods order rows stored
                    // under this order id. The log records both provider ids, the payment type and
                    // the category.
                    SetPaymentDelete(shopNo, pcbangSerial, memNo, visitKey);
                    SetGoodsOrderDelete(shopNo, pcbangSerial, memNo, visitKey);

                    HelperLogger.Log(LogLevel.ERROR, $"ClientPaymentAlvafenPayAndRenlarenPay Sale Fail ShopNo={shopNo}, pcNo={pcNo}, OID={pcbangSerial}, PICAPAY_TID={useno}, NAVERPAY_TID={paymentId}, PaymentType={paymentType}, cate={cate}", "");
                    responseData.rescode = "1";
                    responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.(18)";
                    resultData.AddProperty("ResponseData", responseData);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged together with the shop, seat, order and provider ids,
                // and the reply gets the generic failure message.
                HelperLogger.Log(LogLevel.ERROR, $"ClientPaymentAlvafenPayAndRenlarenPay Fail ShopNo={shopNo}, pcNo={pcNo}, OID={pcbangSerial}, PICAPAY_TID={useno}, NAVERPAY_TID={paymentId}", "", ex);
                responseData.rescode = "1";
                responseData.resmsg = productPaymentTypeName + " 결제에 실패 했습니다.";
                resultData.AddProperty("ResponseData", responseData);
            }

            // Every path that reaches here returns this one object, whose ResponseData shows
            // success, a failed sale or a caught exception.
            return resultData;
        }
    }
}
