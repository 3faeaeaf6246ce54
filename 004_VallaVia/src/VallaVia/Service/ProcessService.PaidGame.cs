/*
 * Records the start of a paid-game session for one PC. It builds a PaidGameUseInfo from the client
 * process entry and the game's price and deduction settings, and hands it back through the out
 * parameter. It then inserts that record as one row, together with the shop, PC, visit, ticket,
 * member and grade keys.
 */
using Dapper;
using System;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class ProcessService
    {
        /// <summary>
        /// 유료게임 사용 시작 기록. 같은 게임이 이미 실행 중(paidGameCount > 0)이고 1회만 차감(DeductOnlyOne)이면 차감하지 않는다.
        /// </summary>
        public void SetPaidGameUseStart(int shopNo, int pcNo, ReceiveClientProcess list, PcInfoDetail pcUseInfo, PaidGameInfo paidInfo, int paidGameCount, DateTime now, out PaidGameUseInfo paidGameUseInfo)
        {
            // Start and end time get the same second-precision string, so a freshly inserted row
            // shows zero elapsed time.
            string startTime = now.ToString("yyyy-MM-dd HH:mm:ss");
            // CalcFlag is 0 only when the game deducts once and another run of it is already
            // counted. For example, DeductOnlyOne 1 with paidGameCount 2 gives 0, and
            // DeductOnlyOne 1 with paidGameCount 0 gives 1. DeductOnlyOne 0 gives 1 for any count.
            paidGameUseInfo = new PaidGameUseInfo
            {
                State = list.State,
                IDX = HelperCommon.GetTicketKey(pcNo),
                Uid = list.Uid,
                Hwnd = list.Handle,
                GameID = paidInfo.GameID,
                ProgramName = paidInfo.ProgramName,
                PaidMoney = paidInfo.PaidMoney,
                StartTime = startTime,
                EndTime = startTime,
                UseFlag = 1,
                CalcFlag = (paidInfo.DeductOnlyOne == 1 && paidGameCount > 0) ? 0 : 1,
                DeductInfo = paidInfo.DeductInfo,
                DeductUnit = paidInfo.DeductUnit,
                DeductOnlyOne = paidInfo.DeductOnlyOne,
                GroupNo = paidInfo.GroupNo,
                GroupDeductOnlyOne = paidInfo.GroupDeductOnlyOne,
                RegDate = now,
            };

            // The parameters start from the properties of paidGameUseInfo; the Adds below supply
            // the extra values the insert query takes.
            var param = new DynamicParameters(paidGameUseInfo);
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            param.Add("VisitKey", pcUseInfo.VisitKey);
            param.Add("TicketKey", pcUseInfo.TicketKey);
            param.Add("MemNo", pcUseInfo.MemNo);
            param.Add("GradeNo", pcUseInfo.GradeNo);
            param.Add("AutoType", 0);

            // The insert runs at once on a new connection, and the affected-row count Execute
            // returns is not used.
            new DbConnection().Execute(new QueryManager().GetQuery(ProcessSql.InsertPaidGameUseList), param);
        }
    }
}
