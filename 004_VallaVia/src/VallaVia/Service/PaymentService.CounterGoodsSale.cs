/*
 * Runs the counter's goods-sale flow in two calls. CounterGoodsSaleInit checks the seat and
 * member. It then reports how much of an order the current ticket balance can cover.
 * CounterGoodsSale checks the same seat and member data and validates the items and totals. With
 * type 0 it stops after that validation; otherwise it writes the payment (or a discharge entry)
 * first and then the goods order. After that it deducts ticket time, splits each item's money
 * across payment methods for the goods and report logs, and lowers stock. It also grants service
 * time, updates member totals and builds system logs and notifications. Every exit returns a
 * ResultParameter whose "ResponseData" holds the result code and message.
 */
using Google.Protobuf;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Remoting.Contexts;
using Dapper;

namespace VallaVia.Service
{
    /// <summary>
    /// 결제 서비스
    /// </summary>
    public partial class PaymentService
    {
        public PaymentService()
        {
        }

        #region 카운터 매점판매

        /// <summary>
        /// 카운터 매점판매 초기화
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter CounterGoodsSaleInit(int shopNo, ReceiveCounterGoodsSaleInit receiveData)
        {
            // Each return path adds the result object under "ResponseData", so callers always find
            // the code and message under that key.
            ResultParameter jsonData = new ResultParameter();
            ResultCounterGoodsSaleInit result = new ResultCounterGoodsSaleInit();
            CommonService cs = new CommonService();

            // These Trim calls run before the try block, so a null string in the request throws
            // out of the method instead of producing code 800.
            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int pcNo = receiveData.PcNo;
            Model.PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<Model.PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            DateTime currentDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            // A non-positive PC number is rejected with code 797 before any lookup runs.
            if (pcNo <= 0)
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                jsonData.AddProperty("ResponseData", result);
                return jsonData;
            }

            // A seat that is in the PCCALC state or flagged as Trouble is refused with code 1, and
            // no balance is computed for it.
            Model.PcInfoState state = cs.GetPcInfoState(shopNo, pcNo);
            if (state.UseState == PcUseState.PCCALC || state.Trouble)
            {
                result.ResCode = 1;
                result.ResMsg = "사용이 종료된 좌석입니다.";
                jsonData.AddProperty("ResponseData", result);
                return jsonData;
            }

            // A PC record with MemNo 0 is rejected with code 797, the same code as a bad PC
            // number.
            if (pcUseInfo.MemNo == 0)
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                jsonData.AddProperty("ResponseData", result);
                return jsonData;
            }

            // Any exception from the config, remaining-time or balance lookups below is caught and
            // turned into code 800.
            try
            {
                Model.GoodsOrderDefault configGoodsOrder = cs.GetConfigGoodsOrder(shopNo);
                PcUseInfoService puis = new PcUseInfoService();

                int remainTime;
                DateTime startDate;
                DayUseTime dayUsetime;
                // Remaining time is computed as of DateTime.Now from the seat's use record and
                // paid-game list. That value then caps how much ticket time an order may consume.
                remainTime = puis.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList,DateTime.Now, out startDate, out dayUsetime);
 
                int discountTime;
                int availOrderMoney = 0;
                int availTicketMoney;
                int availTicketTime;
                // GetAvailOrderTime returns the usable ticket time and hands back the usable
                // money, ticket money and ticket time through its out parameters.
                discountTime = cs.GetAvailOrderTime(shopNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, remainTime, out availOrderMoney, out availTicketMoney, out availTicketTime);

                result.ResCode = 0;
                result.ResMsg = "성공";
                // The orderable amount goes through HelperCommon.RoundMoney_Unit with unit 100 and
                // RECALC_TYPE.TYPE_LOWER before it is sent, while the time and ticket totals are
                // passed through unchanged.
                result.AvailableAmount = HelperCommon.RoundMoney_Unit(availOrderMoney, 100, RECALC_TYPE.TYPE_LOWER);
                result.AvailableTime = discountTime;
                // The ticket deduction settings come straight from the shop's goods-order
                // configuration, so the counter can show them next to the balance.
                result.TicketPayDeductInfo = configGoodsOrder.TicketPayDeductInfo;
                result.TicketPayDeductTime = configGoodsOrder.TicketPayDeductTime;
                result.TotalTicketMoney = availTicketMoney;
                result.TotalTicketTime = availTicketTime;

                jsonData.AddProperty("ResponseData", result);
                return jsonData;
            }
            catch
            {
                result.ResCode = 800;
                result.ResMsg = "실패";
                jsonData.AddProperty("ResponseData", result);
                return jsonData;
            }
        }

        /// <summary>
        /// 상품 카운터판매 (DB_NPOS)
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter CounterGoodsSale(int shopNo, ReceiveCounterGoodsSale receiveData)
        {
            // Besides ResponseData, a successful sale also adds SystemLog, SafeMoeny, NotifyList
            // and, in some cases, PcUseInfo to this container.
            ResultParameter jsonData = new ResultParameter();
            ResultCounterGoodsSale result = new ResultCounterGoodsSale();
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();
            List<ResultNotify> notifyList = new List<ResultNotify>();

            CommonService cs = new CommonService();
            SystemLogService logService = new SystemLogService();
            PcUseInfoService puis = new PcUseInfoService();

            // As in the init call, these Trim calls sit outside any try block, so a null string
            // field throws straight out of the method.
            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int pcNo = receiveData.PcNo;
            int memNo = receiveData.MemNo;
            int gradeNo = receiveData.GradeNo;
            int saleType = receiveData.Type;                        // 0:판매 9:주문취소
            int TotOrderMoney = receiveData.TotOrderMoney;
            int DiscountMoney = receiveData.DiscountMoney;
            int DischargeMoney = receiveData.DischargeMoney;
            int payType = receiveData.PaymentType;                  // 0:현금, 1:카드, 2:정액권, 3:쿠폰, 7:혼합
            int payCash = receiveData.Cash;
            int payCard = receiveData.CardMoney;
            int payTicket = receiveData.TicketPayMoney;
            int payTicketTime = receiveData.TicketPayTime;
            string cardConfirmDate = receiveData.ConfirmDate.Trim();
            string cardConfirmNum = receiveData.ConfirmNum.Trim();
            int cardTaxAmount = receiveData.TaxAmount;
            int cardInstallment = receiveData.Installment;
            string cardCorpName = receiveData.CardCorp.Trim();
            string cardNo = receiveData.CardNo.Trim();
            string cardAppNo = receiveData.ApplStoreNo.Trim();
            string alvafenPayTid = receiveData.PaymentTid.Trim();
            string alvafenPayBarcode = receiveData.AlvafenPayBarcode.Trim();
            Model.PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<Model.PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;

            // The echo fields are filled before any check, so even an early rejection returns the
            // order total, PC, member and grade that were sent.
            result.TotOrderMoney = TotOrderMoney;
            result.PcNo = pcNo;
            result.MemNo = memNo;
            result.GradeNo = gradeNo;

            string oid = "";
            string visitKey = "";
            string ticketKey = "";
            string memName = "";
            string gradeName = "";
            // These defaults only survive for a pcNo of 0; for a seat they are replaced from the
            // seat's use record.
            int memSex = 2;
            int memAge = 0;
            string saleDate = "";
            // Formatting to whole seconds and parsing back drops the sub-second part of the
            // current time.
            DateTime currentDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            int availableTicketTime = 0;       // 이용시간권으로 할인 가능한 시간
            int remainTime = 0;                // 잔여시간권 잔여 시간
            try
            {
                // If RegDate cannot be parsed, the catch falls back to the current time, so
                // saleDate is always a "yyyy-MM-dd HH:mm:ss" string.
                var t = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", receiveData.RegDate));
                saleDate = t.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch
            {
                saleDate = currentDate.ToString("yyyy-MM-dd HH:mm:ss");
            }

            // With pcNo 0 no seat state is checked. The buyer is named from the member number,
            // e.g. memNo 5 gives "손님(5)", and the keys stay empty until generated below.
            if (pcNo == 0)  // 손님 미리주문
            {
                memName = "손님(" + memNo.ToString() + ")";
                gradeName = "비회원";
            }
            else
            {
                // A seat already settled (PCCALC) or waiting to settle (PCCALCWAIT) cannot buy
                // goods; both cases return code 1 with different messages.
                Model.PcInfoState state = cs.GetPcInfoState(shopNo, pcNo);
                if (state.UseState == PcUseState.PCCALC)
                {
                    result.ResCode = 1;
                    result.ResMsg = "사용이 종료된 좌석입니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }
                if (state.UseState == PcUseState.PCCALCWAIT)
                {
                    result.ResCode = 1;
                    result.ResMsg = "계산대기 회원입니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                visitKey = pcUseInfo.VisitKey;
                ticketKey = pcUseInfo.TicketKey;
                memName = pcUseInfo.MemName;
                gradeName = pcUseInfo.GradeName;
                memSex = pcUseInfo.Sex;
                memAge = pcUseInfo.Age;
                bool IsCheckPcUseInfo = false;
                // A guest must match both the member number and the exact grade on the seat. A
                // member only needs a matching number and a seat grade above Guest, so a grade
                // difference between request and seat still passes.
                if (gradeNo == (int)MemberGradeEnum.Guest)
                {
                    if (memNo == pcUseInfo.MemNo && gradeNo == pcUseInfo.GradeNo)
                    {
                        IsCheckPcUseInfo = true;
                    }
                }
                else
                {
                    if (memNo == pcUseInfo.MemNo && pcUseInfo.GradeNo > (int)MemberGradeEnum.Guest)
                    {
                        IsCheckPcUseInfo = true;
                    }
                }
                // A mismatch between the request and the seat's current user returns code 39
                // before anything is written.
                if (!IsCheckPcUseInfo)
                {
                    result.ResCode = 39;
                    result.ResMsg = "사용자 정보가 맞지 않습니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }
            }

            // Keys are generated per PC only when empty, which covers the pcNo 0 path and seat
            // records without keys.
            if (visitKey == "")
            {
                visitKey = HelperCommon.GetVisitKey(pcNo);  // PC별 visitKey 생성
            }
            if (ticketKey == "")
            {
                ticketKey = HelperCommon.GetTicketKey(pcNo);  // PC별 ticketKey 생성
            }

            // Ticket payment needs a real seat and a non-zero amount. The ticket time is then
            // recomputed from the amount on the server, which overrides the TicketPayTime sent by
            // the client.
            if (payType == (int)PaymentMethod.Ticket)
            {
                if (pcNo <= 0)
                {
                    result.ResCode = 797;
                    result.ResMsg = "잘못된 데이터 입니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                if (payTicket == 0)
                {
                    result.ResCode = 1;
                    result.ResMsg = "0원은 정액권으로 결제할 수 없습니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                DateTime startDate;
                DayUseTime dayUsetime;
                // Remaining time and available ticket time are kept in the outer variables because
                // PaymentTicketPay uses them again after the order is written.
                remainTime = puis.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList, DateTime.Now, out startDate, out dayUsetime);

                int availableOrderMoney = 0;
                int availableTicketMoney = 0;
                int availableTicketTotalTime = 0;
                availableTicketTime = cs.GetAvailOrderTime(shopNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, remainTime, out availableOrderMoney, out availableTicketMoney, out availableTicketTotalTime);
                payTicketTime = cs.GetOrderTimeByAmount(shopNo, pcUseInfo.VisitKey, payTicket);
                // The sale is refused when the amount converts to no time or to more time than the
                // balance allows. For example, 40 available minutes against an amount worth 45
                // minutes returns code 1.
                if (payTicketTime <= 0 || availableTicketTime < payTicketTime)
                {
                    result.ResCode = 1;
                    result.ResMsg = "잔여정액 시간이 부족합니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }
            }

            // 판매수량 체크
            int goodsMoney = 0;
            bool productCheck = false;
            int isSoldOut = 0;
            string productName = "";
            string firstGoodsName = "";
            string detail = "";
            int goodsIx = 0;
            // The loop stops at the first item that fails the sellable check or is sold out.
            // productName then holds that item's name for the message, and goodsMoney and detail
            // only cover the items before it.
            foreach (ReceiveGoodsOrderList rec in receiveData.GoodsOrderList)
            {
                goodsIx++;
                productName = rec.GoodsName.Trim();
                if (goodsIx == 1) firstGoodsName = productName;

                // 허용 판매가능 수량 확인
                productCheck = GetSalesGoodsCheck(shopNo, rec.GoodsNo, rec.GoodsCount, rec.ParentGoodsNo, true, out Model.Goods goodsCount);
                if (productCheck == false)
                {
                    break;
                }
                else
                {
                    if (goodsCount.IsSoldOut == 1)
                    {
                        isSoldOut = goodsCount.IsSoldOut;
                        break;
                    }
                }
                // goodsMoney is the sum of sold price times count. Detail reads like "A(2), B(1)".
                goodsMoney += rec.GoodsMoney * rec.GoodsCount;
                detail += (detail.Length > 0 ? ", " : "") + rec.GoodsName.Trim() + "(" + rec.GoodsCount.ToString() + ")";
            }
            // The payment name keeps the first item and counts the rest, so three lines named A, B
            // and C give "A 외 2건".
            if (receiveData.GoodsOrderList.Count > 1)
            {
                firstGoodsName = firstGoodsName + " 외 " + (receiveData.GoodsOrderList.Count - 1).ToString() + "건";
            }

            // With saleType 0 the request is only validated and success is returned with no oid or
            // writes. Any other type skips these checks and goes on to record the sale.
            if (saleType == 0)
            {
                if (productCheck == false)
                {
                    result.ResCode = 1;
                    result.ResMsg = "[" + productName + "]은 판매되지 않는 상품입니다.";

                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                if (isSoldOut == 1)
                {
                    result.ResCode = 1;
                    result.ResMsg = "[" + productName + "]의 재고가 없습니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                // The item total must equal paid plus discount plus discharge. For example, 5000
                // in items with a 1000 discount and no discharge requires a TotOrderMoney of 4000.
                if (goodsMoney != TotOrderMoney + DiscountMoney + DischargeMoney)
                {
                    result.ResCode = 1;
                    result.ResMsg = "결제금액이 맞지 않습니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                // Discharge money is only allowed for grades above Guest; the same rule is checked
                // again before the discharge entry is written.
                if (DischargeMoney > 0 && gradeNo <= (int)MemberGradeEnum.Guest)
                {
                    result.ResCode = 1;
                    result.ResMsg = "외상 결제를 할 수 없습니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                // A zero-total order must use the cash payment type.
                if (TotOrderMoney == 0 && payType != (int)PaymentMethod.Cash)
                {
                    result.ResCode = 1;
                    result.ResMsg = "0원 결제는 현금만 가능합니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                result.ResCode = 0;
                result.ResMsg = "성공";
                jsonData.AddProperty("ResponseData", result);
                return jsonData;
            }

            try
            {
                // The AlvafenOrder payment type takes its oid from GetJallaFenPaymentOid, and all
                // other types use GetPaymentOid. The same oid keys the payment, the goods order
                // and any cleanup deletes.
                if (payType == (int)PaymentMethod.AlvafenOrder)
                {
                    oid = cs.GetJallaFenPaymentOid(shopNo, pcNo, visitKey);
                }
                else
                {
                    oid = cs.GetPaymentOid(shopNo, pcNo, visitKey);
                }
                var shopName = cs.GetShopName(shopNo);
                // This member context is shared by every insert below, so the payment, order, logs
                // and service tickets all carry the same keys, oid, sale date and counter.
                Model.PaymentMember paymentMember = new Model.PaymentMember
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
                    Oid = oid,
                    PaymentType = payType,
                    KioskNo = 0,
                    KioskTid = "",
                    ShopName = shopName,
                    RegDate = saleDate,
                    RegAdmin = adminName,
                    CounterNo = counterNo,
                    CounterIp = counterIP
                };
                // When discharge money is present, the whole amount goes through
                // SetDischargeInsert and no payment details are built. payType becomes 99, which
                // later selects the discharge log and leaves the cash, card and ticket pools at
                // zero.
                if (DischargeMoney > 0)
                { // 한번에 같이 결제 처리 (외상값과 나머지 금액)
                    if (gradeNo > (int)MemberGradeEnum.Guest)
                    {
                        payType = 99;  // 구분을 위해서 별도 번호
                        paymentMember.PaymentType = 99;
                        SetDischargeInsert(paymentMember, DischargeMoney, DiscountMoney, null);
                    }
                    else
                    {
                        result.ResCode = 1;
                        result.ResMsg = "외상 결제를 할 수 없습니다.";
                        jsonData.AddProperty("ResponseData", result);
                        return jsonData;
                    }
                }
                else
                {
                    // The payment row stores the item total before discounts, the amount actually
                    // paid and the discount. Its status starts as Done except on the ticket path.
                    Model.Payment payment = new Model.Payment()
                    {
                        Cate = (int)AldelixOrderCateTag.ORDER,
                        GoodsName = firstGoodsName,
                        TotalAmount = goodsMoney,
                        Amount = TotOrderMoney,
                        DiscountAmount = DiscountMoney,
                        Status = (int)Model.PaymentStatusTag.Done,
                        Detail = detail
                    };
                    List<Model.PaymentDetail> paymentDetailList = new List<Model.PaymentDetail>();
                    switch (paymentMember.PaymentType)
                    {
                        case (int)PaymentMethod.Cash:
                            Model.PaymentDetail paymentDetailCash = new Model.PaymentDetail()
                            {
                                Tid = paymentMember.Oid.Substring(0, 18),
                                Amount = TotOrderMoney,
                                Status = (int)Model.PaymentStatusTag.Done,
                                PaymentType = paymentMember.PaymentType
                            };
                            paymentDetailList.Add(paymentDetailCash);
                            break;
                        case (int)PaymentMethod.Ticket:
                            // Ticket payments are written as Ready and switched to Done only after
                            // PaymentTicketPay succeeds further down.
                            payment.Status = (int)Model.PaymentStatusTag.Ready;
                            Model.PaymentDetail paymentDetailTicket = new Model.PaymentDetail()
                            {
                                Tid = paymentMember.Oid.Substring(0, 18),
                                Amount = TotOrderMoney,
                                Status = (int)Model.PaymentStatusTag.Ready,
                                PaymentType = paymentMember.PaymentType,
                                TicketPayTime = payTicketTime
                            };
                            paymentDetailList.Add(paymentDetailTicket);
                            break;
                        case (int)PaymentMethod.CreditCard:
                            payment.PaymentDevice = (int)PaymentDeviceTag.Slot;
                            // For card payments the approval date and approval number are joined
                            // to form the Tid. The amount is the card money from the request, not
                            // the order total.
                            Model.PaymentDetail paymentDetailCard = new Model.PaymentDetail()
                            {
                                Tid = cardConfirmDate + cardConfirmNum,
                                Amount = payCard,
                                Status = (int)Model.PaymentStatusTag.Done,
                                ApplNo = cardConfirmNum,
                                ApplDate = cardConfirmDate,
                                TaxAmount = cardTaxAmount,
                                Installment = cardInstallment,
                                CardCorp = cardCorpName,
                                CardNo = cardNo,
                                ApplStoreNo = cardAppNo,
                                PaymentType = paymentMember.PaymentType
                            };
                            paymentDetailList.Add(paymentDetailCard);
                            break;
                        // A combined payment writes two details under one payment: a cash line
                        // with the cash part and a card line typed as CreditCard with the card
                        // part.
                        case (int)PaymentMethod.CreditCardCombine:
                            payment.PaymentDevice = (int)PaymentDeviceTag.Slot;

                            // 순수현금
                            Model.PaymentDetail paymentDetailMixCash = new Model.PaymentDetail()
                            {
                                Tid = paymentMember.Oid.Substring(0, 18),
                                Amount = payCash,
                                Status = (int)Model.PaymentStatusTag.Done,
                                PaymentType = (int)PaymentMethod.Cash
                            };
                            paymentDetailList.Add(paymentDetailMixCash);

                            Model.PaymentDetail paymentDetailMixCard = new Model.PaymentDetail()
                            {
                                Tid = cardConfirmDate + cardConfirmNum,
                                Amount = payCard,
                                Status = (int)Model.PaymentStatusTag.Done,
                                ApplNo = cardConfirmNum,
                                ApplDate = cardConfirmDate,
                                TaxAmount = cardTaxAmount,
                                Installment = cardInstallment,
                                CardCorp = cardCorpName,
                                CardNo = cardNo,
                                ApplStoreNo = cardAppNo,
                                PaymentType = (int)PaymentMethod.CreditCard
                            };
                            paymentDetailList.Add(paymentDetailMixCard);
                            break;
                        case (int)PaymentMethod.AlvafenOrder:
                            Model.PaymentDetail paymentDetailAlvafenPay = new Model.PaymentDetail()
                            {
                                Tid = alvafenPayTid,
                                Amount = TotOrderMoney,
                                Status = (int)Model.PaymentStatusTag.Done,
                                PaymentType = paymentMember.PaymentType,
                                Barcode = alvafenPayBarcode
                            };
                            paymentDetailList.Add(paymentDetailAlvafenPay);
                            break;
                        default:
                            break;
                    }

                    // If the payment insert fails, the method returns before any goods order,
                    // stock change or log is written.
                    if (!SetPaymentInsert(paymentMember, payment, paymentDetailList))
                    {
                        result.ResCode = 1;
                        result.ResMsg = "결제 실패 하였습니다.";
                        jsonData.AddProperty("ResponseData", result);
                        return jsonData;
                    }
                }

                // Ticket-paid orders store a TotalAmount of 0, and that same value is what gets
                // added to the member's goods money further down.
                Model.GoodsOrder goodsOrder = new Model.GoodsOrder
                {
                    Status = (int)GoodsOrderStatus.SaleComplete,
                    CookState = (int)Model.GoodsOrderCookStateTag.OrderCompleted,
                    OrderType = (int)GoodsOrderTypeTag.Basic,
                    OrderRequest = "카운터주문",
                    MoneyToPay = 0,
                    TotalAmount = paymentMember.PaymentType == (int)PaymentMethod.Ticket ? 0 : TotOrderMoney,
                    TicketPayMoney = payTicket,
                    TicketPayTime = payTicketTime
                };

                // Each received line keeps its OrderIdx and option parent, so option lines stay
                // linked to their parent item in the stored order.
                List<Model.GoodsOrderDetail> goodsOrderDetailList = new List<Model.GoodsOrderDetail>();
                foreach (ReceiveGoodsOrderList rec in receiveData.GoodsOrderList)
                {
                    Model.GoodsOrderDetail detailList = new Model.GoodsOrderDetail
                    {
                        OrderIdx = rec.OrderIdx,
                        GoodsNo = rec.GoodsNo,
                        GoodsName = rec.GoodsName,
                        GoodsMoney = rec.GoodsMoney,
                        GoodsCount = rec.GoodsCount,
                        OptionParentGoodsNo = rec.ParentGoodsNo,
                        JallaFenEventNo = 0
                    };
                    goodsOrderDetailList.Add(detailList);
                }

                // If the goods order cannot be written, the goods order rows and the payment rows
                // for this oid are both deleted before failure is returned.
                if (!SetGoodsOrderInsert(paymentMember, goodsOrder, goodsOrderDetailList))
                {
                    SetGoodsOrderDelete(shopNo, oid, memNo, visitKey);
                    SetPaymentDelete(shopNo, oid, memNo, visitKey);

                    result.ResCode = 1;
                    result.ResMsg = "결제 실패 하였습니다.";
                    jsonData.AddProperty("ResponseData", result);
                    return jsonData;
                }

                if (payType == (int)PaymentMethod.Ticket)
                {
                    // PaymentTicketPay deducts the ticket time using the available and remaining
                    // times computed earlier. On success the payment becomes Done and the seat's
                    // GoodsDeductTime grows by the paid time, e.g. 30 plus 15 stores "45".
                    if (PaymentTicketPay(paymentMember, pcUseInfo, availableTicketTime, payTicketTime, remainTime, out int payTicketDeductPlayTime))
                    {
                        // 결제 완료로 UPDATE (DB_NPOS)
                        SetPaymentStatusUpdate(shopNo, paymentMember.Oid, paymentMember.MemNo, paymentMember.VisitKey, (int)Model.PaymentStatusTag.Done, paymentMember.RegDate);

                        // 추가 할인 분 저장 (DB_NPOS)
                        pcUseInfo.GoodsDeductTime += payTicketTime;
                        puis.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "GoodsDeductTime", pcUseInfo.GoodsDeductTime.ToString());
                    }
                    else
                    {// 정액제 결제 취소 함수오류인 경우 정액제 환원 해줘야함(server 안받음)
                        // If the ticket deduction fails, the goods order for this oid is removed
                        // and failure is returned.
                        SetGoodsOrderDelete(shopNo, oid, memNo, visitKey);
                        result.ResCode = 1;
                        result.ResMsg = "결제 실패 하였습니다.";
                        jsonData.AddProperty("ResponseData", result);
                        return jsonData;
                    }
                }

                // 결제 금액 분류 (조건 : 정액권 > 할인권 > 외상 > 정액간편결제 > 카드 > 순수현금)
                int paymentDiscountMoney = DiscountMoney;       // 할인
                int paymentDischargeMoney = DischargeMoney;     // 외상
                int paymentCash = 0;
                int paymentCard = 0;
                int paymentAlvafenPay = 0;
                int paymentTicketMoney = 0;
                // Cash, card and combined payments all take both the cash and card amounts from
                // the request. Discharge (99) falls to default, so only the discount and discharge
                // pools are non-zero.
                switch (payType)
                {
                    case (int)PaymentMethod.Ticket:
                        paymentTicketMoney = payTicket;
                        break;
                    case (int)PaymentMethod.Cash:
                    case (int)PaymentMethod.CreditCard:
                    case (int)PaymentMethod.CreditCardCombine:
                        paymentCard = payCard;
                        paymentCash = payCash;
                        break;
                    case (int)PaymentMethod.AlvafenOrder:
                        paymentAlvafenPay = TotOrderMoney;
                        break;
                    default:
                        break;
                }

                // 리포팅 로그를 위하여 결제수단별 금액 배분 정리
                foreach (ReceiveGoodsOrderList rec in receiveData.GoodsOrderList)
                {
                    // The stored goods record supplies the list price, type, category and ticket
                    // number used for the logs, stock and service time below.
                    Model.Goods goodsInfo = GetGoodsInfo(shopNo, rec.GoodsNo);

                    string goodsMemo = string.Format("[{0}] {1}개, {2}원 판매", rec.GoodsName, rec.GoodsCount, HelperCommon.AddComma(rec.GoodsMoney * rec.GoodsCount));
                    // The category tags are numeric strings; ticket payments switch both the
                    // goods-log category and the report category.
                    int logCate = int.Parse(CategoryTag.SaleGoods);
                    int reportLogCate = int.Parse(ReportLogCodeTag.GOODS_SALE_COUNT);
                    if (payType == (int)PaymentMethod.Ticket)
                    {
                        logCate = int.Parse(CategoryTag.PrePaidSaleGoods);
                        reportLogCate = int.Parse(ReportLogCodeTag.PRODUCT_AND_SERVICE_TIME_PURCHASE);
                    }

                    // The gap between list price and sold price is treated as a per-unit discount.
                    // For example, list 3000, sold 2500 and count 2 give a unit money of 3000, a
                    // total of 6000, a discount of 1000 and an amount of 5000.
                    int goodsGubunDiscount = goodsInfo.GoodsMoney - rec.GoodsMoney;
                    if (goodsGubunDiscount < 0) DiscountMoney = 0;
                    int goodsGubunMoney = rec.GoodsMoney + goodsGubunDiscount;
                    int goodsGubnTotalAmount = goodsGubunMoney * rec.GoodsCount;
                    goodsGubunDiscount = goodsGubunDiscount * rec.GoodsCount;
                    int goodsGubnAmount = goodsGubnTotalAmount - goodsGubunDiscount;
                    int forDiscountMoney = 0, forDischargeMoney = 0, forPicapayMoney = 0, forTicketMoney = 0, forCardMoney = 0, forCashMoney = 0;
                    int forTicketTime = 0;

                    // DiscountMoney : 할인권, 쿠폰(할인쿠폰) 등등 할인
                    if (paymentDiscountMoney > 0)
                    {
                        // Each pool covers as much of the item's remaining amount as it can, and
                        // the remainder passes to the next pool. Continuing the example, a 1000
                        // discount pool leaves 4000 to be covered by the later pools.
                        int money = Math.Min(goodsGubnAmount, paymentDiscountMoney);
                        forDiscountMoney = money;
                        paymentDiscountMoney -= money;
                        goodsGubnAmount -= money;
                    }

                    // DischargeMoney : 외상금액 배분
                    if (goodsGubnAmount > 0 && paymentDischargeMoney > 0)
                    {
                        int money = Math.Min(goodsGubnAmount, paymentDischargeMoney);
                        forDischargeMoney = money;
                        paymentDischargeMoney -= money;
                        goodsGubnAmount -= money;
                    }

                    // 정액권에서 소진되는 시간 배분 paymentTicketMoney 정액권 결제 총금액 / 이번 상품 정액권 분배금액
                    if (goodsGubnAmount > 0 && paymentTicketMoney > 0)
                    {
                        int money = Math.Min(goodsGubnAmount, paymentTicketMoney);
                        forTicketMoney = money;
                        paymentTicketMoney -= money;
                        goodsGubnAmount -= money;
                        // The ticket time for this item is converted from its own share of the
                        // ticket money, so the time per item follows each item's share.
                        forTicketTime = cs.GetOrderTimeByAmount(paymentMember.ShopNo, paymentMember.VisitKey, forTicketMoney);
                    }
                    if (goodsGubnAmount > 0 && paymentAlvafenPay > 0)
                    {
                        int money = Math.Min(goodsGubnAmount, paymentAlvafenPay);
                        forPicapayMoney = money;
                        paymentAlvafenPay -= money;
                        goodsGubnAmount -= money;
                    }
                    // paymentCard 카드결제 총 금액 / 이번 상품 카드결제 금액 배분
                    if (goodsGubnAmount > 0 && paymentCard > 0)
                    {
                        // With two items of 4000 and 3000 and pools of card 5000 and cash 2000,
                        // the first item takes 4000 in card. The second takes the remaining 1000
                        // in card and 2000 in cash.
                        int money = Math.Min(goodsGubnAmount, paymentCard);
                        forCardMoney = money;
                        paymentCard -= money;
                        goodsGubnAmount -= money;
                    }
                    // paymentCash 현금결제 총 금액 / 이번 상품 현금결제 금액 배분
                    if (goodsGubnAmount > 0 && paymentCash > 0)
                    {
                        int money = Math.Min(goodsGubnAmount, paymentCash);
                        forCashMoney = money;
                        paymentCash -= money;
                        goodsGubnAmount -= money;
                    }

                    // The per-item method amounts are serialized by HelperCommon.ToPaymentString
                    // and stored in both the goods log and the report log.
                    Model.ReportPaymentInfo paymentInfo = new Model.ReportPaymentInfo();
                    paymentInfo.Cash = forCashMoney;
                    paymentInfo.CardMoney = forCardMoney;
                    paymentInfo.AlvafenPay = forPicapayMoney;
                    paymentInfo.TicketMoney = forTicketMoney;

                    // 상품 통계 정보
                    Model.GoodsLog logGoods = new Model.GoodsLog
                    {
                        GoodsNo = rec.GoodsNo,
                        GoodsName = rec.GoodsName,
                        GoodsType = goodsInfo.GoodsType,
                        CategoryName = goodsInfo.CategoryName,
                        Cate = logCate,
                        GoodsMoney = goodsGubunMoney,
                        GoodsCount = rec.GoodsCount,
                        TotalAmount = goodsGubnTotalAmount,
                        Amount = forCashMoney + forCardMoney + forPicapayMoney,
                        Cash = forCashMoney,
                        DiscountMoney = forDiscountMoney + goodsGubunDiscount + forTicketMoney,
                        DischargeMoney = forDischargeMoney,
                        GoodsMemo = goodsMemo,
                        OrderType = goodsOrder.OrderType,
                        TicketPayMoney = forTicketMoney,
                        TicketPayTime = forTicketTime,
                        OrderIdx = rec.OrderIdx,
                        SetParentGoodsNo = 0,
                        OptionParentGoodsNo = rec.ParentGoodsNo,
                        PaymentInfo = HelperCommon.ToPaymentString(paymentInfo)
                    };
                    // The logged Amount counts only cash, card and Alvafen money. DiscountMoney
                    // adds the voucher discount, the list-price discount and the ticket money
                    // together.
                    SetGoodsLogInsert(paymentMember, logGoods);

                    Model.ReportLog logReport = new Model.ReportLog
                    {
                        Cate = reportLogCate,
                        PayType = (int)PaymentVisitGroupTag.PayPro,
                        ProductName = rec.GoodsName,
                        TotalAmount = goodsGubnTotalAmount,
                        Amount = forCashMoney + forCardMoney + forPicapayMoney,
                        Cash = forCashMoney,
                        DiscountMoney = forDiscountMoney + goodsGubunDiscount + forTicketMoney,
                        DischargeMoney = forDischargeMoney,
                        FixPayMoney = forTicketMoney,
                        PaymentInfo = HelperCommon.ToPaymentString(paymentInfo),
                        Detail = goodsMemo
                    };
                    SetReportLogInsert(paymentMember, logReport);

                    // One GOODS_SALE system log is made per order line and returned to the caller;
                    // its presence later triggers the order-complete sound.
                    ResultSystemLog ResultLog = logService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.GOODS_SALE, goodsMemo, memNo, memName, gradeNo, visitKey, ticketKey, payType.ToString(), adminName);
                    systemLogList.Add(ResultLog);

                    // A set item lowers stock for its components and not for itself. Each
                    // component count is multiplied by the lines's count, so a component used
                    // twice in a set sold three times deducts 6.
                    if (goodsInfo.GoodsType == (int)GoodsTypeTag.SETGROUP)
                    {// 세트상품 재고 차감
                        List<Model.Goods> goodsList = GetGoodsSetProductList(shopNo, rec.GoodsNo);
                        foreach (Model.Goods goods in goodsList)
                        {
                            Model.GoodsLog logGoodsSub = new Model.GoodsLog
                            {
                                GoodsNo = goods.GoodsNo,
                                GoodsName = goods.GoodsName,
                                GoodsType = goods.GoodsType,
                                CategoryName = goods.CategoryName,
                                Cate = logCate,
                                GoodsMoney = goods.GoodsMoney,
                                GoodsCount = goods.GoodsCount * rec.GoodsCount,
                                GoodsMemo = goodsMemo,
                                OrderType = goodsOrder.OrderType,
                                OrderIdx = rec.OrderIdx,
                                SetParentGoodsNo = rec.GoodsNo,
                                OptionParentGoodsNo = 0
                            };
                            SetGoodsLogInsert(paymentMember, logGoodsSub);
                            SetGoodsDisplayCountUpdate(shopNo, goods.GoodsNo, goods.GoodsCount * rec.GoodsCount);
                        }
                    }
                    else
                    {
                        // 상품 재고 차감
                        SetGoodsDisplayCountUpdate(shopNo, rec.GoodsNo, rec.GoodsCount);
                    }

                    // 이용시간 지급
                    if (rec.ParentGoodsNo == 0)
                    {
                        if (goodsInfo.TicketNo > 0)
                        {
                            GoodsSaleServiceTicket(shopNo, pcNo, memNo, memName, gradeNo, gradeName, memSex, memAge
                            , visitKey, oid, payType, goodsInfo.TicketNo, saleDate, adminName, shopName, out string ipVisitKey, out string serviceTimeLog);

                            // Members above Guest are shown with their number, e.g. "Name(12)",
                            // while guests are shown by name only.
                            string tempMemName = gradeNo > (int)MemberGradeEnum.Guest ? memName + "(" + memNo.ToString() + ")" : memName;
                            string logMes = string.Format("{0}에게 [{1}] 서비스시간 지급", tempMemName, serviceTimeLog);
                            ResultSystemLog ResultLog2 = logService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SERVICE_TIME_ADD, logMes, memNo, memName, gradeNo, visitKey, ipVisitKey, payType.ToString(), adminName);
                            systemLogList.Add(ResultLog2);
                        }
                    }
                }

                // 외상추가 로그 및 외상금액 갱신
                if (payType == 99)
                {
                    string tempMemName = gradeNo > (int)MemberGradeEnum.Guest ? memName + "(" + memNo.ToString() + ")" : memName;
                    string logMes = string.Format("{0} [{1}] 외상추가", tempMemName, DischargeMoney);
                    ResultSystemLog ResultLog = logService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.DISCHARGE_ADD, logMes, memNo, memName, gradeNo, visitKey, ticketKey, payType.ToString(), adminName);
                    systemLogList.Add(ResultLog);


                    if (pcNo > 0)
                    {
                        puis.UpdateDB_PcUseInfo(shopNo, pcNo, visitKey, memNo, "DischargeMoney", cs.GetMemberDischargeMoney(shopNo, memNo).ToString());
                    }
                }

                // For grades above 1, the member's total use money is read before the order amount
                // is added. The notify check then gets both the new and the old total, e.g. 54000
                // and 50000 for a 4000 order.
                if (gradeNo > 1)
                {
                    long tot_usemoney = cs.GetMemberTotUseMoney(shopNo, memNo);
                    cs.SetMemberGoodsMoney(shopNo, memNo, goodsOrder.TotalAmount);
                    if (pcNo > 0)
                    {
                        notifyList = cs.CheckTableNotifyOnUseMoney(shopNo, pcNo, tot_usemoney + goodsOrder.TotalAmount, tot_usemoney);
                    }
                }

                result.ResCode = 0;
                result.ResMsg = "성공";
                // The oid is returned only on success, so the caller can refer to the payment and
                // the order.
                result.Oid = oid;

                jsonData.AddProperty("ResponseData", result);
                jsonData.AddProperty("SystemLog", systemLogList);
                MainService mainService = new MainService();
                // The key name "SafeMoeny" is what the caller reads, so it must stay spelled this
                // way.
                jsonData.AddProperty("SafeMoeny", mainService.GetSafeMoeny(shopNo));
                mainService = null;

                if (pcNo > 0)
                {
                    // Ticket and discharge sales change the seat record, so it is reloaded and run
                    // through the remaining-time calculation before it is returned as PcUseInfo.
                    if (payType == (int)PaymentMethod.Ticket || payType == 99)
                    {
                        Model.PcInfoDetail tRec = puis.GetPcUseInfo(shopNo, pcNo);
                        puis.GetPcUseInfoRemainTime(shopNo, pcNo, tRec, paidGameUseList, DateTime.Now, out DateTime tStartDate, out DayUseTime tDayUsetime);
                        jsonData.AddProperty("PcUseInfo", tRec);
                    }
                }

                // For a seat, a GOODS_SALE log means at least one line was recorded, so a receive
                // sound for the completed order is added to any use-money notifications.
                if (pcNo > 0 && systemLogList != null)
                {
                    if (systemLogList.Any(a => a.LogCate == (int)SystemLogCateEnum.GOODS_SALE))
                    {
                        notifyList.Add(new ResultNotify
                        {
                            PcNo = pcNo,
                            PositionType = (int)SoundNotifyPositionTag.Usage,
                            NotiType = (int)SoundNotifyTypeTag.Receive,
                            NotiMsg = ((int)SoundNotifyTag.GoodsOrderComplete).ToString()
                        });
                    }
                }
                jsonData.AddProperty("NotifyList", notifyList);
                return jsonData;
            }
            catch (Exception ex)
            {
                // Errors are logged with the shop, PC and oid, and code 800 is returned. Nothing
                // written before the exception is deleted in this path.
                HelperLogger.Log(LogLevel.ERROR, $"CounterGoodsSale Fail ShopNo={shopNo}, pcNo={pcNo}, OID={oid}", "", ex);

                result.ResCode = 800;
                result.ResMsg = "결제 실패 하였습니다.";
                jsonData.AddProperty("ResponseData", result);
                return jsonData;
            }
        }
        #endregion           
    }
}
