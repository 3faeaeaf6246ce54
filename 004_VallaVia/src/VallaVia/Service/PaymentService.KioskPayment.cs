/*
 * Handles one kiosk purchase for a shop: a ticket (time plan), goods with options, or both, paid
 * by barcode, device or QR method. KioskPayment first loads the ticket and the member, then finds
 * whether that member already sits at a seat or is on the waiting list, and refuses seats that are
 * busy, waiting for settlement or under maintenance. When IsCheckRequest is 1 it only checks rest
 * time, sale hours, stock and order limits, then returns without writing anything. Otherwise it
 * writes one payment record under a single OID and runs KioskGoodsSale before KioskTicketSale. On
 * success it adds system logs, the waiting list, safe money and client notifications to the
 * result; if a sale fails, it deletes the payment and goods order rows stored under that OID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using Dapper;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        // kiosk 결제요청 - 웹키오스크V2
        public ResultParameter KioskPayment(int shopNo, ReceiveKioskPayment receiveData)
        {
            // resultData is the property bag returned to the caller. Every exit path adds
            // "ResponseData" holding resData. Only some paths also add "SystemLog", "NotifyList",
            // "PcUseInfo", "WaitMemeberList" or "SafeMoeny", so callers must not expect those keys
            // on failures.
            var resultData = new ResultParameter();

            // systemLogList collects entries from rest-time blocks and from both sale helpers.
            // notifyList is filled only on the success path, and the BaseFee and GoodsCalculate
            // checks near the end read systemLogList to decide which client modals to open.
            var resData = new ResultKioskPayment();
            var systemLogList = new List<ResultSystemLog>();
            var notifyList = new List<ResultNotify>();
            var commonService = new CommonService();
            var salesTicketService = new SalesTicketService();

            // Both start as empty objects, so later readers still get an instance when no lookup
            // ran. KioskTicketSale and the counter colour loop read memberInfo, and the goods-name
            // logic reads ticketInfo. The lookups replace them through their out parameters.
            var memberInfo = new Member();
            var ticketInfo = new SalesTicket();

            //결제 OID 생성(
            string paymentOid = "";

            //결제인증 정보에 쓰이는 정보들(로그인할 회원번호 또는 비회원 매장카드번호)
            string visitKey = "";
            // visitKey and ticketKey stay empty unless the member is found seated or waiting.
            // Empty values are generated from pcNo only after the check-only branch has returned,
            // so a validation request never creates keys.
            string ticketKey = "";

            //수신값 처리
            int kioskNo = receiveData.KioskNo;
            // checkRequest decides whether the method stops after validation (the early return
            // inside the checkRequest == 1 block) or goes on to write the payment.
            int checkRequest = receiveData.IsCheckRequest;
            string kioskTid = receiveData.KioskTid;
            int isMember = receiveData.IsMember;
            int memId = HelperCommon.NullVal(receiveData.MemId, 0);

            // For non-members memberNo is a shop card number and may be 0. With 0, no session and
            // isMember 0, a free card is issued just before the payment is written.
            int memberNo = receiveData.MemberNo;
            // pcNo can be rewritten further down: set to 0 for members with IsTemp 2, replaced by
            // the member's current seat when no seat was requested, or set to 0 for goods-only
            // orders that lack a Login session.
            int pcNo = receiveData.PcNo;
            int ticketNo = receiveData.TicketNo;
            int ticketPrice = receiveData.TicketPrice;
            int payMethod = receiveData.PayMethod;
            string kakaoPayBarcode = receiveData.KakaoPayBarcode;
            string craftBoxKey = receiveData.CraftBoxKey;
            int isJallafen = receiveData.IsJallafen;

            // totalPrice is stored as TotalAmount, Amount and the detail Amount with no discount
            // applied. ticketPrice travels separately and only reaches KioskTicketSale.
            int totalPrice = receiveData.TotalPrice;
            //수신값 처리

            resData.KioskNo = kioskNo;
            // KioskNo and KioskTid are echoed in every response, failures included, so the kiosk
            // can match the reply to its own transaction.
            resData.KioskTid = kioskTid;

            //변경사항 : 비회원 결제건 주문 성공후 결제내역 팝업창 표시되도록 KioskNo, KioskTid 수신받아 응답처리
            //변경사항 : 키오스크 요금제구매, 상품구매에서 요금제, 상품에 대한 판매여부 체크 후 차단

            //Output value--
            //결제정보
            string visitMemberName = "손님(" + memberNo.ToString() + ")"; 

            // These defaults describe a non-member: grade 1, unknown sex and age 0, with the name
            // built from memberNo (for example memberNo 5 gives 손님(5)). A member lookup or a
            // seated or waiting record overwrites them.
            int visitMemberGradeNo = 1;
            string visitMemberGradeName = "비회원";
            int visitMemberSex = (int)EnumMemberGender.Unknown;
            int visitMemberAge = 0;

            // One timestamp, taken before any database work, becomes RegDate on the payment
            // header, so it does not reflect the moment of the insert.
            string nowDatetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            //(1)셀프판매상품(24시간 판매상품)으로(2)현재날짜가 휴게시간인지 여부 체크
            bool isPossibleSaleResult = commonService.IsGoodsSelfManage(shopNo, out string possibleStartHour, out string possibleEndHour);

            //주문시 사용할 관리자 키(권한레벨이 3 또는 4이고 기기가 카운터인 관리자 ) 지정
            string mainCounterAccessAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            int payType = 0;
            // PayMethod maps to PayTypeEnum as 1 → BARCODE, 2 → PAYCO and 3 → SAMSUNG; any other
            // value, including 0, becomes ETC. payType is stored on PaymentMember and
            // PaymentDetail and written into system logs as text.
            switch (payMethod)
            {
                case 1: //Barcode
                    payType = (int)PayTypeEnum.BARCODE;
                    break;
                case 2: //OnlyDevice(PAYCO)
                    payType = (int)PayTypeEnum.PAYCO;
                    break;
                case 3: //qrcode(SAMSUNG)
                    payType = (int)PayTypeEnum.SAMSUNG;
                    break;
                default:
                    payType = (int)PayTypeEnum.ETC;
                    break;
            }
            //Output value--

            try
            {
                //(1)요금제 정보 확인
                if (ticketNo > 0)
                {
                    // The ticket is looked up only when ticketNo > 0. A failed lookup returns
                    // TICKET_NOT_FOUND_31 before the member or seat is examined. With ticketNo 0,
                    // ticketInfo stays the empty default.
                    if (salesTicketService.GetTicketInfo(shopNo, ticketNo, out ticketInfo) != true)
                    {
                        resData.ResultCode = (int)ResultCodeEnum.TICKET_NOT_FOUND_31;
                        resData.ResultMsg = "요금제를 찾을 수 없습니다.";
                        resultData.AddProperty("ResponseData", resData);
                        return resultData;
                    }
                }

                //(2)회원 구매인경우 회원정보 가져오기
                if (isMember == 1)
                {
                    // A return of 0 means the member was not found. The request ends with
                    // MEMBER_NOT_FOUND_28 and nothing is written.
                    if (commonService.GetMemberInfo(shopNo, memberNo, out memberInfo) == 0)
                    {
                        resData.ResultCode = (int)ResultCodeEnum.MEMBER_NOT_FOUND_28;
                        resData.ResultMsg = "회원을 찾을 수 없습니다.";
                        resultData.AddProperty("ResponseData", resData);
                        return resultData;
                    }

                    visitMemberName = memberInfo.MemName;
                    visitMemberGradeNo = memberInfo.MemGrade;
                    visitMemberGradeName = memberInfo.MemGradeName;
                    // An empty MemSex maps to Unknown. Any other value goes through int.Parse, so
                    // a non-numeric value throws and ends in the outer catch as a generic failure.
                    visitMemberSex = memberInfo.MemSex == "" ? (int)EnumMemberGender.Unknown : int.Parse(memberInfo.MemSex);
                    visitMemberAge = HelperCommon.GetAge(memberInfo.MemBirth);//만나이

                    // For IsTemp 2 the requested seat is dropped. The seat logic below then takes
                    // the no-seat branch and adopts the member's current seat if there is one.
                    if (memberInfo.IsTemp == 2)
                    {
                        pcNo = 0;
                    }
                }

                //결제 성공후 좌석 로그인할때 로그인상태인지 확인하는 용도
                int loginState = 0;
                PcInfoDetailCheck checkPcInfo;
                WaitMember waitMemberInfo;
                // The two branches differ only in how a current seat is handled. With a requested
                // pcNo, a seat elsewhere is refused with ALREADY_USING_1. Without one, the current
                // seat becomes pcNo. In both branches a seat in PCCALCWAIT is refused, and a
                // waiting entry with a non-empty VisitKey sets loginState 2.
                if (memberNo > 0 && pcNo > 0)
                {
                    // IsUsePc returns the table the member is using. Only a positive value counts
                    // as seated, so 0 or a negative value falls through to the waiting-list check.
                    int thisTableNo = commonService.IsUsePc(shopNo, memberNo, visitMemberGradeNo);
                    if (thisTableNo > 0)
                    {
                        if (pcNo != thisTableNo)
                        {
                            resData.ResultCode = (int)ResultCodeEnum.ALREADY_USING_1;
                            // The message names the occupied table; for thisTableNo 7 it reads "7번
                            // 자리에서 사용중입니다."
                            resData.ResultMsg = thisTableNo.ToString() + "번 자리에서 사용중입니다.";
                            resultData.AddProperty("ResponseData", resData);
                            return resultData;
                        }

                        // The seat's use state is read again here so that a member waiting for
                        // settlement cannot add purchases to that session.
                        checkPcInfo = commonService.GetPcUseInfoCheck(shopNo, thisTableNo);
                        if (checkPcInfo.UseState == PcUseState.PCCALCWAIT)
                        {
                            resData.ResultCode = (int)ResultCodeEnum.ALREADY_USING_1;
                            resData.ResultMsg = "계산대기 회원입니다.";
                            resultData.AddProperty("ResponseData", resData);
                            return resultData;
                        }

                        // loginState 1 is later compared with LoginStateEnum.Login. That
                        // comparison gates the extra-order limit, the order block time, the pcNo
                        // reset for goods-only orders and the debt notification refresh.
                        loginState = 1;
                        //결제할 VisitKey가 없는 케이스일때는 시간/음식/상품 구매하기 전에 DB에서 참조해주기
                        visitKey = checkPcInfo.VisitKey;
                        // Reusing the running session's keys attaches this purchase, and the OID
                        // derived from visitKey, to the existing session instead of starting a new
                        // one.
                        ticketKey = checkPcInfo.TicketKey;
                        visitMemberName = checkPcInfo.MemName;
                    }
                    else
                    {
                        waitMemberInfo = commonService.GetWaitMemberInfo(shopNo, memberNo, visitMemberGradeNo);
                        // An empty VisitKey from GetWaitMemberInfo means no waiting entry exists,
                        // so loginState stays 0 and the keys stay empty.
                        if (waitMemberInfo.VisitKey != "")
                        {
                            // loginState 2 reuses the waiting session's keys but is not Login.
                            // Goods-only orders therefore still lose their pcNo later.
                            loginState = 2;
                            //결제할 VisitKey가 없는 케이스일때는 시간/음식/상품 구매하기 전에 DB에서 참조해주기
                            visitKey = waitMemberInfo.VisitKey;
                            ticketKey = waitMemberInfo.TicketKey;
                            visitMemberName = waitMemberInfo.MemName;
                        }
                    }
                }
                else if(memberNo > 0)
                {
                    int thisTableNo = commonService.IsUsePc(shopNo, memberNo, visitMemberGradeNo);
                    if (thisTableNo > 0)
                    {
                        checkPcInfo = commonService.GetPcUseInfoCheck(shopNo, thisTableNo);
                        if (checkPcInfo.UseState == PcUseState.PCCALCWAIT)
                        {
                            resData.ResultCode = (int)ResultCodeEnum.ALREADY_USING_1;
                            resData.ResultMsg = "계산대기 회원입니다.";
                            resultData.AddProperty("ResponseData", resData);
                            return resultData;
                        }

                        loginState = 1;
                        // With no seat requested, the seat the member already occupies becomes the
                        // target of this purchase.
                        pcNo = thisTableNo;
                        //결제할 VisitKey가 없는 케이스일때는 시간/음식/상품 구매하기 전에 DB에서 참조해주기
                        visitKey = checkPcInfo.VisitKey;
                        ticketKey = checkPcInfo.TicketKey;
                        visitMemberName = checkPcInfo.MemName;
                    }
                    else
                    {
                        waitMemberInfo = commonService.GetWaitMemberInfo(shopNo, memberNo, visitMemberGradeNo);
                        if (waitMemberInfo.VisitKey != "")
                        {
                            loginState = 2;
                            //결제할 VisitKey가 없는 케이스일때는 시간/음식/상품 구매하기 전에 DB에서 참조해주기
                            visitKey = waitMemberInfo.VisitKey;
                            ticketKey = waitMemberInfo.TicketKey;
                            visitMemberName = waitMemberInfo.MemName;
                        }
                    }
                }

                // This runs only when no seated or waiting session was found and a seat is
                // targeted. The busy test comes first, so a seat that is both occupied and in
                // trouble reports USE_OTHER_NOW_24.
                if (loginState == (int)LoginStateEnum.NeverLogined && pcNo > 0)
                {
                    PcInfoState pcState = commonService.GetPcInfoState(shopNo, pcNo);
                    if (pcState.UseState != PcUseState.LIVING)
                    {
                        resData.ResultCode = (int)ResultCodeEnum.USE_OTHER_NOW_24;
                        resData.ResultMsg = "해당 좌석에 다른 손님이 이용 중입니다.";
                        resultData.AddProperty("ResponseData", resData);
                        return resultData;
                    }

                    //점검중인 좌석 체크
                    if (pcState.Trouble == true)
                    {
                        resData.ResultCode = (int)ResultCodeEnum.TROUBLE_PC_32;
                        resData.ResultMsg = "점검중인 좌석입니다.";
                        resultData.AddProperty("ResponseData", resData);
                        return resultData;
                    }
                }

                //판매여부 업데이트 - 웹키오스크V2
                if (checkRequest == 1)//체크만 하는 단계인지 여부(1이면 체크, 0이면 결제실행)
                {
                    // Service goods bundled with a ticket are checked only when the ticket has
                    // UseGoods 1. Rest time is tested before any item, and it blocks the whole
                    // request.
                    if(ticketNo > 0 && ticketInfo.UseGoods == 1)
                    {
                        //요금제구매시 상품사용한다면 추가된상품체크 + 현재판매시간대 체크
                        if (commonService.IsGoodsRestTime(shopNo, out string goodsStartTime, out string goodsEndTime))
                        {
                            SystemLogService systemLogService = new SystemLogService();
                            // The rest-time block is written through SetSystemLog and returned
                            // under "SystemLog", even though this is only a check request.
                            ResultSystemLog saveResult = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RESTTIME_ORDER_BLOCK
                                                                            , "휴게시간 적용으로 " + pcNo.ToString() + "번PC의 상품주문 차단"
                                                                            , memberNo, visitMemberName, visitMemberGradeNo, visitKey, ticketKey, payType.ToString(), mainCounterAccessAdmin);
                            systemLogList.Add(saveResult);

                            resData.ResultCode = (int)ResultCodeEnum.FAIL;
                            resData.ResultMsg = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                            resultData.AddProperty("ResponseData", resData);
                            resultData.AddProperty("SystemLog", systemLogList);
                            return resultData;
                        }

                        //첨부제품 사용하는 경우 판매여부 체크로직 추가 2022-09-13
                        bool isSalesCheck = true;
                        int isSoldOutCheck = 0;
                        string nowSoldOutGoodsName = "";
                        // Each service good is checked with count 1. The loop stops at the first
                        // item that is not on sale or is sold out, and nowSoldOutGoodsName keeps
                        // that item's trimmed name for the message.
                        if (receiveData.ServiceGoods.Count > 0)
                        {
                            //상품(재고 품절인 경우 메세지 표시)
                            Goods checkGoodsInfo;
                            foreach (ReceiveKioskPaymenServiceGoods serviceIndex in receiveData.ServiceGoods)
                            {
                                nowSoldOutGoodsName = serviceIndex.GoodsName.Trim();
                                int goodsNo = serviceIndex.GoodsNo;
                                // checkGoodsInfo is read only after this returns true. A false
                                // result ends the loop before IsSoldOut is looked at.
                                isSalesCheck = GetSalesGoodsCheck(shopNo, goodsNo, 1, 1, false, out checkGoodsInfo);
                                if (isSalesCheck == false)
                                {
                                    break;
                                }

                                if (checkGoodsInfo.IsSoldOut == (int)GoodsSoldOutEnum.SOLDOUT)
                                {//재고 품절인 경우 메세지 표시
                                    isSoldOutCheck = checkGoodsInfo.IsSoldOut;
                                    break;
                                }
                            }
                        }

                        // Not on sale outranks sold out. When isPossibleSaleResult is true the
                        // message shows the self-managed hour range from IsGoodsSelfManage,
                        // whichever item failed; otherwise it names the failing item.
                        if (isSalesCheck == false)
                        {
                            string nowMessage;
                            if (isPossibleSaleResult)//무인시간 상품
                            {
                                nowMessage = "[" + possibleStartHour + " ~ " + possibleEndHour + "]";
                                nowMessage += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                            }
                            else
                            {
                                nowMessage = "[" + nowSoldOutGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                            }
                            resData.ResultCode = (int)ResultCodeEnum.FAIL;
                            resData.ResultMsg = nowMessage;
                            resultData.AddProperty("ResponseData", resData);
                            return resultData;
                        }
                        else
                        {
                            if (isSoldOutCheck == (int)GoodsSoldOutEnum.SOLDOUT)
                            {
                                resData.ResultCode = (int)ResultCodeEnum.FAIL;
                                resData.ResultMsg = "[" + nowSoldOutGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                                resultData.AddProperty("ResponseData", resData);
                                return resultData;
                            }
                        }
                    }

                    //상품
                    if (receiveData.GoodsList.Count > 0)
                    {
                        // The order-count and remaining-time limits apply only to a member seated
                        // in a Login session. Waiting or guest buyers skip straight to the
                        // rest-time check.
                        if (loginState == (int)LoginStateEnum.Login)
                        {
                            //추가 상품 주문 개수 체크 2019-10-20
                            GoodsOrderDefault config = commonService.GetConfigGoodsOrder(shopNo);
                            // The waiting goods orders for this seat and visit key are counted.
                            // Because the test is >=, an AddOrderCount of 3 allows three pending
                            // orders and refuses the fourth.
                            int addOrderCount = commonService.GetGoodsSaleWaitingCount(shopNo, pcNo, visitKey);
                            if (addOrderCount >= config.AddOrderCount)
                            {
                                resData.ResultCode = (int)ResultCodeEnum.FAIL;
                                resData.ResultMsg = "추가주문 개수가 초과 되었습니다.";
                                resultData.AddProperty("ResponseData", resData);
                                return resultData;
                            }

                            //요금제 시간이 얼마 남지 않으면 먹거리 구매 제한 기능 추가 2019-10-20
                            if (config.UseOrderTime == 1)
                            {
                                //먹거리 주문 차단 시간 체크
                                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                                // pcUseInfo is handed to GetPcUseInfoRemainTime together with the
                                // paid-game list and the current time, and its RemainTime is
                                // compared after that call.
                                PcInfoDetail pcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                                //남은시간 계산을 위한 게임 이용 List 구하기
                                List<PaidGameUseInfo> payGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, pcNo);
                                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, payGameUseList, DateTime.Now, out DateTime calcDateTime, out DayUseTime dayUseTime);

                                // The comparison is strict: with OrderBlockTime 10, a RemainTime
                                // of 9 is refused and 10 is allowed. The message states the limit
                                // in minutes.
                                if (pcUseInfo.RemainTime < config.OrderBlockTime)
                                {
                                    resData.ResultCode = (int)ResultCodeEnum.FAIL;
                                    resData.ResultMsg = "요금제 " + config.OrderBlockTime + "분 미만으로 먹거리를 구매 할 수 없습니다. 카운터 또는 키오스크에서 요금제 구매 후 다시 시도해 주세요.";
                                    resultData.AddProperty("ResponseData", resData);
                                    return resultData;
                                }
                            }
                        }

                        //현재날짜가 휴게시간대인지 체크
                        if (commonService.IsGoodsRestTime(shopNo, out string goodsStartTime, out string goodsEndTime))
                        {
                            // The same rest-time block as the ticket branch, logged and returned
                            // with "SystemLog". For a plain goods order it runs after the
                            // Login-only limits.
                            SystemLogService systemLogService = new SystemLogService();
                            ResultSystemLog saveResult = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RESTTIME_ORDER_BLOCK
                                                                            , "휴게시간 적용으로 " + pcNo.ToString() + "번PC의 상품주문 차단"
                                                                            , memberNo, visitMemberName, visitMemberGradeNo, visitKey, ticketKey, payType.ToString(), mainCounterAccessAdmin);
                            systemLogList.Add(saveResult);

                            resData.ResultCode = (int)ResultCodeEnum.FAIL;
                            resData.ResultMsg = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                            resultData.AddProperty("ResponseData", resData);
                            resultData.AddProperty("SystemLog", systemLogList);
                            return resultData;
                        }

                        //판매여부 업데이트 - 웹키오스크V2
                        //판매여부에 따른 체크 - 웹키오스크V2
                        //체크
                        bool isSalesCheck = true;
                        int isSoldOutCheck = 0;
                        string nowSoldOutGoodsName = "";

                        //상품(재고 품절인 경우 메세지 표시)
                        foreach (ReceiveKioskPaymenGoodsList goodsIndex in receiveData.GoodsList)
                        {
                            nowSoldOutGoodsName = goodsIndex.GoodsName.Trim();
                            int goodsNo = goodsIndex.GoodsNo;
                            int goodsCount = goodsIndex.Count;
                            // Each goods line is checked with its ordered count and 0 as the
                            // fourth argument. Its options are checked next with the parent
                            // goodsNo in that position.
                            isSalesCheck = GetSalesGoodsCheck(shopNo, goodsNo, goodsCount, 0, false, out Goods checkGoodsInfo);
                            if (isSalesCheck == false)
                            {
                                break;
                            }

                            if (checkGoodsInfo.IsSoldOut == (int)GoodsSoldOutEnum.SOLDOUT)
                            {//재고 품절인 경우 메세지 표시
                                isSoldOutCheck = checkGoodsInfo.IsSoldOut;
                                break;
                            }

                            //옵션
                            bool isSalesCheckOption = true;
                            int isSoldOutCheckOption = 0;
                            string nowSoldOutGoodsNameOption = "";
                            foreach (ReceiveKioskPaymenGoodsOptionList optionIndex in goodsIndex.OptionList)
                            {
                                nowSoldOutGoodsNameOption = optionIndex.GoodsName.Trim();
                                // The options of one goods line are checked in order. The first
                                // option that is not on sale or is sold out stops the inner loop.
                                isSalesCheckOption = GetSalesGoodsCheck(shopNo, optionIndex.GoodsNo, optionIndex.Count, goodsNo, false, out Goods checkGoodsInfoOption);
                                if (isSalesCheckOption == false)
                                {
                                    break;
                                }

                                if (checkGoodsInfoOption.IsSoldOut == (int)GoodsSoldOutEnum.SOLDOUT)
                                {//재고 품절인 경우 메세지 표시
                                    isSoldOutCheckOption = checkGoodsInfoOption.IsSoldOut;
                                    break;
                                }
                            }

                            // An option failure is copied into the goods-level flags, and the
                            // option's name replaces the goods name, so the reply names the exact
                            // option that failed.
                            if (isSalesCheckOption == false)
                            {
                                isSalesCheck = isSalesCheckOption;
                                nowSoldOutGoodsName = nowSoldOutGoodsNameOption;
                                break;
                            }

                            if (isSoldOutCheckOption == (int)GoodsSoldOutEnum.SOLDOUT)
                            {
                                isSoldOutCheck = isSoldOutCheckOption;
                                nowSoldOutGoodsName = nowSoldOutGoodsNameOption;
                                break;
                            }
                        }

                        // The same message choice as the service-goods check: not on sale outranks
                        // sold out, and the self-managed hours message wins over the item name.
                        if (isSalesCheck == false)
                        {
                            string nowMessage;
                            if (isPossibleSaleResult)//무인시간 상품
                            {
                                nowMessage = "[" + possibleStartHour + " ~ " + possibleEndHour + "]";
                                nowMessage += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                            }
                            else
                            {
                                nowMessage = "[" + nowSoldOutGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                            }
                            resData.ResultCode = (int)ResultCodeEnum.FAIL;
                            resData.ResultMsg = nowMessage;
                            resultData.AddProperty("ResponseData", resData);
                            return resultData;
                        }
                        else
                        {
                            if (isSoldOutCheck == (int)GoodsSoldOutEnum.SOLDOUT)
                            {
                                resData.ResultCode = (int)ResultCodeEnum.FAIL;
                                resData.ResultMsg = "[" + nowSoldOutGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                                resultData.AddProperty("ResponseData", resData);
                                return resultData;
                            }
                        }
                    }

                    // Every check passed. SUCCESS is returned without writing a payment, keys or a
                    // guest card; the actual purchase comes in a later call with checkRequest 0.
                    resData.ResultCode = (int)ResultCodeEnum.SUCCESS;
                    resData.ResultMsg = "성공";
                    resData.KioskNo = kioskNo;
                    resData.KioskTid = kioskTid;
                    resultData.AddProperty("ResponseData", resData);
                    return resultData;
                }

                //------------------------------------
                if (visitKey == "")
                {
                    // Keys are generated from pcNo only for new sessions. Keys taken from a seated
                    // or waiting record are kept, so new rows join that session.
                    visitKey = HelperCommon.GetVisitKey(pcNo);
                }

                if (ticketKey == "")
                {
                    ticketKey = HelperCommon.GetTicketKey(pcNo);
                }

                
                //요금제(option), 음식 모두 포함 주문번호는 하나로 취급
                paymentOid = commonService.GetPaymentOid(shopNo, pcNo, visitKey);

                //매장명 가져오기
                string shopName = commonService.GetShopName(shopNo);

                //결제 유형 지정
                int cateType = (int)PayTypeEnum.TICKET;
                // goodsName becomes the payment's summary title and detail its item list. Both are
                // filled by the category branches and the loop below.
                string goodsName = "";
                string detail = "";

                // A card is issued only with no member flag, no card number and no session.
                // GetGuestInfoMin supplies a number: 0 or less gives BLANK_CARD_17, and a
                // SetGuestInfo result of 0 gives FAIL_72. The OID was already derived from pcNo
                // and visitKey, not from this card.
                if (isMember == 0 && memberNo == 0 && loginState == (int)LoginStateEnum.NeverLogined)
                {
                    //비회원 카드 판매
                    memberNo = commonService.GetGuestInfoMin(shopNo);
                    if (memberNo <= 0)
                    {
                        resData.ResultCode = (int)ResultCodeEnum.BLANK_CARD_17;
                        resData.ResultMsg = "사용 할 수 있는 매장카드가 없습니다.\n매장 카운터로 문의해 주세요.";
                        resultData.AddProperty("ResponseData", resData);
                        return resultData;
                    }

                    if (commonService.SetGuestInfo(shopNo, memberNo, 0, 1) == 0)
                    {
                        resData.ResultCode = (int)ResultCodeEnum.FAIL_72;
                        resData.ResultMsg = "매장카드 발급이 실패하였습니다.\n재시도 해주세요.";
                        resultData.AddProperty("ResponseData", resData);
                        return resultData;
                    }

                    // The name is rebuilt with the issued card, so card 12 is stored as 손님(12)
                    // instead of 손님(0).
                    visitMemberName = "손님(" + memberNo.ToString() + ")";
                }

                // Ticket plus goods makes ALL. The title is the ticket name plus the goods count,
                // for example "T 외 2건" for two goods lines. detail starts with the ticket name,
                // and the loop below appends the goods.
                if (ticketNo > 0 && receiveData.GoodsList.Count > 0)
                {
                    cateType = (int)PayTypeEnum.ALL;
                    goodsName = ticketInfo.TicketName;
                    goodsName = goodsName + " 외 " + receiveData.GoodsList.Count + "건";

                    detail = ticketInfo.TicketName;
                }
                else if (ticketNo > 0)
                {
                    cateType = (int)PayTypeEnum.TICKET;
                    goodsName = ticketInfo.TicketName;
                    detail = goodsName;
                }
                else if (receiveData.GoodsList.Count > 0)
                {
                    cateType = (int)PayTypeEnum.GOODS;
                    // The counter keeps only the first goods name and leaves the loop on the
                    // second pass, so the title is the first item's trimmed name.
                    int goodsCnt = 0;
                    foreach (ReceiveKioskPaymenGoodsList goodsIndex in receiveData.GoodsList)
                    {
                        goodsCnt++;
                        if (goodsCnt != 1)
                        {
                            break;
                        }
                        goodsName = goodsIndex.GoodsName.Trim();
                    }

                    if (receiveData.GoodsList.Count > 1)
                    {
                        // With three lines named A, B and C the title becomes "A 외 2건"; a single
                        // line keeps just "A".
                        goodsName = goodsName + " 외 " + ( receiveData.GoodsList.Count - 1 ) + "건";
                    }
                }

                foreach (ReceiveKioskPaymenGoodsList goodsIndex in receiveData.GoodsList)
                {
                    // Each line appends name(count) after a comma once detail is non-empty. A
                    // ticket T with goods A×1 and B×2 gives "T, A(1), B(2)"; goods alone give
                    // "A(1), B(2)".
                    detail += ((detail.Length > 0) ? ", " : "") + goodsIndex.GoodsName.Trim() + "(" + goodsIndex.Count + ")";
                }

                
                // A goods-only order without a Login session is stored with no seat. This happens
                // after the keys and the OID were derived from the earlier pcNo, so they keep that
                // value.
                if (pcNo > 0 && loginState != (int)LoginStateEnum.Login && cateType == (int)PayTypeEnum.GOODS)
                {
                    //음식만 구매인데 미로그인상태인경우 pcno를 0으로!!! 
                    pcNo = 0;
                }
                   

                //구매정보 입력
                //구매 테이블
                PaymentMember paymentMember = new PaymentMember
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memberNo,
                    MemName = visitMemberName,
                    GradeNo = visitMemberGradeNo,
                    GradeName = visitMemberGradeName,
                    MemSex = visitMemberSex,
                    MemAge = visitMemberAge,
                    Oid = paymentOid,
                    PaymentType = payType,
                    PaymentDevice = (int)PaymentMethodDevice.Kiosk,
                    KioskNo = kioskNo,
                    KioskTid = kioskTid,
                    CTK = craftBoxKey,
                    ShopName = shopName,
                    RegDate = nowDatetime,
                    RegAdmin = mainCounterAccessAdmin,
                    CounterNo = 0,
                    CounterIp = ""
                };

                //구매 상세 테이블
                Payment payment = new Payment
                {
                    Cate = cateType,//0=안잡힘, 1=TICKET, 2=GOODS, 3=ALL
                    GoodsName = goodsName,
                    TotalAmount = totalPrice,
                    Amount = totalPrice,
                    DiscountAmount = 0, //할인 금액
                    Status = (int)PaymentStatusEnum.COMPLETE,//키오스크는 결제완료상태로... 
                    Detail = detail,
                    KioskNo = kioskNo,
                    KioskTid = kioskTid
                };

                //카드결제 상세 테이블
                List<PaymentDetail> paymentDetailList = new List<PaymentDetail>();
                // One detail row carries the kiosk Tid, the full amount and any barcode. No split
                // payment is recorded.
                PaymentDetail paymentDetail = new PaymentDetail
                {
                    Tid = kioskTid,
                    Amount = totalPrice,
                    Status = 1,
                    PaymentType = payType,
                    Barcode = kakaoPayBarcode
                };
                paymentDetailList.Add(paymentDetail);

                // The header, payment and detail are written through SetPaymentInsert before any
                // sale. If it fails, the method returns before goods or ticket work, and the
                // delete path below is not reached.
                if (!SetPaymentInsert(paymentMember, payment, paymentDetailList))
                {
                    resData.ResultCode = (int)ResultCodeEnum.FAIL;
                    resData.ResultMsg = "키오스크 구매 실패 했습니다.";
                    resultData.AddProperty("ResponseData", resData);
                    return resultData;
                }

                //상품판매
                bool isSuccess = true;
                // resultInfo stays the empty default unless KioskTicketSale fills it. Its VisitKey
                // test near the end decides whether login notifications are built.
                PcInfoDetail resultInfo = new PcInfoDetail();
                if (receiveData.GoodsList.Count > 0)
                {
                    // Goods are sold first. If that fails, the ticket sale is skipped and the
                    // delete path runs. resData.Oid is set only when goods were sold.
                    isSuccess = KioskGoodsSale(paymentMember, receiveData.GoodsList, isPossibleSaleResult, out List<ResultSystemLog> saveResultList);
                    if (isSuccess)
                    {
                        if (saveResultList.Count > 0)
                        {
                            systemLogList.AddRange(saveResultList);
                        }
                        resData.Oid = paymentOid;
                    }
                }

                //요금제 판매
                if (isSuccess == true && ticketNo > 0)
                {                    
                    // KioskTicketSale gets the payment header, ticket, member, the isJallafen
                    // flag, ticketPrice, loginState and the service goods. Through resultInfo it
                    // returns the seat state after the sale.
                    isSuccess = KioskTicketSale(paymentMember, ticketInfo, memberInfo, isJallafen, ticketPrice, loginState, receiveData.ServiceGoods, isPossibleSaleResult, out List<ResultSystemLog> saveResultList, out resultInfo);
                    if (isSuccess)
                    {
                        if (saveResultList.Count > 0)
                        {
                            systemLogList.AddRange(saveResultList);
                        }

                        // ExpireDate goes back to the kiosk only when it differs from the fixed
                        // literal compared here.
                        if (ticketInfo.ExpireDate != "2099-12-31 23:59:59")
                        {
                            resData.ExpireDate = ticketInfo.ExpireDate;
                        }
                    }
                }

                if (isSuccess)
                {
                    // CardNo is returned only for guest-grade buyers, so the kiosk can show the
                    // card that was used or just issued.
                    if (visitMemberGradeNo == (int)MemberGradeEnum.Guest)
                    {
                        resData.CardNo = memberNo;
                    }

                    resData.ResultCode = (int)ResultCodeEnum.SUCCESS;
                    resData.ResultMsg = "성공";
                    resultData.AddProperty("ResponseData", resData);
                    resultData.AddProperty("SystemLog", systemLogList);

                    // The waiting list and safe money are fetched again so the counter can refresh
                    // after this sale.
                    MainService service = new MainService();
                    resultData.AddProperty("WaitMemeberList", service.GetWaitMemberList(shopNo));
                    resultData.AddProperty("SafeMoeny", service.GetSafeMoeny(shopNo));
                    service = null;

                    //블랙리스트, 외상잔액, 비고사항 로그인시 표시..
                    if (loginState == (int)LoginStateEnum.Login)
                    {
                        // Only members above guest grade with a Login session get the use-money
                        // check.
                        if (visitMemberGradeNo > (int)MemberGradeEnum.Guest)
                        {
                            //외상잔액, 블랙리스트, 고객코멘트 알림체크 위해 서버최신정보 다시 가져오기
                            long memberTotUseMoney = commonService.GetMemberTotUseMoney(shopNo, paymentMember.MemNo);
                            // The current total and the total before this purchase (for example
                            // 50000 − 8000 = 42000) are both passed. The call's result replaces
                            // notifyList, which is still empty at this point.
                            notifyList = commonService.CheckTableNotifyOnUseMoney(shopNo, pcNo, memberTotUseMoney, (memberTotUseMoney - totalPrice));
                        }
                    }

                    // The login notifications below are built only when the ticket sale produced a
                    // session and a BaseFee entry appears among the collected system logs.
                    if (resultInfo.VisitKey != "")
                    {
                        resultData.AddProperty("PcUseInfo", resultInfo);
                        if (systemLogList != null && systemLogList.Any(item => item.Cate == (int)SalesCateTypeEnum.BaseFee))
                        {
                            ClientConfig configClient = commonService.GetConfigClient(shopNo);
                            CounterConfig configCounter = commonService.GetConfigCounter(shopNo); //깜빡임설정값
                            // Members above guest grade get the FrmUsingTimeAuto modal plus debt,
                            // blacklist, memo and colour notices. Guests get only the
                            // FrmNoTimeSalesAuto modal.
                            if (resultInfo.GradeNo > (int)MemberGradeEnum.Guest)
                            {
                                notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.ALL, NotiType = (int)ClientNotifyTypeEnum.START_FRMUSING_TIME_AUTO_MODAL, NotiMsg = ((int)SettingsAutoFormTypeEnum.FrmUsingTimeAuto).ToString() });

                                if (resultInfo.DischargeMoney > 0)
                                {
                                    // The debt notice goes to all positions. A second,
                                    // customer-facing notice goes to the PC only when
                                    // AlramCreditMember is enabled in the client config.
                                    string txt = string.Format("외상금액 [{0}] 원이 있는 \n {1} 회원이 [{2}번] 자리에 로그인 하였습니다.", HelperCommon.AddComma((long)resultInfo.DischargeMoney), resultInfo.MemName, pcNo);
                                    notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.ALL, NotiType = (int)ClientNotifyTypeEnum.SHOW_CONFIRM, NotiMsg = txt });

                                    //고객화면알림
                                    if (configClient.AlramCreditMember == (int)UseType.Use)
                                    {
                                        txt = string.Format("회원님께서는 현재 ({0})원의 외상금액이 있습니다.", HelperCommon.AddComma((long)resultInfo.DischargeMoney));
                                        notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.PC, NotiType = (int)ClientNotifyTypeEnum.SHOW_CONFIRM, NotiMsg = txt });
                                    }
                                }

                                if (resultInfo.BlackList == (int)UseType.Use)
                                {
                                    string txt = string.Format("블랙리스트 회원 [{0}]이 \n [{1}]번 PC에 로그인 하였습니다.", resultInfo.MemName, pcNo);
                                    notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.ALL, NotiType = (int)ClientNotifyTypeEnum.SHOW_CONFIRM, NotiMsg = txt });
                                }

                                // The member memo is shown only when the client config enables it
                                // and the memo is not empty.
                                if (configClient.AlramMemberMemo == (int)UseType.Use && resultInfo.Memo.Length > 0)
                                {
                                    notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.ALL, NotiType = (int)ClientNotifyTypeEnum.SHOW_CONFIRM, NotiMsg = resultInfo.Memo });
                                }

                                //카운터 탬플릿 테이블로우 색상
                                try
                                {
                                    // Each colour rule is tested on its own: new member
                                    // (TotVisitCount 0), birthday, or grade equal to
                                    // ConditionValue1. Every match adds one notification. Any
                                    // exception here is caught and ignored, so the success
                                    // response is still returned.
                                    List<CounterTableConfig> counterTableConfigList = commonService.GetConfigCounterTable(shopNo);
                                    if (counterTableConfigList != null && counterTableConfigList.Count > 0)
                                    {
                                        foreach (CounterTableConfig configItem in counterTableConfigList)
                                        {
                                            bool isExec = false;

                                            //신규회원
                                            if (configItem.ConditionType == (int)TableColorEffectConditionTypeEnum.NEW_USER && memberInfo.TotVisitCount == 0)
                                            {
                                                isExec = true;
                                            }

                                            //생일자
                                            if (configItem.ConditionType == (int)TableColorEffectConditionTypeEnum.BIRTHDAY && (DateTime.Now.ToString("MM-dd") == memberInfo.MemBirth.Substring(5)))
                                            {
                                                isExec = true;
                                            }

                                            //회원등급
                                            if (configItem.ConditionType == (int)TableColorEffectConditionTypeEnum.GRADE && memberInfo.MemGrade.ToString() == configItem.ConditionValue1)
                                            {
                                                isExec = true;
                                            }

                                            if (isExec)
                                            {
                                                notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.ALL, NotiType = (int)ClientNotifyTypeEnum.SHOW_COLOR_TAMPLATE, TableColor = configItem.CustomColor, TableColorTime = configItem.TableColorTime, TableEffect = configItem.TableEffect });
                                            }
                                        }
                                    }
                                }
                                catch
                                {

                                }
                            }
                            else
                            {
                                notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.ALL, NotiType = (int)ClientNotifyTypeEnum.START_FRMUSING_TIME_AUTO_MODAL, NotiMsg = ((int)SettingsAutoFormTypeEnum.FrmNoTimeSalesAuto).ToString() });
                            }

                            //PC로그인창 실행
                            notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.PC, NotiType = (int)ClientNotifyTypeEnum.START_FRMUSING_TIME_AUTO_MODAL, NotiMsg = "45" });

                            //PC로그인창 실행(깜빡임시작)
                            if (configCounter.BlinkLogin == (int)UseType.Use)
                            {
                                // The login blink is sent only when BlinkLogin is enabled. Its
                                // duration, BlinkLoginTime, travels in the TableEffect field.
                                notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.ALL, NotiType = (int)ClientNotifyTypeEnum.START_BLINK, TableEffect = configCounter.BlinkLoginTime });
                            }
                        }
                    }

                    //---계산서 출력실행(2020-12-11 Kiosk.Back)
                    if (systemLogList != null)
                    {
                        // A GoodsCalculate entry logged by either sale helper opens the calculate
                        // modal on every position.
                        if (systemLogList.Any(item => item.Cate == (int)SalesCateTypeEnum.GoodsCalculate))
                        {
                            notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = (int)NotifyPositionTypeEnum.ALL, NotiType = (int)ClientNotifyTypeEnum.START_FRMCALCULATE_AUTO_MODAL, NotiMsg = ((int)SettingsAutoFormTypeEnum.FrmCalculateAutoModal).ToString() });
                        }
                    }

                    // NotifyList is always added on success, even when it is empty.
                    resultData.AddProperty("NotifyList", notifyList);

                    return resultData;
                }
                else
                {
                    //실패시 결제 내역 삭제
                    SetPaymentDelete(shopNo, paymentOid, memberNo, visitKey);
                    // Rows stored under this OID are removed. memberNo is the issued card number
                    // when a card was assigned above, and visitKey is the reused or generated key.
                    SetGoodsOrderDelete(shopNo, paymentOid, memberNo, visitKey);

                    // Logs the shop, seat, OID, pay type and category, so a failed sale can be
                    // traced after its rows are deleted.
                    HelperLogger.Log(LogLevel.ERROR, string.Format("KioskPayment Sale Fail ShopNo={0}, pcNo={1}, OID={2}, PaymentType={3}, paymentCate={4}", shopNo, pcNo, paymentOid, payType, cateType), "");

                    resData.ResultCode = (int)ResultCodeEnum.FAIL;
                    resData.ResultMsg = "키오스크 구매 실패 했습니다.";
                    resultData.AddProperty("ResponseData", resData);
                    return resultData;
                }
            }
            catch(Exception ex)
            {
                // Any exception from a lookup, a parse or a write ends here. The generic failure
                // message is the same one used for insert and sale failures.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskPayment Fail ShopNo={0}, PcNo={1}, KioskNo={2}, KioskTid={3}", shopNo, pcNo, kioskNo, kioskTid), "", ex);

                resData.ResultCode = (int)ResultCodeEnum.FAIL;
                resData.ResultMsg = "키오스크 구매 실패 했습니다.";
                resultData.AddProperty("ResponseData", resData);
                return resultData;
            }
        }
    }
}
