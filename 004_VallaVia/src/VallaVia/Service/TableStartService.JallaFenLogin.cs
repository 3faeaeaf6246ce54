/*
 * Handles a login request for one seat of a shop and builds a ResultParameter whose named
 * properties (ResponseData, PcUseInfo, SystemLog, NotifyList, GoodsOidList and others) the caller
 * reads. Seat state is checked first, then the member record from GetMemberInfoForJallaFen, and
 * then the path chosen by LoginType. Type 3 marks the seat's existing session as started, type 6
 * only confirms that the member exists, and type 2 runs SeatChange and then starts a new session,
 * moves the member or rejects. Rejections return early with a numeric Result and a message.
 * Success ends with a usage-start log and counter notices.
 */
using System;
using System.Collections.Generic;
using VallaVia.Model;
using MySql.Data.MySqlClient;
using VallaVia.Common;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        /// <summary>
        /// 카운터, 셀프단말 - 로그인
        /// </summary>
        public ResultParameter JallaFenLogin(int shopNo, ReceiveJallaFenLogin receiveData)
        {
            // The result is a bag of named properties; which ones are present depends on the exit
            // path, so callers must not assume PcUseInfo or NotifyList exist on failures.
            ResultParameter result = new ResultParameter();
            ResultClientLogin res = new ResultClientLogin();
            // Starts as an empty object. For type 3 it is replaced from the database, and for type
            // 2 it is replaced by SeatChange's out value. Any other login type that reaches the
            // final log uses this blank instance.
            PcInfoDetail pcUseInfo = new PcInfoDetail();
            // System log entries and client notifications accumulate here across the steps. They
            // are attached to the result only on the exits that explicitly add them.
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();
            List<ResultNotify> notifyList = new List<ResultNotify>();

            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            PcUseInfoService pcUseInfoService = new PcUseInfoService();

            int pcNo = receiveData.PcNo;
            int loginType = receiveData.LoginType;
            int JallaFenMemberNumber = receiveData.UnionMemNo;
            // The trimmed value is echoed back in the response and later stored on the new session
            // at the pcUseInfo.CTK assignment, so both carry the same text.
            string CTK = receiveData.CTK.Trim();
            // 피카 플레이
            res.LoginType = loginType;
            res.CTK = CTK;
            res.JallaFenMemberNumber = JallaFenMemberNumber;

            // 관리자 페이지 접근 권한 확인
            string mainCounterAccessAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            // 로그인시간 (날짜+시간+분:초.밀리)
            DateTime LoginTime = DateTime.Parse(String.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            bool isWaitMemberLogin = false;

            // The client config drives the credit and memo popups at the end; the counter config
            // drives the blink effects on login and seat change.
            ClientConfig clientConfig = commonService.GetConfigClient(shopNo);
            CounterConfig counterConfig = commonService.GetConfigCounter(shopNo);

            // PC 상태정보, 정보체크 - 관리자 로그인, 점검, 예약좌석
            PcInfoState pcState = commonService.GetPcInfoState(shopNo, pcNo);
            if (pcState.AdminLogin)
            {
                res.Result = 25;
                res.Message = "관리자 로그인 중 입니다.\n카운터에 문의해주세요.";
                result.AddProperty("ResponseData", res);
                return result;
            }

            if (pcState.Trouble)
            {
                res.Result = 32;
                res.Message = "점검중인 좌석입니다.\n카운터에 문의해주세요.";
                result.AddProperty("ResponseData", res);
                return result;
            }

            if (pcState.Reserve)
            {
                res.Result = 35;
                res.Message = "예약중인 좌석입니다.\n카운터에 문의해주세요.";
                result.AddProperty("ResponseData", res);
                return result;
            }

            try
            {
                // 연합회원번호(예약:키오스크, 인터넷예약), 회원번호(카운터, 자리이동, 단말기 로그인)
                if (loginType == 3)
                {
                    PcInfoDetailCheck pcUseInfoCheck = commonService.GetPcUseInfoCheck(shopNo, pcNo);

                    if (JallaFenMemberNumber != pcUseInfoCheck.UnionMemNo && pcUseInfoCheck.UnionMemNo != 0)
                    {
                        res.Result = 28;
                        res.Message = "회원정보가 일치 하지 않습니다.\n카운터에 문의해주세요.";
                        result.AddProperty("ResponseData", res);
                        return result;
                    }
                }
                // 카운터, 단말기, 자리이동으로 시작시 사용중일 경우 중술방지
                else
                {
                    // Every other login type, including 6, requires the seat to be in the PCEND
                    // state. This stops a second start on a seat that is still in use.
                    if (pcState.UseState != PcUseState.PCEND)
                    {
                        res.Result = 52;
                        res.Message = "이미 사용중인 좌석입니다.";
                        result.AddProperty("ResponseData", res);
                        return result;
                    }
                }

                Model.Member member;
                int isTicketOnSale;
                // The enum order matters. Member fields are copied into the response only for
                // states ordered after Unrecognition, so an unrecognised member leaves them at
                // their defaults.
                MemberLoginCheckType loginState = GetMemberInfoForJallaFen(shopNo, JallaFenMemberNumber, out member, out isTicketOnSale);

                if (loginState > MemberLoginCheckType.Unrecognition)
                {
                    res.MemberNumber = member.MemNo;
                    res.Name = member.MemName;
                    res.MemberGrade = member.MemGrade;
                    res.IsTicketOnSale = isTicketOnSale;

                }

                // 회원정보가 없을때 - 피카플레이 차량번호 인식, 예약(인터넷예약, 키)
                if (loginType == 6)
                {
                    // 회원정보 존재
                    if (loginState != MemberLoginCheckType.Unrecognition)
                    {
                        res.Result = 0;
                        res.Message = "성공";
                        result.AddProperty("ResponseData", res);
                        return result;
                    }
                    else
                    {
                        res.Result = 28;
                        res.Message = "회원정보를 찾을 수 없습니다.\n카운터에 문의해주세요.";
                        result.AddProperty("ResponseData", res);
                        return result;
                    }
                }

                // Only the minor and normal time limits add a system log entry. Unrecognition and
                // any other unnamed state fall to default (76). The position of the Normal case
                // after default does not change matching in C#.
                switch (loginState)
                {
                    // 로그인 차단
                    case MemberLoginCheckType.LoginBlock:
                        res.Result = 60;
                        res.Message = "로그인이 불가능한 계정입니다.\n카운터에 문의해주세요.";
                        break;

                    // 보유 외상금 로그인 차단
                    case MemberLoginCheckType.CreditLoginBlock:
                        res.Result = 61;
                        res.Message = "보유한 외상금액을\n카운터에서 먼저 결제해주세요.";
                        break;

                    // 미성년자 로그인 제한
                    case MemberLoginCheckType.MinorLoginLimit:
                        ResultSystemLog mlLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MINOR_LIMIT
                            , "미성년자 출입제한 시간으로 로그인 차단", member.MemNo, member.MemName, member.MemGrade,
                            mainCounterAccessAdmin);
                        systemLogList.Add(mlLog);

                        res.Result = 62;
                        res.Message = "미성년자 출입제한 시간입니다.\n카운터에 문의해주세요.";
                        break;

                    // 일반회원 로그인 제한
                    case MemberLoginCheckType.NomalLoginLimit:
                        ResultSystemLog nlLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.NOMAL_LIMIT
                            , "일반회원 출입제한 시간으로 로그인 차단", member.MemNo, member.MemName, member.MemGrade, mainCounterAccessAdmin);
                        systemLogList.Add(nlLog);

                        res.Result = 62;
                        res.Message = "단골손님 외에 로그인이 제한된 시간입니다.\n카운터에 문의해주세요.";
                        break;

                    default:
                        res.Result = 76;
                        res.Message = "피카플레이 미연동 회원입니다.";
                        break;

                    // 정상
                    case MemberLoginCheckType.Normal:
                        break;
                }

                // 회원정보 체크오류
                if (loginState != MemberLoginCheckType.Normal)
                {
                    result.AddProperty("ResponseData", res);
                    result.AddProperty("SystemLog", systemLogList);

                    return result;
                }

                // 로그인 정보 - 카운터, 단말기 로그인
                // 중복 로그인 체크
                if (loginType == 3)
                {
                    // IsUsePc returns a seat number when the member already holds a seat. Only a
                    // different seat blocks the login, so a member already on this seat (e.g.
                    // useChk 7, pcNo 7) continues and resumes.
                    int useChk = commonService.IsUsePc(shopNo, member.MemNo, member.MemGrade);
                    if (useChk > 0 && pcNo != useChk)
                    {
                        res.Result = 59;
                        res.Message = "이미 이용 중인 회원 입니다.";
                        result.AddProperty("ResponseData", res);
                        return result;
                    }

                    // The stored session is loaded and then its JallaFenAppReserveType alone is
                    // written back as STARTED. After that, the reservation record for its
                    // JallaFenAppReserveKey is updated with flag 1. Type 3 then falls through to
                    // the common success tail.
                    pcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                    List<PaidGameUseInfo> paidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, pcNo);

                    pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList, DateTime.Now, out DateTime returnEndTime, out DayUseTime returnRemainDay);

                    pcUseInfo.JallaFenAppReserveType = (int)JallaFenAppReserveTypeEnum.STARTED;
                    pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "JallaFenAppReserveType", pcUseInfo.JallaFenAppReserveType.ToString());

                    // 인터넷예약-로그인 성공
                    commonService.SetJallaFenReserveUseUpdate(shopNo, pcUseInfo.MemNo, pcUseInfo.JallaFenAppReserveKey, 1);
                }
                else
                {
                    // 그 외 로그인 복원처리
                    // 회원정보 체크
                    if (loginType == 2)
                    {
                        if (pcState.MemberType == 1 && !commonService.IsPcAvailableForMemberGrade(shopNo, pcNo, member.MemGrade))
                        {
                            res.Result = (int)ToClientMessage.Login_NoPermission; // 1
                            res.Message = "이용이 불가능한 좌석입니다.\n카운터에 문의해주세요.";
                            result.AddProperty("ResponseData", res);
                            return result;
                        }

                        // SeatChange decides the case and returns, through out parameters, this
                        // seat's session, the target seat and its session. It also replaces
                        // systemLogList with its own list, so later Add calls append to that list.
                        SeatChangeCheckType tableChange = SeatChange(shopNo, pcNo, member.MemNo
                            , member.MemID, null, true, out pcUseInfo, out int movePcNo, out PcInfoDetail movePcUseInfo, out systemLogList);

                        
                        // The reject cases only set the response. Every case other than
                        // NoSeatChange, including SeatChange and the empty SeatAddUse, leaves
                        // through the early return right after this switch.
                        switch (tableChange)
                        {
                            case SeatChangeCheckType.SeatReserve:
                                res.Result = (int)ToClientMessage.Login_NoPermission; // 1
                                res.Message = "예약좌석은 자리이동이 불가능합니다.";
                                break;

                            case SeatChangeCheckType.ScreenLock:
                                res.Result = (int)ToClientMessage.Login_NoPermission; // 1
                                res.Message = "화면잠금 설정된 좌석은\n자리이동이 불가능합니다.";
                                break;

                            case SeatChangeCheckType.GoodsSaleWaiting:
                                res.Result = (int)ToClientMessage.Login_NoPermission; // 1
                                res.Message = "주문하신 상품을 받으신 후\n자리이동이 가능합니다.";
                                break;

                            case SeatChangeCheckType.SeatUsing:
                                res.Result = (int)ToClientMessage.Login_NoTableChange; // 59
                                res.Message = "이미 이용중인 회원 입니다.";
                                break;

                            // 체크완료 후 정상처리
                            case SeatChangeCheckType.NoSeatChange:
                                // 강등체크
                                if (member.MemGrade > 2)
                                {
                                    MemberGrade memGradeCheck = commonService.GetMemGradeCheck(shopNo, member.MemGrade);
                                    if (HelperCommon.MemberGradeDemote(memGradeCheck, member.MemRecentVisit, out int useDate))
                                    {
                                        // The grade change is written before the local member
                                        // object is updated. Both the log text and the popup
                                        // therefore use the old grade name together with the new
                                        // one.
                                        commonService.SetMemberGradeDown(shopNo, member.MemNo, member.MemGrade, member.MemGradeName
                                        , memGradeCheck.DemoteGrade, memGradeCheck.DemoteGradeName
                                        , 0, member.GradeUseTime, member.GradeUseMoney, member.GradeGoodsMoney);

                                        string GradeLogMsg = string.Format("[{0}]({1})이 {2} → {3}으로 자동 강등"
                                        , member.MemName, member.MemNo, member.MemGradeName, memGradeCheck.DemoteGradeName);
                                        ResultSystemLog rsLog = systemLogService.SetSystemLog(shopNo, pcNo
                                            , SystemLogCateEnum.MEMBER_AUTO_LEVELDOWN, GradeLogMsg, member.MemNo, member.MemName
                                            , member.MemGrade, mainCounterAccessAdmin);
                                        systemLogList.Add(rsLog);

                                        // 강등알림 팝업
                                        if (memGradeCheck.IsAlertPopup == 1)
                                        {
                                            string GradeMsg = string.Format("{0}님께서는 {1}일간 방문기록이 존재하지 않아 \n[{2}]에서 [{3}]으로 등급하락 되었습니다.",
                                                member.MemName, useDate, member.MemGradeName, memGradeCheck.DemoteGradeName);
                                            notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 1, NotiType = (int)NotifyType.POPUP, NotiMsg = GradeMsg });
                                        }

                                        // The in-memory member is switched to the demoted grade so
                                        // that the seat-permission recheck and the session
                                        // initialisation below use it.
                                        member.MemGrade = memGradeCheck.DemoteGrade;
                                        member.MemGradeName = memGradeCheck.DemoteGradeName;

                                        // 강등된 회원 > pc 이용가능여부 체크
                                        if (pcState.MemberType == 1 && !commonService.IsPcAvailableForMemberGrade(shopNo, pcNo, member.MemGrade))
                                        {
                                            res.Result = (int)ToClientMessage.Login_NoPermission; // 1
                                            res.Message = "이용이 불가능한 좌석입니다.\n카운터에 문의해주세요.";
                                            result.AddProperty("ResponseData", res);
                                            result.AddProperty("SystemLog", systemLogList);
                                            result.AddProperty("NotifyList", notifyList);
                                            return result;
                                        }
                                    }
                                }

                                // 로그인 초기화
                                pcUseInfoService.Initialize_PcUseInfo(pcUseInfo, shopNo, pcNo, member.MemNo, member.MemGrade, member);
                                // 대기정보 체크
                                string visitKey = commonService.GetWaitMemberCheck(shopNo, member.MemNo, member.MemGrade);
                                if (visitKey != "")
                                {
                                    isWaitMemberLogin = true;
                                    pcUseInfo.VisitKey = visitKey;
                                }
                                // 정액권 정보체크
                                if (member.MemGrade == (int)MemberGradeType.UnmannedMember)
                                {
                                    pcUseInfo.UseState = 1;
                                    pcUseInfo.PayType = 7;         // 무인 회원 저장
                                }
                                else
                                {
                                    // With no usable ticket the login returns 58 with only
                                    // ResponseData. Any demotion log or popup gathered above is
                                    // not attached on this exit.
                                    if (!GetUsageSalesTicketInfo(shopNo, pcNo, pcUseInfo, mainCounterAccessAdmin, out SalesTicket usageTicket))
                                    {
                                        res.Result = 58;
                                        res.Message = "요금제 구매 후\n로그인 가능합니다.";
                                        result.AddProperty("ResponseData", res);

                                        return result;
                                    }

                                    pcUseInfo.TicketKey = usageTicket.TicketKey;
                                    pcUseInfo.TicketNo = usageTicket.TicketNo;
                                    pcUseInfo.TicketName = usageTicket.TicketName;
                                    pcUseInfo.TicketType = usageTicket.TicketType;
                                    pcUseInfo.TicketAvailTime = usageTicket.AvailTime;
                                    pcUseInfo.TicketRemainTime = usageTicket.RemainTime;
                                    // Ticket type 1 carries its own price; other types store the
                                    // charge-deduct amount instead.
                                    pcUseInfo.TicketMoney = usageTicket.TicketType == 1 ? usageTicket.TicketMoney : usageTicket.PropDeductMoney;     // 요금제 , 충전금(추가/차감)
                                    pcUseInfo.TicketUseUsage = usageTicket.UseUsage;
                                    pcUseInfo.TicketUsePaidGameDeduct = 1;     // 게임 시간 차감 (ThisCenter = 0)

                                    pcUseInfo.UseState = 1;
                                    pcUseInfo.PayType = 1;         // 정액제

                                    // Only tickets with TicketUseUsage 1 carry a fixed end time
                                    // onto the session.
                                    if (pcUseInfo.TicketUseUsage == 1)
                                    {
                                        pcUseInfo.EndTime = usageTicket.TicketEndTime;
                                    }
                                }

                                pcUseInfo.CTK = CTK;

                                pcUseInfo.UnionMemNo = member.UnionMemNo;
                                pcUseInfo.JallaFenAppReserveType = (int)JallaFenAppReserveTypeEnum.STARTED;

                                // Every session field must be set before this insert. The
                                // seat-deduct start that follows reads VisitKey and TicketKey from
                                // the same object.
                                pcUseInfoService.InsertDB_PcUseInfo(shopNo, pcNo, pcUseInfo);

                                // 사용시작 좌석추가 차감
                                if (pcUseInfo.PayType == 1)
                                {
                                    if (new PcDeductService().PcDeductInfoStart(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo))
                                    {
                                        string memName = pcUseInfo.MemName;
                                        if (pcUseInfo.GradeNo > (int)MemberGradeEnum.Guest)
                                        {
                                            memName += "(" + pcUseInfo.MemNo.ToString() + ")";
                                        }
                                        string systemLogMsg = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", memName);
                                        ResultSystemLog rsLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_START, systemLogMsg
                                        , pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainCounterAccessAdmin);
                                        systemLogList.Add(rsLog);
                                    }
                                }

                                // 총 사용금액 <- 정액권 사용기간이 가장 높은 시간 
                                int remainTimeSum = commonService.GetSalesTicketTotalRemainTime(shopNo, pcUseInfo.VisitKey, out int serviceTime);
                                if (remainTimeSum < 0) { remainTimeSum = 0; }   // 표출값 마이너스값 방지

                                pcUseInfo.RemainTime = remainTimeSum;
                                pcUseInfo.ServiceTime = serviceTime;

                                // 상품 호출
                                List<string> goodsOidList = new List<string>();

                                // 대기
                                if (isWaitMemberLogin)
                                {
                                    // 예약 주문에 대한 정보 상품보관함에 PCNO 수정
                                    SetGoodsOrderListVisitKeyUpdate(shopNo, pcUseInfo.VisitKey, pcNo);
                                    // 대기목록 삭제
                                    SetWaitMemberDelete(shopNo, pcUseInfo.MemNo, pcUseInfo.GradeNo, pcUseInfo.VisitKey);

                                    MainService mainService = new MainService();
                                    result.AddProperty("WaitMemeberList", mainService.GetWaitMemberList(shopNo));

                                    goodsOidList = commonService.GetGoodsSaleWaitingList(shopNo, pcNo, pcUseInfo.VisitKey);
                                }

                                // 회원
                                if (pcUseInfo.GradeNo > (int)MemberGradeEnum.Guest)
                                {
                                    //예약 키오스크 상품 주문
                                    // 예약 주문번호
                                    List<string> memKioskGoodsList = commonService.GetMemberKioskGoodsOrderList(shopNo, pcUseInfo.MemNo);
                                    // 예약 주문에 대한 정보 상품보관함에 PCNO 수정
                                    commonService.SetMemberKioskGoodsOrderPcNo(shopNo, pcNo, pcUseInfo.MemNo);
                                    // 리턴할 리스트 추가
                                    if (memKioskGoodsList.Count > 0)
                                    {
                                        goodsOidList.AddRange(memKioskGoodsList);
                                    }
                                }

                                // 리턴할 리스트 추가
                                if (goodsOidList.Count > 0)
                                {
                                    result.AddProperty("GoodsOidList", goodsOidList);
                                }

                                // 로그인
                                notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotifyType.AUDIO, NotiMsg = ((int)TableAudioType.LOGIN).ToString() });
                                // 로그인알림 팝업 또는 음성
                                notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 1, NotiType = (int)NotifyType.AUDIO, NotiMsg = ((int)UsageAppAudioPlayType.NUMBER_TO_USAGE).ToString() });

                                // 로그인 시 자리 강제퇴장 설정
                                if (counterConfig.BlinkLogin == 1)
                                {
                                    notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotifyType.EFFECT, TableEffect = counterConfig.BlinkLoginTime });
                                }

                                // 로그인 좌석 설정
                                try
                                {
                                    List<CounterTableConfig> configCounterTable = commonService.GetConfigCounterTable(shopNo, 0);
                                    if (configCounterTable != null && configCounterTable.Count > 0)
                                    {
                                        foreach (CounterTableConfig cLogin in configCounterTable)
                                        {
                                            bool IsOk = false;
                                            // Condition 17 matches a first visit, 18 matches a
                                            // birthday and 19 matches the grade number against
                                            // ConditionValue1 as text. Substring(5) of
                                            // "1990-03-14" gives "03-14", which is compared with
                                            // today's "MM-dd". Each matching rule adds its own
                                            // colour notice.
                                            if (cLogin.ConditionType == 17 && member.TotVisitCount == 0)
                                            {
                                                IsOk = true;
                                            }
                                            else if (cLogin.ConditionType == 18)
                                            {
                                                if (DateTime.Now.ToString("MM-dd") == (pcUseInfo.Birth.Substring(5)))
                                                {
                                                    IsOk = true;
                                                }
                                            }
                                            else if (cLogin.ConditionType == 19)
                                            {
                                                if (pcUseInfo.GradeNo.ToString() == cLogin.ConditionValue1)
                                                {
                                                    IsOk = true;
                                                }
                                            }

                                            if (IsOk)
                                            {
                                                notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotifyType.COLOR, TableColor = cLogin.CustomColor, TableColorTime = cLogin.TableColorTime, TableEffect = cLogin.TableEffect });
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                break;

                            // For a move, both seats' paid-game lists are loaded. Remaining time
                            // and waiting goods are gathered for each seat that has a visit key,
                            // and the waiting goods of both seats are combined into one
                            // GoodsOidList.
                            case SeatChangeCheckType.SeatChange:
                                // 빈 자리의 정액제 정보 가져오기
                                List<PaidGameUseInfo> useInfoList = pcUseInfoService.GetPaidGameUseList(shopNo, pcNo);
                                // 빈 자리의 정액제 정보 가져오기
                                List<PaidGameUseInfo> movePcUseInfoList = pcUseInfoService.GetPaidGameUseList(shopNo, movePcNo);

                                List<string> goodsOidListPcNo = new List<string>();
                                if (pcUseInfo.VisitKey.Length > 0)
                                {
                                    pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, useInfoList, LoginTime, out DateTime endTime, out DayUseTime remainDay);

                                    List<string> waitingGoodsList = commonService.GetGoodsSaleWaitingList(shopNo, pcNo, pcUseInfo.VisitKey);
                                    if (waitingGoodsList.Count > 0)
                                    {
                                        goodsOidListPcNo.AddRange(waitingGoodsList);
                                    }
                                }

                                if (movePcUseInfo.VisitKey.Length > 0)
                                {
                                    pcUseInfoService.GetPcUseInfoRemainTime(shopNo, movePcNo, movePcUseInfo, movePcUseInfoList, LoginTime, out DateTime moveEndTime, out DayUseTime moveRemainDay);

                                    List<string> moveWaitingGoodsList = commonService.GetGoodsSaleWaitingList(shopNo, movePcNo, movePcUseInfo.VisitKey);
                                    if (moveWaitingGoodsList.Count > 0)
                                    {
                                        goodsOidListPcNo.AddRange(moveWaitingGoodsList);
                                    }
                                }

                                notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotifyType.AUDIO, NotiMsg = ((int)TableAudioType.SEAT_CHANGE).ToString() });

                                // 자리이동 좌석 강제퇴장 설정
                                if (counterConfig.BlinkTableChange == 1)
                                {
                                    notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotifyType.EFFECT, TableEffect = counterConfig.BlinkTableChangeTime });
                                }

                                // The move returns both seats' sessions and lists here.
                                // ResponseData is added at the early return after the switch.
                                result.AddProperty("PcUseInfo", pcUseInfo);
                                result.AddProperty("PaidGameUseList", useInfoList);

                                result.AddProperty("MovePcNo", movePcNo);
                                result.AddProperty("MovePcUseInfo", movePcUseInfo);
                                result.AddProperty("MovePaidGameUseList", movePcUseInfoList);
                                result.AddProperty("SystemLog", systemLogList);
                                result.AddProperty("NotifyList", notifyList);
                                result.AddProperty("GoodsOidList", goodsOidListPcNo);

                                break;

                            case SeatChangeCheckType.SeatAddUse:


                                break;
                                
                        }

                        if (tableChange != SeatChangeCheckType.NoSeatChange)
                        {
                            result.AddProperty("ResponseData", res);
                            return result;
                        }
                    }
                }

                // 연동문구
                string systemLogMsgCTK;
                // Unmanned sessions (PayType 7) log a free-use start; all others log the ticket
                // name.
                if (pcUseInfo.PayType == 7) systemLogMsgCTK = "무료사용 시작";
                else systemLogMsgCTK = string.Format("[{0}]으로 사용시작", pcUseInfo.TicketName);
                ResultSystemLog systemLogCTK = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.PC_USAGE_START, systemLogMsgCTK
                , pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainCounterAccessAdmin);
                systemLogList.Add(systemLogCTK);

                // 회원정보, 로그인 알림
                // 미수금
                if (pcUseInfo.DischargeMoney > 0)
                {
                    string DischargeMsgg = string.Format("외상금액 [{0}] 원이 있는 \n {1} 회원이 [{2}번] 자리에 로그인 하였습니다.",
                        HelperCommon.AddComma(pcUseInfo.DischargeMoney), pcUseInfo.MemName, pcNo);
                    notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotifyType.POPUP, NotiMsg = DischargeMsgg });

                    if (clientConfig.AlramCreditMember == 1)
                    {
                        DischargeMsgg = string.Format("회원님께서는 현재 ({0})원의 외상금액이 있습니다.", HelperCommon.AddComma(pcUseInfo.DischargeMoney));
                        notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 1, NotiType = (int)NotifyType.POPUP, NotiMsg = DischargeMsgg });
                    }
                }

                // 블랙리스트
                if (pcUseInfo.BlackList == (int)UseType.Use)
                {
                    string blackListMsg = string.Format("블랙리스트 회원 [{0}]이 \n [{1}]번 PC에 로그인 하였습니다.", pcUseInfo.MemName, pcNo);
                    notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotifyType.POPUP, NotiMsg = blackListMsg });
                }

                // 회원 메모
                if (clientConfig.AlramMemberMemo == 1 && pcUseInfo.Memo.Length > 0)
                {
                    notifyList.Add(new ResultNotify() { PcNo = pcNo, PositionType = 0, NotiType = (int)NotifyType.POPUP, NotiMsg = pcUseInfo.Memo });
                }

                // The success tail is shared by type 3, new type-2 sessions and any other login
                // type that reached here.
                res.Result = 0;
                res.Message = "성공";

                result.AddProperty("ResponseData", res);
                result.AddProperty("PcUseInfo", pcUseInfo);
                result.AddProperty("SystemLog", systemLogList);
                result.AddProperty("NotifyList", notifyList);
            }
            catch (Exception ex)
            {
                res.Result = 800;
                res.Message = "로그인 실패 하였습니다.";

                result.AddProperty("ResponseData", res);
            }

            return result;
        }
    }
}
