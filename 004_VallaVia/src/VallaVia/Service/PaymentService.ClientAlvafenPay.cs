/*
 * Handles a payment request sent from a shop PC: it checks the request, the PC's usage state and
 * the customer, confirms that the shop's payment settings and the ordered items allow the sale,
 * then records the payment and passes it to the ticket-sale or goods-sale routine. Every exit
 * returns a ResultParameter whose "ResponseData" is one ResultJallaFen, with rescode "1" and a
 * message on failure (most failure messages end in a number from 1 to 12) and rescode "0" on
 * success. SetPaymentInsert runs before the sale, so a failed sale is undone with
 * SetPaymentDelete, plus SetGoodsOrderDelete for add-on goods. A successful result also carries
 * system logs, the safe balance, notifications, event products and sometimes the wait list.
 */
using MySql.Data.MySqlClient;
using VallaVia.Common;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        
        /// <summary>
        /// Runs the checks in a fixed order and returns at the first one that fails, so later
        /// checks can rely on the values that earlier steps have filled in: the identity fields,
        /// useCate, cate, ticketNo and st.
        /// </summary>
        public ResultParameter ClientPaymentAlvafenPay(int shopNo, ReceiveJallaFenPaymentAlvafenPay receiveData)
        {
            ResultParameter result = new ResultParameter();
            // One response object serves every return path; productkey is copied into it before
            // any check, so even a rejected request echoes its key.
            ResultJallaFen ret = new ResultJallaFen();

            // Holds only the rest-time block log on the early exits; after a sale it is replaced
            // by the out parameter of ClientTicketSale or ClientGoodsSale.
            List<ResultSystemLog> arrSystemLog = new List<ResultSystemLog>();
            CommonService _cs = new CommonService();
            SalesTicketService _ts = new SalesTicketService();

            SalesTicket st = new SalesTicket();

            // These reads and Trim calls run before the try block, so a null string field throws
            // to the caller instead of reaching the catch at the end of this method.
            string productkey = receiveData.productkey.Trim();
            int pcNo = receiveData.pc_no;
            string productPaymentType = receiveData.ProductPaymentType.Trim();
            int jallafenNo = receiveData.jallafen_no;
            string cbarcode = receiveData.CBarcode.Trim();
            string useNo = receiveData.useno.Trim();
            string pcbangSerial = receiveData.PcbangSerial.Trim();
            string userMemo = receiveData.UserMemo.Trim();
            int cash = receiveData.Cash;
            int localMemNo = receiveData.LocalMemNo;
            int localMemGradeNo = receiveData.LocalMemGradeNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;

            ret.productkey = productkey;

            string visitKey = "";
            string ticketKey = "";
            // Guest defaults, e.g. memNo 15 gives "손님(15)". They stay in place only when the PC is
            // not in use and the member lookup below is skipped.
            string memName = "손님(" + localMemNo.ToString() + ")";
            string memGradeName = "비회원";
            int sex = 2;
            int age = 0;

            string productName = "";
            string productNames = "";

            // cate defaults to a ticket purchase and may be changed by the item loop.
            // useIsGoodsOrderLeft defaults to Use so that ticket purchases pass the vending check.
            // The add-on limits are loaded only for add-on products.
            int cate = (int)PaymentCate.TicketProduct;
            int useIsGoodsOrderLeft = (int)UseType.Use;
            int addOrderCount = 1;
            int useOrderMinMoney = 0;
            int orderMinMoney = 0;
            int useOrderTime = 0;
            int orderBlockTime = 0;

            int ticketNo = 0;

            // Stays None for direct use, becomes Waiting when a wait-list entry is found and
            // PCUsing when the PC already has a session; later steps branch on it.
            int useCate = (int)UseCateType.None;

            DateTime d1 = DateTime.Now;
            // Formatted once, so every record written for this payment carries the same timestamp.
            string regDate = d1.ToString("yyyy-MM-dd HH:mm:ss");

            int paymentType = 0;

            // The admin name goes into the system logs and into PaymentMember.RegAdmin. The cmd
            // and day outputs are used only to build the unattended-hours message when an item
            // cannot be sold.
            string registingAdmin = _cs.GetMainCounterAccessAdmin(shopNo);
            //계정별정산 사용유무 및 실시간 적용
            bool isGoodsSelfManage = _cs.IsGoodsSelfManage(shopNo, out string cmd, out string day);

            #region 결제방식
            // Only "1", "2" and "3" are mapped; any other value leaves paymentType at 0, which the
            // basic checks reject with (2).
            switch (productPaymentType)
            {
                case "1":
                    paymentType = (int)PaymentMethod.AlvafenPay;
                    break;
                case "2":
                    paymentType = (int)PaymentMethod.AlvafenPayCombine;
                    break;
                case "3":
                    paymentType = (int)PaymentMethod.RenlarenPay;
                    break;
            }
            #endregion

            #region 기본체크
            // A PC number of zero or less is rejected before any database lookup.
            if (pcNo <= 0)
            {
                ret.rescode = "1";
                ret.resmsg = "피카페이 결제에 실패 했습니다.(1)";

                result.AddProperty("ResponseData", ret);
                return result;
            }
            if (paymentType == 0)
            {
                ret.rescode = "1";
                ret.resmsg = "피카페이 결제에 실패 했습니다.(2)";

                result.AddProperty("ResponseData", ret);
                return result;
            }

            PcInfoState pcState = _cs.GetPcInfoState(shopNo, pcNo); //해당 PC정보 가져오기
            PaymentConfig pc = _cs.GetConfigPayment(shopNo);    //결제설정정보

            //아래쿼리보다 회원추가 등을 위해 추가적인 쿼리의 실행을 위해 다른 PC이용시 방지
            int isUsePc = _cs.IsUsePc(shopNo, localMemNo, localMemGradeNo);
            // A nonzero isUsePc is the PC the customer already occupies. For example, isUsePc 5 on
            // a request from PC 7 fails with (3), while 0 lets the request through.
            if (isUsePc > 0 && pcNo != isUsePc)
            {
                ret.rescode = "1";
                ret.resmsg = "피카페이 결제에 실패 했습니다.(3)";

                result.AddProperty("ResponseData", ret);
                return result;
            }
            // A paused PC, or one waiting for settlement, cannot take a payment.
            if (pcState.UseState == PcUseState.PCPAUSE || pcState.UseState == PcUseState.PCCALCWAIT)
            {
                ret.rescode = "1";
                ret.resmsg = "피카페이 결제에 실패 했습니다.(4)";

                result.AddProperty("ResponseData", ret);
                return result;
            }
            // On an in-use PC the requester must match the running session. Grade 1 needs both
            // member number and grade to match. Any other grade needs only the member number to
            // match and the session grade to be above 1, e.g. request 30/grade 3 against session
            // 30/grade 2 passes.
            if (pcState.UseState == PcUseState.PCUSING)
            {
                bool isMemberOk = false;
                if (localMemGradeNo == 1)
                {
                    if (localMemNo == pcUseInfo.MemNo && localMemGradeNo == pcUseInfo.GradeNo)
                    {
                        isMemberOk = true;
                    }
                }
                else
                {
                    if (localMemNo == pcUseInfo.MemNo && pcUseInfo.GradeNo > 1)
                    {
                        isMemberOk = true;
                    }
                }
                if (!isMemberOk)
                {
                    ret.rescode = "1";
                    ret.resmsg = "피카페이 결제에 실패 했습니다.(5)";

                    result.AddProperty("ResponseData", ret);
                    return result;
                }

                // From here the session's keys and identity replace the values sent in the
                // request, so the payment is recorded against the running session.
                useCate = (int)UseCateType.PCUsing;

                visitKey = pcUseInfo.VisitKey;
                ticketKey = pcUseInfo.TicketKey;
                localMemNo = pcUseInfo.MemNo;
                memName = pcUseInfo.MemName;
                localMemGradeNo = pcUseInfo.GradeNo;
                memGradeName = pcUseInfo.GradeName;
                sex = pcUseInfo.Sex;
                age = pcUseInfo.Age;
            }
            else //미사용 상태면
            {
                //실시간 대기
                WaitMember wmi = _cs.GetWaitMemberInfo(shopNo, localMemNo, localMemGradeNo);
                // A non-empty wait-list visit key means the customer is waiting, so that entry's
                // keys are reused. Otherwise new visit and ticket keys are made from pcNo.
                if (wmi.VisitKey != "")//실시간대기 입장키가 있는것은 실시간대기다.
                {
                    useCate = (int)UseCateType.Waiting;

                    visitKey = wmi.VisitKey;
                    ticketKey = wmi.TicketKey;
                }
                else //입장키가없는것은 바로사용이다.
                {
                    visitKey = HelperCommon.GetVisitKey(pcNo);
                    ticketKey = HelperCommon.GetTicketKey(pcNo);
                }
                //회원
                if (localMemNo > 0 && localMemGradeNo > 1)
                {
                    Member member;
                    if (_cs.GetMemberInfo(shopNo, localMemNo, out member) == 0)
                    {
                        ret.rescode = "1";
                        ret.resmsg = "피카페이 결제에 실패 했습니다.(6)";

                        result.AddProperty("ResponseData", ret);
                        return result;
                    }

                    memName = member.MemName;
                    localMemGradeNo = member.MemGrade;
                    memGradeName = member.MemGradeName;
                    // An empty sex value falls back to 2. Any other value goes through int.Parse,
                    // which throws on non-numeric text outside the try block.
                    sex = member.MemSex == "" ? 2 : int.Parse(member.MemSex);
                    age = HelperCommon.GetAge(member.MemBirth, 1); //나이구하기
                }
            }
            #endregion
            //제휴여부.
            if (pc.IsJallaFenIntegrated != (int)UseType.Use || pc.IsAlvafenPayEnabled != (int)UseType.Use)
            {
                ret.rescode = "1";
                ret.resmsg = "피카페이 결제에 실패 했습니다.(7)";

                result.AddProperty("ResponseData", ret);
                return result;
            }

            //총금액체크
            if (cash <= 0)
            {
                ret.rescode = "1";
                ret.resmsg = "피카페이 결제에 실패 했습니다.(8)";

                result.AddProperty("ResponseData", ret);
                return result;
            }

            #region 물품상품 데이터 확인 처리
            // Each item can reset cate, so the last item that is not a PaidItem decides the
            // category. A BottomItem sets add-on. A PaidItem changes nothing. Any other type sets
            // ticket and parses its code into ticketNo, which throws on non-numeric codes.
            int index = 0;
            foreach (ReceiveJallaFenPaymentProductItem product in receiveData.ProductItems)
            {
                index++;
                string sellType = product.SellType.Trim();
                if (sellType == ((int)GoodsOrderType.BottomItem).ToString()) //추가상품(먹거리추가)
                {
                    cate = (int)PaymentCate.AddProduct;
                }
                else if (sellType != ((int)GoodsOrderType.PaidItem).ToString()) //배터리결제 제외
                {
                    string goodsCode = product.ProductCode.Trim();
                    cate = (int)PaymentCate.TicketProduct;
                    ticketNo = int.Parse(goodsCode);
                }

                if (index == 1)
                {
                    productName = product.ProductName.Trim();
                }
                // For items A×1 and B×2 this builds "A(1), B(2)", and the block below turns
                // productName into "A 외 1건".
                productNames += (productNames.Length > 0 ? ", " : "") + product.ProductName.Trim() + "(" + product.ProductCount.ToString() + ")";
            }
            // With an empty item list, productName stays "", cate stays ticket and ticketNo stays
            // 0, so the ticket lookup decides the outcome.
            if (receiveData.ProductItems.Count > 1)
            {
                productName += " 외 " + (receiveData.ProductItems.Count - 1).ToString() + "건";
            }
            //추가상품
            if (cate == (int)PaymentCate.AddProduct)
            {
                // Vending settings are loaded only for add-on orders. Their UseAlvafenPay value
                // replaces the default Use in useIsGoodsOrderLeft and so drives the next check.
                GoodsOrderDefault gs = _cs.GetConfigGoodsOrder(shopNo); //자판설정
                useIsGoodsOrderLeft = gs.UseAlvafenPay;
                addOrderCount = gs.AddOrderCount;
                //최소주문 금액
                useOrderMinMoney = gs.UseOrderMinMoney;
                orderMinMoney = gs.OrderMinMoney;
                useOrderTime = gs.UseOrderTime;
                orderBlockTime = gs.OrderBlockTime;
            }
            #endregion  물품상품

            #region 상품판매 조건 확인 Price
            //구독결제(네이버페이, 피카페이)
            if (pc.RenlarenPayStoreCode != "" && pc.IsRenlarenPayEnabled == (int)UseType.Use)
            {
                //아무것도 아님.
            }
            else
            {
                //추가상품(먹거리, 배터리)
                if (pc.IsAlvafenPayEnabled == (int)UseType.Use && useIsGoodsOrderLeft == (int)UseType.Use)
                {
                    //아무것도 아님
                }
                else
                {
                    // Reached only when the subscription store code is empty or that payment is
                    // off. Because IsAlvafenPayEnabled was already required earlier and tickets
                    // keep useIsGoodsOrderLeft at Use, only an add-on order whose vending setting
                    // is not Use ends here.
                    ret.rescode = "1";
                    ret.resmsg = "피카페이 결제에 실패 했습니다.(9)";

                    result.AddProperty("ResponseData", ret);
                    return result;
                }
            }

            //자유이용권 상품 데이터 확인
            if (cate == (int)PaymentCate.TicketProduct)
            {
                // Fills st, which the UseGoods check below and ClientTicketSale both read; an
                // unknown ticket number fails with (10).
                if (_ts.GetTicketInfo(shopNo, ticketNo, out st) == false)
                {
                    ret.rescode = "1";
                    ret.resmsg = "피카페이 결제에 실패 했습니다.(10)";

                    result.AddProperty("ResponseData", ret);
                    return result;
                }
            }

            //절대시간 판매인지 확인
            if (cate == (int)PaymentCate.TicketProduct && st.UseGoods == (int)UseType.Use)
            {
                // During rest time the order is blocked, and a RESTTIME_ORDER_BLOCK log is
                // returned alongside the response for the caller.
                if (_cs.IsGoodsRestTime(shopNo, out string alvafenWaitTimeFr, out string alvafenWaitTimeTo) == true)
                {
                    SystemLogService arrSystemLog2 = new SystemLogService();
                    ResultSystemLog systemLogItem = arrSystemLog2.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RESTTIME_ORDER_BLOCK,
                        "휴게시간 적용으로 " + pcNo.ToString() + "번PC의 상품주문 차단", localMemNo, memName, localMemGradeNo, visitKey, ticketKey, paymentType.ToString(), registingAdmin);
                    arrSystemLog.Add(systemLogItem);

                    ret.rescode = "1";
                    ret.resmsg = "휴게시간 적용으로 상품주문을 차단하였습니다.";

                    result.AddProperty("ResponseData", ret);
                    result.AddProperty("SystemLog", arrSystemLog);
                    return result;
                }

                // isGoods starts false, so a ticket with no linked goods is rejected with the
                // not-sellable message and an empty goods name.
                bool isGoods = false;
                int isSoldOut = 0;
                string ticketGoodsName = "";
                IEnumerable<SalesTicketGoods> storyCollection = _ts.GetTicketGoods(shopNo, ticketNo);
                foreach (SalesTicketGoods row in storyCollection)//상품 판매할수있는지 확인
                {
                    ticketGoodsName = row.GoodsName;

                    Goods goods;
                    // Each linked goods is checked with count 0 and the TopItem order type. The
                    // first goods that cannot be sold, or is sold out, stops the loop, and its
                    // name is used in the message.
                    isGoods = GetSalesGoodsCheck(shopNo, row.GoodsNo, 0, (int)GoodsOrderType.TopItem, false, out goods);
                    if (isGoods == false)
                    {
                        break;
                    }

                    if (goods.IsSoldOut == (int)UseType.Use)
                    {
                        isSoldOut = goods.IsSoldOut;
                        break;
                    }
                }
                if (isGoods == false)
                {
                    string soldOutMessage = "";
                    // With self-management on, the message shows the cmd ~ day window. Otherwise
                    // it names the goods that failed the check.
                    if (isGoodsSelfManage == true)
                    {
                        soldOutMessage = "[" + cmd + " ~ " + day + "]";
                        soldOutMessage += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                    }
                    else
                    {
                        soldOutMessage = "[" + ticketGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                    }

                    ret.rescode = "1";
                    ret.resmsg = soldOutMessage;

                    result.AddProperty("ResponseData", ret);
                    return result;
                }
                if (isSoldOut == (int)UseType.Use)
                {
                    ret.rescode = "1";
                    ret.resmsg = "[" + ticketGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";

                    result.AddProperty("ResponseData", ret);
                    return result;
                }
            }
            //추가상품 판매시 체크
            if (cate == (int)PaymentCate.AddProduct)
            {
                // The order-count, minimum-amount and remaining-time limits apply only to a PC
                // already in use. For example, addOrderCount 1 with one pending order fails, and
                // cash 4000 against a 5000 minimum fails. The remaining time is read from the
                // session data sent with the request, as it stood before this payment.
                if (useCate == (int)UseCateType.PCUsing)
                {
                    //추가상품 갯수 확인
                    if (_cs.GetGoodsSaleWaitingCount(shopNo, pcNo, visitKey) >= addOrderCount)
                    {
                        ret.rescode = "1";
                        ret.resmsg = "피카페이 결제에 실패 했습니다.(추가주문 개수가 초과 되었습니다.)";

                        result.AddProperty("ResponseData", ret);
                        return result;
                    }

                    //최소주문 금액
                    if (useOrderMinMoney == (int)UseType.Use && cash < orderMinMoney)
                    {
                        ret.rescode = "1";
                        ret.resmsg = "최소주문 금액은 " + HelperCommon.AddComma(orderMinMoney) + "원 입니다.\n금액 확인 후 다시 시도해 주세요.";

                        result.AddProperty("ResponseData", ret);
                        return result;
                    }

                    //먹을 수 있는 시간내
                    //결제전의 PC시간으로 체크.
                    if (useOrderTime == (int)UseType.Use && pcUseInfo.RemainTime < orderBlockTime) //남은 이용 시간(PC)
                    {
                        ret.rescode = "1";
                        ret.resmsg = "요금제 " + orderBlockTime.ToString() + "분 미만으로 요금제, 먹거리를 구매 할 수 없습니다. 카운터 또는 키오스크에서 요금제 구매 후 다시 시도해 주세요.";

                        result.AddProperty("ResponseData", ret);
                        return result;
                    }
                }

                // Unlike the limits above, the rest-time block applies to add-on orders in every
                // use state.
                if (_cs.IsGoodsRestTime(shopNo, out string alvafenWaitTimeFr, out string alvafenWaitTimeTo) == true)
                {
                    SystemLogService arrSystemLog2 = new SystemLogService();
                    ResultSystemLog systemLogItem = arrSystemLog2.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RESTTIME_ORDER_BLOCK,
                        "휴게시간 적용으로 " + pcNo.ToString() + "번PC의 상품주문 차단", localMemNo, memName, localMemGradeNo, visitKey, ticketKey, paymentType.ToString(), registingAdmin);
                    arrSystemLog.Add(systemLogItem);

                    ret.rescode = "1";
                    ret.resmsg = "휴게시간 적용으로 상품주문을 차단하였습니다.";

                    result.AddProperty("ResponseData", ret);
                    result.AddProperty("SystemLog", arrSystemLog);
                    return result;
                }

                bool isGoods = false;
                int isSoldOut = 0;
                string ticketGoodsName = "";
                // Each received item is checked with its own count and its ParentCode as the order
                // type. An empty list leaves isGoods false and is rejected, and non-numeric codes
                // throw from int.Parse outside the try block.
                foreach (ReceiveJallaFenPaymentProductItem productInfo in receiveData.ProductItems)
                {
                    ticketGoodsName = productInfo.ProductName.Trim();

                    int productCode = int.Parse(productInfo.ProductCode.Trim());
                    int productCount = productInfo.ProductCount;
                    int parentCode = int.Parse(productInfo.ParentCode.Trim());

                    Goods goods;
                    isGoods = GetSalesGoodsCheck(shopNo, productCode, productCount, parentCode, false, out goods);
                    if (isGoods == false)
                    {
                        break;
                    }

                    if (goods.IsSoldOut == (int)UseType.Use)
                    {
                        isSoldOut = goods.IsSoldOut;
                        break;
                    }
                }
                if (isGoods == false)
                {
                    string soldOutMessage = "";
                    if (isGoodsSelfManage == true)
                    {
                        soldOutMessage = "[" + cmd + " ~ " + day + "]";
                        soldOutMessage += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                    }
                    else
                    {
                        soldOutMessage = "[" + ticketGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                    }

                    ret.rescode = "1";
                    ret.resmsg = soldOutMessage;

                    result.AddProperty("ResponseData", ret);
                    return result;
                }
                if (isSoldOut == (int)UseType.Use)
                {
                    ret.rescode = "1";
                    ret.resmsg = "[" + ticketGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";

                    result.AddProperty("ResponseData", ret);
                    return result;
                }
            }
            #endregion

            #region 결제/영수증
            // Only recording and sale run inside this try; any exception here is logged with OID
            // and TID, and a generic failure is returned.
            try
            {
                string shopName = _cs.GetShopName(shopNo);//매장명

                // Oid carries the request's serial, which is the same value SetPaymentDelete
                // receives if the sale fails. Kiosk and counter fields are set to zero or empty.
                PaymentMember pm = new PaymentMember
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = localMemNo,
                    MemName = memName,
                    GradeNo = localMemGradeNo,
                    GradeName = memGradeName,
                    MemSex = sex,
                    MemAge = age,
                    UnionMemNo = jallafenNo,
                    Oid = pcbangSerial,
                    PaymentType = paymentType,
                    KioskNo = 0,
                    KioskTid = "",
                    ShopName = shopName,
                    RegDate = regDate,
                    RegAdmin = registingAdmin,
                    CounterNo = 0,
                    CounterIp = ""
                };

                // The full cash amount is both total and amount with no discount, and the status
                // is Before until the sale routine runs.
                Payment p = new Payment
                {
                    Cate = cate,
                    GoodsName = productName,
                    TotalAmount = cash,
                    Amount = cash,
                    DiscountAmount = 0,
                    Status = (int)SaleStatus.Before,
                    Detail = productNames
                };

                List<PaymentDetail> pd = new List<PaymentDetail>();
                // A detail row holding the request's useNo as Tid and its barcode is added only
                // for AlvafenPay; the other two payment types are inserted with an empty detail
                // list.
                if (paymentType == (int)PaymentMethod.AlvafenPay) //현금일 경우
                {
                    PaymentDetail pd1 = new PaymentDetail
                    {
                        Tid = useNo,
                        Amount = cash,
                        Status = (int)SaleStatus.Before,
                        PaymentType = (int)PaymentMethod.AlvafenPay,
                        Barcode = cbarcode
                    };
                    pd.Add(pd1);
                }

                // The payment is inserted before the sale; an insert failure returns (11) and no
                // sale is attempted.
                if (!SetPaymentInsert(pm, p, pd))
                {
                    ret.rescode = "1";
                    ret.resmsg = "피카페이 결제에 실패 했습니다.(11)";

                    result.AddProperty("ResponseData", ret);
                    return result;
                }

                // cate is always one of the two categories here, so exactly one sale routine runs
                // and its out parameter replaces arrSystemLog.
                bool resultSale = false;
                if (cate == (int)PaymentCate.TicketProduct)
                {
                    resultSale = ClientTicketSale(pm, st, cash, useCate, isGoodsSelfManage, out arrSystemLog, (int)OrderJustiType.Date, (int)OrderQRSaleType.None);
                }
                else if (cate == (int)PaymentCate.AddProduct)
                {
                    resultSale = ClientGoodsSale(pm, receiveData.ProductItems, cash, userMemo, isGoodsSelfManage, out arrSystemLog, (int)OrderJustiType.Date, (int)OrderQRSaleType.None);
                }

                if (resultSale)//판매성공
                {
                    MainService _ms = new MainService();

                    // The success response also carries the sale logs and the safe balance from
                    // MainService.
                    ret.rescode = "0";
                    ret.resmsg = "피카페이 결제에 성공 했습니다.";

                    result.AddProperty("ResponseData", ret);

                    result.AddProperty("SystemLog", arrSystemLog); //로그 추가
                    result.AddProperty("SafeMoeny", _ms.GetSafeMoeny(shopNo)); //금고잔액 가져오기.

                    // The wait list is returned only for ticket sales where the PC had no running
                    // session.
                    if (cate == (int)PaymentCate.TicketProduct && useCate != (int)UseCateType.PCUsing)
                    {
                        result.AddProperty("WaitMemeberList", _ms.GetWaitMemberList(shopNo));//실시간대기 인원 가져오기
                    }

                    // The sale routine may return a null log list, in which case no NotifyList is
                    // added at all.
                    if (arrSystemLog != null)
                    {
                        List<ResultNotify> notifyList = new List<ResultNotify>();
                        if (useCate == (int)UseCateType.PCUsing && localMemGradeNo > 1)
                        {
                            // Passes both the member's total spending and the total before this
                            // payment, e.g. 52000 and 52000 - 3000 = 49000.
                            long tot_usemoney = _cs.GetMemberTotUseMoney(shopNo, localMemNo);
                            notifyList = _cs.CheckTableNotifyOnUseMoney(shopNo, pcNo, tot_usemoney, (tot_usemoney - cash));
                        }

                        // Sale logs in the limit categories become event notifications for the PC,
                        // with the message type written as a numeric string.
                        if (arrSystemLog.Any(o => o.cate == (int)SystemLogCateEnum.LIMIT_COUNT_BLOCK)) //시간주문갯수차단
                        {
                            notifyList.Add(new ResultNotify
                            {
                                PcNo = pcNo,
                                PositionType = (int)NotifyPositionType.Both,
                                NotiType = (int)NotifyType.EventType,
                                NotiMsg = ((int)NotifyMsgType.AddOrder).ToString()
                            });
                        }
                        if (arrSystemLog.Any(o => o.cate == (int)SystemLogCateEnum.LIMIT_USE_AMOUNT_POINT)) //이용한도 포인트도달
                        {
                            notifyList.Add(new ResultNotify
                            {
                                PcNo = pcNo,
                                PositionType = (int)NotifyPositionType.Both,
                                NotiType = (int)NotifyType.EventType,
                                NotiMsg = ((int)NotifyMsgType.ReachPoint).ToString()
                            });
                        }

                        result.AddProperty("NotifyList", notifyList);//결과에 알림 데이터 추가
                        notifyList = null;
                    }

                    // Errors while building the event-product list are swallowed, so a sale that
                    // has already succeeded is still reported as a success.
                    try //클라 자리배치도 이벤트상품 리스트(첨부파일 작동 메세지 클라에 보낼려고..)
                    {
                        if (receiveData.ProductItems.Count > 0)
                        {
                            //물품 중 이벤트 상품리스트를 전달 받음
                            List<ResultJallaFenEventProduct> fileInfoResults = receiveData.ProductItems
                                .Where(x => x.IsEventProductAndHasFile)  // 조건 1: 이벤트 여부
                                .Select(client => new ResultJallaFenEventProduct
                                {
                                    ProductCode = client.ProductCode,
                                    ProductName = client.ProductName,
                                    IsEventProductAndHasFile = client.IsEventProductAndHasFile,
                                })
                                .ToList();

                            result.AddProperty("EventProductList", fileInfoResults);//결과에 작동여부본리스트 추가
                        }
                    }
                    catch { }

                    _ms = null;

                    return result;
                }
                else
                {
                    // A failed sale removes the payment row inserted above, matched by shop,
                    // serial, member and visit key; add-on orders also remove their goods order.
                    SetPaymentDelete(shopNo, pcbangSerial, localMemNo, visitKey);

                    if (cate == (int)PaymentCate.AddProduct)
                    {
                        SetGoodsOrderDelete(shopNo, pcbangSerial, localMemNo, visitKey);
                    }

                    // The log line records OID, TID, payment type and category so the failed sale
                    // can be traced.
                    HelperLogger.Log(LogLevel.ERROR,
                    string.Format("ClientPaymentAlvafenPay Sale Fail ShopNo={0}, pcNo={1}, OID={2}, TID={3}, PaymentType={4}, cate={5}", shopNo, pcNo, pcbangSerial, useNo, paymentType, cate), "");

                    ret.rescode = "1";
                    ret.resmsg = "피카페이 결제에 실패 했습니다.(12)";

                    result.AddProperty("ResponseData", ret);
                    return result;
                }
            }
            catch (Exception ex)
            {
                // The catch message carries no number, which sets it apart from the numbered
                // failures above.
                HelperLogger.Log(LogLevel.ERROR,
                string.Format("ClientPaymentAlvafenPay Fail ShopNo={0}, pcNo={1}, OID={2}, TID={3}", shopNo, pcNo, pcbangSerial, useNo), "", ex);

                ret.rescode = "1";
                ret.resmsg = "피카페이 결제에 실패 했습니다.";

                result.AddProperty("ResponseData", ret);
                return result;
            }
            #endregion
        }
    }
}
