/*
 * Handles an external JallaFen reservation for one shop PC. It checks the seat, classifies the
 * member, and then, inside a transaction, builds and stores a PC-usage record tied to the member's
 * prepaid ticket. Refusals return early, each with a numeric ResCode and message set on one shared
 * ResultCounter. On the Normal member path, a ticket is chosen, the usage record is filled and
 * written through PcUseInfoService and CommonService, and any waiting entry is cleared. System-log
 * entries and counter notifications are collected in two lists and attached to the returned
 * ResultParameter under fixed property names, and only the successful path returns PcUseInfo.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Model;
using System.Collections.Concurrent;
using Newtonsoft.Json;

namespace VallaVia.Service
{
    /// <summary>
    /// 회원, PC 시작 정보 관련 서비스
    /// </summary>
    public partial class TableStartService
    {
        #region :: JallaFen 외부 예약
        /// <summary>
        /// Outcomes come back in the "ResponseData" ResultCounter, with ResCode 0 for success and
        /// nonzero for a refusal. Callers must read that code instead of expecting an exception,
        /// because exceptions inside the transactional part are caught and reported as code 800.
        /// </summary>
        public ResultParameter JallaFenReserve(int shopNo, ReceiveJallaFenReserve receiveData)
        {
            // Step 01. 초기화 ---------------------------------------
            ResultParameter resultParameterInstance = new ResultParameter();                        // 리턴 파라미터
            // Every exit path uses this one instance: each branch sets ResCode and ResMsg on it
            // before it is added as "ResponseData".
            ResultCounter resultCounterInstance = new ResultCounter();                              // 리턴 파라미터의 ResponseData (고정)
            // Collects logs from the restriction branches, grade demotion, seat deduction and the
            // reservation itself. It is attached only on some exits, so the ticket-time and
            // already-in-use refusals return without it.
            List<ResultSystemLog> resultSystemLogList = new List<ResultSystemLog>();// 시스템로그 리턴
            List<ResultNotify> resultNotifyList = new List<ResultNotify>();         // 알림 리턴	

            CommonService commonService = new CommonService();                      // 일반적으로 사용되는 함수들
            SystemLogService systemLogService = new SystemLogService();             // 시스템 로그
            PcUseInfoService pcUseInfoService = new PcUseInfoService();             // PC이용정보
            // PcNo and UnionMemNo come straight from the request; memNo drives the member lookup,
            // while memID is copied into the usage record later.
            int pcNo = receiveData.PcNo;                                // PC 번호
            int memNo = receiveData.UnionMemNo;                         // 회원 번호
            string memID = receiveData.UnionMemID;                      // 회원 ID
            // Trim is called directly on CTK, so a request with a null CTK throws here, before any
            // seat or member check runs.
            string ctkCode = receiveData.CTK.Trim();             // CTK 코드

            // 매장 관리 계정
            string access_admin = commonService.GetMainCounterAccessAdmin(shopNo);
            // Set to true only when a waiting visit key is found inside the transaction; it later
            // decides whether the waiting-member cleanup runs.
            bool IsWait = false;        // 대기정보(선/후불) 사용여부

            // 매장 사용설정
            ClientConfig configClient = commonService.GetConfigClient(shopNo);
            // configClient later gates the member-memo alert and configCounter the login blink
            // alert; both are read once, before any check.
            CounterConfig configCounter = commonService.GetConfigCounter(shopNo);

            // PC 회원정보
            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, pcNo);
            // The seat checks run in a fixed order, so a seat that is both in use and reserved
            // reports 24, not 35. Any nonzero UseState counts as occupied.
            if (pcInfoState.UseState != 0)
            {
                resultCounterInstance.ResCode = 24;
                resultCounterInstance.ResMsg = "좌석이 사용중입니다.\r확인 후 이용해 주세요.";
                resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);

                return resultParameterInstance;
            }

            // Reached only when UseState is 0; an administrator session on the seat refuses the
            // reservation with 25.
            if (pcInfoState.AdminLogin)
            {
                resultCounterInstance.ResCode = 25;
                resultCounterInstance.ResMsg = "관리자 로그인 중 입니다.\r매장에 문의해주세요.";
                resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);

                return resultParameterInstance;
            }

            // Seats flagged Trouble are refused with 32, and reserved seats below are refused with
            // 35.
            if (pcInfoState.Trouble)
            {
                resultCounterInstance.ResCode = 32;
                resultCounterInstance.ResMsg = "점검중인 좌석입니다.\r매장에 문의해주세요.";
                resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);

                return resultParameterInstance;
            }

            if (pcInfoState.Reserve)
            {
                resultCounterInstance.ResCode = 35;
                resultCounterInstance.ResMsg = "예약중인 좌석입니다.\r매장에 문의해주세요.";
                resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);

                return resultParameterInstance;
            }

            // 회원 정보 확인
            MemberLoginCheckType checkType = GetMemberInfoForJallaFen(shopNo, memNo, out Member memberInfo, out int minorCode);
            // GetMemberInfoForJallaFen classifies the member. The blocking cases only set a code
            // and break to the shared exit below, while Normal continues into the reservation and
            // returns on its own.
            switch (checkType)
            {
                case MemberLoginCheckType.LoginBlock:
                    resultCounterInstance.ResCode = 60;
                    resultCounterInstance.ResMsg = "로그인이 불가능한 계정입니다.\r매장에 문의해주세요.";
                    break;
                case MemberLoginCheckType.CreditLoginBlock:
                    resultCounterInstance.ResCode = 61;
                    resultCounterInstance.ResMsg = "보유한 외상금액을\r매장에서 먼저 결제해주세요.";
                    break;
                case MemberLoginCheckType.MinorLoginLimit:
                    {
                        // Both restricted-hours cases are logged with the member's number, name
                        // and grade. They share ResCode 29 and differ only in log category and
                        // message.
                        ResultSystemLog resultData1 = systemLogService.SetSystemLog(shopNo, pcNo
                            , SystemLogCateEnum.MINOR_LIMIT, "미성년자 출입제한 시간으로 로그인 차단"
                            , memberInfo.MemNo, memberInfo.MemName, memberInfo.MemGrade
                            , access_admin);
                        resultSystemLogList.Add(resultData1);
                        resultCounterInstance.ResCode = 29;
                        resultCounterInstance.ResMsg = "미성년자 출입제한 시간입니다.\n매장에 문의해주세요.";
                    }                    
                    break;
                case MemberLoginCheckType.NomalLoginLimit:
                    {
                        ResultSystemLog resultData2 = systemLogService.SetSystemLog(shopNo, pcNo
                            , SystemLogCateEnum.NOMAL_LIMIT, "일반회원 출입제한 시간으로 로그인 차단"
                            , memberInfo.MemNo, memberInfo.MemName, memberInfo.MemGrade
                            , access_admin);
                        resultSystemLogList.Add(resultData2);
                        resultCounterInstance.ResCode = 29;
                        resultCounterInstance.ResMsg = "단골손님 외에 로그인이 제한된 시간입니다.\n매장에 문의해주세요.";
                    }
                    break;
                // The checks for remaining ticket time, duplicate use, grade demotion and seat
                // eligibility all run before the transaction is opened, so they are not part of
                // it.
                case MemberLoginCheckType.Normal:
                    // 회원별 이용정보 확인
                    // 회원 잔여정액 체크
                    if (commonService.GetMemberTicketTotalRemainTime(shopNo, memberInfo.MemNo) < 30)
                    {
                        // The member's total remaining ticket time must be at least 30. For
                        // example, 29 is refused with 31, while exactly 30 passes.
                        resultCounterInstance.ResCode = 31;
                        resultCounterInstance.ResMsg = "잔여 정액시간이 30분 이하 입니다.\r매장에서 충전 후 이용해 주세요.";
                        resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);

                        return resultParameterInstance;
                    }

                    // 회원 사용여부 체크
                    if (commonService.IsUsePc(shopNo, memberInfo.MemNo, memberInfo.MemGrade) > 0)
                    {
                        // A positive count from IsUsePc means the member already has an active PC,
                        // so a second reservation is refused with 59.
                        resultCounterInstance.ResCode = 59;
                        resultCounterInstance.ResMsg = "이미 이용 중인 회원 입니다.";
                        resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);

                        return resultParameterInstance;
                    }

                    #region 등급 체크
                    // 비회원에 대해서는 등급점검 불필요
                    if (memberInfo.MemGrade > 2)
                    {
                        // 회원등급 설정이 있으면
                        MemberGrade memGradeConfig = commonService.GetMemGradeCheck(shopNo, memberInfo.MemGrade);
                        // Only grades above 2 reach this check. When MemberGradeDemote returns
                        // true from the grade config and the last visit, the grade is lowered to
                        // DemoteGrade, the change is logged, an optional popup is queued, and
                        // memberInfo is updated in memory. demoteEffectDay is used only in the
                        // popup text.
                        if (HelperCommon.MemberGradeDemote(memGradeConfig, memberInfo.MemRecentVisit, out int demoteEffectDay))
                        {
                            // 1. 회원등급 강등
                            commonService.SetMemberGradeDown(shopNo, memberInfo.MemNo
                                , memberInfo.MemGrade, memberInfo.MemGradeName, memGradeConfig.DemoteGrade, memGradeConfig.DemoteGradeName
                                , 0, memberInfo.GradeUseTime, memberInfo.GradeUseMoney, memberInfo.GradeGoodsMoney, null);

                            // 2. 시스템로그 > 등급자동조정
                            string logMsg1 = string.Format("[{0}]({1})이 {2} → {3}으로 자동 강등"
                                , memberInfo.MemName, memberInfo.MemNo
                                , memberInfo.MemGradeName, memGradeConfig.DemoteGradeName);
                            ResultSystemLog resultData3 = systemLogService.SetSystemLog(shopNo, pcNo
                                , SystemLogCateEnum.MEMBER_AUTO_LEVELDOWN, logMsg1
                                , memberInfo.MemNo, memberInfo.MemName, memberInfo.MemGrade
                                , access_admin);
                            resultSystemLogList.Add(resultData3);

                            // 3. 알림 > 등급조정
                            if (memGradeConfig.IsAlertPopup == 1)
                            {
                                string alertMsg = string.Format("{0}님께서는 {1}일간 방문기록이 존재하지 않아 \n[{2}]에서 [{3}]으로 등급하락 되었습니다."
                                    , memberInfo.MemName, demoteEffectDay
                                    , memberInfo.MemGradeName, memGradeConfig.DemoteGradeName);
                                // The demotion popup uses PositionType 1, whereas the member
                                // alerts further down use 0; both use NotiType 2.
                                resultNotifyList.Add(new ResultNotify
                                {
                                    PcNo = pcNo
                                    ,
                                    PositionType = 1
                                    ,
                                    NotiType = 2
                                    ,
                                    NotiMsg = alertMsg
                                });
                            }

                            // 4. 회원 등급정보 갱신
                            memberInfo.MemGrade = memGradeConfig.DemoteGrade;
                            // These in-memory updates let the seat-grade check below and
                            // Initialize_PcUseInfo see the demoted grade instead of the old one.
                            memberInfo.MemGradeName = memGradeConfig.DemoteGradeName;
                        }
                    }

                    // 이용가능 등급 체크
                    if (pcInfoState.MemberType == 1)
                    {
                        // Only seats whose MemberType is 1 restrict by grade. This refusal also
                        // returns the collected logs and notifications, so a demotion made just
                        // above still reaches the caller.
                        if (!commonService.IsPcAvailableForMemberGrade(shopNo, pcNo, memberInfo.MemGrade))
                        {
                            resultCounterInstance.ResCode = 1;
                            resultCounterInstance.ResMsg = "이용이 불가능한 좌석입니다.\r\n매장에 문의해주세요.";
                            resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);
                            resultParameterInstance.AddProperty("SystemLog", resultSystemLogList);
                            resultParameterInstance.AddProperty("NotifyList", resultNotifyList);

                            return resultParameterInstance;
                        }
                    }
                    #endregion

                    // Everything up to scope.Complete runs in the TransactionScope from
                    // DbConnection.BeginTransaction, which is disposed when the try block exits.
                    // Any exception is caught and becomes ResCode 800.
                    try {        
                        using TransactionScope scope = DbConnection.BeginTransaction();
                        // PC이용정보 초기화
                        PcInfoDetail pcUseInfo;
                        // A fresh record is created for each call, and Initialize_PcUseInfo fills
                        // it from the member and grade before any ticket data is added.
                        pcUseInfo = new PcInfoDetail();
                        pcUseInfoService.Initialize_PcUseInfo(pcUseInfo, shopNo, pcNo, memberInfo.MemNo, memberInfo.MemGrade, memberInfo);

                        // 대기회원 확인
                        string waitVisitKey = commonService.GetWaitMemberCheck(shopNo, memberInfo.MemNo, memberInfo.MemGrade);
                        // A non-empty key from GetWaitMemberCheck means the member was already
                        // waiting. The record adopts that visit key so the later order and
                        // waiting-list updates find the same visit.
                        if (waitVisitKey != "")
                        {
                            IsWait = true;
                            pcUseInfo.VisitKey = waitVisitKey;
                        }

                        #region 정액권 확인
                        // GetUsageSalesTicketInfo returns false when no ticket can be used. That
                        // path returns before scope.Complete, so the scope is disposed without
                        // completing.
                        if (!GetUsageSalesTicketInfo(shopNo, pcNo, pcUseInfo, access_admin, out SalesTicket useTicket))
                        {
                            resultCounterInstance.ResCode = 58;
                            resultCounterInstance.ResMsg = "잔여정액이 존재하지 않습니다.\r매장에서 충전 후 이용해 주세요.";
                            resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);

                            return resultParameterInstance;
                        }
                        #endregion

                        #region 정액/정량 정보 입력
                        pcUseInfo.TicketKey = useTicket.TicketKey;
                        pcUseInfo.TicketNo = useTicket.TicketNo;
                        pcUseInfo.TicketName = useTicket.TicketName;
                        pcUseInfo.TicketType = useTicket.TicketType;
                        pcUseInfo.TicketAvailTime = useTicket.AvailTime;
                        pcUseInfo.TicketRemainTime = useTicket.RemainTime;
                        // Ticket type 1 stores TicketMoney; every other ticket type stores
                        // PropDeductMoney instead.
                        pcUseInfo.TicketMoney = useTicket.TicketType == 1
                            ? useTicket.TicketMoney
                            : useTicket.PropDeductMoney;
                        pcUseInfo.TicketUseUsage = useTicket.UseUsage;
                        // These values are fixed for every reservation: paid-game deduction on,
                        // UseState 1 and PayType 1.
                        pcUseInfo.TicketUsePaidGameDeduct = 1;

                        pcUseInfo.UseState = 1;
                        pcUseInfo.PayType = 1;

                        // When the ticket's UseUsage is 1, EndTime comes from the ticket.
                        // Otherwise it keeps whatever Initialize_PcUseInfo set.
                        if (pcUseInfo.TicketUseUsage == 1)
                        {
                            pcUseInfo.EndTime = useTicket.TicketEndTime;
                        }
                        #endregion

                        #region 피카플레이 일반예약
                        // The CTK and union member ID come from the request, while the union
                        // member number comes from the looked-up member record.
                        pcUseInfo.CTK = ctkCode;
                        pcUseInfo.UnionMemNo = memberInfo.UnionMemNo;
                        pcUseInfo.UnionMemID = memID;
                        pcUseInfo.JallaFenAppReserveType = 1;
                        // The key is a 14-digit local timestamp in yyyyMMddHHmmss form followed by
                        // GetRandomKey(4). Two reservations in the same second therefore differ
                        // only in the random part.
                        pcUseInfo.JallaFenAppReserveKey = string.Format("{0:yyyyMMddHHmmss}", DateTime.Now) + HelperCommon.GetRandomKey(4);
                        pcUseInfo.JallaFenRemainTimeSend = 1;
                        
                        // (5) PC 이용 정보
                        pcUseInfoService.InsertDB_PcUseInfo(shopNo, pcNo, pcUseInfo);
                    
                        // Remaining and service time are read by visit key after the insert. They
                        // are set on the in-memory record and passed to
                        // SetJallaFenReserveUseInsert, not through InsertDB_PcUseInfo.
                        int remainTime;
                        int serviceTime;
                        remainTime = commonService.GetSalesTicketTotalRemainTime(shopNo, pcUseInfo.VisitKey, out serviceTime);
                        // A negative total is clamped, so for example -15 becomes 0 before being
                        // stored on the record.
                        if (remainTime < 0) { remainTime = 0; }
                        pcUseInfo.RemainTime = remainTime;
                        pcUseInfo.ServiceTime = serviceTime;

                        // The member's phone number is passed along with the completed usage
                        // record.
                        commonService.SetJallaFenReserveUseInsert(shopNo, pcNo, pcUseInfo, memberInfo.MemHP);
                        #endregion

                        #region 대기회원 처리
                        // Order matters here: goods orders are moved to this PC by visit key, then
                        // the waiting entry is deleted, then the refreshed waiting list is
                        // attached under the key spelled "WaitMemeberList".
                        if (IsWait)
                        {
                            SetGoodsOrderListVisitKeyUpdate(shopNo, pcUseInfo.VisitKey, pcNo);
                            SetWaitMemberDelete(shopNo, pcUseInfo.MemNo, pcUseInfo.GradeNo, pcUseInfo.VisitKey);
                            MainService mainService = new MainService();
                            resultParameterInstance.AddProperty("WaitMemeberList", mainService.GetWaitMemberList(shopNo));
                            List<string> goodsOidList = commonService.GetGoodsSaleWaitingList(shopNo, pcNo, pcUseInfo.VisitKey);
                            // GoodsOidList is attached only when pending goods exist for the
                            // visit, so callers must treat it as optional.
                            if (goodsOidList.Count > 0)
                            {
                                resultParameterInstance.AddProperty("GoodsOidList", goodsOidList);
                            }
                        }
                        #endregion

                        #region 좌석추가차감 사용여부
                        // A deduction-start log is added only when PcDeductInfoStart returns true
                        // for this seat, visit and ticket.
                        PcDeductService pcDeductService = new PcDeductService();
                        if (pcDeductService.PcDeductInfoStart(shopNo, pcNo, pcUseInfo.VisitKey
                            , pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo))
                        {
                            string mName = pcUseInfo.MemName;
                            // For grade numbers above 1, the member number is appended to the
                            // name. For example, name "M" with number 12 logs as "M(12)".
                            if (pcUseInfo.GradeNo > 1)
                            {
                                mName += "(" + pcUseInfo.MemNo.ToString() + ")";
                            }

                            string logMsgD = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", mName);
                            ResultSystemLog resultData2 = systemLogService.SetSystemLog(shopNo, pcNo
                                , SystemLogCateEnum.SEAT_DEDUCT_START, logMsgD
                                , pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo
                                , pcUseInfo.VisitKey, pcUseInfo.TicketKey, null
                                , access_admin, null, null);
                            resultSystemLogList.Add(resultData2);
                        }
                        #endregion

                        #region 시스템로그(입실로그)
                        // 시스템로그 > 피카플레이 예약
                        string logMsg = string.Format("{0}({1})이(가) {2}번PC를 피카플레이로 예약", pcUseInfo.MemName, pcUseInfo.MemNo, pcNo);
                        // The reservation log is added on every successful path after any
                        // deduction log, making it the last entry in the list.
                        ResultSystemLog resultData = systemLogService.SetSystemLog(shopNo, pcNo
                            , SystemLogCateEnum.JALLAFEN_RESERVE, logMsg
                            , pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo
                            , pcUseInfo.VisitKey, pcUseInfo.TicketKey, null
                            , access_admin, null, null);
                        resultSystemLogList.Add(resultData);
                        #endregion

                        #region 회원인 경우 처리
                        // Grade numbers above 1 get counter alerts for a positive credit balance,
                        // blacklist status and the member memo, plus any matching table display
                        // effects.
                        if (pcUseInfo.GradeNo > 1)
                        {
                            // 외상금액 체크
                            if (pcUseInfo.DischargeMoney > 0)
                            {
                                string alertMsg1 = string.Format("외상금액 [{0}] 원이 있는 \n {1} 회원이 [{2}번] 자리에 로그인 하였습니다."
                                    , HelperCommon.AddComma(pcUseInfo.DischargeMoney), pcUseInfo.MemName, pcNo);
                                resultNotifyList.Add(new ResultNotify
                                {
                                    PcNo = pcNo
                                    ,
                                    PositionType = 0
                                    ,
                                    NotiType = 2
                                    ,
                                    NotiMsg = alertMsg1
                                });
                            }

                            // 블랙리스트
                            if (pcUseInfo.BlackList == 1)
                            {
                                string alertMsg2 = string.Format("블랙리스트 회원 [{0}]이 \n [{1}]번 PC에 로그인 하였습니다", pcUseInfo.MemName, pcNo);
                                resultNotifyList.Add(new ResultNotify
                                {
                                    PcNo = pcNo
                                    ,
                                    PositionType = 0
                                    ,
                                    NotiType = 2
                                    ,
                                    NotiMsg = alertMsg2
                                });
                            }

                            // 회원메모
                            if (configClient.AlramMemberMemo == 1 && pcUseInfo.Memo.Length > 0)
                            {
                                resultNotifyList.Add(new ResultNotify
                                {
                                    PcNo = pcNo
                                    ,
                                    PositionType = 0
                                    ,
                                    NotiType = 2
                                    ,
                                    NotiMsg = pcUseInfo.Memo
                                });
                            }

                            // 테이블표시 설정자료 확인 및 체크
                            try
                            {
                                // GetConfigCounterTable is called with 0 as its second argument.
                                // The inner try/catch stops the table effects on an exception
                                // without failing the reservation.
                                List<CounterTableConfig> counterTableConfig = commonService.GetConfigCounterTable(shopNo, 0);
                                if (counterTableConfig != null && counterTableConfig.Count > 0)
                                {
                                    foreach (CounterTableConfig item in counterTableConfig)
                                    {
                                        bool applyCheck = false;
                                        // Condition 17 applies when TotVisitCount is 0, 18 on the
                                        // member's birthday, and 19 when the grade number equals
                                        // ConditionValue1 as text. Any other condition type never
                                        // applies here.
                                        if (item.ConditionType == 17)   // 신규회원
                                        {
                                            if (memberInfo.TotVisitCount == 0)
                                            {
                                                applyCheck = true;
                                            }
                                        }
                                        else if (item.ConditionType == 18)  // 생일인 회원 입실시
                                        {
                                            // Substring(5) drops the first five characters, so a
                                            // value like "1990-03-15" yields "03-15", which is
                                            // compared with today's "MM-dd".
                                            if (DateTime.Now.ToString("MM-dd") == pcUseInfo.Birth.Substring(5))
                                            {
                                                applyCheck = true;
                                            }
                                        }
                                        else if (item.ConditionType == 19)  // 회원등급 적용시
                                        {
                                            // The comparison is between strings, so grade 5
                                            // matches only a ConditionValue1 of "5", not "05".
                                            if (pcUseInfo.GradeNo.ToString() == item.ConditionValue1)
                                            {
                                                applyCheck = true;
                                            }
                                        }

                                        // Each matching config adds its own NotiType 4
                                        // notification, so one login can queue several table
                                        // effects.
                                        if (applyCheck)
                                        {
                                            resultNotifyList.Add(new ResultNotify {
                                                PcNo = pcNo,
                                                PositionType = 0,
                                                NotiType = 4,
                                                TableColor = item.CustomColor,
                                                TableColorTime = item.TableColorTime,
                                                TableEffect = item.TableEffect
                                            });
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        #endregion

                        #region 일반기능 > 입실시테이블잠멈춤
                        // When BlinkLogin is 1, a NotiType 3 notification using BlinkLoginTime as
                        // the effect is queued for every grade, not only members.
                        if (configCounter.BlinkLogin == 1)
                        {
                            resultNotifyList.Add(new ResultNotify
                            {
                                PcNo = pcNo
                                ,
                                PositionType = 0
                                ,
                                NotiType = 3
                                ,
                                TableEffect = configCounter.BlinkLoginTime
                            });
                        }
                        #endregion

                        // Complete is called before the response is assembled. The commit itself
                        // takes effect when the scope is disposed at the end of the try block.
                        scope.Complete();
                        resultCounterInstance.ResCode = 0;
                        resultCounterInstance.ResMsg = "성공";
                        resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);
                        resultParameterInstance.AddProperty("PcUseInfo", pcUseInfo);
                        resultParameterInstance.AddProperty("SystemLog", resultSystemLogList);
                        resultParameterInstance.AddProperty("NotifyList", resultNotifyList);

                    }catch {
                        // A code-800 response carries only ResponseData; logs and notifications
                        // gathered before the exception are not returned.
                        resultCounterInstance.ResCode = 800;
                        resultCounterInstance.ResMsg = "실시간 예약 실패 하였습니다.";
                        resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);
                    }
                    // The Normal case always returns here, so the shared exit below is reached
                    // only by the blocking and default cases.
                    return resultParameterInstance;
                // Any check type not listed above, such as a member that cannot be found, is
                // reported as 28.
                default:
                    resultCounterInstance.ResCode = 28;
                    resultCounterInstance.ResMsg = "회원정보를 찾을 수 없습니다.\r\n매장에 문의해주세요.";
                    break;
            }

            // The shared exit attaches logs but never NotifyList, so only the restricted-hours
            // logs reach the caller this way.
            resultParameterInstance.AddProperty("ResponseData", resultCounterInstance);
            resultParameterInstance.AddProperty("SystemLog", resultSystemLogList);
                        
            return resultParameterInstance;
        }
        #endregion
    }
}
