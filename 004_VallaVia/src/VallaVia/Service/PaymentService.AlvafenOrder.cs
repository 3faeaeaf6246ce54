/*
 * Handles four kinds of request for orders paid on a wireless card terminal or a tablet: recording
 * an approved card payment, reporting an order's payment detail, cancelling a payment, and either
 * updating cook state or recording a tablet-side payment. Each method reads the order through
 * GetGoodsOrderInfo and runs a chain of checks, and the first failing check returns a result code
 * and message under the "ResponseData" key. Payment paths insert the sale with SetPaymentInsert
 * before ClientGoodsPayment processes it, and cancellation runs SetPaymentCancelUpdate before
 * GoodsSaleCancel. Code "0" means success and "1" means failure, while "2" means something
 * different in each method, as noted where it is set. Successful calls add further keys such as
 * "SystemLog", "SafeMoeny" and "EventProductList" for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VallaVia.Model;
using VallaVia.Service;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        #region 피카오더 결제승인 팝업 요청 [KIS]
        /// <summary>
        /// Records a card approval reported by the wireless terminal against an existing order. The
        /// request strings are trimmed and the numeric fields parsed, then the PC number, amount,
        /// store settings, order existence, payment type, amount match, prior payments and
        /// cancellation are checked in that order. On success one Payment with one PaymentDetail is
        /// inserted, ClientGoodsPayment processes the sale, member spending totals are updated, and
        /// free event items are listed.
        /// </summary>
        public ResultParameter AlvafenOrderPayment(int shopNo, ReceiveJallaFenPaymentAlvafenOrder receiveData)
        {
            ResultParameter rp = new ResultParameter();

            ResultJallaFen resultData = new ResultJallaFen();
            List<ResultSystemLog> list_systemlog = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();

            // Every text field is trimmed before use, so a padded value such as " 123 " compares
            // and parses the same as "123".
            var productkey = receiveData.productkey.Trim();
            var orderNo = receiveData.order_no.Trim();
            var authCode = receiveData.auth_code.Trim();
            var msg = receiveData.msg.Trim();
            var authNo = receiveData.auth_no.Trim();
            var authDate = receiveData.auth_datetime.Trim();
            var cardNo = receiveData.card_no.Trim();
            var affilateNo = receiveData.affilate_no.Trim();
            var managerName = receiveData.manager_name.Trim();

            int pcNo = 0;
            int authAmount = 0;
            int vat = 0;
            int install = 0;

            try
            {
                // The four parses share one try, so the first failure leaves that field and every
                // later one at 0. For example, pc_no "5" with auth_amount "x" gives pcNo 5 and
                // authAmount 0, which the amount check below rejects. A bad vat or installment on
                // its own is not rejected and is stored as 0.
                pcNo = int.Parse(receiveData.pc_no.Trim());
                authAmount = int.Parse(receiveData.auth_amount.Trim());
                vat = int.Parse(receiveData.vat.Trim());
                install = int.Parse(receiveData.installment.Trim());
            }
            catch (Exception ex)
            {
            }

            // productkey is echoed into the response before any check, so every return path
            // carries it back, including the failures.
            resultData.productkey = productkey;

            string visitKey = "";
            string ticketKey = "";
            var memNo = 0;
            var memGradeNo = 0;
            // memNo is still 0 at this point, so this default name is "손님(0)". It and the other
            // member defaults are replaced by the order's own values once the order is read.
            var memName = "손님(" + memNo.ToString() + ")";
            var gradeName = "비회원";
            var sex = (int)EnumMemberGender.Unknown; //--- 알수없음
            var age = 0;

            // paymentType and paymentDevice are fixed for this route and go into both the member
            // record and the payment detail.
            int paymentType = (int)PaymentMethod.AlvafenOrder;
            // regDate is a single timestamp taken at entry and reused as the registration date of
            // everything this call writes.
            string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int paymentDevice = (int)PaymentMethodDevice.Kiosk;


            //--- PC번호가 올바르지 않으면 에러!
            if (pcNo <= 0)
            {
                // A pc_no that was missing, unparsable or not positive arrives here as 0 or less.
                // The numbered suffix (1) in the message lets the terminal tell which check
                // failed.
                resultData.rescode = "1";
                resultData.resmsg = "피카오더 결제에 실패 했습니다.(1)";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 승인금액이 0원 이하면 에러!
            if (authAmount <= 0)
            {
                // authAmount stays 0 when its parse fails, so this check also catches a malformed
                // amount such as "1,000", which int.Parse rejects under its default integer style.
                resultData.rescode = "1";
                resultData.resmsg = "피카오더 결제에 실패 했습니다.(2)";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- AlvafenOrder 사용 매장 확인
            GoodsOrderDefault goodsOrderDefault = commonService.GetConfigGoodsOrder(shopNo);
            // Both the general remote-card flag and the AlvafenOrder flag must equal 1. Any other
            // value, 0 included, blocks payment from this terminal.
            if (goodsOrderDefault.UseRemoteCard != 1 || goodsOrderDefault.UseRemoteCardAlvafenOrder != 1)
            {
                resultData.rescode = "1";
                resultData.resmsg = "무선단말기(피카오더)에서 결제하실수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 매장 상품주문내역 조회
            int orderStatus;
            int paymentCount;
            string paymentState;
            // By position, the out values are used here as the count of existing payments, the
            // sale status, the recorded approval number and the ticket key. The duplicate check
            // below depends on this order.
            var goodsOrderInfo = this.GetGoodsOrderInfo(shopNo, orderNo, out paymentCount, out orderStatus, out paymentState, out ticketKey);

            //--- 매장 상품 주문 명칭 조회
            string goodsName;
            string detail;
            // The title and detail text become the GoodsName and Detail of the sale record created
            // further down.
            goodsName = this.GetGoodsOrderTitle(shopNo, orderNo, out detail);

            //--- PC이용정보 조회
            PcInfoDetailCheck pcUseInfo = commonService.GetPcUseInfoCheck(shopNo, pcNo);

            //--- 셀프상품 사용여부
            bool isMSelfuse;
            string massageMacNo, SelfMacNo;
            // The self-managed goods flag is passed unchanged to ClientGoodsPayment.
            isMSelfuse = commonService.IsGoodsSelfManage(shopNo, out massageMacNo, out SelfMacNo);

            //--- 상품주문의 고객정보를 수정 하는 경우
            visitKey = goodsOrderInfo.VisitKey;
            // Member number, name and grade come from the stored order, not from the request.
            // visitKey, read just above, decides further down whether the order exists at all.
            memNo = goodsOrderInfo.MemNo;
            memName = goodsOrderInfo.MemName;
            memGradeNo = goodsOrderInfo.GradeNo;
            gradeName = goodsOrderInfo.GradeName;

            // When UseState is nonzero, the PC use record supplies the ticket key, sex and age,
            // replacing the ticket key returned with the order.
            if (pcUseInfo.UseState != 0)
            {
                ticketKey = pcUseInfo.TicketKey;
                sex = pcUseInfo.Sex;
                age = pcUseInfo.Age;
            }
            else
            {
                // Otherwise a member is looked up only if the number is above 0 and the grade is
                // above Guest. Guests keep Unknown sex and age 0.
                if (memNo > 0 && memGradeNo > (int)MemberGradeEnum.Guest)
                {
                    Member memberInfo = new Member();
                    if (commonService.GetMemberInfo(shopNo, memNo, out memberInfo) == 1)
                    {
                        // An empty MemSex maps to Unknown; any other value is parsed as the gender
                        // number.
                        sex = memberInfo.MemSex == "" ? (int)EnumMemberGender.Unknown : int.Parse(memberInfo.MemSex);
                        age = HelperCommon.GetAge(memberInfo.MemBirth, 1);
                    }
                }
            }

            //--- 방문키 확인
            if (visitKey == "")
            {
                // An empty visitKey is taken to mean the order lookup found nothing. This check
                // comes only after all the lookups above have already been made with orderNo.
                resultData.rescode = "1";
                resultData.resmsg = "해당 주문건을 찾을 수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 해당 주문건이 피카오더 결제수단인지 확인
            if (goodsOrderInfo.PaymentType != (int)PaymentMethod.AlvafenOrder)
            {
                // Only orders created with the AlvafenOrder payment type may be paid here. Other
                // order types are refused even when the store flags allow terminal payment.
                resultData.rescode = "1";
                resultData.resmsg = "해당 주문내역은 무선단말기(피카오더)에서 결제하실수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 해당 주문건 금액이 다른지 확인
            if (goodsOrderInfo.TotalAmount != authAmount)
            {
                // The approved amount must match the order total exactly. An order of 12000
                // approved for 11000 or for 13000 fails with (3), and nothing is recorded.
                resultData.rescode = "1";
                resultData.resmsg = "피카오더 결제에 실패 했습니다.(3)";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // 상점 포스 결제정보가 있는 경우 - 중복 결제방지 (손님이 복수 클릭 했을 경우)
            if (paymentCount > 0)
            {
                // A repeated request carrying the same approval number as the one already stored
                // returns code "2" with the success text. The terminal therefore sees success
                // while no second payment is written.
                if (paymentState == authNo)
                {
                    resultData.rescode = "2";
                    resultData.resmsg = "피카오더 결제에 성공 했습니다.";
                }
                else
                {
                    // A different approval number means another payment already exists. The
                    // message then depends on whether the stored sale status is CancelSuccess.
                    if (orderStatus == (int)EnumSaleStatus.CancelSuccess)
                    {
                        resultData.rescode = "1";
                        resultData.resmsg = "이미 취소된 주문내역입니다.";
                    }
                    else
                    {
                        resultData.rescode = "1";
                        resultData.resmsg = "이미 결제된 주문내역입니다.";
                    }
                }

                // All three outcomes for an existing payment return here, before any insert.
                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // 주문 취소
            if (goodsOrderInfo.Status == (int)GoodsOrderStatus.SaleCancel)
            {
                // This checks the order's own Status, not the sale status used above, so an order
                // cancelled before any payment existed is also refused.
                resultData.rescode = "1";
                resultData.resmsg = "이미 취소된 주문내역입니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // Everything from building the records to filling the response sits in one try. An
            // exception anywhere, ClientGoodsPayment included, is logged with the shop, PC and
            // order numbers and answered with the unnumbered failure message.
            try
            {
                //--- 포스고객정보 생성
                PaymentMember paymentMemInfo = new PaymentMember()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = memGradeNo,
                    GradeName = gradeName,
                    MemSex = sex,
                    MemAge =  age,
                    Oid = orderNo,
                    PaymentType = paymentType,
                    PaymentDevice = paymentDevice,
                    KioskNo = 0,
                    KioskTid = "",
                    ShopName = commonService.GetShopName(shopNo),
                    RegDate = regDate,
                    RegAdmin = managerName,
                    CounterNo = 0,
                    CounterIp = "",
                };

                //--- 매출정보 생성
                Payment paymentInfo = new Payment()
                {
                    Cate = (int)EnumPosSaleCategory.Goods,
                    GoodsName = goodsName,
                    TotalAmount = authAmount,
                    Amount = authAmount,
                    TaxAmount = vat,
                    DiscountAmount = 0,
                    Status = (int)EnumSaleStatus.ConfirmSuccess,
                    Detail = detail,
                };

                //--- 매출결제 생성
                List<PaymentDetail> paymentDetailList = new List<PaymentDetail>();
                // The transaction id joins the approval date and number as given, so date "D" and
                // number "N" yield "DN". The approval code, message, card number and merchant
                // number are stored with it.
                PaymentDetail payment = new PaymentDetail()
                {
                    Tid = authDate + authNo,
                    Amount = authAmount,
                    TaxAmount = vat,
                    Status = (int)EnumSaleStatus.ConfirmSuccess,
                    ApplNo = authNo,
                    ApplDate = authDate,
                    CardNo = cardNo,
                    ApplStoreNo = affilateNo,
                    PaymentType = paymentType,
                    Installment = install,
                    ResultCode = authCode,
                    ResultMessage = msg,
                };
                // The list always holds this single detail, and its Amount equals the Payment's
                // Amount and TotalAmount.
                paymentDetailList.Add(payment);

                //--- 매출결제 추가
                if (!this.SetPaymentInsert(paymentMemInfo, paymentInfo, paymentDetailList))
                {
                    // When the insert fails, the method returns (4) before ClientGoodsPayment
                    // runs, so no sale processing or member update takes place.
                    resultData.rescode = "1";
                    resultData.resmsg = "피카오더 결제에 실패 했습니다.(4)";

                    rp.AddProperty("ResponseData", resultData);
                    return rp;
                }

                //--- 매출 판매
                if (this.ClientGoodsPayment(paymentMemInfo, authAmount, goodsOrderInfo.OrderRequest, isMSelfuse, out list_systemlog))
                {
                    // This branch runs only when ClientGoodsPayment reports success. The system
                    // log entries it fills through its out parameter are returned under
                    // "SystemLog".
                    MainService mainService = new MainService();
                    // For members above Guest, the previous spending total is read before
                    // SetMemberGoodsMoney adds this payment. The notification check then gets the
                    // new and old totals: 95000 before with 10000 paid gives 105000 and 95000. For
                    // guests the list stays empty, but "NotifyList" is still added.
                    List<ResultNotify> notifyList = new List<ResultNotify>();

                    //--- 회원 누적 사용금액 추가
                    if (paymentMemInfo.GradeNo > (int)MemberGradeEnum.Guest)
                    {
                        //--- 누적 사용 금액
                        long recentlyChargeMoney = commonService.GetMemberTotUseMoney(shopNo, paymentMemInfo.MemNo);

                        //--- 이용정보 중 회원의 누적사용금액 변경
                        commonService.SetMemberGoodsMoney(paymentMemInfo.ShopNo, paymentMemInfo.MemNo, authAmount);

                        //--- 회원 누적 사용금액 알림 체크
                        notifyList = commonService.CheckTableNotifyOnUseMoney(shopNo, pcNo, (recentlyChargeMoney + authAmount), recentlyChargeMoney);
                    }

                    // Code "0" is the only result that carries the extra keys below. Every failure
                    // path in this method returns ResponseData alone.
                    resultData.rescode = "0";
                    resultData.resmsg = "피카오더 결제에 성공 했습니다.";

                    rp.AddProperty("ResponseData", resultData);
                    rp.AddProperty("SystemLog", list_systemlog);

                    //--- 안심금고
                    rp.AddProperty("SafeMoeny", mainService.GetSafeMoeny(shopNo));

                    //--- 가용좌석수 증감
                    rp.AddProperty("PcNo", paymentMemInfo.PcNo);

                    //--- 회원 누적 사용금액 알림 처리
                    rp.AddProperty("NotifyList", notifyList);

                    //--- 무료 증정 상품 신청내역 확인
                    try
                    {
                        // Event items are order lines whose code matches the store's event goods
                        // code and whose unit price is 0. GetEventGoodsCode is called again for
                        // each line, and a paid line with the event code is not listed.
                        List<ResultJallaFenEventProduct> eventProductList 
                            = this.GetGoodsOrderDetail(paymentMemInfo.ShopNo, paymentMemInfo.Oid)
                                .Where(goods => (goods.GoodsCode == commonService.GetEventGoodsCode(shopNo) && goods.UnitPrice == 0))
                                .Select(goods => new ResultJallaFenEventProduct
                                {
                                    order_no = paymentMemInfo.Oid,
                                    good_cd = goods.GoodsCode,
                                    good_nm = goods.GoodsName
                                })
                                .ToList();

                        // An exception while building the list is swallowed. "EventProductList" is
                        // then left out, but the success already recorded is still returned.
                        rp.AddProperty("EventProductList", eventProductList);
                    }
                    catch (Exception ex3)
                    {
                    }
                    return rp;
                }
                else
                {
                    // A sale-processing failure is logged without an exception object and reported
                    // to the caller with suffix (5).
                    HelperLogger.Log(LogLevel.ERROR, string.Format("AlvafenOrderPayment Sale Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, orderNo), "", null);

                    resultData.rescode = "1";
                    resultData.resmsg = "피카오더 결제에 실패 했습니다.(5)";

                    rp.AddProperty("ResponseData", resultData);
                    return rp;
                }
            }
            catch (Exception ex)
            {
                HelperLogger.Log(LogLevel.ERROR, string.Format("AlvafenOrderPayment Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, orderNo), "", ex);
                resultData.rescode = "1";
                // Without a suffix, this message tells the caller that an exception occurred
                // rather than one of the numbered checks failing.
                resultData.resmsg = "피카오더 결제에 실패 했습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }
        }
        #endregion

        #region 피카오더 결제내역 팝업 요청
        /// <summary>
        /// Reports an order's payment details and which actions the terminal may offer. It reads
        /// the order, the store settings, the order lines and the stored payment, and returns menu
        /// items, approval number and date, sale status and amount; it writes nothing. Here code
        /// "2" means the store has the terminal feature turned off, yet all the details are still
        /// returned.
        /// </summary>
        public ResultParameter AlvafenOrderPaymentDetail(int shopNo, ReceiveJallaFenPaymentAlvafenOrderDetail receiveData)
        {
            ResultParameter rp = new ResultParameter();

            ResultJallaFenPaymentAlvafenOrderDetail resultData = new ResultJallaFenPaymentAlvafenOrderDetail();
            List<ResultSystemLog> list_systemlog = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();

            var productkey = receiveData.productkey.Trim();
            var orderNo = receiveData.order_no.Trim();
            var managerName = receiveData.manager_name.Trim();
            var manager_level = receiveData.manager_level.Trim();

            // rescode starts at "0" and may become "2" below. It is applied only on the success
            // path, because earlier failures set "1" directly.
            var rescode = "0";
            // cancel_yn is "Y" on every response, while cancel_reason_yn depends on the store
            // setting.
            var cancel_reason_yn = "Y";
            var cancel_yn = "Y";


            resultData.productkey = productkey;


            //--- 매장 상품주문내역 조회
            int orderState;
            int status;
            string msg;
            string serviceGoodsKey;
            // The second out value, the sale status, is what the response reports as status.
            var goodsOrderInfo = this.GetGoodsOrderInfo(shopNo, orderNo, out orderState, out status, out msg, out serviceGoodsKey);


            //--- AlvafenOrder 결제수단 사용 매장 미사용 처리
            GoodsOrderDefault goodsOrderDefault = commonService.GetConfigGoodsOrder(shopNo);
            // Unlike the payment method, disabled flags do not stop this request; they only change
            // the code to "2".
            if (goodsOrderDefault.UseRemoteCard != 1 || goodsOrderDefault.UseRemoteCardAlvafenOrder != 1)
            {
                rescode = "2";
            }

            //--- 결제취소 사유 미사용 처리
            if (goodsOrderDefault.GoodsCancelReason == 0)
            {
                // A GoodsCancelReason of 0 tells the caller, through "N", that no cancel reason is
                // needed.
                cancel_reason_yn = "N";
            }

            //--- 방문키 확인
            if (goodsOrderInfo.VisitKey == "")
            {
                // An unknown order returns "1" even when the store flags have already set rescode
                // to "2".
                resultData.rescode = "1";
                resultData.resmsg = "해당 주문건을 찾을 수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 해당 주문건이 피카오더 결제수단인지 확인
            if (goodsOrderInfo.PaymentType != (int)PaymentMethod.AlvafenOrder)
            {
                // Orders of any other payment type are not reported, even if they exist and are
                // paid.
                resultData.rescode = "1";
                resultData.resmsg = "무선단말기(피카오더) 주문이 아닙니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            try
            {
                //--- 상품주문내역 목록 조회
                var goodsOrderList = this.GetGoodsOrderDetail(shopNo, orderNo);
                // A null list leaves menu at its default. Otherwise only lines with IsGoods equal
                // to 1 are converted, so other lines are left out.
                if (goodsOrderList != null)
                {
                    resultData.menu = goodsOrderList.Where(goods => goods.IsGoods == 1)
                                                    .Select(goods => new ResultPaymentAlvafenOrderGoods(goods))
                                                    .ToList();
                }

                //--- 결제내역의 적용번호 가져오기
                PaymentInfo paymentInfo = this.GetPaymentInfo(shopNo, orderNo);

                resultData.rescode = rescode;
                resultData.resmsg = "성공";
                resultData.order_no = orderNo;
                // PcNo2 is the PC number stored with the order, sent as text like the other
                // fields.
                resultData.pc_no = goodsOrderInfo.PcNo2.ToString();
                resultData.auth_no = paymentInfo.ApplNo;
                resultData.auth_datetime = paymentInfo.ApplDate;
                resultData.status = status.ToString();
                // pay_type is the fixed text "4" for every order reported here.
                resultData.pay_type = "4";
                resultData.amount = goodsOrderInfo.TotalAmount.ToString();
                resultData.cancel_reason_yn = cancel_reason_yn;
                resultData.cancel_yn = cancel_yn;

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }
            catch (Exception ex)
            {
                // A failure while reading the lines or the payment is logged with the shop and
                // order numbers and answered with code "1".
                HelperLogger.Log(LogLevel.ERROR, string.Format("AlvafenOrderPaymentDetail Fail ShopNo={0}, OID={1}", shopNo, orderNo), "", ex);
                resultData.rescode = "1";
                resultData.resmsg = "실패";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }
        }
        #endregion

        #region 피카오더 결제취소 요청
        /// <summary>
        /// Cancels a payment previously recorded for an AlvafenOrder order. After trimming and
        /// parsing, it checks the amount, store settings, order existence, payment type, amount
        /// match, payment state, issued service time and a seven-day limit, returning at the first
        /// failure. SetPaymentCancelUpdate then marks the payment cancelled and GoodsSaleCancel
        /// reverses the sale, after which reserved event items are listed for the caller.
        /// </summary>
        public ResultParameter AlvafenOrderPaymentCancel(int shopNo, ReceiveJallaFenPaymentAlvafenOrderCancel receiveData)
        {
            ResultParameter rp = new ResultParameter();

            ResultJallaFen resultData = new ResultJallaFen();
            List<ResultSystemLog> list_systemlog = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();

            var productkey = receiveData.productkey.Trim();
            var orderNo = receiveData.order_no.Trim();
            var authCode = receiveData.auth_code.Trim();
            var msg = receiveData.msg.Trim();
            var authNo = receiveData.auth_no.Trim();
            var authDate = receiveData.auth_datetime.Trim();
            var cardNo = receiveData.card_no.Trim();
            var affilateNo = receiveData.affilate_no.Trim();
            // The reason text is passed on unchanged to GoodsSaleCancel.
            var reason = receiveData.reason.Trim();
            var managerName = receiveData.manager_name.Trim();
            
            int authAmount = 0;
            int vat = 0;
            int install = 0;

            try
            {
                // This is the same shared try as in the payment method. An unparsable auth_amount
                // leaves authAmount at 0 and is rejected with (1) below, while a bad vat or
                // installment simply stays 0.
                authAmount = int.Parse(receiveData.auth_amount.Trim());
                vat = int.Parse(receiveData.vat.Trim());
                install = int.Parse(receiveData.installment.Trim());
            }
            catch (Exception ex)
            {
            }

            resultData.productkey = productkey;

            // No PC number is accepted in this request; pcNo is taken from the order below.
            int pcNo = 0;
            string visitKey = "";
            string ticketKey = "";
            var memNo = 0;
            var memGradeNo = 0;
            var memName = "손님(" + memNo.ToString() + ")";
            var gradeName = "비회원";
            var sex = (int)EnumMemberGender.Unknown;
            var age = 0;

            string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int paymentType = (int)PaymentMethod.AlvafenOrder;
            int paymentDevice = (int)PaymentMethodDevice.Kiosk;

            //--- 승인금액이 0원 이하면 에러!
            if (authAmount <= 0)
            {
                // The amount is checked before the order is read, so a zero amount fails without
                // any lookup.
                resultData.rescode = "1";
                resultData.resmsg = "피카오더 결제취소에 실패 했습니다.(1)";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- AlvafenOrder 사용 매장 확인
            GoodsOrderDefault goodsOrderDefault = commonService.GetConfigGoodsOrder(shopNo);
            // These are the same two flags as for payment. Cancellation is refused with code "1"
            // when either one is not 1.
            if (goodsOrderDefault.UseRemoteCard != 1 || goodsOrderDefault.UseRemoteCardAlvafenOrder != 1)
            {
                resultData.rescode = "1";
                resultData.resmsg = "무선단말기(피카오더)에서 결제취소 하실수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 매장 상품주문내역 조회
            int orderStatus;
            int paymentCount;
            string paymentState;
            // The out values come in the same order as in payment: payment count, sale status,
            // recorded approval number and ticket key.
            var goodsOrderInfo = this.GetGoodsOrderInfo(shopNo, orderNo, out paymentCount, out orderStatus, out paymentState, out ticketKey);

            //--- 상품주문의 고객정보를 수정 하는 경우
            pcNo = goodsOrderInfo.PcNo2;
            // Customer data comes only from the order. The PC use record is not consulted, so
            // ticketKey keeps the value returned by the lookup.
            visitKey = goodsOrderInfo.VisitKey;
            memNo = goodsOrderInfo.MemNo;
            memName = goodsOrderInfo.MemName;
            memGradeNo = goodsOrderInfo.GradeNo;
            gradeName = goodsOrderInfo.GradeName;

            // A member above Guest grade is looked up only for sex and age. If the member is not
            // found, the defaults stay.
            if (memNo > 0 && memGradeNo > (int)MemberGradeEnum.Guest)
            {
                Member memberInfo = new Member();
                if (commonService.GetMemberInfo(shopNo, memNo, out memberInfo) == 1)
                {
                    sex = memberInfo.MemSex == "" ? (int)EnumMemberGender.Unknown : int.Parse(memberInfo.MemSex);
                    age = HelperCommon.GetAge(memberInfo.MemBirth, 1);
                }
            }

            //--- 방문키 확인
            if (visitKey == "")
            {
                // As in payment, an empty visitKey stands for an order that was not found.
                resultData.rescode = "1";
                resultData.resmsg = "해당 주문건을 찾을 수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 해당 주문건이 피카오더 결제수단인지 확인
            if (goodsOrderInfo.PaymentType != (int)PaymentMethod.AlvafenOrder)
            {
                resultData.rescode = "1";
                resultData.resmsg = "해당 주문내역은 무선단말기(피카오더)에서 결제취소 하실수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 해당 주문건 금액이 다른지 확인
            if (goodsOrderInfo.TotalAmount != authAmount)
            {
                // The cancel amount must equal the order total, so a 12000 order cannot be
                // cancelled for 5000.
                resultData.rescode = "1";
                resultData.resmsg = "피카오더 결제취소에 실패 했습니다.(2)";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // 상점 포스 결제정보 확인.
            if (paymentCount > 0)
            {
                // A sale already in CancelSuccess returns "2" with the success text. A repeated
                // cancel therefore reports success without changing any data.
                if (orderStatus == (int)EnumSaleStatus.CancelSuccess)
                {
                    resultData.rescode = "2";
                    resultData.resmsg = "피카오더 결제취소에 성공 했습니다.";

                    rp.AddProperty("ResponseData", resultData);
                    return rp;
                }
            }
            else
            {
                // With no recorded payment there is nothing to cancel, so the order is refused.
                resultData.rescode = "1";
                resultData.resmsg = "결제취소 하실수 없는 주문내역입니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // 상품권의 경우 결제취소 안되게끔.
            bool isUse;
            // Cancellation is refused when GetGoodsOrderTicketCount, queried with status
            // BeforeSale, returns more than 0.
            if (commonService.GetGoodsOrderTicketCount(shopNo, memNo, memGradeNo, orderNo, (int)GoodsOrderStatus.BeforeSale, out isUse) > 0)
            {
                resultData.rescode = "1";
                resultData.resmsg = "서비스시간이 지급된 상품은 결제취소를 할 수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // 결제 후 7일 지난건에 대해서는 결제취소 불가능하도록.
            PaymentInfo paymentInfo = this.GetPaymentInfo(shopNo, orderNo);
            // The day difference runs from the stored ConfirmDate to this call's regDate. Only a
            // difference above 7 is refused, so a payment exactly 7 days old can still be
            // cancelled.
            if (HelperCommon.DateDiff("D", DateTime.Parse(paymentInfo.ConfirmDate), DateTime.Parse(regDate)) > 7)
            {
                resultData.rescode = "1";
                resultData.resmsg = "결제 후 7일이 지난 내역은 취소할 수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // As in payment, one try covers building the record, the cancel update and the sale
            // reversal. Any exception becomes the unnumbered failure message.
            try
            {
                //--- 포스고객정보 생성
                PaymentMember paymentMemInfo = new PaymentMember()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = memGradeNo,
                    GradeName = gradeName,
                    MemSex = sex,
                    MemAge = age,
                    Oid = orderNo,
                    PaymentType = paymentType,
                    PaymentDevice = paymentDevice,
                    KioskNo = 0,
                    KioskTid = "",
                    ShopName = commonService.GetShopName(shopNo),
                    RegDate = regDate,
                    RegAdmin = managerName,
                    CounterNo = 0,
                    CounterIp = "",
                };

                // The payment is marked cancelled before GoodsSaleCancel runs. If this update
                // fails, the sale is not touched and (3) is returned.
                if (!this.SetPaymentCancelUpdate(shopNo, orderNo, memNo, visitKey, authAmount, regDate))
                {
                    resultData.rescode = "1";
                    resultData.resmsg = "피카오더 결제취소에 실패 했습니다.(3)";

                    rp.AddProperty("ResponseData", resultData);
                    return rp;
                }

                //--- 상품권 판매 취소
                if (this.GoodsSaleCancel(paymentMemInfo, goodsOrderInfo.Status, reason, out list_systemlog))
                {
                    // GoodsSaleCancel received the order's Status and the reason. On success, the
                    // response carries its system log and the SafeMoeny value.
                    MainService mainService = new MainService();

                    resultData.rescode = "0";
                    resultData.resmsg = "피카오더 결제취소에 성공 했습니다.";

                    rp.AddProperty("ResponseData", resultData);
                    rp.AddProperty("SystemLog", list_systemlog);
                    rp.AddProperty("SafeMoeny", mainService.GetSafeMoeny(shopNo));


                    //--- 이벤트 상품인 경우 
                    try
                    {
                        // Event items here come from the goods log entries for this order whose
                        // UseRemark equals EventGoodsReserve, not from order lines with unit price
                        // 0 as in payment.
                        int eventRemarkCode = (int)EnumGoodsLogRemark.EventGoodsReserve;

                        List<ResultJallaFenEventProduct> eventProductList
                            = this.GetGoodsLogList(paymentMemInfo.ShopNo, paymentMemInfo.Oid, 0, 0)
                                .Where(goods => goods.UseRemark == eventRemarkCode)
                                .Select(goods => new ResultJallaFenEventProduct
                                {
                                    order_no = paymentMemInfo.Oid,
                                    good_cd = goods.GoodsCode,
                                    good_nm = goods.GoodsName
                                })
                                .ToList();

                        // CancelPcNo is added inside the same try as the event list. An exception
                        // from GetGoodsLogList therefore leaves both keys out of the response.
                        rp.AddProperty("CancelPcNo", paymentMemInfo.PcNo);
                        rp.AddProperty("EventProductList", eventProductList);
                    }
                    catch (Exception ex3)
                    {
                    }

                    return rp;
                }
                else
                {
                    // The log line carries no PC number, and the failure is reported as (5); this
                    // method has no (4).
                    HelperLogger.Log(LogLevel.ERROR, string.Format("AlvafenOrderPaymentCancel Sale Fail ShopNo={0}, OID={1}", shopNo, orderNo), "", null);

                    resultData.rescode = "1";
                    resultData.resmsg = "피카오더 결제취소에 실패 했습니다.(5)";

                    rp.AddProperty("ResponseData", resultData);
                    return rp;
                }
            }
            catch (Exception ex)
            {
                HelperLogger.Log(LogLevel.ERROR, string.Format("AlvafenOrderPaymentCancel Fail ShopNo={0}, OID={1}", shopNo, orderNo), "", ex);
                resultData.rescode = "1";
                resultData.resmsg = "피카오더 결제취소에 실패 했습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }
        }
        #endregion

        #region 피카오더 태블릿 주문, 결제 팝업 요청
        /// <summary>
        /// Handles a tablet request that either updates an order's cook state or records the order
        /// as paid. order_state "1" sets Cooking and "4" sets CookingComplete, and each returns "0"
        /// at once. Any other value leads to payment, where the amount comes from the stored order
        /// rather than the request. Payment builds one Payment and one PaymentDetail without card
        /// approval data, inserts them, processes the sale with ClientGoodsPayment and updates
        /// member totals as the terminal payment does.
        /// </summary>
        public ResultParameter AlvafenOrderTabletPayment(int shopNo, ReceiveJallaFenPaymentAlvafenOrderTablet receiveData)
        {
            ResultParameter rp = new ResultParameter();

            ResultJallaFenPaymentAlvafenOrderTablet resultData = new ResultJallaFenPaymentAlvafenOrderTablet();
            List<ResultSystemLog> list_systemlog = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();

            var productkey = receiveData.productkey.Trim();
            var orderNo = receiveData.order_no.Trim();
            var managerName = receiveData.manager_name.Trim();
            // order_state selects the action. "1" and "4" only change cook state; every other
            // value, the empty string included, continues to payment.
            var orderState = receiveData.order_state.Trim();

            resultData.productkey = productkey;
            resultData.order_no = orderNo;
            resultData.manager_name = managerName;
            // cook_option is "1" on every response from this method, failures included.
            resultData.cook_option = "1";   // 제조중 버튼 보여줌


            int pcNo = 0;
            int totalAmount = 0;
            string visitKey = "";
            string ticketKey = "";
            var memNo = 0;
            var memGradeNo = 0;
            var memName = "손님(" + memNo.ToString() + ")";
            var gradeName = "비회원";
            var sex = (int)EnumMemberGender.Unknown;
            var age = 0;

            string regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The payment type starts as AlvafenOrderTablet and is set to that same value again
            // for AlvafenOrder orders, so it is recorded as AlvafenOrderTablet in every case.
            int paymentType = (int)PaymentMethod.AlvafenOrderTablet;
            int paymentDevice = (int)PaymentMethodDevice.AlvafenOrder;


            //--- 매장 상품주문내역 조회
            int orderStatus;
            int status;
            string msg;
            // By position, the out values are the payment count, the sale status, a message and
            // the ticket key. The first two drive the already-paid check below.
            var goodsOrderInfo = this.GetGoodsOrderInfo(shopNo, orderNo, out orderStatus, out status, out msg, out ticketKey);

            //--- 매장 상품 주문 명칭 조회
            string goodsName;
            string detail;
            goodsName = this.GetGoodsOrderTitle(shopNo, orderNo, out detail);

            //--- PC이용정보 조회
            PcInfoDetailCheck pcUseInfo = commonService.GetPcUseInfoCheck(shopNo, goodsOrderInfo.PcNo2);

            //--- 셀프상품 사용여부
            bool isMSelfuse;
            string massageMacNo, SelfMacNo;
            isMSelfuse = commonService.IsGoodsSelfManage(shopNo, out massageMacNo, out SelfMacNo);

            //--- 상품주문의 고객정보를 수정 하는 경우
            pcNo = goodsOrderInfo.PcNo2;
            // totalAmount from the stored order is the amount charged; no amount is read from the
            // request.
            totalAmount = goodsOrderInfo.TotalAmount;
            visitKey = goodsOrderInfo.VisitKey;
            memNo = goodsOrderInfo.MemNo;
            memName = goodsOrderInfo.MemName;
            memGradeNo = goodsOrderInfo.GradeNo;
            gradeName = goodsOrderInfo.GradeName;

            // This is the same PC-use override as in the terminal payment, using the order's PC
            // number instead of a requested one.
            if (pcUseInfo.UseState != 0)
            {
                ticketKey = pcUseInfo.TicketKey;
                sex = pcUseInfo.Sex;
                age = pcUseInfo.Age;
            }
            else
            {
                if (memNo > 0 && memGradeNo > (int)MemberGradeEnum.Guest)
                {
                    Member memberInfo = new Member();
                    if (commonService.GetMemberInfo(shopNo, memNo, out memberInfo) == 1)
                    {
                        sex = memberInfo.MemSex == "" ? (int)EnumMemberGender.Unknown : int.Parse(memberInfo.MemSex);
                        age = HelperCommon.GetAge(memberInfo.MemBirth, 1);
                    }
                }
            }

            //--- 방문키 확인
            if (visitKey == "")
            {
                // An unknown order is refused before the cook-state branches, so state changes
                // also need an existing order that is not cancelled.
                resultData.rescode = "1";
                resultData.resmsg = "해당 주문건을 찾을 수 없습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // 주문 취소
            if (goodsOrderInfo.Status == (int)GoodsOrderStatus.SaleCancel)
            {
                resultData.rescode = "1";
                resultData.resmsg = "이미 취소된 주문내역입니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 주문 상태 변경 (주문 조리 중)
            if (orderState == "1")
            {
                // Cook-state changes do not look at payment state, so an order that is already
                // paid can still be marked Cooking.
                this.SetGoodsOrderCookState(shopNo, orderNo, (int)EnumGoodsOrderCookStatus.Cooking, regDate, managerName);
                resultData.rescode = "0";
                resultData.resmsg = "성공";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            //--- 주문 상태 변경 (주문 완료 조리완료)
            if (orderState == "4")
            {
                // State "4" calls SetGoodsOrderStatus with CookingComplete, which is a different
                // setter from the one state "1" uses.
                this.SetGoodsOrderStatus(shopNo, orderNo, (int)EnumGoodsOrderStatus.CookingComplete, regDate, managerName);
                resultData.rescode = "0";
                resultData.resmsg = "성공";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // 상점 포스 결제정보 확인.
            if (orderStatus > 0)
            {
                // Any recorded payment stops a second one. A cancelled sale and a paid one both
                // return "1", with different messages, and unlike the terminal path no approval
                // number can turn this into a success reply.
                if (status == (int)EnumSaleStatus.CancelSuccess)
                {
                    resultData.rescode = "1";
                    resultData.resmsg = "이미 취소된 주문내역입니다.";
                }
                else
                {
                    resultData.rescode = "1";
                    resultData.resmsg = "이미 결제된 주문내역입니다.";
                }

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            // AlvafenOrder orders need the remote-card and card-reader flags. If either is not 1,
            // the reply is "2", whose message points the user to the wireless terminal. CreditCard
            // orders skip this check.
            if (goodsOrderInfo.PaymentType == (int)PaymentMethod.AlvafenOrder)
            {
                //--- AlvafenOrder 결제수단 사용 매장 미사용 처리
                GoodsOrderDefault goodsOrderDefault = commonService.GetConfigGoodsOrder(shopNo);
                if (goodsOrderDefault.UseRemoteCard != 1 || goodsOrderDefault.UseRemoteCardReader != 1)
                {
                    resultData.rescode = "2";
                    resultData.resmsg = "해당 주문내역은 무선단말기(피카오더)에서 결제해 주세요.";

                    rp.AddProperty("ResponseData", resultData);
                    return rp;
                }

                paymentType = (int)PaymentMethod.AlvafenOrderTablet;
            }
            else if (goodsOrderInfo.PaymentType != (int)PaymentMethod.CreditCard)
            {
                // Any payment type other than AlvafenOrder and CreditCard ends here with the
                // generic failure.
                resultData.rescode = "1";
                resultData.resmsg = "실패";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }

            try
            {
                //--- 포스고객정보 생성
                PaymentMember paymentMemInfo = new PaymentMember()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memNo,
                    MemName = memName,
                    GradeNo = memGradeNo,
                    GradeName = gradeName,
                    MemSex = sex,
                    MemAge = age,
                    Oid = orderNo,
                    PaymentType = paymentType,
                    PaymentDevice = paymentDevice,
                    KioskNo = 0,
                    KioskTid = "",
                    ShopName = commonService.GetShopName(shopNo),
                    RegDate = regDate,
                    RegAdmin = managerName,
                    CounterNo = 0,
                    CounterIp = "",
                };


                // The first 18 characters of the order number become the transaction id, so a
                // 20-character number loses its last two. A number shorter than 18 makes Substring
                // throw ArgumentOutOfRangeException, which the catch turns into the unnumbered
                // failure.
                string paymentOid = paymentMemInfo.Oid.Substring(0, 18);
                //--- 매출정보 생성
                Payment paymentInfo = new Payment()
                {
                    Cate = (int)EnumPosSaleCategory.Goods,
                    GoodsName = goodsName,
                    TotalAmount = totalAmount,
                    Amount = totalAmount,
                    DiscountAmount = 0,
                    Status = (int)EnumSaleStatus.ConfirmSuccess,
                    Detail = detail,
                };

                //--- 매출결제 생성
                List<PaymentDetail> paymentDetailList = new List<PaymentDetail>();
                // No approval number, date, card or tax data exists on this path. The detail holds
                // only id, amount, status and type, and TaxAmount is left unset in both records.
                PaymentDetail payment = new PaymentDetail()
                {
                    Tid = paymentOid,
                    Amount = totalAmount,
                    Status = (int)EnumSaleStatus.ConfirmSuccess,
                    PaymentType = paymentType,
                };
                paymentDetailList.Add(payment);

                //--- 매출결제 추가
                if (!this.SetPaymentInsert(paymentMemInfo, paymentInfo, paymentDetailList))
                {
                    // A failed insert returns (1) before any sale processing happens.
                    resultData.rescode = "1";
                    resultData.resmsg = "결제에 실패 했습니다.(1)";

                    rp.AddProperty("ResponseData", resultData);
                    return rp;
                }

                //--- 매출 판매
                if (this.ClientGoodsPayment(paymentMemInfo, totalAmount, goodsOrderInfo.OrderRequest, isMSelfuse, out list_systemlog))
                {
                    // As in the terminal payment, the previous spending total is read before
                    // SetMemberGoodsMoney adds totalAmount, and both totals feed the notification
                    // check.
                    MainService mainService = new MainService();
                    List<ResultNotify> notifyList = new List<ResultNotify>();

                    //--- 회원 누적 사용금액 추가
                    if (paymentMemInfo.GradeNo > (int)MemberGradeEnum.Guest)
                    {
                        //--- 누적 사용 금액
                        long recentlyChargeMoney = commonService.GetMemberTotUseMoney(shopNo, paymentMemInfo.MemNo);

                        //--- 이용정보 중 회원의 누적사용금액 변경
                        commonService.SetMemberGoodsMoney(paymentMemInfo.ShopNo, paymentMemInfo.MemNo, totalAmount);

                        //--- 회원 누적 사용금액 알림 체크
                        notifyList = commonService.CheckTableNotifyOnUseMoney(shopNo, pcNo, (recentlyChargeMoney + totalAmount), recentlyChargeMoney);
                    }

                    resultData.rescode = "0";
                    resultData.resmsg = "결제 성공 했습니다.";

                    rp.AddProperty("ResponseData", resultData);
                    rp.AddProperty("SystemLog", list_systemlog);

                    //--- 안심금고
                    rp.AddProperty("SafeMoeny", mainService.GetSafeMoeny(shopNo));

                    //--- 가용좌석수 증감
                    rp.AddProperty("PcNo", paymentMemInfo.PcNo);

                    //--- 회원 누적 사용금액 알림 처리
                    rp.AddProperty("NotifyList", notifyList);


                    //--- 무료 증정 상품 신청내역 확인
                    try
                    {
                        // Free event items are found the same way as in the terminal payment: a
                        // matching event goods code and a unit price of 0.
                        List<ResultJallaFenEventProduct> eventProductList 
                            = this.GetGoodsOrderDetail(paymentMemInfo.ShopNo, paymentMemInfo.Oid)
                                .Where(goods => (goods.GoodsCode == commonService.GetEventGoodsCode(shopNo) && goods.UnitPrice == 0))
                                .Select(goods => new ResultJallaFenEventProduct
                                {
                                    order_no = paymentMemInfo.Oid,
                                    good_cd = goods.GoodsCode,
                                    good_nm = goods.GoodsName
                                })
                                .ToList();

                        rp.AddProperty("EventProductList", eventProductList);
                    }
                    catch (Exception ex3)
                    {
                    }

                    return rp;
                }
                else
                {
                    // This log text names AlvafenOrderPayment, so its entries use the same wording
                    // as the terminal payment path's log lines.
                    HelperLogger.Log(LogLevel.ERROR, string.Format("AlvafenOrderPayment Sale Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, orderNo), "", null);

                    resultData.rescode = "1";
                    // A sale failure also reports (1), the same suffix as a failed insert.
                    resultData.resmsg = "결제 실패 했습니다.(1)";

                    rp.AddProperty("ResponseData", resultData);
                    return rp;
                }
            }
            catch (Exception ex)
            {
                HelperLogger.Log(LogLevel.ERROR, string.Format("AlvafenOrderPayment Fail ShopNo={0}, pcNo={1}, OID={2}", shopNo, pcNo, orderNo), "", ex);
                resultData.rescode = "1";
                resultData.resmsg = "결제 실패 했습니다.";

                rp.AddProperty("ResponseData", resultData);
                return rp;
            }
        }
        #endregion
    }
}
