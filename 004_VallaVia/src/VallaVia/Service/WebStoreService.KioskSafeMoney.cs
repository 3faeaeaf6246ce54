/*
 * Reads one kiosk's safe log row for a shop and returns its deposit, paper and coin amounts
 * through out parameters.
 */
using Dapper;
using System.Security.Cryptography;
using Newtonsoft.Json;
using VallaVia.Core.SQL;


namespace VallaVia.Service
{
    public partial class WebStoreService
    {

        /// <summary>
        /// Returns 1 when the query yields at least one row and 0 otherwise; in the 0 case all
        /// three amounts stay 0.
        /// </summary>
        public int GetKioskSafeMoeny(int shopNo, int kioskNo, out int depositSafe, out int paperSafe, out int coinSafe)
        {

            int result = 0;

            // Out parameters must be assigned on every path, including when no query text is
            // found.
            depositSafe = 0;
            paperSafe = 0;
            coinSafe = 0;


            DbConnection db = new DbConnection();
            QueryManager queryManager = new QueryManager();


            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("ShopNo", shopNo);
            parameters.Add("KioskNo", kioskNo);


            string sql = queryManager.GetQuery(KioskSql.SelectLastKioskSafeLog);

            // With no query text, the database is never called and 0 is returned.
            if (sql != null)
            {

                foreach (var item in db.Query<dynamic>(sql, parameters))
                {
                    result = 1;
                    depositSafe = HelperCommon.NullVal(item.DepositSafe, 0);

                    paperSafe = HelperCommon.NullVal(item.PaperSafe, 0);
                    coinSafe = HelperCommon.NullVal(item.CoinSafe, 0);
                    // Only the first row is read.
                    break;
                }


            }

            return result;
        }

    }

   
}
