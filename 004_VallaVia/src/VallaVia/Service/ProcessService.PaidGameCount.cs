/*
 * Reads paid-game usage counts for a shop visit through Dapper. Each method fetches its SQL text
 * by key from QueryManager and opens its own DbConnection. GetPaidGameUseCnt passes several counts
 * back through out parameters and reports whether the game is in use. GetPaidGameGroupUseCnt
 * returns a single scalar count for a game group.
 */
using Dapper;
using VallaVia.Core.SQL;
using static VallaVia.Core.SQL.ProcessSql;

namespace VallaVia.Service
{
    public partial class ProcessService
    {
        public bool GetPaidGameUseCnt(int shopNo, int pcNo, ReceiveClientProcess list, string visitKey, int gameID, out int totalCnt, out int totalUseCnt, out int equalUseCnt, out int anotherUseCnt)
        {
            int useCnt = 0;
            totalCnt = 0;
            totalUseCnt = 0;
            equalUseCnt = 0;
            anotherUseCnt = 0;

            string notGameID = "";

            // IDs 1570 and 1684 are sent together as the exclusion list, so either one excludes
            // both; any other ID excludes only itself.
            if (gameID == 1570 || gameID == 1684)
            {
                notGameID = "1570, 1684";
            }
            else
            {
                notGameID = gameID.ToString();
            }

            DbConnection conn = new DbConnection();
            QueryManager qm = new QueryManager();
            string query = "";

            DynamicParameters param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("VisitKey", visitKey);
            param.Add("PcNo", pcNo);
            param.Add("Uid", list.Uid);
            param.Add("Hwnd", list.Handle);
            param.Add("GameID", gameID);
            param.Add("NotGameID", notGameID);
            query = qm.GetQuery(ProcessSql.SelectPaidGameUseCnt);
            // When no query text is found, no database call is made, every out count stays zero
            // and the method returns false.
            if (query != null)
            {
                var result = conn.Query<dynamic>(query, param);
                // With several rows the last row's values win; with no rows every count keeps its
                // zero.
                foreach (var resultItem in result)
                {
                    useCnt = HelperCommon.NullVal(resultItem.UseCnt, 0);
                    totalCnt = HelperCommon.NullVal(resultItem.TotalCnt, 0);
                    totalUseCnt = HelperCommon.NullVal(resultItem.TotalUseCnt, 0);
                    equalUseCnt = HelperCommon.NullVal(resultItem.EqualUseCnt, 0);
                    anotherUseCnt = HelperCommon.NullVal(resultItem.AnotherUseCnt, 0);
                }
            }

            // Only UseCnt decides the result; the out counts do not affect it.
            return useCnt > 0;
        }

        public int GetPaidGameGroupUseCnt(int shopNo, string visitKey, int groupNo)
        {
            int useCnt = 0;
            try
            {
                DbConnection conn = new DbConnection();
                QueryManager qm = new QueryManager();
                string query = "";

                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("VisitKey", visitKey);
                param.Add("GroupNo", groupNo);
                query = qm.GetQuery(ProcessSql.SelectPaidGameGroupUseCnt);
                if (query != null)
                {
                    useCnt = conn.ExecuteScalarQuery<int>(query, param);
                }

            }
            catch
            {

            }
            return useCnt;
        }
    }
}
