/*
 * Handles one client PC's report of started and ended processes for a shop. Each started process
 * is checked in turn against the program block list, game age ratings, guest blocking and
 * paid-game concurrency limits. It gets a Type code that is sent back to the client: 5 with an
 * optional message ends it, 1 marks it for monitoring, and 2 and 4 are also used. Started
 * processes that pass also open usage records, and ended processes close them. The process list
 * and the paid-game, metric-usage, system-log and notification lists gathered in the loop come
 * back as named properties of one ResultParameter.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class ProcessService
    {
        public ProcessService()
        {
        }
        /// <summary>
        /// 고객 PC 프로그램관리
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData">처리할 정보</param>
        /// <returns></returns>
        public ResultParameter ClientProcessControl(int shopNo, ReceiveClientProcessControl receiveData)
        {
            // The lists below are filled while the loop runs and are attached to result only at
            // the end, so the early return below carries none of them.
            ResultParameter result = new ResultParameter();

            ResultClientProcessControl responseData = new ResultClientProcessControl();
            List<PaidGameUseInfo> PaidGameUseList = new List<PaidGameUseInfo>();
            List<DisMetricUseInfo> DisMetricUseList = new List<DisMetricUseInfo>();
            List<MetricUseInfo> MetricUseList = new List<MetricUseInfo>();
            List<ResultSystemLog> systemLog = new List<ResultSystemLog>();
            List<ResultNotify> NotifyList = new List<ResultNotify>();
            // One SystemLogService serves every log entry in this call. Each SetSystemLog result
            // is also added to systemLog so the caller receives the entries in the response.
            SystemLogService _service = new SystemLogService();

            #region 데이터 검증
            int PcNo = receiveData.PcNo;
            // Formatting Now to whole seconds and parsing it back drops the fraction, so
            // 12:00:05.734 becomes 12:00:05. Every start and end record written in this call
            // shares this one timestamp.
            DateTime UpdateDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            PcInfoDetail PcInfo = receiveData.PcUseInfo;

            CommonService common = new CommonService();
            // PC state, client config and the counter admin value are read once per call, before
            // the loop. config is used only for the guest block rule, and MainCounterAccessAdmin
            // is passed to every system log entry.
            PcInfoState pcInfoState = common.GetPcInfoState(shopNo, PcNo);
            ClientConfig config = common.GetConfigClient(shopNo);
            string MainCounterAccessAdmin = common.GetMainCounterAccessAdmin(shopNo);
            // PC 사용중이 아니면 Error
            if (pcInfoState.UseState == PcUseState.PCEND || pcInfoState.Trouble)
            {
                // When the PC has ended or is flagged as in trouble, the reply holds only
                // ResponseData, whose ProcessList is never assigned on this path. No process is
                // checked or recorded.
                result.AddProperty("ResponseData", responseData);
                return result;
            }
            #endregion

            #region 프로그램 리스트 처리
            // Exactly one ResultClientProcess is added per started process, whichever branch
            // handles it. Ended processes add nothing to this list.
            List<ResultClientProcess> ProcessList = new List<ResultClientProcess>();
            foreach (ReceiveClientProcess list in receiveData.ProcessList)
            {
                // State 1 marks a started process. Any other value, including 0, goes to the else
                // branch and closes usage records.
                if (list.State == 1)
                {
                    ResultClientProcess process = new ResultClientProcess();
                    // Uid and Handle are copied back so the client can match each reply to its own
                    // process.
                    process.Uid = list.Uid;
                    process.Handle = list.Handle;

                    int metricID = 0;
                    string programName = "";
                    int captionUseType = 0;

                    // The block check runs first and overrides every later rule. A MetricID above
                    // 0 means the process name or window caption matched a blocked program.
                    metricID = GetProgramBlockCheck(shopNo, list, out programName, out captionUseType);
                    if (metricID > 0)
                    {
                        // A blocked start writes a block log row, queues a notification and
                        // records a system log entry before the process is ended.
                        SetProgramBlockLog(shopNo, PcNo, list, PcInfo, metricID, programName);

                        {
                            ResultNotify notify = new ResultNotify();
                            notify.PcNo = PcNo;
                            notify.PositionType = 0;
                            notify.NotiType = 1;
                            // NotiMsg holds a numeric code rendered as a string, not message text.
                            // The same pattern is used for codes 18, 19 and 20 below.
                            notify.NotiMsg = 17.ToString();
                            NotifyList.Add(notify);
                        }

                        {
                            //[‘PIKAFiow.scr,’] 강제종료
                            string LogMessage = "[" + programName + "] 강제종료";
                            ResultSystemLog log = _service.SetSystemLog(shopNo, PcNo, SystemLogCateEnum.BLOCK_PROGRAME, LogMessage, PcInfo.MemNo, PcInfo.MemName, PcInfo.GradeNo, PcInfo.VisitKey, PcInfo.TicketKey, null, MainCounterAccessAdmin);
                            systemLog.Add(log);
                        }

                        process.Type = 5; // 해당 프로세스 종료
                        // Only captionUseType 1 sets this fixed text. Any other value ends the
                        // process with no message.
                        if (captionUseType == 1)
                        {
                            process.Message = "해당 프로그램은 실행 금지된 프로그램 입니다.\n카운터에 문의해 주세요.";
                        }
                        ProcessList.Add(process);
                        // continue skips every remaining rule, so a blocked program opens no usage
                        // or game records.
                        continue;
                    }
                    else
                    {
                        // Rating checks run only for grades above 1 whose AgeLevel is below 5, so
                        // AgeLevel 5 or more is never blocked here. A GradeNo of 0 or less matches
                        // neither branch.
                        if (PcInfo.GradeNo > 1 && PcInfo.AgeLevel < 5)
                        {
                            // These out parameters overwrite the programName and captionUseType
                            // returned by the block check. From here on, captionUseType holds the
                            // rating age.
                            int gameRatingCheckVal = GetGameRatingCheck(shopNo, list, out programName, out captionUseType);
                            if (gameRatingCheckVal > 0 && (captionUseType == 12 || captionUseType == 15 || captionUseType == 19))
                            {
                                bool isOk = false;
                                // Ratings 12 and 15 block ages strictly below them, while 19 also
                                // blocks age 19 itself. For example, rating 12 blocks age 11 but
                                // not 12, and rating 19 blocks age 19 but not 20.
                                if (captionUseType == 12 && PcInfo.Age < captionUseType)
                                    isOk = true;
                                else if (captionUseType == 15 && PcInfo.Age < captionUseType)
                                    isOk = true;
                                else if (captionUseType == 19 && PcInfo.Age <= captionUseType)
                                    isOk = true;
                                if (isOk)
                                {
                                    string logMessage = "[" + programName + "] 게임 이용등급 설정에 따라 이용차단";
                                    ResultSystemLog log = _service.SetSystemLog(shopNo, PcNo, SystemLogCateEnum.CUTOFFGAME, logMessage, PcInfo.MemNo, PcInfo.MemName, PcInfo.GradeNo, PcInfo.VisitKey, PcInfo.TicketKey, null, MainCounterAccessAdmin);
                                    systemLog.Add(log);

                                    string displayMessage;
                                    // Ratings 12 and 15 show the minimum age in the text. Rating
                                    // 19 shows the fixed message that the game is not allowed for
                                    // minors.
                                    if (captionUseType == 12 || captionUseType == 15)
                                    {
                                        displayMessage = captionUseType.ToString() + "세 이상 이용 가능한 게임입니다.";
                                    }
                                    else
                                    {
                                        displayMessage = "청소년 이용 불가능한 게임입니다.";
                                    }
                                    process.Type = 5; // 해당 프로세스 종료
                                    process.Message = displayMessage;
                                    ProcessList.Add(process);
                                    continue;
                                }
                            }
                        }
                        else if (PcInfo.GradeNo == 1)
                        {
                            // Guests (GradeNo 1) are checked by rating only, without regard to
                            // age.
                            int gameRatingCheckVal = GetGameRatingCheck(shopNo, list, out programName, out captionUseType);
                            // Any rated game is blocked for a guest, but only when the shop config
                            // sets GuestGameBlock to 1. With any other value, guests pass through
                            // to the checks below.
                            if (gameRatingCheckVal > 0 && config.GuestGameBlock == 1)
                            {
                                string logMessage = "[" + programName + "] 게임 이용등급 설정에 따라 이용차단";
                                ResultSystemLog log = _service.SetSystemLog(shopNo, PcNo, SystemLogCateEnum.CUTOFFGAME, logMessage, PcInfo.MemNo, PcInfo.MemName, PcInfo.GradeNo, PcInfo.VisitKey, PcInfo.TicketKey, null, MainCounterAccessAdmin);
                                systemLog.Add(log);

                                string displayMessage;
                                // captionUseType comes from the rating lookup here. A value other
                                // than 12 or 15 falls back to the minors message.
                                if (captionUseType == 12 || captionUseType == 15)
                                {
                                    displayMessage = captionUseType.ToString() + "세 이상 이용 가능한 게임입니다.";
                                }
                                else
                                {
                                    displayMessage = "청소년 이용 불가능한 게임입니다.";
                                }
                                process.Type = 5; // 해당 프로세스 종료
                                process.Message = displayMessage;
                                ProcessList.Add(process);
                                continue;
                            }
                        }

                        // 창 이름 : IMEKR98U_MAIN, IMEKR2002_MAIN
                        if (list.WindowName.ToUpper() == "IMEKR2002_MAIN" || list.WindowName.ToUpper() == "IMEKR98U_MAIN")
                        {
                            // Window names are compared after ToUpper, so case does not matter.
                            // These windows get Type 4 and open no usage records.
                            process.Type = 4;
                            ProcessList.Add(process);
                            continue;
                        }
                        else if (list.Name.ToUpper().IndexOf(".TMP") >= 0 || list.Name.ToUpper().IndexOf("._MP") >= 0 ||
                                list.Name.ToUpper().IndexOf(".SCR") >= 0)
                        {
                            // IndexOf matches the marker anywhere in the name, not only at the
                            // end. For example, "A.TMP.EXE" also gets Type 4 here.
                            process.Type = 4;
                            ProcessList.Add(process);
                            continue;
                        }
                        else
                        {
                            // metricID is reused for the DisMetric lookup. Its value decides the
                            // fallback Type at the end of this branch.
                            metricID = GetMetricCheck("DisMetric", shopNo, list, out programName);
                            if (metricID <= 0)
                            {
                                DisMetricUseInfo disInfo;
                                MetricUseInfo unlimInfo;
                                // Program usage starts only for processes not found in DisMetric.
                                // disInfo is added as returned, while unlimInfo is added only when
                                // one was produced.
                                SetProgramUseInfoStart(shopNo, PcNo, list, PcInfo, UpdateDate, out disInfo, out unlimInfo);
                                DisMetricUseList.Add(disInfo);
                                if (unlimInfo != null)
                                    MetricUseList.Add(unlimInfo);
                            }

                            // A GameID above 0 means the process is a registered paid game.
                            // Otherwise the unlimited game lookup below is tried.
                            PaidGameInfo paidInfo = GetPaidGameCheck(shopNo, list);
                            if (paidInfo.GameID > 0)
                            {
                                int paidCntGameCount;
                                int paidCntGroupCount;
                                int paidCntDuplExe;
                                int paidCntAntGame;
                                // When GetPaidGameUseCnt returns false, the concurrency limits are
                                // checked. When it returns true, the checks are skipped and the
                                // game starts directly. Both paths pass paidCntGameCount to
                                // SetPaidGameUseStart.
                                if (!GetPaidGameUseCnt(shopNo, PcNo, list, PcInfo.VisitKey, paidInfo.GameID, out paidCntGameCount, out paidCntGroupCount, out paidCntDuplExe, out paidCntAntGame))
                                {
                                    // Paid게임 갯수 체크 후 갯수만 Less인 경우 초기값 처리. 
                                    bool isAlarm = false;
                                    int alarmType = -1;

                                    // Alarm type 0 is the same-game limit. For example, with
                                    // DuplExeCount 2 and 2 copies already running, the start is
                                    // refused. Because of the >= comparison, a DuplExeCount of 0
                                    // raises this alarm for any count.
                                    if (paidCntDuplExe >= paidInfo.DuplExeCount)
                                    {
                                        isAlarm = true;
                                        alarmType = 0;
                                    }
                                    else
                                        isAlarm = false;
                                    // GroupNo 0 means an ungrouped game, limited by
                                    // AnotherGameCount. A grouped game is limited by its group
                                    // count in the else branch.
                                    if (paidInfo.GroupNo == 0)
                                    {
                                        if (isAlarm == false)
                                        {
                                            // An AnotherGameCount of 0 turns this limit off. For
                                            // example, with a limit of 2 and 2 other paid games
                                            // running, alarm type 1 is raised.
                                            if (paidInfo.AnotherGameCount > 0 && paidCntAntGame >= paidInfo.AnotherGameCount)
                                            {
                                                isAlarm = true;
                                                alarmType = 1;
                                            }
                                            else
                                                isAlarm = false;
                                        }

                                        if (isAlarm)
                                        {
                                            string displayMessage = "";
                                            // The same-game text needs DuplExeCount above 0.
                                            // Otherwise displayMessage stays empty.
                                            if (alarmType == 0 && paidInfo.DuplExeCount > 0)
                                            {
                                                displayMessage = "같은 유료게임은 최대 " + paidInfo.DuplExeCount.ToString() + "개까지 동시실행이 가능합니다.";
                                            }
                                            else if (alarmType == 1)
                                            {
                                                displayMessage = "다른 유료게임은 최대 " + paidInfo.AnotherGameCount.ToString() + "개까지 동시실행이 가능합니다.";
                                            }
                                            process.Type = 5; // 해당 프로세스 종료
                                            // The text reaches the client only when IsDenyMessage
                                            // is 1. The process is ended either way.
                                            if (paidInfo.IsDenyMessage == 1)
                                                process.Message = displayMessage;
                                            ProcessList.Add(process);
                                            // A refused paid game skips the start records below
                                            // and adds no paid use entry.
                                            continue;
                                        }
                                        else
                                        {
                                            // A game count of 0 selects notification 18 and any
                                            // other count selects 19. The start records are
                                            // written after this in both cases.
                                            if (paidCntGameCount == 0)
                                            {
                                                //프로그램이 초기값으로 재설정되었습니다.
                                                ResultNotify notify = new ResultNotify();
                                                notify.PcNo = PcNo;
                                                notify.PositionType = 0;
                                                notify.NotiType = 1;
                                                notify.NotiMsg = 18.ToString();
                                                NotifyList.Add(notify);
                                            }
                                            else
                                            {
                                                //프로그램이 재실행되었습니다. Load Complete
                                                ResultNotify notify = new ResultNotify();
                                                notify.PcNo = PcNo;
                                                notify.PositionType = 0;
                                                notify.NotiType = 1;
                                                notify.NotiMsg = 19.ToString();
                                                NotifyList.Add(notify);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (isAlarm == false)
                                        {
                                            // For grouped games, a GroupDuplExeCount of 3 with 3
                                            // group games already in use refuses the start.
                                            if (paidInfo.GroupDuplExeCount > 0)
                                            {
                                                if (GetPaidGameGroupUseCnt(shopNo, PcInfo.VisitKey, paidInfo.GroupNo) >= paidInfo.GroupDuplExeCount)
                                                {
                                                    isAlarm = true;
                                                    alarmType = 1;
                                                }
                                                else
                                                    isAlarm = false;
                                            }
                                            else
                                            {
                                                // With no positive group limit, any grouped game
                                                // that passed the same-game check is refused as
                                                // alarm type 1.
                                                isAlarm = true;
                                                alarmType = 1;
                                            }
                                        }

                                        if (isAlarm)
                                        {
                                            string displayMessage = "";
                                            if (alarmType == 0 && paidInfo.DuplExeCount > 0)
                                            {
                                                displayMessage = "같은 유료게임은 최대 " + paidInfo.DuplExeCount.ToString() + "개까지 동시실행이 가능합니다.";
                                            }
                                            else if (alarmType == 1)
                                            {
                                                displayMessage = "다른 유료게임은 최대 " + paidInfo.AnotherGameCount.ToString() + "개까지 동시실행이 가능합니다.";
                                            }
                                            process.Type = 5; // 해당 프로세스 종료
                                            if (paidInfo.IsDenyMessage == 1)
                                                process.Message = displayMessage;
                                            ProcessList.Add(process);
                                            continue;
                                        }
                                        else
                                        {
                                            if (paidCntGameCount == 0)
                                            {
                                                //프로그램이 초기값으로 재설정되었습니다.
                                                ResultNotify notify = new ResultNotify();
                                                notify.PcNo = PcNo;
                                                notify.PositionType = 0;
                                                notify.NotiType = 1;
                                                notify.NotiMsg = 18.ToString();
                                                NotifyList.Add(notify);
                                            }
                                            else
                                            {
                                                //프로그램이 재실행되었습니다. Load Complete
                                                ResultNotify notify = new ResultNotify();
                                                notify.PcNo = PcNo;
                                                notify.PositionType = 0;
                                                notify.NotiType = 1;
                                                notify.NotiMsg = 19.ToString();
                                                NotifyList.Add(notify);
                                            }
                                        }
                                    }
                                }
                                PaidGameUseInfo paidGameInfo;
                                // The paid usage record starts with the count read above and the
                                // shared UpdateDate. Its result is returned in PaidGameUseList.
                                SetPaidGameUseStart(shopNo, PcNo, list, PcInfo, paidInfo, paidCntGameCount, UpdateDate, out paidGameInfo);

                                // The true flag marks a paid game. The unlimited path below passes
                                // false to the same method.
                                SetGameUseStart(shopNo, PcNo, list, PcInfo, paidInfo.GameID, paidInfo.ProgramName_Metric, true, UpdateDate);
                                {
                                    ResultSystemLog log = _service.SetSystemLog(shopNo, PcNo, SystemLogCateEnum.PAID_GAME_START, "[" + paidInfo.ProgramName + "] 실행하였습니다.", PcInfo.MemNo, PcInfo.MemName, PcInfo.GradeNo, PcInfo.VisitKey, PcInfo.TicketKey, null, MainCounterAccessAdmin);
                                    systemLog.Add(log);
                                }
                                // Type 2 is set for every started paid or unlimited game, so the
                                // fallback at the end leaves it unchanged.
                                process.Type = 2;
                                PaidGameUseList.Add(paidGameInfo);
                            }
                            else
                            {
                                int unlimGameID;
                                string unlimGameName;
                                // The unlimited game lookup runs only for processes that are not
                                // paid games. A non-positive ID leaves Type unchanged.
                                unlimGameID = GetMetricCheck("MetricGame", shopNo, list, out unlimGameName);
                                if (unlimGameID > 0)
                                {
                                    SetGameUseStart(shopNo, PcNo, list, PcInfo, unlimGameID, unlimGameName, false, UpdateDate);
                                    process.Type = 2;
                                }
                            }

                            // metricID here is the DisMetric result. A DisMetric match that no
                            // game rule typed gets 4, and an unmatched one gets 1. Type 2 from a
                            // game rule is kept in both cases.
                            if (metricID > 0)
                            {
                                if (process.Type == 0)
                                    process.Type = 4;
                            }
                            else if (process.Type == 0)
                            {
                                process.Type = 1; // 모니터링
                            }
                            ProcessList.Add(process);
                        }
                    }
                }
                else
                {
                    {
                        // The closing calls always run for an ended process, without first
                        // checking which records it opened.
                        DisMetricUseInfo disInfo;
                        MetricUseInfo unlimInfo;
                        // Closing uses UnionMemNo, while the start path passes the whole PcInfo.
                        // Each non-null record is returned so the caller sees what closed.
                        SetProgramUseInfoEnd(shopNo, PcNo, list, UpdateDate, PcInfo.UnionMemNo, out disInfo, out unlimInfo);
                        if (disInfo != null)
                            DisMetricUseList.Add(disInfo);
                        if (unlimInfo != null)
                            MetricUseList.Add(unlimInfo);
                    }

                    PaidGameUseInfo paidInfo;
                    // The returned name is empty when no paid game use was closed for this
                    // process. That case skips the notification, log and PaidGameUseList entry
                    // below.
                    string endGameName = SetPaidGameUseEnd(shopNo, PcNo, list, PcInfo.VisitKey, UpdateDate, out paidInfo);
                    // The game use record is closed whether or not a paid game was found.
                    SetGameUseEnd(shopNo, PcNo, list, UpdateDate);
                    if (endGameName.Length > 0)
                    {
                        //종료되었습니다.
                        ResultNotify notify = new ResultNotify();
                        notify.PcNo = PcNo;
                        notify.PositionType = 0;
                        notify.NotiType = 1;
                        notify.NotiMsg = 20.ToString();
                        NotifyList.Add(notify);

                        // StartTime and EndTime are strings parsed with DateTime.Parse, which
                        // throws on text it cannot read. The difference from DateDiff with
                        // interval "N" is formatted by SimpleTime into the log text.
                        int usingTime = HelperCommon.DateDiff("N", DateTime.Parse(paidInfo.StartTime), DateTime.Parse(paidInfo.EndTime));
                        {
                            ResultSystemLog log = _service.SetSystemLog(shopNo, PcNo, SystemLogCateEnum.PAID_GAME_END, "[" + endGameName + "] " + HelperCommon.SimpleTime(usingTime, false) + " 이용하고 종료하였습니다.", PcInfo.MemNo, PcInfo.MemName, PcInfo.GradeNo, PcInfo.VisitKey, PcInfo.TicketKey, null, MainCounterAccessAdmin);
                            systemLog.Add(log);
                        }
                        PaidGameUseList.Add(paidInfo);
                    }
                }
            }

            #endregion

            // Every list goes out under a fixed property name. Callers must read these keys, and
            // the early return above supplies only ResponseData.
            responseData.ProcessList = ProcessList;
            result.AddProperty("ResponseData", responseData);
            result.AddProperty("PaidGameUseList", PaidGameUseList);
            result.AddProperty("DisMetricUseList", DisMetricUseList);
            result.AddProperty("MetricUseList", MetricUseList);
            result.AddProperty("SystemLog", systemLog);
            result.AddProperty("NotifyList", NotifyList);

            return result;
        }

        /// <summary>
        /// Looks up whether a process name or window caption matches a blocked program for the
        /// shop. It returns the matched MetricID, or 0 when nothing matches, along with the program
        /// name and caption use type.
        /// </summary>
        public int GetProgramBlockCheck(int shopNo, ReceiveClientProcess list, out string programName, out int captionUseType)
        {
            int metricID = 0;
            programName = "";
            captionUseType = 0;

            try
            {
                DbConnection mDao = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters queryP = new DynamicParameters();
                queryP.Add("ShopNo", shopNo);
                queryP.Add("ProcessName", list.Name);
                queryP.Add("Caption", list.WindowName);
                string query;
                query = queryManager.GetQuery(ProcessSql.SelectProgramBlockCheck);

                // If the query text cannot be found, the method returns 0 with an empty name and
                // type 0, which ClientProcessControl treats as not blocked.
                if (query != null)
                {
                    // Every returned row overwrites the outputs, so with several matches the last
                    // row wins.
                    foreach (dynamic data in mDao.Query<object>(query, queryP))
                    {
                        metricID = HelperCommon.NullVal(data.MetricID, 0);
                        programName = HelperCommon.NullVal(data.ProgramName, "");
                        captionUseType = HelperCommon.NullVal(data.CaptionUseType, 0);
                    }
                }
            }
            catch { throw; }

            return metricID;
        }

        /// <summary>
        /// Inserts one row describing a blocked program start: the PC, visit, ticket, member and
        /// grade, the matched metric, and the process name and handle. ClientProcessControl calls
        /// it without regAdmin, so RegAdmin is stored as null there.
        /// </summary>
        public void SetProgramBlockLog(int shopNo, int pcNo, ReceiveClientProcess list, PcInfoDetail pcUseInfo, int metricID, string programName, string regAdmin = null)
        {
            try
            {
                DbConnection mDao = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters queryP = new DynamicParameters();
                queryP.Add("ShopNo", shopNo);
                queryP.Add("PcNo", pcNo);
                queryP.Add("VisitKey", pcUseInfo.VisitKey);
                queryP.Add("TicketKey", pcUseInfo.TicketKey);
                queryP.Add("MemNo", pcUseInfo.MemNo);
                queryP.Add("MemName", pcUseInfo.MemName);
                queryP.Add("GradeNo", pcUseInfo.GradeNo);
                queryP.Add("GradeName", pcUseInfo.GradeName);
                // Dapper's DynamicParameters strips a leading @ from names, so this binds the same
                // way as the unprefixed names around it.
                queryP.Add("@MetricID", metricID);
                queryP.Add("ProgramName", programName);
                queryP.Add("ProcessName", list.Name);
                queryP.Add("Hwnd", list.Handle);
                // The action time comes from DateTime.Now at insert time, not from the caller's
                // UpdateDate, so it can differ from the other records of the same request.
                queryP.Add("ProgramActionTime", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
                queryP.Add("RegAdmin", regAdmin);

                string query;
                query = queryManager.GetQuery(ProcessSql.InsertProgramBlockLog);
                if (query != null)
                {
                    // Any exception from building or running the insert is caught and dropped, so
                    // ClientProcessControl goes on to end the process either way.
                    mDao.Execute(query, queryP);
                }
            }
            catch { }
        }
    }
}
