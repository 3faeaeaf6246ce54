/*
 * Looks up a client process for a shop by its name, window caption and class name, and returns the
 * matching row's ID, with 0 meaning no match. Both methods bind the same four Dapper parameters,
 * fetch SQL text by key from QueryManager, run it, and copy columns from the result rows into the
 * return value and out parameters.
 */
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class ProcessService
    {
        /// <summary>
        /// 게임 등급점검 => GAME_RATING_CHECK
        /// </summary>
        public int GetGameRatingCheck(int shopNo, ReceiveClientProcess list, out string programName, out int ageLevel)
        {
            int gameCheck = 0;
            programName = "";
            // ageLevel is 5 when no row matches, but a matching row with a null AgeLevel gives 0,
            // not 5.
            ageLevel = 5;

            var dbManager = new DbConnection();
            var queryManager = new QueryManager();

            string query = "";

            // 파라미터
            var parameters = new DynamicParameters();

            parameters.Add("@ShopNo", shopNo);
            parameters.Add("@ProcessName", list.Name);
            parameters.Add("@Caption", list.WindowName);
            parameters.Add("@ClassName", list.ClassName);

            query = queryManager.GetQuery(ProcessSql.SelectGameRatingCheck);

            // If no SQL text is found for the key, the lookup is skipped and the defaults are
            // returned: 0, an empty name and age 5.
            if (query != null)
            {
                var gameData = dbManager.Query<dynamic>(query, parameters);
                // Each row overwrites the outputs, so with several matches the last row's values
                // are returned.
                foreach (var item in gameData)
                {
                    gameCheck = HelperCommon.NullVal(item.GameID, 0);
                    programName = HelperCommon.NullVal(item.ProgramName, "");
                    ageLevel = HelperCommon.NullVal(item.AgeLevel, 0);
                }
            }
            return gameCheck;
        }

        /// <summary>
        /// 유해사이트 차단 METRIC, METRIC_GAME, DISMETRIC 테이블 체크
        /// </summary>
        public int GetMetricCheck(string tableName, int shopNo, ReceiveClientProcess list, out string programName)
        {
            int metricCheck = 0;
            programName = "";


            DbConnection dbManager = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string query = null;

            // 파라미터
            var parameters = new DynamicParameters();

            parameters.Add("@ShopNo", shopNo);
            parameters.Add("@ProcessName", list.Name);
            parameters.Add("@Caption", list.WindowName);
            parameters.Add("@ClassName", list.ClassName);

            // tableName is compared case-sensitively; any other value leaves query null, so the
            // method returns 0 with an empty name.
            if (tableName == "DisMetric")
            {
                query = queryManager.GetQuery(ProcessSql.SelectDisMetricCheck);
            }
            else if (tableName == "Metric")
            {
                query = queryManager.GetQuery(ProcessSql.SelectMetricCheck);
            }
            else if (tableName == "MetricGame")

            {
                query = queryManager.GetQuery(ProcessSql.SelectMetricGameCheck);
            }

            if (query != null)
            {
                var metricData = dbManager.Query<dynamic>(query, parameters);
                foreach (var item in metricData)
                {
                    metricCheck = HelperCommon.NullVal(item.ID, 0);
                    programName = HelperCommon.NullVal(item.ProgramName, "");

                    // For MetricGame the name comes from the ProgramName_Metric column and
                    // replaces the ProgramName just read.
                    if (tableName == "MetricGame")
                    {
                        programName = HelperCommon.NullVal(item.ProgramName_Metric, "");
                    }

                }
            }
            return metricCheck;
        }
    }
}
