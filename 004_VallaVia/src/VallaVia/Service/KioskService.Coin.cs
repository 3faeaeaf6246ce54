/*
 * Totals cash movements at a kiosk since its last withdrawal, reading one aggregate row into ref
 * counters per note or coin denomination, and routes coin changer withdrawals through the small
 * kiosk withdrawal path. kioskWithdrawInfo.EndTime marks the previous withdrawal and regDate the
 * end of the window; an empty EndTime means no earlier withdrawal. The change safe query narrows
 * its window with a condition list handed to QueryManager, while the coin changer query always
 * binds a StartTime instead.
 */
using Dapper;
using System.Collections.Generic;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        /// <summary>
        /// 마지막 회수 이후 거스름돈 금고 방출 수량(권종별)
        /// </summary>
        public void GetKioskChangeSafeInfo(int shopNo, int kioskNo, string regDate, KioskChangeSet kioskChangeSet, KioskWithdrawInfo kioskWithdrawInfo
                                        , ref int change10000Cnt, ref int change5000Cnt, ref int change1000Cnt, ref int change500Cnt, ref int change100Cnt)
        {
            // All five counters are zeroed first, so when the query yields no row the caller sees
            // zero for every denomination rather than the values it passed in.
            change10000Cnt = change5000Cnt = change1000Cnt = change500Cnt = change100Cnt = 0;

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("KioskNo", kioskNo);
            param.Add("EndTime", kioskWithdrawInfo.EndTime);
            param.Add("RegDate", regDate);

            List<string> conditions = new List<string>();
            // The window is only added when a previous withdrawal time exists; e.g. EndTime 10:00
            // and regDate 12:00 count releases after 10:00 up to and including 12:00.
            if (kioskWithdrawInfo.EndTime != "")
                conditions.Add("RegDate > @EndTime And RegDate <= @RegDate");

            // Only the first row is read; each column falls back to 0 through NullVal.
            foreach (var rows in new DbConnection().Query<dynamic>(new QueryManager().GetQuery(KioskSql.SelectKioskChangeSafeInfo, conditions), param))
            {
                change10000Cnt = HelperCommon.NullVal(rows.Change10000Cnt, 0);
                change5000Cnt = HelperCommon.NullVal(rows.Change5000Cnt, 0);
                change1000Cnt = HelperCommon.NullVal(rows.Change1000Cnt, 0);
                change500Cnt = HelperCommon.NullVal(rows.Change500Cnt, 0);
                change100Cnt = HelperCommon.NullVal(rows.Change100Cnt, 0);
                break;
            }
        }

        /// <summary>
        /// 코인교환기: 마지막 회수 이후 투입 지폐와 방출 동전 수량
        /// </summary>
        public void GetKioskChangeSafeInfo_Coin(int shopNo, int kioskNo, string regDate, KioskWithdrawInfo kioskWithdrawInfo
                                        , ref int insert10000Cnt, ref int insert5000Cnt, ref int insert1000Cnt, ref int change500Cnt, ref int change100Cnt)
        {
            // Zeroed first for the same reason: no row leaves every count at zero.
            insert10000Cnt = insert5000Cnt = insert1000Cnt = change500Cnt = change100Cnt = 0;

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("KioskNo", kioskNo);
            // With no earlier withdrawal the start falls back to a fixed early timestamp, so the
            // query still gets a lower bound.
            param.Add("StartTime", kioskWithdrawInfo.EndTime == "" ? "2000-01-01 00:00:00" : kioskWithdrawInfo.EndTime);
            param.Add("RegDate", regDate);

            // The SQL constant is passed as is, not through QueryManager.GetQuery, so no condition
            // list applies; the StartTime and RegDate parameters carry the window.
            foreach (var rows in new DbConnection().Query<dynamic>(KioskSql.SelectKioskWithdrawSafeInfo, param))
            {
                insert10000Cnt = HelperCommon.NullVal(rows.Insert10000Cnt, 0);
                insert5000Cnt = HelperCommon.NullVal(rows.Insert5000Cnt, 0);
                insert1000Cnt = HelperCommon.NullVal(rows.Insert1000Cnt, 0);
                change500Cnt = HelperCommon.NullVal(rows.Change500Cnt, 0);
                change100Cnt = HelperCommon.NullVal(rows.Change100Cnt, 0);
                break;
            }
        }

        /// <summary>
        /// 코인교환기 회수: 지폐/동전 금고(PaperSafe_Coin, CoinSafe_Coin)를 소형 키오스크 회수와 같은 절차로 기록
        /// </summary>
        public bool KioskWithdrawal_Coin(int shopNo, ReceiveKioskCashWithdrawal receiveData, KioskInfo kioskInfo, out List<ResultSystemLog> systemLogList)
        {
            // Delegates entirely to KioskWithdrawal_Lite with the same arguments, so the result
            // and systemLogList are whatever that method produces.
            return KioskWithdrawal_Lite(shopNo, receiveData, kioskInfo, out systemLogList);
        }
    }
}
