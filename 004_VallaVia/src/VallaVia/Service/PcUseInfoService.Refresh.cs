/*
 * Handles the refresh a counter sends for one seat PC's usage record, plus a few related updates,
 * and returns a ResultParameter of named properties for the reply. GetPcUseInfoRefresh checks the
 * stored PC state and works out the remaining time. It then takes the first path that applies:
 * early return, offline close, minor curfew, screen-lock expiry, ticket check, warning bands, or
 * end/wait handling. Persisted changes go through UpdateDB_PcUseInfo one field at a time. When the
 * stored record changed, it is read back with GetPcUseInfo and recomputed with
 * GetPcUseInfoRemainTime before being returned. The other methods end paid games, refresh
 * discharge money, store reader codes, and set a PcInfoDetail property by name through reflection.
 */
using MySql.Data.MySqlClient;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VallaVia.Service
{
    /// <summary>
    /// PC(좌석)이용정보 관련 서비스
    /// </summary>
    public partial class PcUseInfoService
    {
        #region PC이용정보 가져온 후 계산처리
        /// <summary>
        /// PC이용정보 초기화
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="receiveData">수신전문</param>
        /// <returns></returns>
        public ResultParameter GetPcUseInfoRefresh(int shopNo, ReceiveCounterPcData receiveData)
        {
            // Each call creates its own result bag and service instances, so nothing here is kept
            // between refreshes; every decision comes from the received data, the stored state and
            // the configuration read below.
            ResultParameter resultParameter = new ResultParameter();
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            SalesTicketService salesTicketService = new SalesTicketService();
            
            // Collects seat and kiosk notifications from the warning and end stages. It reaches
            // the reply only on the minor-shutdown return and in the final assembly near the end
            // of the method.
            List<ResultNotify> notifyList = new List<ResultNotify>();

            // The client-side picture of the session. pcInfoState below is the server-side state,
            // and the two are compared throughout.
            int receivePcNo = receiveData.PcNo;
            int receivePcOfflineClose = receiveData.PcOfflineClose;
            PcInfoDetail receivePcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> receivePaidGameUseList = receiveData.PaidGameUseList;

            // Start and end are cut to the whole minute by formatting without seconds and parsing
            // back, so minute differences are not thrown off by seconds. For example, an end time
            // of 18:42:51 becomes 18:42:00.
            DateTime dtStartTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", receivePcUseInfo.StartTime));
            DateTime dtEndTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", receivePcUseInfo.EndTime));
            // dtOriginalNow keeps seconds but drops fractions, for second-precision checks (screen
            // lock, end-wait). dtNow is cut to the minute, for minute arithmetic. At 14:37:52.4
            // they are 14:37:52 and 14:37:00.
            DateTime dtOriginalNow = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            DateTime dtNow = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", DateTime.Now));

            // Client and counter settings are read on every refresh, so configuration changes take
            // effect on the next call without a restart.
            ClientConfig clientConfig = commonService.GetConfigClient(shopNo);
            CounterConfig counterConfig = commonService.GetConfigCounter(shopNo);
            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, receivePcNo);

            // A free or faulty seat has no session to refresh. The reply carries an empty detail
            // object and an empty list so the caller can still read both keys.
            if(pcInfoState.UseState == PcUseState.PCREADY || pcInfoState.Trouble)
            {
                resultParameter.AddProperty("PcUseInfo", new PcInfoDetail());
                resultParameter.AddProperty("PaidGameUseList", new List<string>());
                return resultParameter;
            }

            // blFlagRefresh means the stored record changed and must be re-read at the end.
            // blFlagRefreshGamePaid also re-reads the paid-game list. blFlagRefreshNotLoad sends
            // the in-memory object whole without a re-read. With all three false, only the time
            // fields are sent.
            bool blFlagRefresh = false;
            bool blFlagRefreshGamePaid = false;
            bool blFlagRefreshNotLoad = false;
            // Set to 1 when a minor's curfew has been reached. It is returned as IsMinorLimit even
            // when automatic shutdown is off.
            int minorLimit = 0;

            int intRemainTime;
            
            DateTime dtSendSoundCheck;
            DayUseTime dayUseTime;
            // Computed once from the received info at the precise current time. The returned
            // figure is what the ticket checks and warning bands below compare against, and the
            // two out values are passed on to the end and change helpers.
            intRemainTime = GetPcUseInfoRemainTime(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, dtOriginalNow, out dtSendSoundCheck, out dayUseTime);

            // A seat that is not in use, or a session paid by BenefitTicket, skips all deduction,
            // warning and end logic. The received data is echoed back with only the state fix
            // below.
            if (pcInfoState.UseState != PcUseState.PCUSING || (receivePcUseInfo.PayType == (int)Enums.TicketPayType.BenefitTicket))
            {
                // When the server holds the seat in calculation-wait and the client also reports
                // calculation-wait, the reply switches the client's state to in use. Otherwise the
                // received state passes through unchanged.
                if(pcInfoState.UseState == PcUseState.PCCALCWAIT)
                {
                    //기간권구간제시 대기종료시 이용중상태로 변환
                    if(receivePcUseInfo.UseState == (int)PcUseState.PCCALCWAIT)
                    {
                        receivePcUseInfo.UseState = (int)PcUseState.PCUSING;
                    }
                }

                resultParameter.AddProperty("PcUseInfo", receivePcUseInfo);
                resultParameter.AddProperty("PaidGameUseList", receivePaidGameUseList);

                string strActivePaidGame = "";
                try
                {
                    // Builds the ActivePaidGame label from games whose EndDate equals the fixed
                    // 2000-01-01 value parsed here, taken in registration order. One game gives
                    // its name; two or more give the count plus the earliest name. For example, A
                    // (10:00) and B (10:05) give "(2)A".
                    if (receivePaidGameUseList != null && receivePaidGameUseList.Any())
                    {
                        var query = from n in receivePaidGameUseList
                                    where n.EndDate == DateTime.Parse("2000-01-01 00:00:00")
                                    orderby n.RegDate
                                    select n.ProgramName;

                        var reversedList = query.ToList();
                        int intCommCnt = reversedList.Count;

                        if (intCommCnt > 0)
                        {
                            // 첫 번째 항목 선택
                            string now1 = reversedList.First();

                            if (intCommCnt == 1)
                            {
                                strActivePaidGame = now1;
                            }
                            else if (intCommCnt > 1)
                            {
                                strActivePaidGame = string.Format("({0}){1}", intCommCnt, now1);
                            }
                        }
                    }
                }
                catch
                {
                }
                resultParameter.AddProperty("ActivePaidGame", strActivePaidGame);

                return resultParameter;
            }
            
            // Offline close: the session ends without any automatic extension. Unsettled goods
            // slips hold the end instead. This branch always returns here, so none of the later
            // curfew, lock or ticket logic runs for an offline close.
            if (receivePcOfflineClose == 1)
            {
                //PC오프라인(연결단절)시 자동연장기능없이 기존사용시간을 이용정보에 유지시킨다.
                if (commonService.GetGoodsSaleWaitingCount(shopNo, receivePcNo, receivePcUseInfo.VisitKey) > 0)
                {
                    //상품전표미결건이 있으면 이용종료보류
                    CalcWait(shopNo, receivePcNo, receivePcUseInfo, dtSendSoundCheck);
                    PcInfoDetail pcUseInfoRfsOffline = GetPcUseInfo(shopNo, receivePcNo);
                    receivePaidGameUseList = GetPaidGameUseList(shopNo, receivePcNo);
                    DateTime dtSendSoundCheckRfsOffline;
                    DayUseTime dayUseTimeRfsOffline;
                    // Only the recomputation on the reloaded object matters here. The returned
                    // figure and both out values are discarded.
                    GetPcUseInfoRemainTime(shopNo, receivePcNo, pcUseInfoRfsOffline, receivePaidGameUseList, DateTime.Now, out dtSendSoundCheckRfsOffline, out dayUseTimeRfsOffline);
                    resultParameter.AddProperty("PcUseInfo", pcUseInfoRfsOffline);
                    resultParameter.AddProperty("PaidGameUseList", receivePaidGameUseList);
                }
                else
                {
                    // Ends the session with the OFFLINE flag and keeps the logs it returns, so the
                    // offline entry added below is appended to them.
                    List<ResultSystemLog> systemLogList = AutoUsageEnd(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, dtSendSoundCheck, dayUseTime, (int)UseEndFlag.OFFLINE);

                    //오프라인시간경과로 이용종료
                    string closeAccessAdmin = commonService.GetMainCounterAccessAdmin(shopNo);
                    string logContents = receivePcUseInfo.MemName;
                    // Members (grade above NOT_MEMBER_GRADE) get their member number in
                    // parentheses after the name, as in "name(1234)". Non-members are logged by
                    // name only.
                    if (receivePcUseInfo.GradeNo > (int)MemberGradeEnum.NOT_MEMBER_GRADE)
                    {
                        logContents += "(" + receivePcUseInfo.MemNo.ToString() + ")";
                    }
                    logContents = string.Format("{0}이(가) 손님PC연결단절 시간경과로 사용종료", logContents);
                    ResultSystemLog systemLogCloseOffline = systemLogService.SetSystemLog(shopNo, receivePcNo, SystemLogCateEnum.CLIENT_OFFLINE_END, logContents, receivePcUseInfo.MemNo, receivePcUseInfo.MemName, receivePcUseInfo.GradeNo, receivePcUseInfo.VisitKey, receivePcUseInfo.TicketKey, null, closeAccessAdmin, null, null);
                    systemLogList.Add(systemLogCloseOffline);
                    // Fresh empty objects replace the ended session, so the client clears the
                    // seat. CalcMemberList is refreshed because an ended session changes who
                    // awaits settlement.
                    receivePcUseInfo = new PcInfoDetail();
                    receivePaidGameUseList = new List<PaidGameUseInfo>();
                    resultParameter.AddProperty("PcUseInfo", receivePcUseInfo);
                    resultParameter.AddProperty("PaidGameUseList", receivePaidGameUseList);
                    resultParameter.AddProperty("SystemLog", systemLogList);
                    MainService mainService = new MainService();
                    resultParameter.AddProperty("CalcMemberList", mainService.GetCalcMemberList(shopNo));

                    //예약이용정지
                    if (pcInfoState.ReserveType == true)
                    {
                        commonService.SetPcInfoReserve(shopNo, receivePcNo, (int)PcReserve.CLOSE);
                        resultParameter.AddProperty("Reserve", (int)PcReserve.CLOSE);
                    }
                }
                return resultParameter;
            }
            

            //입실제한시간 계산(입실제한시간)
            if (receivePcUseInfo.AgeLevel < (int)AgeLevelType.ADULT)
            {
                int intTimeUntilLimit = commonService.GetTimeUntilLimit(shopNo, 1);
                if(intTimeUntilLimit == 0)
                {
                    minorLimit = 1;
                }

                //입실제한시간 종료시 PC종료문구
                if (clientConfig.YouthLimitTimeShutdown == 1)
                {
                    if(intTimeUntilLimit == 0)
                    {
                        // Ends the session with the MINOR flag and returns at once with a shutdown
                        // notice. Unlike the offline path, pending goods slips are not checked
                        // first.
                        List<ResultSystemLog> systemLogList = AutoUsageEnd(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, dtSendSoundCheck, dayUseTime, (int)UseEndFlag.MINOR);
                        receivePcUseInfo = new PcInfoDetail();
                        receivePaidGameUseList = new List<PaidGameUseInfo>();

                        ResultNotify resultNotifyMinorEnd = new ResultNotify();
                        resultNotifyMinorEnd.PcNo = receivePcNo;
                        resultNotifyMinorEnd.PositionType = 1;
                        resultNotifyMinorEnd.NotiType = 1;
                        resultNotifyMinorEnd.NotiMsg = ((int)Enums.PcNotifyMessage.MINORLIMITSHUTDOWN).ToString();
                        notifyList.Add(resultNotifyMinorEnd);

                        resultParameter.AddProperty("PcUseInfo", receivePcUseInfo);
                        resultParameter.AddProperty("PaidGameUseList", receivePaidGameUseList);
                        resultParameter.AddProperty("SystemLog", systemLogList);
                        resultParameter.AddProperty("NotifyList", notifyList);
                        MainService mainService = new MainService();
                        resultParameter.AddProperty("CalcMemberList", mainService.GetCalcMemberList(shopNo));

                        //예약이용정지
                        if (pcInfoState.ReserveType == true)
                        {
                            commonService.SetPcInfoReserve(shopNo, receivePcNo, (int)PcReserve.CLOSE);
                            resultParameter.AddProperty("Reserve", (int)PcReserve.CLOSE);
                        }
                        return resultParameter;
                    }
                    else if(intTimeUntilLimit == 3 || intTimeUntilLimit == 5 || intTimeUntilLimit == 10)
                    {
                        // At 5 minutes two seat notices are queued: this free-text NOTIMSG
                        // carrying the minutes, and the MINORLIMIT5MIN code from the chain below.
                        if(intTimeUntilLimit == 5)
                        {
                            ResultNotify resultNotifyMinorNoti = new ResultNotify();
                            resultNotifyMinorNoti.PcNo = receivePcNo;
                            resultNotifyMinorNoti.PositionType = 1;      //사용자좌석
                            resultNotifyMinorNoti.NotiType = (int)PcNotifyType.NOTIMSG;  // 메시지전달방식
                            resultNotifyMinorNoti.NotiMsg = "출입제한시간 " + intTimeUntilLimit.ToString() + "분 남았습니다."; // 전달메시지
                            notifyList.Add(resultNotifyMinorNoti);
                        }
                        

                        //입실제한시간 10분경과
                        if (intTimeUntilLimit == 10)
                        {
                            ResultNotify resultNotifyMinorLimit = new ResultNotify();
                            resultNotifyMinorLimit.PcNo = receivePcNo;
                            resultNotifyMinorLimit.PositionType = 1;
                            resultNotifyMinorLimit.NotiType = 1;
                            resultNotifyMinorLimit.NotiMsg = ((int)Enums.PcNotifyMessage.MINORLIMIT10MIN).ToString();
                            notifyList.Add(resultNotifyMinorLimit);
                        }
                        else if (intTimeUntilLimit == 5)
                        {
                            ResultNotify resultNotifyMinorLimit = new ResultNotify();
                            resultNotifyMinorLimit.PcNo = receivePcNo;
                            resultNotifyMinorLimit.PositionType = 1;
                            resultNotifyMinorLimit.NotiType = 1;
                            resultNotifyMinorLimit.NotiMsg = ((int)Enums.PcNotifyMessage.MINORLIMIT5MIN).ToString();
                            notifyList.Add(resultNotifyMinorLimit);
                        }
                        else
                        {
                            ResultNotify resultNotifyMinorLimit = new ResultNotify();
                            resultNotifyMinorLimit.PcNo = receivePcNo;
                            resultNotifyMinorLimit.PositionType = 1;
                            resultNotifyMinorLimit.NotiType = 1;
                            resultNotifyMinorLimit.NotiMsg = ((int)Enums.PcNotifyMessage.MINORLIMIT3MIN).ToString();
                            notifyList.Add(resultNotifyMinorLimit);
                        }
                    }
                }
            }

            //화면잠금체크(화면잠금)
            if (receivePcUseInfo.ScreenLockUseFlag == 1)
            {
                DateTime dtStart = Convert.ToDateTime(receivePcUseInfo.ScreenLockStartTime);
                if (dtStart.AddMinutes(receivePcUseInfo.ScreenLockTime) < dtOriginalNow)
                {
                    // Pending goods slips again hold the end through CalcWait, and the stored
                    // state is read back for the reply.
                    if (commonService.GetGoodsSaleWaitingCount(shopNo, receivePcNo, receivePcUseInfo.VisitKey) > 0)
                    {
                        //상품전표미결건이 있으면 이용종료보류
                        CalcWait(shopNo, receivePcNo, receivePcUseInfo, dtSendSoundCheck);
                        PcInfoDetail pcUseInfoRfsLock = GetPcUseInfo(shopNo, receivePcNo);
                        receivePaidGameUseList = GetPaidGameUseList(shopNo, receivePcNo);
                        DateTime dtSendSoundCheckRfsLock;
                        DayUseTime dayUseTimeRfsLock;
                        GetPcUseInfoRemainTime(shopNo, receivePcNo, pcUseInfoRfsLock, receivePaidGameUseList, DateTime.Now, out dtSendSoundCheckRfsLock, out dayUseTimeRfsLock);
                        resultParameter.AddProperty("PcUseInfo", pcUseInfoRfsLock);
                        resultParameter.AddProperty("PaidGameUseList", receivePaidGameUseList);
                    }
                    else
                    {
                        // The OFFLINE end flag is reused for lock expiry. No extra system log is
                        // written here beyond what AutoUsageEnd returns.
                        List<ResultSystemLog> systemLogList = AutoUsageEnd(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, dtSendSoundCheck, dayUseTime, (int)UseEndFlag.OFFLINE);
                        receivePcUseInfo = new PcInfoDetail();
                        receivePaidGameUseList = new List<PaidGameUseInfo>();
                        resultParameter.AddProperty("PcUseInfo", receivePcUseInfo);
                        resultParameter.AddProperty("PaidGameUseList", receivePaidGameUseList);
                        resultParameter.AddProperty("SystemLog", systemLogList);
                        MainService mainService = new MainService();
                        resultParameter.AddProperty("CalcMemberList", mainService.GetCalcMemberList(shopNo));

                        //예약이용정지
                        if (pcInfoState.ReserveType == true)
                        {
                            commonService.SetPcInfoReserve(shopNo, receivePcNo, 1);
                            resultParameter.AddProperty("Reserve", 1);
                        }
                    }
                    // Returns whether the session was ended or held. A lock that has not yet
                    // expired falls through to the ticket checks.
                    return resultParameter;
                }
            }

            //종료시간계산
            bool blFlagTicketEndCheck;
            //사용초전표회원권 체크
            int resultTicketCheck = salesTicketService.GetSalesTicketUsageStatus(shopNo, receivePcUseInfo.VisitKey, receivePcUseInfo.TicketKey, out blFlagTicketEndCheck);
            // No ticket record for the session: AutoUsageChange is called with false to force the
            // change, and both the record and the paid-game list are marked for reload.
            if (resultTicketCheck == (int)ErrorCode.Ng)
            {
                //이용중인 회원권정보가 없으면 강제로 이용종료 처리(오류자료)
                AutoUsageChange(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, dtSendSoundCheck, dayUseTime, false);
                blFlagRefresh = true;
                blFlagRefreshGamePaid = true;
                blFlagRefreshNotLoad = false;
            }
            else
            {
                // The figure used for warnings and the end check. It starts as the computed
                // remaining time and is capped below for completion-type tickets.
                int intRemainTimeTicket = intRemainTime;
                //남은시간 감소처리
                if (blFlagTicketEndCheck == false)
                {
                    // For completion-type tickets the figure is the smaller of the balance and the
                    // minutes left until the ticket end time. For example, 50 minutes of balance
                    // with an end time 20 minutes away gives 20.
                    if (receivePcUseInfo.TicketUseUsage == (int)UseCalcType.COMPLETION)
                    {
                        int intRemainTimeTicketEnd = HelperCommon.DateDiff("N", dtNow, dtEndTime);
                        if(intRemainTime <= intRemainTimeTicketEnd)
                        {
                            intRemainTimeTicket = intRemainTime;
                        }
                        else
                        {
                            intRemainTimeTicket = intRemainTimeTicketEnd;
                        }
                    }

                    //잔여시간별 알림문구 표시(기본제공)
                    //3단계
                    if (intRemainTimeTicket >= 25 && intRemainTimeTicket <= 30)
                    {
                        // The 30- and 10-minute stages are warnings for paid games, so they need
                        // at least one game whose EndDate equals the Enums.PaidGameDateNull
                        // sentinel. A null list makes the count null, and the comparison is then
                        // false.
                        if(receivePaidGameUseList?.Count(p => p.EndDate == DateTime.Parse(Enums.PaidGameDateNull)) > 0)
                        {
                            if (receivePcUseInfo.SendSoundMin == 0)
                            {
                                blFlagRefresh = true;
                                receivePcUseInfo.SendSoundMin = 30;
                                UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "SendSoundMin", receivePcUseInfo.SendSoundMin.ToString());

                                ResultNotify resultNotifyTimeAlimMin3_1 = new ResultNotify();
                                resultNotifyTimeAlimMin3_1.PcNo = receivePcNo;
                                resultNotifyTimeAlimMin3_1.PositionType = 1;
                                resultNotifyTimeAlimMin3_1.NotiType = 1;
                                resultNotifyTimeAlimMin3_1.NotiMsg = ((int)Enums.PcNotifyMessage.PAIDGAMESTOPMIN30).ToString();
                                notifyList.Add(resultNotifyTimeAlimMin3_1);
                                ResultNotify resultNotifyTimeAlimMin3_2 = new ResultNotify();
                                resultNotifyTimeAlimMin3_2.PcNo = receivePcNo;
                                resultNotifyTimeAlimMin3_2.PositionType = 0;      //키오스크
                                resultNotifyTimeAlimMin3_2.NotiType = 1;      //손님알림창
                                resultNotifyTimeAlimMin3_2.NotiMsg = ((int)Enums.PcNotifyMessage.KIOSKPAIDGAMEMIN30).ToString();
                                notifyList.Add(resultNotifyTimeAlimMin3_2);
                            }
                        }
                    }
                    //2단계
                    else if (intRemainTimeTicket >= 1 && intRemainTimeTicket <= 10)
                    {
                        if (receivePaidGameUseList?.Count(p => p.EndDate == DateTime.Parse(Enums.PaidGameDateNull)) > 0)
                        {
                            // The 10-, 5- and 3-minute stages are separate ifs that read the
                            // in-memory SendSoundMin. For example, at 5 minutes with a running
                            // game and SendSoundMin 30, this sets 10, then the next check sees 10
                            // > 5 and sets 5, so both notice pairs go out in one refresh.
                            if (receivePcUseInfo.SendSoundMin == 0 || receivePcUseInfo.SendSoundMin > 10)
                            {
                                blFlagRefresh = true;
                                receivePcUseInfo.SendSoundMin = 10;
                                UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "SendSoundMin", receivePcUseInfo.SendSoundMin.ToString());

                                ResultNotify resultNotifyTimeAlimMin2_1 = new ResultNotify();
                                resultNotifyTimeAlimMin2_1.PcNo = receivePcNo;
                                resultNotifyTimeAlimMin2_1.PositionType = 1;
                                resultNotifyTimeAlimMin2_1.NotiType = 1;
                                resultNotifyTimeAlimMin2_1.NotiMsg = ((int)Enums.PcNotifyMessage.PAIDGAMESTOPMIN10).ToString();
                                notifyList.Add(resultNotifyTimeAlimMin2_1);
                                ResultNotify resultNotifyTimeAlimMin2_2 = new ResultNotify();
                                resultNotifyTimeAlimMin2_2.PcNo = receivePcNo;
                                resultNotifyTimeAlimMin2_2.PositionType = 0;      //키오스크
                                resultNotifyTimeAlimMin2_2.NotiType = 1;      //손님알림창
                                resultNotifyTimeAlimMin2_2.NotiMsg = ((int)Enums.PcNotifyMessage.KIOSKPAIDGAMEMIN10).ToString();
                                notifyList.Add(resultNotifyTimeAlimMin2_2);
                            }
                        }
                        // The 5-minute stage accepts 4 or 5, so a refresh that lands on either
                        // minute still triggers it. Once SendSoundMin is 5, it will not fire again
                        // at 4.
                        if (intRemainTimeTicket == 4 || intRemainTimeTicket == 5)
                        {
                            if (receivePcUseInfo.SendSoundMin == 0 || receivePcUseInfo.SendSoundMin > 5)
                            {
                                blFlagRefresh = true;
                                receivePcUseInfo.SendSoundMin = 5;
                                UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "SendSoundMin", receivePcUseInfo.SendSoundMin.ToString());

                                ResultNotify resultNotifyTimeMin5_1 = new ResultNotify();
                                resultNotifyTimeMin5_1.PcNo = receivePcNo;
                                resultNotifyTimeMin5_1.PositionType = 1;      // 사용자좌석
                                resultNotifyTimeMin5_1.NotiType = 1;          // 강제메시지
                                resultNotifyTimeMin5_1.NotiMsg = ((int)Enums.PcNotifyMessage.MIN5).ToString(); // 이용잔여시간 5분전 손님알림문구
                                notifyList.Add(resultNotifyTimeMin5_1);
                                ResultNotify resultNotifyTimeMin5_2 = new ResultNotify();
                                resultNotifyTimeMin5_2.PcNo = receivePcNo;
                                resultNotifyTimeMin5_2.PositionType = 0;      // 키오스크
                                resultNotifyTimeMin5_2.NotiType = 1;          // 강제메시지
                                resultNotifyTimeMin5_2.NotiMsg = ((int)Enums.PcNotifyMessage.KIOSKMIN5).ToString(); // 이용잔여시간 5분전 키오스크알림문구
                                notifyList.Add(resultNotifyTimeMin5_2);
                            }
                        }
                        // The 3-minute stage likewise accepts 2 or 3, and it fires only when no
                        // lower stage has been recorded yet.
                        if (intRemainTimeTicket == 2 || intRemainTimeTicket == 3)
                        {
                            if (receivePcUseInfo.SendSoundMin == 0 || receivePcUseInfo.SendSoundMin > 3)
                            {
                                blFlagRefresh = true;
                                receivePcUseInfo.SendSoundMin = 3;
                                UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "SendSoundMin", receivePcUseInfo.SendSoundMin.ToString());

                                ResultNotify resultNotifyTimeMin3_1 = new ResultNotify();
                                resultNotifyTimeMin3_1.PcNo = receivePcNo;
                                resultNotifyTimeMin3_1.PositionType = 1;      // 사용자좌석
                                resultNotifyTimeMin3_1.NotiType = 1;          // 강제메시지
                                resultNotifyTimeMin3_1.NotiMsg = ((int)Enums.PcNotifyMessage.MIN3).ToString(); // 이용잔여시간 3분전 손님알림문구
                                notifyList.Add(resultNotifyTimeMin3_1);
                                ResultNotify resultNotifyTimeMin3_2 = new ResultNotify();
                                resultNotifyTimeMin3_2.PcNo = receivePcNo;
                                resultNotifyTimeMin3_2.PositionType = 0;      // 키오스크
                                resultNotifyTimeMin3_2.NotiType = 1;          // 강제메시지
                                resultNotifyTimeMin3_2.NotiMsg = ((int)Enums.PcNotifyMessage.KIOSKMIN3).ToString(); // 이용잔여시간 3분전 키오스크알림문구
                                notifyList.Add(resultNotifyTimeMin3_2);
                            }
                        }
                    }

                    //정기권 이용중 선결제 시간검사
                    if(counterConfig.BlinkPrepay == 1 && intRemainTimeTicket <= counterConfig.BlinkPrepayTime)
                    {        
                        ResultNotify resultTimeAlimMinPrepay = new ResultNotify();
                        resultTimeAlimMinPrepay.PcNo = receivePcNo;
                        resultTimeAlimMinPrepay.PositionType = 0;                       // 키오스크
                        resultTimeAlimMinPrepay.NotiType = (int)PcNotifyType.NOTIEVENT; // 상단 좌석바 Blink
                        resultTimeAlimMinPrepay.TableEffect = (int)TimeUsageType.PREPAY; // 선결제이벤트
                        notifyList.Add(resultTimeAlimMinPrepay);
                    }
                }

                //정기상품 남은 시간이 0분임
                if (intRemainTimeTicket <= 0)
                {
                    //정기상품전표가 사용중으로 되어있으면
                    if (blFlagTicketEndCheck)
                    {
                        //정액상품권인지를 체크하여 변경하여 이용정보를 유지하도록 한다.
                        AutoUsageChange(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, dtSendSoundCheck, dayUseTime, true);
                        blFlagRefresh = true;
                        blFlagRefreshGamePaid = true;
                        blFlagRefreshNotLoad = false;
                    }
                    else
                    {
                        //기본사용이면 이용종료나 이용종료대기처리
                        bool blWaitEnd = false;
                        // End-wait starts only once per session, when the client setting enables
                        // it and PaymentEndWaitStart is still 0. If the setting is off, the
                        // session goes straight to the end path below.
                        if (clientConfig.TicketEndWait == 1 && receivePcUseInfo.PaymentEndWaitStart == 0)
                        {
                            blWaitEnd = true;
                        }

                        if (blWaitEnd == true)
                        {
                            //종료대기처리
                            blFlagRefresh = true;
                            // Sets the wait start and duration in memory and saves each field
                            // separately. The duration is stored in seconds as
                            // TicketEndWaitCloseTime × 60, so a setting of 2 gives 120.
                            // blFlagRefresh makes the reply use the stored copy.
                            receivePcUseInfo.PaymentEndWaitStart = 1;
                            receivePcUseInfo.PaymentEndWaitStartTime = dtOriginalNow.ToString("yyyy-MM-dd HH:mm:ss");
                            receivePcUseInfo.PaymentEndWaitTime = clientConfig.TicketEndWaitCloseTime * 60;
                            UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "PaymentEndWaitStart", receivePcUseInfo.PaymentEndWaitStart.ToString());
                            UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "PaymentEndWaitStartTime", receivePcUseInfo.PaymentEndWaitStartTime);
                            UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "PaymentEndWaitTime", receivePcUseInfo.PaymentEndWaitTime.ToString());

                            // Setting values 3, 2 and 1 each queue a distinct pair of notices, one
                            // for the seat and one for the kiosk. Any other value starts the wait
                            // without any notice.
                            if (clientConfig.TicketEndWaitCloseTime == 3)
                            {
                                ResultNotify resultNotifyTerm20 = new ResultNotify();
                                resultNotifyTerm20.PcNo = receivePcNo;
                                resultNotifyTerm20.PositionType = 1;          // 사용자좌석
                                resultNotifyTerm20.NotiType = 1;              // 강제메시지
                                resultNotifyTerm20.NotiMsg = ((int)Enums.PcNotifyMessage.PASSEXPIREDWAIT20TERM).ToString(); // 이용잔여시간 20분전 손님알림문구
                                notifyList.Add(resultNotifyTerm20);
                                ResultNotify resultNotifyTermKiosk20 = new ResultNotify();
                                resultNotifyTermKiosk20.PcNo = receivePcNo;
                                resultNotifyTermKiosk20.PositionType = 0;     // 키오스크
                                resultNotifyTermKiosk20.NotiType = 1;         // 강제메시지
                                resultNotifyTermKiosk20.NotiMsg = ((int)Enums.PcNotifyMessage.KIOSKPASSEXPIREDWAIT20TERM).ToString(); // 이용잔여시간 20분전 키오스크알림문구
                                notifyList.Add(resultNotifyTermKiosk20);
                            }
                            else if (clientConfig.TicketEndWaitCloseTime == 2)
                            {
                                ResultNotify resultNotifyTerm10 = new ResultNotify();
                                resultNotifyTerm10.PcNo = receivePcNo;
                                resultNotifyTerm10.PositionType = 1;          // 사용자좌석
                                resultNotifyTerm10.NotiType = 1;              // 강제메시지
                                resultNotifyTerm10.NotiMsg = ((int)Enums.PcNotifyMessage.PASSEXPIREDWAIT10TERM).ToString(); // 이용잔여시간 10분전 손님알림문구
                                notifyList.Add(resultNotifyTerm10);
                                ResultNotify resultNotifyTermKiosk10 = new ResultNotify();
                                resultNotifyTermKiosk10.PcNo = receivePcNo;
                                resultNotifyTermKiosk10.PositionType = 0;     // 키오스크
                                resultNotifyTermKiosk10.NotiType = 1;         // 강제메시지
                                resultNotifyTermKiosk10.NotiMsg = ((int)Enums.PcNotifyMessage.KIOSKPASSEXPIREDWAIT10TERM).ToString(); // 이용잔여시간 10분전 키오스크알림문구
                                notifyList.Add(resultNotifyTermKiosk10);
                            }
                            else if (clientConfig.TicketEndWaitCloseTime == 1)
                            {
                                ResultNotify resultNotifyTerm5 = new ResultNotify();
                                resultNotifyTerm5.PcNo = receivePcNo;
                                resultNotifyTerm5.PositionType = 1;           // 사용자좌석
                                resultNotifyTerm5.NotiType = 1;               // 강제메시지
                                resultNotifyTerm5.NotiMsg = ((int)Enums.PcNotifyMessage.PASSEXPIREDWAIT5TERM).ToString(); // 5분전 손님알림문구
                                notifyList.Add(resultNotifyTerm5);
                                ResultNotify resultNotifyTermKiosk5 = new ResultNotify();
                                resultNotifyTermKiosk5.PcNo = receivePcNo;
                                resultNotifyTermKiosk5.PositionType = 0;      // 키오스크
                                resultNotifyTermKiosk5.NotiType = 1;          // 강제메시지
                                resultNotifyTermKiosk5.NotiMsg = ((int)Enums.PcNotifyMessage.KIOSKPASSEXPIREDWAIT5TERM).ToString(); // 5분전 키오스크알림문구
                                notifyList.Add(resultNotifyTermKiosk5);
                            }
                        }
                        else
                        {
                            // Assumes the session must end now, then clears that assumption while
                            // an end-wait is still running. For example, a wait started at
                            // 14:00:00 lasting 600 seconds still runs at 14:05, and that refresh
                            // only reports time fields.
                            blFlagRefreshNotLoad = true;
                            if (receivePcUseInfo.PaymentEndWaitStart == 1)
                            {
                                if (Convert.ToDateTime(receivePcUseInfo.PaymentEndWaitStartTime).AddSeconds(receivePcUseInfo.PaymentEndWaitTime) > dtOriginalNow)
                                {
                                    blFlagRefreshNotLoad = false;
                                }
                            }

                            if (blFlagRefreshNotLoad == true)
                            {
                                // Even after the wait has expired, unsettled goods slips hold the
                                // end through CalcWait and force a full reload.
                                if (commonService.GetGoodsSaleWaitingCount(shopNo, receivePcNo, receivePcUseInfo.VisitKey) > 0)
                                {
                                    //상품전표미결건이 있으면 이용종료보류
                                    blFlagRefresh = true;
                                    blFlagRefreshGamePaid = true;
                                    blFlagRefreshNotLoad = false;
                                    CalcWait(shopNo, receivePcNo, receivePcUseInfo, dtSendSoundCheck);
                                }
                                else
                                {
                                    List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();
                                    // A completion-type ticket that still has balance was stopped
                                    // by its end time, not by running out of balance, and goes
                                    // through AutoUsageEnd without a flag. Every other case ends
                                    // unpaid through AutoCompleteEnd.
                                    if (receivePcUseInfo.TicketUseUsage == (int)UseCalcType.COMPLETION && intRemainTime > 0)
                                    {
                                        //사용여부 '종료완료'
                                        systemLogList = AutoUsageEnd(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, dtSendSoundCheck, dayUseTime);
                                    }
                                    else
                                    {
                                        //미결제종료
                                        systemLogList = AutoCompleteEnd(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, dtSendSoundCheck, dayUseTime);
                                    }

                                    receivePcUseInfo = new PcInfoDetail();
                                    receivePaidGameUseList = new List<PaidGameUseInfo>();

                                    ResultNotify resultNotifyTermKiosk0 = new ResultNotify();
                                    resultNotifyTermKiosk0.PcNo = receivePcNo;
                                    resultNotifyTermKiosk0.PositionType = 0;      // 키오스크
                                    resultNotifyTermKiosk0.NotiType = 1;          // 강제메시지
                                    resultNotifyTermKiosk0.NotiMsg = ((int)Enums.PcNotifyMessage.KIOSKPASSEXPIREDWAITMIN0).ToString(); // 이용종료 키오스크 알림문구
                                    notifyList.Add(resultNotifyTermKiosk0);
                                    ResultNotify resultNotifyTerm0 = new ResultNotify();
                                    resultNotifyTerm0.PcNo = receivePcNo;
                                    resultNotifyTerm0.PositionType = 1;           // 사용자좌석
                                    resultNotifyTerm0.NotiType = 1;               // 강제메시지
                                    resultNotifyTerm0.NotiMsg = ((int)Enums.PcNotifyMessage.PASSEXPIREDWAITMIN0).ToString(); // 손님PC 이용종료 손님알림문구
                                    notifyList.Add(resultNotifyTerm0);

                                    MainService mainService = new MainService();
                                    resultParameter.AddProperty("CalcMemberList", mainService.GetCalcMemberList(shopNo));

                                    //예약이용정지
                                    if (pcInfoState.ReserveType == true)
                                    {
                                        commonService.SetPcInfoReserve(shopNo, receivePcNo, 1);
                                        resultParameter.AddProperty("Reserve", 1);
                                    }
                                    resultParameter.AddProperty("SystemLog", systemLogList);
                                }
                            }
                        }
                    }
                }
                else
                {
                    //이용금액별(게임레벨)차감시 잔여금액에 따른 잔여시간 메시지표시
                    try
                    {
                        // Colour events apply only to members paying CashForTime on a ticket type
                        // other than TIME_USAGE. The PCUSING part always holds here, since every
                        // other state returned earlier.
                        if (pcInfoState.UseState == PcUseState.PCUSING && receivePcUseInfo.PayType == (int)Enums.TicketPayType.CashForTime && receivePcUseInfo.TicketType != (int)TicketType.TIME_USAGE && receivePcUseInfo.GradeNo > (int)MemberGradeEnum.NOT_MEMBER_GRADE)
                        {
                            // The increase since the previous refresh, which this line's own note
                            // gives in seconds. Each configured row fires when the member's
                            // running total crosses its threshold during this step.
                            int intUseTime = receivePcUseInfo.UseTime - receivePcUseInfo.PrevUseTime; //증가된 사용시간(초단위)
                            List<CounterTableConfig> cfgList = commonService.GetConfigCounterTable(shopNo, (int)Enums.ConfigCode.CODE_TABLE_COLOR);
                            if (cfgList != null && cfgList.Count > 0)
                            {
                                foreach (CounterTableConfig cfgData in cfgList)
                                {
                                    bool blTableTime = false;
                                    int intTableTime = int.Parse(cfgData.ConditionValue1);
                                    // For example, a total of 3500 plus an increase of 200 crosses
                                    // a threshold of 3600, because 3500 < 3600 and 3700 ≥ 3600.
                                    // SendMemTotUseTime stops the same threshold from firing
                                    // twice.
                                    if (receivePcUseInfo.MemTotUseTime < intTableTime && receivePcUseInfo.MemTotUseTime + intUseTime >= intTableTime)
                                    {
                                        if (receivePcUseInfo.SendMemTotUseTime != intTableTime)
                                        {
                                            blTableTime = true;
                                        }
                                    }
                                    if (blTableTime == true)
                                    {
                                        //재구매시에 이벤트전달
                                        ResultNotify resultTimeAlim = new ResultNotify();
                                        resultTimeAlim.PcNo = receivePcNo;
                                        resultTimeAlim.PositionType = 0;
                                        resultTimeAlim.NotiType = (int)PcNotifyType.NOTICOLOR;
                                        resultTimeAlim.TableColor = cfgData.CustomColor;
                                        resultTimeAlim.TableColorTime = cfgData.TableColorTime;
                                        resultTimeAlim.TableEffect = cfgData.TableEffect;
                                        notifyList.Add(resultTimeAlim);
                                        blFlagRefresh = true;

                                        //이벤트전달체크
                                        UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "SendMemTotUseTime", intTableTime.ToString());
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        //이용금액레벨별 차감 색상알림문제 오류발생시 다른작업에 영향을 받지 않게 예외처리
                    }
                }
            }
            
            // The reply's detail follows the flags: a stored re-read, the in-memory object, or
            // only the eight time fields. The time-only reply keeps routine refreshes small.
            if (blFlagRefresh == true)
            {
                PcInfoDetail pcUseInfoRef = GetPcUseInfo(shopNo, receivePcNo);
                if (blFlagRefreshGamePaid == true)
                {
                    // The paid-game list is re-read only when a change may have ended or altered
                    // games. Otherwise the received list is returned.
                    receivePaidGameUseList = GetPaidGameUseList(shopNo, receivePcNo);
                }
                DateTime dtSendSoundCheckRef;
                DayUseTime dayUseTimeRef;
                // Runs the remaining-time computation on the reloaded object before it is sent.
                // The returned figure and the out values are not used.
                GetPcUseInfoRemainTime(shopNo, receivePcNo, pcUseInfoRef, receivePaidGameUseList, DateTime.Now, out dtSendSoundCheckRef, out dayUseTimeRef);
                resultParameter.AddProperty("PcUseInfo", pcUseInfoRef);
            }
            else if (blFlagRefreshNotLoad == true)
            {
                resultParameter.AddProperty("PcUseInfo", receivePcUseInfo);
            }
            else
            {
                resultParameter.AddProperty("UseTime", receivePcUseInfo.UseTime);
                resultParameter.AddProperty("RemainTime", receivePcUseInfo.RemainTime);
                resultParameter.AddProperty("PauseTime", receivePcUseInfo.PauseTime);
                resultParameter.AddProperty("PaidGameDeductTime", receivePcUseInfo.PaidGameDeductTime);
                resultParameter.AddProperty("SeatDeductTime", receivePcUseInfo.SeatDeductTime);
                resultParameter.AddProperty("DayDeductTime", receivePcUseInfo.DayDeductTime);
                resultParameter.AddProperty("ServiceTime", receivePcUseInfo.ServiceTime);
                resultParameter.AddProperty("GoodsDeductTime", receivePcUseInfo.GoodsDeductTime);
            }
            // These three keys are added on every path that reaches this point, so the client
            // always gets the list, the notices and the curfew flag.
            resultParameter.AddProperty("PaidGameUseList", receivePaidGameUseList);
            resultParameter.AddProperty("NotifyList", notifyList);
            resultParameter.AddProperty("IsMinorLimit", minorLimit);

            // Builds the same label as the early branch, but matches games whose EndDate equals
            // the Enums.PaidGameDateNull sentinel, ordered by registration. Errors are swallowed
            // and leave an empty label.
            string strActivePaidGameAll = "";
            try
            {
                if (receivePaidGameUseList != null && receivePaidGameUseList.Any())
                {
                    var query = from n in receivePaidGameUseList
                                where n.EndDate == DateTime.Parse(Enums.PaidGameDateNull)
                                orderby n.RegDate
                                select n.ProgramName;

                    var reversedList = query.ToList();
                    int intCommCnt = reversedList.Count;

                    if (intCommCnt > 0)
                    {
                        // 첫 번째 항목 선택
                        string now1 = reversedList.First();

                        if (intCommCnt == 1)
                        {
                            strActivePaidGameAll = now1;
                        }
                        else if (intCommCnt > 1)
                        {
                            strActivePaidGameAll = string.Format("({0}){1}", intCommCnt, now1);
                        }
                    }
                }
            }
            catch
            {
            }
            resultParameter.AddProperty("ActivePaidGame", strActivePaidGameAll);
            
            return resultParameter;
        }
        #endregion

        #region 유료게임 전체종료
        /// <summary>
        /// 유료게임 전체종료
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="receiveData">수신전문</param>
        /// <returns></returns>
        public ResultParameter SetPaidGameEndAll(int shopNo, ReceiveCounter receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            CommonService commonService = new CommonService();

            int receivePcNo = receiveData.PcNo;
            // CallType.ALL passes the sentinel PC number on, so paid games are ended without any
            // per-seat state check, and the reply is empty.
            if (receivePcNo == (int)CallType.ALL)
            {
                PaidGameService paidGameService = new PaidGameService();
                paidGameService.SetPaidGameEndAll(shopNo, receivePcNo);
                return resultParameter;
            }
            else
            {
                //이용중인 PC정보가 없으면 패스
                PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, receivePcNo);
                // A free or faulty seat gets the same empty detail and list as a refresh does, and
                // its games are left untouched.
                if (pcInfoState.UseState == PcUseState.PCREADY || pcInfoState.Trouble)
                {
                    resultParameter.AddProperty("PcUseInfo", new PcInfoDetail());
                    resultParameter.AddProperty("PaidGameUseList", new List<String>());
                    return resultParameter;
                }
                
                PaidGameService paidGameService = new PaidGameService();
                // Ends that seat's paid games, then reads back the record and the list, so the
                // reply shows the times recomputed without those games.
                paidGameService.SetPaidGameEndAll(shopNo, receivePcNo);
                PcInfoDetail pcUseInfoRfs = GetPcUseInfo(shopNo, receivePcNo);
                List<PaidGameUseInfo> receivePaidGameUseList = GetPaidGameUseList(shopNo, receivePcNo);
                DateTime dtSendSoundCheckRfs;
                DayUseTime dayUseTimeRfs;
                GetPcUseInfoRemainTime(shopNo, receivePcNo, pcUseInfoRfs, receivePaidGameUseList, DateTime.Now, out dtSendSoundCheckRfs, out dayUseTimeRfs);
                resultParameter.AddProperty("PcUseInfo", pcUseInfoRfs);
                resultParameter.AddProperty("PaidGameUseList", receivePaidGameUseList);
                return resultParameter;
            }
        }
        #endregion

        #region PC이용정보 방전상태 갱신조회
        /// <summary>
        /// PC이용정보 방전상태 갱신조회
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="receiveData">수신전문</param>
        /// <returns></returns>
        public ResultParameter GetPcUseInfoDischargeMoney(int shopNo, ReceiveCounterPcData receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            CommonService commonService = new CommonService();
            int receivePcNo = receiveData.PcNo;
            PcInfoDetail receivePcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> receivePaidGameUseList = receiveData.PaidGameUseList;
            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, receivePcNo);
            if (pcInfoState.UseState == PcUseState.PCREADY || pcInfoState.Trouble)
            {
                resultParameter.AddProperty("PcUseInfo", new PcInfoDetail());
                resultParameter.AddProperty("PaidGameUseList", new List<String>());
                return resultParameter;
            }

            //일반회원일때만 방전량검사
            if (receivePcUseInfo.GradeNo > (int)MemberGradeEnum.NOT_MEMBER_GRADE)
            {
                int intDischargeMoney = commonService.GetMemberDischargeMoney(shopNo, receivePcUseInfo.MemNo);
                UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "DischargeMoney", intDischargeMoney.ToString());
            }

            PcInfoDetail pcUseInfoRfs = GetPcUseInfo(shopNo, receivePcNo);
            DateTime dtSendSoundCheckRfs;
            DayUseTime dayUseTimeRfs;
            // Recomputes using the paid-game list the client sent, not a stored copy. Only
            // PcUseInfo is returned.
            GetPcUseInfoRemainTime(shopNo, receivePcNo, pcUseInfoRfs, receivePaidGameUseList, DateTime.Now, out dtSendSoundCheckRfs, out dayUseTimeRfs);
            resultParameter.AddProperty("PcUseInfo", pcUseInfoRfs);

            return resultParameter;
        }
        #endregion

        #region PC이용정보 CTK리더기코드 설정
        /// <summary>
        /// PC이용정보 CTK리더기코드 설정
        /// </summary>
        /// <param name="shopNo">매장번호(매장코드)</param>
        /// <param name="receiveData">수신전문</param>
        /// <returns></returns>
        public ResultParameter SetPcUseInfoCTK(int shopNo, ReceiveCounterPcData receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            CommonService commonService = new CommonService();
            int receivePcNo = receiveData.PcNo;
            PcInfoDetail receivePcUseInfo = receiveData.PcUseInfo;
            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, receivePcNo);
            // Free or faulty seats are skipped. This method always returns an empty result, since
            // the client already holds the values it sent.
            if (pcInfoState.UseState == PcUseState.PCREADY || pcInfoState.Trouble)
            {
                return resultParameter;
            }

            //일반회원일때만 CTK정보 저장
            if (receivePcUseInfo.GradeNo > (int)MemberGradeEnum.NOT_MEMBER_GRADE)
            {
                UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "CTK", receivePcUseInfo.CTK);
                UpdateDB_PcUseInfo(shopNo, receivePcNo, receivePcUseInfo.VisitKey, receivePcUseInfo.MemNo, "UnionMemNo", receivePcUseInfo.UnionMemNo.ToString());
            }
            
            return resultParameter;
        }
        #endregion
        
        //-----------------------------------------------------------------
        #region PC이용정보 속성설정
        /// <summary>
        /// PC이용정보의 지정된 속성에 값을 설정
        /// </summary>
        /// <param name="pcUseInfo">PC이용정보</param>
        /// <param name="propertyName">속성명</param>
        /// <param name="value">설정값</param>
        public static void SetPcUseInfoProperty(PcInfoDetail pcUseInfo, string propertyName, object value)
        {
            // PcUseInfo의 Type을 가져옵니다.
            PropertyInfo propertyInfo = pcUseInfo.GetType().GetProperty(propertyName);

            if (propertyInfo != null && propertyInfo.CanWrite)
            {
                // PropertyInfo의 Type을 가져옵니다.
                Type propertyType = propertyInfo.PropertyType;

                // 프로퍼티의 타입에 맞게 값을 변환합니다.
                if (propertyType == typeof(int))
                {
                    // int형으로 변환
                    value = int.TryParse((string)value, out var parsedValue) ? parsedValue : 0;
                }
                else if (propertyType == typeof(long))
                {
                    // long형으로 변환
                    value = long.TryParse((string)value, out var parsedValue) ? parsedValue : 0L;
                }
                else if (propertyType == typeof(string))
                {
                    // string형으로 변환
                    value = (string)value;
                }

                // Types other than int, long and string get the value unconverted, so it must
                // already match the property's type or SetValue throws.
                propertyInfo.SetValue(pcUseInfo, value);
            }
        }
        #endregion


    }
}
