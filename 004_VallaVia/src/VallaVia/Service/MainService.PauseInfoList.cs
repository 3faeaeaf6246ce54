/*
 * Builds a list of pause-log entries for one shop, PC, visit and member within a date range. The
 * caller's grade picks either a member or a guest SQL text from QueryManager. Dapper runs that
 * query with a single parameter set. Each returned row becomes a ResultPauseInfoList whose pause
 * length is computed from its start and end times.
 */
using VallaVia.Core;
using VallaVia.Core.SQL;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class MainService
    {
        #region 일시정지 정보
        /// <summary>
        /// 일시정지 사용 정보
        /// </summary>
        /// <param name="shopNo">점포 번호</param>
        /// <param name="pcNo">PC 번호</param>
        /// <param name="visitKey">방문코드</param>
        /// <param name="memNo">회원 번호</param>
        /// <param name="gradeNo">회원 등급 번호</param>
        /// <param name="startDate">검색 시작 일자</param>
        /// <param name="endDate">검색 종료 일자</param>
        /// <returns>resultPauseInfo 객체 </returns>
        public List<ResultPauseInfoList> GetPauseInfoList(int shopNo, int pcNo, string visitKey, int memNo, int gradeNo, string startDate, string endDate)
        {
            List<ResultPauseInfoList> resultPauseInfo = new List<ResultPauseInfoList>();
            DbConnection db = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string query;
            var dynamicParamet = new Dapper.DynamicParameters();

            dynamicParamet.Add("ShopNo", shopNo);
            dynamicParamet.Add("PcNo", pcNo);
            dynamicParamet.Add("VisitKey", visitKey);
            dynamicParamet.Add("MemNo", memNo);
            // This is bound as a fixed 1, not the caller's gradeNo; the grade only decides which
            // query below runs.
            dynamicParamet.Add("GuestGradeNo", 1);
            dynamicParamet.Add("StartDate", startDate);
            dynamicParamet.Add("EndDate", endDate);

            // Grades above 1 read the member log; a grade of 1, zero or a negative grade reads the
            // guest log.
            if (gradeNo > 1)
            {
                query = queryManager.GetQuery(PauseInfoSql.SelectMemberPauseInfoLog);
            }
            else
            {
                query = queryManager.GetQuery(PauseInfoSql.SelectGuestPauseInfoLog);
            }


            // When no query text comes back, the call skips the database and returns the empty
            // list.
            if (query != null)
            {
                var pauseInfoListValues = db.Query<dynamic>(query, dynamicParamet);
                foreach (var pauseInfoListValue in pauseInfoListValues)
                {
                    string startTime = HelperCommon.NullVal(pauseInfoListValue.StartTime, "");
                    string endTime = HelperCommon.NullVal(pauseInfoListValue.EndTime, "");
                    int pauseFlag = HelperCommon.NullVal(pauseInfoListValue.PauseFlag, 0);

                    // For a row flagged 1, the stored end time is replaced with the current local
                    // time. For example, a start of 10:00 read at 10:25 is measured up to 10:25.
                    if (pauseFlag == 1)
                    {
                        endTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }

                    ResultPauseInfoList resultPauseInfoList = new ResultPauseInfoList();
                    resultPauseInfoList.StartTime = startTime;
                    resultPauseInfoList.EndTime = endTime;
                    // DateTime.Parse throws FormatException on an empty string. So a row with no
                    // StartTime, or an unflagged row with no EndTime, ends the whole call with
                    // that exception.
                    resultPauseInfoList.PauseTime = HelperCommon.DateDiff("N", DateTime.Parse(startTime), DateTime.Parse(endTime));
                    resultPauseInfoList.RegAdmin = HelperCommon.NullVal(pauseInfoListValue.RegAdmin, "");

                    resultPauseInfo.Add(resultPauseInfoList);
                }
            }

            return resultPauseInfo;
        }
        #endregion
    }
}
