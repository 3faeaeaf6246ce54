/*
 * Pre-checks a client PC's request before a ticket sale or goods order goes ahead, and answers
 * only whether it may proceed. The two stock checks follow the same path. They reject a missing PC
 * number or a paused or settling PC, then work out who the user is and which visit and ticket keys
 * apply. Then they block on rest time, sales-time windows or sold-out goods, in that order, and
 * return at the first failure. The third method works out how much prepaid amount and time a PC in
 * use can still order against. Every return wraps the result under "ResponseData"; only the
 * rest-time block also adds a "SystemLog" list, and Result 1 is used for each block the user can
 * act on, with the reason in Message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Model;

namespace VallaVia.Service
{
	//PC결제, 차감처리, 키오스크 결제
	public partial class PaymentService
	{
		//클라이언트 요청 판매(post) 재고 체크
        public ResultParameter ClientTicketGoodsStockCheck(int shopNo, ReceiveClientTicketGoodsStockCheck receiveData)
        {
            // Checks whether a ticket sale may proceed, including the goods bundled with the
            // ticket when the ticket allows goods. ticketInfo starts as an empty object so it is
            // assigned even when TicketNo is 0 and no lookup runs.
            ResultParameter resultParameter = new ResultParameter();
            ResultClient resultClient = new ResultClient();
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();
            CommonService commonSvc = new CommonService();
            SalesTicketService ticketSvc = new SalesTicketService();
            SalesTicket ticketInfo = new SalesTicket();

            // Request values are copied into locals because the identity steps below overwrite
            // them with stored session or member data, which then goes into the rest-time log
            // entry.
            int memberNumber = receiveData.MemberNumber;
            int memberGrade = receiveData.MemberGrade;
            String visitKey = "";
            String ticketKey = "";
            // Fallback display name, e.g. member 42 gives "손님(42)"; it is replaced when a session
            // or member record supplies a real name.
            String memName = "손님(" + memberNumber.ToString() + ")";

            // Read before any check; in this method it is used only as an argument of the
            // rest-time log entry.
            String migAdminID = commonSvc.GetMainCounterAccessAdmin(shopNo);
            //통과
            if (receiveData.PcNo <= 0)
            {
                // A PC number of 0 or less stops the request with code 797 before any lookup.
                resultClient.Result = 797;
                resultClient.Message = "재고 확인 실패 했습니다.(1)";
                resultParameter.AddProperty("ResponseData", resultClient);
                return resultParameter;
            }//if (receiveData.PcNo <= 0)

            // Both the state and the usage detail are read before the state is tested; pcUseInfo
            // is consulted only in the in-use branch.
            PcInfoState PcState = commonSvc.GetPcInfoState(shopNo, receiveData.PcNo);

            PcInfoDetailCheck pcUseInfo = commonSvc.GetPcUseInfoCheck(shopNo, receiveData.PcNo);
            if (PcState.UseState == PcUseState.PCPAUSE || PcState.UseState == PcUseState.PCCALCWAIT)
            {
                // A paused PC or one waiting for settlement cannot buy; the "(2)" suffix tells
                // this 797 apart from the missing-PC 797.
                resultClient.Result = 797;
                resultClient.Message = "재고 확인 실패 했습니다..(2)";
                resultParameter.AddProperty("ResponseData", resultClient);
                return resultParameter;
            }

            //PC사용중
            if (PcState.UseState == PcUseState.PCUSING)
            {
                // The requester must be the user logged in on the PC. Grade 1 needs number and
                // grade to both match, so request 15/1 passes against session 15/1 but fails
                // against 15/2. Any other grade needs the number to match and the session grade to
                // be above 1, so request 15/3 passes against session 15/2.
                Boolean isUser = false;
                if (memberGrade == 1)
                {
                    if (memberNumber == pcUseInfo.MemNo
                        && memberGrade == pcUseInfo.GradeNo)
                        isUser = true;
                }
                else
                {
                    if (memberNumber == pcUseInfo.MemNo
                        && pcUseInfo.GradeNo > 1)
                        isUser = true;
                }
                if (isUser == false)
                {
                    resultClient.Result = 39; //"회원정보를 찾을수 없음",
                    resultClient.Message = "사용자 정보가 맞지 않습니다.";
                    resultParameter.AddProperty("ResponseData", resultClient);
                    return resultParameter;
                }

                // On a match, the session's keys, number, name and grade replace the request
                // values, so later steps use the session's view of the user.
                visitKey = pcUseInfo.VisitKey;
                ticketKey = pcUseInfo.TicketKey;
                memberNumber = pcUseInfo.MemNo;
                memName = pcUseInfo.MemName;
                memberGrade = pcUseInfo.GradeNo;
            }//if (PcState.UseState == PcUseState.PCUSING)
            else
            {
                //PC사용중 아님
                //visitKey, ticketKey 가져오는 로직 
                WaitMember _waitMemberInfo = commonSvc.GetWaitMemberInfo(shopNo, memberNumber, memberGrade);
                // A waiting-member record with a non-empty visit key supplies both keys; otherwise
                // both keys are generated from the PC number.
                if (_waitMemberInfo.VisitKey != "")
                {
                    visitKey = _waitMemberInfo.VisitKey;
                    ticketKey = _waitMemberInfo.TicketKey;
                }
                else
                {
                    visitKey = HelperCommon.GetVisitKey(receiveData.PcNo);
                    ticketKey = HelperCommon.GetTicketKey(receiveData.PcNo);
                }

                //회원인 경우
                if (memberNumber > 0 && memberGrade > 1)
                {
                    // Only a positive member number with grade above 1 is looked up. A lookup
                    // result of 0 ends the request with code 28, and a found member replaces the
                    // name and grade with the stored values.
                    Member user;
                    int Result = commonSvc.GetMemberInfo(shopNo, memberNumber, out user);
                    if (Result == 0)
                    {
                        resultClient.Result = 28; //"회원정보를 찾을수 없음",
                        resultClient.Message = "회원을 찾을 수 없습니다.";
                        resultParameter.AddProperty("ResponseData", resultClient);
                        return resultParameter;
                    }
                    memName = user.MemName;
                    memberGrade = user.MemGrade;
                }//if (memberNumber > 0 && memberGrade > 1)
            }

            //요금제 있는지 체크
            if (receiveData.TicketNo > 0 &&
                ticketSvc.GetTicketInfo(shopNo, receiveData.TicketNo, out ticketInfo) == false)
            {
                // The ticket lookup runs only when TicketNo is positive, and a failed lookup ends
                // with code 31. With TicketNo 0, this check and the goods checks are skipped and
                // the method reports success.
                resultClient.Result = 31; //"요금제 오류",
                resultClient.Message = "요금제를 찾을 수 없습니다.";
                resultParameter.AddProperty("ResponseData", resultClient);
                return resultParameter;
            }

            //품절체크
            if (receiveData.TicketNo > 0 && ticketInfo.UseGoods == 1)   //상품이 추가 가능할때만
            {
                // This block runs only for a positive ticket whose UseGoods is 1.
                String resTime;
                String resTime2;

                // Rest time is tested before any goods lookup, so during rest time no goods are
                // checked and the caller receives a log entry describing the blocked order.
                Boolean chkRest = commonSvc.IsGoodsRestTime(shopNo, out resTime, out resTime2);
                if (chkRest == true)
                {
                    SystemLogService systemLogSvc = new SystemLogService();
                    ResultSystemLog tmpsystemLog = systemLogSvc.SetSystemLog(
                        shopNo
                        , receiveData.PcNo
                        , SystemLogCateEnum.RESTTIME_ORDER_BLOCK
                        , "휴게시간 적용으로 " + receiveData.PcNo.ToString() + "번PC의 상품주문 차단"
                        , memberNumber
                        , memName
                        , memberGrade
                        , visitKey
                        , ticketKey
                        , null
                        , migAdminID
                        , null
                        , null
                    );
                    // The entry built by SetSystemLog goes back to the caller under "SystemLog"
                    // alongside the response.
                    systemLogList.Add(tmpsystemLog);

                    resultClient.Result = 1;
                    resultClient.Message = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                    resultParameter.AddProperty("ResponseData", resultClient);
                    resultParameter.AddProperty("SystemLog", systemLogList);
                    return resultParameter;
                }//if (chkRest == true)

                List<SalesTicketGoods> tgslist = ticketSvc.GetTicketGoods(shopNo, receiveData.TicketNo);

                // The flag starts false here, so a ticket with no goods rows leaves it false and
                // the sales-time message below is returned with an empty goods name.
                Boolean CheckSalesTime = false;
                int SoldOut = 0;
                string saleGoodsName = "";
                foreach (SalesTicketGoods _goods in tgslist)
                {
                    // The name is recorded before the check, so after a break it names the item
                    // that stopped the loop.
                    saleGoodsName = _goods.GoodsName;
                    Goods ticketGoodsInfo;
                    // Passes 0 and 1 as the third and fourth arguments, unlike the order path. The
                    // loop stops at the first item outside its sales time or marked sold out.
                    CheckSalesTime = this.GetSalesGoodsCheck(shopNo, _goods.GoodsNo, 0, 1, false, out ticketGoodsInfo);
                    if (CheckSalesTime == false)
                    {
                        break;
                    }
                    // IsSoldOut is read only after the sales-time check passed, so an item failing
                    // both is reported as a sales-time problem.
                    if (ticketGoodsInfo.IsSoldOut == 1)
                    {
                        SoldOut = ticketGoodsInfo.IsSoldOut;
                        break;
                    }
                    
                }
                
                if (CheckSalesTime == false)
                {
                    String Msg;
                    String sTime;
                    String eTime;

                    // The message depends on the shop's self-managed period: inside it, the sTime
                    // to eTime window is shown; otherwise the goods item is named.
                    Boolean isSelfTime = commonSvc.IsGoodsSelfManage(shopNo, out sTime, out eTime);
                    if (isSelfTime == true)
                    {
                        Msg = "[" + sTime + " ~ " + eTime + "]";
                        Msg += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                    }
                    else
                    {
                        Msg = "[" + saleGoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                    }

                    resultClient.Result = 1;
                    resultClient.Message = Msg;
                    resultParameter.AddProperty("ResponseData", resultClient);
                    return resultParameter;

                }//if (CheckSalesTime == false)

                //재고 없을때
                if (SoldOut == 1)
                {
                    // A sold-out item ends the request with code 1 and a message naming that item.
                    resultClient.Result = 1;
                    resultClient.Message = "[" + saleGoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                    resultParameter.AddProperty("ResponseData", resultClient);
                    return resultParameter;
                }
            }

            // Reached when every applicable check passed or was skipped.
            resultClient.Result = 0;
            resultClient.Message = "성공";
            resultParameter.AddProperty("ResponseData", resultClient);
            return resultParameter;

        }//public ResultParameter ClientTicketGoodsStockCheck(int shopNo, ReceiveClientTicketGoodsStockCheck receiveData)

        //클라이언트 요청 주문(post) 재고 체크
        public ResultParameter ClientGoodsStockCheck(int shopNo, ReceiveClientGoodsStockCheck receiveData)
        {
            // Checks whether an order of goods, each possibly carrying option goods, may proceed.
            // The PC-state and identity steps match the ticket check.
            ResultParameter resultParameter = new ResultParameter();
            ResultClient resultClient = new ResultClient();
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();
            CommonService commonSvc = new CommonService();
            // Copied into locals because the identity steps below overwrite them.
            int memberNumber = receiveData.MemberNumber;
            int memberGrade = receiveData.MemberGrade;
            String visitKey = "";
            String ticketKey = "";
            String memName = "손님(" + memberNumber.ToString() + ")";

            String migAdminID = commonSvc.GetMainCounterAccessAdmin(shopNo);
            //통과
            if (receiveData.PcNo <= 0)
            {
                resultClient.Result = 797;
                resultClient.Message = "재고 확인 실패 했습니다.(1)";
                resultParameter.AddProperty("ResponseData", resultClient);
                return resultParameter;
            }//if (receiveData.PcNo <= 0)

            PcInfoState PcState = commonSvc.GetPcInfoState(shopNo, receiveData.PcNo);

            PcInfoDetailCheck pcUseInfo = commonSvc.GetPcUseInfoCheck(shopNo, receiveData.PcNo);
            // Paused or settling PCs are refused with the same 797 "(2)" response as in the ticket
            // check.
            if (PcState.UseState == PcUseState.PCPAUSE || PcState.UseState == PcUseState.PCCALCWAIT)
            {
                resultClient.Result = 797;
                resultClient.Message = "재고 확인 실패 했습니다..(2)";
                resultParameter.AddProperty("ResponseData", resultClient);
                return resultParameter;
            }

            //PC사용중
            if (PcState.UseState == PcUseState.PCUSING)
            {
                // Same matching rule as the ticket check: grade 1 needs number and grade equal,
                // any other grade needs the number equal and a session grade above 1.
                Boolean isUser = false;
                if (memberGrade == 1)
                {
                    if (memberNumber == pcUseInfo.MemNo
                        && memberGrade == pcUseInfo.GradeNo)
                        isUser = true;
                }
                else
                {
                    if (memberNumber == pcUseInfo.MemNo
                        && pcUseInfo.GradeNo > 1)
                        isUser = true;
                }
                if (isUser == false)
                {
                    resultClient.Result = 39; //"회원정보를 찾을수 없음",
                    resultClient.Message = "사용자 정보가 맞지 않습니다.";
                    resultParameter.AddProperty("ResponseData", resultClient);
                    return resultParameter;
                }

                visitKey = pcUseInfo.VisitKey;
                ticketKey = pcUseInfo.TicketKey;
                memberNumber = pcUseInfo.MemNo;
                memName = pcUseInfo.MemName;
                memberGrade = pcUseInfo.GradeNo;
            }//if (PcState.UseState == PcUseState.PCUSING)
            else
            {
                //PC사용중 아님
                //visitKey, ticketKey 가져오는 로직 
                WaitMember _waitMemberInfo = commonSvc.GetWaitMemberInfo(shopNo, memberNumber, memberGrade);
                // Existing waiting-member keys win; otherwise keys are generated from the PC
                // number.
                if (_waitMemberInfo.VisitKey != "")
                {
                    visitKey = _waitMemberInfo.VisitKey;
                    ticketKey = _waitMemberInfo.TicketKey;
                }
                else
                {
                    visitKey = HelperCommon.GetVisitKey(receiveData.PcNo);
                    ticketKey = HelperCommon.GetTicketKey(receiveData.PcNo);
                }

                //회원인 경우
                if (memberNumber > 0 && memberGrade > 1)
                {
                    // A registered member must exist (code 28 otherwise); the stored name and
                    // grade replace the request's.
                    Member user;
                    int Result = commonSvc.GetMemberInfo(shopNo, memberNumber, out user);
                    if (Result == 0)
                    {
                        resultClient.Result = 28; //"회원정보를 찾을수 없음",
                        resultClient.Message = "회원을 찾을 수 없습니다.";
                        resultParameter.AddProperty("ResponseData", resultClient);
                        return resultParameter;
                    }//if (Result == 0)
                    memName = user.MemName;
                    memberGrade = user.MemGrade;
                }//if (memberNumber > 0 && memberGrade > 1)
            }

            // An empty GoodsList skips every goods check and returns success.
            if (receiveData.GoodsList.Count > 0)
            {
                // Only a PC in use is limited in additional orders. The number of orders still
                // waiting for this visit key is compared with the shop's AddOrderCount: a limit of
                // 3 with 3 waiting blocks the order, while 2 waiting lets it continue. This check
                // precedes rest time, so an order blocked here produces no log entry.
                if (PcState.UseState == PcUseState.PCUSING)
                {
                    GoodsOrderDefault tmpg = commonSvc.GetConfigGoodsOrder(shopNo);
                    int tmpOrder = commonSvc.GetGoodsSaleWaitingCount(shopNo, receiveData.PcNo, visitKey);
                    if (tmpOrder >= tmpg.AddOrderCount)
                    {
                        resultClient.Result = 1;
                        resultClient.Message = "추가주문 개수가 초과 되었습니다.";
                        resultParameter.AddProperty("ResponseData", resultClient);
                        return resultParameter;
                    }
                }

                String resTime;
                String resTime2;

                //휴게시간
                Boolean chkRest = commonSvc.IsGoodsRestTime(shopNo, out resTime, out resTime2);
                // During rest time the order is blocked with code 1 and a log entry returned under
                // "SystemLog", before any goods lookup.
                if (chkRest == true)
                {
                    SystemLogService systemLogSvcRest = new SystemLogService();
                    ResultSystemLog tmpsystemLogRest = systemLogSvcRest.SetSystemLog(
                        shopNo
                        , receiveData.PcNo
                        , SystemLogCateEnum.RESTTIME_ORDER_BLOCK
                        , "휴게시간 적용으로 " + receiveData.PcNo.ToString() + "번PC의 상품주문 차단"
                        , memberNumber
                        , memName
                        , memberGrade
                        , visitKey
                        , ticketKey
                        , null
                        , migAdminID
                        , null
                        , null
                    );
                    systemLogList.Add(tmpsystemLogRest);

                    resultClient.Result = 1;
                    resultClient.Message = "휴게시간 적용으로 상품주문을 차단하였습니다.";
                    resultParameter.AddProperty("ResponseData", resultClient);
                    resultParameter.AddProperty("SystemLog", systemLogList);
                    return resultParameter;
                }//if (chkRest == true)

                // Unlike the ticket check, the flag starts true, so it turns false only when an
                // item actually fails its sales time.
                Boolean CheckSalesTime = true;
                int SoldOut = 0;
                String GoodsName = "";
                foreach (ReceiveClientPaymenGoodsList receiveGoods in receiveData.GoodsList)
                {
                    int goodsNo = receiveGoods.GoodsNo;
                    int goodsCount = receiveGoods.GoodsCount;
                    // The name is looked up before the check so that after a break it names the
                    // failing main item.
                    GoodsName = GetGoodsName(shopNo, goodsNo);
                    Goods _goods;
                    // Main items pass their requested count and 0 as the fourth argument; option
                    // goods below pass the parent's goods number there instead.
                    CheckSalesTime = this.GetSalesGoodsCheck(shopNo, goodsNo, goodsCount, 0, false, out _goods);
                    if (CheckSalesTime == false)
                    {
                        break;
                    }
                    if (_goods.IsSoldOut == 1)
                    {
                        SoldOut = _goods.IsSoldOut;
                        break;
                    }

                    //옵션상품
                    if (receiveGoods.OptionGoodsList.Count > 0)
                    {
                        // Option goods are checked only after their main item passed. The inner
                        // loop cannot stop the outer one directly, so its flags are copied out
                        // after it ends.
                        Boolean CheckSalesTimeOpt = true;
                        int SoldOutOpt = 0;
                        String GoodsNameOpt = "";
                        foreach (ReceiveClientPaymenGoodsOptionList optionGoods in receiveGoods.OptionGoodsList)
                        {
                            GoodsNameOpt = GetGoodsName(shopNo, optionGoods.GoodsNo);
                            Goods _goodsOption;
                            CheckSalesTimeOpt = this.GetSalesGoodsCheck(shopNo, optionGoods.GoodsNo, optionGoods.GoodsCount, goodsNo, false, out _goodsOption);
                            if (CheckSalesTimeOpt == false)
                            {
                                break;
                            }
                            if (_goodsOption.IsSoldOut == 1)
                            {
                                SoldOutOpt = _goodsOption.IsSoldOut;
                                break;
                            }
                        }
                        // On an option failure, the option's result and name replace the main
                        // item's and the outer loop stops, so the message names the option rather
                        // than its parent.
                        if (CheckSalesTimeOpt == false)
                        {
                            CheckSalesTime = CheckSalesTimeOpt;
                            GoodsName = GoodsNameOpt;
                            break;
                        }
                        if (SoldOutOpt == 1)
                        {
                            SoldOut = SoldOutOpt;
                            GoodsName = GoodsNameOpt;
                            break;
                        }
                    }


                }//foreach (ReceiveClientPaymenGoodsList receiveGoods in receiveData.GoodsList)

                if (CheckSalesTime == false)
                {
                    String Msg;
                    String sTime;
                    String eTime;

                    // Same message choice as the ticket check: the self-managed window if active,
                    // otherwise the failing item's name.
                    Boolean isSelfTime = commonSvc.IsGoodsSelfManage(shopNo, out sTime, out eTime);
                    if (isSelfTime == true)
                    {
                        Msg = "[" + sTime + " ~ " + eTime + "]";
                        Msg += "까지 무인시간으로, \r\n해당상품은 주문할 수 없습니다. \r\n다시 구매해 주세요.";
                    }
                    else
                    {
                        Msg = "[" + GoodsName + "]의 판매시간대가 아닙니다. 다시 구매해 주세요.";
                    }


                    resultClient.Result = 1;
                    resultClient.Message = Msg;
                    resultParameter.AddProperty("ResponseData", resultClient);
                    return resultParameter;

                }//if (CheckSalesTime == false)

                //재고 없을때
                if (SoldOut == 1)
                {
                    // Code 1 with the name of the sold-out item, which may be an option.
                    resultClient.Result = 1;
                    resultClient.Message = "[" + GoodsName + "]의 상품재고가 없습니다. 다시 구매해 주세요.";
                    resultParameter.AddProperty("ResponseData", resultClient);
                    return resultParameter;
                }
            }

            // Reached when the list was empty or every item and option passed.
            resultClient.Result = 0;
            resultClient.Message = "성공";
            resultParameter.AddProperty("ResponseData", resultClient);
            return resultParameter;

        }//public ResultParameter ClientGoodsStockCheck(int shopNo, ReceiveClientGoodsStockCheck receiveData)

        //클라이언트 주문 가능한 잔여시간 체크
        public ResultParameter ClientAvailableOrderTime(int shopNo, ReceiveClient receiveData)
        {
            // Reports the prepaid amount and minutes a PC in use can still order against. The
            // usage detail and paid-game list come from the request rather than a lookup.
            ResultParameter resultParameter = new ResultParameter();
            ResultClientAvailableOrderTime result = new ResultClientAvailableOrderTime();
            CommonService commonSvc = new CommonService();

            int pcNo = receiveData.PcNo;

            // PcUseInfo must be present: its MemNo is read before the try block, so an exception
            // there does not become code 800.
            PcInfoDetail PcDetail = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidList = receiveData.PaidGameUseList;

            if(pcNo <= 0 )
            {
                result.Result = 797;
                result.Message = "잘못된 데이터 입니다.";
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }
            // A usage detail with member number 0 is refused with 797.
            if(PcDetail.MemNo == 0 )
            {
                result.Result = 797;
                result.Message = "잘못된 데이터 입니다.";
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }

            PcInfoState PcState = commonSvc.GetPcInfoState(shopNo, pcNo);
            // Only a PC in use can report; any other state returns 797 with the "(3)" message.
            if (PcState.UseState != PcUseState.PCUSING)
            {
                result.Result = 797;
                result.Message = "결제에 실패 했습니다.(3)";
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }


            try
            {
                //현재 시간에서 남은 분
                PcUseInfoService useSvc = new PcUseInfoService();
                int stayMinute;
                DateTime Now;
                DayUseTime dayUseInfo;
                // Remaining minutes are computed for the current clock time from the request's
                // usage detail and paid-game list.
                stayMinute = useSvc.GetPcUseInfoRemainTime(shopNo, pcNo, PcDetail, paidList,System.DateTime.Now, out Now, out dayUseInfo);

                int availbTime;
                int availbMoney;
                int discountMlg;
                // The remaining minutes, with the visit and ticket keys, feed GetAvailOrderTime.
                // Its return value becomes AvailablePrepaidTime and its availbMoney output becomes
                // AvailablePrepaidAmount.
                int availbMinute = commonSvc.GetAvailOrderTime(shopNo, PcDetail.VisitKey, PcDetail.TicketKey, stayMinute, out availbMoney, out availbTime, out discountMlg);


                result.Result = 0;
                result.Message = "성공" ;
                // The amount goes through RoundMoney_Unit with unit 100 and the lower rounding
                // type before it is returned.
                result.AvailablePrepaidAmount = HelperCommon.RoundMoney_Unit(availbMoney, 100, RECALC_TYPE.TYPE_LOWER);
                result.AvailablePrepaidTime = availbMinute;

                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }
            catch
            {
                // Any exception from the remaining-time or available-time calls ends as code 800
                // with a generic message, and the exception itself is dropped.
                result.Result = 800;
                result.Message = "실패";
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }
        }//public ResultParameter ClientAvailableOrderTime(int shopNo, ReceiveClient receiveData)
    }
}
