/*
 * Handles two counter-side actions on an existing goods order identified by its OID.
 * CounterGoodsOrderPayment checks the order against the visit now active on its seat. It then
 * records a payment with one detail row through SetPaymentInsert and applies it through
 * ClientGoodsPayment, adding member sales totals, notifications and event products to the
 * response. CounterGoodsReOrder takes a cancelled order and checks that the same guest is still
 * seated and that every item can still be sold. It then inserts a new unpaid counter order,
 * updates display counts and returns system logs and a refill notification. Both return a
 * ResultParameter whose ResponseData holds ResCode 0 on success, 1 for refusals and some failed
 * writes, 700 when the order is not found, and 800 for exceptions or a failed payment application.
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
    /// Confirms a counter payment for a pending order. Input strings are trimmed on entry, so a
    /// null string field throws before the try block and never becomes a ResCode. The checks run in
    /// a fixed order and each returns early: reader settings for type 3, seat number, visit key
    /// presence, visit key match with the seat, then order status. The payment objects are built
    /// only after all of them pass.
    /// </summary>
    public ResultParameter CounterGoodsOrderPayment(int shopNo, ReceiveCounterGoodsOrderPayment receiveData)
    {
        ResultParameter resultParam = new ResultParameter();
        ResultCounterOrder resultData = new ResultCounterOrder();
        List<ResultSystemLog> resultSystemLog = new List<ResultSystemLog>();

        CommonService commonService = new CommonService();

        string reqAdminName = receiveData.AdminName.Trim();
        int reqCounterNo = receiveData.CounterNo;
        string reqCounterIP = receiveData.CounterIP.Trim();
        string reqOID = receiveData.OID.Trim();
        int reqPaymentType = receiveData.PaymentType;
        string reqConfirmNum = receiveData.ConfirmNum.Trim();
        string reqConfirmDate = receiveData.ConfirmDate.Trim();
        int reqTaxAmount = receiveData.TaxAmount;
        int reqInstallment = receiveData.Installment;
        string reqCardCorp = receiveData.CardCorp.Trim();
        string reqCardNo = receiveData.CardNo.Trim();
        string reqApplStoreNo = receiveData.ApplStoreNo.Trim();

        // Type 3 is accepted only when both remote card flags in the shop's goods-order config
        // equal 1. It is then recorded as PaymentMethod.Coupon, so it also takes the OID-based tid
        // below.
        if (reqPaymentType == 3)//무선단말기(피카오더)
        {
            //현재 매장 정보
            GoodsOrderDefault currentInfo = commonService.GetConfigGoodsOrder(shopNo);
            if (currentInfo.UseRemoteCard != 1 || currentInfo.UseRemoteCardReader != 1)
            {
                resultData.ResCode = 1;
                resultData.ResMsg = "해당 주문내역은 무선단말기(피카오더)에서 결제해 주세요.";
                resultParam.AddProperty("ResponseData", resultData);
                return resultParam;
            }
            else
            {
                reqPaymentType = (int)PaymentMethod.Coupon;
            }
        }

        // These are defaults until the order is read. All of them except sex and age are
        // overwritten from orderInfo a few lines down. Sex 2 and age 0 stay only when no seat or
        // member data replaces them.
        int pcNo = 0;
        int totalPayMoney = 0;
        string visitKey = "";
        string ticketKey = "";
        int memNo = 0;
        int gradeNo = 0;
        string memName = "손님(" + memNo.ToString() + ")";
        string gradeName = "비회원";
        int sexValue = 2, ageValue = 0;//쿠폰이용객 기본 성별 성인

        string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        resultData.OID = reqOID;
        // Only the last out value, the order's ticket key, is kept. It may be replaced below by
        // the seat's ticket key when the seat is in use.
        GoodsOrder orderInfo = GetGoodsOrderInfo(shopNo, reqOID, out _, out _, out _, out ticketKey);

        string goodsName = GetGoodsOrderTitle(shopNo, reqOID, out string detailName);

        // The seat state is read by the order's PcNo2 before pcNo is checked, so a zero seat
        // number still reaches this call. The pcNo test below rejects that case.
        PcInfoDetailCheck currentPcInfo = commonService.GetPcUseInfoCheck(shopNo, orderInfo.PcNo2);

        // Only the boolean is used; it is passed through to ClientGoodsPayment later.
        bool isGoodsSelfManage = commonService.IsGoodsSelfManage(shopNo, out _, out _);

        pcNo = orderInfo.PcNo2;
        totalPayMoney = orderInfo.TotalAmount;
        visitKey = orderInfo.VisitKey;
        memNo = orderInfo.MemNo;
        memName = orderInfo.MemName;
        gradeNo = orderInfo.GradeNo;
        gradeName = orderInfo.GradeName;
        
        if (pcNo == 0)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "결제할 수 없는 주문건입니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        // An empty visit key is treated as an order that cannot be found and gets ResCode 700,
        // distinct from the other refusals.
        if (visitKey == "")
        {
            resultData.ResCode = 700;
            resultData.ResMsg = "해당 주문건을 찾을 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }
        else
        {            
            // The order must belong to the visit now active on its seat. If the seat has moved on
            // to another visit, payment is refused and the message only allows cancelling.
            if (visitKey != currentPcInfo.VisitKey)
            {
                resultData.ResCode = 1;
                resultData.ResMsg = "주문 정보가 변경 되었습니다. 취소만 가능합니다.";
                resultParam.AddProperty("ResponseData", resultData);
                return resultParam;
            }
            else
            {               
                // When the seat is in use, its ticket key, sex and age win over the order's data.
                // Otherwise sex and age come from the member record, and only for members (memNo >
                // 0 and gradeNo > 1).
                if (currentPcInfo.UseState != 0)
                {
                    ticketKey = currentPcInfo.TicketKey;
                    sexValue = currentPcInfo.Sex;
                    ageValue = currentPcInfo.Age;
                }
                else
                {
                    if (memNo > 0 && gradeNo > 1)//회원인 경우
                    {
                        Member memInfo = new Member();
                        if (commonService.GetMemberInfo(shopNo, memNo, out memInfo) == 1)
                        {
                            // An empty MemSex falls back to 2. Any other value goes through
                            // int.Parse, which throws on non-numeric text outside the try block.
                            sexValue = memInfo.MemSex == "" ? 2 : int.Parse(memInfo.MemSex);
                            ageValue = HelperCommon.GetAge(memInfo.MemBirth, 1);
                        }
                    }
                }
            }
        }

        // Status is checked after the seat lookup, and only 0 may be paid. Status 2 and any other
        // nonzero value each get their own message, both with ResCode 1.
        if (orderInfo.Status != 0)//0대기(판매전), 1판매완료, 2취소
        {
            if (orderInfo.Status == 2)
            {
                resultData.ResMsg = "이미 취소 되었습니다.";
            }
            else
            {
                resultData.ResMsg = "이미 판매 되었습니다.";
            }

            resultData.ResCode = 1;
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        try
        {
            PaymentMember paymentData = new PaymentMember();
            paymentData.ShopNo = shopNo;
            paymentData.PcNo = pcNo;
            paymentData.VisitKey = visitKey;
            paymentData.TicketKey = ticketKey;
            paymentData.MemNo = memNo;
            paymentData.MemName = memName;
            paymentData.GradeNo = gradeNo;
            paymentData.GradeName = gradeName;
            paymentData.MemSex = sexValue;
            paymentData.MemAge = ageValue;
            paymentData.Oid = reqOID;
            paymentData.PaymentType = reqPaymentType;
            paymentData.KioskNo = 0;
            paymentData.KioskTid = "";
            paymentData.ShopName = commonService.GetShopName(shopNo);
            paymentData.RegDate = regDate;
            paymentData.RegAdmin = reqAdminName;
            paymentData.CounterNo = reqCounterNo;
            paymentData.CounterIp = reqCounterIP;

            // The transaction id defaults to the approval date followed by the approval number, as
            // sent by the counter. For payment type 0 and for Coupon, which includes remapped type
            // 3, the first 18 characters of the OID are used instead. An OID shorter than 18
            // characters makes Substring throw, which ends in the catch with ResCode 800.
            string tid = reqConfirmDate + reqConfirmNum;
            if (reqPaymentType == 0 || reqPaymentType == (int)PaymentMethod.Coupon)
            {
                tid = paymentData.Oid.Substring(0, 18);
            }

            // The whole order total goes in as a single undiscounted line. Amount and TotalAmount
            // hold the same value, and the only detail row carries it too.
            Payment payment = new Payment();
            payment.Cate = (int)PayCateEnum.CounterPay;
            payment.GoodsName = goodsName;
            payment.TotalAmount = totalPayMoney;
            payment.Amount = totalPayMoney;
            payment.DiscountAmount = 0;
            payment.Status = (int)PayStatusEnum.MoneyPay;
            payment.Detail = detailName;
            List<PaymentDetail> detailList = new List<PaymentDetail>();
            PaymentDetail detailData = new PaymentDetail();
            detailData.Tid = tid; /* 카드긁었을때 승인일자 + 승인번호 */
            detailData.Amount = totalPayMoney;
            detailData.Status = (int)PayStatusEnum.MoneyPay;
            detailData.ApplNo = reqConfirmNum;
            detailData.ApplDate = reqConfirmDate;
            detailData.TaxAmount = reqTaxAmount;
            detailData.Installment = reqInstallment;
            detailData.CardCorp = reqCardCorp;
            detailData.CardNo = reqCardNo;
            detailData.ApplStoreNo = reqApplStoreNo;
            detailData.PaymentType = reqPaymentType;
            detailList.Add(detailData);

            // The payment row is written first. A false return stops here with ResCode 1, before
            // the order is applied.
            if (!SetPaymentInsert(paymentData, payment, detailList))
            {
                resultData.ResCode = 1;
                resultData.ResMsg = "결제에 실패 했습니다.(1)";
                resultParam.AddProperty("ResponseData", resultData);
                return resultParam;
            }

            // ClientGoodsPayment runs only after the insert succeeded and assigns resultSystemLog.
            // On false the response gets ResCode 800, and this method leaves the payment row
            // already written in place.
            if (ClientGoodsPayment(paymentData, totalPayMoney, orderInfo.OrderRequest, isGoodsSelfManage, out resultSystemLog))
            {
                MainService mainService = new MainService();
                List<ResultNotify> resultNoti = new List<ResultNotify>();

                // Sales totals and use-money notifications apply only to grades above 1.
                if (paymentData.GradeNo > 1)
                {
                    // This is read before SetMemberGoodsMoney adds the sale, so the notification
                    // check gets both sides of the change. With a stored 50000 and an 8000
                    // payment, it receives 58000 as the new total and 50000 as the old one.
                    long useMoney = commonService.GetMemberTotUseMoney(shopNo, memNo);

                    //매출집계
                    commonService.SetMemberGoodsMoney(paymentData.ShopNo, paymentData.MemNo, totalPayMoney);
                    //회원 사용금액 알림
                    resultNoti = commonService.CheckTableNotifyOnUseMoney(shopNo, pcNo, (useMoney + totalPayMoney), useMoney);
                }

                // For non-members resultNoti stays an empty list, so NotifyList is present on
                // every success.
                resultData.ResCode = 0;
                resultData.ResMsg = "성공";
                resultData.PcNo = paymentData.PcNo;
                resultParam.AddProperty("ResponseData", resultData);

                resultParam.AddProperty("SystemLog", resultSystemLog);
                resultParam.AddProperty("SafeMoeny", mainService.GetSafeMoeny(shopNo));
                resultParam.AddProperty("NotifyList", resultNoti);

                // A line qualifies only when its event number, group and count are all positive
                // and JallaFenAble is 1. Any exception here is swallowed, which leaves out
                // EventProductList but keeps the success response built above.
                try
                {
                    List<ResultJallaFenEventProduct> eventProductList = GetGoodsOrderDetail(paymentData.ShopNo, paymentData.Oid)
                      .Where(x => x.JallaFenEventNo > 0 && x.JallaFenGroup > 0 && x.JallaFenCount > 0 && x.JallaFenAble == 1).Select(x => new ResultJallaFenEventProduct()
                      {
                          JallaFenEventNo = x.JallaFenEventNo,
                          JallaFenGroup = x.JallaFenGroup,
                          JallaFenCount = x.JallaFenCount,
                          GoodsCount = x.GoodsCount
                      }).ToList();

                    resultParam.AddProperty("EventProductList", eventProductList);
                }
                catch { }

                mainService = null; resultNoti = null;

                return resultParam;
            }
            else
            {
                HelperLogger.Log(LogLevel.ERROR, string.Format("CounterGoodsOrderPayment Sale Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, reqOID));
                resultData.ResCode = 800;
                resultData.ResMsg = "결제 실패 하였습니다.(2)";
                resultParam.AddProperty("ResponseData", resultData);
                return resultParam;
            }
        }
        catch (Exception ex)
        {
            // Any exception inside the try, including from the inserts, reports ResCode 800 with
            // the generic failure message.
            HelperLogger.Log(LogLevel.ERROR, string.Format("CounterGoodsOrderPayment Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, reqOID), "", ex);
            resultData.ResCode = 800;
            resultData.ResMsg = "결제 실패 하였습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }
    }

    /// <summary>
    /// Rebuilds a cancelled order as a new unpaid counter order for the same guest. Refusals run in
    /// a fixed order and return early: visit key presence (700), order type, seat number, a seated
    /// member, cancelled status, guest identity, unattended mode, remaining seat time, then
    /// per-item sale time and stock. The try block creates the order only after all of them pass.
    /// </summary>
    public ResultParameter CounterGoodsReOrder(int shopNo, ReceiveCounterGoodsReOrder receiveData)
    {
        ResultParameter resultParam = new ResultParameter();
        ResultCounterOrder resultData = new ResultCounterOrder();
        List<ResultSystemLog> resultSystemLog = new List<ResultSystemLog>();

        CommonService commonService = new CommonService();
        SystemLogService systemLogService = new SystemLogService();

        string reqRegAdmin = receiveData.RegAdmin.Trim();
        int reqCounterNo = receiveData.CounterNo;
        string reqOid = receiveData.Oid.Trim();

        int pcNo = 0;
        string visitKey = "";
        int memNo = 0;
        int gradeNo = 0;

        string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        // All out values of this lookup are discarded. Seat-side data (ticket key, names, sex,
        // age) is taken from pcInfo instead.
        GoodsOrder orderInfo = GetGoodsOrderInfo(shopNo, reqOid, out _, out _, out _, out _);
        string goodsName = GetGoodsOrderTitle(shopNo, reqOid, out string detailName);

        bool isGoodsSelfManage = commonService.IsGoodsSelfManage(shopNo, out _, out _);

        GoodsOrderDefault orderDefaultInfo = commonService.GetConfigGoodsOrder(shopNo);

        PcUseInfoService pcDao = new PcUseInfoService();
        PcInfoDetail pcInfo = new PcInfoDetail();
        List<PaidGameUseInfo> payGameUseStateList = new List<PaidGameUseInfo>();
        
        pcNo = orderInfo.PcNo2;
        visitKey = orderInfo.VisitKey;
        memNo = orderInfo.MemNo;
        gradeNo = orderInfo.GradeNo;

        // pcInfo stays a blank PcInfoDetail when the order has no seat. That case returns at the
        // pcNo check, before pcInfo.MemNo is read.
        if (pcNo > 0)//선불
        {
            pcInfo = pcDao.GetPcUseInfo(shopNo, pcNo);
        }

        if (visitKey == "")
        {
            resultData.ResCode = 700;
            resultData.ResMsg = "해당 주문건을 찾을 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        if (orderInfo.OrderType == (int)GoodsOrderTypeEnum.방송)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "선불기기에서 취소된 내역은\n재주문할 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        if (pcNo == 0)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "재주문할 수 없습니다.(1)";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        if (pcInfo.MemNo == 0)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "손님이 이용중이지 않아 재주문할 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        if (orderInfo.Status != (int)GoodsOrderStatus.SaleCancel)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "재주문할 수 없습니다.(3)";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        bool isEqualInfo = false;
        // Grade 1 orders need member number, grade and visit key to match the seat exactly. For
        // other grades the seat only needs some grade above 1, so a member whose grade changed
        // during the visit still matches. Member number and visit key must be equal in both cases.
        if (gradeNo == 1)
        {
            if (memNo == pcInfo.MemNo && gradeNo == pcInfo.GradeNo && visitKey == pcInfo.VisitKey)
                isEqualInfo = true;
        }
        else
        {
            if (memNo == pcInfo.MemNo && pcInfo.GradeNo > 1 && visitKey == pcInfo.VisitKey)
                isEqualInfo = true;
        }

        if (!isEqualInfo)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "주문 정보가 변경 되었습니다. 재주문할 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }
        
        if (isGoodsSelfManage)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "무인시간에는 재주문할 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        //선불종료시간 주문차단 시간 체크
        payGameUseStateList = pcDao.GetPaidGameUseList(shopNo, pcNo);
        // pcInfo and the paid-game list are passed to the remaining-time calculation before
        // RemainTime is read in the next check. The end time and day-use outputs are not used
        // here.
        pcDao.GetPcUseInfoRemainTime(shopNo, pcNo, pcInfo, payGameUseStateList, DateTime.Now, out DateTime endDateTime, out DayUseTime dayUseData);

        // The reorder is blocked when the seat's PayType is not 7, order time limits are enabled
        // and RemainTime is under OrderBlockTime. For example, with OrderBlockTime 10, a
        // RemainTime of 5 is refused and 10 is allowed.
        if (pcInfo.PayType != 7 && orderDefaultInfo.UseOrderTime == (int)UseType.Use && pcInfo.RemainTime < orderDefaultInfo.OrderBlockTime)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "선불종료 " + orderDefaultInfo.OrderBlockTime + "분 전 주문불가 설정되어 있어 재주문할 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        // Each original line is checked in order, stopping at the first one outside its sale time
        // or marked sold out. goodsNameValue then names that line for the message. Sold-out status
        // is read only after that line passed the sale-time check. An empty detail list passes
        // both checks.
        bool isCheckGoodsSoldTime = true;
        int isSoldOutValue = 0;
        string goodsNameValue = "";
        List<GoodsOrderDetail> orderDetailList = GetGoodsOrderDetail(shopNo, reqOid);
        foreach (GoodsOrderDetail optData in orderDetailList)
        {
            int goodsNoValue = optData.GoodsNo;
            int goodsCountValue = optData.GoodsCount;
            goodsNameValue = optData.GoodsName;

            isCheckGoodsSoldTime = GetSalesGoodsCheck(shopNo, goodsNoValue, goodsCountValue, optData.OptionParentGoodsNo, false, out Goods goodsInfo);
            if (!isCheckGoodsSoldTime)
            {
                break;
            }
            if (goodsInfo.IsSoldOut == 1)
            {
                isSoldOutValue = goodsInfo.IsSoldOut;
                break;
            }
        }

        if (!isCheckGoodsSoldTime)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "[" + goodsNameValue + "]의 판매시간대가 아니여서 재주문할 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        if (isSoldOutValue == 1)
        {
            resultData.ResCode = 1;
            resultData.ResMsg = "[" + goodsNameValue + "]의 재고가 부족하여 재주문할 수 없습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }

        try
        {
            // The new order is inserted under the OID returned for this seat and visit, not under
            // reqOid. The response returns this value.
            string convertOid = commonService.GetPaymentOid(shopNo, pcNo, visitKey);

            PaymentMember paymentData = new PaymentMember();
            paymentData.ShopNo = shopNo;
            paymentData.PcNo = pcNo;
            paymentData.VisitKey = visitKey;
            paymentData.TicketKey = pcInfo.TicketKey;
            paymentData.MemNo = memNo;
            paymentData.MemName = pcInfo.MemName;
            paymentData.GradeNo = gradeNo;
            paymentData.GradeName = pcInfo.GradeName;
            paymentData.MemSex = pcInfo.Sex;
            paymentData.MemAge = pcInfo.Age;
            paymentData.Oid = convertOid;
            // The new order is registered as cash at the counter with no IP, whatever the original
            // payment method was.
            paymentData.PaymentType = (int)PaymentMethod.Cash;//현금
            paymentData.KioskNo = 0;
            paymentData.KioskTid = "";
            paymentData.ShopName = commonService.GetShopName(shopNo);
            paymentData.RegDate = regDate;
            paymentData.RegAdmin = reqRegAdmin;
            paymentData.CounterNo = reqCounterNo;
            paymentData.CounterIp = "";

            GoodsOrder goodsOrderData = new GoodsOrder();
            goodsOrderData.Status = (int)GoodsOrderStatus.BeforeSale;
            goodsOrderData.CookState = 0;
            goodsOrderData.OrderType = (int)GoodsOrderType.Counter;
            goodsOrderData.OrderRequest = orderInfo.OrderRequest;
            // A cash original keeps its own MoneyToPay. For any other method the full TotalAmount
            // becomes the amount to collect.
            goodsOrderData.MoneyToPay = (orderInfo.PaymentType == (int)PaymentMethod.Cash) ? orderInfo.MoneyToPay : orderInfo.TotalAmount;
            goodsOrderData.TotalAmount = orderInfo.TotalAmount;
            goodsOrderData.TicketPayMoney = 0;
            goodsOrderData.TicketPayTime = 0;

            List<GoodsOrderDetail> orderGoodsList = new List<GoodsOrderDetail>();
            int orderSeq = 0;
            // Lines are renumbered from 1 in their original order and copy only goods number,
            // name, price, count and option parent. JallaFenEventNo is reset to 0, so no event
            // link carries over.
            foreach (GoodsOrderDetail orderInfoData in orderDetailList)
            {
                orderSeq++;

                GoodsOrderDetail goodsData = new GoodsOrderDetail();
                goodsData.OrderIdx = orderSeq;
                goodsData.GoodsNo = orderInfoData.GoodsNo;           
                goodsData.GoodsName = orderInfoData.GoodsName;
                goodsData.GoodsMoney = orderInfoData.GoodsMoney;
                goodsData.GoodsCount = orderInfoData.GoodsCount;
                goodsData.OptionParentGoodsNo = orderInfoData.OptionParentGoodsNo;
                goodsData.JallaFenEventNo = 0;//초기화 0  
                orderGoodsList.Add(goodsData);
            }

            // Display counts and system logs are updated only after the order insert returns true,
            // in one pass over the original lines.
            if (SetGoodsOrderInsert(paymentData, goodsOrderData, orderGoodsList))
            {                
                foreach (GoodsOrderDetail detailInfo in orderDetailList)
                {
                    int refillGoodsNo = detailInfo.GoodsNo;

                    Goods currentGoodsInfo = GetGoodsInfo(paymentData.ShopNo, refillGoodsNo);
                    // GoodsType 3 is handled as a set. Each component's display count changes by
                    // its per-set count times the ordered count; a component listed with 2 in a
                    // set ordered 3 times changes by 6. Other goods change by the ordered count
                    // directly.
                    if (currentGoodsInfo.GoodsType == 3)
                    {
                        List<Goods> setGoodsList = GetGoodsSetProductList(paymentData.ShopNo, refillGoodsNo);

                        foreach (Goods setDetailGoodsInfo in setGoodsList)
                        {
                            SetGoodsDisplayCountUpdate(paymentData.ShopNo, setDetailGoodsInfo.GoodsNo, setDetailGoodsInfo.GoodsCount * detailInfo.GoodsCount, isCancel:false);
                        }
                    }
                    else
                    {
                        SetGoodsDisplayCountUpdate(paymentData.ShopNo, refillGoodsNo, detailInfo.GoodsCount, isCancel: false);
                    }

                    // One system log entry is written per line, with the payment type as number
                    // text. The entries go back to the caller under SystemLog.
                    ResultSystemLog addSystemLogList = systemLogService.SetSystemLog
                        (
                            paymentData.ShopNo,
                            paymentData.PcNo,
                            SystemLogCateEnum.상품구매_즉시와준비,
                            string.Format("상품주문: [{0}] {1}개", detailInfo.GoodsName, detailInfo.GoodsCount),
                            paymentData.MemNo,
                            paymentData.MemName,
                            paymentData.GradeNo,
                            paymentData.VisitKey,
                            paymentData.TicketKey,
                            paymentData.PaymentType.ToString(),
                            paymentData.RegAdmin);

                    resultSystemLog.Add(addSystemLogList);
                }

                resultData.ResCode = 0;
                resultData.ResMsg = "재주문에 성공 했습니다.";
                resultData.OID = convertOid;
                resultParam.AddProperty("ResponseData", resultData);

                resultParam.AddProperty("SystemLog", resultSystemLog);

                // A single notification for the seat, sent to all positions, carries the
                // TableRefillNoti code as its message text.
                List<ResultNotify> resultNoti = new List<ResultNotify>();                
                resultNoti.Add(new ResultNotify()
                {
                    PcNo = pcNo,
                    PositionType = (int)TableNoticePosType.All,
                    NotiType = 1,
                    NotiMsg = ((int)TableNotiTypeEnum.TableRefillNoti).ToString()
                });

                resultParam.AddProperty("NotifyList", resultNoti);

                return resultParam;
            }
            else
            {
                // An insert that returns false gets ResCode 1, while an exception gets 800 below.
                HelperLogger.Log(LogLevel.ERROR, string.Format("CounterGoodsReOrder Fail ShopNo={0}, pcNo={1}, OID={2}, 상품재주문실패", paymentData.ShopNo, paymentData.PcNo, paymentData.Oid));
                resultData.ResCode = 1;
                resultData.ResMsg = "재주문 실패 하였습니다.";
                resultParam.AddProperty("ResponseData", resultData);
                return resultParam;
            }
        }
        catch (Exception ex)
        {
            HelperLogger.Log(LogLevel.ERROR, string.Format("CounterGoodsReOrder Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, reqOid), "", ex);
            resultData.ResCode = 800;
            resultData.ResMsg = "재주문 실패 하였습니다.";
            resultParam.AddProperty("ResponseData", resultData);
            return resultParam;
        }
    }  
    
}
}
