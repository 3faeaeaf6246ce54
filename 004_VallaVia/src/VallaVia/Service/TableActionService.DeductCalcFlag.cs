/*
 * Switches individual deduction items for one occupied seat between counted and not counted, then
 * rebuilds the seat's full deduction breakdown and its total. The request is first checked against
 * the client's snapshot and the seat's live state, and the member must match the snapshot before
 * anything is written. Each requested item writes its new CalcFlag to the database and adds a
 * system log entry. Afterwards the seat's usage record and paid-game list are reloaded, so the
 * returned list and total reflect the flags just written. The result holds the response, the
 * reloaded usage data, the paid-game list and the logs.
 */
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        #region 차감정보 더하기 빼기 처리

        /// <summary>
        /// Returns a ResultParameter whose "ResponseData" always holds a ResultCounterDeductList.
        /// ResCode is 797 for bad input, 1 when the seat is ended, in trouble or waiting for
        /// settlement, 39 for a member mismatch, 800 when any exception is thrown during the update
        /// or rebuild, and 0 for success. Only on success are "PcUseInfo", "PaidGameUseList" and
        /// "SystemLog" added as well.
        /// </summary>
        public ResultParameter CounterDeductCalcFlagUpdate(int shopNo, ReceiveCounterDeductCalcFlagUpdate receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultCounterDeductList responseData = new ResultCounterDeductList();
            List<ResultSystemLog> systemLog = new List<ResultSystemLog>();
            CommonService g_Common = new CommonService();
            SystemLogService g_Log = new SystemLogService();

            string regAdmin = receiveData.RegAdmin.Trim();
            int posNo = receiveData.CounterNo;
            int pcNo = receiveData.PcNo;
            int memNo = receiveData.MemNo;
            int gradeNo = receiveData.GradeNo;
            // Starts as the current time and is replaced by the parsed request time. It becomes
            // the end time for every item that is still running, both when items are updated and
            // when the list is rebuilt.
            DateTime calcTime = DateTime.Now;

            PcInfoDetail pcInfo = receiveData.PcUseInfo;

            // Sums the current seat, day and paid-game deductions with the carried-over and goods
            // amounts from the reloaded record. It is only filled on the success path.
            int totalDeductTime = 0;

            // These identifiers are copied before validation, so every error response still tells
            // the client which member, grade and seat it refers to.
            responseData.MemNo = memNo;
            responseData.GradeNo = gradeNo;
            responseData.PcNo = pcNo;
            List<ResultCounterDeduct> deductList = new List<ResultCounterDeduct>();

            #region > 오류체크

            // Each guard below returns at once with only "ResponseData" set, so nothing is written
            // to the database for a rejected request.
            if (pcNo <= 0)
            {
                responseData.ResCode = 797;
                responseData.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", responseData);
                return result;
            }

            // The member check further down compares against this client-sent snapshot, so a
            // snapshot without a member is rejected here.
            if (pcInfo.MemNo == 0)
            {
                responseData.ResCode = 797;
                responseData.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", responseData);
                return result;
            }

            // An empty or whitespace-only calc time is rejected before parsing.
            if (receiveData.CalcTime.Trim() == "")
            {
                responseData.ResCode = 797;
                responseData.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", responseData);
                return result;
            }

            try
            {
                // Any parse failure is caught and reported as 797 instead of being allowed to
                // propagate.
                calcTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", receiveData.CalcTime));
            }
            catch
            {
                responseData.ResCode = 797;
                responseData.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", responseData);
                return result;
            }

            // This is the live seat state, read separately from the client's snapshot. A UseState
            // of 0 or a Trouble flag means the seat is no longer in use.
            PcInfoState pcState = g_Common.GetPcInfoState(shopNo, pcNo);

            if ((int)pcState.UseState == 0 || pcState.Trouble == true)
            {
                responseData.ResCode = 1;
                responseData.ResMsg = "사용이 종료된 좌석입니다.";
                result.AddProperty("ResponseData", responseData);
                return result;
            }

            // A seat that is already waiting for settlement cannot have its deduction flags
            // changed.
            if (pcState.UseState == PcUseState.PCCALCWAIT)
            {
                responseData.ResCode = 1;
                responseData.ResMsg = "계산대기 회원입니다.";
                result.AddProperty("ResponseData", responseData);
                return result;
            }
            #endregion

            try
            {
                #region > 좌석
                // For grade 1, both the member number and the grade must equal the snapshot. For
                // any other grade, the numbers must match and the snapshot grade must be above 1.
                // For example, request 5/grade 3 against snapshot 5/grade 2 passes, but request
                // 5/grade 1 against snapshot 5/grade 2 fails with 39.
                bool isTempMember = false;
                if (gradeNo == 1)
                {
                    if (memNo == pcInfo.MemNo && gradeNo == pcInfo.GradeNo)
                    {
                        isTempMember = true;
                    }
                }
                else
                {
                    if (memNo == pcInfo.MemNo && pcInfo.GradeNo > 1)
                    {
                        isTempMember = true;
                    }
                }

                if (isTempMember == false)
                {
                    responseData.ResCode = 39;
                    responseData.ResMsg = "사용자 정보가 맞지 않습니다.";
                    result.AddProperty("ResponseData", responseData);
                    return result;
                }

                // These services are created once and are also used by the rebuild section below.
                PcUseInfoService g_PcUseInfo = new PcUseInfoService();
                PauseInfoService g_Pause = new PauseInfoService();
                PaidGameService g_PaidGame = new PaidGameService();
                List<PauseInfo> pauseList;
                // Pause periods are read once. Both day-deduction calculations then receive the
                // same list.
                g_Pause.GetPauseTime(shopNo, pcNo, out pauseList);

                // One connection and one query manager serve every select and update below.
                // queryString is overwritten by each lookup.
                DbConnection conn = new DbConnection();
                QueryManager query = new QueryManager();
                string queryString;
                #endregion

                #region > 차감정보
                // Items are handled in request order. A DeductType other than 1, 2 or 3 is skipped
                // without writing anything or adding a log.
                foreach (ReceiveCounterDeductUpdate d in receiveData.DeductList)
                {
                    int sysLogType;
                    string sysLogComment;
                    int deductGameMinute = 0;
                    // 유료게임
                    if (d.DeductType == 1)
                    {
                        // The same parameter set feeds both the select and the following update.
                        // The update therefore targets the row keyed by shop, seat and Uid and
                        // receives the requested CalcFlag.
                        DynamicParameters param = new DynamicParameters();
                        param.Add("ShopNo", shopNo);
                        param.Add("PcNo", pcNo);
                        param.Add("Uid", d.Uid);
                        param.Add("CalcFlag", d.CalcFlag);

                        queryString = query.GetQuery(PcUseInfoSql.SelectPaidGameUseInfoByUid);
                        if (queryString != null)
                        {
                            var data = conn.Query<dynamic>(queryString, param);
                            foreach (var item in data)
                            {
                                string programName = HelperCommon.NullVal(item.ProgramName, "");

                                // A closed row, where UseFlag is 0, is measured to its stored
                                // EndTime. A running row is measured to calcTime. For example, a
                                // game started at 13:00 and still running at a calcTime of 14:30
                                // spans 90 minutes.
                                DateTime startTime = DateTime.Parse(HelperCommon.NullVal(item.StartTime, ""));

                                DateTime endTime = startTime;
                                if (HelperCommon.NullVal(item.UseFlag, 0) == 0)
                                    endTime = DateTime.Parse(HelperCommon.NullVal(item.EndTime, ""));
                                else
                                    endTime = calcTime;

                                deductGameMinute = HelperCommon.DateDiff("N", startTime, endTime);

                                queryString = query.GetQuery(PcUseInfoSql.UpdatePaidGameCalcFlag);
                                if (queryString != null)
                                {
                                    // The update runs only when the select returned at least one
                                    // row, so an unknown Uid changes nothing and adds no log.
                                    conn.Execute(queryString, param);
                                }

                                // A CalcFlag of 1 selects the deduct category and an empty suffix.
                                // Any other value selects the cancel category and the "해제" suffix.
                                sysLogType = (int)(d.CalcFlag == 1 ? SystemLogCateEnum.GAME_MINUTEDEDUCT : SystemLogCateEnum.GAME_MINUTEDEDUCT_CANCEL);
                                sysLogComment = $"[{programName}] {HelperCommon.SimpleTime(deductGameMinute, false)} 차감{(d.CalcFlag == 1 ? "" : "해제")}";

                                // The log takes its member fields, visit key and ticket key from
                                // the client snapshot, not from the reloaded record.
                                ResultSystemLog log = g_Log.SetSystemLog(shopNo, pcNo, (SystemLogCateEnum)sysLogType, sysLogComment,
                                    pcInfo.MemNo, pcInfo.MemName, pcInfo.GradeNo, regAdmin, posNo, null, pcInfo.VisitKey, pcInfo.TicketKey, null, null);
                                systemLog.Add(log);
                                // Only the first returned row is processed, so duplicate matches
                                // produce one update and one log.
                                break;
                            }
                        }
                    }
                    // 좌석추가차감
                    else if (d.DeductType == 2)
                    {
                        // AddPcNo and StartTime identify the extra-seat row. As with paid games,
                        // one parameter set serves both the select and the update.
                        DynamicParameters param = new DynamicParameters();
                        param.Add("ShopNo", shopNo);
                        param.Add("PcNo", pcNo);
                        param.Add("AddPcNo", d.PcNo);
                        param.Add("StartTime", d.StartTime);
                        param.Add("CalcFlag", d.CalcFlag);

                        queryString = query.GetQuery(PcUseInfoSql.SelectPcDeductInfoStartTime);
                        if (queryString != null)
                        {
                            var data = conn.Query<dynamic>(queryString, param);
                            foreach (var item in data)
                            {
                                DateTime startTime = DateTime.Parse(HelperCommon.NullVal(item.StartTime, ""));

                                DateTime endTime = startTime;
                                if (HelperCommon.NullVal(item.UseFlag, 0) == 0)
                                    endTime = DateTime.Parse(HelperCommon.NullVal(item.EndTime, ""));
                                else
                                    endTime = calcTime;

                                // The span is computed the same way as for paid games and is used
                                // only for the log text.
                                deductGameMinute = HelperCommon.DateDiff("N", startTime, endTime);

                                queryString = query.GetQuery(PcUseInfoSql.UpdatePcDeductInfoCalcFlag);
                                if (queryString != null)
                                {
                                    conn.Execute(queryString, param);
                                }

                                sysLogType = (int)(d.CalcFlag == 1 ? SystemLogCateEnum.SEAT_MINUTEDEDUCT : SystemLogCateEnum.SEAT_MINUTEDEDUCT_CANCEL);
                                sysLogComment = $"좌석추가차감 [{HelperCommon.SimpleTime(deductGameMinute, false)}] 차감{(d.CalcFlag == 1 ? "" : "해제")}";

                                ResultSystemLog log = g_Log.SetSystemLog(shopNo, pcNo, (SystemLogCateEnum)sysLogType, sysLogComment,
                                    pcInfo.MemNo, pcInfo.MemName, pcInfo.GradeNo, regAdmin, posNo, null, pcInfo.VisitKey, pcInfo.TicketKey, null, null);
                                systemLog.Add(log);
                                // Only the first matching extra-seat row is processed.
                                break;
                            }
                        }
                    }
                    // 요일별차감
                    else if (d.DeductType == 3)
                    {
                        // A day-deduction item is applied only when the snapshot has day deduction
                        // enabled; otherwise it is skipped silently. Here only the per-day minutes
                        // in useInfo are used, for the log text.
                        if (pcInfo.DayDeductUseFlag == 1)
                        {
                            DayDeductService g_DayDeduct = new DayDeductService(pcInfo);
                            int deductTime;
                            DayUseTime useInfo;
                            g_DayDeduct.GetDayDeductTime(pcInfo, calcTime, pauseList,
                                out deductTime, out useInfo);

                            // The total is the sum of the seven per-day minute counts. For
                            // example, 30 minutes on Monday and 45 on Tuesday give 75.
                            deductGameMinute = useInfo.SunDay + useInfo.MonDay + useInfo.TuesDay +
                                useInfo.WednesDay + useInfo.ThursDay + useInfo.FriDay + useInfo.SaturDay;

                            // All seven weekday flags receive the same value, so day deduction is
                            // switched on or off as a whole.
                            g_PcUseInfo.UpdateDB_PcUseInfo(shopNo, pcNo, pcInfo.VisitKey, pcInfo.MemNo,
                                "DayDeductSunCalcFlag", d.CalcFlag.ToString());
                            g_PcUseInfo.UpdateDB_PcUseInfo(shopNo, pcNo, pcInfo.VisitKey, pcInfo.MemNo,
                                "DayDeductMonCalcFlag", d.CalcFlag.ToString());
                            g_PcUseInfo.UpdateDB_PcUseInfo(shopNo, pcNo, pcInfo.VisitKey, pcInfo.MemNo,
                                "DayDeductTueCalcFlag", d.CalcFlag.ToString());
                            g_PcUseInfo.UpdateDB_PcUseInfo(shopNo, pcNo, pcInfo.VisitKey, pcInfo.MemNo,
                                "DayDeductWedCalcFlag", d.CalcFlag.ToString());
                            g_PcUseInfo.UpdateDB_PcUseInfo(shopNo, pcNo, pcInfo.VisitKey, pcInfo.MemNo,
                                "DayDeductThuCalcFlag", d.CalcFlag.ToString());
                            g_PcUseInfo.UpdateDB_PcUseInfo(shopNo, pcNo, pcInfo.VisitKey, pcInfo.MemNo,
                                "DayDeductFriCalcFlag", d.CalcFlag.ToString());
                            g_PcUseInfo.UpdateDB_PcUseInfo(shopNo, pcNo, pcInfo.VisitKey, pcInfo.MemNo,
                                "DayDeductSatCalcFlag", d.CalcFlag.ToString());

                            // The category and suffix follow the same CalcFlag rule as the other
                            // two item types.
                            sysLogType = (int)(d.CalcFlag == 1 ? SystemLogCateEnum.DAY_MINUTEDEDUCT : SystemLogCateEnum.DAY_MINUTEDEDUCT_CANCEL);
                            sysLogComment = $"요일추가차감 [{HelperCommon.SimpleTime(deductGameMinute, false)}] 차감{(d.CalcFlag == 1 ? "" : "해제")}";

                            ResultSystemLog log = g_Log.SetSystemLog(shopNo, pcNo, (SystemLogCateEnum)sysLogType, sysLogComment,
                                    pcInfo.MemNo, pcInfo.MemName, pcInfo.GradeNo, regAdmin, posNo, null, pcInfo.VisitKey, pcInfo.TicketKey, null, null);
                            systemLog.Add(log);
                        }
                    }
                }
                #endregion

                #region > 현재차감정보
                // The record is reloaded after the writes, so the flags just set are reflected.
                // From here on, totals come from this record rather than from the client snapshot.
                PcInfoDetail pcUseInfo = g_PcUseInfo.GetPcUseInfo(shopNo, pcNo);
                List<PaidGameUseInfo> paidGameList = g_PcUseInfo.GetPaidGameUseList(shopNo, pcNo);

                DateTime remainEndTime;
                DayUseTime remainDayUseTime;
                g_PcUseInfo.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameList, DateTime.Now, out remainEndTime, out remainDayUseTime);

                // 일반차감
                DynamicParameters paramPcDeduct = new DynamicParameters();
                paramPcDeduct.Add("ShopNo", shopNo);
                paramPcDeduct.Add("PcNo", pcNo);
                paramPcDeduct.Add("VisitKey", pcUseInfo.VisitKey);

                // Only extra-seat rows whose CalcFlag is 1 add to this sum.
                int deductPcTotalTime = 0;

                queryString = query.GetQuery(PcUseInfoSql.SelectPcDeductInfoList);
                if (queryString != null)
                {
                    var data = conn.Query<dynamic>(queryString, paramPcDeduct);
                    foreach (var item in data)
                    {
                        DateTime startTime = DateTime.Parse(HelperCommon.NullVal(item.StartTime, ""));

                        DateTime endTime = startTime;
                        // The end time is chosen as above: the stored end for closed rows, or
                        // calcTime for running ones.
                        if (HelperCommon.NullVal(item.UseFlag, 0) == 0)
                            endTime = DateTime.Parse(HelperCommon.NullVal(item.EndTime, ""));
                        else
                            endTime = calcTime;

                        // Rows with a CalcFlag other than 1 are still listed with their minutes,
                        // but they carry a DeductTime of 0 and add nothing to the total.
                        int deductMinute = HelperCommon.DateDiff("N", startTime, endTime);

                        int SeatMoney = HelperCommon.NullVal(item.SeatMoney, 0);
                        int DeductInfo = HelperCommon.NullVal(item.DeductInfo, 0);
                        int RecalcType = HelperCommon.NullVal(item.DeductUnit, 0);
                        int TicketMoney = HelperCommon.NullVal(item.TicketMoney, 0);
                        int TicketTime = HelperCommon.NullVal(item.TicketTime, 0);
                        int CalcFlag = HelperCommon.NullVal(item.CalcFlag, 0);
                        int deductMoney = 0;
                        if (CalcFlag == 1)
                        {
                            // The minutes times SeatMoney are divided by 60 in integer arithmetic
                            // and then rounded up to the row's DeductUnit. The rounded money is
                            // converted by GetMoneyToTime using the ticket's money and time. For
                            // example, 90 minutes at a SeatMoney of 1000 gives 1500 before
                            // rounding.
                            int roundMinute = HelperCommon.RoundMoney_Unit(deductMinute * SeatMoney / 60, RecalcType, RECALC_TYPE.TYPE_UPPER);
                            deductMoney = HelperCommon.GetMoneyToTime(DeductInfo, roundMinute, TicketMoney, TicketTime);
                        }

                        // Each row becomes its own entry with MergeCount 1. DeductType 2 matches
                        // the request type, so the client can send the entry back to toggle it.
                        deductList.Add(new ResultCounterDeduct()
                        {
                            IsEnabled = 1,
                            CalcFlag = CalcFlag,
                            UseTicket = pcUseInfo.TicketName,
                            DeductType = 2,
                            DeductTypeName = "좌석추가차감",
                            StartTime = startTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            UseTime = deductMinute,
                            DeductTime = deductMoney,
                            PcNo = HelperCommon.NullVal(item.AddPcNo, 0),
                            MergeCount = 1
                        });

                        deductPcTotalTime += deductMoney;
                    }
                }

                // 요일별차감
                int deductDayTotalTime = 0;
                // The day-deduction total comes from the reloaded record and appears as a single
                // entry.
                if (pcUseInfo.DayDeductUseFlag == 1)
                {
                    DayDeductService g_DayDeduct = new DayDeductService(pcUseInfo);
                    int deductTime;
                    DayUseTime useInfo;
                    deductDayTotalTime = g_DayDeduct.GetDayDeductTime(pcUseInfo, calcTime, pauseList,
                        out deductTime, out useInfo);

                    // The entry shows the Sunday flag as its CalcFlag. This works because the
                    // update path always writes all seven weekday flags together.
                    deductList.Add(new ResultCounterDeduct()
                    {
                        IsEnabled = 1,
                        CalcFlag = pcUseInfo.DayDeductSunCalcFlag,
                        UseTicket = pcUseInfo.TicketName,
                        DeductType = 3,
                        DeductTypeName = "요일추가차감",
                        StartTime = pcUseInfo.StartTime,
                        EndTime = calcTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        UseTime = useInfo.SunDay + useInfo.MonDay + useInfo.TuesDay +
                            useInfo.WednesDay + useInfo.ThursDay + useInfo.FriDay + useInfo.SaturDay,
                        DeductTime = deductDayTotalTime,
                        PcNo = pcNo,
                        MergeCount = 1
                    });
                }

                // 유료게임
                int deductPaidGameTotalTime = g_PaidGame.GetPaidGameDeductTime(shopNo, pcNo, pcUseInfo, paidGameList, calcTime);

                // Every paid-game entry carries the whole paid-game total as its DeductTime, with
                // MergeCount set to the number of games. For example, three games totalling 600
                // give three entries of 600 each, yet the total is added only once below.
                foreach (PaidGameUseInfo u in paidGameList)
                {
                    DateTime startTime = DateTime.Parse(HelperCommon.NullVal(u.StartTime, ""));

                    DateTime endTime = startTime;
                    if (HelperCommon.NullVal(u.UseFlag, 0) == 0)
                        endTime = DateTime.Parse(HelperCommon.NullVal(u.EndTime, ""));
                    else
                        endTime = calcTime;

                    // The Uid is returned so the client can target this exact game in a later
                    // DeductType 1 request.
                    deductList.Add(new ResultCounterDeduct()
                    {
                        IsEnabled = 1,
                        CalcFlag = HelperCommon.NullVal(u.CalcFlag, 0),
                        UseTicket = pcUseInfo.TicketName,
                        DeductType = 1,
                        DeductTypeName = "유료게임",
                        GameGroupName = GetPaidGameGroupName(shopNo, HelperCommon.NullVal(u.GroupNo, 0)),
                        GameName = HelperCommon.NullVal(u.ProgramName, ""),
                        StartTime = startTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        UseTime = HelperCommon.DateDiff("N", startTime, endTime),
                        DeductTime = deductPaidGameTotalTime,
                        PcNo = pcNo,
                        Uid = HelperCommon.NullVal(u.Uid, ""),
                        MergeCount = paidGameList.Count
                    });
                }

                // The current extra-seat, day and paid-game totals are added to the previous day,
                // seat and paid-game deductions and the goods deduction stored on the reloaded
                // record.
                totalDeductTime += deductPcTotalTime;
                totalDeductTime += deductDayTotalTime;
                totalDeductTime += deductPaidGameTotalTime;
                totalDeductTime += pcUseInfo.PrevDayDeductTime;
                totalDeductTime += pcUseInfo.PrevSeatDeductTime;
                totalDeductTime += pcUseInfo.PrevPaidGameDeductTime;
                totalDeductTime += pcUseInfo.GoodsDeductTime;

                responseData.ResCode = 0;
                responseData.ResMsg = "성공";
                responseData.MemName = pcUseInfo.MemName;
                responseData.CalcTime = calcTime.ToString("yyyy-MM-dd HH:mm:ss");
                responseData.TotalDeductTime = totalDeductTime;
                responseData.DeductList = deductList;

                // On success, the response is returned together with the reloaded usage record,
                // the paid-game list and the logs built during the update loop.
                result.AddProperty("ResponseData", responseData);
                result.AddProperty("PcUseInfo", pcUseInfo);
                result.AddProperty("PaidGameUseList", paidGameList);
                result.AddProperty("SystemLog", systemLog);
                #endregion
            }
            catch
            {
                // Any exception in the update or rebuild replaces the response with 800. The
                // partial deduction list and the collected logs are not returned in that case.
                responseData.ResCode = 800;
                responseData.ResMsg = "실패";
                result.AddProperty("ResponseData", responseData);
                return result;
            }

            return result;
        }
        #endregion
    }
}
