/*
 * Reads one row of kiosk safe totals for a shop and kiosk and hands the counts back through six
 * ref parameters: four banknote counts and two coin counts. The query comes from
 * KioskSql.SelectKioskSafeInfo through QueryManager. When the withdrawal record has an end time,
 * the query is limited to a registration-date window. How the coin counts are formed depends on
 * two change-set settings.
 */
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        /// <summary>
        /// 날짜에 맞는 KIOSK 금고 정보를 구하는 함수
        /// 2021.03.15 변경로직 : 입금인 경우 deposit table을 이용해서 조회하고
        //                        출금인 경우에는 withdraw에서 end_time 타임부터 현재 시간까지 바꾸면서 조회 
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="kioskNo"></param>
        /// <param name="regDate"></param>
        /// <param name="kioskChangeSet"></param>
        /// <param name="kioskWithdrawInfo"></param>
        /// <param name="deposit50000Cnt"></param>
        /// <param name="deposit10000Cnt"></param>
        /// <param name="deposit5000Cnt"></param>
        /// <param name="deposit1000Cnt"></param>
        /// <param name="change500Cnt"></param>
        /// <param name="change100Cnt"></param>
        public void GetKioskDepositSafeInfo(int shopNo, int kioskNo, string regDate, KioskChangeSet kioskChangeSet, KioskWithdrawInfo kioskWithdrawInfo
                                        , ref int deposit50000Cnt, ref int deposit10000Cnt
                                        , ref int deposit5000Cnt, ref int deposit1000Cnt
                                        , ref int change500Cnt, ref int change100Cnt)
        {
            // All six counts are reset to zero first, so the caller gets zeros rather than its old
            // values when the query is null, returns no rows, or throws into the empty catch.
            deposit50000Cnt = 0;
            deposit10000Cnt = 0;
            deposit5000Cnt = 0;
            deposit1000Cnt = 0;
            change500Cnt = 0;
            change100Cnt = 0;

            try
            {
                DbConnection dao = new DbConnection();
                QueryManager qManager = new QueryManager();
                var dynamicParameters = new Dapper.DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("KioskNo", kioskNo);
                // EndTime and RegDate are bound even when the range condition that uses them is
                // not added.
                dynamicParameters.Add("EndTime", kioskWithdrawInfo.EndTime);
                dynamicParameters.Add("RegDate", regDate);

                List<string> conditions = new List<string>();
                // A non-empty EndTime keeps rows with RegDate after EndTime, up to and including
                // regDate. An empty EndTime adds no date condition.
                if (kioskWithdrawInfo.EndTime != "")
                    conditions.Add("RegDate > @EndTime And RegDate <= @RegDate");
                var jobDropQuery = qManager.GetQuery(KioskSql.SelectKioskSafeInfo, conditions, null);
                if (jobDropQuery != null)
                {
                    var dataList = dao.Query<dynamic>(jobDropQuery, dynamicParameters);
                    // Only the first row is read, because the loop ends with a break.
                    foreach (var rows in dataList)
                    {
                        deposit50000Cnt = HelperCommon.NullVal(rows.Insert50000Cnt, 0);
                        deposit10000Cnt = HelperCommon.NullVal(rows.Insert10000Cnt, 0);
                        deposit5000Cnt = HelperCommon.NullVal(rows.Insert5000Cnt, 0);
                        deposit1000Cnt = HelperCommon.NullVal(rows.Insert1000Cnt, 0);

                        // With CoinOutUse 2 and CoinSafeUse not 1, each coin count comes from one
                        // column. Otherwise, change and insert are summed. For example,
                        // Change500Cnt 3 and Insert500Cnt 4 give 4 here but 7 in the else branch.
                        if (kioskChangeSet.CoinOutUse == 2 && kioskChangeSet.CoinSafeUse != 1)
                        {
                            change500Cnt = HelperCommon.NullVal(rows.Insert500Cnt, 0);
                            change100Cnt = HelperCommon.NullVal(rows.Change100Cnt, 0);
                        }
                        else
                        {
                            change500Cnt = HelperCommon.NullVal(rows.Change500Cnt, 0) + HelperCommon.NullVal(rows.Insert500Cnt, 0);
                            change100Cnt = HelperCommon.NullVal(rows.Change100Cnt, 0) + HelperCommon.NullVal(rows.Insert100Cnt, 0);
                        }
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
