/*
 * Two lookups each fetch one string by shop number. Each builds its own DbConnection and
 * QueryManager, binds the number as a named parameter and runs a single scalar query. A missing
 * query text, a null result and any exception all come back as an empty string, so callers cannot
 * tell these cases apart.
 */
using Dapper;
using VallaVia.Core.SQL;
using System;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        // ShopName 획득
        public string GetShopName(int shopNo)
        {
            // Starts empty, so the method returns "" when the query text is not found.
            string shopName = "";
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                //선언부
                var parameters = new DynamicParameters();

                // With Dapper, the query text must use this same name for the value to be bound.
                parameters.Add("ShopNo", shopNo);

                var MasterSql = queryManager.GetQuery(CommonSql.SelectPcbangInfo);
                if (MasterSql != null)
                {
                    // A null scalar result becomes "" instead of null.
                    shopName = dbConnection.ExecuteScalarQuery<String>(MasterSql, parameters) ?? "";
                }
            }
            catch (Exception)
            {
                // The exception is swallowed, and the caller gets the same "" as for a null
                // result.
                shopName = "";
            }

            return shopName;
        }
        // AccessAdmin 획득
        public string GetMainCounterAccessAdmin(int shopNo)
        {
            string accessAdmin = "";
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                //선언부
                var parameters = new DynamicParameters();

                parameters.Add("ShopNo", shopNo);

                var MasterSql = queryManager.GetQuery(CommonSql.SelectMainCounterAccessAdmin);
                if (MasterSql != null)
                {
                    // Uses the same pattern as GetShopName, reading a different query by its key.
                    accessAdmin = dbConnection.ExecuteScalarQuery<String>(MasterSql, parameters)??"";
                }
            }
            catch (Exception)
            {
                accessAdmin = "";
            }

            return accessAdmin;
        }
    }
}
