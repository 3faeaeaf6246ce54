/*
 * Stores and recalculates a seat's usage record. The two InsertDB_PcUseInfo overloads replace a
 * shop and PC's detail rows with one key/value row per property of a PcInfoDetail. One overload
 * works inside the caller's connection and transaction, the other on a fresh DbConnection.
 * UpdateDB_PcUseInfo rewrites a single key. GetPcUseInfoRemainTime works in whole minutes: it
 * gathers pause time and, for prepaid use, seat, day and paid-game deductions from other services,
 * derives used and remaining minutes by pay type, writes running totals back onto the passed
 * PcInfoDetail and returns the remaining minutes.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PcUseInfoService
    {
        #region 좌석정보 DB저장처리
        /// <summary>
        /// 좌석이용정보 저장처리
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        /// <param name="shopNo">매장번호</param>
        /// <param name="pcNo">단말기번호</param>
        /// <param name="pcUseInfo">이용정보</param>
        public void InsertDB_PcUseInfo(IDbConnection connection, IDbTransaction transaction, int shopNo, int pcNo, PcInfoDetail pcUseInfo)
        {
            QueryManager _queryManager = new QueryManager();
            string query = "";

            // Only the delete uses these parameters; the insert below takes its values from the
            // entity list instead.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("PcNo", pcNo);
            parameters.Add("GradeNo", pcUseInfo.GradeNo);

            // 단말기 추가정보 초기화
            query = _queryManager.GetQuery(PcUseInfoSql.DeletePcInfoDetailPcNo);
            // Old rows are cleared before the insert; when GetQuery returns null this step is
            // skipped without error and the insert still runs.
            if (query != null) connection.Execute(query, parameters, transaction);

            // 단말기 추가정보 저장
            List<PcInfoDetailEntity> lstEntity = new List<PcInfoDetailEntity>();
            // GetProperties on the runtime type yields every public instance property, inherited
            // ones included, and each becomes one row keyed by the property name. Null values are
            // stored as an empty string, so after saving a null cannot be told apart from an empty
            // value.
            foreach (var prop in pcUseInfo.GetType().GetProperties())
            {
                PcInfoDetailEntity entity = new PcInfoDetailEntity
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = pcUseInfo.VisitKey,
                    MemNo = pcUseInfo.MemNo,
                    sKey = prop.Name,
                    Kind = (int)PcInfoDetailKey.PC_USE_INFO,
                    sValue = prop.GetValue(pcUseInfo)?.ToString() ?? "",
                };
                lstEntity.Add(entity);
            }

            query = _queryManager.GetQuery(PcUseInfoSql.InsertPcInfoDetail);
            // Given a list, Dapper runs the command once per entity, so a record with 30
            // properties issues 30 inserts inside the caller's transaction; commit or rollback is
            // left to the caller.
            if (query != null) connection.Execute(query, lstEntity, transaction);
        }

        /// <summary>
        /// 좌석이용정보 저장처리
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="pcNo">단말기번호</param>
        /// <param name="pcUseInfo">이용정보</param>
        public void InsertDB_PcUseInfo(int shopNo, int pcNo, PcInfoDetail pcUseInfo)
        {
            // Same delete-then-insert as the overload above, but through a DbConnection created
            // here and with no transaction, so the delete and the inserts run as separate
            // commands.
            DbConnection dbConnection = new DbConnection();
            QueryManager _queryManager = new QueryManager();
            string query = "";

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("PcNo", pcNo);
            parameters.Add("GradeNo", pcUseInfo.GradeNo);

            // 단말기 추가정보 초기화
            query = _queryManager.GetQuery(PcUseInfoSql.DeletePcInfoDetailPcNo);
            if (query != null) dbConnection.Execute(query, parameters);

            // 단말기 추가정보 저장
            List<PcInfoDetailEntity> lstEntity = new List<PcInfoDetailEntity>();
            foreach (var prop in pcUseInfo.GetType().GetProperties())
            {
                PcInfoDetailEntity entity = new PcInfoDetailEntity
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = pcUseInfo.VisitKey,
                    MemNo = pcUseInfo.MemNo,
                    sKey = prop.Name,
                    Kind = (int)PcInfoDetailKey.PC_USE_INFO,
                    sValue = prop.GetValue(pcUseInfo)?.ToString() ?? "",
                };
                lstEntity.Add(entity);
            }

            query = _queryManager.GetQuery(PcUseInfoSql.InsertPcInfoDetail);
            if (query != null) dbConnection.Execute(query, lstEntity);
        }
        #endregion

        /// <summary>
        /// 좌석이용 정보 수정처리
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="pcNo">단말기번호</param>
        /// <param name="visitKey"></param>
        /// <param name="memNo"></param>
        /// <param name="sKey"></param>
        /// <param name="sValue"></param>
        public void UpdateDB_PcUseInfo(int shopNo, int pcNo, string visitKey, int memNo, string sKey, string sValue)
        {
            // Changes one stored key of the usage record; Kind is fixed to PC_USE_INFO, the same
            // kind the inserts write.
            DbConnection dbConnection = new DbConnection();
            QueryManager _queryManager = new QueryManager();
            string query = "";

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("PcNo", pcNo);
            parameters.Add("VisitKey", visitKey);
            parameters.Add("MemNo", memNo);
            parameters.Add("sKey", sKey);
            parameters.Add("sValue", sValue);
            parameters.Add("Kind", (int)PcInfoDetailKey.PC_USE_INFO);

            // 단말기 추가정보 저장
            query = _queryManager.GetQuery(PcUseInfoSql.UpdatePcInfoDetail);
            if (query != null) dbConnection.Execute(query, parameters);
        }

        /// <summary>
        /// 남은시간 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="pcNo"></param>
        /// <param name="pcUseInfo"></param>
        /// <param name="paidGameUseList"></param>
        /// <param name="now"></param>
        /// <param name="tmpEndTime"></param>
        /// <param name="dayUseTime"></param>
        /// <returns>잔여시간</returns>
        public int GetPcUseInfoRemainTime(int shopNo, int pcNo, PcInfoDetail pcUseInfo, List<PaidGameUseInfo> paidGameUseList, DateTime now, out DateTime tmpEndTime, out DayUseTime dayUseTime)
        {
            CommonService cm = new CommonService();

            PauseInfoService pause = new PauseInfoService();

            DateTime startTime = now;            // 계산 시작시간
            DateTime endTime = now;              // 계산 종료시간 : 잔여시간, 일정
            DateTime currentTime = now;             // 계산 종료시간 : 잔여시간, 일정

            // Seconds are dropped by formatting to a minute string and parsing it back, so all
            // three times sit on whole minutes and minute DateDiff counts stay consistent;
            // 10:00:50 becomes 10:00:00.
            startTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", pcUseInfo.StartTime));
            endTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", pcUseInfo.EndTime));
            currentTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", now));

            // Defaults for the out values: tmpEndTime stays the truncated current time and
            // dayUseTime stays null unless the day-deduction branch or the cap block below sets
            // them.
            tmpEndTime = currentTime;
            dayUseTime = null;

            // 초 조정 : 1분 미만일 경우 잔여시간 계산 오류 발생
            int pauseTime = 0;  // 정지시간
            int seatDeductTime = 0;  // 좌석차감시간
            int dayDeductTime = 0;  // 장닝차감시간
            int paidGameDeductTime = 0;  // 유료게임차감시간
            int useTime = 0;    // 이용시간
            int remainTime = 0; // 잔여시간
            int remainMinus = 0; // 잔여시간(마이너스도 반환)
            int serviceTime = 0; // 보관시간

            // DB 정지시간
            List<PauseInfo> pauseInfoList; // 정지정보
            // Pause time is read for every pay type; the pause list it returns is reused by the
            // day-deduction calculation.
            pauseTime = pause.GetPauseTime(shopNo, pcNo, out pauseInfoList);

            // Only prepaid use collects seat, day and paid-game deductions; for every other pay
            // type they stay zero.
            if (pcUseInfo.PayType == (int)PcPayType.PAYPRE)
            {
                // DB 차감시간
                PcDeductService pcDeductService = new PcDeductService();
                seatDeductTime = pcDeductService.GetPcDeductTime(shopNo, pcNo, out int chargeMoney);

                // Day deduction runs only when the flag is exactly 1, and this is the only place
                // dayUseTime can be set.
                if (pcUseInfo.DayDeductUseFlag == 1)
                {
                    DayDeductService dayDeductService = new DayDeductService(pcUseInfo);
                    dayDeductTime = dayDeductService.GetDayDeductTime(pcUseInfo, now, pauseInfoList, out int totalUseTime, out dayUseTime);
                }

                PaidGameService paidGameService = new PaidGameService();
                // 유료게임차감 복구처리
                paidGameDeductTime = paidGameService.GetPaidGameDeductTime(shopNo, pcNo, pcUseInfo, paidGameUseList, now);
            }

            // The log line is written only when at least one deduction applies.
            if (seatDeductTime > 0 || dayDeductTime > 0 || paidGameDeductTime > 0)
            {
                HelperLogger.Log(LogLevel.INFO, $"GetPcUseInfoRemainTime ShopNo={shopNo}, pcNo={pcNo}, seatDeductTime={seatDeductTime}, dayDeductTime={dayDeductTime}, paidGameDeductTime={paidGameDeductTime}");
            }

            // 현재 사용시간 (분단위)
            useTime = HelperCommon.DateDiff("N", startTime, currentTime) - pauseTime + seatDeductTime + dayDeductTime + paidGameDeductTime;

            // useTime above is elapsed minutes minus pause plus all deductions; start 10:00, now
            // 11:10, pause 5 and no deductions give 65. PAYLASTFREE reports no remaining or
            // service time.
            if (pcUseInfo.PayType == (int)PcPayType.PAYLASTFREE)
            {
                remainTime = 0;
                remainMinus = 0;
                serviceTime = 0;
            }
            else if (pcUseInfo.PayType == (int)PcPayType.PAYPREFREE)
            {
                // Both values come from the ticket's own remaining minutes here and are clamped at
                // zero, so no negative value leaves this branch.
                remainTime = pcUseInfo.TicketRemainTime - useTime;
                remainMinus = pcUseInfo.TicketRemainTime - useTime;

                if (remainMinus < 0) remainMinus = 0;
                if (remainTime < 0) remainTime = 0;

                serviceTime = 0;
            }
            else if (pcUseInfo.PayType == (int)PcPayType.PAYPRE)
            {
                // For prepaid use remainTime is measured against the current ticket, while
                // remainMinus is measured against the total of the visit's sales tickets, the same
                // call that fills serviceTime; both are then clamped at zero.
                int totalRemainTime = cm.GetSalesTicketTotalRemainTime(shopNo, pcUseInfo.VisitKey, out serviceTime);
                remainTime = pcUseInfo.TicketRemainTime - useTime;
                remainMinus = totalRemainTime - useTime;

                if (remainMinus < 0) remainMinus = 0;
                if (remainTime < 0) remainTime = 0;
            }

            // 무제한은 시간이 흐르면 흐를 수록 이용시간이 증가하고 잔여시간에는 변동이 없다. -> 새로고침시 갱신되니까
            if (pcUseInfo.PayType != (int)PcPayType.PAYLASTFREE &&
                remainTime <= 0)
            {
                // 변경일자 : 2017-09-06 요금중지시간 미반영 : 종료일시(자리배정 생성시점+기간)보다 현재시간이 많을 경우 잔여시간 처리
                int addTime = pcUseInfo.TicketRemainTime - HelperCommon.DateDiff("N", startTime, currentTime) + pauseTime;
                // 2021.03.02 - 정지, 차감에 따른 시간 조정
                addTime -= seatDeductTime;
                addTime -= dayDeductTime;
                addTime -= paidGameDeductTime;

                // For the prepaid kinds, addTime equals TicketRemainTime minus the unclamped
                // useTime, so it is zero or negative here. A pay type matching none of the
                // branches keeps remainTime at 0, also enters this block, and may give a positive
                // value, which is reset to 0 so tmpEndTime never lies after now.
                if (now.AddMinutes(addTime) > now)
                {
                    addTime = 0;
                }

                // With ticket 60, elapsed 70 and pause 5, addTime is -5, so tmpEndTime is 11:05
                // and the recomputed useTime is 65 - 5 = 60, capping use at the ticket's minutes.
                // With exactly zero left, tmpEndTime is the current minute.
                tmpEndTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", now.AddMinutes(addTime)));
                useTime = HelperCommon.DateDiff("N", startTime, tmpEndTime) - pauseTime + seatDeductTime + dayDeductTime + paidGameDeductTime;
            }

            // The stored totals add the record's Prev values to this calculation's figures, so
            // repeated calls overwrite rather than accumulate as long as the Prev fields are
            // unchanged.
            pcUseInfo.UseTime = useTime + pcUseInfo.PrevUseTime;
            pcUseInfo.PauseTime = pauseTime + pcUseInfo.PrevPauseTime;
            pcUseInfo.PaidGameDeductTime = paidGameDeductTime + pcUseInfo.PrevPaidGameDeductTime;
            pcUseInfo.SeatDeductTime = seatDeductTime + pcUseInfo.PrevSeatDeductTime;
            pcUseInfo.DayDeductTime = dayDeductTime + pcUseInfo.PrevDayDeductTime;
            // The record's RemainTime gets remainMinus, the total across tickets for prepaid use,
            // while the method returns remainTime, the current ticket's minutes; the two can
            // differ.
            pcUseInfo.RemainTime = remainMinus;
            pcUseInfo.ServiceTime = serviceTime;

            return remainTime;

        }
    }
}
