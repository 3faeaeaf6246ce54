/*
 * Takes an on-site order placed from a client PC, checks it against the PC's current session, the
 * shop's order settings and each ordered item, and then records the sale inside one transaction
 * scope. ClientPaymentOnSite returns early with a ResponseData result code at the first failed
 * check. Only after every check passes does it open the scope, create the order id and the
 * PaymentMember shared by later steps, and, for Ticket payments, pay with usage minutes before
 * handing the goods to ClientGoodsSale. The scope is completed only on that success path.
 * ClientTicketSale records a ticket sale for a given PaymentMember: the ticket row, report and
 * system logs, member totals, the goods bundled with the ticket along with their stock updates,
 * and wait-member rows. It spends the wallet amounts it receives on the ticket first and then on
 * each goods line in order.
 */
using Dapper;
using MySqlX.XDevAPI.Common;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Diagnostics.Eventing.Reader;
using System.Linq;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// 결제
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter ClientPaymentOnSite(int shopNo, ReceiveClientOnSitePayment receiveData)
        {
            // Every outcome, success or failure, is returned through result: a
            // ResultClientGoodsSale under "ResponseData" with Result 0 on success or 1, 39, 797 or
            // 800 with a message otherwise, plus "SystemLog", "PcUseInfo", "NotifyList" and
            // "EventProductList" entries that only some paths below add.
            ResultParameter result = new ResultParameter();
            ResultClientGoodsSale resultClientGoodsSale = new ResultClientGoodsSale();
            // Filled only on the rest-time path, or replaced by the out list of ClientGoodsSale;
            // it is returned under "SystemLog" only on those two paths.
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();
            CommonService commonService = new CommonService();
            PcUseInfoService pcUseInfoService = new PcUseInfoService();

            #region 입력 변수
            int pcNo = receiveData.PcNo;
            int memNo = receiveData.MemberNumber;
            int memGrade = receiveData.MemberGrade;
            int paymentType = receiveData.PaymentMethod;
            int paymentAmount = receiveData.PaymentAmount;
            int tenderedAmount = receiveData.TenderedAmount;
            // Requirements must not be null, because Trim runs before the try block and a null
            // here would throw out of the method instead of producing a ResponseData result.
            string requirements = receiveData.Requirements.Trim();
            #endregion 입력 변수

            #region 사용자 정보
            // These identity values are replaced from the PC's stored session once the member
            // check passes, so everything from the rest-time log onward uses the stored identity
            // rather than the request's.
            string openUid = "";
            string openTicketID = "";
            string memName = "손님(" + memNo.ToString() + ")";
            string gradeName = "비회원";
            int memSex = 2;
            int memAge = 0;
            #endregion 사용자 정보

            #region 판매시간 체크
            bool checkGoodsSale;
            string goodsSaleTimeH = "";
            string goodsSaleTimeM = "";
            #endregion 판매시간 체크

            #region 잔여시간 체크
            int remainMinutes;
            DateTime dt;
            DayUseTime dayUseTime;
            #endregion 잔여시간 체크

            // Oid stays empty until it is generated inside the transaction, so an error log
            // written before that shows an empty OID.
            string Oid = "";
            // curTimeString becomes RegDate on the payment member and on the status update, while
            // the remaining-time lookups read DateTime.Now separately.
            DateTime curTime = DateTime.Now;
            string curTimeString = curTime.ToString("yyyy-MM-dd HH:mm:ss");
            // Looked up before validation because it is written as the registering admin on the
            // payment and on every system log this call produces.
            string mainCounterAccessAdmin = commonService.GetMainCounterAccessAdmin(shopNo); // 메인카운터 관리자

            #region 파라메타 체크
            // Parameter failures share Result 797 and differ only in the numbered suffix of the
            // message: (1) for the PC number and (2) for an empty goods list, so the per-item
            // checks below always see at least one item.
            if (pcNo <= (int)CommonValue.COUNT_ZERO)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "결제에 실패 했습니다.(1)";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            if (receiveData.GoodsList.Count == 0)
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "결제에 실패 했습니다.(2)";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            #endregion 파라메타 체크

            commonService.GetConfigPayment(shopNo);
            // PcInfoState gives the PC's use state, configGoodsOrder supplies every order limit
            // checked below, and pcInfoDetail is the session record that the member check compares
            // against.
            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, pcNo);
            GoodsOrderDefault configGoodsOrder = commonService.GetConfigGoodsOrder(shopNo);
            PcInfoDetail pcInfoDetail = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
            List<PaidGameUseInfo> paidGameUseInfoList = receiveData.PaidGameUseList;

            #region 4클메인 동일계정 사용여부 판단
            // IsUsePc reports the PC on which this member number and grade are already in use. A
            // positive result naming a different PC rejects the order with (3), while zero or the
            // same PC lets it continue.
            int usePcNo = commonService.IsUsePc(shopNo, memNo, memGrade);
            if (usePcNo > 0 && pcNo != usePcNo) // 동일한 계정으로 이미 사용 중이면서 PCNO이 다른 경우에는 결제하지 못하도록 함
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "결제에 실패 했습니다.(3)";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            #endregion 4클메인 동일계정 사용여부 판단

            #region 포탈이용자, 회원 정보 확인
            bool chk;

            // Only a PC in the PCUSING state can order, and any other state returns 797 (4).
            // Inside this branch a missing session record leaves chk false and yields Result 39.
            if (pcInfoState.UseState == PcUseState.PCUSING) // 사용중 - 포탈이용자, 회원
            {
                
                chk = false;
                // For the SALE_TARGET_GRADE_NO grade, both the member number and the grade must
                // equal the session's. For any other grade the member number must match and the
                // session's grade must be above SALE_TARGET_GRADE_NO, so a request cannot claim a
                // member grade on a session stored under the SALE_TARGET_GRADE_NO grade.
                if (pcInfoDetail == null)
                {
                    chk = false;
                }
                else if (memGrade == (int)CommonValue.SALE_TARGET_GRADE_NO)
                {
                    if (memNo == pcInfoDetail.MemNo && memGrade == pcInfoDetail.GradeNo)
                    {
                        chk = true;
                    }
                }
                else
                {
                    if (memNo == pcInfoDetail.MemNo && pcInfoDetail.GradeNo > (int)CommonValue.SALE_TARGET_GRADE_NO)
                    {
                        chk = true;
                    }
                }

                if (!chk)
                {
                    resultClientGoodsSale.Result = 39;
                    resultClientGoodsSale.Message = "사용자 정보가 맞지 않습니다.";
                    result.AddProperty("ResponseData", resultClientGoodsSale);
                    return result;
                }

                // Past this point pcInfoDetail is known to be non-null, which the remaining-time,
                // order-time and ticket steps rely on. Copying the session keys here also fills
                // openUid, which is used for the waiting count and the order id.
                openUid = pcInfoDetail.VisitKey;
                openTicketID = pcInfoDetail.TicketKey;
                memNo = pcInfoDetail.MemNo;
                memName = pcInfoDetail.MemName;
                memGrade = pcInfoDetail.GradeNo;
                gradeName = pcInfoDetail.GradeName;
                memSex = pcInfoDetail.Sex;
                memAge = pcInfoDetail.Age;
            }
            else
            {
                resultClientGoodsSale.Result = 797;
                resultClientGoodsSale.Message = "결제에 실패 했습니다.(4)";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            #endregion 포탈이용자, 회원 정보 확인

            #region 판매시간 체크
            // IsGoodsSelfManage reports whether the shop is in its unattended period and outputs
            // the two bounds shown in the messages. The flag is also passed on to ClientGoodsSale.
            checkGoodsSale = commonService.IsGoodsSelfManage(shopNo, out goodsSaleTimeH, out goodsSaleTimeM);
            #endregion 판매시간 체크

            #region Check Remain Minute
            // remainMinutes is consumed only by the ticket branch, where it feeds the
            // available-time and ticket-pay calculations.
            remainMinutes = pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, pcInfoDetail, paidGameUseInfoList, DateTime.Now, out dt, out dayUseTime);
            #endregion Check Remain Minute

            #region 주문 대기건수 체크
            // The comparison is greater-or-equal, so with AddOrderCount 3 a PC that already has 3
            // waiting orders is refused, while one with 2 may order once more.
            if (commonService.GetGoodsSaleWaitingCount(shopNo, pcNo, openUid) >= configGoodsOrder.AddOrderCount)
            {
                resultClientGoodsSale.Result = 1;
                resultClientGoodsSale.Message = "추가주문 개수가 초과 되었습니다.";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            #endregion 주문 대기건수 체크

            #region 휴게시간 체크
            string restBeginTime;
            string restEndTime;
            // During the rest period the order is refused after a RESTTIME_ORDER_BLOCK system log
            // is written. That log is returned under "SystemLog" so the caller receives it even
            // though nothing was sold.
            if (commonService.IsGoodsRestTime(shopNo, out restBeginTime, out restEndTime))
            {
                SystemLogService systemLogService = new SystemLogService();
                ResultSystemLog chkReust = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RESTTIME_ORDER_BLOCK, "휴게시간 적용으로 " + pcNo.ToString() + "번PC의 상품주문 차단", memNo, memName, memGrade, openUid, openTicketID, paymentType.ToString(), mainCounterAccessAdmin);
                systemLogList.Add(chkReust);

                resultClientGoodsSale.Result = 1;
                resultClientGoodsSale.Message = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                result.AddProperty("SystemLog", systemLogList);
                return result;
            }
            #endregion 휴게시간 체크

            #region 상품 판매시간 체크
            string checkTime;
            // In the unattended period every payment type except Ticket is refused here. As a
            // result, checkGoodsSale can be true past this point only for a Ticket payment.
            if (checkGoodsSale == true && paymentType != (int)PaymentMethod.Ticket)// 정액권구매는 체크 안함
            {
                checkTime = "[" + goodsSaleTimeH + " ~ " + goodsSaleTimeM + "]";
                checkTime += "까지 무인시간으로, \r\n현금 또는 신용카드 결제가 불가합니다. \r\n다시 시도해 주세요.";
                resultClientGoodsSale.Result = 1;
                resultClientGoodsSale.Message = checkTime;
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            #endregion 상품 판매시간 체크

            #region 최소주문 금액 체크
            // Applied only when the minimum is enabled. With OrderMinMoney 5000, an amount of 4500
            // is refused, and the message shows the minimum through AddComma.
            if (configGoodsOrder.UseOrderMinMoney == (int)CommonValue.USE_TRUE && paymentAmount < configGoodsOrder.OrderMinMoney)
            {
                resultClientGoodsSale.Result = 1;
                resultClientGoodsSale.Message = "최소주문 금액은 " + configGoodsOrder.OrderMinMoney.AddComma() + "원 입니다.\n금액 확인 후 다시 시도해 주세요.";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            #endregion 최소주문 금액 체크

            #region 주문 잔여시간 체크
            // When the order-time limit is enabled, the session's stored RemainTime is compared
            // against OrderBlockTime; remainMinutes is not used here. Sessions whose PayType is 7
            // are not checked.
            if (pcInfoDetail.PayType != 7 && configGoodsOrder.UseOrderTime == (int)CommonValue.USE_TRUE && pcInfoDetail.RemainTime < configGoodsOrder.OrderBlockTime)
            {
                resultClientGoodsSale.Result = 1;
                resultClientGoodsSale.Message = "요금제 " + configGoodsOrder.OrderBlockTime + "분 미만으로 요금제, 먹거리를 구매 할 수 없습니다. 카운터 또는 키오스크에서 요금제 구매 후 다시 시도해 주세요.";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            #endregion 주문 잔여시간 체크

            #region 상품판매시간, 재고 체크
            // Scans items in request order and stops at the first item or option that is outside
            // its sale time or sold out. soldOutGoodsName is set before each check, so after a
            // break it names the failing item, whichever kind of failure stopped the scan.
            bool chkSaleGoods = true;
            int chkIsSoldOut = 0;
            string soldOutGoodsName = "";
            foreach (ReceiveClientPaymenGoodsList goods in receiveData.GoodsList)
            {
                int goodsNo = goods.GoodsNo;
                int goodsCount = goods.GoodsCount;
                Goods goodsinfo;

                soldOutGoodsName = GetGoodsName(shopNo, goodsNo);

                // Top-level items are checked with parent number 0. goodsinfo is read for
                // IsSoldOut only after the sale-time check has passed, since the loop breaks first
                // otherwise.
                chkSaleGoods = GetSalesGoodsCheck(shopNo, goodsNo, goodsCount, 0, false, out goodsinfo);
                if (!chkSaleGoods) break;

                if (goodsinfo.IsSoldOut == 1)
                {
                    chkIsSoldOut = goodsinfo.IsSoldOut;
                    break;
                }

                bool chkSaleOptionGoods = true;
                int chkIsSoldOutOption = 0;
                string soldOutOptionGoodsName = "";
                // Options are checked with their parent's goods number under the same
                // stop-at-first-failure rule, and a failing option's name replaces the item name
                // in the message.
                foreach (ReceiveClientPaymenGoodsOptionList optionGoods in goods.OptionGoodsList)
                {
                    soldOutOptionGoodsName = GetGoodsName(shopNo, optionGoods.GoodsNo);

                    Goods optionInfo;
                    chkSaleOptionGoods = GetSalesGoodsCheck(shopNo, optionGoods.GoodsNo, optionGoods.GoodsCount, goodsNo, false, out optionInfo);
                    if (!chkSaleOptionGoods) break; // 판매시간대가 아닌 경우에는 더 이상 체크할 필요없음

                    if (optionInfo.IsSoldOut == 1)
                    {
                        chkIsSoldOutOption = optionInfo.IsSoldOut;
                        break;
                    }
                }

                // An option failure is copied into the item-level flags and ends the outer loop,
                // so one bad option rejects the whole order.
                if (!chkSaleOptionGoods)
                {
                    chkSaleGoods = chkSaleOptionGoods;
                    soldOutGoodsName = soldOutOptionGoodsName;
                    break;
                }
                if (chkIsSoldOutOption == 1)
                {
                    chkIsSoldOut = chkIsSoldOutOption;
                    soldOutGoodsName = soldOutOptionGoodsName;
                    break;
                }
            }

            // A sale-time failure is reported before a sold-out one. Because the unattended period
            // has already refused non-Ticket payments, the unattended wording can reach only
            // Ticket orders; otherwise the message names the failing product.
            if (!chkSaleGoods) // 판매시간대가 아닌 경우
            {
                if (checkGoodsSale)
                {
                    checkTime = "[" + goodsSaleTimeH + " ~ " + goodsSaleTimeM + "]";
                    checkTime += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                }
                else
                {
                    checkTime = "[" + soldOutGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                }

                resultClientGoodsSale.Result = 1;
                resultClientGoodsSale.Message = checkTime;
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
            else
            {
                if (chkIsSoldOut == 1)
                {
                    resultClientGoodsSale.Result = 1;
                    resultClientGoodsSale.Message = "[" + soldOutGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                    result.AddProperty("ResponseData", resultClientGoodsSale);
                    return result;
                }
            }
            #endregion 상품판매시간, 재고 체크

            #region 원격카드 1 -> 3
            // For credit-card payments the method is rewritten to 3 when three settings are all
            // on: remote card, either the card reader or the order option, and conversion.
            // PaymentMember and ClientGoodsSale then see the rewritten value.
            if (paymentType == (int)PaymentMethod.CreditCard && configGoodsOrder.UseRemoteCard == (int)CommonValue.USE_TRUE)
            {
                if (configGoodsOrder.UseRemoteCardReader == (int)CommonValue.USE_TRUE || configGoodsOrder.UseRemoteCardAlvafenOrder == (int)CommonValue.USE_TRUE)
                {
                    if (configGoodsOrder.UseRemoteCardConvert == (int)CommonValue.USE_TRUE)
                    {
                        paymentType = 3; // 피카원격결제로 번경
                    }
                }
            }
            #endregion 원격카드 1 -> 3

            // Everything from here runs inside one TransactionScope. Any return before
            // scope.Complete() disposes the scope without completing it, so the work done inside
            // it is not committed, and exceptions fall to the catch below with Result 800.
            try
            {
                using TransactionScope scope = DbConnection.BeginTransaction();
                // The order id is generated inside the scope. It is then used for the payment, the
                // ticket detail Tid, the status update and, on failure, the order delete.
                Oid = commonService.GetPaymentOid(shopNo, pcNo, openUid); // 주문번호 생성

                string shopName = commonService.GetShopName(shopNo);
                string goodsName = "";
                string goodsSaleInfo = "";
                // cate is the Payment category, written only on the ticket branch's payment
                // record.
                int cate = 2;
                int k = 0;

                // Builds the order title from the first item and a detail string from every item.
                // For items A×2, B×1 and C×3, goodsName becomes "A 외 2건" and goodsSaleInfo becomes
                // "A(2), B(1), C(3)".
                foreach (ReceiveClientPaymenGoodsList goods in receiveData.GoodsList)
                {
                    k++;
                    string goodsname1 = GetGoodsName(shopNo, goods.GoodsNo);

                    if (k == 1)
                    {
                        goodsName = goodsname1;
                    }

                    goodsSaleInfo = goodsSaleInfo + (goodsSaleInfo.Length > 0 ? ", " : "") + goodsname1 + "(" + goods.GoodsCount.ToString() + ")";
                }

                if (receiveData.GoodsList.Count > 1)
                {
                    goodsName = goodsName + " " + "외" + " " + (receiveData.GoodsList.Count - 1).ToString() + "건";
                }

                // PaymentMember carries the session identity and the order id to every insert, log
                // and sale call below. The kiosk and counter fields hold defaults, and the main
                // counter admin is recorded as RegAdmin.
                PaymentMember paymentMember = new PaymentMember
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = openUid,
                    TicketKey = openTicketID,

                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = memGrade,
                    GradeName = gradeName,
                    MemSex = memSex,
                    MemAge = memAge,

                    Oid = Oid,
                    PaymentType = paymentType,
                    KioskNo = (int)CommonValue.DEFAULT_VALUE,
                    KioskTid = "",
                    ShopName = shopName,
                    RegDate = curTimeString,
                    RegAdmin = mainCounterAccessAdmin,
                    CounterNo = 0,
                    CounterIp = ""                    
                };

                #region 정액권 결제

                int availTime;
                int availableBaseTime;
                int availableOverTime;
                int availableTicketTimeTotal;
                int IsTime;
                // Ticket payments pay with usage time instead of money. The amount is converted to
                // minutes, checked against the available time, recorded as a payment and deducted
                // before the goods sale runs.
                if (paymentType == (int)PaymentMethod.Ticket)
                {
                    if (paymentAmount <= 0)
                    {
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = "결제에 실패 했습니다.\n재구매 시도 또는 다른 결제수단으로 구매해 주세요.(1)";
                        result.AddProperty("ResponseData", resultClientGoodsSale);
                        return result;
                    }

                    #region 잔여시간 & 최대 잔여시간 & 티켓 잔여시간 총합 구하기
                    // availTime is the number of minutes this session can spend on orders,
                    // computed from the session keys and remainMinutes. The base, over and ticket
                    // totals are also output, but only availTime is used here.
                    availTime = commonService.GetAvailOrderTime(shopNo, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey, remainMinutes, out availableBaseTime, out availableOverTime, out availableTicketTimeTotal);
                    #endregion 잔여시간 & 최대 잔여시간 & 티켓 잔여시간 총합 구하기

                    #region 필요시간 구하기
                    // IsTime is the number of minutes that paymentAmount costs, and it also
                    // replaces tenderedAmount for the later ClientGoodsSale call. With availTime
                    // 120, an IsTime of 90 passes, while 150, or any value of 0 or less, is
                    // refused.
                    IsTime = commonService.GetOrderTimeByAmount(shopNo, pcInfoDetail.VisitKey, paymentAmount);
                    tenderedAmount = IsTime;
                    if (IsTime <= 0 || availTime < IsTime)
                    {
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = "결제에 실패 했습니다.\n재구매 시도 또는 다른 결제수단으로 구매해 주세요.(1)";
                        result.AddProperty("ResponseData", resultClientGoodsSale);
                        return result;
                    }
                    #endregion 필요시간 구하기

                    List<PaymentDetail> paymentDetails = new List<PaymentDetail>();
                    PaymentDetail paymentDetail;
                    // The payment is inserted with Status NO_STATUS and is moved to USED only
                    // after the ticket time has been taken.
                    Payment payment = new Payment
                    {
                        Cate = cate,
                        GoodsName = goodsName,
                        TotalAmount = paymentAmount,
                        Amount = paymentAmount,
                        DiscountAmount = 0,
                        Status = (int)CommonValue.NO_STATUS,
                        Detail = goodsSaleInfo
                    };

                    // The Tid is the first 18 characters of the order id. An id shorter than that
                    // makes Substring throw, which the outer catch turns into Result 800.
                    paymentDetail = new PaymentDetail
                    {
                        Tid = paymentMember.Oid.Substring(0, 18),
                        Amount = paymentAmount,
                        Status = 0,
                        PaymentType = (int)PaymentMethod.Ticket,
                        TicketPayTime = IsTime
                    };
                    paymentDetails.Add(paymentDetail);

                    // An insert failure returns before any time is taken, and the uncompleted
                    // scope leaves what was written uncommitted.
                    if(SetPaymentInsert(paymentMember,payment,paymentDetails) == false)
                    {
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = "정액권 결제에 실패 했습니다.(1)";
                        result.AddProperty("ResponseData", resultClientGoodsSale);
                        return result;
                    }

                    // PaymentTicketPay takes IsTime minutes from the session's time. On success
                    // the payment is marked USED, and the minutes are added to GoodsDeductTime and
                    // written back as a string: 30 already deducted plus 90 stores "120".
                    if (PaymentTicketPay(paymentMember, pcInfoDetail, availTime, IsTime, remainMinutes, out int availableTicketTime) == true)
                    {
                        SetPaymentStatusUpdate(shopNo, paymentMember.Oid, paymentMember.MemNo, paymentMember.VisitKey, (int)CommonValue.USED, paymentMember.RegDate);

                        pcInfoDetail.GoodsDeductTime = pcInfoDetail.GoodsDeductTime + IsTime;
                        pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcInfoDetail.VisitKey, pcInfoDetail.MemNo, "GoodsDeductTime", pcInfoDetail.GoodsDeductTime.ToString());
                    }
                    else
                    {
                        resultClientGoodsSale.Result = 1;
                        resultClientGoodsSale.Message = "정액권 결제에 실패 했습니다.(2)";
                        result.AddProperty("ResponseData", resultClientGoodsSale);
                        return result;
                    }
                }
                #endregion 정액권 결제

                #region ClientGoodsSale ( 실제 결제 )
                // ClientGoodsSale records the order itself for every payment type. Its out list
                // replaces systemLogList and is returned under "SystemLog".
                if (ClientGoodsSale(paymentMember, receiveData.GoodsList, paymentAmount, tenderedAmount, requirements, checkGoodsSale, out systemLogList))
                {
                    resultClientGoodsSale.Result = 0;
                    resultClientGoodsSale.Message = "결제에 성공 했습니다.";
                    resultClientGoodsSale.Oid = Oid;
                    result.AddProperty("ResponseData", resultClientGoodsSale);
                    result.AddProperty("SystemLog", systemLogList);
                    
                    #region 잔여시간반영
                    // After a ticket payment the session record is read again, so the caller
                    // receives the time left after the deduction under "PcUseInfo".
                    if (paymentType == (int)PaymentMethod.Ticket)
                    {
                        PcInfoDetail pcInfoDetailNow = pcUseInfoService.GetPcUseInfo(shopNo, pcNo); // 잔여시간을 다시 카운터에 전송
                        DateTime CurDay;
                        DayUseTime CurDayUseTime;
                        int chkRemainMinutes = pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, pcInfoDetailNow, paidGameUseInfoList, DateTime.Now, out CurDay, out CurDayUseTime);
                        result.AddProperty("PcUseInfo", pcInfoDetailNow);
                    }
                    #endregion 잔여시간반영

                    if (systemLogList != null)
                    {
                        // If the sale produced a RESTTIME_START log, a close-and-logout notice for
                        // this PC is added under "NotifyList".
                        if (systemLogList.Any(s => (SystemLogCateEnum)s.LogCate == SystemLogCateEnum.RESTTIME_START))
                        {
                            List<ResultNotify> notifyList = new List<ResultNotify>();
                            notifyList.Add(new ResultNotify()
                            {
                                PcNo = pcNo,
                                PositionType = (int)CommonValue.POSITION_TYPE_PC,
                                NotiType = (int)CommonValue.NOTI_TYPE_CLOSE_LOGOUT,
                                NotiMsg = ((int)Notify.RESTTIME_LOGOUT).ToString()
                            });

                            List<ResultNotify> NotifyList = notifyList;
                            result.AddProperty("NotifyList", NotifyList);
                        }
                    }

                    // 피카플레이 이벤트 상품 리스트 추가
                    try
                    {
                        // Event products are collected only for Ticket payments, and only for
                        // items with a positive GoodsEventCode. The block is wrapped in an empty
                        // catch, so a failure here drops "EventProductList" but still lets the
                        // order commit.
                        if (paymentType == (int)PaymentMethod.Ticket)
                        {
                            List<ResultJallaFenEventProduct> eventProductList = new List<ResultJallaFenEventProduct>();
                            foreach (ReceiveClientPaymenGoodsList goods in receiveData.GoodsList)
                            {
                                int goodsEventCode = goods.GoodsEventCode;
                                if (goodsEventCode > 0)
                                {
                                    string goodsName1 = GetGoodsName(shopNo, goods.GoodsNo);
                                    eventProductList.Add(new ResultJallaFenEventProduct
                                    {
                                        ProductName = goodsName1,
                                        EventSeq = goodsEventCode.ToString()
                                    });
                                }
                            }

                            result.AddProperty("EventProductList", eventProductList);
                        }
                    }
                    catch { }

                    // This is the only place the scope is completed, and it happens after the
                    // response has been fully built.
                    scope.Complete();
                    return result;
                }
                else
                {
                    // When the goods sale fails, the order rows for this Oid are deleted, the
                    // failure is logged and Result 800 (6) is returned. The scope is left
                    // uncompleted.
                    SetGoodsOrderDelete(shopNo, Oid, memNo, openUid); // 결제취소 주문정보 삭제
                    HelperLogger.Log(LogLevel.ERROR, string.Format("ClientPaymentOnSite Sale Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, Oid));

                    resultClientGoodsSale.Result = 800;
                    resultClientGoodsSale.Message = "결제에 실패 했습니다.(6)";
                    result.AddProperty("ResponseData", resultClientGoodsSale);
                    return result;
                }
                #endregion ClientGoodsSale ( 실제 결제 )
            }
            catch (Exception ex)
            {
                // Any exception raised inside the scope ends here with Result 800. The logged OID
                // is empty if order id generation had not finished.
                HelperLogger.Log(LogLevel.ERROR, string.Format("ClientPaymentOnSite Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, Oid), "", ex);

                resultClientGoodsSale.Result = 800;
                resultClientGoodsSale.Message = "결제가 실패 했습니다.";
                result.AddProperty("ResponseData", resultClientGoodsSale);
                return result;
            }
        }

        /// <summary>
        /// Records the ticket in salesTicketInfo as sold to paymentMember. Returns true only when
        /// no step threw, and false after logging otherwise. systemLogList keeps every system log
        /// written, including those written before a failure. The two trailing amounts are wallet
        /// balances spent only when the payment method is RemoteCardReader.
        /// </summary>
        public bool ClientTicketSale(PaymentMember paymentMember, SalesTicket salesTicketInfo, int amount, int useStatus, bool IsGoodsSelfManage, out List<ResultSystemLog> systemLogList, int alvafenPayAmount = 0, int renlarenPayAmount = 0)
        {
            bool result = false;

            CommonService commonService = new CommonService();
            SalesTicketService salesTicketService = new SalesTicketService();
            SystemLogService systemLogService = new SystemLogService();
            systemLogList = new List<ResultSystemLog>();

            // These two running balances are shared by the ticket allocation and every goods line
            // below, so each amount is spent only once across the whole sale, not once per line.
            int povertyAlvafenPayAmount = alvafenPayAmount; // 피카포인트 할인받은 경우 피카결제금액 차감
            int povertyRenlarenPayAmount = renlarenPayAmount; // 네이버페이 할인받은 경우 네이버결제금액 차감

            try
            {
                #region PAYMENTINFO

                // 23.08.22 피카포인트, 네이버페이 추가
                ReportPaymentInfo PAYMENTINFO = new ReportPaymentInfo();
                // For the three single-wallet methods, the whole ticket price is booked under that
                // wallet. For RemoteCardReader the price is covered first from the AlvafenPay
                // balance and then from the RenlarenPay balance, and any remainder is assigned to
                // neither. A 10000 ticket with balances of 3000 and 5000 books 3000 and 5000 and
                // leaves 2000. Other methods leave PAYMENTINFO empty.
                switch (paymentMember.PaymentType)
                {
                    case (int)PaymentMethod.AlvafenPay: // 피카페이
                        PAYMENTINFO.AlvafenPay = salesTicketInfo.TicketMoney;
                        break;
                    case (int)PaymentMethod.RenlarenPay: // 네이버페이
                        PAYMENTINFO.RenlarenPay = salesTicketInfo.TicketMoney;
                        break;
                    case (int)PaymentMethod.KakaoPay: // 카카오페이
                        PAYMENTINFO.KakaoPay = salesTicketInfo.TicketMoney;
                        break;
                    case (int)PaymentMethod.RemoteCardReader:
                        int subAlvafenPayAmount = 0;
                        int subRenlarenPayAmount = 0;
                        int balanceAmount = salesTicketInfo.TicketMoney;

                        if (balanceAmount > 0 && povertyAlvafenPayAmount > 0)
                        {
                            int setAmount = Math.Min(balanceAmount, povertyAlvafenPayAmount);
                            subAlvafenPayAmount = setAmount;
                            povertyAlvafenPayAmount = povertyAlvafenPayAmount - setAmount;
                            balanceAmount = balanceAmount - setAmount;
                        }

                        if (balanceAmount > 0 && povertyRenlarenPayAmount > 0)
                        {
                            int setAmount = Math.Min(balanceAmount, povertyRenlarenPayAmount);
                            subRenlarenPayAmount = setAmount;
                            povertyRenlarenPayAmount = povertyRenlarenPayAmount - setAmount;
                            balanceAmount = balanceAmount - setAmount;
                        }

                        PAYMENTINFO.AlvafenPay = subAlvafenPayAmount;
                        PAYMENTINFO.RenlarenPay = subRenlarenPayAmount;
                        break;
                }
                #endregion PAYMENTINFO

                // The ticket takes the buyer identity and order id from paymentMember and gets a
                // fresh TicketKey for the PC. The report log and the ticket system log use this
                // new key, while the goods logs below use paymentMember.TicketKey.
                salesTicketInfo.ShopNo = paymentMember.ShopNo;
                salesTicketInfo.VisitKey = paymentMember.VisitKey;
                salesTicketInfo.TicketKey = HelperCommon.GetTicketKey(paymentMember.PcNo);
                salesTicketInfo.PcNo = paymentMember.PcNo;
                salesTicketInfo.MemNo = paymentMember.MemNo;
                salesTicketInfo.MemName = paymentMember.MemName;
                salesTicketInfo.GradeNo = paymentMember.GradeNo;
                salesTicketInfo.GradeName = paymentMember.GradeName;
                salesTicketInfo.Status = (int)CommonValue.USEABLE;
                salesTicketInfo.PaymentType = paymentMember.PaymentType;
                salesTicketInfo.Oid = paymentMember.Oid;
                salesTicketInfo.SalesShopNo = paymentMember.ShopNo;
                salesTicketInfo.SalesShopName = paymentMember.ShopName;
                salesTicketInfo.RegDate = paymentMember.RegDate;

                salesTicketService.SetSalesTicketInsert(salesTicketInfo);

                #region Log
                int serviceTime = 0;
                SystemLogCateEnum systemLogCateEnum = SystemLogCateEnum.TICKET_SALE;
                string logMessage = String.Format("[{0}], {1}원 판매", salesTicketInfo.TicketName, salesTicketInfo.TicketMoney.AddComma());
                // Members above grade 1 are shown with their number, so a member named A with
                // number 15 appears as "A(15)", while grade 1 shows the name only. This text
                // appears only in the service-time message.
                string inputMemberInfo = paymentMember.MemName + (paymentMember.GradeNo > 1 ? "(" + paymentMember.MemNo + ")" : "");
                // Ticket type 2 turns the sale into a service-time grant: the log category becomes
                // SERVICE_TIME_ADD and AvailTime is recorded as ServiceTime. Other types log a
                // plain sale with ServiceTime 0.
                if (salesTicketInfo.TicketType == 2) // 서비스시간권을 구매한 경우
                {
                    serviceTime = salesTicketInfo.AvailTime;
                    systemLogCateEnum = SystemLogCateEnum.SERVICE_TIME_ADD;
                    logMessage = String.Format("{0}에게 [{1}] 서비스시간 지급", inputMemberInfo, salesTicketInfo.TicketName);
                }

                // One report row for the ticket itself, booked at the full ticket price with the
                // wallet split built above.
                ReportLog calcLog = new ReportLog
                {
                    TicketKey = salesTicketInfo.TicketKey,
                    Cate = int.Parse("10101"),
                    PayType = (int)PayType.TICKET,
                    TicketNo = salesTicketInfo.TicketNo,
                    ProductName = salesTicketInfo.TicketName,
                    TotalAmount = salesTicketInfo.TicketMoney,
                    Amount = salesTicketInfo.TicketMoney,
                    Cash = (int)CommonValue.DEFAULT_VALUE,
                    DiscountMoney = (int)CommonValue.DEFAULT_VALUE,
                    DischargeMoney = (int)CommonValue.DEFAULT_VALUE,
                    PaymentInfo = PAYMENTINFO.ToPaymentString(),
                    Detail = salesTicketInfo.TicketName,
                    ServiceTime = serviceTime
                };
                SetReportLogInsert(paymentMember, calcLog);

                ResultSystemLog sysLog = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, systemLogCateEnum, logMessage, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, salesTicketInfo.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin); // 로그에는 카운터에서 처리되는 것으로 되어 있음.       
                systemLogList.Add(sysLog);
                #endregion Log

                #region Member
                // Only members above the SALE_TARGET_GRADE_NO grade add the ticket price to their
                // use total. The same rule applies to the goods total further down.
                if (paymentMember.GradeNo > (int)CommonValue.SALE_TARGET_GRADE_NO) // 회원인 경우만 회원 누적 금액 적용
                {
                    commonService.SetMemberUseMoney(paymentMember.ShopNo, paymentMember.MemNo, salesTicketInfo.TicketMoney);
                }
                #endregion Member

                #region GoodsOrder
                // When the ticket includes goods, one order is created with one line per bundled
                // goods, each with count 1. Every line is then logged, reported and deducted from
                // display stock.
                if (salesTicketInfo.UseGoods == (int)CommonValue.USE_TRUE)
                {
                    int k = (int)CommonValue.COUNT_ZERO;
                    int sumSaleMoney = (int)CommonValue.COUNT_ZERO;
                    List<SalesTicketGoods> dt = salesTicketService.GetTicketGoods(paymentMember.ShopNo, salesTicketInfo.TicketNo);

                    #region 주문서 & 주문 상세 정보
                    // The order status depends on whether the shop is in its unattended period.
                    // TotalAmount starts empty and is set to the sum of SaleMoney once the lines
                    // are built.
                    GoodsOrder goodsOrder = new GoodsOrder
                    {
                        Status = IsGoodsSelfManage == true ? (int)OrderStatus.ManualOrderComplete : (int)OrderStatus.Complete,
                        CookState = (int)CommonValue.NO_STATUS,
                        OrderType = 1,
                        OrderRequest = "",
                        MoneyToPay = (int)CommonValue.NO_STATUS,
                        TotalAmount = (int)CommonValue.NO_STATUS,
                        TicketPayMoney = (int)CommonValue.NO_STATUS,
                        TicketPayTime = (int)CommonValue.NO_STATUS
                    };

                    List<GoodsOrderDetail> goodsOrderDetail = new List<GoodsOrderDetail>();
                    k = (int)CommonValue.NO_STATUS;
                    // k numbers the order lines in list order, so each GoodsOrderDetail gets its
                    // own OrderIdx. sumSaleMoney adds up each line's SaleMoney, so lines of 3000
                    // and 1500 give a TotalAmount of 4500.
                    foreach (SalesTicketGoods sub in dt)
                    {
                        k = k + (int)CommonValue.COUNT_1;
                        int SaleMoney = sub.SaleMoney; // SaleMoney포함 판매금액, GoodsMoney 청구금액, DiscountMoney 할인금액 - 상품판매시는 증정권이라 할인처리 없으며 기본요금으로 계산됨
                        sumSaleMoney = sumSaleMoney + sub.SaleMoney;
                        GoodsOrderDetail sub2 = new GoodsOrderDetail
                        {
                            OrderIdx = k,
                            GoodsNo = sub.GoodsNo,
                            GoodsName = sub.GoodsName,
                            GoodsMoney = SaleMoney,
                            GoodsCount = (int)CommonValue.COUNT_1,
                            OptionParentGoodsNo = (int)CommonValue.NO_STATUS
                        };

                        goodsOrderDetail.Add(sub2);
                    }
                    goodsOrder.TotalAmount = sumSaleMoney;

                    SetGoodsOrderInsert(paymentMember, goodsOrder, goodsOrderDetail);
                    #endregion 주문서 & 주문 상세 정보

                    #region GoodsLog
                    // The log loop walks the same list again with k restarted, so the OrderIdx
                    // values follow the list order again.
                    k = (int)CommonValue.COUNT_ZERO;
                    foreach (SalesTicketGoods sub in dt)
                    {
                        k = k + (int)CommonValue.COUNT_1;
                        int goodsNo = sub.GoodsNo;
                        string goodsName = sub.GoodsName;
                        int goodsCount = 1;
                        int orderIdx = k;

                        // GetGoodsInfo supplies the goods type and category. The type decides
                        // below whether stock is taken from the set's components or from the goods
                        // itself.
                        Goods info = GetGoodsInfo(paymentMember.ShopNo, goodsNo);
                        string goodsMemo = "";

                        // The memo wording marks unattended-period sales. The same memo is used
                        // for the goods log, the report row, the set component logs and the
                        // closing system log.
                        if (IsGoodsSelfManage == true)
                        {
                            goodsMemo = String.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", goodsName, goodsCount, sub.SaleMoney.AddComma());
                        }
                        else
                        {
                            goodsMemo = String.Format("[{0}] {1}개, {2}원 판매", goodsName, goodsCount, sub.SaleMoney.AddComma());
                        }

                        int originMoney = sub.GoodsMoney;
                        int discountMoney = sub.DiscountMoney;
                        int saleMoney = sub.SaleMoney;

                        // PAYMENTINFO is rebuilt for each line by the same rules as for the
                        // ticket, but priced at this line's SaleMoney and drawing on whatever
                        // balance the ticket and earlier lines left. With a ticket of 2000 and an
                        // AlvafenPay amount of 3000, the first goods line can take at most 1000
                        // from that balance.
                        PAYMENTINFO = new ReportPaymentInfo();

                        // 23.08.22 피카포인트, 네이버페이 추가
                        switch (paymentMember.PaymentType)
                        {
                            case (int)PaymentMethod.AlvafenPay: // 피카페이
                                PAYMENTINFO.AlvafenPay = saleMoney;
                                break;
                            case (int)PaymentMethod.RenlarenPay: // 네이버페이
                                PAYMENTINFO.RenlarenPay = saleMoney;
                                break;
                            case (int)PaymentMethod.KakaoPay: // 카카오페이
                                PAYMENTINFO.KakaoPay = saleMoney;
                                break;
                            case (int)PaymentMethod.RemoteCardReader:
                                int subAlvafenPayAmount = 0;
                                int subRenlarenPayAmount = 0;
                                int balanceAmount = saleMoney;

                                if (balanceAmount > 0 && povertyAlvafenPayAmount > 0)
                                {
                                    int setAmount = Math.Min(balanceAmount, povertyAlvafenPayAmount);
                                    subAlvafenPayAmount = setAmount;
                                    povertyAlvafenPayAmount = povertyAlvafenPayAmount - setAmount;
                                    balanceAmount = balanceAmount - setAmount;
                                }

                                if (balanceAmount > 0 && povertyRenlarenPayAmount > 0)
                                {
                                    int setAmount = Math.Min(balanceAmount, povertyRenlarenPayAmount);
                                    subRenlarenPayAmount = setAmount;
                                    povertyRenlarenPayAmount = povertyRenlarenPayAmount - setAmount;
                                    balanceAmount = balanceAmount - setAmount;
                                }

                                PAYMENTINFO.AlvafenPay = subAlvafenPayAmount;
                                PAYMENTINFO.RenlarenPay = subRenlarenPayAmount;
                                break;

                        }

                        // TotalAmount keeps the ticket goods row's GoodsMoney, while Amount is its
                        // SaleMoney, and DiscountMoney is copied from the same row.
                        GoodsLog goodsLog = new GoodsLog
                        {
                            GoodsNo = goodsNo,
                            GoodsName = goodsName,
                            GoodsType = info.GoodsType,
                            CategoryName = info.CategoryName,
                            Cate = int.Parse("2"),
                            GoodsMoney = sub.GoodsMoney,
                            GoodsCount = goodsCount,
                            TotalAmount = originMoney,  
                            Amount = saleMoney,
                            Cash = (int)CommonValue.DEFAULT_VALUE,
                            DiscountMoney = discountMoney,  // 상품은 티켓구매시 할인으로 연동되는 케이스 없음. 할인금액 넣어줘도 됨
                            DischargeMoney = (int)CommonValue.DEFAULT_VALUE,
                            GoodsMemo = goodsMemo,
                            OrderType = 1,
                            TicketPayMoney = (int)CommonValue.NO_STATUS,
                            TicketPayTime = 0,
                            OrderIdx = orderIdx,
                            SetParentGoodsNo = (int)CommonValue.DEFAULT_VALUE,
                            OptionParentGoodsNo = (int)CommonValue.DEFAULT_VALUE,
                            OrderRequest = "",
                            PaymentInfo = PAYMENTINFO.ToPaymentString()
                        };

                        SetGoodsLogInsert(paymentMember, goodsLog);

                        // A report row repeats the goods log amounts and memo for the same line.
                        ReportLog calcLogGoods = new ReportLog
                        {
                            Cate = int.Parse("10301"),
                            PayType = (int)PayType.TICKET,
                            ProductName = goodsName,
                            TotalAmount = originMoney,
                            Amount = saleMoney,
                            Cash = (int)CommonValue.DEFAULT_VALUE,
                            DiscountMoney = discountMoney,
                            DischargeMoney = (int)CommonValue.DEFAULT_VALUE,
                            FixPayMoney = (int)CommonValue.NO_STATUS,
                            PaymentInfo = PAYMENTINFO.ToPaymentString(),
                            Detail = goodsMemo
                        };
                        SetReportLogInsert(paymentMember, calcLogGoods);

                        // A set gets a goods log for each component, linked by SetParentGoodsNo,
                        // and each component's display count drops by its count times goodsCount;
                        // since goodsCount is 1, a set holding 2 of a component reduces that
                        // component by 2. Any other goods type reduces its own display count by 1.
                        if (info.GoodsType == (int)CommonValue.GOODS_SET) // 23.07.12 로그 잘못찍히는 부분 보정
                        {
                            List<Goods> setList = GetGoodsSetProductList(paymentMember.ShopNo, goodsNo);
                            foreach (Goods setListSub in setList)
                            {
                                GoodsLog goodsLogSub = new GoodsLog
                                {
                                    GoodsNo = setListSub.GoodsNo,
                                    GoodsName = setListSub.GoodsName,
                                    GoodsType = setListSub.GoodsType,
                                    CategoryName = setListSub.CategoryName,
                                    Cate = int.Parse("2"),
                                    GoodsMoney = setListSub.GoodsMoney,
                                    GoodsCount = setListSub.GoodsCount * goodsCount,
                                    GoodsMemo = goodsMemo,
                                    OrderType = 1,
                                    OrderIdx = orderIdx,
                                    SetParentGoodsNo = goodsNo,
                                    OptionParentGoodsNo = (int)CommonValue.DEFAULT_VALUE
                                };
                                SetGoodsLogInsert(paymentMember, goodsLogSub);

                                // 23.04.07 보정 세트품목에 포함된 상품에 대해 로그가 인서트될 때 진열 재고가 차감되고 있지 않아서 추가함
                                SetGoodsDisplayCountUpdate(paymentMember.ShopNo, setListSub.GoodsNo, (setListSub.GoodsCount * goodsCount), false);
                            }
                        }
                        else
                        {
                            SetGoodsDisplayCountUpdate(paymentMember.ShopNo, goodsNo, goodsCount, false);
                        }

                        // Outside the unattended period each line writes two system logs,
                        // GOODS_SALE and GOODS_SALE_COUNTER; during that period only
                        // GOODS_SALE_MANUAL is written.
                        if (IsGoodsSelfManage == false)
                        {
                            sysLog = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GOODS_SALE, string.Format("상품주문: [{0}] {1}개", goodsName, goodsCount), paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                            systemLogList.Add(sysLog);
                        }

                        sysLog = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, IsGoodsSelfManage == true ? SystemLogCateEnum.GOODS_SALE_MANUAL : SystemLogCateEnum.GOODS_SALE_COUNTER, goodsMemo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin);
                        systemLogList.Add(sysLog);
                    }
                    #endregion GoodsLog

                    #region Member
                    // The member's goods total grows by the sum of the bundled lines' SaleMoney,
                    // not by the ticket price.
                    if (paymentMember.GradeNo > (int)CommonValue.SALE_TARGET_GRADE_NO) // 회원인 경우만 회원 누적 금액 적용
                    {
                        commonService.SetMemberGoodsMoney(paymentMember.ShopNo, paymentMember.MemNo, sumSaleMoney);
                    }
                    #endregion Member
                }
                #endregion GoodsOrder

                #region WaitMember & WaitTicket
                // useStatus 1 writes no wait data. useStatus 2 updates the wait ticket only when
                // the member's wait entry has TicketNo REMOTE_PAY. Any other value inserts a wait
                // member, but only for the SALE_TARGET_GRADE_NO grade.
                if (useStatus == 1)
                {
                    // 미사용인 경우는 정보 넣을 필요 없음
                }
                else if (useStatus == 2)
                {
                    WaitMember waitMemberInfo = commonService.GetWaitMemberInfo(paymentMember.ShopNo, paymentMember.MemNo, paymentMember.GradeNo);
                    if (waitMemberInfo.TicketNo == (int)CommonValue.REMOTE_PAY) // -1 원격결제인 경우
                    {
                        SetWaitMemberTicketUpdate(salesTicketInfo);
                    }
                }
                else if (paymentMember.GradeNo == (int)CommonValue.SALE_TARGET_GRADE_NO)
                {
                    SetWaitMemberInsert(salesTicketInfo);
                }
                #endregion WaitMember & WaitTicket

                // Reached only if no call above threw.
                result = true;
            }
            catch (Exception ex)
            {
                // Failures are logged with the shop, PC and order id and reported to the caller
                // only through the false return.
                HelperLogger.Log(LogLevel.ERROR, String.Format("ClientTicketSale Fail ShopNo={0}, pcNo={1}, OID={2}, 피카페이 구매실패", paymentMember.ShopNo, paymentMember.PcNo, paymentMember.Oid), "", ex);
            }

            return result;
        }   
    }
}
