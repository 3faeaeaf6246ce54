/*
 * Validates and performs a counter cancel of a payment or goods order, and records a counter goods
 * sale, as parts of PaymentService. CounterPaymentCancel loads both the payment record and the
 * goods order for the same OID. It takes PC, visit and member fields from one of them depending on
 * the view type. Then it either only validates the cancel and returns approval and terminal fields
 * from the payment details, or it updates the payment, refunds deducted time, and calls
 * GoodsSaleCancel and then TicketSaleCancel. A blank VisitKey on a loaded record is how the code
 * tells that the record was not found. ClientGoodsPayment sets the order status for an OID and
 * writes goods, report and system logs for each ordered line, granting a ticket where the goods
 * carry one.
 */
using VallaVia.Common;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VallaVia.Service
{
    /// <summary>
    /// 결제 서비스
    /// </summary>
    public partial class PaymentService
    {
        /// <summary>
        /// 카운터 결제 및 주문 취소 처리
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter CounterPaymentCancel(int shopNo, ReceiveCounterPaymentCancel receiveData)
        {
            // resultData is the one container returned on every path; responseData is added to it
            // under FieldNameResponse right before each return, so callers always find a result
            // code and message there.
            ResultParameter resultData = new ResultParameter();
            ResultCounterPaymentCancel responseData = new ResultCounterPaymentCancel();

            // Accumulates the logs returned by GoodsSaleCancel and TicketSaleCancel; it is
            // attached to the result only on the final success path of a performed cancel, not on
            // check-only or failure responses.
            List<ResultSystemLog> resultSystemLog = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();
            PcUseInfoService pcUseInfoService = new PcUseInfoService();

            // Trim is called on AdminName, CounterIP, OID and CancelReason before any try block,
            // so each of these request fields must be non-null or the exception reaches the caller
            // instead of becoming a SystemError response.
            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIp = receiveData.CounterIP.Trim();
            int viewType = receiveData.ViewType;
            int cancelType = receiveData.CancelType;
            string paymentOid = receiveData.OID.Trim();
            int paymentType = receiveData.PaymentType;
            int paymentPrice = receiveData.Amount;
            string cancelReason = receiveData.CancelReason.Trim();

            // Default guest values; the view-type branch below replaces PC, visit and member
            // fields from the chosen record, and gender and age stay at these defaults unless a
            // member lookup succeeds.
            int pcNo = 0;
            string visitKey = "";
            string ticketKey = "";
            int memNo = 0;
            int gradeNo = 0;
            string memName = "손님(" + memNo.ToString() + ")";
            string gradeName = "비회원";
            int memSex = (int)EnumMemberGender.Unknown;
            // regDate is the single timestamp for this request: it is the "now" side of the
            // cancel-period check and the registration time passed to the payment update, the
            // refund ticket and paymentMember.
            string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int memAge = 0;

            string barcode = "";
            int PayType = 0;
            string applNo = "";
            string applDate = "";
            string TerminalNo = "";

            // Request fields are echoed into the response before any check, so every outcome,
            // success or failure, carries the view type, cancel type, OID, payment type and amount
            // that were asked for.
            responseData.ViewType = viewType;
            responseData.CancelType = cancelType;
            responseData.OID = paymentOid;
            responseData.PaymentType = paymentType;
            responseData.Amount = paymentPrice;

            bool useSaleCancel = false;
            int saleOrderStatus = (int)GoodsOrderStatus.SaleCancel;
            VallaVia.Model.GoodsOrder goodsOrderInfo = new VallaVia.Model.GoodsOrder();

            PaymentInfo paymentInfo = GetPaymentInfo(shopNo, paymentOid);
            List<PaymentDetail> paymentDetails = new List<PaymentDetail>();

            // The goods order for the OID sets the first value of useSaleCancel: a blank VisitKey
            // means no order, so no goods cancel and the status falls back to SaleComplete;
            // otherwise the order's own status is kept and later handed to GoodsSaleCancel.
            goodsOrderInfo = GetGoodsOrderInfo(shopNo, paymentOid);
            useSaleCancel = goodsOrderInfo.VisitKey == "" ? false : true;
            saleOrderStatus = goodsOrderInfo.VisitKey == "" ? (int)GoodsOrderStatus.SaleComplete : goodsOrderInfo.Status;

            bool useSalesTicket = false;
            SalesTicket salesTicketInfo = new SalesTicket();

            // The Order view takes PC number (PcNo2), visit key and member data from the goods
            // order; every other view takes them from the payment record, which also supplies the
            // ticket key.
            if (viewType == (int)EnumManager.CounterPaymentCancelViewType.Order)
            {
                pcNo = goodsOrderInfo.PcNo2;
                visitKey = goodsOrderInfo.VisitKey;

                memNo = goodsOrderInfo.MemNo;
                memName = goodsOrderInfo.MemName;
                gradeNo = goodsOrderInfo.GradeNo;
                gradeName = goodsOrderInfo.GradeName;
            }
            else
            {
                pcNo = paymentInfo.PcNo;
                visitKey = paymentInfo.VisitKey;
                ticketKey = paymentInfo.TicketKey;

                memNo = paymentInfo.MemNo;
                memName = paymentInfo.MemName;
                gradeNo = paymentInfo.GradeNo;
                gradeName = paymentInfo.GradeName;
            }

            // When a payment record exists, its ticket key is used, the ticket sold under this OID
            // is looked up, useSaleCancel is recomputed from the payment category (GoodsSale or
            // AddedGoodsSale) and replaces the goods-order based value, and the detail rows are
            // loaded for the later approval and time-refund steps.
            if (paymentInfo.VisitKey != "")
            {
                ticketKey = paymentInfo.TicketKey;

                // The return value says whether a ticket was found; salesTicketInfo then carries
                // its status for the Working, Exhaust and Refunded checks in both branches below.
                useSalesTicket = commonService.GetSalesTicketInfo(shopNo, memNo, gradeNo, paymentOid, (int)EnumManager.SalesTicketBuyable.No, out salesTicketInfo);
                useSaleCancel = paymentInfo.Cate == (int)EnumManager.CounterPaymentCancelCate.GoodsSale || paymentInfo.Cate == (int)EnumManager.CounterPaymentCancelCate.AddedGoodsSale;
                paymentDetails = GetPaymentDetail(shopNo, paymentOid);
            }

            Member memberInfo;
            // Gender and age are looked up only for a member number above 0 with a grade above
            // Guest, and only applied when GetMemberInfo returns 1; an empty MemSex maps to
            // Unknown, any other value is parsed as an int.
            if (memNo > 0 && gradeNo > (int)MemberGradeEnum.Guest)
            {
                if (commonService.GetMemberInfo(shopNo, memNo, out memberInfo) == 1)
                {
                    memSex = memberInfo.MemSex == "" ? (int)EnumMemberGender.Unknown : int.Parse(memberInfo.MemSex);
                    memAge = HelperCommon.GetAge(memberInfo.MemBirth);
                }
            }

            // The Cancel type is a check-only pass that writes nothing and, on success, returns
            // approval number, approval date, barcode, pay type and terminal number; every other
            // cancel type goes to the else branch, which performs the changes.
            if (cancelType == (int)EnumManager.CounterPaymentCancelType.Cancel)
            {
                try
                {
                    // visitKey came from whichever record the view type chose, so a blank one
                    // means that record was not found and the request is answered with
                    // PaymentNotDataInfo.
                    if (visitKey == "")
                    {
                        responseData.ResCode = (int)EnumManager.ResultCode.PaymentNotDataInfo;
                        responseData.ResMsg = "내역을 찾을 수 없습니다.";
                        resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                        return resultData;
                    }

                    bool existTicket = false;
                    // Goods under this OID that granted usage-time service block the cancel; both
                    // a positive count and the out flag must be true for the refusal.
                    int ticketCount = commonService.GetGoodsOrderTicketCount(shopNo, memNo, gradeNo, paymentOid, (int)EnumManager.GoodsSaleTicketType.Usetime, out existTicket);
                    if(ticketCount > 0 && existTicket == true)
                    {
                        responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                        responseData.ResMsg = "서비스시간이 지급된 상품은 판매취소를 할 수 없습니다.";
                        resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                        return resultData;
                    }

                    // Order-view checks compare the request with the goods order: payment type,
                    // amount, kiosk origin, cancelled status and goods bundled in a ticket, in
                    // that order.
                    if (viewType == (int)EnumManager.CounterPaymentCancelViewType.Order)
                    {
                        if (paymentType != goodsOrderInfo.PaymentType)
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "해당 주문을 찾을 수 없습니다.";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        // The amount is compared only once the order status is above BeforeSale,
                        // so an order not yet sold passes this check with any requested amount.
                        if (goodsOrderInfo.Status > (int)GoodsOrderStatus.BeforeSale && goodsOrderInfo.TotalAmount != paymentPrice)
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "주문취소 실패 했습니다.(1)";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        // Orders placed at a kiosk are refused here, and the message names that
                        // kiosk twice, as the place where the cancel must be made.
                        if (goodsOrderInfo.OrderType == (int)EnumManager.GoodsSaleOrderType.KioskSale)
                        {
                            KioskInfo kioskInfo = commonService.GetKioskInfo(shopNo, goodsOrderInfo.KioskNo.Value);

                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = string.Format("{0}에서 결제된 내역입니다.\n{1}에서 취소해 주세요", kioskInfo.KioskName, kioskInfo.KioskName);
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        if (goodsOrderInfo.Status == (int)GoodsOrderStatus.SaleCancel)
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "이미 취소 되었습니다.";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;

                        }

                        bool useGoods = false;
                        // Goods of TicketAdd type belong to a ticket; the message sends the
                        // operator to the payment-history window to cancel them there instead.
                        if (commonService.GetGoodsOrderTicketCount(shopNo, memNo, gradeNo, paymentOid, (int)EnumManager.GoodsSaleTicketType.TicketAdd, out useGoods) > 0)
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "요금제에 포함된 상품입니다. \n주문취소는 결제내역확인 창을 통해 하실 수 있습니다.";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }
                    }

                    // Payment-record checks run only when a payment exists; an Order-view request
                    // whose payment record is missing skips them and reaches success with empty
                    // terminal fields.
                    if (paymentInfo.VisitKey != "")
                    {
                        // A payment with a kiosk number above 0 was taken at a kiosk and is
                        // refused in the same way as kiosk orders above.
                        if (paymentInfo.KioskNo > 0)
                        {
                            KioskInfo kioskInfo = commonService.GetKioskInfo(shopNo, paymentInfo.KioskNo);

                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = string.Format("{0}에서 결제된 내역입니다.\n{1}에서 취소해 주세요", kioskInfo.KioskName, kioskInfo.KioskName);
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        // A stored CashReceiptOmit payment accepts a request typed either
                        // CashReceiptOmit or AlvafenOrder; every other stored type needs an exact
                        // match. Example: stored CashReceiptOmit with request AlvafenOrder passes;
                        // stored Card with request Card_Pg fails.
                        if (paymentInfo.PaymentType == (int)EnumManager.CounterPaymentSubType.CashReceiptOmit)
                        {
                            if (paymentType != (int)EnumManager.CounterPaymentSubType.AlvafenOrder && paymentType != (int)EnumManager.CounterPaymentSubType.CashReceiptOmit)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = "해당 결제를 찾을 수 없습니다.";
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;

                            }
                        }
                        else
                        {
                            if (paymentType != paymentInfo.PaymentType)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = "해당 결제를 찾을 수 없습니다.";
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;
                            }
                        }

                        // 무전표 결제는 차감 금액 다를 수 있 
                        if (paymentInfo.PaymentType != (int)(EnumManager.CounterPaymentSubType.CashNoneReceipt) && paymentPrice != paymentInfo.Amount)
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "주문취소 실패 했습니다.(2)";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        // Cancelled payments and Ready payments (not yet approved) are refused;
                        // any other status continues to the category and period checks.
                        if (paymentInfo.Status == (int)EnumManager.PaymentCancelStatus.Cancel)
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "이미 승인취소 된 내역입니다.";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        if (paymentInfo.Status == (int)EnumManager.PaymentCancelStatus.Ready)
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "승인된 결제내역이 아닙니다.";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        // Payments whose category is PayDeferred record a repayment of a deferred
                        // balance and are never cancelled through this path.
                        if (paymentInfo.Cate == (int)PaymentCate.PayDeferred)
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "외상상환 내역은 취소 할 수 없습니다.";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        // Day difference from the confirmation date to this request, as computed
                        // by HelperCommon.DateDiff; ConfirmDate must be a string DateTime.Parse
                        // accepts, or the exception becomes SystemError (1).
                        int confirmDay = HelperCommon.DateDiff("D", DateTime.Parse(paymentInfo.ConfirmDate), DateTime.Parse(regDate));

                        // Period limits by stored payment type: Card and Card_Pg 7 days, Renlaren
                        // and the next type 3 days, then three more types 7 days each; a type not
                        // in this chain, such as cash, has no limit. With a 7-day limit, a
                        // difference of 7 passes and 8 is refused.
                        if (paymentInfo.PaymentType == (int)EnumManager.CounterPaymentSubType.Card || paymentInfo.PaymentType == (int)EnumManager.CounterPaymentSubType.Card_Pg)
                        {
                            if (confirmDay > 7)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = string.Format("신용카드 결제 후 7일이 지난 내역은\r\n취소할 수 없습니다.");
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;
                            }
                        }
                        else if (paymentInfo.PaymentType == (int)EnumManager.CounterPaymentSubType.Renlaren || paymentInfo.PaymentType == (int)EnumManager.CounterPaymentSubType.Kakao)
                        {
                            if (confirmDay > 3)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = string.Format("피카페이 결제 후 3일이 지난 내역은\r\n취소할 수 없습니다.");
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;
                            }
                        }
                        else if (paymentInfo.PaymentType == (int)EnumManager.CounterPaymentSubType.KakaoPay)
                        {
                            if (confirmDay > 7)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = string.Format("카카오페이 결제 후 7일이 지난 내역은\r\n취소할 수 없습니다.");
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;
                            }
                        }
                        else if (paymentInfo.PaymentType == (int)EnumManager.CounterPaymentSubType.RenlarenPay)
                        {
                            if (confirmDay > 7)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = string.Format("네이버페이 결제 후 7일이 지난 내역은\r\n취소할 수 없습니다.");
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;
                            }
                        }
                        else if (paymentInfo.PaymentType == (int)EnumManager.CounterPaymentSubType.AlvafenOrder)
                        {
                            if (confirmDay > 7)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = string.Format("피카오더 결제 후 7일이 지난 내역은\r\n취소할 수 없습니다.");
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;
                            }

                        }

                        // A ticket sold under this payment is refused while Working, after Exhaust
                        // or once Refunded; any other status, for example Ready, lets the cancel
                        // go on.
                        if (useSalesTicket == true)
                        {
                            if (salesTicketInfo.Status == (int)EnumManager.SalesTicketUseStatus.Working)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = "사용중인 요금제는 취소 할 수 없습니다.";
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;
                            }
                            if (salesTicketInfo.Status == (int)EnumManager.SalesTicketUseStatus.Exhaust)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = "사용 완료된 요금제는 취소 할 수 없습니다.";
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;
                            }
                            if (salesTicketInfo.Status == (int)EnumManager.SalesTicketUseStatus.Refunded)
                            {
                                responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                                responseData.ResMsg = "환불된 요금제는 취소 할 수 없습니다.";
                                resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                                return resultData;

                            }
                        }

                        // Copies approval data from the first detail row of one of three subtypes
                        // and stops there, so later matching rows are ignored. The first subtype
                        // also takes the barcode, PaymentTypeKind and the shop's store code;
                        // RenlarenPay takes the OTC as barcode and its own store code;
                        // AlvafenOrder sets only approval number and date.
                        PaymentConfig configPayment = commonService.GetConfigPayment(shopNo);
                        foreach (PaymentDetail d in paymentDetails)
                        {
                            if (d.PaymentType == (int)EnumManager.CounterPaymentSubType.KakaoPay)
                            {
                                barcode = d.Barcode;
                                PayType = d.PaymentTypeKind.Value;
                                applNo = d.ApplNo;
                                applDate = d.ApplDate;
                                TerminalNo = configPayment.KakaoPayStoreCode;
                                break;
                            }
                            else if (d.PaymentType == (int)EnumManager.CounterPaymentSubType.RenlarenPay)
                            {
                                barcode = d.OTC;
                                applNo = d.ApplNo;
                                applDate = d.ApplDate;
                                TerminalNo = configPayment.RenlarenPayStoreCode;
                                break;
                            }
                            else if (d.PaymentType == (int)EnumManager.CounterPaymentSubType.AlvafenOrder)
                            {
                                applNo = d.ApplNo;
                                applDate = d.ApplDate;
                                break;
                            }
                        }
                    }

                    // On success the terminal fields hold whatever the detail loop found; with no
                    // matching row, or no payment record, they stay empty strings and PayType
                    // stays 0.
                    responseData.ResCode = (int)EnumManager.ResultCode.Success;
                    responseData.ResMsg = "성공";

                    responseData.Barcode = barcode;
                    responseData.PayType = PayType;
                    responseData.ApplNo = applNo;
                    responseData.ApplDate = applDate;
                    responseData.TerminalNo = TerminalNo;

                    resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                    return resultData;
                }
                catch (Exception ex)
                {
                    // Any exception during the checks is logged with shop number and OID and
                    // answered as SystemError with message variant (1), so the caller never sees
                    // the exception.
                    HelperLogger.Log(LogLevel.ERROR, $"CounterPaymentCancel Fail ShopNo={shopNo}, OID={paymentOid}", "", ex);

                    responseData.ResCode = (int)EnumManager.ResultCode.SystemError;
                    responseData.ResMsg = "결제취소 실패 하였습니다.(1)";
                    resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                    return resultData;
                }
            }
            else
            {
                //사용중인 정액권
                if (useSalesTicket == true)
                {
                    // On the perform path the same three ticket-status refusals run before any
                    // write, so a ticket that is in use, used up or refunded is never cancelled
                    // here.
                    if (salesTicketInfo.Status == (int)EnumManager.SalesTicketUseStatus.Working)
                    {
                        responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                        responseData.ResMsg = "사용중인 요금제는 취소 할 수 없습니다.";
                        resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                        return resultData;
                    }
                    if (salesTicketInfo.Status == (int)EnumManager.SalesTicketUseStatus.Exhaust)
                    {
                        responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                        responseData.ResMsg = "사용 완료된 요금제는 취소 할 수 없습니다.";
                        resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                        return resultData;
                    }
                    if (salesTicketInfo.Status == (int)EnumManager.SalesTicketUseStatus.Refunded)
                    {
                        responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                        responseData.ResMsg = "환불된 요금제는 취소 할 수 없습니다.";
                        resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                        return resultData;

                    }


                }

                try
                {
                    // paymentMember gathers identity, request and counter data and is passed to
                    // every later cancel step; KioskNo is 0 and KioskTid blank because this is a
                    // counter cancel, and ShopName is fetched once here.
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

                        Oid = paymentOid,
                        PaymentType = paymentType,
                        KioskNo = 0,
                        KioskTid = "",
                        ShopName = commonService.GetShopName(shopNo),
                        RegDate = regDate,
                        RegAdmin = adminName,
                        CounterNo = counterNo,
                        CounterIp = counterIp
                    };

                    //요금제 취소
                    if (paymentInfo.VisitKey != "")
                    {
                        // The payment row is updated first; if that update fails, nothing else is
                        // written and Failure is returned with message variant (1).
                        if (!SetPaymentCancelUpdate(shopNo, paymentOid, memNo, visitKey, paymentPrice, regDate))
                        {
                            responseData.ResCode = (int)EnumManager.ResultCode.Failure;
                            responseData.ResMsg = "결제취소 실패 했습니다.(1)";
                            resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                            return resultData;
                        }

                        // 현금결제의 경우는 서비스시간 차감이력 수정 처리
                        if (paymentType == (int)EnumManager.CounterPaymentSubType.CashNoneReceipt)
                        {
                            // 사용 시간 삭제
                            int pcUseNo = 0;
                            // For a registered member currently using a PC, the visit key of that
                            // PC session replaces the payment's, so the refund ticket attaches to
                            // the live visit; guests and members not on a PC keep the payment's
                            // visit key.
                            string usePcVisitKey = paymentMember.VisitKey;
                            if (paymentMember.GradeNo > (int)MemberGradeEnum.Guest)
                            {
                                pcUseNo = commonService.IsUsePc(shopNo, paymentMember.MemNo, paymentMember.GradeNo);
                            }

                            if (pcUseNo > 0)
                            {
                                usePcVisitKey = commonService.GetPcUseInfoCheck(shopNo, pcUseNo).VisitKey;
                            }

                            SalesTicketService salesTicketService = new SalesTicketService();

                            // Time to give back is the sum of DeductTime over detail rows of
                            // TicketSale deduct type; rows of 60 and 30 give 90, and no such rows
                            // give 0.
                            int remianTime = paymentDetails.Where(x => x.DeductType == (int)EnumManager.PaymentDeductType.TicketSale).ToList().Sum(y => y.DeductTime);
                            // The refund is a new fixed, accumulable, shareable ticket in Ready
                            // status holding the summed time, priced at the cancelled amount, with
                            // a ticket key made from the PC number and CalcVisitKey pointing back
                            // to the payment's visit.
                            SalesTicket salesTicket = new SalesTicket
                            {
                                ShopNo = paymentMember.ShopNo,
                                VisitKey = usePcVisitKey,
                                TicketKey = HelperCommon.GetTicketKey(paymentMember.PcNo),
                                PcNo = paymentMember.PcNo,
                                MemNo = paymentMember.MemNo,
                                MemName = paymentMember.MemName,
                                GradeNo = paymentMember.GradeNo,
                                GradeName = paymentMember.GradeName,
                                TicketNo = (int)EnumManager.SalesTicketDefaultNo.SystemRefund,
                                TicketType = (int)EnumManager.SalesTicketType.Fixed,
                                TicketName = "정액권 상품구매환불",
                                AvailTime = remianTime,
                                RemainTime = remianTime,
                                ExpirePeriod = 0,
                                IsAccum = (int)UseType.Use,
                                Buyable = (int)EnumManager.SalesTicketBuyable.No,
                                TicketMoney = paymentPrice,
                                PropDeductMoney = paymentPrice,
                                Status = (int)EnumManager.SalesTicketUseStatus.Ready,
                                PaymentType = 0,
                                SalesShopNo = paymentMember.ShopNo,
                                SalesShopName = paymentMember.ShopName,
                                IsTicketShare = (int)UseType.Use,
                                RegDate = paymentMember.RegDate,
                                RegAdmin = adminName,
                                ExpireDate = "2099-12-31 23:59:59",
                                CalcVisitKey = paymentMember.VisitKey,
                            };

                            // The refund ticket is inserted before the deduct-log status is
                            // updated for the same member and shop.
                            salesTicketService.SetSalesTicketInsert(salesTicket);

                            // 서비스시간 차감 로그 상태 수정
                            salesTicketService.SetSalesTicketDeductLogStatusUpdate(shopNo, paymentMember);
                        }
                    }

                    // success starts true so that a cancel with neither goods nor a ticket to undo
                    // still reports success once the payment update above has gone through.
                    bool success = true;

                    //상품판매 취소
                    if (useSaleCancel)
                    {
                        // GoodsSaleCancel gets the status captured at the start (the order's
                        // status or SaleComplete); its system logs are kept only when it succeeds
                        // and returned at least one entry.
                        success = GoodsSaleCancel(paymentMember, saleOrderStatus, cancelReason, out List<ResultSystemLog> resultLogListGoodsSales);
                        if (success && resultLogListGoodsSales.Count > 0)
                        {
                            resultSystemLog.AddRange(resultLogListGoodsSales);
                        }
                    }

                    // The ticket cancel runs only if the goods cancel succeeded or was not needed,
                    // so a failed goods cancel leaves the ticket as it was.
                    if (success && useSalesTicket)
                    {
                        success = TicketSaleCancel(paymentMember, paymentDetails, salesTicketInfo, cancelReason, out List<ResultSystemLog> resultLogListTicketSales);
                        if (success && resultLogListTicketSales.Count > 0)
                        {
                            resultSystemLog.AddRange(resultLogListTicketSales);
                        }
                    }

                    if (success)
                    {
                        //결제된 요금제가 있다면
                        if (paymentInfo.VisitKey != "")
                        {
                            // With a payment record, the current safe money is added to the
                            // result, and the waiting member list too when a ticket was cancelled.
                            MainService mainService = new MainService();

                            resultData.AddProperty("SafeMoeny", mainService.GetSafeMoeny(shopNo));
                            if (useSalesTicket == true)
                            {
                                resultData.AddProperty("WaitMemeberList", mainService.GetWaitMemberList(shopNo));
                            }

                            mainService = null;

                            // 현금결제의 경우는 서비스시간 차감이력 수정 처리
                            // 서비스시간 돌려줌
                            if (useSaleCancel == true && paymentType == (int)EnumManager.CounterPaymentSubType.CashNoneReceipt)
                            {
                                // Finds the PC to credit: registered members through IsUsePc,
                                // guests through their visit key; a result of 0 means no PC is in
                                // use and the session is left unchanged.
                                int usePcNo = 0;
                                if (paymentMember.GradeNo > (int)MemberGradeEnum.Guest)
                                {
                                    usePcNo = commonService.IsUsePc(shopNo, paymentMember.MemNo, paymentMember.GradeNo);
                                }
                                else
                                {
                                    usePcNo = commonService.GetPcNoByVisitKey(shopNo, paymentMember.VisitKey);
                                }

                                if (usePcNo > 0)
                                {
                                    // 좌석 이용 정보
                                    PcInfoDetail pcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, usePcNo);

                                    // 도로추가 정보
                                    List<PaidGameUseInfo> paidGameUseInfoList = pcUseInfoService.GetPaidGameUseList(shopNo, usePcNo);

                                    DateTime outNextPaidGamedateTime;

                                    DayUseTime outDayUseTime;
                                    // The remaining-time calculation runs on the loaded session
                                    // and paid-game list with the current time, before the goods
                                    // deduction is adjusted.
                                    pcUseInfoService.GetPcUseInfoRemainTime(shopNo, usePcNo, pcUseInfo, paidGameUseInfoList, DateTime.Now, out outNextPaidGamedateTime, out outDayUseTime);

                                    // Goods time is returned by lowering GoodsDeductTime by the
                                    // summed GoodsTime deductions; 30 summed against a stored 120
                                    // leaves 90, which is written back as a string to the
                                    // GoodsDeductTime column.
                                    int remianTime = paymentDetails.Where(x => x.DeductType == ((int)EnumManager.PaymentDeductType.GoodsTime)).ToList().Sum(y => y.DeductTime);

                                    pcUseInfo.GoodsDeductTime -= remianTime;

                                    pcUseInfoService.UpdateDB_PcUseInfo(shopNo, usePcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "GoodsDeductTime", pcUseInfo.GoodsDeductTime.ToString());

                                    // The credited PC number and its updated session are added to
                                    // the result alongside the other refreshed data.
                                    resultData.AddProperty("PcNo", usePcNo);
                                    resultData.AddProperty("PcUseInfo", pcUseInfo);
                                }
                            }

                            // 요금제+상품판매
                            if (useSaleCancel == true)
                            {
                                //피카플레이 후 발행된 이벤트 상품이 있는지 확인 반납 처리
                                try
                                {
                                    // Event products are goods log rows for the OID, filtered with
                                    // BeforeSale, that carry an event number above 0; each becomes
                                    // an entry marked available and successful, with SetGoodsCount
                                    // copied from GoodsCount. Any error here is caught and
                                    // ignored, so it never turns a finished cancel into a failure.
                                    var evnetResult = GetGoodsLogList(paymentMember.ShopNo, paymentMember.Oid, 0, (int)GoodsOrderStatus.BeforeSale).
                                                        Where(x => x.JallaFenEventNo > 0).Select(s => new ResultJallaFenEventProduct()
                                                        {
                                                            JallaFenEventNo = s.JallaFenEventNo,
                                                            GoodsNo = s.GoodsNo,
                                                            GoodsType = s.GoodsType,
                                                            GoodsName = s.GoodsName,
                                                            GoodsCount = s.GoodsCount,
                                                            SetGoodsCount = s.GoodsCount,
                                                            GoodsAmount = s.Amount,
                                                            GoodsMoney = s.GoodsMoney,
                                                            GoodsCash = s.Cash,
                                                            IsProductAvail = (int)UseType.Use,
                                                            ProductResultCode = (int)EnumManager.ResultCode.Success,
                                                            ProductResultMessage = "",
                                                        }).ToList();

                                    resultData.AddProperty("CancelPcNo", paymentMember.PcNo);
                                    resultData.AddProperty("EventProductList", evnetResult);
                                }
                                catch { }
                            }
                        }

                        // The success response carries both the response object and the collected
                        // system logs from the goods and ticket cancels.
                        responseData.ResCode = (int)EnumManager.ResultCode.Success;
                        responseData.ResMsg = "성공";
                        resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                        resultData.AddProperty(CommonValueManager.FieldNameSystemLog, resultSystemLog);
                        return resultData;
                    }
                    else
                    {
                        // A failed goods or ticket cancel is logged without an exception object
                        // and answered as SystemError with message variant (2).
                        HelperLogger.Log(LogLevel.ERROR, $"CounterPaymentCancel Sale Fail ShopNo={shopNo}, OID={paymentOid}", "", null);

                        responseData.ResCode = (int)EnumManager.ResultCode.SystemError;
                        responseData.ResMsg = "결제취소 실패 하였습니다.(2)";
                        resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                        return resultData;
                    }
                }
                catch (Exception ex)
                {
                    // An exception anywhere in the perform path is logged with shop number and OID
                    // and answered as SystemError with message variant (3).
                    HelperLogger.Log(LogLevel.ERROR, $"CounterPaymentCancel Fail ShopNo={shopNo}, OID={paymentOid}", "", ex);

                    responseData.ResCode = (int)EnumManager.ResultCode.SystemError;
                    responseData.ResMsg = "결제취소 실패 하였습니다.(3)";
                    resultData.AddProperty(CommonValueManager.FieldNameResponse, responseData);
                    return resultData;
                }
            }
        }

        /// <summary>
        /// 회원 상품 결제 데이터 인서트
        /// </summary>
        /// <param name="paymentMember"></param>
        /// <param name="amount"></param>
        /// <param name="orderRequest"></param>
        /// <param name="IsGoodsSelfManage"></param>
        /// <param name="systemLogList"></param>
        /// <returns></returns>
        public bool ClientGoodsPayment(VallaVia.Model.PaymentMember paymentMember, int amount, string orderRequest, bool IsGoodsSelfManage, out List<ResultSystemLog> systemLogList)
        {
            // success stays false unless every order line is processed; on an exception
            // systemLogList keeps the entries added before the failing line, and the caller gets
            // false.
            bool success = false;

            SystemLogService systemLogService = new SystemLogService();
            systemLogList = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();
            // The goods-order config is read before the try block, so a failure while reading it
            // reaches the caller rather than being logged here.
            GoodsOrderDefault configGoodsOrder = commonService.GetConfigGoodsOrder(paymentMember.ShopNo);
            try
            {
                // The order becomes Stanby when payment pending is in use; a self-managed sale, or
                // pending set to NotUse, goes straight to SaleComplete. The status is set before
                // any line is logged.
                int goodsOrderState = (int)GoodsOrderStatus.Stanby;
                if (IsGoodsSelfManage == true || configGoodsOrder.UsePaymentPending == (int)UseType.NotUse)
                {
                    goodsOrderState = (int)GoodsOrderStatus.SaleComplete;
                }
                SetGoodsOrderStatus(paymentMember.ShopNo, paymentMember.Oid, goodsOrderState, paymentMember.RegDate, paymentMember.RegAdmin);

                // 주문내역 입력
                List<GoodsOrderDetail> goodsOrderDetailList = GetGoodsOrderDetail(paymentMember.ShopNo, paymentMember.Oid);
                // Each order line produces a goods log, a report log, set-component logs when it
                // is a set, a system log and, if the goods carry a ticket, a ticket grant with its
                // own log.
                foreach (GoodsOrderDetail orderInfo in goodsOrderDetailList)
                {
                    // The goods master supplies list price, goods type, category name and ticket
                    // number; the order line supplies the sold price, count and option and event
                    // links.
                    Goods goodsInfo = GetGoodsInfo(paymentMember.ShopNo, orderInfo.GoodsNo);

                    int orderIdx = orderInfo.OrderIdx;
                    int goodsNo = orderInfo.GoodsNo;
                    string goodsName = orderInfo.GoodsName;
                    int goodsMoney = orderInfo.GoodsMoney;
                    int goodsCount = orderInfo.GoodsCount;
                    int optionParentGoodsNo = orderInfo.OptionParentGoodsNo;
                    int jallaFenEventNo = orderInfo.JallaFenEventNo;

                    string goodsMemo = "";

                    if (IsGoodsSelfManage)
                    {
                        // The memo text differs only by the self-managed marker; the amount in it
                        // is price times count formatted by AddComma, for example 1,200 times 2
                        // giving 2,400.
                        goodsMemo = string.Format("[{0}] {1}개, {2}원 무인시간에 상품판매", goodsName, goodsCount, HelperCommon.AddComma(goodsMoney * goodsCount));
                    }
                    else
                    {
                        goodsMemo = string.Format("[{0}] {1}개, {2}원 판매", goodsName, goodsCount, HelperCommon.AddComma(goodsMoney * goodsCount));
                    }

                    // 원가
                    int sourceAmount = goodsInfo.GoodsMoney - goodsMoney;
                    // Discount per unit is list price minus sold price, floored at 0. Example:
                    // list 1500, sold 1200 gives 300; list 1500, sold 1800 gives 0.
                    if (sourceAmount < 0) { sourceAmount = 0; }
                    // payAmount is the list price when the line was discounted and the sold price
                    // otherwise; with list 1500 and sold 1200 it is 1500.
                    int payAmount = goodsMoney + sourceAmount;

                    // Continuing list 1500, sold 1200, count 2: totalAmount 3000, tSourceAmount
                    // 600, amountTemp 2400, which is the amount actually charged.
                    int totalAmount = payAmount * goodsCount;
                    int tSourceAmount = sourceAmount * goodsCount;
                    int amountTemp = totalAmount - tSourceAmount;

                    // Only the Cash subtype fills the cash column; Card goes to CardMoney, Card_Pg
                    // and Pika go to the AlvafenOrder field, and CashNoneReceipt or any other type
                    // records no amount in the payment info.
                    int cash = 0;
                    ReportPaymentInfo paymentInfoReport = new ReportPaymentInfo();
                    switch (paymentMember.PaymentType)
                    {
                        case (int)EnumManager.GoodsSaleSubType.Cash:
                            cash = amountTemp;
                            paymentInfoReport.Cash = amountTemp;
                            break;

                        case (int)EnumManager.GoodsSaleSubType.Card:
                            paymentInfoReport.CardMoney = amountTemp;
                            break;

                        case (int)EnumManager.GoodsSaleSubType.Card_Pg:
                        case (int)EnumManager.GoodsSaleSubType.Pika:
                            paymentInfoReport.AlvafenOrder = amountTemp;
                            break;

                        case (int)EnumManager.CounterPaymentSubType.CashNoneReceipt:
                            break;

                        default:
                            break;
                    }

                    // 판매 로그 인서트
                    GoodsLog goodsSales = new GoodsLog
                    {
                        GoodsNo = goodsNo,
                        GoodsName = goodsName,
                        GoodsType = goodsInfo.GoodsType,
                        CategoryName = goodsInfo.CategoryName,
                        Cate = int.Parse($"{((int)EnumManager.GoodsLogCateType.Sales).ToString()}"),
                        GoodsMoney = payAmount,
                        GoodsCount = goodsCount,
                        TotalAmount = totalAmount,
                        Amount = amountTemp,
                        Cash = cash,
                        DiscountMoney = tSourceAmount,
                        DischargeMoney = 0,
                        GoodsMemo = goodsMemo,
                        OrderType = (int)EnumManager.GoodsSaleOrderType.Manager,
                        TicketPayMoney = 0,
                        TicketPayTime = 0,
                        OrderIdx = orderIdx,
                        SetParentGoodsNo = 0,
                        OptionParentGoodsNo = optionParentGoodsNo,
                        JallaFenEventNo = jallaFenEventNo,
                        OrderRequest = orderRequest,
                        PaymentInfo = HelperCommon.ToPaymentString(paymentInfoReport)
                    };

                    // The goods log for the ordered line itself is written before its report log
                    // and before any set-component logs.
                    SetGoodsLogInsert(paymentMember, goodsSales);

                    // 리포트 로그 인서트
                    ReportLog reportLog = new ReportLog
                    {
                        Cate = int.Parse($"{((int)EnumManager.ReportLogCate.GoodsSale).ToString()}01"),
                        PayType = (int)EnumManager.ReportLogPayType.GoodsSale,
                        ProductName = goodsName,
                        TotalAmount = totalAmount,
                        Amount = amountTemp,
                        Cash = cash,
                        DiscountMoney = tSourceAmount,
                        DischargeMoney = 0,
                        FixPayMoney = 0,
                        PaymentInfo = HelperCommon.ToPaymentString(paymentInfoReport),
                        Detail = goodsMemo,
                        JallaFenEventNo = jallaFenEventNo
                    };
                    // The report category above is the GoodsSale value followed by the digits 01;
                    // a category value of 3 would give 301.
                    SetReportLogInsert(paymentMember, reportLog);

                    //판매세트인 경우 상세 기록
                    if (goodsInfo.GoodsType == (int)EnumManager.GoodsType.GoodsAndGoods)
                    {
                        // Each component of a set is logged with its count multiplied by the
                        // ordered count, for example 2 per set times 3 sets gives 6, linked to the
                        // set through SetParentGoodsNo and written without amounts.
                        List<Goods> goodsSetList = GetGoodsSetProductList(paymentMember.ShopNo, goodsNo);
                        foreach (var setProduct in goodsSetList)
                        {
                            goodsSales = new GoodsLog
                            {
                                GoodsNo = setProduct.GoodsNo,
                                GoodsName = setProduct.GoodsName,
                                GoodsType = setProduct.GoodsType,
                                CategoryName = setProduct.CategoryName,
                                Cate = int.Parse($"{((int)EnumManager.GoodsLogCateType.Sales).ToString()}"),
                                GoodsMoney = setProduct.GoodsMoney,
                                GoodsCount = setProduct.GoodsCount * goodsCount,
                                GoodsMemo = goodsMemo,
                                OrderType = (int)EnumManager.GoodsSaleOrderType.Manager,
                                OrderIdx = orderIdx,
                                SetParentGoodsNo = goodsNo,
                                OptionParentGoodsNo = 0,
                            };

                            SetGoodsLogInsert(paymentMember, goodsSales);
                        }
                    }

                    //시스템 로그
                    ResultSystemLog resultLogSales = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, IsGoodsSelfManage ? SystemLogCateEnum.GoodsSaleCashReceiptRefund : SystemLogCateEnum.GoodsSale, goodsMemo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, paymentMember.TicketKey, paymentMember.PaymentType.ToString(), null, null, null);
                    // A self-managed sale is logged under GoodsSaleCashReceiptRefund, any other
                    // under GoodsSale, using the same memo as the goods log.
                    systemLogList.Add(resultLogSales);

                    // 정액권
                    if (goodsInfo.TicketNo > 0)
                    {
                        // 정액권 정보
                        string outTicketKey = "";
                        string outTicketName = "";

                        // GoodsSaleServiceTicket grants the ticket linked to the goods and returns
                        // its new key and name, which are used only in the log below.
                        GoodsSaleServiceTicket(paymentMember.ShopNo, paymentMember.PcNo, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.GradeName, paymentMember.MemSex, paymentMember.MemAge, paymentMember.VisitKey, paymentMember.Oid, paymentMember.PaymentType, goodsInfo.TicketNo, paymentMember.RegDate, paymentMember.RegAdmin, paymentMember.ShopName, out outTicketKey, out outTicketName);

                        // Members with grade 1 or lower are shown by name only; others by name
                        // followed by member number in parentheses.
                        string memberInfo = paymentMember.GradeNo <= 1 ? paymentMember.MemName : $"{paymentMember.MemName}({paymentMember.MemNo.ToString()})";

                        string logDesc = $"{memberInfo}에게 [{outTicketName}] 서비스시간 지급";
                        // The ticket log uses the key of the newly granted ticket rather than the
                        // member's current ticket key, and records the admin who made the sale.
                        ResultSystemLog resultLogTicket = systemLogService.SetSystemLog(paymentMember.ShopNo, paymentMember.PcNo, SystemLogCateEnum.GoodsTicket, logDesc, paymentMember.MemNo, paymentMember.MemName, paymentMember.GradeNo, paymentMember.VisitKey, outTicketKey, paymentMember.PaymentType.ToString(), paymentMember.RegAdmin, null, null);
                        systemLogList.Add(resultLogTicket);

                    }
                }

                // Reached only after every order line has been written, so a true result means all
                // lines were logged.
                success = true;
            }
            catch (Exception ex)
            {
                // The exception is logged with shop, PC and OID and swallowed; the caller learns
                // of the failure only from the false return value.
                HelperLogger.Log(LogLevel.ERROR, $"ClientGoodsPayment Fail ShopNo={paymentMember.ShopNo}, pcNo={paymentMember.PcNo}, OID={paymentMember.Oid}, 상품결제실패", "", ex);
            }
            return success;
        }
    }
}
