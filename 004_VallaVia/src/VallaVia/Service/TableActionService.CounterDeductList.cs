/*
 * Builds the counter's list of time deductions for one seat session and sums them into a total
 * deduction time. The request is first checked (PC number, member number in the use info, parsable
 * calc time), then the seat state from CommonService and the member/grade match. After that it
 * gathers seat extra-deduction rows from a database query, one weekday-deduction row when enabled,
 * and one row per paid game. Each outcome shown here is returned as a ResultCounterDeductList
 * under "ResponseData", with ResCode 797, 1, 39, 800 or 0 marking the case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using VallaVia;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        // [정액서버용]계산대 차감 목록 가져오기
        public ResultParameter CounterDeductList(int shopNo, ReceiveCounterDeductList receiveData) {
            ResultParameter result = new ResultParameter();
            ResultCounterDeductList resultData = new ResultCounterDeductList();
            CommonService cs = new CommonService();

            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIp = receiveData.CounterIP.Trim();
            int pcNo = receiveData.PcNo;
            int memNo = receiveData.MemNo;
            int gradeNo = receiveData.GradeNo;

            DateTime receiveCalcTime = DateTime.Now;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> receivePaidGameList = receiveData.PaidGameUseList;

            // Running total built only on the success path from seat, weekday, paid game and
            // carried-over deductions.
            int TotalDeductTime = 0;
            // Identity fields are set before validation so even error responses echo the member,
            // grade and PC.
            resultData.MemNo = memNo;
            resultData.GradeNo = gradeNo;
            resultData.PcNo = pcNo;

            List<ResultCounterDeduct> resultDeductList = new List<ResultCounterDeduct>();

            // A non-positive PC number is rejected with code 797, the same code used for every
            // malformed-input case below.
            if (pcNo <= 0) {
                resultData.ResCode = 797;
                resultData.ResMsg = "잘못된 데이터 입니다.";

                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // A use info without a member number means there is no active session to deduct from.
            if(pcUseInfo.MemNo == 0) {
                resultData.ResCode = 797;
                resultData.ResMsg = "잘못된 데이터 입니다.";

                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // Blank calc time is rejected before parsing so it never reaches DateTime.Parse.
            if (receiveData.CalcTime.Trim() == "") {
                resultData.ResCode = 797;
                resultData.ResMsg = "잘못된 데이터 입니다.";

                result.AddProperty("ResponseData", resultData);
                return result;
            }
            try {
                // CalcTime is a string, so the format specifier has no effect and the text is
                // parsed as given by DateTime.Parse.
                receiveCalcTime = DateTime.Parse(String.Format("{0:yyyy-MM-dd HH:mm:ss}", receiveData.CalcTime));
            }
            catch {
                // Any unparsable calc time is reported as bad data rather than letting the
                // exception escape.
                resultData.ResCode = 797;
                resultData.ResMsg = "잘못된 데이터 입니다.";

                result.AddProperty("ResponseData", resultData);
                return result;
            }

            PcInfoState pcInfoState = cs.GetPcInfoState(shopNo, pcNo);

            // An unused seat (UseState 0) or a seat flagged with trouble ends the request with
            // code 1.
            if (pcInfoState.UseState == 0 || pcInfoState.Trouble == true) {
                resultData.ResCode = 1;
                resultData.ResMsg = "사용이 종료된 좌석입니다.";

                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // 계산대기
            if (pcInfoState.UseState == PcUseState.PCCALCWAIT) {
                // Calc-waiting seats also return code 1, so only the message tells this case apart
                // from an ended seat.
                resultData.ResCode = 1;
                resultData.ResMsg = "계산대기 회원입니다.";

                result.AddProperty("ResponseData", resultData);
                return result;
            }

            try {
                // 일반회원 - 회원정보가 틀리면 실패
                bool canUse = false;
                // Grade 1 needs both member number and grade to match the stored use info; any
                // other requested grade only needs the member number to match and the stored grade
                // to be above 1, e.g. request grade 3 against stored grade 2 passes.
                if (gradeNo == 1) {
                    if (memNo == pcUseInfo.MemNo && gradeNo == pcUseInfo.GradeNo) {
                        canUse = true;
                    }
                }
                else {
                    // 비회원( 상품권, 이용권, 정액 ) 
                    if (memNo == pcUseInfo.MemNo && pcUseInfo.GradeNo > 1) {
                        canUse = true;
                    }
                }

                if (!canUse) {
                    // Code 39 is returned when the requesting member does not own the current
                    // session.
                    resultData.ResCode = 39;
                    resultData.ResMsg = "사용자 정보가 맞지 않습니다.";

                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                PauseInfoService pauseService = new PauseInfoService();
                PaidGameService paidGameService = new PaidGameService();

                // Pause periods are loaded here and consumed only by the weekday deduction
                // calculation.
                List<PauseInfo> pauseInfoList;
                // 일시정지 정보 가져오기
                pauseService.GetPauseTime(shopNo, pcNo, out pauseInfoList);

                DbConnection db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                // 잔여시간 차감목록 만들기
                string selectQuery;
                // 구매시간 차감목록 가져오기
                DynamicParameters pcUseInfoParam = new DynamicParameters();
                // Seat deduction rows are keyed by shop, PC and the session's visit key.
                pcUseInfoParam.Add("ShopNo", shopNo);
                pcUseInfoParam.Add("PcNo", pcNo);
                pcUseInfoParam.Add("VisitKey", pcUseInfo.VisitKey);

                int seatTotalDeductTime = 0;
                selectQuery = queryManager.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.SelectPcDeductInfoList, null, null);
                // If no query text is found, no seat rows are added and seatTotalDeductTime stays
                // 0.
                if (selectQuery != null) {
                    foreach (dynamic pcDeductTime in db.Query<dynamic>(selectQuery, pcUseInfoParam)) {
                        DateTime tmpStartTime = DateTime.Parse(HelperCommon.NullVal(pcDeductTime.StartTime, ""));
                        // UseFlag 0 marks a closed segment with a stored end time; any other value
                        // treats the segment as still running up to the calc time.
                        DateTime tmpEndTime = HelperCommon.NullVal(pcDeductTime.UseFlag, 0) == 0 ? DateTime.Parse(HelperCommon.NullVal(pcDeductTime.EndTime, "")) : receiveCalcTime;

                        // Elapsed whole minutes between start and end, used both for display and
                        // for the charge.
                        int totalUseTimeMinute = HelperCommon.DateDiff("N", tmpStartTime, tmpEndTime);
                        int deductTimePerHour = HelperCommon.NullVal(pcDeductTime.SeatMoney, 0);
                        int deductInfo = HelperCommon.NullVal(pcDeductTime.DeductInfo, 0);
                        int deductUnit = HelperCommon.NullVal(pcDeductTime.DeductUnit, 0);

                        int ticketMoney = HelperCommon.NullVal(pcDeductTime.TicketMoney, 0);
                        int ticketTime = HelperCommon.NullVal(pcDeductTime.TicketTime, 0);
                        int ticketCalcFlag = HelperCommon.NullVal(pcDeductTime.CalcFlag, 0);
                        int deductTime = 0;

                        // Only rows with CalcFlag 1 are charged; others are still listed but with
                        // a deduction time of 0.
                        if (ticketCalcFlag == 1) {
                            // Integer division truncates before rounding: 90 minutes at SeatMoney
                            // 1200 gives 90*1200/60 = 1800, while 7 minutes at 1000 gives 116,
                            // which is then rounded with the upper type to the deduct unit.
                            int deducTimePerUnit = HelperCommon.RoundMoney_Unit(totalUseTimeMinute * deductTimePerHour / 60, deductUnit, RECALC_TYPE.TYPE_UPPER);
                            deductTime = HelperCommon.GetMoneyToTime(deductInfo, deducTimePerUnit, ticketMoney, ticketTime);
                        }
                        // PcNo comes from AddPcNo, so a seat row can name a PC other than the one
                        // in the request.
                        resultDeductList.Add(new ResultCounterDeduct {
                            IsEnabled = 1,
                            CalcFlag = ticketCalcFlag,
                            UseTicket = pcUseInfo.TicketName,
                            DeductType = 2,
                            DeductTypeName = "좌석추가차감",
                            StartTime = tmpStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            EndTime = tmpEndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            UseTime = totalUseTimeMinute,
                            DeductTime = deductTime,
                            PcNo = HelperCommon.NullVal(pcDeductTime.AddPcNo, 0),
                            MergeCount = 1,
                        });

                        seatTotalDeductTime += deductTime;
                    }
                }

                // 요일 차감시간 구하기 
                int totalDayDeductTime = 0;
                // The weekday deduction row exists only when DayDeductUseFlag is 1; otherwise
                // totalDayDeductTime stays 0.
                if (pcUseInfo.DayDeductUseFlag == 1) {
                    DayDeductService dayDeductService = new DayDeductService(pcUseInfo);

                    int dayType;
                    DayUseTime dayUseTime;
                    // Returns the total weekday deduction and, through dayUseTime, the minutes
                    // used on each weekday.
                    totalDayDeductTime = dayDeductService.GetDayDeductTime(pcUseInfo, receiveCalcTime, pauseInfoList, out dayType, out dayUseTime);

                    // UseTime is the sum of the seven per-weekday values, and the row spans from
                    // session start to calc time.
                    resultDeductList.Add(new ResultCounterDeduct {
                        IsEnabled = 1,
                        CalcFlag = pcUseInfo.DayDeductSunCalcFlag,
                        UseTicket = pcUseInfo.TicketName,
                        DeductType = 3,
                        DeductTypeName = "요일추가차감",
                        StartTime = pcUseInfo.StartTime,
                        EndTime = receiveCalcTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        UseTime = dayUseTime.SunDay + dayUseTime.MonDay + dayUseTime.TuesDay + dayUseTime.WednesDay + dayUseTime.ThursDay + dayUseTime.FriDay + dayUseTime.SaturDay,
                        DeductTime = totalDayDeductTime,
                        PcNo = pcNo,
                        MergeCount = 1,
                    });
                }

                // 유료게임 차감 구하기
                int paidGameDeductTimeSum = paidGameService.GetPaidGameDeductTime(shopNo, pcNo, pcUseInfo, receivePaidGameList, receiveCalcTime);
                // Every paid game row carries the combined paidGameDeductTimeSum, not its own
                // share, and MergeCount is the row count; e.g. three games totalling 45 give three
                // rows each showing 45 with MergeCount 3.
                foreach (PaidGameUseInfo paidGame in receivePaidGameList) {
                    DateTime tmpStartTime = DateTime.Parse(HelperCommon.NullVal(paidGame.StartTime, ""));
                    // Same open/closed rule as the seat rows: UseFlag 0 uses the stored end time,
                    // otherwise the calc time.
                    DateTime tmpEndTime = HelperCommon.NullVal(paidGame.UseFlag, 0) == 0 ? DateTime.Parse(HelperCommon.NullVal(paidGame.EndTime, "")) : receiveCalcTime;
                    resultDeductList.Add(new ResultCounterDeduct {
                        IsEnabled = 1,
                        CalcFlag = HelperCommon.NullVal(paidGame.CalcFlag, 0),
                        UseTicket = pcUseInfo.TicketName,
                        DeductType = 1,
                        DeductTypeName = "유료게임",
                        GameGroupName = GetPaidGameGroupName(shopNo, HelperCommon.NullVal(paidGame.GroupNo,0)),
                        GameName = HelperCommon.NullVal(paidGame.ProgramName, ""),
                        StartTime = tmpStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        EndTime = tmpEndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        UseTime = HelperCommon.DateDiff("N", tmpStartTime, tmpEndTime),
                        DeductTime = paidGameDeductTimeSum,
                        PcNo = pcNo,
                        Uid = HelperCommon.NullVal(paidGame.Uid, ""),
                        MergeCount = receivePaidGameList.Count,
                    });
                }


                // The paid game sum is added once here, not once per row.
                TotalDeductTime += seatTotalDeductTime;
                TotalDeductTime += totalDayDeductTime;
                TotalDeductTime += paidGameDeductTimeSum;
                // Deductions carried in the use info (previous weekday, seat and paid game, plus
                // goods) count toward the total but have no rows in the list.
                TotalDeductTime += pcUseInfo.PrevDayDeductTime + pcUseInfo.PrevSeatDeductTime + pcUseInfo.PrevPaidGameDeductTime + pcUseInfo.GoodsDeductTime;

                resultData.ResCode = 0;
                resultData.ResMsg = "성공";
                resultData.MemName = pcUseInfo.MemName;
                // The calc time is echoed back in the same yyyy-MM-dd HH:mm:ss form as the row
                // times.
                resultData.CalcTime = receiveCalcTime.ToString("yyyy-MM-dd HH:mm:ss");
                resultData.TotalDeductTime = TotalDeductTime;
                resultData.DeductList = resultDeductList;

                result.AddProperty("ResponseData", resultData);
                return result;
            }
            catch {
                // Any exception in the lookup and calculation block, including a database or parse
                // error, becomes code 800.
                resultData.ResCode = 800;
                resultData.ResMsg = "실패";

                result.AddProperty("ResponseData", resultData);
                return result;
            }
        }


    }
}
