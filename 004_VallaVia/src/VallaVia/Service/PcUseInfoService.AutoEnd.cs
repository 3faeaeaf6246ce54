/*
 * Closes out a PC session that the system ends by itself: AutoCompleteEnd runs when the PC is
 * powered off, and AutoUsageEnd runs when a time ticket is used up or the caller asks for a
 * minor-limit end. Both methods follow the same ordered pipeline. They take per-session deltas
 * from the cumulative counters minus their Prev snapshots and write the cumulative counters back
 * to the usage table. They then back up the live usage data, settle the ticket and insert one
 * sales report row. Next they update member statistics and possible promotion, then close the
 * related pause, seat-deduct, paid-game, day-deduct, guest, reservation and chat records before
 * deleting the live usage data. Every system-log entry written along the way is collected, in
 * write order, into the returned list.
 */
using System;
using System.Collections.Generic;
using Dapper;
using VallaVia.Model;
using Newtonsoft.Json;

namespace VallaVia.Service
{
    /// <summary>
    /// PC사용정보 Service
    /// </summary>
    public partial class PcUseInfoService
    {
        #region AutoCompleteEnd : PC전원 OFF에 의한 자동 사용종료
        /// <summary>
        /// Always ends the ticket, whatever time it has left. The returned list holds an optional
        /// auto-promotion entry, then an optional seat-deduct end entry, and always ends with the
        /// usage-end entry, so it is never empty.
        /// </summary>
        public List<ResultSystemLog> AutoCompleteEnd
        (
            int shopNo, int pcNo, PcInfoDetail pcUseInfo, List<PaidGameUseInfo> paidGameUseList, DateTime endTime, DayUseTime dayUseTime
        )
        {
            // The whole pcUseInfo is serialized to JSON here and again just before the return, so
            // the log brackets every run with the input state.
            HelperLogger.Log(LogLevel.INFO, string.Format("AutoCompleteEnd Start ShopNo={0}, pcNo={1}, pcUseInfo={2}", shopNo, pcNo, JsonConvert.SerializeObject(pcUseInfo, Newtonsoft.Json.Formatting.None)), "");

            // Collects each ResultSystemLog written below, in the order the entries are created,
            // for the caller.
            List<ResultSystemLog> result = new List<ResultSystemLog>();

            // The service objects are created fresh on each call, so no state is shared between
            // calls through them.
            CommonService cs = new CommonService();
            SystemLogService sls = new SystemLogService();
            PauseInfoService pis = new PauseInfoService();
            PcDeductService pds = new PcDeductService();
            PaidGameService pgs = new PaidGameService();
            SalesTicketService sts = new SalesTicketService();

            // 메인계정 무인매장 관리자
            string mainAdmin = cs.GetMainCounterAccessAdmin(shopNo);

            //--------------------------------------
            int useTime = pcUseInfo.UseTime - pcUseInfo.PrevUseTime;                        // 사용시간(초)
            // Each delta is the cumulative counter minus its Prev snapshot, which counts only the
            // time since the last settlement. For example, UseTime 5400 with PrevUseTime 3600
            // gives useTime 1800 seconds. The deltas feed the report row and the member use time,
            // while the cumulative values are written to the usage table below.
            int pauseTime = pcUseInfo.PauseTime - pcUseInfo.PrevPauseTime;                  // 일시정지시간(초)
            int paidGameDeductTime = pcUseInfo.PaidGameDeductTime - pcUseInfo.PrevPaidGameDeductTime;   // 유료게임추가차감시간(초)
            int seatDeductTime = pcUseInfo.SeatDeductTime - pcUseInfo.PrevSeatDeductTime;               // 좌석추가차감시간(초)
            int dayDeductTime = pcUseInfo.DayDeductTime - pcUseInfo.PrevDayDeductTime;                  // 요일추가차감시간(초)

            // 사용내역 테이블 업데이트
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "UseTime", pcUseInfo.UseTime.ToString());
            // Writes one column per call. The column name and the value are both passed as
            // strings, and the values are the cumulative totals, not the deltas.
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PauseTime", pcUseInfo.PauseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PaidGameDeductTime", pcUseInfo.PaidGameDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "SeatDeductTime", pcUseInfo.SeatDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductTime", pcUseInfo.DayDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ServiceTime", pcUseInfo.ServiceTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "RemainTime", pcUseInfo.RemainTime.ToString());

            // PC사용 INFO 백업
            this.SetPcInfoDetailCalcDelete(shopNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, pcUseInfo.GradeNo);
            // The calc backup for this visit is cleared before a fresh copy stamped with endTime
            // is inserted. Both steps run before SetPcInfoDetailDelete near the end of the method
            // removes the live usage record.
            this.SetPcInfoDetailCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey, endTime);

            // 요금제 이용권 상태 종료로 변경
            sts.SetSalesTicketStatusEnd(shopNo, pcUseInfo.TicketKey);

            // 적립금 유효기간 변경
            sts.SetSalesTicketNotAccumEnd(shopNo, pcUseInfo.VisitKey, pcUseInfo.MemNo);

            // 매출현황 쿼리
            int cate = int.Parse("10101");
            // The sales shop name is looked up only for PayType 1. Any other pay type reports an
            // empty string.
            string salesShopName = pcUseInfo.PayType == 1 ? cs.GetSalesTicketShopName(shopNo, pcUseInfo.TicketKey) : "";

            string detail = "";
            // Detail is built as comma-joined segments, and each segment is added only when its
            // delta is positive. The Length check keeps the first segment from starting with a
            // separator.
            if (seatDeductTime > 0) detail += (detail.Length > 0 ? ", " : "") + "좌석추가차감 [" + HelperCommon.SimpleTime(seatDeductTime, false) + "]";

            if (dayDeductTime > 0) detail += (detail.Length > 0 ? ", " : "") + "요일추가차감 [" + HelperCommon.SimpleTime(dayDeductTime, false) + "]";

            if (paidGameDeductTime > 0)
            {
                // Detail has a 100-character budget for game names. Once the text already reaches
                // 100 characters, the game names are left out and only the plain paid-game label
                // with its time is appended.
                if (detail.Length >= 100)
                {
                    detail += (detail.Length > 0 ? ", " : "") + "유료게임추가차감 [" + HelperCommon.SimpleTime(paidGameDeductTime, false) + "]";
                }
                else
                {
                    // The room left for the game names is counted before the separator and the
                    // surrounding label are added, so those extra characters are not charged
                    // against the 100.
                    int remainLength = 100 - detail.Length;

                    // 게임명이 길 경우 잘라서 표시
                    string gameName = pgs.GetPaidGameUseGameNameList(paidGameUseList);
                    // Worked example: with detail at 40 characters, remainLength is 60, so a
                    // 75-character name list is cut to its first 58 characters plus "..", which is
                    // exactly 60.
                    gameName = (gameName.Length > remainLength ? gameName.Substring(0, remainLength - 2) + ".." : gameName);

                    detail += (detail.Length > 0 ? ", " : "") + string.Format("유료게임 [{0}] 추가차감 [{1}]", gameName, HelperCommon.SimpleTime(paidGameDeductTime, false));
                }
            }
            // The ticket-end label is always appended last, so the report Detail is never empty.
            detail += (detail.Length > 0 ? ", " : "") + "요금제 종료";

            // 리포트 INSERT
            var report = new ReportLog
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
                Cate = cate,
                PayType = pcUseInfo.PayType,
                TicketNo = pcUseInfo.TicketNo,
                ProductName = pcUseInfo.TicketName,
                StartTime = pcUseInfo.StartTime,
                EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                UseTime = useTime,
                PauseTime = pauseTime,
                GameMoney = 0,
                PaidGameDeductTime = paidGameDeductTime,
                SeatDeductTime = seatDeductTime,
                DayDeductTime = dayDeductTime,
                SalesShopName = salesShopName,
                Detail = detail,
                RegDate = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                RegAdmin = mainAdmin
            };

            // 리포트 TABLE INSERT
            cs.SetReportLog(report);

            // 일반 & 무인 회원인 경우 (이용시간, 방문횟수 UPDATE)
            if (pcUseInfo.GradeNo > 1)
            {
                // 시간권 회원의 경우 사용시간 제외
                if (pcUseInfo.TicketType != 2)
                {
                    // Only the member use time is skipped for TicketType 2. The visit count below
                    // is still raised by 1 and stamped with endTime.
                    cs.SetMemberUseTime(shopNo, pcUseInfo.MemNo, useTime, false);
                }
                cs.SetMemberVisitCount(shopNo, pcUseInfo.MemNo, 1, endTime);

                // 선불, 회원가 승급처리
                if (pcUseInfo.GradeNo > 2)
                {
                    // Promotion is considered only for GradeNo above 2, and only when the current
                    // grade defines a PromoteGrade above 0. The member row is then loaded, and a
                    // return value of 1 is treated as found.
                    MemberGrade memberGrade = cs.GetMemGradeCheck(shopNo, pcUseInfo.GradeNo);
                    if (memberGrade.PromoteGrade > 0)
                    {
                        Member mem;
                        if (cs.GetMemberInfo(shopNo, pcUseInfo.MemNo, out mem) == 1)
                        {
                            // HelperCommon.MemberGradePromote decides from the member's
                            // GradeUseTime and GradeGoodsMoney. When it returns true, the grade is
                            // raised to PromoteGrade and a MEMBER_AUTO_LEVELUP entry is added to
                            // the result.
                            if (HelperCommon.MemberGradePromote(memberGrade, mem.GradeUseTime, mem.GradeGoodsMoney))
                            {
                                // 회원 승급 처리
                                cs.SetMemberGradeUp(shopNo, mem.MemNo, mem.MemGrade, mem.MemGradeName, memberGrade.PromoteGrade, memberGrade.PromoteGradeName, 0,
                                    mem.GradeUseTime, mem.GradeUseMoney, mem.GradeGoodsMoney);

                                // System Log에 MEMBER_AUTO_LEVELUP [회원자동승급] 이력 추가
                                string log = string.Format("[{0}]({1})이 {2} → {3}으로 자동 승급", mem.MemName, mem.MemNo, mem.MemGradeName, memberGrade.PromoteGradeName);
                                // Uses the shorter SetSystemLog overload, which carries no visit
                                // or ticket key.
                                ResultSystemLog rsl = sls.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MEMBER_AUTO_LEVELUP, log,
                                    mem.MemNo, mem.MemName, mem.MemGrade, mainAdmin);
                                result.Add(rsl);
                            }
                        }
                    }
                }
            }

            // 일시정지 INFO 내역 백업
            pis.SetPauseInfoCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey, endTime);

            // 좌석 추가 차감 INFO 반영종료
            bool pcDeductInfo = pds.PcDeductInfoEnd(shopNo, pcNo);                  // 좌석 추가 차감 강제 종료
            // A SEAT_DEDUCT_END entry is written only when PcDeductInfoEnd returns true. The calc
            // backup after this block runs either way.
            if (pcDeductInfo)
            {
                string memName = pcUseInfo.MemName;
                // GradeNo above 1 appends the member number in parentheses. GradeNo 1 shows the
                // name alone.
                if (pcUseInfo.GradeNo > 1) memName += "(" + pcUseInfo.MemNo.ToString() + ")";
                string log = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용종료", memName);
                ResultSystemLog rsl = sls.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_END, log,
                    pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainAdmin);
                result.Add(rsl);
            }

            // 좌석 추가 차감 DeductPcInfoCalc 백업
            pds.SetPcDeductInfoCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey);

            // 유료 게임 종료 처리
            pgs.SetPaidGameUsageEnd(shopNo, pcNo, pcUseInfo.VisitKey);              // 유료게임 종료처리

            // pcInfoDayDeductCalc 백업
            this.SetDayDeductInfoCalcInsert(shopNo, pcNo, pcUseInfo, dayUseTime);

            // PC사용 INFO 삭제
            this.SetPcInfoDetailDelete(shopNo, pcNo, pcUseInfo.VisitKey);

            // 비회원인 경우 inspclog 정리
            if (pcUseInfo.GradeNo == 1)
            {
                // Runs only for GradeNo 1, the same grade that gets no member statistics or
                // promotion above.
                cs.SetGuestInfo(shopNo, pcUseInfo.MemNo, 1, 0);
            }

            // 앱 예약 확인
            if (pcUseInfo.JallaFenAppReserveType > 0)
            {
                // APP 예약 이용여부 [1=미사용, 2=사용, 3=이용불가, 4=사장님강제종료, 5=우선예약, 6=자동시작]
                cs.SetJallaFenReserveUseUpdate(shopNo, pcUseInfo.MemNo, pcUseInfo.JallaFenAppReserveKey, 2);
            }

            // 친구 채팅 수신한 내역 삭제
            SetChattingLogDelete(shopNo, pcUseInfo.VisitKey);

            // System_Log에 PC_USAGE_END INSERT
            string logMsg;
            // The category and message depend on PayType. Unlike the report row, both messages use
            // the cumulative UseTime and PauseTime, not the deltas.
            SystemLogCateEnum cateInfo;
            // PayType 1 gives PC_USAGE_END with use time, plus pause time when it is positive.
            // Every other pay type gives FREE_END with the use time only.
            if (pcUseInfo.PayType == 1)
            {
                logMsg = string.Format("사용시간 [{0}]", HelperCommon.SimpleTime(pcUseInfo.UseTime, false));
                if (pcUseInfo.PauseTime > 0)
                {
                    logMsg += string.Format(", 일시정지 [{0}]", HelperCommon.SimpleTime(pcUseInfo.PauseTime, false));
                }
                logMsg += " PC 사용종료";
                cateInfo = SystemLogCateEnum.PC_USAGE_END;
            }
            else
            {
                logMsg = string.Format("[{0}] 무료사용 종료", HelperCommon.SimpleTime(pcUseInfo.UseTime, false));
                cateInfo = SystemLogCateEnum.FREE_END;
            }

            // This entry is always written, and it is the last one added to the result.
            ResultSystemLog result1 = sls.SetSystemLog(shopNo, pcNo, cateInfo, logMsg,
                pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainAdmin);
            result.Add(result1);

            HelperLogger.Log(LogLevel.INFO, string.Format("AutoCompleteEnd End ShopNo={0}, pcNo={1}, pcUseInfo={2}", shopNo, pcNo, JsonConvert.SerializeObject(pcUseInfo, Newtonsoft.Json.Formatting.None)), "");

            // The list holds one to three entries, depending on whether promotion and the
            // seat-deduct end happened.
            return result;
        }
        #endregion

        #region AutoUsageEnd : 시간권 사용종료(소진)
        /// <summary>
        /// Shares the pipeline of AutoCompleteEnd with four differences. It recomputes the ticket's
        /// remaining time and ends the ticket only when none is left. It looks up the sales shop
        /// name for every pay type. The detail text ends with either the remaining time or the
        /// ticket-end label. When endType is 1, it appends a MINOR_LIMIT entry after the usage-end
        /// entry. The default of 0, null and any other value add no extra entry.
        /// </summary>
        public List<ResultSystemLog> AutoUsageEnd
        (
            int shopNo, int pcNo, PcInfoDetail pcUseInfo, List<PaidGameUseInfo> paidGameUseList, DateTime endTime, DayUseTime dayUseTime, int? endType = 0
        )
        {
            // Logs the full input as JSON, as AutoCompleteEnd does, under its own method name.
            HelperLogger.Log(LogLevel.INFO, string.Format("AutoUsageEnd Start ShopNo={0}, pcNo={1}, pcUseInfo={2}", shopNo, pcNo, JsonConvert.SerializeObject(pcUseInfo, Newtonsoft.Json.Formatting.None)), "");

            List<ResultSystemLog> result = new List<ResultSystemLog>();

            CommonService cs = new CommonService();
            SystemLogService sls = new SystemLogService();
            PauseInfoService pis = new PauseInfoService();
            PcDeductService pds = new PcDeductService();
            PaidGameService pgs = new PaidGameService();
            SalesTicketService sts = new SalesTicketService();

            // 메인계정 무인매장 관리자
            string mainAdmin = cs.GetMainCounterAccessAdmin(shopNo);

            //--------------------------------------
            int useTime = pcUseInfo.UseTime - pcUseInfo.PrevUseTime;                        // 사용시간(초)
            // Same delta rule as AutoCompleteEnd: cumulative counter minus Prev snapshot, in
            // seconds.
            int pauseTime = pcUseInfo.PauseTime - pcUseInfo.PrevPauseTime;                  // 일시정지시간(초)
            int paidGameDeductTime = pcUseInfo.PaidGameDeductTime - pcUseInfo.PrevPaidGameDeductTime;   // 유료게임추가차감시간(초)
            int seatDeductTime = pcUseInfo.SeatDeductTime - pcUseInfo.PrevSeatDeductTime;               // 좌석추가차감시간(초)
            int dayDeductTime = pcUseInfo.DayDeductTime - pcUseInfo.PrevDayDeductTime;                  // 요일추가차감시간(초)

            // 이용권 남은 시간 재계산
            int ticketRemainTime = pcUseInfo.TicketRemainTime - useTime;                    // 이용권 남은시간(초)
            // Negative results are clamped to 0. For example, TicketRemainTime 1200 with useTime
            // 1500 gives -300, which becomes 0, so the ticket is ended below rather than given a
            // negative balance.
            if (ticketRemainTime < 0) ticketRemainTime = 0;

            // 사용내역 테이블 업데이트
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "UseTime", pcUseInfo.UseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PauseTime", pcUseInfo.PauseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PaidGameDeductTime", pcUseInfo.PaidGameDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "SeatDeductTime", pcUseInfo.SeatDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductTime", pcUseInfo.DayDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ServiceTime", pcUseInfo.ServiceTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "RemainTime", pcUseInfo.RemainTime.ToString());

            // PC사용 INFO 백업
            this.SetPcInfoDetailCalcDelete(shopNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, pcUseInfo.GradeNo);
            this.SetPcInfoDetailCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey, endTime);

            // A positive balance keeps the ticket open with its new remaining time. A balance of 0
            // closes it. This same value also picks the last detail segment below.
            if (ticketRemainTime > 0)
            {
                // 남은 시간 UPDATE
                sts.SetSalesTicketRemainTime(shopNo, pcUseInfo.TicketKey, ticketRemainTime);
            }
            else
            {
                // 요금제 이용권 상태 종료로 변경
                sts.SetSalesTicketStatusEnd(shopNo, pcUseInfo.TicketKey);
            }

            // 적립금 유효기간 변경
            sts.SetSalesTicketNotAccumEnd(shopNo, pcUseInfo.VisitKey, pcUseInfo.MemNo);

            // 매출현황 쿼리
            int cate = int.Parse("10101");
            // Unlike AutoCompleteEnd, the shop name is looked up whatever the PayType.
            string salesShopName = cs.GetSalesTicketShopName(shopNo, pcUseInfo.TicketKey);

            string detail = "";
            if (seatDeductTime > 0) detail += (detail.Length > 0 ? ", " : "") + "좌석추가차감 [" + HelperCommon.SimpleTime(seatDeductTime, false) + "]";
            if (dayDeductTime > 0) detail += (detail.Length > 0 ? ", " : "") + "요일추가차감 [" + HelperCommon.SimpleTime(dayDeductTime, false) + "]";          
            if (paidGameDeductTime > 0)
            {
                // Same 100-character budget and name truncation as AutoCompleteEnd.
                if (detail.Length >= 100)
                {
                    detail += (detail.Length > 0 ? ", " : "") + "유료게임추가차감 [" + HelperCommon.SimpleTime(paidGameDeductTime, false) + "]";
                }
                else
                {
                    int remainLength = 100 - detail.Length;

                    // 게임명이 길 경우 잘라서 표시
                    string gameName = pgs.GetPaidGameUseGameNameList(paidGameUseList);
                    gameName = (gameName.Length > remainLength ? gameName.Substring(0, remainLength - 2) + ".." : gameName);

                    detail += (detail.Length > 0 ? ", " : "") + string.Format("유료게임 [{0}] 추가차감 [{1}]", gameName, HelperCommon.SimpleTime(paidGameDeductTime, false));
                }
            }
            // For example, ticketRemainTime 600 appends the remaining-time segment with 600
            // seconds formatted by SimpleTime. When the balance is 0, the ticket-end label is
            // appended instead.
            if (ticketRemainTime > 0)
                detail += (detail.Length > 0 ? ", " : "") + "남은시간 [" + HelperCommon.SimpleTime(ticketRemainTime, false) + "]";
            else
                detail += (detail.Length > 0 ? ", " : "") + "요금제 종료";

            // 리포트 INSERT
            var report = new ReportLog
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
                Cate = cate,
                PayType = pcUseInfo.PayType,
                TicketNo = pcUseInfo.TicketNo,
                ProductName = pcUseInfo.TicketName,
                StartTime = pcUseInfo.StartTime,
                EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                UseTime = useTime,
                PauseTime = pauseTime,
                GameMoney = 0,
                PaidGameDeductTime = paidGameDeductTime,
                SeatDeductTime = seatDeductTime,
                DayDeductTime = dayDeductTime,
                SalesShopName = salesShopName,
                Detail = detail,
                RegDate = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                RegAdmin = mainAdmin
            };

            // 리포트 TABLE INSERT
            cs.SetReportLog(report);

            // 일반 & 무인 회원인 경우 (이용시간, 방문횟수 UPDATE)
            if (pcUseInfo.GradeNo > 1)
            {
                // 시간권 회원의 경우 사용시간 제외
                if (pcUseInfo.TicketType != 2)
                {
                    // Same member handling as AutoCompleteEnd: no use-time update for TicketType
                    // 2, a visit count raised by 1, and promotion checked only above grade 2.
                    cs.SetMemberUseTime(shopNo, pcUseInfo.MemNo, useTime, false);
                }
                cs.SetMemberVisitCount(shopNo, pcUseInfo.MemNo, 1, endTime);

                // 선불, 회원가 승급처리
                if (pcUseInfo.GradeNo > 2)
                {
                    MemberGrade memberGrade = cs.GetMemGradeCheck(shopNo, pcUseInfo.GradeNo);
                    if (memberGrade.PromoteGrade > 0)
                    {
                        Member mem;
                        // The promotion runs only when the member row is found, that is, when the
                        // lookup returns 1. The grade-up and its log entry happen together.
                        if (cs.GetMemberInfo(shopNo, pcUseInfo.MemNo, out mem) == 1)
                        {
                            if (HelperCommon.MemberGradePromote(memberGrade, mem.GradeUseTime, mem.GradeGoodsMoney))
                            {
                                // 회원 승급 처리
                                cs.SetMemberGradeUp(shopNo, mem.MemNo, mem.MemGrade, mem.MemGradeName, memberGrade.PromoteGrade, memberGrade.PromoteGradeName, 0,
                                    mem.GradeUseTime, mem.GradeUseMoney, mem.GradeGoodsMoney);

                                // System Log에 MEMBER_AUTO_LEVELUP [회원자동승급] 이력 추가
                                string log = string.Format("[{0}]({1})이 {2} → {3}으로 자동 승급", mem.MemName, mem.MemNo, mem.MemGradeName, memberGrade.PromoteGradeName);
                                ResultSystemLog rsl = sls.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MEMBER_AUTO_LEVELUP, log,
                                    mem.MemNo, mem.MemName, mem.MemGrade, mainAdmin);
                                result.Add(rsl);
                            }
                        }
                    }
                }
            }

            // 일시정지 INFO 내역 백업
            pis.SetPauseInfoCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey, endTime);

            // 좌석 추가 차감 INFO 반영종료
            bool pcDeductInfo = pds.PcDeductInfoEnd(shopNo, pcNo);                  // 좌석 추가 차감 강제 종료
            // The seat-deduct end entry is added only when PcDeductInfoEnd reports true.
            if (pcDeductInfo)
            {
                string memName = pcUseInfo.MemName;
                if (pcUseInfo.GradeNo > 1) memName += "(" + pcUseInfo.MemNo.ToString() + ")";
                string log = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용종료", memName);
                ResultSystemLog rsl = sls.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_END, log,
                    pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainAdmin);
                result.Add(rsl);
            }

            // 좌석 추가 차감 DeductPcInfoCalc 백업
            pds.SetPcDeductInfoCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey);

            // 유료 게임 종료 처리
            pgs.SetPaidGameUsageEnd(shopNo, pcNo, pcUseInfo.VisitKey);              // 유료게임 종료처리

            // pcInfoDayDeductCalc 백업
            this.SetDayDeductInfoCalcInsert(shopNo, pcNo, pcUseInfo, dayUseTime);

            // PC사용 INFO 삭제
            this.SetPcInfoDetailDelete(shopNo, pcNo, pcUseInfo.VisitKey);

            // 비회원인 경우 inspclog 정리
            if (pcUseInfo.GradeNo == 1)
            {
                // 비회원 사용종료
                cs.SetGuestInfo(shopNo, pcUseInfo.MemNo, 1, 0);
            }

            // 앱 예약 확인
            if (pcUseInfo.JallaFenAppReserveType > 0)
            {
                // APP 예약 이용여부 [1=미사용, 2=사용, 3=이용불가, 4=사장님강제종료, 5=우선예약, 6=자동시작]
                cs.SetJallaFenReserveUseUpdate(shopNo, pcUseInfo.MemNo, pcUseInfo.JallaFenAppReserveKey, 2);
            }

            // 친구 채팅 수신한 내역 삭제
            SetChattingLogDelete(shopNo, pcUseInfo.VisitKey);

            // System_Log에 PC_USAGE_END INSERT
            string logMsg;
            SystemLogCateEnum cateInfo;
            // PayType 1 logs cumulative use and pause time as PC_USAGE_END. Any other pay type
            // logs FREE_END.
            if (pcUseInfo.PayType == 1)
            {
                logMsg = string.Format("사용시간 [{0}]", HelperCommon.SimpleTime(pcUseInfo.UseTime, false));
                if (pcUseInfo.PauseTime > 0)
                {
                    logMsg += string.Format(", 일시정지 [{0}]", HelperCommon.SimpleTime(pcUseInfo.PauseTime, false));
                }
                logMsg += " PC 사용종료";
                cateInfo = SystemLogCateEnum.PC_USAGE_END;
            }
            else
            {
                logMsg = string.Format("[{0}] 무료사용 종료", HelperCommon.SimpleTime(pcUseInfo.UseTime, false));
                cateInfo = SystemLogCateEnum.FREE_END;
            }

            // The usage-end entry is always added. Only the MINOR_LIMIT entry below can follow it.
            ResultSystemLog result1 = sls.SetSystemLog(shopNo, pcNo, cateInfo, logMsg,
                pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainAdmin);
            result.Add(result1);

            // System_Log에 MINOR_LIMIT INSERT
            if (endType == 1)
            {
                // Runs only when endType is 1. It reuses logMsg and cateInfo after the usage-end
                // entry has already been written, and formats the name the same way as the
                // seat-deduct message.
                string memName = pcUseInfo.MemName;
                if (pcUseInfo.GradeNo > 1) memName += "(" + pcUseInfo.MemNo.ToString() + ")";
                logMsg = string.Format("{0}이(가) 미성년자 출입제한 시간으로 자동 사용종료", memName);

                cateInfo = SystemLogCateEnum.MINOR_LIMIT;

                ResultSystemLog result2 = sls.SetSystemLog(shopNo, pcNo, cateInfo, logMsg,
                    pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainAdmin);
                result.Add(result2);
            }

            HelperLogger.Log(LogLevel.INFO, string.Format("AutoUsageEnd End ShopNo={0}, pcNo={1}, pcUseInfo={2}", shopNo, pcNo, JsonConvert.SerializeObject(pcUseInfo, Newtonsoft.Json.Formatting.None)), "");

            // The list holds one to four entries, and a MINOR_LIMIT entry, when present, is always
            // last.
            return result;
        }
        #endregion
    }
}
