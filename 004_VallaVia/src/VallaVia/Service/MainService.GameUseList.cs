/*
 * Lists the game-program runs logged for a shop PC visit. It picks a member or guest log query by
 * grade and runs it with one shared parameter set. Each row becomes a name, start, end and
 * elapsed-use entry, and rows flagged as in use get the current local time as their end.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using System.Dynamic;

using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class MainService
    {
        public List<ResultGameUseList> GetGameUseList(int shopNo, int pcNo, string visitKey, int memNo, int gradeNo, string startDate, string endDate)
        {
            List<ResultGameUseList> ResultList = new List<ResultGameUseList>();
            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();
            string queryString;
            // All seven parameters are added whichever query runs, and GuestGradeNo is always 1.
            DynamicParameters dp = new DynamicParameters();
            dp.Add("ShopNo", shopNo);
            dp.Add("PcNo", pcNo);
            dp.Add("VisitKey", visitKey);
            dp.Add("MemNo", memNo);
            dp.Add("GuestGradeNo", 1);
            dp.Add("StartDate", startDate);
            dp.Add("EndDate", endDate);

            // Grades above 1 use the member log query, while 1, 0 or negative grades use the guest
            // query.
            if (gradeNo > 1)
            {
                queryString = qm.GetQuery(PcUseInfoSql.SelectMemberGameLog);
            }
            else
            {
                queryString = qm.GetQuery(PcUseInfoSql.SelectGuestGameLog);
            }
            // When no query text comes back, the loop is skipped and an empty list is returned.
            if (queryString != null)
            {
                foreach (var row in dbCon.Query<dynamic>(queryString, dp))
                {
                    string ChangedStartTime = HelperCommon.NullVal(row.StartTime, "");
                    string ChangedEndTime = HelperCommon.NullVal(row.EndTime, "");
                    int UseFlag = HelperCommon.NullVal(row.UseFlag, 0);
                    // For a row with UseFlag 1, the end is replaced by now, in the same text
                    // format. A 14:00 start read at 14:25 therefore measures up to 14:25.
                    if (UseFlag == 1)
                    {
                        DateTime dateTime = DateTime.Now;
                        ChangedEndTime = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
                    }

                    // UseTime is worked out from the start and end strings after that
                    // substitution, by parsing both and passing them to HelperCommon.DateDiff with
                    // the "N" unit.
                    ResultGameUseList rlt = new ResultGameUseList()
                    {
                        GameName = HelperCommon.NullVal(row.ProgramName, ""),
                        StartTime = ChangedStartTime,
                        EndTime = ChangedEndTime,
                        UseTime = HelperCommon.DateDiff("N", DateTime.Parse(ChangedStartTime), DateTime.Parse(ChangedEndTime))
                    };
                    ResultList.Add(rlt);
                }
            }

            return ResultList;
        }
    }
}
