/*
 * Records mobile-wallet payments made from a client PC and, for KakaoPay, carries out the bought
 * ticket or goods sale. ClientPaymentKakaoPay first settles who is paying: the PC's running
 * session, a waiting-member entry, or new visit and ticket keys with details read from the member
 * store. It then rejects bad PC states, missing shop setup, non-positive amounts and unknown
 * tickets. When isCheckRequest is 1 it also checks sale hours, stock and order limits and stops
 * without storing anything; otherwise it stores the payment, runs the ticket or goods sale, and
 * deletes the stored payment again if that sale fails. ClientPaymentRenlarenPay uses the same
 * identity and guard steps but only stores the payment. Each method answers through a
 * ResultParameter whose "ResponseData" entry holds the result code and message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// Handles a KakaoPay payment for one PC in two modes chosen by isCheckRequest: a check
        /// pass that only validates, and a commit pass that writes the payment and sells. Every
        /// early exit adds "ResponseData" and returns; only the rest-time exits and the successful
        /// commit add further entries.
        /// </summary>
        public ResultParameter ClientPaymentKakaoPay(
          int shopNo,
          int isCheckRequest,
          ReceiveClientKakaoPayPayment receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            ResultClientGoodsSale resultClientGoodsSale = new ResultClientGoodsSale();
            List<ResultSystemLog> resultSystemLogList = new List<ResultSystemLog>();
            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();
            SalesTicket ticketInfo = new SalesTicket();
            int pcNo = receiveData.PcNo;
            int memberNo = receiveData.MemberNumber;
            int memberGrade = receiveData.MemberGrade;
            // Trim is called on each string field of the request, so a null field throws here,
            // before the try block further down.
            string TID = receiveData.TransactionId.Trim();
            int paymentMethod = receiveData.PaymentMethod;
            // int.Parse throws on text that is not a whole number. Because this runs outside the
            // try block, such an exception reaches the caller instead of becoming result code 800.
            int approvedAmount = int.Parse(receiveData.ApprovedAmount.Trim());
            string approvedNo = receiveData.ApprovedNumber.Trim();
            string approvedDate = receiveData.ApprovedDate.Trim();
            string barcode = receiveData.QrData.Trim();
            string requirements = receiveData.Requirements.Trim();
            int ticketNo = receiveData.TicketNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            string oid = "";
            string visitKey = "";
            string ticketKey = "";
            // These guest defaults survive only when the PC is not in use and the payer is not a
            // looked-up member. For example, memberNo 0 keeps the name "손님(0)", sex 2 and age 0.
            string memName = "손님(" + memberNo.ToString() + ")";
            string gradeName = "비회원";
            int sex = 2;
            int age = 0;
            // useType stays 0 unless it is set to 1 (the PC has a running session) or 2 (a
            // waiting-member record was found). Later steps pass it to the ticket sale and branch
            // on it for the wait list and the use-money notification.
            int useType = 0;
            // Local clock time in 24-hour form. It is stored as the registration date of the
            // payment member.
            string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The admin returned here is written into the payment member and into any system log
            // made below.
            string regAdmin = commonService.GetMainCounterAccessAdmin(shopNo);
            // A missing PC number is rejected before any configuration or state lookup.
            if (pcNo <= 0)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "카카오페이 결제에 실패 했습니다.(1)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            PaymentConfig configPayment = commonService.GetConfigPayment(shopNo);
            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, pcNo);
            string selfManageStart;
            string selfManageEnd;
            // The self-manage window is read once up front. Both not-saleable messages below use
            // it, and it is passed on to the sale routines.
            bool goodsSelfManage = commonService.IsGoodsSelfManage(shopNo, out selfManageStart, out selfManageEnd);
            // IsUsePc gives the PC the member is logged in on, if any. For example, a member
            // logged in at PC 7 who sends a payment for PC 3 gets failure (2).
            int usingPcNo = commonService.IsUsePc(shopNo, memberNo, memberGrade);
            if (usingPcNo > 0 && pcNo != usingPcNo)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "카카오페이 결제에 실패 했습니다.(2)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            // A paused PC or one waiting for settlement cannot take a payment.
            if (pcInfoState.UseState == PcUseState.PCPAUSE || pcInfoState.UseState == PcUseState.PCCALCWAIT)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "카카오페이 결제에 실패 했습니다.(3)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            if (pcInfoState.UseState == PcUseState.PCUSING)
            {
                bool isSameUser = false;
                // For grade 1 the member number and the grade must both match the session. For any
                // other grade only the number must match and the session's grade must be above 1.
                // Member 15 grade 3 against a session of member 15 grade 2 passes; member 15 grade
                // 1 against that same session fails with 39.
                if (memberGrade == 1)
                {
                    if (memberNo == pcUseInfo.MemNo && memberGrade == pcUseInfo.GradeNo)
                        isSameUser = true;
                }
                else if (memberNo == pcUseInfo.MemNo && pcUseInfo.GradeNo > 1)
                    isSameUser = true;
                if (!isSameUser)
                {
                    resultClientGoodsSale.Result = 39;
                    resultClientGoodsSale.Message = "사용자 정보가 맞지 않습니다.";
                    resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                    return resultParameter;
                }
                // From here on the PC session's identity replaces the one in the request, so the
                // payment record, logs and notifications all use the session's member, grade and
                // keys.
                useType = 1;
                visitKey = pcUseInfo.VisitKey;
                ticketKey = pcUseInfo.TicketKey;
                memberNo = pcUseInfo.MemNo;
                memName = pcUseInfo.MemName;
                memberGrade = pcUseInfo.GradeNo;
                gradeName = pcUseInfo.GradeName;
                sex = pcUseInfo.Sex;
                age = pcUseInfo.Age;
            }
            else
            {
                // With no running session, a waiting-member record reached by shop, member and
                // grade supplies existing keys. A non-empty VisitKey is the test for whether such
                // a record exists.
                WaitMember waitMemberInfo = commonService.GetWaitMemberInfo(shopNo, memberNo, memberGrade);
                if (waitMemberInfo.VisitKey != "")
                {
                    useType = 2;
                    visitKey = waitMemberInfo.VisitKey;
                    ticketKey = waitMemberInfo.TicketKey;
                }
                else
                {
                    // No waiting record, so fresh visit and ticket keys are made from the PC
                    // number. useType stays 0.
                    visitKey = HelperCommon.GetVisitKey(pcNo);
                    ticketKey = HelperCommon.GetTicketKey(pcNo);
                }
                // Only a positive member number with a grade above 1 triggers the member lookup;
                // all others keep the guest defaults. A lookup result of 0 ends the request with
                // code 28.
                if (memberNo > 0 && memberGrade > 1)
                {
                    Member member;
                    if (commonService.GetMemberInfo(shopNo, memberNo, out member) == 0)
                    {
                        resultClientGoodsSale.Result = 28;
                        resultClientGoodsSale.Message = "회원을 찾을 수 없습니다.";
                        resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                        return resultParameter;
                    }
                    memName = member.MemName;
                    memberGrade = member.MemGrade;
                    gradeName = member.MemGradeName;
                    // An empty sex value falls back to 2. Any other value goes through int.Parse,
                    // which throws on non-numeric text; this also happens outside the try block.
                    sex = member.MemSex == "" ? 2 : int.Parse(member.MemSex);
                    age = HelperCommon.GetAge(member.MemBirth, 1);
                }
            }
            // KakaoPay needs both a non-empty store code and the enabled flag set to exactly 1.
            if (configPayment.KakaoPayStoreCode == "" || configPayment.IsKakaoPayEnabled != 1)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "카카오페이 결제에 실패 했습니다.(4)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            if (approvedAmount <= 0)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "카카오페이 결제에 실패 했습니다.(5)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            // The ticket is looked up only when ticketNo is positive, and the lookup fills
            // ticketInfo through its out parameter. Otherwise ticketInfo stays the empty instance
            // made at the top. ticketInfo is read later for UseGoods, TicketName and the ticket
            // sale.
            if (ticketNo > 0 && !salesTicketService.GetTicketInfo(shopNo, ticketNo, out ticketInfo))
            {
                resultClientGoodsSale.Result = 31;
                resultClientGoodsSale.Message = "요금제를 찾을 수 없습니다.";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            // Check-only pass: nothing is stored. Passing every check returns code 0 with "성공".
            if (isCheckRequest == 1)
            {
                // Only a ticket with UseGoods equal to 1 has its bundled goods checked for rest
                // time, sale hours and stock.
                if (ticketNo > 0 && ticketInfo.UseGoods == 1)
                {
                    string restStartTime;
                    string restEndTime;
                    // During rest time a RELEASECONTROL system log is made and returned under
                    // "SystemLog" with code 1. The returned rest start and end times are not used.
                    if (commonService.IsGoodsRestTime(shopNo, out restStartTime, out restEndTime))
                    {
                        ResultSystemLog systemLog = new SystemLogService().SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RELEASECONTROL, "휴게시간 적용으로 " + pcNo.ToString() + "번PC의 상품주문 차단", memberNo, memName, memberGrade, visitKey, ticketKey, PaymentMethod.KakaoPay.ToString(), regAdmin);
                        resultSystemLogList.Add(systemLog);
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                        resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                        resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", resultSystemLogList);
                        return resultParameter;
                    }
                    // isSaleable starts false here, so a ticket whose goods list is empty is
                    // reported as not saleable, with an empty goods name in the message. The loop
                    // stops at the first goods that is unsaleable or sold out, and ticketGoodsName
                    // keeps that goods' name for the message.
                    bool isSaleable = false;
                    int soldOut = 0;
                    string ticketGoodsName = "";
                    foreach (SalesTicketGoods salesTicketGoods in salesTicketService.GetTicketGoods(shopNo, ticketNo))
                    {
                        ticketGoodsName = salesTicketGoods.GoodsName;
                        // goods is read only after isSaleable comes back true; on false the loop
                        // breaks first.
                        isSaleable = GetSalesGoodsCheck(shopNo, salesTicketGoods.GoodsNo, 0, 1, false, out Goods goods);
                        if (!isSaleable)
                            break;
                        if (goods.IsSoldOut == 1)
                        {
                            soldOut = goods.IsSoldOut;
                            break;
                        }
                    }
                    if (!isSaleable)
                    {
                        string message;
                        // When a self-manage window exists, the message shows that window instead
                        // of naming the goods.
                        if (goodsSelfManage)
                        {
                            message = "[" + selfManageStart + " ~ " + selfManageEnd + "]";
                            message += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                        }
                        else
                            message = "[" + ticketGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = message;
                        resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                        return resultParameter;
                    }
                    if (soldOut == 1)
                    {
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = "[" + ticketGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                        resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                        return resultParameter;
                    }
                }
                // The cart is checked on its own, even when a ticket is also being bought.
                if (receiveData.GoodsList.Count > 0)
                {
                    // The add-order limits apply only to a PC with a running session.
                    if (pcInfoState.UseState == PcUseState.PCUSING)
                    {
                        GoodsOrderDefault configGoodsOrder = commonService.GetConfigGoodsOrder(shopNo);
                        // The order is blocked once the waiting count reaches the limit. With
                        // AddOrderCount 3 and 3 orders already waiting, the order is refused.
                        if (commonService.GetGoodsSaleWaitingCount(shopNo, pcNo, visitKey) >= configGoodsOrder.AddOrderCount)
                        {
                            resultClientGoodsSale.Result = 1;
                            resultClientGoodsSale.Message = "추가주문 개수가 초과 되었습니다.";
                            resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                            return resultParameter;
                        }
                        // The minimum is enforced only when UseOrderMinMoney is 1. With
                        // OrderMinMoney 5000 and an approved amount of 4500, the order is refused,
                        // and the message shows the minimum with thousands separators.
                        if (configGoodsOrder.UseOrderMinMoney == 1 && approvedAmount < configGoodsOrder.OrderMinMoney)
                        {
                            resultClientGoodsSale.Result = 1;
                            resultClientGoodsSale.Message = "최소주문 금액은 " + HelperCommon.AddComma(configGoodsOrder.OrderMinMoney) + "원 입니다.\n금액 확인 후 다시 시도해 주세요.";
                            resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                            return resultParameter;
                        }
                        // When UseOrderTime is 1, a session whose RemainTime is below
                        // OrderBlockTime cannot order. The block time is widened to long for the
                        // comparison.
                        if (configGoodsOrder.UseOrderTime == 1 && pcUseInfo.RemainTime < (long)configGoodsOrder.OrderBlockTime)
                        {
                            resultClientGoodsSale.Result = 1;
                            resultClientGoodsSale.Message = "요금제 " + configGoodsOrder.OrderBlockTime.ToString() + "분 미만으로 요금제, 먹거리를 구매 할 수 없습니다. 카운터 또는 키오스크에서 요금제 구매 후 다시 시도해 주세요.";
                            resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                            return resultParameter;
                        }
                    }
                    string restStartTime;
                    string restEndTime;
                    // Repeats the rest-time block for the cart, so a cart-only request honours it
                    // too.
                    if (commonService.IsGoodsRestTime(shopNo, out restStartTime, out restEndTime))
                    {
                        ResultSystemLog systemLog = new SystemLogService().SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RELEASECONTROL, "휴게시간 적용으로 " + pcNo.ToString() + "번PC의 상품주문 차단", memberNo, memName, memberGrade, visitKey, ticketKey, PaymentMethod.KakaoPay.ToString(), regAdmin);
                        resultSystemLogList.Add(systemLog);
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                        resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                        resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", resultSystemLogList);
                        return resultParameter;
                    }
                    // Unlike the ticket check, isSaleable starts true here, so an empty cart
                    // passes.
                    bool isSaleable = true;
                    int soldOut = 0;
                    string checkGoodsName = "";
                    foreach (ReceiveClientPaymenGoodsList orderGoods in receiveData.GoodsList)
                    {
                        int goodsNo = orderGoods.GoodsNo;
                        int goodsCount = orderGoods.GoodsCount;
                        // The name is fetched before the check so that the message can name
                        // whichever goods failed.
                        checkGoodsName = GetGoodsName(shopNo, goodsNo);
                        Goods goods;
                        isSaleable = GetSalesGoodsCheck(shopNo, goodsNo, goodsCount, 0, false, out goods);
                        if (!isSaleable)
                            break;
                        if (goods.IsSoldOut == 1)
                        {
                            soldOut = goods.IsSoldOut;
                            break;
                        }
                        bool salesGoodsCheck = true;
                        int optionSoldOut = 0;
                        string optionGoodsName = "";
                        // Each option is checked with its own count and the parent goods number.
                        // The inner loop stops at the first option that is unsaleable or sold out,
                        // and optionGoodsName keeps that option's name.
                        foreach (ReceiveClientPaymenGoodsOptionList optionGoods in orderGoods.OptionGoodsList)
                        {
                            optionGoodsName = GetGoodsName(shopNo, optionGoods.GoodsNo);
                            Goods optionGoodsInfo;
                            salesGoodsCheck = GetSalesGoodsCheck(shopNo, optionGoods.GoodsNo, optionGoods.GoodsCount, goodsNo, false, out optionGoodsInfo);
                            if (!salesGoodsCheck)
                                break;
                            if (optionGoodsInfo.IsSoldOut == 1)
                            {
                                optionSoldOut = optionGoodsInfo.IsSoldOut;
                                break;
                            }
                        }
                        // An option failure is copied into the outer flags and the message names
                        // the option instead of its parent. The outer loop then stops.
                        if (!salesGoodsCheck)
                        {
                            isSaleable = salesGoodsCheck;
                            checkGoodsName = optionGoodsName;
                            break;
                        }
                        if (optionSoldOut == 1)
                        {
                            soldOut = optionSoldOut;
                            checkGoodsName = optionGoodsName;
                            break;
                        }
                    }
                    // Same message choice as the ticket check, using the name of whichever item or
                    // option failed.
                    if (!isSaleable)
                    {
                        string message;
                        if (goodsSelfManage)
                        {
                            message = "[" + selfManageStart + " ~ " + selfManageEnd + "]";
                            message += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                        }
                        else
                            message = "[" + checkGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = message;
                        resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                        return resultParameter;
                    }
                    if (soldOut == 1)
                    {
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = "[" + checkGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                        resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                        return resultParameter;
                    }
                }
                resultClientGoodsSale.Result = 0;
                resultClientGoodsSale.Message = "성공";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            // Any exception thrown from here on is logged with the oid and TID and returned as
            // code 800.
            try
            {
                // The oid is obtained from shop, PC and visit key. It links the stored payment,
                // the sale and any rollback below.
                oid = commonService.GetPaymentOid(shopNo, pcNo, visitKey);
                string shopName = commonService.GetShopName(shopNo);
                string goodsName = "";
                string detail = "";
                // A ticket takes priority: with ticketNo above 0 the category is 1 and the cart is
                // not sold in this call. Otherwise the category is 2.
                int cate = ticketNo > 0 ? 1 : 2;
                if (ticketNo > 0)
                {
                    goodsName = ticketInfo.TicketName;
                    detail = goodsName;
                }
                else if (receiveData.GoodsList.Count > 0)
                {
                    // The first item names the payment, and the detail lists every item with its
                    // count. A cart of A×2, B×1 and C×3 gives the name "A 외 2건" and the detail
                    // "A(2), B(1), C(3)".
                    int count = 0;
                    foreach (ReceiveClientPaymenGoodsList goods in receiveData.GoodsList)
                    {
                        ++count;
                        string itemName = GetGoodsName(shopNo, goods.GoodsNo);
                        if (count == 1)
                            goodsName = itemName;
                        detail = $"{detail}{(detail.Length > 0 ? ", " : "")}{itemName}({goods.GoodsCount.ToString()})";
                    }
                    if (receiveData.GoodsList.Count > 1)
                        goodsName = goodsName + " 외 " + (receiveData.GoodsList.Count - 1).ToString() + "건";
                }
                // Carries the identity resolved above. PaymentType is 6 on this path, both here
                // and in the detail row. There is no kiosk or counter, so those fields are zero or
                // empty.
                PaymentMember paymentMember = new PaymentMember()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memberNo,
                    MemName = memName,
                    GradeNo = memberGrade,
                    GradeName = gradeName,
                    MemSex = sex,
                    MemAge = age,
                    Oid = oid,
                    PaymentType = 6,
                    KioskNo = 0,
                    KioskTid = "",
                    ShopName = shopName,
                    RegDate = regDate,
                    RegAdmin = regAdmin,
                    CounterNo = 0,
                    CounterIp = ""
                };
                // The approved amount is stored as both total and paid amount, with no discount.
                Payment payment = new Payment()
                {
                    Cate = cate,
                    GoodsName = goodsName,
                    TotalAmount = approvedAmount,
                    Amount = approvedAmount,
                    DiscountAmount = 0,
                    Status = 1,
                    Detail = detail
                };
                List<PaymentDetail> paymentDetail = new List<PaymentDetail>()
                {
                    new PaymentDetail()
                    {
                        // One detail row holds the wallet's transaction id, approval number and
                        // date, the payment method kind and the QR data.
                        Tid = TID,
                        Amount = approvedAmount,
                        Status = 1,
                        ApplNo = approvedNo,
                        ApplDate = approvedDate,
                        PaymentType = 6,
                        PaymentTypeKind = paymentMethod,
                        Barcode = barcode
                    }
                };
                // If the insert fails, nothing has been written for the sale yet, so the method
                // returns code 1 without any rollback.
                if (!SetPaymentInsert(paymentMember, payment, paymentDetail))
                {
                    resultClientGoodsSale.Result = 1;
                    resultClientGoodsSale.Message = "카카오페이 결제에 실패 했습니다.(5)";
                    resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                    return resultParameter;
                }
                bool isSold = false;
                // Both sale routines replace resultSystemLogList through their out parameter,
                // which is why the list is checked for null below.
                if (cate == 1)
                    isSold = ClientTicketSale(paymentMember, ticketInfo, approvedAmount, useType, goodsSelfManage, out resultSystemLogList, 0, 0);
                else if (cate == 2)
                    isSold = ClientGoodsSale(paymentMember, receiveData.GoodsList, approvedAmount, 0, requirements, goodsSelfManage, out resultSystemLogList);
                // On success the response gains the oid, the sale's system logs and the shop's
                // safe-money summary.
                if (isSold)
                {
                    MainService mainService = new MainService();
                    resultClientGoodsSale.Result = 0;
                    resultClientGoodsSale.Message = "카카오페이 결제에 성공 했습니다.";
                    resultClientGoodsSale.Oid = oid;
                    resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                    resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", resultSystemLogList);
                    resultParameter.AddProperty<ResultMainMoney>("SafeMoeny", mainService.GetSafeMoeny(shopNo));
                    // The wait-member list is returned only for a ticket sale to a PC with no
                    // running session.
                    if (cate == 1 && useType != 1)
                        resultParameter.AddProperty<List<ResultWaitMember>>("WaitMemeberList", mainService.GetWaitMemberList(shopNo));
                    if (resultSystemLogList != null)
                    {
                        List<ResultNotify> resultNotifyList = new List<ResultNotify>();
                        // For a member on a running session, the member's total spending after
                        // this payment and the total before it are passed to the notification
                        // check. A total of 52000 with an approved amount of 5000 passes 52000 and
                        // 47000.
                        if (useType == 1 && memberGrade > 1)
                        {
                            long memberTotUseMoney = commonService.GetMemberTotUseMoney(shopNo, memberNo);
                            resultNotifyList = commonService.CheckTableNotifyOnUseMoney(shopNo, pcNo, memberTotUseMoney, memberTotUseMoney - (long)approvedAmount);
                        }
                        // A GOODSSALESOLDOUT system-log entry adds a notification with message
                        // "29". A GOODSRUNOUT entry below adds one with message "28". Both are for
                        // this PC.
                        if (resultSystemLogList.Any<ResultSystemLog>(l => l.Cate == (int)SystemLogCateEnum.GOODSSALESOLDOUT))
                            resultNotifyList.Add(new ResultNotify()
                            {
                                PcNo = pcNo,
                                PositionType = 0,
                                NotiType = 1,
                                NotiMsg = 29.ToString()
                            });
                        if (resultSystemLogList.Any<ResultSystemLog>(l => l.Cate == (int)SystemLogCateEnum.GOODSRUNOUT))
                            resultNotifyList.Add(new ResultNotify()
                            {
                                PcNo = pcNo,
                                PositionType = 0,
                                NotiType = 1,
                                NotiMsg = 28.ToString()
                            });
                        // "NotifyList" is added whenever the sale returned a log list, even if it
                        // stays empty.
                        resultParameter.AddProperty<List<ResultNotify>>("NotifyList", resultNotifyList);
                    }
                    // The event product list is built inside its own try with an empty catch. If
                    // it throws, "EventProductList" is simply not added and the successful result
                    // is still returned.
                    try
                    {
                        if (receiveData.GoodsList.Count > 0)
                        {
                            List<ResultJallaFenEventProduct> jallaFenEventProductList = new List<ResultJallaFenEventProduct>();
                            foreach (ReceiveClientPaymenGoodsList goods in receiveData.GoodsList)
                            {
                                int goodsEventCode = goods.GoodsEventCode;
                                // Only items with a positive event code are listed, with the code
                                // turned into text as EventSeq.
                                if (goodsEventCode > 0)
                                {
                                    string eventGoodsName = GetGoodsName(shopNo, goods.GoodsNo);
                                    jallaFenEventProductList.Add(new ResultJallaFenEventProduct()
                                    {
                                        ProductName = eventGoodsName,
                                        EventSeq = goodsEventCode.ToString()
                                    });
                                }
                            }
                            resultParameter.AddProperty<List<ResultJallaFenEventProduct>>("EventProductList", jallaFenEventProductList);
                        }
                    }
                    catch
                    {
                    }
                    return resultParameter;
                }
                // The sale failed after the payment was stored, so the payment is deleted again.
                // For goods, the order rows are deleted as well, using the same oid, member and
                // visit key.
                SetPaymentDelete(shopNo, oid, memberNo, visitKey);
                if (cate == 2)
                    SetGoodsOrderDelete(shopNo, oid, memberNo, visitKey);
                HelperLogger.Log(LogLevel.ERROR, string.Format("ClientPaymentKakaoPay Sale Fail ShopNo={0}, pcNo={1}, OID={2}, TID={3}, cate={4}", shopNo, pcNo, oid, TID, cate), "", null);
                // Code 800 is also the code the catch below uses for unexpected exceptions.
                resultClientGoodsSale.Result = 800;
                resultClientGoodsSale.Message = "카카오페이 결제에 실패 했습니다.(6)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            catch (Exception ex)
            {
                HelperLogger.Log(LogLevel.ERROR, string.Format("ClientPaymentKakaoPay Fail ShopNo={0}, pcNo={1}, OID={2}, TID={3}", shopNo, pcNo, oid, TID), "", ex);
                resultClientGoodsSale.Result = 800;
                resultClientGoodsSale.Message = "카카오페이 결제에 실패 했습니다.";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
        }

        /// <summary>
        /// Stores a RenlarenPay payment for one PC using the same identity resolution and guards as
        /// the KakaoPay method. It has no check pass, does no ticket or goods sale, and does not
        /// roll back.
        /// </summary>
        public ResultParameter ClientPaymentRenlarenPay(int shopNo, ReceiveClientRenlarenPayPayment receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            ResultClientGoodsSale resultClientGoodsSale = new ResultClientGoodsSale();
            CommonService commonService = new CommonService();
            int pcNo = receiveData.PcNo;
            int memberNo = receiveData.MemberNumber;
            int memberGrade = receiveData.MemberGrade;
            // The merchant order id and OTC are kept only in the payment detail row. The payment
            // id serves as the detail's Tid.
            string merchantOrderId = receiveData.MerchantOrderId.Trim();
            string paymentId = receiveData.PaymentId.Trim();
            // As in the KakaoPay method, a non-numeric amount makes int.Parse throw outside the
            // try block.
            int approvedAmount = int.Parse(receiveData.ApprovedAmount.Trim());
            string approvedNo = receiveData.ApprovedNumber.Trim();
            string approvedDate = receiveData.ApprovedDate.Trim();
            string otc = receiveData.OTC.Trim();
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            string oid = "";
            string visitKey = "";
            string ticketKey = "";
            string memName = "손님(" + memberNo.ToString() + ")";
            string gradeName = "비회원";
            int sex = 2;
            int age = 0;
            string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string regAdmin = commonService.GetMainCounterAccessAdmin(shopNo);
            if (pcNo <= 0)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "네이버페이 결제에 실패 했습니다.(1)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            PaymentConfig configPayment = commonService.GetConfigPayment(shopNo);
            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, pcNo);
            // Same rule as above: a member logged in on another PC cannot pay for this one.
            int pcUse = commonService.IsUsePc(shopNo, memberNo, memberGrade);
            if (pcUse > 0 && pcNo != pcUse)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "네이버페이 결제에 실패 했습니다.(2)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            if (pcInfoState.UseState == PcUseState.PCPAUSE || pcInfoState.UseState == PcUseState.PCCALCWAIT)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "네이버페이 결제에 실패 했습니다.(3)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            // Same identity rule as the KakaoPay method. No useType is tracked here because no
            // sale follows.
            if (pcInfoState.UseState == PcUseState.PCUSING)
            {
                bool flag = false;
                if (memberGrade == 1)
                {
                    if (memberNo == pcUseInfo.MemNo && memberGrade == pcUseInfo.GradeNo)
                        flag = true;
                }
                else if (memberNo == pcUseInfo.MemNo && pcUseInfo.GradeNo > 1)
                    flag = true;
                if (!flag)
                {
                    resultClientGoodsSale.Result = 39;
                    resultClientGoodsSale.Message = "사용자 정보가 맞지 않습니다.";
                    resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                    return resultParameter;
                }
                visitKey = pcUseInfo.VisitKey;
                ticketKey = pcUseInfo.TicketKey;
                memberNo = pcUseInfo.MemNo;
                memName = pcUseInfo.MemName;
                memberGrade = pcUseInfo.GradeNo;
                gradeName = pcUseInfo.GradeName;
                sex = pcUseInfo.Sex;
                age = pcUseInfo.Age;
            }
            else
            {
                // A non-empty VisitKey on a waiting-member record reuses its keys; otherwise new
                // keys are made from the PC number.
                WaitMember waitMemberInfo = commonService.GetWaitMemberInfo(shopNo, memberNo, memberGrade);
                if (waitMemberInfo.VisitKey != "")
                {
                    visitKey = waitMemberInfo.VisitKey;
                    ticketKey = waitMemberInfo.TicketKey;
                }
                else
                {
                    visitKey = HelperCommon.GetVisitKey(pcNo);
                    ticketKey = HelperCommon.GetTicketKey(pcNo);
                }
                // Members with a positive number and a grade above 1 are loaded from the member
                // store; an unknown member gets code 28.
                if (memberNo > 0 && memberGrade > 1)
                {
                    Member member;
                    if (commonService.GetMemberInfo(shopNo, memberNo, out member) == 0)
                    {
                        resultClientGoodsSale.Result = 28;
                        resultClientGoodsSale.Message = "회원을 찾을 수 없습니다.";
                        resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                        return resultParameter;
                    }
                    memName = member.MemName;
                    memberGrade = member.MemGrade;
                    gradeName = member.MemGradeName;
                    sex = member.MemSex == "" ? 2 : int.Parse(member.MemSex);
                    age = HelperCommon.GetAge(member.MemBirth, 1);
                }
            }
            // Only a non-empty store code is required; there is no enabled flag check on this
            // path.
            if (configPayment.RenlarenPayStoreCode == "")
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "네이버페이 결제에 실패 했습니다.(4)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            if (approvedAmount <= 0)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "네이버페이 결제에 실패 했습니다.(5)";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            try
            {
                // The oid is obtained from shop, PC and visit key and is returned to the caller on
                // success.
                oid = commonService.GetPaymentOid(shopNo, pcNo, visitKey);
                string shopName = commonService.GetShopName(shopNo);
                string goodsName = "";
                string detail = "";
                // PaymentType is 5 on this path, both here and in the detail row.
                PaymentMember paymentMember = new PaymentMember()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memberNo,
                    MemName = memName,
                    GradeNo = memberGrade,
                    GradeName = gradeName,
                    MemSex = sex,
                    MemAge = age,
                    Oid = oid,
                    PaymentType = 5,
                    KioskNo = 0,
                    KioskTid = "",
                    ShopName = shopName,
                    RegDate = regDate,
                    RegAdmin = regAdmin,
                    CounterNo = 0,
                    CounterIp = ""
                };
                // The category is fixed at 1, the goods name and detail stay empty, and Status is
                // 0, as it is in the detail row.
                Payment payment = new Payment()
                {
                    Cate = 1,
                    GoodsName = goodsName,
                    TotalAmount = approvedAmount,
                    Amount = approvedAmount,
                    DiscountAmount = 0,
                    Status = 0,
                    Detail = detail
                };
                List<PaymentDetail> paymentDetail = new List<PaymentDetail>();
                paymentDetail.Add(new PaymentDetail()
                {
                    Tid = paymentId,
                    Amount = approvedAmount,
                    Status = 0,
                    ApplNo = approvedNo,
                    ApplDate = approvedDate,
                    PaymentType = 5,
                    MerchantOrderId = merchantOrderId,
                    OTC = otc
                });
                // A failed insert returns code 1 with failure (6); nothing else has been written.
                if (!SetPaymentInsert(paymentMember, payment, paymentDetail))
                {
                    resultClientGoodsSale.Result = 1;
                    resultClientGoodsSale.Message = "네이버페이 결제에 실패 했습니다.(6)";
                    resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                    return resultParameter;
                }
                // Success returns only the oid. No system logs, notifications or lists are added.
                resultClientGoodsSale.Result = 0;
                resultClientGoodsSale.Message = "네이버페이 결제에 성공 했습니다.";
                resultClientGoodsSale.Oid = oid;
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
            catch (Exception ex)
            {
                // The payment id is logged in the TID position of the message.
                HelperLogger.Log(LogLevel.ERROR, string.Format("ClientPaymentRenlarenPay Fail ShopNo={0}, pcNo={1}, OID={2}, TID={3}", shopNo, pcNo, oid, paymentId), "", ex);
                resultClientGoodsSale.Result = 800;
                resultClientGoodsSale.Message = "네이버페이 결제에 실패 했습니다.";
                resultParameter.AddProperty<ResultClientGoodsSale>("ResponseData", resultClientGoodsSale);
                return resultParameter;
            }
        }
    }
}
