/*
 * Computes three cash totals for one kiosk: deposited notes, paper notes and coins. It adds the
 * note and coin counts from the first row of a safe-info query to the counts already held in the
 * caller's KioskWithdrawInfo. The results go back through the three ref parameters, and no value
 * is returned.
 */
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Data;
using static Dapper.SqlMapper;


namespace VallaVia.Service
{
    public partial class KioskService
    {
        /// <summary>
        /// 키오스크 안전금고 입금총액
        /// </summary>
        public void GetTotalKioskSafeMoney(int shopNo, int kioskNo, String regDate, KioskWithdrawInfo kioskWithdrawInfo, ref int sumDepositMoney, ref int sumPaperMoney, ref int sumCoinMoney)
        {
            // Zeroing first means the caller gets 0 for all three totals when no row comes back,
            // the query is null, or an exception is thrown before the sums are assigned.
            sumDepositMoney = 0;
            sumPaperMoney = 0;
            sumCoinMoney = 0;

            try
            {
                // Each count is multiplied by its face value. For example, Deposit50000Cnt 1 and
                // Deposit1000Cnt 2 give 50000 + 2000 = 52000.
                int BillErrorMoney = (kioskWithdrawInfo.Deposit50000Cnt * 50000)
                   + (kioskWithdrawInfo.Deposit10000Cnt * 10000)
                   + (kioskWithdrawInfo.Deposit5000Cnt * 5000)
                   + (kioskWithdrawInfo.Deposit1000Cnt * 1000);

                // Only the transferred 10000, 5000 and 1000 counts count toward the paper total.
                int PaperErrorMonty = (kioskWithdrawInfo.Transfer10000Cnt * 10000)
                     + (kioskWithdrawInfo.Transfer5000Cnt * 5000)
                     + (kioskWithdrawInfo.Transfer1000Cnt * 1000);

                // The transferred 500 and 100 counts feed the coin total.
                int CoinErrorMoney = (kioskWithdrawInfo.Transfer500Cnt * 500)
                   + (kioskWithdrawInfo.Transfer100Cnt * 100);


                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                var parameter = new Dapper.DynamicParameters();
                parameter.Add("@ShopNo", shopNo, DbType.Int32);
                parameter.Add("@KioskNo", kioskNo, DbType.Int32);
                parameter.Add("@EndTime", kioskWithdrawInfo.EndTime, DbType.String);
                parameter.Add("@RegDate", regDate, DbType.String);

                var whereQueryList = new List<string>();
                // With an empty EndTime no date-range condition is added, though @EndTime is still
                // passed as a parameter.
                if (kioskWithdrawInfo.EndTime != "")
                {
                    whereQueryList.Add("RegDate > @EndTime And RegDate <= @RegDate");
                }

                // GetQuery may return null, and then the database is never queried.
                var query = queryManager.GetQuery(KioskSql.SelectKioskSafeInfo, whereQueryList);

                if (query != null)
                {
                    var iteratorList = dbConnection.Query<dynamic>(query, parameter);

                    // Only the first row is read because of the break below, and extra rows are
                    // ignored.
                    foreach (var iteratorRow in iteratorList)
                    {
                        int InDepositCnt50000 = HelperCommon.NullVal(iteratorRow.Insert50000Cnt, 0);
                        int InDepositCnt10000 = HelperCommon.NullVal(iteratorRow.Insert10000Cnt, 0);
                        int InDepositCnt5000 = HelperCommon.NullVal(iteratorRow.Insert5000Cnt, 0);
                        int InDepositCnt1000 = HelperCommon.NullVal(iteratorRow.Insert1000Cnt, 0);
                        int InDepositCnt500 = HelperCommon.NullVal(iteratorRow.Insert500Cnt, 0);
                        int InDepositCnt100 = HelperCommon.NullVal(iteratorRow.Insert100Cnt, 0);

                        int InWithdrawCnt10000 = HelperCommon.NullVal(iteratorRow.Change10000Cnt, 0);
                        int InWithdrawCnt5000 = HelperCommon.NullVal(iteratorRow.Change5000Cnt, 0);
                        int InWithdrawCnt1000 = HelperCommon.NullVal(iteratorRow.Change1000Cnt, 0);
                        int InWithdrawCnt500 = HelperCommon.NullVal(iteratorRow.Change500Cnt, 0);
                        int InWithdrawCnt100 = HelperCommon.NullVal(iteratorRow.Change100Cnt, 0);

                        sumDepositMoney = (InDepositCnt50000 * 50000) + (InDepositCnt10000 * 10000) + (InDepositCnt5000 * 5000) + (InDepositCnt1000 * 1000) + BillErrorMoney;

                        sumPaperMoney = (InWithdrawCnt10000 * 10000) + (InWithdrawCnt5000 * 5000) + (InWithdrawCnt1000 * 1000) + PaperErrorMonty;

                        // The coin total mixes inserted and change counts of both coins, then adds
                        // the transferred coins.
                        sumCoinMoney = (InDepositCnt500 * 500) + (InDepositCnt100 * 100) + (InWithdrawCnt500 * 500) + (InWithdrawCnt100 * 100) + CoinErrorMoney;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
