/*
 * Builds the list of extra-deduction entries shown at the counter for one PC seat's current
 * session, given the shop, the seat and the request from the counter. The request is checked
 * first: the seat number, the session's member number and the calculation time are validated, the
 * seat's state is read through CommonService, and the requesting member and grade are matched
 * against the session. Rows from the deduction-total query are then split into categories by their
 * flag columns. Each category is turned into ResultCounterDeduct entries, and day-based and
 * paid-game totals come from DayDeductService and PaidGameService. Every outcome, success or
 * error, is returned as a ResultParameter under the "ResponseData" property.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        /// <summary>
        /// Returns early with an error code in ResponseData on any failed check. Failures thrown
        /// inside the main try block end as SYSTEM_EXCPTION_ERROR and no partial list is returned.
        /// </summary>
        public ResultParameter CounterDeductList_Old(int shopNo, ReceiveCounterDeductList receiveData)
        {
            // Session snapshot sent by the counter. Its MemNo, GradeNo, VisitKey, TicketName and
            // day-deduct fields drive both the checks and the deduction entries.
            PcInfoDetail pcUseInfo;
            var result = new ResultParameter();
            var resultInfo = new ResultCounterDeductList();
            var commonService = new CommonService();

            var adminName = receiveData.AdminName.Trim();

            var counterNo = receiveData.CounterNo;
            var counterIp = receiveData.CounterIP.Trim();
            var pcNo = receiveData.PcNo;
            var memNo = receiveData.MemNo;
            var gradeNo = receiveData.GradeNo;

            // Starts as the current time but is overwritten by the parsed CalcTime before any
            // calculation uses it. It then stands in as the end time of every row still in use.
            var reCalcTime = DateTime.Now;
            pcUseInfo = receiveData.PcUseInfo;
            var paidGameInfoList = receiveData.PaidGameUseList;

            var deductInfoList = new List<ResultCounterDeduct>();

            // Seat numbers must be positive. Zero or a negative value is rejected with the same
            // error code and message as the other input checks.
            if (pcNo <= 0)
            {
                resultInfo.ResCode = (int)ErrorCode.Counter.CONTER_NOT_FOUND;
                resultInfo.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", resultInfo);

                return result;
            }

            // A session whose member number is 0 has no member to match against, so it is rejected
            // before any database access.
            if(pcUseInfo.MemNo == 0)
            {
                resultInfo.ResCode = (int)ErrorCode.Counter.CONTER_NOT_FOUND;
                resultInfo.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", resultInfo);

                return result;
            }

            // An empty or all-whitespace CalcTime is rejected here so the parse below only sees
            // non-empty text.
            if(receiveData.CalcTime.Trim() == "")
            {
                resultInfo.ResCode = (int)ErrorCode.Counter.CONTER_NOT_FOUND;
                resultInfo.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", resultInfo);

                return result;
            }
            try
            {
                // A string argument does not use the date format specifier, so the received text
                // is parsed as it stands. Any text that DateTime.Parse cannot read falls into the
                // catch and returns the input error.
                reCalcTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", receiveData.CalcTime));
            }
            catch
            {
                resultInfo.ResCode = (int)ErrorCode.Counter.CONTER_NOT_FOUND;
                resultInfo.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", resultInfo);

                return result;
            }

            // The live seat state is read from the shop and seat rather than taken from the
            // request.
            var pcState = commonService.GetPcInfoState(shopNo, pcNo);

            // A seat that is not in use or is flagged as in trouble counts as ended. The following
            // branch separately rejects a seat already waiting for calculation, with the same code
            // but a different message.
            if (pcState.UseState == PcUseState.PCUSE_NONE || pcState.Trouble == true)
            {
                resultInfo.ResCode = (int)ErrorCode.Api.IC_END_STATUS_ERROR;
                resultInfo.ResMsg = "사용이 종료된 좌석입니다.";
                result.AddProperty("ResponseData", resultInfo);

                return result;
            }
            else if(pcState.UseState == PcUseState.PCCALCWAIT)
            {
                resultInfo.ResCode = (int)ErrorCode.Api.IC_END_STATUS_ERROR;
                resultInfo.ResMsg = "계산대기 회원입니다.";
                result.AddProperty("ResponseData", resultInfo);

                return result;
            }

            try
            {
                var resultCheck = false;
                // Grade 1 needs both member number and grade to match the session exactly. Any
                // other requested grade only needs the member number to match and the session's
                // stored grade to be above 1. For example, a request with grade 3 passes against a
                // session with grade 2.
                if(gradeNo == 1)
                {
                    if(memNo == pcUseInfo.MemNo && gradeNo == pcUseInfo.GradeNo)
                    {
                        resultCheck = true;
                    }
                }
                else
                {
                    if(memNo == pcUseInfo.MemNo && pcUseInfo.GradeNo > 1)
                    {
                        resultCheck = true;
                    }
                }

                if(!resultCheck)
                {
                    resultInfo.ResCode = (int)ErrorCode.Counter.DEDUCT_INVALID_USERINFO;
                    resultInfo.ResMsg = "사용자 정보가 맞지 않습니다.";
                    result.AddProperty("ResponseData", resultInfo);

                    return result;
                }

                var dbCon = new DbConnection();
                var queryManager = new QueryManager();

                // VisitKey narrows the query to the current visit on this seat, together with shop
                // and PC number.
                var dynamicParam = new DynamicParameters();
                dynamicParam.Add("ShopNo", shopNo);
                dynamicParam.Add("PcNo", pcNo);
                dynamicParam.Add("VisitKey", pcUseInfo.VisitKey);

                var query = queryManager.GetQuery(PcUseInfoSql.SelectDeductTotalList_Old);

                // When no query text is found, this block is skipped and the response still
                // reports success with an empty deduction list.
                if (query != null)
                {
                    var pauseService = new PauseInfoService();
                    var paidService = new PaidGameService();
                    var pcDeductService = new PcDeductService();

                    // Rows are dynamic, so each column is read through NullVal with a default of 0
                    // or "" before it is compared or converted.
                    var queryResult = dbCon.Query<dynamic>(query, dynamicParam);

                    // Priced rows not yet deducted: grade 0, CalcFlag 1, night-service flag 0, not
                    // authorized and DeductFlag 0. They are added last, with their stored use and
                    // deduct times.
                    var paidGameCalcList = queryResult.Where(x => Convert.ToInt32(HelperCommon.NullVal(x.GradeNo, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.CalcFlag, 0)) == 1
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.IsAuthorize, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.DeductFlag, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.NightServiceFlag, 0)) == 0).ToList();

                    // Non-priced or night-service rows that are not yet deducted and have no
                    // day-deduct flag. Their use and deduct times are recalculated in place
                    // further down before being added. The filters combine with the
                    // non-short-circuit & and |, so every condition is evaluated for each row.
                    var pcDeductCalcList = queryResult.Where(x => Convert.ToInt32(HelperCommon.NullVal(x.GradeNo, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.DeductFlag, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.DayDeductUseFlag, 0)) <= 0
                                                                & (Convert.ToInt32(HelperCommon.NullVal(x.CalcFlag, 0)) != 1
                                                                   | Convert.ToInt32(HelperCommon.NullVal(x.NightServiceFlag, 0)) != 0)
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.IsAuthorize, 0)) == 0).ToList();

                    // Rows not yet deducted that carry a positive day-deduct flag. No CalcFlag or
                    // night-service condition applies to them.
                    var dayDeductCalcList = queryResult.Where(x => Convert.ToInt32(HelperCommon.NullVal(x.GradeNo, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.DeductFlag, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.DayDeductUseFlag, 0)) > 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.IsAuthorize, 0)) == 0).ToList();

                    // Same as the priced rows above but already deducted (DeductFlag 1). These are
                    // added with DeductType PAIDGAME and, unlike the other categories, no
                    // UseTicket.
                    var tempPaidGameInfoList = queryResult.Where(x => Convert.ToInt32(HelperCommon.NullVal(x.GradeNo, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.NightServiceFlag, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.CalcFlag, 0)) == 1
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.IsAuthorize, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.DeductFlag, 0)) == 1).ToList();

                    var pauseInfoList = new List<PauseInfo>();
                    // The seat's pause periods are loaded once here and are used only by the
                    // day-deduct calculation below.
                    pauseService.GetPauseTime(shopNo, pcNo, out pauseInfoList);

                    // Already-deducted rows (DeductFlag 1) from the non-priced or night-service
                    // side. Each becomes a PC-deduct entry whose time is computed here from the
                    // row's start and end.
                    foreach (var item in queryResult.Where(x => Convert.ToInt32(HelperCommon.NullVal(x.GradeNo, 0)) == 0
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.DeductFlag, 0)) == 1
                                                                & (Convert.ToInt32(HelperCommon.NullVal(x.CalcFlag, 0)) != 1
                                                                   | Convert.ToInt32(HelperCommon.NullVal(x.NightServiceFlag, 0)) != 0)
                                                                & Convert.ToInt32(HelperCommon.NullVal(x.IsAuthorize, 0)) == 0).ToList())
                    {
                        DateTime deductStartTime = DateTime.Parse(HelperCommon.NullVal(item.StartTime, ""));
                        // UseFlag 0 means the row has a recorded end time. Any other value means
                        // the row is still running, so the calculation time is used as its end.
                        DateTime deductEndTime = (DateTime)((HelperCommon.NullVal(item.UseFlag, 0) == 0) ? DateTime.Parse(HelperCommon.NullVal(item.EndTime, "")) : reCalcTime);
                        int deductCalcFlag = HelperCommon.NullVal(item.CalcFlag, 0);
                        int deductPaidMoney = HelperCommon.NullVal(item.PaidMoney, 0);
                        int deductInfo = HelperCommon.NullVal(item.DeductInfo, 0);
                        int deductUnitTime = HelperCommon.NullVal(item.DeductUnit, 0);
                        int deductTicketMoney = HelperCommon.NullVal(item.TicketMoney, 0);
                        int deductTicketTime = HelperCommon.NullVal(item.TicketTime, 0);
                        // Use time is the DateDiff of start and end with the "N" interval. Deduct
                        // time stays 0 unless the row is priced.
                        int deductUseTime = HelperCommon.DateDiff("N", deductStartTime, deductEndTime);
                        int deductTime = 0;

                        if (deductCalcFlag == 1)
                        {
                            // The price is applied per 60 units of use time with integer division,
                            // then rounded with the upper mode to the row's unit. For example, a
                            // use time of 90 at PaidMoney 1200 gives 90*1200/60 = 1800 before
                            // rounding. GetMoneyToTime then turns the rounded money into a time,
                            // using the ticket's money and time.
                            int deductRoundMoney = HelperCommon.RoundMoney_Unit(deductUseTime * deductPaidMoney / 60, deductUnitTime, RECALC_TYPE.TYPE_UPPER);
                            deductTime = HelperCommon.GetMoneyToTime(deductInfo, deductRoundMoney, deductTicketMoney, deductTicketTime);
                        }

                        deductInfoList.Add(new ResultCounterDeduct
                        {
                            IsEnabled = 1,
                            CalcFlag = deductCalcFlag,
                            UseTicket = pcUseInfo.TicketName,
                            DeductType = (int)DEDUCT_TYPE.TYPE_PC_DEDUCT,
                            DeductTypeName = "좌석추가차감",
                            StartTime = deductStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            EndTime = deductEndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            UseTime = deductUseTime,
                            DeductTime = deductTime,
                            PcNo = HelperCommon.NullVal(item.PcNo, 0),
                            MergeCount = 1
                        });
                    }

                    // 일일 추가차감
                    var dayDeductTime = 0;
                    // Only when the session uses day-based deduction is a single summary entry
                    // added. It spans from the session start to the calculation time.
                    if (pcUseInfo.DayDeductUseFlag == 1)
                    {
                        var dayDeductService = new DayDeductService(pcUseInfo);
                        var dayUseNum = 0;
                        var dayUseTime = new DayUseTime();

                        dayDeductTime = dayDeductService.GetDayDeductTime(pcUseInfo, reCalcTime, pauseInfoList, out dayUseNum, out dayUseTime);
                        // The entry's use time is the sum of the seven per-weekday totals returned
                        // by GetDayDeductTime. Its CalcFlag comes from the session's Sunday calc
                        // flag.
                        deductInfoList.Add(new ResultCounterDeduct
                        {
                            IsEnabled = 1,
                            CalcFlag = pcUseInfo.DayDeductSunCalcFlag,
                            UseTicket = pcUseInfo.TicketName,
                            DeductType = (int)DEDUCT_TYPE.TYPE_DAY_DEDUCT,
                            DeductTypeName = "요일추가차감",
                            StartTime = pcUseInfo.StartTime,
                            EndTime = reCalcTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            UseTime = dayUseTime.SunDay + dayUseTime.MonDay + dayUseTime.TuesDay + dayUseTime.WednesDay + dayUseTime.ThursDay + dayUseTime.FriDay + dayUseTime.SaturDay,
                            DeductTime = dayDeductTime,
                            PcNo = pcNo,
                            MergeCount = 1
                        });
                    }

                    // A single deduct time is computed for the whole list of paid games sent by
                    // the counter. That same value is placed on every entry built from that list.
                    var paidGameDeductTime = paidService.GetPaidGameDeductTime(shopNo, pcNo, pcUseInfo, paidGameInfoList, reCalcTime);
                    // The list comes from the request, not the query. Each game gets its own
                    // start, end and use time, while MergeCount holds the list's total size.
                    foreach (var item in paidGameInfoList)
                    {
                        var paidStartTime = DateTime.Parse(HelperCommon.NullVal(item.StartTime, ""));
                        var paidEndTime = (DateTime)((HelperCommon.NullVal(item.UseFlag, 0) == 0) ? DateTime.Parse(HelperCommon.NullVal(item.EndTime, "")) : reCalcTime);

                        deductInfoList.Add(new ResultCounterDeduct
                        {
                            IsEnabled = 1,
                            CalcFlag = HelperCommon.NullVal(item.CalcFlag, 0),
                            UseTicket = pcUseInfo.TicketName,
                            DeductType = (int)DEDUCT_TYPE.TYPE_PAIDGAME,
                            DeductTypeName = "유료게임",
                            StartTime = paidStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            EndTime = paidEndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            UseTime = HelperCommon.DateDiff("N", paidStartTime, paidEndTime),
                            DeductTime = paidGameDeductTime,
                            PcNo = pcNo,
                            Uid = HelperCommon.NullVal(item.Uid, ""),
                            MergeCount = paidGameInfoList.Count
                        });

                    }

                    // Rows in this list are updated in place with UseTime and, for priced rows,
                    // DeductTime. The later AddRange reads these new values, so this loop must run
                    // before that projection. Non-priced rows keep the DeductTime returned by the
                    // query.
                    foreach (var item in pcDeductCalcList)
                    {
                        DateTime pcDeductStartTime = DateTime.Parse(HelperCommon.NullVal(item.StartTime, ""));
                        DateTime pcDeductEndTime = (DateTime)((HelperCommon.NullVal(item.UseFlag, 0) == 0) ? DateTime.Parse(HelperCommon.NullVal(item.EndTime, "")) : reCalcTime);
                        int pcDeductCalcFlag = HelperCommon.NullVal(item.CalcFlag, 0);
                        int pcDeductPaidMoney = HelperCommon.NullVal(item.PaidMoney, 0);
                        int pcDeductInfo = HelperCommon.NullVal(item.DeductInfo, 0);
                        int pcDeductUnitTime = HelperCommon.NullVal(item.DeductUnit, 0);
                        int pcDeductMoney = HelperCommon.NullVal(item.TicketMoney, 0);
                        int pcDeductTime = HelperCommon.NullVal(item.TicketTime, 0);
                        int pcDeductUseTime = HelperCommon.DateDiff("N", pcDeductStartTime, pcDeductEndTime);

                        if (pcDeductCalcFlag == 1)
                        {
                            // Uses the same formula as the already-deducted loop: price per 60
                            // units of use time, rounded up to the unit, then converted back to
                            // time.
                            int pcDeductRoundMoney = HelperCommon.RoundMoney_Unit(pcDeductUseTime * pcDeductPaidMoney / 60, pcDeductUnitTime, RECALC_TYPE.TYPE_UPPER);
                            item.DeductTime = HelperCommon.GetMoneyToTime(pcDeductInfo, pcDeductRoundMoney, pcDeductMoney, pcDeductTime);
                        }

                        item.UseTime = pcDeductUseTime;
                    }

                    // The order of additions fixes the order of the returned list. It runs from
                    // already-deducted PC rows, the day summary and request paid games, to
                    // deducted paid games, pending PC rows, day-deduct rows and pending paid
                    // games. Start and end stay as the raw stored strings rather than reformatted
                    // dates.
                    deductInfoList.AddRange(tempPaidGameInfoList.Select(item => new ResultCounterDeduct
                    {
                        IsEnabled = 1,
                        CalcFlag = HelperCommon.NullVal(item.CalcFlag, 0),
                        DeductType = (int)DEDUCT_TYPE.TYPE_PAIDGAME,
                        DeductTypeName = "유료게임",
                        StartTime = HelperCommon.NullVal(item.StartTime, ""),
                        EndTime = HelperCommon.NullVal(item.EndTime, ""),
                        UseTime = HelperCommon.NullVal(item.UseTime, 0),
                        DeductTime = HelperCommon.NullVal(item.DeductTime, 0),
                        PcNo = HelperCommon.NullVal(item.PcNo, 0),
                        Uid = HelperCommon.NullVal(item.Uid, ""),
                        MergeCount = 1
                    }));

                    deductInfoList.AddRange(pcDeductCalcList.Select(item => new ResultCounterDeduct
                    {
                        IsEnabled = 1,
                        CalcFlag = HelperCommon.NullVal(item.CalcFlag, 0),
                        UseTicket = pcUseInfo.TicketName,
                        DeductType = (int)DEDUCT_TYPE.TYPE_PC_DEDUCT,
                        DeductTypeName = "좌석추가차감",
                        StartTime = HelperCommon.NullVal(item.StartTime, ""),
                        EndTime = HelperCommon.NullVal(item.EndTime, ""),
                        UseTime = HelperCommon.NullVal(item.UseTime, 0),
                        DeductTime = HelperCommon.NullVal(item.DeductTime, 0),
                        PcNo = HelperCommon.NullVal(item.PcNo, 0),
                        MergeCount = 1
                    }));

                    // Day-deduct rows are passed through with their stored use and deduct times.
                    // No recalculation is done for them here.
                    deductInfoList.AddRange(dayDeductCalcList.Select(item => new ResultCounterDeduct
                    {
                        IsEnabled = 1,
                        CalcFlag = HelperCommon.NullVal(item.CalcFlag, 0),
                        UseTicket = pcUseInfo.TicketName,
                        DeductType = (int)DEDUCT_TYPE.TYPE_DAY_DEDUCT,
                        DeductTypeName = "요일추가차감",
                        StartTime = HelperCommon.NullVal(item.StartTime, ""),
                        EndTime = HelperCommon.NullVal(item.EndTime, ""),
                        UseTime = HelperCommon.NullVal(item.UseTime, 0),
                        DeductTime = HelperCommon.NullVal(item.DeductTime, 0),
                        PcNo = HelperCommon.NullVal(item.PcNo, 0),
                        MergeCount = 1
                    }));

                    deductInfoList.AddRange(paidGameCalcList.Select(item => new ResultCounterDeduct
                    {
                        IsEnabled = 1,
                        CalcFlag = HelperCommon.NullVal(item.CalcFlag, 0),
                        UseTicket = pcUseInfo.TicketName,
                        DeductType = (int)DEDUCT_TYPE.TYPE_PAIDGAME,
                        DeductTypeName = "유료게임",
                        StartTime = HelperCommon.NullVal(item.StartTime, ""),
                        EndTime = HelperCommon.NullVal(item.EndTime, ""),
                        UseTime = HelperCommon.NullVal(item.UseTime, 0),
                        DeductTime = HelperCommon.NullVal(item.DeductTime, 0),
                        PcNo = HelperCommon.NullVal(item.PcNo, 0),
                        Uid = HelperCommon.NullVal(item.Uid, ""),
                        MergeCount = 1
                    }));
                }

                // Success is reported even when every category was empty.
                resultInfo.ResCode = (int)ErrorCode.Counter.NO_ERROR;
                resultInfo.ResMsg = "성공";
                resultInfo.DeductList = deductInfoList;

                result.AddProperty("ResponseData", resultInfo);
            }
            catch
            {
                // Any exception after the state checks, such as a database failure, an unparsable
                // row date or a missing paid-game list, lands here. It returns only an error code
                // and message, without a deduction list.
                resultInfo.ResCode = (int)ErrorCode.System.SYSTEM_EXCPTION_ERROR;
                resultInfo.ResMsg = "실패";
                result.AddProperty("ResponseData", resultInfo);
            }

            // Reached by both the success path and the caught-failure path. In each case
            // ResponseData has already been set.
            return result;
        }
    }
}
