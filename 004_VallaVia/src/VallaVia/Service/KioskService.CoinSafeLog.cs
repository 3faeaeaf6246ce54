/*
 * Totals the note and coin counts recorded in a kiosk's safe rows for one shop and kiosk, then
 * writes one correction row carrying those totals negated. Data flows from the
 * SelectKioskWithdrawSafeInfo2 query, through per-category sums chosen by a five-character flag,
 * into a KioskSafeLog inserted with InsertKioskSafeLog. Both queries run on one DbConnection
 * created per call, and the result is true unless an exception is thrown along the way.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Timers;


namespace VallaVia.Service
{
    public partial class KioskService
    {
        /// <summary>
        /// safeCheckFlag must have at least five characters. Each position set to "1" turns on one
        /// group of counters: position 1 for 10000/5000/1000 change, 2 for 500/100 change, 3 for
        /// 50000–1000 inserts and 4 for 500/100 inserts. Position 0 also enables the 50000–1000
        /// inserts, but only for 입금 and 수정 rows.
        /// </summary>
        public bool SetKioskWithdrawSafeLogInsert_Coin(int shopNo, int kioskNo, string startTime, string regDate, int depositSafe, int paperSafe, int coinSafe, int paperSafe_Coin, int coinSafe_Coin, string safeCheckFlag)
        {
            // Stays false if any step throws, for example Substring on a null or short flag, or a
            // query failure.
            bool Result = false;

            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                string Query;

                // Running sums across every returned row, each starting at zero so that an empty
                // result set logs all-zero counts.
                int Cate = 0;

                int Insert50000Cnt = 0;
                int Insert10000Cnt = 0;
                int Insert5000Cnt = 0;
                int Insert1000Cnt = 0;
                int Insert500Cnt = 0;
                int Insert100Cnt = 0;

                int Change10000Cnt = 0;
                int Change5000Cnt = 0;
                int Change1000Cnt = 0;
                int Change500Cnt = 0;
                int Change100Cnt = 0;


                // The same parameter set feeds only the select; the insert takes its values from
                // the KioskSafeLog object instead.
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("KioskNo", kioskNo);
                parameters.Add("StartTime", startTime);
                parameters.Add("RegDate", regDate);


                Query = queryManager.GetQuery(KioskSql.SelectKioskWithdrawSafeInfo2);

                if (Query != null)
                {
                    foreach (var item in dbConnection.Query<dynamic>(Query, parameters))
                    {
                        // Rows whose Cate matches none of the cases below add nothing to any sum.
                        Cate = HelperCommon.NullVal(item.Cate, 0);

                        switch (Cate)
                        {
                            case (int)KioskSafeCate.입금:
                            case (int)KioskSafeCate.수정:

                                // This block and the position-3 block never both run, so the
                                // large-note inserts are added once per row even for a flag like
                                // "10010". With "10000", a 입금 row adds only its 50000–1000 insert
                                // counts.
                                if (safeCheckFlag.Substring(0, 1) == "1" && safeCheckFlag.Substring(3, 1) != "1")
                                {
                                    Insert50000Cnt += HelperCommon.NullVal(item.Insert50000Cnt, 0);
                                    Insert10000Cnt += HelperCommon.NullVal(item.Insert10000Cnt, 0);
                                    Insert5000Cnt += HelperCommon.NullVal(item.Insert5000Cnt, 0);
                                    Insert1000Cnt += HelperCommon.NullVal(item.Insert1000Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(1, 1) == "1")
                                {
                                    Change10000Cnt += HelperCommon.NullVal(item.Change10000Cnt, 0);
                                    Change5000Cnt += HelperCommon.NullVal(item.Change5000Cnt, 0);
                                    Change1000Cnt += HelperCommon.NullVal(item.Change1000Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(2, 1) == "1")
                                {
                                    Change500Cnt += HelperCommon.NullVal(item.Change500Cnt, 0);
                                    Change100Cnt += HelperCommon.NullVal(item.Change100Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(3, 1) == "1")
                                {
                                    Insert50000Cnt += HelperCommon.NullVal(item.Insert50000Cnt, 0);
                                    Insert10000Cnt += HelperCommon.NullVal(item.Insert10000Cnt, 0);
                                    Insert5000Cnt += HelperCommon.NullVal(item.Insert5000Cnt, 0);
                                    Insert1000Cnt += HelperCommon.NullVal(item.Insert1000Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(4, 1) == "1")
                                {
                                    Insert500Cnt += HelperCommon.NullVal(item.Insert500Cnt, 0);
                                    Insert100Cnt += HelperCommon.NullVal(item.Insert100Cnt, 0);
                                }

                                break;

                            // Same as the block above, except position 0 is not consulted, so with
                            // "10000" these rows add nothing.
                            case (int)KioskSafeCate.출금5천원:
                                if (safeCheckFlag.Substring(1, 1) == "1")
                                {
                                    Change10000Cnt += HelperCommon.NullVal(item.Change10000Cnt, 0);
                                    Change5000Cnt += HelperCommon.NullVal(item.Change5000Cnt, 0);
                                    Change1000Cnt += HelperCommon.NullVal(item.Change1000Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(2, 1) == "1")
                                {
                                    Change500Cnt += HelperCommon.NullVal(item.Change500Cnt, 0);
                                    Change100Cnt += HelperCommon.NullVal(item.Change100Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(3, 1) == "1")
                                {
                                    Insert50000Cnt += HelperCommon.NullVal(item.Insert50000Cnt, 0);
                                    Insert10000Cnt += HelperCommon.NullVal(item.Insert10000Cnt, 0);
                                    Insert5000Cnt += HelperCommon.NullVal(item.Insert5000Cnt, 0);
                                    Insert1000Cnt += HelperCommon.NullVal(item.Insert1000Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(4, 1) == "1")
                                {
                                    Insert500Cnt += HelperCommon.NullVal(item.Insert500Cnt, 0);
                                    Insert100Cnt += HelperCommon.NullVal(item.Insert100Cnt, 0);
                                }

                                break;
                        }
                    }
                }

                // Every summed count is multiplied by -1. For example, summed Insert10000Cnt
                // values of 3 and 4 give 7, which is logged as -7, so this row plus the summed
                // rows totals zero for each enabled counter. The safe amounts are stored unchanged
                // as passed in.
                KioskSafeLog dataSetKioskSafe = new KioskSafeLog
                {
                    ShopNo = shopNo,
                    KioskNo = kioskNo,
                    RegDate = regDate,
                    Cate = (int)KioskSafeCate.수정,
                    DepositSafe = depositSafe,
                    PaperSafe = paperSafe,
                    CoinSafe = coinSafe,
                    Insert50000Cnt = Insert50000Cnt * -1,
                    Insert10000Cnt = Insert10000Cnt * -1,
                    Insert5000Cnt = Insert5000Cnt * -1,
                    Insert1000Cnt = Insert1000Cnt * -1,
                    Insert500Cnt = Insert500Cnt * -1,
                    Insert100Cnt = Insert100Cnt * -1,

                    Change10000Cnt = Change10000Cnt * -1,
                    Change5000Cnt = Change5000Cnt * -1,
                    Change1000Cnt = Change1000Cnt * -1,
                    Change500Cnt = Change500Cnt * -1,
                    Change100Cnt = Change100Cnt * -1,

                    PaperSafe_Coin = paperSafe_Coin,
                    CoinSafe_Coin = coinSafe_Coin
                };

                // If GetQuery returns null, the insert is skipped, yet Result still becomes true
                // below.
                Query = queryManager.GetQuery(KioskSql.InsertKioskSafeLog);

                if (Query != null)
                {
                    // Dapper binds the object's property values to the query's parameters by name.
                    dbConnection.Execute(Query, dataSetKioskSafe);
                }

                Result = true;
            }
            catch
            {
            }

            // False only when an exception was caught, because the empty catch discards it without
            // logging.
            return Result;
        }


    }
}
