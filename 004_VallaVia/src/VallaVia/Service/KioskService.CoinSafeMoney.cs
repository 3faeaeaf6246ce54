/*
 * Computes a kiosk's safe money totals for a shop and kiosk by combining denomination counts from
 * a withdrawal record with the counts in the first row of a safe-info query. Counts are multiplied
 * by their face values and split into overall deposit, paper change, coin change, deposit paper
 * and deposit coin sums. The five results are returned through ref parameters.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using System.Collections.Generic;
using VallaVia.Model;
using VallaVia.Service;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        public void GetTotalKioskSafeMoney_Coin(int shopNo, int kioskNo, string regDate, KioskWithdrawInfo kioskWithdrawInfo, KioskChangeSet kioskChangeSet
            , ref int sumDepositMoney, ref int sumPaperMoney, ref int sumCoinMoney, ref int sumDepositPaperMoney, ref int sumDepositCoinMoney)
        {
            // The outputs are reset first, so they stay 0 when the query yields no row, the SQL is
            // null or an exception occurs before the loop.
            sumDepositMoney = 0;
            sumPaperMoney = 0;
            sumCoinMoney = 0;
            sumDepositPaperMoney = 0;
            sumDepositCoinMoney = 0;

            // Any exception below is caught and ignored, so callers receive the totals as set so
            // far instead of an error.
            try
            {
                // Paper deposits always count here. Coins are added only when CoinSafeUse is 1.
                // For example, 2 × 50000 + 3 × 1000 gives 103000, and with CoinSafeUse = 1 and 4 ×
                // 500 coins the sum becomes 105000.
                var depositSum = kioskWithdrawInfo.Deposit50000Cnt * 50000 + kioskWithdrawInfo.Deposit10000Cnt * 10000 + kioskWithdrawInfo.Deposit5000Cnt * 5000 + kioskWithdrawInfo.Deposit1000Cnt * 1000;
                if (kioskChangeSet.CoinSafeUse == 1)
                {
                    depositSum += kioskWithdrawInfo.Deposit500Cnt * 500 + kioskWithdrawInfo.Deposit100Cnt * 100;
                }
                var transferPaperSum = kioskWithdrawInfo.Transfer10000Cnt * 10000 + kioskWithdrawInfo.Transfer5000Cnt * 5000 + kioskWithdrawInfo.Transfer1000Cnt * 1000;
                var transferCoinSum = kioskWithdrawInfo.Transfer500Cnt * 500 + kioskWithdrawInfo.Transfer100Cnt * 100;
                // Unlike depositSum, these two split sums ignore CoinSafeUse, so coin deposits
                // always reach depositCoinSum.
                var depositPaperSum = kioskWithdrawInfo.Deposit50000Cnt * 50000 + kioskWithdrawInfo.Deposit10000Cnt * 10000 + kioskWithdrawInfo.Deposit5000Cnt * 5000 + kioskWithdrawInfo.Deposit1000Cnt * 1000;
                var depositCoinSum = kioskWithdrawInfo.Deposit500Cnt * 500 + kioskWithdrawInfo.Deposit100Cnt * 100;

                var sql = "";
                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("KioskNo", kioskNo);
                param.Add("EndTime", kioskWithdrawInfo.EndTime);
                param.Add("RegDate", regDate);

                var conn = new DbConnection();
                var queryManager = new QueryManager();
                var listSql = new List<string>();

                // With an empty EndTime, no range condition is added and GetQuery receives an
                // empty list.
                if (kioskWithdrawInfo.EndTime != "")
                {
                    listSql.Add("RegDate > @EndTime And RegDate <= @RegDate");
                }

                sql = queryManager.GetQuery(KioskSql.SelectKioskSafeInfo, listSql, null);
                if (sql != null)
                {
                    // Only the first returned row is used, because the loop breaks after it.
                    foreach (dynamic row in conn.Query<object>(sql, param))
                    {
                        // Each column passes through HelperCommon.NullVal with a fallback of 0
                        // before the int cast.
                        var insert50000Cnt = (int)HelperCommon.NullVal(row.Insert50000Cnt, 0);
                        var insert10000Cnt = (int)HelperCommon.NullVal(row.Insert10000Cnt, 0);
                        var insert5000Cnt = (int)HelperCommon.NullVal(row.Insert5000Cnt, 0);
                        var insert1000Cnt = (int)HelperCommon.NullVal(row.Insert1000Cnt, 0);
                        var insert500Cnt = (int)HelperCommon.NullVal(row.Insert500Cnt, 0);
                        var insert100Cnt = (int)HelperCommon.NullVal(row.Insert100Cnt, 0);

                        var change10000Cnt = (int)HelperCommon.NullVal(row.Change10000Cnt, 0);
                        var change5000Cnt = (int)HelperCommon.NullVal(row.Change5000Cnt, 0);
                        var change1000Cnt = (int)HelperCommon.NullVal(row.Change1000Cnt, 0);
                        var change500Cnt = (int)HelperCommon.NullVal(row.Change500Cnt, 0);
                        var change100Cnt = (int)HelperCommon.NullVal(row.Change100Cnt, 0);

                        // For example, 1 × 10000 inserted plus a depositSum of 105000 gives
                        // sumDepositMoney = 115000.
                        sumDepositMoney = insert50000Cnt * 50000 + insert10000Cnt * 10000 + insert5000Cnt * 5000 + insert1000Cnt * 1000 + insert500Cnt * 500 + insert100Cnt * 100 +
                        depositSum;
                        // Change counts add to the transfer sums: paper denominations from 10000
                        // down and coins of 500 and 100.
                        sumPaperMoney = change10000Cnt * 10000 + change5000Cnt * 5000 + change1000Cnt * 1000 + transferPaperSum;
                        sumCoinMoney = change500Cnt * 500 + change100Cnt * 100 + transferCoinSum;
                        sumDepositPaperMoney = insert50000Cnt * 50000 + insert10000Cnt * 10000 + insert5000Cnt * 5000 + insert1000Cnt * 1000 + depositPaperSum;
                        sumDepositCoinMoney = insert500Cnt * 500 + insert100Cnt * 100 + depositCoinSum;
                        break;
                    }
                }

            }
            catch
            {
            }

        }
    }
}
