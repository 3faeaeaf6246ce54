/*
 * Loads the change-dispensing settings for one shop and kiosk into a KioskChangeSet. It looks up a
 * stored SQL text through QueryManager and runs it with Dapper, passing ShopNo and KioskNo. It
 * copies the columns of the first returned row onto the object. Any exception is caught and
 * discarded, so the caller always receives an object rather than an error.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;

namespace VallaVia.Service
{
    public partial class CommonService
    {

        /// <summary>
        /// 키오스크 거스름돈 설정 정보 가져오기
        /// </summary>
        public KioskChangeSet GetKioskChangeSet(int shopNo, int kioskNo)
        {
            // Created before the try so it can be returned when the query text is null, no row
            // comes back, or an exception occurs; in those cases its initial values are kept.
            KioskChangeSet changes = new KioskChangeSet();
            try
            {
                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();

                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("KioskNo", kioskNo);

                string query = qm.GetQuery(KioskSql.SelectKioskChangeSet);

                // When no query text is found, no database call is made.
                if (query != null)
                {
                    foreach (dynamic row in db.Query<dynamic>(query, parameters))
                    {
                        // Each column goes through HelperCommon.NullVal with 0 as the fallback
                        // argument.
                        changes.PaperChangeA = HelperCommon.NullVal(row.PaperChangeA, 0);
                        changes.PaperChangeB = HelperCommon.NullVal(row.PaperChangeB, 0);
                        changes.PaperChangeC = HelperCommon.NullVal(row.PaperChangeC, 0);
                        changes.Use500 = HelperCommon.NullVal(row.Use500, 0);
                        changes.Use100 = HelperCommon.NullVal(row.Use100, 0);
                        changes.LackNotice = HelperCommon.NullVal(row.LackNotice, 0);
                        changes.Alert10000 = HelperCommon.NullVal(row.Alert10000, 0);
                        changes.Alert5000 = HelperCommon.NullVal(row.Alert5000, 0);
                        changes.Alert1000 = HelperCommon.NullVal(row.Alert1000, 0);
                        changes.Alert500 = HelperCommon.NullVal(row.Alert500, 0);
                        changes.Alert100 = HelperCommon.NullVal(row.Alert100, 0);
                        changes.AlertUse = HelperCommon.NullVal(row.AlertUse, 0);
                        changes.AlertUseLimit = HelperCommon.NullVal(row.AlertUseLimit, 0);
                        changes.CoinSafeUse = HelperCommon.NullVal(row.CoinSafeUse, 0);
                        changes.CoinOutUse = HelperCommon.NullVal(row.CoinOutUse, 0);
                        // Only the first row is read; any further rows are ignored.
                        break;
                    }

                }
            }
            catch (Exception)
            {
            }
            // If an exception occurs partway through the copying, the fields set before it keep
            // their values and the rest keep their initial ones.
            return changes;
        }


    }
}
