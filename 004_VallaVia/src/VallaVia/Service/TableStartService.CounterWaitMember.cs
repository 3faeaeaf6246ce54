/*
 * Handles two counter actions on the waiting-guest list: removing a waiting member or guest, and
 * starting a waiting member or guest on a chosen seat. Both methods build a ResultParameter by
 * adding named properties such as ResponseData, SystemLog and WaitMemeberList, and they report
 * failure through a result code rather than by throwing. The start path runs a fixed sequence:
 * seat-state checks, wait-list and usage checks, guest or member entry limits, optional grade
 * demotion, plan lookup, DB insert, deduction start, wait-list removal and order reassignment.
 * After that it collects notifications for the seat and counter screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Dapper;

using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        /// <summary>
        /// 대기손님 삭제(5초누름) 
        /// </summary>
        public ResultParameter CounterWaitMemberDel(int shopNo, ReceiveCounterWaitMemberDel receiveData)
        {
            // The delete flow removes every wait entry returned for the shop, member type and
            // member number. It then answers with the refreshed wait list and safe-money value.
            // Any exception inside the try block replaces all of that with a single Fail response.
            ResultParameter result = new ResultParameter();
            ResultCounter rc = new ResultCounter();

            List<ResultSystemLog> systemLog = new List<ResultSystemLog>();

            CommonService commonSvc = new CommonService();

            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int typeNo = receiveData.MemberType;
            int memNo = receiveData.MemberNo;

            // dtm and the counter fields are read here. Trim() on AdminName and CounterIP throws
            // if either is null, and that happens before the try block, so the caller sees the
            // exception.
            string dtm = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            string form_key = "";

            try
            {
                int guest_cnt = 0;
                // GetWaitMemberList can return more than one entry for the same member. Each entry
                // is deleted by its own VisitKey, so duplicates are all removed.
                foreach (WaitMember wMember in GetWaitMemberList(shopNo, typeNo, memNo))
                {
                    // Registered members, meaning any grade above Anonymous, are deleted straight
                    // away. Anonymous guests go through an extra check on their visit key.
                    if (wMember.GradeNo > (int)MemberSrl.Anonymous)
                    {
                        SetWaitMemberDelete(shopNo, wMember.MemNo, wMember.GradeNo, wMember.VisitKey);
                    }
                    else
                    {
                        // A guest whose visit key still has PC-usage detail rows is only removed
                        // from the wait list.
                        if (GetGuestPcInfoDetailCnt(shopNo, wMember.VisitKey) > 0)
                        {
                            SetWaitMemberDelete(shopNo, wMember.MemNo, wMember.GradeNo, wMember.VisitKey);
                        }
                        else
                        {
                            // A guest with no PC-usage detail rows is removed and also passed to
                            // CommonService.SetGuestInfo with the fixed arguments 1 and 0.
                            SetWaitMemberDelete(shopNo, wMember.MemNo, wMember.GradeNo, wMember.VisitKey);
                            commonSvc.SetGuestInfo(shopNo, wMember.MemNo, 1, 0);
                        }
                    }
                }

                if (guest_cnt == 1)
                {
                    // The payment name comes from the first sales ticket in the Ticket category
                    // whose PaymentType holds an int. If no such ticket exists, pName stays empty
                    // and the message shows a blank method name.
                    List<SalesTicket> stList = GetGuestSalesTicketList(shopNo, form_key, memNo);
                    string pName = "";
                    if(stList.FirstOrDefault(f => f.CateNo == (int)TicketCate.Ticket)?.PaymentType is int pType)
                    {
                        pName = HelperCommon.GetPaymentTypeName((PaymentMethod)pType);
                    }
                    rc.ResCode = ResCode.GUEST_NOT_DELETE_in_PREPAID;
                    rc.ResMsg = $"선불기기에서 {pName}로 결제한 비회원입니다.\n결제취소 시 대기손님에서 삭제됩니다.";                    
                }
                else
                {
                    rc.ResCode = ResCode.Success;
                    rc.ResMsg = "성공";
                }



                // SystemLog is added even though this path never puts entries into it, so clients
                // always receive the key on success.
                result.AddProperty("ResponseData", rc);
                result.AddProperty("SystemLog", systemLog);

                // A fresh MainService reads the wait list after the deletes. The returned list
                // therefore no longer contains the removed entries.
                MainService svcMain = new MainService();
                result.AddProperty("WaitMemeberList", svcMain.GetWaitMemberList(shopNo));
                result.AddProperty("SafeMoeny", svcMain.GetSafeMoeny(shopNo));
                svcMain = null;
            }
            catch
            {
                // Only ResponseData is set here, so clients must not expect WaitMemeberList or
                // SafeMoeny on failure.
                rc.ResCode = ResCode.Fail;
                rc.ResMsg = "실패";
                result.AddProperty("ResponseData", rc);
            }

            return result;
        }
        
        /// <summary>
        /// 테이블 사용자 - 대기자 선택 사용 시작
        /// </summary>
        public ResultParameter CounterWaitMemberStart(int shopNo, ReceiveCounterWaitMemberStart receiveData)
        {
            // Every early return below sends only ResponseData, except the entry-limit cases,
            // which also attach SystemLog. rc echoes the requested seat and member back to the
            // client in all cases.
            ResultParameter result = new ResultParameter();
            ResultCounterWaitMemberStart rc = new ResultCounterWaitMemberStart();
            PcInfoDetail pcUseInfo = new PcInfoDetail();
            List<ResultSystemLog> systemLog = new List<ResultSystemLog>();
            List<ResultNotify> notifyList = new List<ResultNotify>();

            // mem stays a default Member for anonymous guests, because only the member branch
            // fills it through GetMemberInfo. It is still passed to Initialize_PcUseInfo and read
            // later for its grade and visit count.
            Member mem = new Member();

            CommonService comSvc = new CommonService();
            SystemLogService sysLogSvc = new SystemLogService();

            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int memNo = receiveData.MemberNo;
            string memName = receiveData.MemberName.Trim();
            int memGrade = receiveData.GradeNo;
            int pcNo = receiveData.PcNo;

            rc.PcNo = pcNo;
            rc.MemberNo = memNo;
            rc.MemberName = memName;
            rc.GradeNo = memGrade;

            // A seat number of zero or below is rejected before any service call is made.
            if (pcNo <= 0)
            {
                rc.ResCode = ResCode.Fail_FormatMissMatch;
                rc.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", rc);
                return result;
            }

            // The seat checks run outside the try block and in a fixed order: the seat must be in
            // the PCEND state, then not in trouble, not admin-logged-in and not reserved. The
            // first condition that fails decides the returned code. An exception from
            // GetPcInfoState reaches the caller instead of becoming a Fail result.
            PcInfoState pcState = comSvc.GetPcInfoState(shopNo, pcNo);
            if (pcState.UseState != PcUseState.PCEND)
            {
                rc.ResCode = ResCode.Comfirm_Use_of_Other_Guest;
                rc.ResMsg = "해당 좌석에 다른 손님이 이용 중입니다.";
                result.AddProperty("ResponseData", rc);
                return result;
            }
            if (pcState.Trouble)
            {
                rc.ResCode = ResCode.Comfirm_PC_Is_Inspection;
                rc.ResMsg = "점검중인 좌석입니다.";
                result.AddProperty("ResponseData", rc);
                return result;
            }
            if (pcState.AdminLogin)
            {
                rc.ResCode = ResCode.Comfirm_Use_of_Administator;
                rc.ResMsg = "관리자로그인 좌석입니다.";
                result.AddProperty("ResponseData", rc);
                return result;
            }
            if (pcState.Reserve)
            {
                rc.ResCode = ResCode.Comfirm_PC_Is_Reserve;
                rc.ResMsg = "예약된 좌석입니다.";
                result.AddProperty("ResponseData", rc);
                return result;
            }

            try
            {
                // GetWaitMemberCheck returns the waiting entry's key, and an empty string means
                // the member is not waiting. The key later becomes pcUseInfo.VisitKey, and that
                // links tickets, deductions, orders and logs to this session.
                string form_key = comSvc.GetWaitMemberCheck(shopNo, memNo, memGrade);
                if (form_key == "")
                {
                    //[ERROR] 대기자 목록에 없는 회원입니다
                    rc.ResCode = ResCode.Comfirm_Not_Found_member;
                    rc.ResMsg = "대기자 목록에 없는 회원입니다.";
                    result.AddProperty("ResponseData", rc);
                    return result;
                }

                // A positive value is the seat number already in use. For example, use_pc = 12
                // produces the message "12번 자리에서 사용중입니다."
                int use_pc = comSvc.IsUsePc(shopNo, memNo, memGrade);
                if (use_pc > 0)
                {
                    //[ERROR] 해당 좌석에서 이용중인 회원 또는 비회원입니다.
                    rc.ResCode = ResCode.Already_Using_Member;
                    rc.ResMsg = use_pc + "번 자리에서 사용중입니다.";
                    result.AddProperty("ResponseData", rc);
                    return result;
                }

                //비회원 출입제한 체크 
                if (memGrade == (int)MemberSrl.Anonymous)
                {
                    // When GetTimeLimit returns true, the guest is inside the restricted time. The
                    // block is logged and returned together with SystemLog so the counter can show
                    // it.
                    if (comSvc.GetTimeLimit(shopNo, (int)LimitType.GuestLimitTime, out int not_use_time))
                    {
                        //[SET] SystemLog
                        string dt_guest_time = DateTime.Now.ToShortTimeString();
                        //로그인 차단 - 비회원(22시 56분) 출입제한 차단
                        ResultSystemLog rsGuestT = sysLogSvc.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.GUEST_LIMIT, $"비회원 출입제한 시간으로 로그인 차단", memNo, memName, memGrade, adminName);
                        systemLog.Add(rsGuestT);

                        rc.ResCode = ResCode.Comfirm_anonymousmember_Not_allow_time; ;
                        rc.ResMsg = "비회원 출입제한 시간입니다.";
                        result.AddProperty("ResponseData", rc);
                        result.AddProperty("SystemLog", systemLog);
                        return result;
                    }
                }
                else
                {
                    //회원정보 확인
                    if (comSvc.GetMemberInfo(shopNo, memNo, out mem) == 0)
                    {
                        rc.ResCode = ResCode.Fail_WrongInfoMember;
                        rc.ResMsg = "잘못된 회원 정보입니다.";
                        result.AddProperty("ResponseData", rc);
                        return result;
                    }

                    //회원 출입 제한 체크                   
                    MemberLoginCheckType lmType = comSvc.GetMemberLoginLimitCheck(shopNo, mem.MemAgeGroup, mem.MemRegular);
                    //[2] 미성년자 체크 - 차단
                    switch (lmType)
                    {
                        case MemberLoginCheckType.MinorLoginLimit:
                            //로그인 차단 - 미성년자(22시 56분) 출입제한 차단
                            ResultSystemLog rsTeenT = sysLogSvc.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MINOR_LIMIT, $"미성년자 출입제한 시간으로 로그인 차단", mem.MemNo, mem.MemName, mem.MemGrade, adminName);
                            systemLog.Add(rsTeenT);

                            rc.ResCode = ResCode.Comfirm_minormember_not_allow_time;
                            rc.ResMsg = "미성년자 출입제한 시간입니다.";
                            break;

                        case MemberLoginCheckType.NomalLoginLimit:
                            //로그인 차단 - 일반회원(22시 56분) 출입제한 차단
                            ResultSystemLog rsNomalT = sysLogSvc.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.NOMAL_LIMIT, $"일반회원 출입제한 시간으로 로그인 차단", mem.MemNo, mem.MemName, mem.MemGrade, adminName);
                            systemLog.Add(rsNomalT);

                            rc.ResCode = ResCode.Comfirm_not_verifiedmember_not_allow_time;
                            rc.ResMsg = "단골손님 외에 로그인이 제한된 시간입니다.";
                            break;
                        default:
                            break;
                    }
                    if (lmType != MemberLoginCheckType.Normal)
                    {
                        result.AddProperty("ResponseData", rc);
                        result.AddProperty("SystemLog", systemLog);
                        return result;
                    }

                    // Members created at the prepaid kiosk are refused here, before any demotion
                    // or plan lookup takes place.
                    if (mem.IsTemp == (int)TempMemberType.MemberRegist_PrePaid)
                    {
                        //[ERROR] 선불기기에서 회원을 만들고 카운터에서 바로 이용시작 하는건 원천 차단
                        rc.ResCode = ResCode.Fail_SignUpTempMember_in_PrePaid;
                        rc.ResMsg = "선불기기에서 회원가입한 고객은 사용 시작 할 수 없습니다.";
                        result.AddProperty("ResponseData", rc);
                        return result;
                    }

                    //회원 강등 체크:(미성년자, 일반그룹은 제외)
                    if (mem.MemGrade > (int)MemberSrl.NomalGrade)
                    {
                        // Demotion is checked only for grades above NomalGrade. MemberGradeDemote
                        // returns true when the recent-visit gap calls for a demotion, and puts
                        // the day count in val for the popup text.
                        MemberGrade mGrade = comSvc.GetMemGradeCheck(shopNo, mem.MemGrade);
                        if (HelperCommon.MemberGradeDemote(mGrade, mem.MemRecentVisit, out int val))
                        {
                            // The demotion is written before the plan lookup and DB insert. It
                            // therefore stays in effect even if the request later fails with
                            // Comfirm_No_Rates or an exception.
                            comSvc.SetMemberGradeDown(shopNo, memNo, mem.MemGrade, mem.MemGradeName, mGrade.DemoteGrade, mGrade.DemoteGradeName, (int)DemoteKind.None, mem.GradeUseTime, mem.GradeUseMoney, mem.GradeGoodsMoney);

                            string cmdGradeLocalDown = $"[{mem.MemName}]({mem.MemNo})이 {mem.MemGradeName} → {mGrade.DemoteGradeName}으로 자동 강등";
                            //C# 해당 회원 강등 거리가 0이 아닌게 이 실행문(강등) 들어옴 고로 강등이 됨
                            ResultSystemLog rsLocalDown = sysLogSvc.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MEMBER_AUTO_LEVELDOWN, cmdGradeLocalDown, mem.MemNo, mem.MemName, mem.MemGrade, adminName);
                            systemLog.Add(rsLocalDown);

                            // The popup goes to the counter, not to the seat, and only when the
                            // grade's IsAlertPopup setting is on.
                            if (mGrade.IsAlertPopup == (int)UseType.Use)
                            {
                                //자동강등 팝업알림
                                string notidownmsg = $"{mem.MemName}님께서는 {val}일간 방문기록이 존재하지 않아 \n[{mem.MemGradeName}]에서 [{mGrade.DemoteGradeName}]으로 등급하락 되었습니다.";
                                notifyList.Add(new ResultNotify()
                                {
                                    //등급 하락 수정
                                    PcNo = pcNo,
                                    PositionType = (int)PositionType.PosyCounter,
                                    NotiType = (int)NotiType.PopupUI,
                                    NotiMsg = notidownmsg
                                });
                            }
                            // Updating mem here in memory lets the plan lookup and memGrade below
                            // use the demoted grade, without reloading the member.
                            mem.MemGrade = mGrade.DemoteGrade;
                            mem.MemGradeName = mGrade.DemoteGradeName;
                        }
                    }

                    // For members, memGrade is replaced with the possibly demoted grade. For
                    // guests it keeps the GradeNo sent by the client.
                    memGrade = mem.MemGrade;
                }

                //종량제 이용 시 요금제 찾기 
                PcUseInfoService svcPcUse = new PcUseInfoService();
                // Initialize_PcUseInfo fills pcUseInfo from the seat, member and grade. VisitKey
                // is set afterwards from the wait-list key, so whatever the initializer wrote
                // there is overwritten.
                svcPcUse.Initialize_PcUseInfo(pcUseInfo, shopNo, pcNo, memNo, memGrade, mem);
                pcUseInfo.VisitKey = form_key;

                // Free-grade members skip the ticket lookup. They start as in use with the free
                // prepaid pay type and have no ticket fields.
                if (mem.MemGrade == (int)MemberSrl.FreeGrade)
                {
                    //무료회원도 구분 해야됨
                    pcUseInfo.UseState = (int)PcUseState.PCUSING;
                    pcUseInfo.PayType = (int)PcPayType.PAYPREFREE;
                }
                else
                {
                    //종량제 회원 체크 
                    if (GetUsageSalesTicketInfo(shopNo, pcNo, pcUseInfo, adminName, out SalesTicket ticket))
                    {
                        pcUseInfo.TicketKey = ticket.TicketKey;
                        pcUseInfo.TicketNo = ticket.TicketNo;
                        pcUseInfo.TicketName = ticket.TicketName;
                        pcUseInfo.TicketType = ticket.TicketType;
                        pcUseInfo.TicketAvailTime = ticket.AvailTime;
                        pcUseInfo.TicketRemainTime = ticket.RemainTime;
                        // Multi-time tickets carry their own TicketMoney, while every other ticket
                        // type uses PropDeductMoney as the amount.
                        pcUseInfo.TicketMoney = ticket.TicketType == (int)TicketType.TimeMulti ? ticket.TicketMoney : ticket.PropDeductMoney;
                        pcUseInfo.TicketUseUsage = ticket.UseUsage;
                        pcUseInfo.TicketUsePaidGameDeduct = (int)UseType.Use;
                        pcUseInfo.UseState = (int)PcUseState.PCUSING;
                        pcUseInfo.PayType = (int)PcPayType.PAYPRE;

                        //기간시 종료시간 저장     
                        if (pcUseInfo.TicketUseUsage == (int)UseType.Use)
                        {
                            // An end time is stored only for tickets whose UseUsage flag is set.
                            // Other tickets keep whatever EndTime the initializer set.
                            pcUseInfo.EndTime = ticket.TicketEndTime;
                        }
                    }
                    else
                    {
                        // Without a usable ticket the request stops before anything is inserted,
                        // so the seat stays free.
                        rc.ResCode = ResCode.Comfirm_No_Rates;
                        rc.ResMsg = "이용 가능한 요금제가 없습니다.";
                        result.AddProperty("ResponseData", rc);
                        return result;
                    }
                }

                //DB - PC 사용정보 추가
                svcPcUse.InsertDB_PcUseInfo(shopNo, pcNo, pcUseInfo);

                //차감 체크 및 시작
                if (pcUseInfo.PayType == (int)PcPayType.PAYPRE)
                {
                    PcDeductService svcDeduct = new PcDeductService();
                    // Seat deduction starts only for prepaid use. It is logged only when
                    // PcDeductInfoStart returns true, and a false result does not stop the start.
                    if (svcDeduct.PcDeductInfoStart(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo))
                    {
                        //로그 쓰기
                        string memDeductName = pcUseInfo.MemName;
                        // Members get their number appended for the log. For example, MemName
                        // "Kim" with MemNo 1234 gives "Kim(1234)", while guests keep the bare
                        // name.
                        if (pcUseInfo.GradeNo > (int)MemberSrl.Anonymous) memDeductName += "(" + pcUseInfo.MemNo + ")";

                        string memDeductCmd = $"{memDeductName}이(가) 좌석추가차감 좌석에서 사용시작";

                        ResultSystemLog rsDeduct = sysLogSvc.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_START, memDeductCmd, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey);
                        systemLog.Add(rsDeduct);
                    }
                }

                //남은시간 얻기
                int remainTime = comSvc.GetSalesTicketTotalRemainTime(shopNo, pcUseInfo.VisitKey, out int serviceTime);
                if (remainTime < 0) remainTime = 0;
                pcUseInfo.RemainTime = remainTime;
                pcUseInfo.ServiceTime = serviceTime;

                //대기자 목록 삭제
                SetWaitMemberDelete(shopNo, pcUseInfo.MemNo, pcUseInfo.GradeNo, pcUseInfo.VisitKey);
                //OrderList 추가된 상품 UPDATE
                SetGoodsOrderListVisitKeyUpdate(shopNo, pcUseInfo.VisitKey, pcNo);

                //고객 대기 상품 주문 - 2020-07-28 PC 별로 가져가기로 수정;; 타이밍상 어쩔수 없음
                List<string> goodsOidList = new List<string>();
                // The list created on the line above is replaced by the service result, so only
                // waiting orders for this seat and visit key are included.
                goodsOidList = comSvc.GetGoodsSaleWaitingList(shopNo, pcNo, pcUseInfo.VisitKey);

                //회원일 경우 개인 고객 대기 상품은 USER UI에서 자동으로 받아가는게 아니라 서버만 PcNo를 UPDATE로 셋팅을 해둠
                //고로 서버에서 명시적으로 넘기던가 아니라면 USER UI에서 GetOrderList로 받아야됨.
                if (pcUseInfo.GradeNo > (int)MemberSrl.Anonymous)
                {
                    List<string> goodsMemberOidList = comSvc.GetMemberKioskGoodsOrderList(shopNo, pcUseInfo.MemNo);
                    comSvc.SetMemberKioskGoodsOrderPcNo(shopNo, pcNo, pcUseInfo.MemNo);
                    if (goodsMemberOidList.Count > 0) goodsOidList.AddRange(goodsMemberOidList);
                }

                // GoodsOidList is added only when there is at least one order id, so clients must
                // treat a missing key as an empty list.
                if (goodsOidList.Count > 0)
                {
                    result.AddProperty("GoodsOidList", goodsOidList);
                }

                // 일반 홀-테이블 컨피그의 시간표시 여부.
                CounterConfig svcConfigC = comSvc.GetConfigCounter(shopNo);

                //카운터InfoGet 전송 - NotifyListGet Push
                //NotiType (Push-InfoReload:1, Push-PopupUI:2, Push-Effect:3), 
                //PositionType(PosyPc:0, PosyCounter:1)
                if (pcUseInfo.GradeNo > (int)MemberSrl.Anonymous)
                {
                    // Registered members trigger a CounterInfoGet reload on the seat. Guests get
                    // the CounterGuestInfoGet reload in the else branch.
                    notifyList.Add(new ResultNotify()
                    {
                        PcNo = pcNo,
                        PositionType = (int)PositionType.PosyPc,
                        NotiType = (int)NotiType.PopupReload,
                        NotiMsg = $"{(int)NotiReloadType.CounterInfoGet}"
                    });

                    // 회원 들어왔을 때 좌석 강조 웹팝업 
                    try
                    {
                        List<CounterTableConfig> ctcList = comSvc.GetConfigCounterTable(shopNo);
                        if (ctcList != null && ctcList.Count > 0)
                        {
                            // Each matching rule adds its own effect notification, so several
                            // matching rules produce several effects for the same seat.
                            foreach (CounterTableConfig ctc in ctcList)
                            {
                                bool isCondition = false;

                                // The first-time rule tests only that TotVisitCount is zero. It
                                // does not look at the birth date.
                                if (ctc.ConditionType == (int)TableHighlightsType.FirstTimeUsersBirthday && mem.TotVisitCount == 0)
                                {
                                    isCondition = true;
                                }
                                else if (ctc.ConditionType == (int)TableHighlightsType.Birthday)
                                {
                                    // Substring(5) drops the first five characters of Birth. For
                                    // example, "1990-07-28" becomes "07-28", which is compared
                                    // with today's MM-dd. A Birth shorter than five characters
                                    // throws and ends the loop through the inner catch.
                                    if (DateTime.Now.ToString("MM-dd") == pcUseInfo.Birth.Substring(5))
                                    {
                                        isCondition = true;
                                    }
                                }
                                else if (ctc.ConditionType == (int)TableHighlightsType.Vip_Grade)
                                {
                                    // The member's grade number is compared as text against
                                    // ConditionValue1. For example, grade 5 matches only the exact
                                    // string "5".
                                    if (mem.MemGrade.ToString() == ctc.ConditionValue1)
                                    {
                                        isCondition = true;
                                    }
                                }

                                //조건이 맞다면? push 전송:웹팝업 창 변경 
                                if (isCondition)
                                {
                                    notifyList.Add(new ResultNotify()
                                    {
                                        PcNo = pcNo,
                                        PositionType = (int)PositionType.PosyPc,
                                        NotiType = (int)NotiType.EffectCounterPcMargin,
                                        TableColor = ctc.CustomColor,
                                        TableColorTime = ctc.TableColorTime,
                                        TableEffect = ctc.TableEffect
                                    });
                                }
                            }
                        }

                    }
                    catch { }


                }
                else
                {
                    //카운터InfoGet 전송 - NotifyListGet Push
                    notifyList.Add(new ResultNotify()
                    {
                        PcNo = pcNo,
                        PositionType = (int)PositionType.PosyPc,
                        NotiType = (int)NotiType.PopupReload,
                        NotiMsg = $"{(int)NotiReloadType.CounterGuestInfoGet}"
                    });
                }

                //사용시간 목록 갱신 PCUI
                notifyList.Add(new ResultNotify()
                {
                    PcNo = pcNo,
                    PositionType = (int)PositionType.PosyCounter,
                    NotiType = (int)NotiType.PopupReload,
                    NotiMsg = $"{(int)NotiReloadType.CounterTicketInfoGet}"
                });

                // The blink effect is sent only when BlinkLogin is enabled. Its duration comes
                // from BlinkLoginTime.
                if (svcConfigC.BlinkLogin == (int)UseType.Use)
                {
                    notifyList.Add(new ResultNotify()
                    {
                        PcNo = pcNo,
                        PositionType = (int)PositionType.PosyPc,
                        NotiType = (int)NotiType.EffectCounter,
                        TableEffect = svcConfigC.BlinkLoginTime //회원선택 시 , 등록 후 사용시작 시 깜빡임 설정 
                    });
                }

                //[SET] SystemLog
                string chCmd = (pcUseInfo.PayType == (int)PcPayType.PAYPREFREE) ? "무료사용 시작" : $"[{pcUseInfo.TicketName}]으로 사용시작";
                ResultSystemLog rsUseStart = sysLogSvc.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.PC_USAGE_START, chCmd, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, adminName, counterNo, counterIP, pcUseInfo.VisitKey, pcUseInfo.TicketKey);
                systemLog.Add(rsUseStart);

                MainService svcMain = new MainService();
                // The wait list is read after the entry was deleted, so the started member no
                // longer appears in it.
                var waitList = svcMain.GetWaitMemberList(shopNo);

                rc.ResCode = ResCode.Success;
                rc.ResMsg = "성공";
                result.AddProperty("ResponseData", rc);
                result.AddProperty("PcUseInfo", pcUseInfo);
                result.AddProperty("SystemLog", systemLog);
                result.AddProperty("WaitMemeberList", waitList);
                result.AddProperty("NotifyList", notifyList);
            }
            catch
            {
                // Properties already added, such as GoodsOidList, remain in result alongside the
                // Fail response. DB writes made before the exception, including the usage insert
                // and wait-list delete, are not undone here.
                rc.ResCode = ResCode.Fail;
                rc.ResMsg = "실패";
                result.AddProperty("ResponseData", rc);
            }

            return result;
        }
    }

}
