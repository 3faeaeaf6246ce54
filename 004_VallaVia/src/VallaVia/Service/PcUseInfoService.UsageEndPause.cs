/*
 * Ends, pauses, resumes and re-times a PC usage session, and previews its settlement, for
 * PcUseInfoService. UsageEnd gets the remaining time and an effective time from
 * GetPcUseInfoRemainTime. For prepaid sessions it applies a minimum-charge deduction and an
 * automatic use-up of small remainders, then saves the counters, closes or updates the sales
 * ticket, writes a report entry, updates member statistics and promotion, and removes the
 * session's working rows. GetCalcInfoAlert repeats the same deduction arithmetic without writing
 * anything. CalcWait, PauseStart and PauseEnd switch UseState and open or close pause and
 * seat-deduct records. The caller's Model.PcInfoDetail is changed in place and shared with every
 * helper called.
 */
using Dapper;

using Google.Protobuf.Collections;

using VallaVia.Core.SQL;

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Security.Policy;


namespace VallaVia.Service
{
    public partial class PcUseInfoService
    {

        /// <summary>
        /// Returns the system-log results written along the way, in order: an auto-promotion entry
        /// if a promotion happened, a seat-deduct-end entry if PcDeductInfoEnd reports one ended,
        /// and the usage-end entry, which is always added last. pcUseInfo.UseTime and RemainTime
        /// are changed on the caller's object.
        /// </summary>
        public List<ResultSystemLog> UsageEnd(int shopNo, int pcNo, Model.PcInfoDetail pcUseInfo, List<Model.PaidGameUseInfo> paidGameUseList, DateTime now, string memo = null
            , string regAdmin = null, int? counterNo = 0, string counterIP = null)
        {
            // Serializes pcUseInfo before any change; the matching log at the end serializes it
            // after, so the two lines show what the settlement altered.
            HelperLogger.Log(LogLevel.INFO,
            $"UsageEnd Start ShopNo={shopNo}, pcNo={pcNo}, pcUseInfo={Newtonsoft.Json.JsonConvert.SerializeObject(pcUseInfo)}");

            List<ResultSystemLog> list = new List<ResultSystemLog>();

            // All helper services are created per call and dropped when the method returns; none
            // is kept on the instance.
            CommonService commonService = new CommonService();
            SystemLogService systemLog = new SystemLogService();
            PauseInfoService pauseInfo = new PauseInfoService();
            PcDeductService pcDeductInfo = new PcDeductService();
            PaidGameService paidGameInfo = new PaidGameService();
            SalesTicketService salesTicktetService = new SalesTicketService();

            Model.PaidDefault paidDefault = commonService.GetConfigPaid(shopNo);

            // effectiveTime becomes the end time, registration time and calculation timestamp for
            // every record below, and timeDefault is only passed on to SetDayDeductInfoCalcInsert.
            int remainTime = GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList, now, out DateTime effectiveTime, out DayUseTime timeDefault);

            // Each of these is the amount since the previous settlement: the current total minus
            // its Prev value. For example UseTime 150 with PrevUseTime 90 gives useTime 60. These
            // deltas, not the totals, go into the report entry and the member's use-time update.
            int useTime = pcUseInfo.UseTime - pcUseInfo.PrevUseTime;
            int pauseTime = pcUseInfo.PauseTime - pcUseInfo.PrevPauseTime;
            int paidGameDeductTime = pcUseInfo.PaidGameDeductTime - pcUseInfo.PrevPaidGameDeductTime;
            int seatDeductTime = pcUseInfo.SeatDeductTime - pcUseInfo.PrevSeatDeductTime;
            int dayDeductTime = pcUseInfo.DayDeductTime - pcUseInfo.PrevDayDeductTime;

            // 차감관련 
            int tempDeductTime = 0;
            // Both stay 0 unless the prepaid branch sets them, and the detail text below only
            // mentions them when they are positive.
            int tempAutoDeductTime = 0;
            if (pcUseInfo.PayType == (int)PcPayType.PAYPRE)
            {
                // 기본시간 차감
                if (paidDefault.DeductTime > 0 && pcUseInfo.UseTime < paidDefault.DeductTime)
                {
                    // Tops UseTime up to the minimum charge, but never by more than what remains.
                    // With DeductTime 60 and UseTime 20: if remainTime is 100, then 120 is not
                    // below 60, so 40 is deducted and 60 remains; if remainTime is 30, then 50 is
                    // below 60, so all 30 is deducted and 0 remains.
                    if (pcUseInfo.UseTime + remainTime < paidDefault.DeductTime)
                        tempDeductTime = remainTime;
                    else
                        tempDeductTime = paidDefault.DeductTime - pcUseInfo.UseTime;

                    // The deduction moves three counters together: the local useTime for
                    // reporting, the local remainTime for the ticket, and the stored RemainTime
                    // that is saved below.
                    useTime += tempDeductTime;
                    remainTime -= tempDeductTime;
                    pcUseInfo.RemainTime -= tempDeductTime;
                }

                // 잔여시간 만료 자동차감
                if (paidDefault.PrePaidExpire > 0 && remainTime > 0 && remainTime <= paidDefault.PrePaidExpire)
                {
                    // When the computed remainder is below the stored RemainTime, it is used up
                    // only if the stored value is also under PrePaidExpire. With PrePaidExpire 10
                    // and remainTime 5, a stored 20 leaves the 5 untouched, while a stored 8 uses
                    // it up. When the computed remainder is not below the stored one, it is always
                    // used up.
                    if (remainTime < pcUseInfo.RemainTime)
                    {
                        if (pcUseInfo.RemainTime < paidDefault.PrePaidExpire)
                            tempAutoDeductTime = remainTime;
                    }
                    else
                    {
                        tempAutoDeductTime = remainTime;
                    }
                }
                // Runs even when no auto use-up was chosen, because tempAutoDeductTime is then 0
                // and nothing changes.
                remainTime -= tempAutoDeductTime;
                pcUseInfo.RemainTime -= tempAutoDeductTime;

                // Rebuilds the cumulative total from the adjusted delta, so the minimum-charge
                // deduction is saved with UseTime; non-prepaid sessions keep UseTime as it was
                // passed in.
                pcUseInfo.UseTime = useTime + pcUseInfo.PrevUseTime;
            }

            // 시간정보
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "UseTime", pcUseInfo.UseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PauseTime", pcUseInfo.PauseTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "PaidGameDeductTime", pcUseInfo.PaidGameDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "SeatDeductTime", pcUseInfo.SeatDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "DayDeductTime", pcUseInfo.DayDeductTime.ToString());
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ServiceTime", pcUseInfo.ServiceTime.ToString());
            // The RemainTime written here already has both prepaid deductions taken off. The seven
            // counters are written one field at a time as strings, for every pay type.
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "RemainTime", pcUseInfo.RemainTime.ToString());
            // Calculation rows are first removed by member and by visit, then one is inserted and
            // updated with effectiveTime, so this visit is left with a fresh row.
            SetPcInfoDetailCalcDelete(shopNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, pcUseInfo.GradeNo);
            SetPcInfoDetailCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey, effectiveTime);

            if (pcUseInfo.PayType == (int)PcPayType.PAYPRE)
            {
                // After the deductions, a remainder of 0 or less ends the ticket, and anything
                // above 0 is saved back onto it.
                if (remainTime > 0)
                {
                    salesTicktetService.SetSalesTicketRemainTime(shopNo, pcUseInfo.TicketKey, remainTime);
                }
                else
                {
                    salesTicktetService.SetSalesTicketStatusEnd(shopNo, pcUseInfo.TicketKey);
                }
                // Runs in both branches, after the ticket's own status has been set.
                salesTicktetService.SetSalesTicketNotAccumEnd(shopNo, pcUseInfo.VisitKey, pcUseInfo.MemNo);
            }

            // PAYPREFREE is the only pay type that switches the category; every other type keeps
            // the first value.
            int systemLogCate = int.Parse("10101");
            if (pcUseInfo.PayType == (int)PcPayType.PAYPREFREE)
            {
                systemLogCate = int.Parse("10102");
            }

            // The shop name is looked up only for prepaid tickets; other pay types record an empty
            // string.
            string salesShopName = pcUseInfo.PayType == (int)PcPayType.PAYPRE ? commonService.GetSalesTicketShopName(shopNo, pcUseInfo.TicketKey) : "";

            // 상세내역 변경
            string detail = "";
            // Each part is joined with ", " only when detail already holds text, so the first part
            // never starts with a separator.
            if (tempDeductTime > 0)
            {
                detail += (detail.Length > 0 ? ", " : "") + "기본시간차감 [" + HelperCommon.SimpleTime(tempDeductTime, false) + "]";
            }
            if (tempAutoDeductTime > 0)
            {
                detail += (detail.Length > 0 ? ", " : "") + string.Format("잔여시간 [{0}] 자동소진", HelperCommon.SimpleTime(tempAutoDeductTime, false));
            }
            if (seatDeductTime > 0) 
            {
                detail += (detail.Length > 0 ? ", " : "") + "좌석추가차감 [" + HelperCommon.SimpleTime(seatDeductTime, false) + "]";
            }
            if (dayDeductTime > 0) 
            {
                detail += (detail.Length > 0 ? ", " : "") + "요일추가차감 [" + HelperCommon.SimpleTime(dayDeductTime, false) + "]";
            }
            if (paidGameDeductTime > 0)
            {
                // The 100-character budget is measured against the text built so far. Once that
                // text reaches 100, the game names are left out and only the deducted time is
                // shown.
                if (detail.Length >= 100)
                {
                    detail += (detail.Length > 0 ? ", " : "") + "유료게임추가차감 [" + HelperCommon.SimpleTime(paidGameDeductTime, false) + "]";
                }
                else
                {
                    // The game names are cut to fit the room that is left. For example, detail
                    // length 70 gives gameLen 30, and a 40-character name list becomes its first
                    // 28 characters plus "..", which is 30 characters.
                    int gameLen = 100 - detail.Length;
                    string tempGameNames = paidGameInfo.GetPaidGameUseGameNameList(paidGameUseList);
                    tempGameNames = tempGameNames.Length > gameLen ? tempGameNames.Substring(0, gameLen-2) + ".." : tempGameNames;
                    detail += (detail.Length > 0 ? ", " : "") + string.Format("유료게임 [{0}] 추가차감 [{1}]", tempGameNames, HelperCommon.SimpleTime(paidGameDeductTime, false));
                }
            }
            // Exactly one of these two parts is always appended, so detail is never empty when the
            // report entry is written.
            if (remainTime > 0)
            {
                detail += (detail.Length > 0 ? ", " : "") + "남은시간 [" + HelperCommon.SimpleTime(remainTime, false) + "]";
            }
            else
            {
                detail += (detail.Length > 0 ? ", " : "") + "요금제 종료";
            }

            // 이용내역 추가
            Model.ReportLog tempUsageHis = new Model.ReportLog()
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
                Cate = systemLogCate,
                PayType = pcUseInfo.PayType,
                TicketNo = pcUseInfo.TicketNo,
                ProductName = pcUseInfo.TicketName,
                StartTime = pcUseInfo.StartTime,
                EndTime = effectiveTime.ToString("yyyy-MM-dd HH:mm:ss"),
                UseTime = useTime,
                PauseTime = pauseTime,
                GameMoney = 0,
                PaidGameDeductTime = paidGameDeductTime,
                SeatDeductTime = seatDeductTime,
                DayDeductTime = dayDeductTime,
                SalesShopName = salesShopName,
                Detail = detail,
                RegDate = effectiveTime.ToString("yyyy-MM-dd HH:mm:ss"),
                RegAdmin = regAdmin
            };

            // The report entry carries the per-settlement deltas, including the minimum charge in
            // UseTime, and uses effectiveTime as both its end time and its registration time.
            commonService.SetReportLog(tempUsageHis);

            // 회원정보 업데이트
            if (pcUseInfo.GradeNo > (int)MemberGradeEnum.Guest)
            {
                // An empty memo is treated like null, so it never overwrites the stored member
                // memo.
                if (memo != null && memo != "")
                {
                    commonService.SetMemberMemo(shopNo, pcUseInfo.MemNo, memo);
                }
                if (pcUseInfo.TicketType != 2)  // 지정권이 아니면 통계 업데이트
                {
                    // 사용시간업데이트
                    commonService.SetMemberUseTime(shopNo, pcUseInfo.MemNo, useTime, false);
                }
                // 방문횟수 업데이트
                commonService.SetMemberVisitCount(shopNo, pcUseInfo.MemNo, 1, effectiveTime);

                // Promotion is checked only for grades numerically above BASIC, so guests and
                // basic members are never promoted here.
                if (pcUseInfo.GradeNo > (int)MemberGradeEnum.BASIC)
                {
                    // 회원등급 승급여부 확인 및 자동 승급
                    Model.MemberGrade currentGrade = commonService.GetMemGradeCheck(shopNo, pcUseInfo.GradeNo);
                    // A PromoteGrade of 0 or less means the grade has no next grade, and the
                    // member lookup is skipped.
                    if (currentGrade.PromoteGrade > 0)
                    {
                        // The member record is read after the use-time and visit updates above.
                        // Any return value other than 1 skips promotion without logging.
                        if (commonService.GetMemberInfo(shopNo, pcUseInfo.MemNo, out Model.Member memberInfo) == 1)
                        {
                            // HelperCommon.MemberGradePromote decides from the member's
                            // accumulated grade use time and goods money. SetMemberGradeUp then
                            // moves the member from the current grade to PromoteGrade.
                            if (HelperCommon.MemberGradePromote(currentGrade, memberInfo.GradeUseTime, memberInfo.GradeGoodsMoney))
                            {
                                commonService.SetMemberGradeUp(shopNo, memberInfo.MemNo, memberInfo.MemGrade, memberInfo.MemGradeName, currentGrade.PromoteGrade, currentGrade.PromoteGradeName, 0
                                    , memberInfo.GradeUseTime, memberInfo.GradeUseMoney, memberInfo.GradeGoodsMoney, null);

                                // The log text names the member, their number, and the old and new
                                // grade names.
                                string log = string.Format("[{0}]({1})이 {2} → {3}으로 자동 승급",
                                    memberInfo.MemName,
                                    memberInfo.MemNo,
                                    memberInfo.MemGradeName,
                                    currentGrade.PromoteGradeName);

                                ResultSystemLog workLog = systemLog.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MEMBER_AUTO_LEVELUP, log, memberInfo.MemNo, memberInfo.MemName,
                                    memberInfo.MemGrade, regAdmin);

                                list.Add(workLog);
                            }
                        }
                    }
                }
            }

            // 일시정지 시간 계산 추가
            pauseInfo.SetPauseInfoCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey, effectiveTime);

            // 좌석차감 종료
            if (pcDeductInfo.PcDeductInfoEnd(shopNo, pcNo) == true)
            {
                // Guests are shown by name only; members also get their member number in
                // parentheses.
                string useMemberInfo = pcUseInfo.MemName;
                if (pcUseInfo.GradeNo > (int)MemberGradeEnum.Guest)
                {
                    useMemberInfo += "(" + pcUseInfo.MemNo.ToString() + ")";
                }
                string tempLog1 = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용종료", useMemberInfo);

                // The seat-deduct-end log is written only when PcDeductInfoEnd returns true; its
                // history row below is inserted either way.
                ResultSystemLog tempWorkLog1 = systemLog.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_END, tempLog1, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, regAdmin, counterNo, counterIP
                                    , pcUseInfo.VisitKey, pcUseInfo.TicketKey);

                list.Add(tempWorkLog1);
            }
            // 좌석차감 정보 이력추가
            pcDeductInfo.SetPcDeductInfoCalcInsert(shopNo, pcNo, pcUseInfo.VisitKey);

            // 유료게임 종료
            paidGameInfo.SetPaidGameUsageEnd(shopNo, pcNo, pcUseInfo.VisitKey);

            // 요일차감 계산
            SetDayDeductInfoCalcInsert(shopNo, pcNo, pcUseInfo, timeDefault);

            // PC 사용시간 견적 정보 삭제
            SetPcInfoDetailDelete(shopNo, pcNo, pcUseInfo.VisitKey);

            // 게스트 정보 추가
            if (pcUseInfo.GradeNo == (int)MemberGradeEnum.Guest)
            {
                // Guests get this call instead of the member updates made above.
                commonService.SetGuestInfo(shopNo, pcUseInfo.MemNo, 1, 0);
            }

            // 예약정보 업데이트
            if (pcUseInfo.JallaFenAppReserveType > 0)
            {
                // Called only when the session came from an app reservation, that is, when the
                // reserve type is above 0.
                commonService.SetJallaFenReserveUseUpdate(shopNo, pcUseInfo.MemNo, pcUseInfo.JallaFenAppReserveKey, 2);
            }

            // 채팅 내용 삭제
            SetChattingLogDelete(shopNo, pcUseInfo.VisitKey);

            // log2 and logCate are set on every path of the branch below before they are used.
            string log2;
            SystemLogCateEnum logCate;
            if (pcUseInfo.PayType == (int)PcPayType.PAYPRE)
            {
                // Unlike the report entry, this log shows the cumulative UseTime and PauseTime.
                // UseTime includes the minimum charge, which was written back above.
                log2 = string.Format("사용시간 [{0}]", HelperCommon.SimpleTime(pcUseInfo.UseTime, false));
                if (pcUseInfo.PauseTime > 0)
                {
                    log2 += string.Format(", 일시정지 [{0}]", HelperCommon.SimpleTime(pcUseInfo.PauseTime, false));
                }
                log2 += " PC 사용종료";
                logCate = SystemLogCateEnum.PC_USAGE_END;
            }
            else
            {
                // Every pay type other than PAYPRE, PAYPREFREE included, is logged as a free-use
                // end.
                log2 = string.Format("[{0}] 무료사용 종료", HelperCommon.SimpleTime(pcUseInfo.UseTime, false));
                logCate = SystemLogCateEnum.FREE_END;
            }

            ResultSystemLog workLog2 = systemLog.SetSystemLog(shopNo, pcNo, logCate, log2, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, regAdmin, counterNo, counterIP
                , pcUseInfo.VisitKey, pcUseInfo.TicketKey);

            // The usage-end entry is always the last item in the returned list.
            list.Add(workLog2);

            HelperLogger.Log(LogLevel.INFO, $"UsageEnd End ShopNo={shopNo}, pcNo={pcNo}, pcUseInfo={Newtonsoft.Json.JsonConvert.SerializeObject(pcUseInfo)}");

            return list;
        }

        /// <summary>
        /// Moves the session into PCCALCWAIT. It closes the sales ticket whatever time remains,
        /// opens a pause record at pauseTime, and ends seat-deduct and paid-game tracking. It
        /// writes no system log and returns nothing.
        /// </summary>
        public void CalcWait(int shopNo, int pcNo, Model.PcInfoDetail pcUseInfo, DateTime pauseTime)
        {
            PauseInfoService pauseInfo = new PauseInfoService();
            PcDeductService pcDeductInfo = new PcDeductService();
            PaidGameService paidGameInfo = new PaidGameService();
            SalesTicketService salesTicktetService = new SalesTicketService();

            // The ticket is ended without checking remaining time, unlike UsageEnd, which keeps a
            // ticket that still has a remainder.
            salesTicktetService.SetSalesTicketStatusEnd(shopNo, pcUseInfo.TicketKey);
            salesTicktetService.SetSalesTicketNotAccumEnd(shopNo, pcUseInfo.VisitKey, pcUseInfo.MemNo);

            // The state is set on the caller's object and then saved, so both agree.
            pcUseInfo.UseState = (int)PcUseState.PCCALCWAIT;
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "UseState", pcUseInfo.UseState.ToString());

            // The pause record is opened at the given pauseTime rather than the current time, and
            // no admin is recorded.
            pauseInfo.SetPauseInfoInsert(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo, pauseTime);
            pcDeductInfo.PcDeductInfoEnd(shopNo, pcNo);
            paidGameInfo.SetPaidGameEnd(shopNo, pcNo, pcUseInfo.VisitKey);

        }

        /// <summary>
        /// Runs two deletes with one shared parameter set, first by member number and then by visit
        /// key. A query that QueryManager returns as null is skipped without error.
        /// </summary>
        public void SetPcInfoDetailCalcDelete(int shopNo, string visitKey, int memNo, int gradeNo)
        {
            DbConnection db = new DbConnection();
            QueryManager qm = new QueryManager();

            string Query = "";

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("MemNo", memNo);
            param.Add("GradeNo", gradeNo);
            param.Add("VisitKey", visitKey);
            // The guest grade number is bound as well, so the queries can compare the member's
            // grade against it.
            param.Add("GuestGradeNo", (int)MemberGradeEnum.Guest);

            Query = qm.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.DeletePcInfoDetailCalcMemNo);
            if (Query != null)
            {
                db.Execute(Query, param);
            }
            Query = qm.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.DeletePcInfoDetailCalcVisitKey);
            if (Query != null)
            {
                db.Execute(Query, param);
            }
        }

        /// <summary>
        /// Inserts the calculation row for the visit and then runs the update query with the same
        /// parameters. endTime is passed as a "yyyy-MM-dd HH:mm:ss" string named sValue.
        /// </summary>
        public void SetPcInfoDetailCalcInsert(int shopNo, int pcNo, string visitKey, DateTime endTime)
        {
            DbConnection db = new DbConnection();
            QueryManager qm = new QueryManager();

            string Query = "";

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            param.Add("VisitKey", visitKey);
            param.Add("sValue", endTime.ToString("yyyy-MM-dd HH:mm:ss"));

            Query = qm.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.InsertPcInfoDetailCalc);
            if (Query != null)
            {
                db.Execute(Query, param);
            }
            // The update runs only after the insert has been attempted; either step is skipped if
            // its query is null.
            Query = qm.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.UpdatePcInfoDetailCalc);
            if (Query != null)
            {
                db.Execute(Query, param);
            }
        }

        /// <summary>
        /// Deletes the PC's detail rows by PC number and then by visit key. Each query runs only if
        /// QueryManager returns it.
        /// </summary>
        public void SetPcInfoDetailDelete(int shopNo, int pcNo, string visitKey)
        {
            DbConnection db = new DbConnection();
            QueryManager qm = new QueryManager();

            string Query = "";

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            param.Add("VisitKey", visitKey);

            Query = qm.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.DeletePcInfoDetailPcNo);
            if (Query != null)
            {
                db.Execute(Query, param);
            }
            Query = qm.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.DeletePcInfoDetailVisitKey);
            if (Query != null)
            {
                db.Execute(Query, param);
            }

        }
        /// <summary>
        /// Previews UsageEnd's settlement for the counter: it computes the remaining time and
        /// deductions the same way and returns them as a single alert item. It writes nothing to
        /// the database, but it does change pcUseInfo.RemainTime and UseTime on the caller's
        /// object.
        /// </summary>
        public List<ResultCounterCalcInfoAlert> GetCalcInfoAlert(int shopNo, int pcNo, Model.PcInfoDetail pcUseInfo, List<Model.PaidGameUseInfo> paidGameUseLIst, DateTime now)
        {
            CommonService commonService = new CommonService();
            List<ResultCounterCalcInfoAlert> list = new List<ResultCounterCalcInfoAlert>();

            ResultCounterCalcInfoAlert tempPcStatus;

            Model.PaidDefault paidDefault = commonService.GetConfigPaid(shopNo);

            int remainTime = GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseLIst, now, out DateTime effectiveTime, out DayUseTime timeDefault);

            int useTime = pcUseInfo.UseTime - pcUseInfo.PrevUseTime;
            int pauseTime = pcUseInfo.PauseTime - pcUseInfo.PrevPauseTime;
            int paidGameDeductTime = pcUseInfo.PaidGameDeductTime - pcUseInfo.PrevPaidGameDeductTime;
            int seatDeductTime = pcUseInfo.SeatDeductTime - pcUseInfo.PrevSeatDeductTime;
            int dayDeductTime = pcUseInfo.DayDeductTime - pcUseInfo.PrevDayDeductTime;

            // 차감관련 
            int tempDeductTime = 0;
            // The deduction block that follows applies to every pay type, whereas UsageEnd applies
            // it only to PAYPRE.
            int tempAutoDeductTime = 0;
            {
                // 기본시간 차감
                if (paidDefault.DeductTime > 0 && pcUseInfo.UseTime < paidDefault.DeductTime)
                {
                    if (pcUseInfo.UseTime + remainTime < paidDefault.DeductTime)
                        tempDeductTime = remainTime;
                    else
                        tempDeductTime = paidDefault.DeductTime - pcUseInfo.UseTime;

                    useTime += tempDeductTime;
                    remainTime -= tempDeductTime;
                    // These changes land on the caller's pcUseInfo, so the deducted values are
                    // what CalcRemainTime reports below.
                    pcUseInfo.RemainTime -= tempDeductTime;
                }

                // 잔여시간 만료 자동차감
                if (paidDefault.PrePaidExpire > 0 && remainTime > 0 && remainTime <= paidDefault.PrePaidExpire)
                {
                    if (remainTime < pcUseInfo.RemainTime)
                    {
                        if (pcUseInfo.RemainTime < paidDefault.PrePaidExpire)
                            tempAutoDeductTime = remainTime;
                    }
                    else
                    {
                        tempAutoDeductTime = remainTime;
                    }
                }
                remainTime -= tempAutoDeductTime;
                pcUseInfo.RemainTime -= tempAutoDeductTime;

                pcUseInfo.UseTime = useTime + pcUseInfo.PrevUseTime;
            }

            // RemainTime is the computed remainder after the deductions, while CalcRemainTime is
            // the stored RemainTime after the same deductions.
            tempPcStatus = new ResultCounterCalcInfoAlert()
            {
                PcNo = pcNo,
                MemNo = pcUseInfo.MemNo,
                MemName = pcUseInfo.MemName,
                GradeNo = pcUseInfo.GradeNo,
                UseTicket = pcUseInfo.TicketName == "" ? "무료사용" : pcUseInfo.TicketName,
                RemainTime = remainTime,
                LoginTime = pcUseInfo.LoginTime,
                StartTime = pcUseInfo.StartTime,
                PauseTime = pcUseInfo.PauseTime,
                DeductTime = paidGameDeductTime + seatDeductTime + dayDeductTime + pcUseInfo.GoodsDeductTime,
                AutoDeductTime = tempAutoDeductTime,
                CalcRemainTime = pcUseInfo.RemainTime,
                DischargeMoney = pcUseInfo.DischargeMoney,
                MemMemo = pcUseInfo.Memo,
                CalcTime = effectiveTime.ToString("yyyy-MM-dd HH:mm:ss")
            };

            list.Add(tempPcStatus);
            return list;
        }

        /// <summary>
        /// Puts the session into PCPAUSE. It opens a pause record at now, pauses paid games, ends
        /// seat deduction, and returns one PAUSE log entry.
        /// </summary>
        public List<ResultSystemLog> PauseStart(int shopNo, int pcNo, Model.PcInfoDetail pcUseInfo, List<Model.PaidGameUseInfo> paidGameUseList, DateTime now, string regAdmin = null
            , int? counterNo = 0, string counterIP = null)
        {
            List<ResultSystemLog> list = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();
            SystemLogService systemLog = new SystemLogService();
            PauseInfoService pauseInfo = new PauseInfoService();
            PcDeductService pcDeductInfo = new PcDeductService();
            PaidGameService paidGameInfo = new PaidGameService();

            // The state is written before any pause or deduction rows are touched.
            pcUseInfo.UseState = (int)PcUseState.PCPAUSE;
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "UseState", pcUseInfo.UseState.ToString());

            pauseInfo.SetPauseInfoInsert(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo, now, regAdmin);
            paidGameInfo.SetPaidGamePause(shopNo, pcNo, pcUseInfo.VisitKey);

            // The list passed in is replaced with a fresh read from the database, taken after paid
            // games have been paused.
            paidGameUseList = GetPaidGameUseList(shopNo, pcNo);
            pcDeductInfo.PcDeductInfoEnd(shopNo, pcNo);
            int remainTime = GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList, now, out DateTime effectiveTime, out DayUseTime timeDefault);

            // The log shows the cumulative UseTime from pcUseInfo as it stands.
            string log = string.Format("사용시간 [{0}], 일시정지", HelperCommon.SimpleTime(pcUseInfo.UseTime, false));
            ResultSystemLog workLog = systemLog.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.PAUSE, log, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, regAdmin, counterNo, counterIP
                , pcUseInfo.VisitKey, pcUseInfo.TicketKey);
            list.Add(workLog);

            return list;
        }

        /// <summary>
        /// Closes the open pause record, restarts seat deduction, logs the pause length, and only
        /// then sets the state back to PCUSING.
        /// </summary>
        public List<ResultSystemLog> PauseEnd(int shopNo, int pcNo, Model.PcInfoDetail pcUseInfo, List<Model.PaidGameUseInfo> paidGameUseList, DateTime now, string regAdmin = null
            , int? counterNo = 0, string counterIP = null)
        {
            List<ResultSystemLog> list = new List<ResultSystemLog>();

            SystemLogService systemLog = new SystemLogService();
            PauseInfoService pauseInfo = new PauseInfoService();
            PcDeductService pcDeductInfo = new PcDeductService();

            // SetPauseInfoUpdate closes the pause at now and returns its length, which is used
            // only in the log text.
            int pauseTime = pauseInfo.SetPauseInfoUpdate(shopNo, pcNo, pcUseInfo.VisitKey, now);

            // Seat deduction restarts with the session's current visit, ticket and member.
            pcDeductInfo.PcDeductInfoStart(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, pcUseInfo.MemNo, pcUseInfo.GradeNo);
            int remainTime = GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList, now, out DateTime effectiveTime, out DayUseTime timeDefault);

            string log = string.Format("일시정지 시간 [{0}], 일시정지 해제", HelperCommon.SimpleTime(pauseTime, false));
            ResultSystemLog workLog = systemLog.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.RESTART, log, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, regAdmin, counterNo, counterIP
                , pcUseInfo.VisitKey, pcUseInfo.TicketKey);
            list.Add(workLog);

            // The state is switched back after the pause is closed and the log is written.
            pcUseInfo.UseState = (int)PcUseState.PCUSING;
            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "UseState", pcUseInfo.UseState.ToString());

            return list;
        }

        /// <summary>
        /// Replaces the session start time and returns one STARTTIME_EDIT log entry. It also
        /// updates the seat-deduct start time and records the before and after values in a
        /// start-time log.
        /// </summary>
        public List<ResultSystemLog> StartTimeEdit(int shopNo, int pcNo, Model.PcInfoDetail pcUseInfo, int fixType, DateTime startTime, string regAdmin = null
            , int? counterNo = 0, string counterIP = null)
        {
            List<ResultSystemLog> list = new List<ResultSystemLog>();

            // The old value must be captured here, before the assignment below overwrites it, for
            // the log and the query parameters.
            string beforeStartTime = pcUseInfo.StartTime;
            // fixType 0 uses the given startTime. Any other value restores PreStartTime, and
            // startTime is then ignored.
            pcUseInfo.StartTime = fixType == 0 ? startTime.ToString("yyyy-MM-dd HH:mm:ss") : pcUseInfo.PreStartTime;

            UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "StartTime", pcUseInfo.StartTime);

            PcDeductService pcDeductInfo = new PcDeductService();
            // The seat-deduct start time is kept in step with the new session start time.
            pcDeductInfo.SetPcDeductInfoStartTimeUpdate(shopNo, pcNo, pcUseInfo.StartTime);

            DbConnection db = new DbConnection();
            QueryManager qm = new QueryManager();

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            param.Add("VisitKey", pcUseInfo.VisitKey);
            param.Add("TicketKey", pcUseInfo.TicketKey);
            param.Add("MemNo", pcUseInfo.MemNo);
            param.Add("GradeNo", pcUseInfo.GradeNo);
            // Both the old and the new start times are stored, so the change can be traced.
            param.Add("BeforeStartTime", beforeStartTime);
            param.Add("AfterStartTime", pcUseInfo.StartTime);
            param.Add("RegAdmin", regAdmin);

            string Query = qm.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.InsertStartTimeLog);
            if (Query != null)
            {
                db.Execute(Query, param);
            }

            SystemLogService systemLog = new SystemLogService();

            // The log reads "old → new", built from the same two strings passed to the query.
            string contents = string.Format("{0} → {1} 시작시간 변경", beforeStartTime, pcUseInfo.StartTime);
            ResultSystemLog workLog = systemLog.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.STARTTIME_EDIT, contents, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, regAdmin, counterNo, counterIP
                                    , pcUseInfo.VisitKey, pcUseInfo.TicketKey);
            list.Add(workLog);

            return list;
        }

    }
}
