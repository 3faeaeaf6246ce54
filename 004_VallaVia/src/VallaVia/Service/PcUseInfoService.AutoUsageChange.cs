/*
 * Closes out the current ticket segment of a PC session and then either moves the session onto
 * another ticket or hands it to CalcWait. Segment amounts are the cumulative counters on pcUseInfo
 * minus their Prev snapshots. These amounts feed the calc tables, the ticket's remaining time and
 * one ReportLog row. The snapshots are then advanced so the next segment starts from zero.
 * pcUseInfo is changed in place, and each changed field is also written to the database one column
 * at a time through UpdateDB_PcUseInfo. If SelectSalesTicketUsage returns a row other than the
 * current ticket, the session switches to it and the method returns; otherwise it ends with
 * CalcWait.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace VallaVia.Service
{
    public partial class PcUseInfoService
    {
        /// <summary>
        /// 자동요금변경
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="pcNo"></param>
        /// <param name="pcUseInfo"></param>
        public void AutoUsageChange(int shopNo, int pcNo, PcInfoDetail pcUseInfo, List<PaidGameUseInfo> paidGameUseList, DateTime endTime, DayUseTime dayUseTime, bool isEnd)
        {
            // The whole pcUseInfo object is serialized, so this log shows the session as it was
            // before any change; the matching end log at the return below is written only on the
            // ticket-switch path.
            HelperLogger.Log(LogLevel.INFO, string.Format("AutoUsageChange Start ShopNo={0}, pcNo={1}, pcUseInfo={2}", shopNo, pcNo, JsonConvert.SerializeObject(pcUseInfo)));

            // Each helper service is created new for every call, and none of them is kept after
            // the method returns.
            CommonService commonService = new CommonService();
            PauseInfoService pauseInfoService = new PauseInfoService();
            PcDeductService pcDeductService = new PcDeductService();
            PaidGameService paidGameService = new PaidGameService();
            SalesTicketService salesTicketService = new SalesTicketService();

            // These deltas must be taken before the Prev fields are overwritten further down, or
            // every one of them would be zero. For example, UseTime 130 and PrevUseTime 100 give
            // curUseTime 30 minutes for this segment.
            int curUseTime = pcUseInfo.UseTime - pcUseInfo.PrevUseTime;
            int curPauseTime = pcUseInfo.PauseTime - pcUseInfo.PrevPauseTime;
            int curPaidGameDeductTime = pcUseInfo.PaidGameDeductTime - pcUseInfo.PrevPaidGameDeductTime;
            int curSeatDeductTime = pcUseInfo.SeatDeductTime - pcUseInfo.PrevSeatDeductTime;
            int curDayDeductTime = pcUseInfo.DayDeductTime - pcUseInfo.PrevDayDeductTime;

            // The ticket's remaining time is reduced by this segment's use and clamped at zero.
            // For example, TicketRemainTime 20 with curUseTime 30 gives -10, which is stored as 0.
            // The result is used both for the ticket update and for the switch text in the report
            // detail.
            int curRemainTime = pcUseInfo.TicketRemainTime - curUseTime;
            if (curRemainTime < 0)
            {
                curRemainTime = 0;
            }

            // The cumulative counters are stored as they stand, before the snapshots catch up with
            // them.
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "UseTime", pcUseInfo.UseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PauseTime", pcUseInfo.PauseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PaidGameDeductTime", pcUseInfo.PaidGameDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "SeatDeductTime", pcUseInfo.SeatDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductTime", pcUseInfo.DayDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ServiceTime", pcUseInfo.ServiceTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "RemainTime", pcUseInfo.RemainTime.ToString());

            // PcInfoDetailCalc 테이블 값 변경
            SetPcInfoDetailCalcDelete(shopNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, pcUseInfo.GradeNo);
            // The calc rows for this visit are deleted and then inserted again with endTime as the
            // cut-off.
            SetPcInfoDetailCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey, endTime);

            // Advancing each snapshot to its cumulative value means the next call computes deltas
            // only from this point on. Right after this step, UseTime minus PrevUseTime is 0.
            pcUseInfo.PrevUseTime = pcUseInfo.UseTime;
            pcUseInfo.PrevPauseTime = pcUseInfo.PauseTime;
            pcUseInfo.PrevPaidGameDeductTime = pcUseInfo.PaidGameDeductTime;
            pcUseInfo.PrevSeatDeductTime = pcUseInfo.SeatDeductTime;
            pcUseInfo.PrevDayDeductTime = pcUseInfo.DayDeductTime;

            // The new snapshots are persisted, so a reload of the session gives the same zero
            // deltas.
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PrevUseTime", pcUseInfo.PrevUseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PrevPauseTime", pcUseInfo.PrevPauseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PrevPaidGameDeductTime", pcUseInfo.PrevPaidGameDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PrevSeatDeductTime", pcUseInfo.PrevSeatDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PrevDayDeductTime", pcUseInfo.PrevDayDeductTime.ToString());

            // 유료게임 사용 정보 처리
            paidGameService.SetPaidGameUsageChange(shopNo, pcNo, pcUseInfo.VisitKey, paidGameUseList.Count);

            // 일시정지정보 처리
            pauseInfoService.SetPauseInfoCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey, endTime);

            // PC 차감정보 처리
            pcDeductService.PcDeductInfoEnd(shopNo, pcNo);
            // The open deduct record is ended before its calc row is inserted. On the switch path,
            // a new deduct record is started for the new ticket near the end of the method.
            pcDeductService.SetPcDeductInfoCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey);

            // PC 요일차감정보 처리
            SetDayDeductInfoCalcInsert(shopNo, pcNo, pcUseInfo, dayUseTime);

            // 요금제 처리
            if (isEnd)
            {
                // 종료이면 요금제 사용처리 (END)
                salesTicketService.SetSalesTicketStatusEnd(shopNo, pcUseInfo.TicketKey);
            }
            else
            {
                // 종료가 아니면 요금제 잔여시간 처리
                salesTicketService.SetSalesTicketRemainTime(shopNo, pcUseInfo.TicketKey, curRemainTime);
            }


            // Set only when the lookup below returns a row; it decides between the switch path and
            // CalcWait.
            bool bChgProd = false;

            // 비회원무한 요금제
            SalesTicket salesTicket = new SalesTicket();
            // The connection, query manager and parameter set are reused later on the switch path
            // for the ticket status update.
            DbConnection dbConn = new DbConnection();
            QueryManager qm = new QueryManager();
            string query;
            // The same parameter set is used again for the status update, where TicketKey is added
            // again with the new ticket's key and replaces the value set here.
            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("ShopNo", shopNo);
            dynamicParameters.Add("VisitKey", pcUseInfo.VisitKey);
            dynamicParameters.Add("TicketKey", pcUseInfo.TicketKey);
            // GuestGradeNo is fixed at 1, the same grade value that the member checks below treat
            // as a non-member.
            dynamicParameters.Add("GuestGradeNo", 1);
            // The extra condition leaves the ticket now in use out of the result, so the session
            // cannot switch to the ticket it is closing.
            query = qm.GetQuery(SalesTicketSql.SelectSalesTicketUsage, new List<string>() { "S.TicketKey NOT IN (@TicketKey)" });
            // When GetQuery returns null, no lookup runs, bChgProd stays false and the method ends
            // in CalcWait.
            if (query != null)
            {
                // Only the first returned row is taken, because of the break below. Null columns
                // fall back to the NullVal defaults; for example, a null TicketType becomes 1 and
                // a null TicketEndTime becomes an empty string.
                foreach (dynamic item in dbConn.Query<dynamic>(query, dynamicParameters))
                {
                    bChgProd = true;

                    salesTicket.TicketKey = HelperCommon.NullVal(item.TicketKey, "");
                    salesTicket.TicketNo = HelperCommon.NullVal(item.TicketNo, 0);
                    salesTicket.TicketName = HelperCommon.NullVal(item.TicketName, "");
                    salesTicket.TicketType = HelperCommon.NullVal(item.TicketType, 1);
                    salesTicket.AvailTime = HelperCommon.NullVal(item.AvailTime, 0);
                    salesTicket.RemainTime = HelperCommon.NullVal(item.RemainTime, 0);
                    salesTicket.TicketMoney = HelperCommon.NullVal(item.TicketMoney, 0);
                    salesTicket.PropDeductMoney = HelperCommon.NullVal(item.PropDeductMoney, 0);
                    salesTicket.Status = HelperCommon.NullVal(item.Status, 0);
                    salesTicket.UseUsage = HelperCommon.NullVal(item.UseUsage, 0);
                    salesTicket.TicketEndTime = HelperCommon.NullVal(item.TicketEndTime, "");

                    break;
                }
            }

            // 월드지점정보
            int cateID = int.Parse("10101");
            // The shop name is looked up with the ticket key being closed, not the one being
            // switched to.
            string salesShopName = commonService.GetSalesTicketShopName(shopNo, pcUseInfo.TicketKey);

            // 기타 표시처리
            string strDetail = "";
            // On end, the detail text lists each extra deduction of this segment that is above
            // zero, joined with ", ", and always closes with the ticket-end text.
            if (isEnd)
            {
                if (curSeatDeductTime > 0)
                {
                    strDetail += (strDetail.Length > 0 ? ", " : "") + "좌석추가차감 [" + HelperCommon.SimpleTime(curSeatDeductTime, false) + "]";
                }
                    
                if (curDayDeductTime > 0)
                {
                    strDetail += (strDetail.Length > 0 ? ", " : "") + "요일추가차감 [" + HelperCommon.SimpleTime(curDayDeductTime, false) + "]";
                }

                if (curPaidGameDeductTime > 0)
                {
                    // The limit of 100 characters covers only what comes before the paid-game
                    // part. Once the seat and day parts reach 100 characters, game names are left
                    // out and only the duration is shown.
                    if (strDetail.Length >= 100)
                    {
                        strDetail += (strDetail.Length > 0 ? ", " : "") + "유료게임추가차감 [" + HelperCommon.SimpleTime(curPaidGameDeductTime, false) + "]";
                    }
                    else
                    {
                        // rmLen is the room left for game names. For example, an existing text of
                        // 40 characters gives rmLen 60, and a 75-character name list becomes its
                        // first 58 characters plus "..", 60 in all. The separator and the text
                        // around the names are not counted.
                        int rmLen = 100 - strDetail.Length;

                        // 게임명 표시만 추가
                        string gameNameList = paidGameService.GetPaidGameUseGameNameList(paidGameUseList);
                        gameNameList = gameNameList.Length > rmLen ? gameNameList.Substring(0, rmLen - 2) + ".." : gameNameList;

                        strDetail += (strDetail.Length > 0 ? ", " : "") + string.Format("유료게임 [{0}] 추가차감 [{1}]", gameNameList, HelperCommon.SimpleTime(curPaidGameDeductTime, false));
                    }
                }

                // Added in every end case, so on the end path the detail is never empty.
                strDetail += (strDetail.Length > 0 ? ", " : "") + "요금제 종료";
            }
            else
            {
                // On the switch path, the text shows the old ticket with its clamped remaining
                // time and the new ticket with its RemainTime from the lookup row.
                strDetail = "요금제 전환";
                strDetail += " " + pcUseInfo.TicketName + " [" + HelperCommon.SimpleTime(curRemainTime, false) + "]";
                strDetail += " → " + salesTicket.TicketName + " [" + HelperCommon.SimpleTime(salesTicket.RemainTime, false) + "]";
            }

            // 이용시간집계 처리
            ReportLog reportLog = new ReportLog
            {
                ShopNo = shopNo,
                PcNo = pcNo,
                VisitKey = pcUseInfo.VisitKey,

                TicketKey = pcUseInfo.TicketKey,

                MemNo = pcUseInfo.MemNo,
                MemName = pcUseInfo.MemName,
                MemSex = pcUseInfo.Sex,
                MemAge = pcUseInfo.Age,
                GradeNo = pcUseInfo.GradeNo,
                GradeName = pcUseInfo.GradeName,

                Cate = cateID,  // 요금제
                PayType = pcUseInfo.PayType,
                TicketNo = pcUseInfo.TicketNo,
                ProductName = pcUseInfo.TicketName,

                StartTime = pcUseInfo.StartTime,
                EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                UseTime = curUseTime,
                PauseTime = curPauseTime,

                GameMoney = 0,

                PaidGameDeductTime = curPaidGameDeductTime,
                SeatDeductTime = curSeatDeductTime,
                DayDeductTime = curDayDeductTime,

                SalesShopName = salesShopName,

                Detail = strDetail,

                RegDate = endTime.ToString("yyyy-MM-dd HH:mm:ss")
            };

            // The report row carries this segment's deltas rather than the cumulative counters,
            // with a Cate of 10101 and the old ticket's key and name.
            commonService.SetReportLog(reportLog);

            // 회원이라면 회원 이용시간에 반영
            if (pcUseInfo.GradeNo > 1 && pcUseInfo.TicketType != 2)
            {
                // Members (GradeNo above 1) get this segment's use added unless the ticket type is
                // 2.
                commonService.SetMemberUseTime(shopNo, pcUseInfo.MemNo, curUseTime, false);
            }

            // 복합요금제 이면
            if (bChgProd)
            {
                // The new segment starts at endTime. EndTime is set to the same value unless the
                // new ticket has TicketUseUsage 1, in which case it takes the ticket's end time.
                pcUseInfo.StartTime = endTime.ToString("yyyy-MM-dd HH:mm:ss");
                pcUseInfo.EndTime = pcUseInfo.StartTime;

                pcUseInfo.TicketKey = salesTicket.TicketKey;
                pcUseInfo.TicketNo = salesTicket.TicketNo;
                pcUseInfo.TicketName = salesTicket.TicketName;
                pcUseInfo.TicketType = salesTicket.TicketType;
                pcUseInfo.TicketAvailTime = salesTicket.AvailTime;
                pcUseInfo.TicketRemainTime = salesTicket.RemainTime;

                // 시간요금제 : 시간요금제 금액, 정량정액 : 충전금액, 정량제 : 예약금액, 할인예약 : 예약차감금액
                pcUseInfo.TicketMoney = salesTicket.TicketType == 1 ? salesTicket.TicketMoney : salesTicket.PropDeductMoney;

                // The values in this block reset the session for the new ticket:
                // TicketUsePaidGameDeduct and PayType are set to 1 whatever their previous values
                // were.
                pcUseInfo.TicketUseUsage = salesTicket.UseUsage;
                pcUseInfo.TicketUsePaidGameDeduct = 1;
                pcUseInfo.PayType = 1;

                // 추가된 항목
                pcUseInfo.SendSoundMin = 0;
                // Sound and end-notify markers are cleared so they can fire again for the new
                // ticket.
                pcUseInfo.SendFixEndNotify = 0;
                
                // All seven day-deduct flags are set to 1 for the new segment.
                pcUseInfo.DayDeductSunCalcFlag = 1;
                pcUseInfo.DayDeductMonCalcFlag = 1;
                pcUseInfo.DayDeductTueCalcFlag = 1;
                pcUseInfo.DayDeductWedCalcFlag = 1;
                pcUseInfo.DayDeductThuCalcFlag = 1;
                pcUseInfo.DayDeductFriCalcFlag = 1;
                pcUseInfo.DayDeductSatCalcFlag = 1;

                // (변경) 회원만
                if (pcUseInfo.GradeNo > 1)
                {
                    // Only members get the in-memory total raised; it is persisted with the other
                    // fields further down.
                    pcUseInfo.MemTotUseTime += curUseTime;
                }

                if (pcUseInfo.TicketUseUsage == 1)
                {
                    // Since TicketEndTime defaults to an empty string, a null end time in the row
                    // leaves EndTime empty here.
                    pcUseInfo.EndTime = salesTicket.TicketEndTime;
                }

                // Each changed field is written as its own column update, in the same order in
                // which it was set above.
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "StartTime", pcUseInfo.StartTime);
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "EndTime", pcUseInfo.EndTime);
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketKey", pcUseInfo.TicketKey);
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketNo", pcUseInfo.TicketNo.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketName", pcUseInfo.TicketName.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketType", pcUseInfo.TicketType.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketAvailTime", pcUseInfo.TicketAvailTime.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketRemainTime", pcUseInfo.TicketRemainTime.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketMoney", pcUseInfo.TicketMoney.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketUseUsage", pcUseInfo.TicketUseUsage.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "TicketUsePaidGameDeduct", pcUseInfo.TicketUsePaidGameDeduct.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PayType", pcUseInfo.PayType.ToString());

                // 추가된 항목
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "SendSoundMin", pcUseInfo.SendSoundMin.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "SendFixEndNotify", pcUseInfo.SendFixEndNotify.ToString());
                
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductSunCalcFlag", pcUseInfo.DayDeductSunCalcFlag.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductMonCalcFlag", pcUseInfo.DayDeductMonCalcFlag.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductTueCalcFlag", pcUseInfo.DayDeductTueCalcFlag.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductWedCalcFlag", pcUseInfo.DayDeductWedCalcFlag.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductThuCalcFlag", pcUseInfo.DayDeductThuCalcFlag.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductFriCalcFlag", pcUseInfo.DayDeductFriCalcFlag.ToString());
                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductSatCalcFlag", pcUseInfo.DayDeductSatCalcFlag.ToString());

                UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "MemTotUseTime", pcUseInfo.MemTotUseTime.ToString());

                // 미수금결제 대기종료가 되었으면
                if (pcUseInfo.PaymentEndWaitStart == 1)
                {
                    // A pending payment-end wait is cleared when the session moves to a new
                    // ticket, and the cleared value is stored.
                    pcUseInfo.PaymentEndWaitStart = 0;
                    UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PaymentEndWaitStart", pcUseInfo.PaymentEndWaitStart.ToString());
                }

                // 요금제 상태 처리
                dynamicParameters.Add("TicketKey", pcUseInfo.TicketKey);
                // Marks the new ticket as in use; TicketKey in the shared parameters now holds the
                // new key.
                query = qm.GetQuery(SalesTicketSql.UpdateSalesTicketStatusUse);

                if (query != null)
                {
                    // Skipped without error when GetQuery returns null.
                    dbConn.Execute(query, dynamicParameters);
                }

                // PC 차감정보 처리
                pcDeductService.PcDeductInfoStart(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo);
                
                // Logs the session after the switch, so it can be compared with the start log.
                HelperLogger.Log(LogLevel.INFO, string.Format("AutoUsageChange End ShopNo={0}, pcNo={1}, pcUseInfo={2}", shopNo, pcNo, JsonConvert.SerializeObject(pcUseInfo)));
                
                // Returning here keeps the switch path from also reaching CalcWait.
                return;
            }

            // Reached on the end path and whenever no other ticket was found, using the same
            // endTime as the segment just closed.
            CalcWait(shopNo, pcNo, pcUseInfo, endTime);
        }
    }
}
