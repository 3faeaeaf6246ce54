/*
 * Ends running paid-game sessions, moves usage rows into the calculation list, and turns paid-game
 * usage into deducted ticket minutes. The end, pause and usage methods all go through
 * EndRunningGames, which sets UseFlag 0 and the current EndTime on matching rows. The usage end
 * and change methods then call MoveToCalcList, which copies rows into the calc list before
 * deleting them from the use list. The deduct-time and name methods only read a list the caller
 * supplies and do not touch the database.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia
{
    /// <summary>
    /// 유료게임 사용정보(npl_paid_game_use_list) 종료/정산 처리와 차감시간 계산
    /// </summary>
    public class PaidGameService
    {
        private readonly DbConnection dbConnection = new DbConnection();
        private readonly QueryManager queryManager = new QueryManager();

        /// <summary>
        /// 좌석의 사용중 유료게임 종료(이용자 이동 등)
        /// </summary>
        public void SetPaidGameEnd(int shopNo, int pcNo, string visitKey)
        {
            EndRunningGames(shopNo, pcNo, visitKey);
        }

        /// <summary>
        /// 좌석의 사용중 유료게임 모두 종료, pcNo 가 CallType.ALL 이면 매장 전체 좌석
        /// </summary>
        public void SetPaidGameEndAll(int shopNo, int pcNo)
        {
            EndRunningGames(shopNo, pcNo, null);
        }

        /// <summary>
        /// 일시정지: 사용중 유료게임을 종료해 정지 중에는 차감하지 않는다
        /// </summary>
        public void SetPaidGamePause(int shopNo, int pcNo, string visitKey)
        {
            EndRunningGames(shopNo, pcNo, visitKey);
        }

        /// <summary>
        /// 이용종료: 사용중 게임 종료 후 사용내역을 정산목록으로 옮긴다
        /// </summary>
        public void SetPaidGameUsageEnd(int shopNo, int pcNo, string visitKey)
        {
            EndRunningGames(shopNo, pcNo, visitKey);
            MoveToCalcList(shopNo, pcNo, visitKey, ProcessSql.DeletePaidGameUseListVisitKey);
        }

        /// <summary>
        /// 이용권 변경: 종료된 게임 사용내역을 정산목록으로 옮기고 사용중 게임은 남긴다
        /// </summary>
        public void SetPaidGameUsageChange(int shopNo, int pcNo, string visitKey, int paidGameUseCount)
        {
            // A count of zero or less means there is nothing to move, so no query runs.
            if (paidGameUseCount <= 0)
                return;

            MoveToCalcList(shopNo, pcNo, visitKey, ProcessSql.DeletePaidGameUseListEndVisitKey);
        }

        /// <summary>
        /// 유료게임 차감시간(분): 게임별 사용분 x 시간당 요금을 차감단위로 올림한 금액을 이용권 요금으로 시간 환산
        /// </summary>
        public int GetPaidGameDeductTime(int shopNo, int pcNo, PcInfoDetail pcUseInfo, List<PaidGameUseInfo> paidGameUseList, DateTime now)
        {
            if (paidGameUseList == null || pcUseInfo == null)
                return 0;

            int totalTime = 0;
            // Only rows with CalcFlag 1 are charged; all other rows add nothing.
            foreach (PaidGameUseInfo paidGame in paidGameUseList.Where(game => game.CalcFlag == 1))
            {
                DateTime startTime = DateTime.Parse(paidGame.StartTime);
                // A game still running (UseFlag 1) is charged up to the given now rather than a
                // stored EndTime.
                DateTime endTime = paidGame.UseFlag == 1 ? now : DateTime.Parse(paidGame.EndTime);
                // An end before the start would give negative minutes, so it is clamped to zero.
                int useTime = Math.Max(HelperCommon.DateDiff("N", startTime, endTime), 0);
                // The per-minute cost uses integer division before rounding with TYPE_UPPER to
                // DeductUnit, so 61 minutes at PaidMoney 1000 gives 61000 / 60 = 1016 first.
                int deductMoney = HelperCommon.RoundMoney_Unit(useTime * paidGame.PaidMoney / 60, paidGame.DeductUnit, RECALC_TYPE.TYPE_UPPER);
                totalTime += HelperCommon.GetMoneyToTime(paidGame.DeductInfo, deductMoney, pcUseInfo.TicketMoney, pcUseInfo.TicketAvailTime);
            }
            return totalTime;
        }

        /// <summary>
        /// 사용중 유료게임 이름 목록
        /// </summary>
        public string GetPaidGameUseGameNameList(List<PaidGameUseInfo> paidGameUseList)
        {
            if (paidGameUseList == null)
                return "";

            // Only running games are listed, with duplicate names shown once and joined with ", ".
            // A null list gives "".
            return string.Join(", ", paidGameUseList.Where(game => game.UseFlag == 1).Select(game => game.ProgramName).Distinct());
        }

        private void EndRunningGames(int shopNo, int pcNo, string visitKey)
        {
            var conditions = new List<string>();
            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            param.Add("UseFlag", 0);
            param.Add("EndTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // With no visit key, no VisitKey condition is added, so the update covers every
            // matching row for the shop and PC.
            if (visitKey != null)
            {
                conditions.Add("VisitKey = @VisitKey");
                param.Add("VisitKey", visitKey);
            }

            // The all-PC statement is chosen only when pcNo is CallType.ALL and there is no visit
            // key. With a visit key, the condition-built query runs even for ALL.
            if (pcNo == (int)CallType.ALL && visitKey == null)
                dbConnection.Execute(ProcessSql.UpdatePaidGameUseAllPc, param);
            else
                dbConnection.Execute(queryManager.GetQuery(ProcessSql.UpdatePaidGameUseAll, conditions), param);
        }

        private void MoveToCalcList(int shopNo, int pcNo, string visitKey, string deleteQuery)
        {
            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            param.Add("VisitKey", visitKey);

            // The copy is always filtered by VisitKey. When the delete is the ended-games variant,
            // only UseFlag 0 rows are copied, matching what gets deleted, so running games stay in
            // the use list.
            string insertQuery = ProcessSql.InsertPaidGameCalcList + " AND VisitKey = @VisitKey";
            if (deleteQuery == ProcessSql.DeletePaidGameUseListEndVisitKey)
                insertQuery += " AND UseFlag = 0";

            // The insert must run before the delete; swapping them would remove the rows before
            // they are copied.
            dbConnection.Execute(insertQuery, param);
            dbConnection.Execute(deleteQuery, param);
        }
    }
}
