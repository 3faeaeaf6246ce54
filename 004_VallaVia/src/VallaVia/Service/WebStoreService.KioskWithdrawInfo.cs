/*
 * Loads the latest cash-machine state for one shop and kiosk into a KioskWithdrawInfo: end and
 * start times, the highest kiosk TID, the next amount, and per-denomination transfer and deposit
 * counts. The method builds the ShopNo and KioskNo parameters, gets the SQL text from
 * QueryManager, and runs it through DbConnection. It copies fields from the first returned row
 * only, replacing null columns with 0 or an empty string through HelperCommon.NullVal.
 */
using Dapper;
using VallaVia.Common;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// 키오스크 입출금기 작동을 위한 데이터 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="kioskNo"></param>
        /// <returns></returns>
        public KioskWithdrawInfo GetLatestKioskWithdrawInfo(int shopNo, int kioskNo)
        {
            // The object is created before the query, so callers get a default-valued instance
            // rather than null when no row is read.
            KioskWithdrawInfo kioskWithdrawInfo = new KioskWithdrawInfo();
            try
            {
                DbConnection dbConn = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters parameters = new DynamicParameters();

                // These names must match the placeholders in the SQL text returned for
                // SelectKioskWithdrawInfo.
                parameters.Add("ShopNo", shopNo);
                parameters.Add("KioskNo", kioskNo);

                // SQL 조회 
                var qry = queryManager.GetQuery(KioskSql.SelectKioskWithdrawInfo);

                // When no query text is found, nothing is run and the default object is returned.
                if (qry != null)
                {
                    var results = dbConn.Query<dynamic>(qry, parameters);

                    foreach (var row in results)
                    {
                        // Each NullVal call substitutes the given default when the column is null,
                        // so a missing count reads as 0.
                        kioskWithdrawInfo.KioskNo = HelperCommon.NullVal(row.KioskNo, 0);
                        kioskWithdrawInfo.StartTime = HelperCommon.NullVal(row.StartTime, "");
                        kioskWithdrawInfo.EndTime = HelperCommon.NullVal(row.EndTime, "");

                        kioskWithdrawInfo.MaxKioskTid = HelperCommon.NullVal(row.MaxKioskTid, "");

                        kioskWithdrawInfo.NextMoney = HelperCommon.NullVal(row.NextMoney, 0);
                        kioskWithdrawInfo.Transfer10000Cnt = HelperCommon.NullVal(row.transfer10000Cnt, 0);
                        kioskWithdrawInfo.Transfer5000Cnt = HelperCommon.NullVal(row.transfer5000Cnt, 0);
                        kioskWithdrawInfo.Transfer1000Cnt = HelperCommon.NullVal(row.transfer1000Cnt, 0);
                        kioskWithdrawInfo.Transfer500Cnt = HelperCommon.NullVal(row.transfer500Cnt, 0);
                        kioskWithdrawInfo.Transfer100Cnt = HelperCommon.NullVal(row.transfer100Cnt, 0);

                        kioskWithdrawInfo.Deposit50000Cnt = HelperCommon.NullVal(row.Deposit50000Cnt, 0);
                        kioskWithdrawInfo.Deposit10000Cnt = HelperCommon.NullVal(row.Deposit10000Cnt, 0);
                        kioskWithdrawInfo.Deposit5000Cnt = HelperCommon.NullVal(row.Deposit5000Cnt, 0);
                        kioskWithdrawInfo.Deposit1000Cnt = HelperCommon.NullVal(row.Deposit1000Cnt, 0);
                        kioskWithdrawInfo.Deposit500Cnt = HelperCommon.NullVal(row.Deposit500Cnt, 0);
                        kioskWithdrawInfo.Deposit100Cnt = HelperCommon.NullVal(row.Deposit100Cnt, 0);
                        // Only the first row is used, and any further rows are ignored.
                        break;
                    }
                }
            }
            catch { throw; }

            return kioskWithdrawInfo;
        }
    }
}
