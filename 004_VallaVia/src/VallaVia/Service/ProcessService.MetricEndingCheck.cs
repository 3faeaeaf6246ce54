/*
 * Looks up the shop's metric-check row for a client process by name, caption and class, returning
 * its ID and giving back program name, popup minimum time and popup URL as out values.
 */
using System.Security.Cryptography;
using VallaVia.Core;
using VallaVia.Core.SQL;
using Dapper;

namespace VallaVia.Service
{
    public partial class ProcessService
    {
        public int GetMetricCheck(int shopNo, ReceiveClientProcess list, out string programName, out int endingMinTime, out string endingUrl)
        {
            // When the query text is unavailable or no row matches, callers get zero and empty
            // strings; C# also requires every out value to be set before returning.
            int procId = 0;
            programName = string.Empty;
            endingMinTime = 0;
            endingUrl = string.Empty;

            DbConnection db = new DbConnection();
            QueryManager queryManager = new QueryManager();

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("ProcessName", list.Name);
            parameters.Add("Caption", list.WindowName);
            parameters.Add("ClassName", list.ClassName);

            string sqlCommand = queryManager.GetQuery(ProcessSql.SelectMetricCheck, null, null);

            if (sqlCommand != null)
            {
                var processInfo = db.Query<dynamic>(sqlCommand, parameters);
                // Each row overwrites the previous one, so with several matches the last row wins.
                foreach (var item in processInfo)
                {
                    procId = HelperCommon.NullVal(item.ID, 0);
                    programName = HelperCommon.NullVal(item.ProgramName, "");
                    endingMinTime = HelperCommon.NullVal(item.PopupMinTime, 0);
                    endingUrl = HelperCommon.NullVal(item.PopupUrl, "");
                }
            }

            return procId;
        }
    }
}
