/*
 * Looks up one kiosk's latest withdrawal record for a shop. It loads a named SQL statement from
 * QueryManager, runs it through Dapper with the shop and kiosk numbers as parameters, and copies
 * the first returned row's columns into a KioskWithdrawInfo. When the query text is null or no
 * rows come back, the caller gets the default-constructed object.
 */
using Dapper;
using Microsoft.CSharp;
using Newtonsoft.Json;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Runtime.CompilerServices;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        public KioskWithdrawInfo GetLatestKioskWithdrawInfo(int shopNo, int kioskNo)
        {
            // Created before the query, so a result exists even when nothing is copied into it.
            KioskWithdrawInfo result = new KioskWithdrawInfo();

            // Any exception from the connection, the query lookup or the mapping is rethrown to
            // the caller.
            try
            {
                DbConnection db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                // Parameter names must match the placeholders in the loaded SQL.
                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("KioskNo", kioskNo);

                string queryString = queryManager.GetQuery(KioskSql.SelectKioskWithdrawInfo);

                // A null query text skips the database call entirely.
                if (queryString != null)
                {
                    // Rows arrive as dynamic objects, so each column name below is resolved at
                    // runtime.
                    foreach (dynamic obj in db.Query<dynamic>(queryString, param))
                    {
                        // Each NullVal call passes 0 or an empty string as its second argument,
                        // matching the kind of the property.
                        result.KioskNo = HelperCommon.NullVal(obj.KioskNo, 0);
                        result.StartTime = HelperCommon.NullVal(obj.StartTime, "");
                        result.EndTime = HelperCommon.NullVal(obj.EndTime, "");
                        result.MaxKioskTid = HelperCommon.NullVal(obj.MaxKioskTid, "");
                        result.NextMoney = HelperCommon.NullVal(obj.NextMoney, 0);
                        result.Transfer10000Cnt = HelperCommon.NullVal(obj.transfer10000Cnt, 0);
                        result.Transfer5000Cnt = HelperCommon.NullVal(obj.transfer5000Cnt, 0);
                        result.Transfer1000Cnt = HelperCommon.NullVal(obj.transfer1000Cnt, 0);
                        result.Transfer500Cnt = HelperCommon.NullVal(obj.transfer500Cnt, 0);
                        result.Transfer100Cnt = HelperCommon.NullVal(obj.transfer100Cnt, 0);
                        result.Deposit50000Cnt = HelperCommon.NullVal(obj.Deposit50000Cnt, 0);
                        result.Deposit10000Cnt = HelperCommon.NullVal(obj.Deposit10000Cnt, 0);
                        result.Deposit5000Cnt = HelperCommon.NullVal(obj.Deposit5000Cnt, 0);
                        result.Deposit1000Cnt = HelperCommon.NullVal(obj.Deposit1000Cnt, 0);
                        result.Deposit500Cnt = HelperCommon.NullVal(obj.Deposit500Cnt, 0);
                        result.Deposit100Cnt = HelperCommon.NullVal(obj.Deposit100Cnt, 0);
                        // Only the first row is used, and any further rows are ignored.
                        break;
                    }
                }
            }catch { throw; }
            return result;
        }

    }
}
