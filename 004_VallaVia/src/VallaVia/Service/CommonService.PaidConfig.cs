/*
 * Loads a shop's paid-service defaults into a PaidDefault, returning a freshly constructed
 * instance when no query text is found, no row comes back or anything throws.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        public PaidDefault GetConfigPaid(int shopNo)
        {
            PaidDefault config = new PaidDefault();
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                // If GetQuery yields null, the database is not queried and the new PaidDefault is
                // returned as is.
                var sqlQuery = queryManager.GetQuery(SalesTicketSql.SelectPaidDefault, null, null);
                if (sqlQuery != null)
                {
                    // The shop number is bound under the name ShopNo, so the SQL text must use
                    // that name.
                    var result = dbConnection.Query<dynamic>(sqlQuery, parameters);
                    foreach (var item in result)
                    {
                        // Each column goes through NullVal with 0 as the fallback value.
                        config.DeductTime = HelperCommon.NullVal(item.DeductTime, 0);
                        config.DeductNotice = HelperCommon.NullVal(item.DeductNotice, 0);
                        config.MaxServiceTime = HelperCommon.NullVal(item.MaxServiceTime, 0);
                        config.MaxFreeStart = HelperCommon.NullVal(item.MaxFreeStart, 0);
                        config.CancelTime = HelperCommon.NullVal(item.CancelTime, 0);
                        config.PrePaidExpire = HelperCommon.NullVal(item.PrePaidExpire, 0);
                        // Only the first row is read; any further rows are ignored.
                        break;
                    }
                }
            }
            catch
            {

            }
            // Exceptions are swallowed above, so fields assigned before a failure are kept beside
            // the constructor's values for the rest.
            return config;
        }
    }
}
