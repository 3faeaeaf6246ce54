/*
 * Looks up a member by shop number, member ID and password through a named SQL query and returns
 * the matched member number, or 0 when no row matches.
 */
using System.Collections.Generic;
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        public int GetMemberCheck(int shopNo, string searchMemID, string memPassword)
        {
            int result = 0;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("Search_MemID", searchMemID);
                dynamicParameters.Add("MemPassword", memPassword);
                string query = queryManager.GetQuery(MemberSql.SelectMemberCheck);
                // If no query text is found, the database is never called and 0 is returned.
                if (query != null)
                {
                    IEnumerable<dynamic> data = dbConnection.Query<dynamic>(query, dynamicParameters);
                    // Each row overwrites result, so with several matches the last row's MemNo is
                    // returned.
                    foreach (dynamic item in data)
                    {
                        result = (int)HelperCommon.NullVal(item.MemNo, 0);
                    }
                }
            }
            catch
            {
            }
            // Exceptions are swallowed, so this returns whatever result held when one occurred,
            // which is 0 if no row had been read.
            return result;
        }
    }
}
