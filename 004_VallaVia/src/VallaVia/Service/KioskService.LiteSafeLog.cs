/*
 * Reads the safe-log rows that one query selects for a shop, kiosk, start time and registration
 * date, and totals their bill counts. It then writes one new Cate 3 log row that holds those
 * totals negated. The two-character safeCheckFlag chooses which counters are totalled. The method
 * reports its outcome only as a bool.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using static Dapper.SqlMapper;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        /// <summary>
        /// Returns true once the insert step has been reached; any exception leaves it false.
        /// </summary>
        public bool SetKioskWithdrawSafeLogInsert_Lite(int shopNo, int kioskNo, string startTime, string regDate, int depositSafe, int paperSafe, string safeCheckFlag)
        {
            bool ret = false;

            try
            {
                DbConnection db = new DbConnection();
                QueryManager queryMgr = new QueryManager();

                string sql;
                int Insert50000Cnt = 0;
                int Insert10000Cnt = 0;
                int Insert5000Cnt = 0;
                int Insert1000Cnt = 0;
                int change10000Cnt = 0;
                int change5000Cnt = 0;
                int change1000Cnt = 0;


                // The same four values filter the select query; the insert takes its values from
                // kioskSafeLog instead.
                DynamicParameters para = new DynamicParameters();
                para.Add("ShopNo", shopNo);
                para.Add("KioskNo", kioskNo);
                para.Add("StartTime", startTime);
                para.Add("RegDate", regDate);

                // If the select query is missing, every total stays zero and a log row of zero
                // counts is still written.
                sql = queryMgr.GetQuery(KioskSql.SelectKioskWithdrawSafeInfo2);
                if (sql != null)
                {
                    foreach (var row in db.Query<dynamic>(sql, para))
                    {
                        int cate = HelperCommon.NullVal(row.Cate, 0);
                        switch (cate)
                        {
                            case 1:
                            case 3:
                                // The first flag character turns on summing the insert counts, and
                                // the second turns on the change counts. A flag shorter than two
                                // characters throws here, so the method returns false and nothing
                                // is inserted.
                                if (safeCheckFlag.Substring(0, 1) == "1")
                                {
                                    Insert50000Cnt += (int)HelperCommon.NullVal(row.Insert50000Cnt, 0);
                                    Insert10000Cnt += (int)HelperCommon.NullVal(row.Insert10000Cnt, 0);
                                    Insert5000Cnt += (int)HelperCommon.NullVal(row.Insert5000Cnt, 0);
                                    Insert1000Cnt += (int)HelperCommon.NullVal(row.Insert1000Cnt, 0);
                                }

                                if (safeCheckFlag.Substring(1, 1) == "1")
                                {
                                    change10000Cnt += (int)HelperCommon.NullVal(row.Change10000Cnt, 0);
                                    change5000Cnt += (int)HelperCommon.NullVal(row.Change5000Cnt, 0);
                                    change1000Cnt += (int)HelperCommon.NullVal(row.Change1000Cnt, 0);
                                }

                                break;

                            // Cate 2 rows add only change counts; rows with any other Cate add
                            // nothing.
                            case 2:
                                if (safeCheckFlag.Substring(1, 1) == "1")
                                {
                                    change10000Cnt += (int)HelperCommon.NullVal(row.Change10000Cnt, 0);
                                    change5000Cnt += (int)HelperCommon.NullVal(row.Change5000Cnt, 0);
                                    change1000Cnt += (int)HelperCommon.NullVal(row.Change1000Cnt, 0);
                                }

                                break;

                        }
                    }
                }

                // The totals are stored negated. For example, two Cate 1 rows with Insert10000Cnt
                // 4 and 2 under flag "10" give Insert10000Cnt -6, and every change count is 0.
                var kioskSafeLog = new KioskSafeLog
                {
                    ShopNo = shopNo,
                    KioskNo = kioskNo,
                    RegDate = regDate,
                    Cate = 3,
                    DepositSafe = depositSafe,
                    PaperSafe = paperSafe,
                    CoinSafe = 0,
                    Insert50000Cnt = Insert50000Cnt * -1,
                    Insert10000Cnt = Insert10000Cnt * -1,
                    Insert5000Cnt = Insert5000Cnt * -1,
                    Insert1000Cnt = Insert1000Cnt * -1,
                    Insert500Cnt = 0,
                    Insert100Cnt = 0,
                    Change10000Cnt = change10000Cnt * -1,
                    Change5000Cnt = change5000Cnt * -1,
                    Change1000Cnt = change1000Cnt * -1,
                    Change500Cnt = 0,
                    Change100Cnt = 0,
                };
                // If the insert query is missing, nothing is written but the method still returns
                // true.
                sql = queryMgr.GetQuery(KioskSql.InsertKioskSafeLog);
                if (sql != null)
                {
                    db.Execute(sql, kioskSafeLog);
                }

                ret = true;
            }
            catch
            {
            }


            return ret;
        }

    }
}
