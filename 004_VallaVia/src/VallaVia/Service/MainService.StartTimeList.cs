/*
 * Reads a shop's start-time change history for one visit and member between two dates, picks a
 * member or guest log query by grade, and maps each returned row to a list entry.
 */
using System.Collections.Generic;
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class MainService
    {
        /// <summary>
        /// 시작 시간 변경 이력 조회
        /// </summary>
        public List<ResultStartTimeList> GetStartTimeList(int shopNo, string visitKey, int memNo, int gradeNo, string startDate, string endDate)
        {
            List<ResultStartTimeList> resultList = new List<ResultStartTimeList>();

            DbConnection conn = new DbConnection();
            QueryManager qm = new QueryManager();
            string query;

            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("ShopNo", shopNo);
            parameter.Add("VisitKey", visitKey);
            parameter.Add("MemNo", memNo);
            // The guest grade parameter is always sent as 1, whatever gradeNo holds.
            parameter.Add("GuestGradeNo", 1);
            parameter.Add("StartDate", startDate);
            parameter.Add("EndDate", endDate);

            // Grades above 1 read the member log, while 1, 0 or negative values use the guest log.
            if (gradeNo > 1)
            {
                query = qm.GetQuery(PcUseInfoSql.SelectMemberStartTimeLog, null, null);
            }
            else
            {
                query = qm.GetQuery(PcUseInfoSql.SelectGuestStartTimeLog, null, null);
            }

            // If no query text comes back, the database is not queried and an empty list is
            // returned.
            if (query != null)
            {
                foreach (dynamic row in conn.Query<dynamic>(query, parameter))
                {

                    // Each column goes through HelperCommon.NullVal with "" as its fallback value.
                    ResultStartTimeList logResult = new ResultStartTimeList()
                    {
                        RegDate = HelperCommon.NullVal(row.RegDate, ""),
                        BeforeStartTime = HelperCommon.NullVal(row.BeforeStartTime, ""),
                        AfterStartTime = HelperCommon.NullVal(row.AfterStartTime, ""),
                        RegAdmin = HelperCommon.NullVal(row.RegAdmin, "")
                    };
                    resultList.Add(logResult);
                }
            }

            return resultList;
        }
    }
}
