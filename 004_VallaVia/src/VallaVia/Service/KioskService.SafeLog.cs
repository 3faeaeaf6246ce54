/*
 * Totals the note and coin counts recorded for one kiosk by the rows that
 * KioskSql.SelectKioskWithdrawSafeInfo2 returns, and writes them back as a single Cate 3
 * KioskSafeLog row with every count negated. The shop number, kiosk number, start time and
 * registration date are bound as named parameters for the read. The three characters of
 * safeCheckFlag choose which groups of counts are summed. The read must come first because the
 * inserted row is built from its totals.
 */
using Dapper;
using MySql.Data.MySqlClient;
using System;
using Microsoft.CSharp.RuntimeBinder;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        #region 키오스크 시재 관련

        #region 키오스크 시재 수정 이력 등록

        /// <summary>
        /// Returns true once the steps finish without throwing. Any exception is caught and
        /// discarded, so the caller only sees false.
        /// </summary>
        public bool SetKioskWithdrawSafeLogInsert(int shopNo, int kioskNo, string startTime, string regDate, int depositSafe, int paperSafe, int coinSafe, string safeCheckFlag)
        {
            bool retRes = false;

            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters dynParm = new DynamicParameters();

                #region parameter 정의

                // Dapper binds these by name to @ShopNo, @KioskNo, @StartTime and @RegDate in the
                // selection query.
                dynParm.Add("ShopNo", shopNo);                                                              //매장 고유 번호
                dynParm.Add("KioskNo", kioskNo);                                                            //키오스크 번호
                dynParm.Add("StartTime", startTime);                                               //시작 시간
                dynParm.Add("RegDate", regDate);                                                 //종료 시간

                #endregion

                // Running totals across all returned rows. Each starts at zero, so an empty result
                // set logs a row of zero counts.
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
                string query1;
                query1 = qm.GetQuery(KioskSql.SelectKioskWithdrawSafeInfo2, null, null);

                if (query1 != null)
                {
                    var rows = dbCon.Query<dynamic>(query1, dynParm);
                    foreach (var row in rows)
                    {
                        // Rows whose Cate is anything other than 1, 2 or 3 match no case and add
                        // nothing.
                        int Cate = HelperCommon.NullVal(row.Cate, 0);
                        switch (Cate)
                        {
                            case 1:     //입금
                            case 3:     //회수
                                // Reading the first three characters means safeCheckFlag must be
                                // at least three long whenever a Cate 1, 2 or 3 row is returned. A
                                // shorter or null flag throws inside the loop, and the method
                                // returns false with nothing inserted. With no rows, the flag is
                                // never read.
                                if (safeCheckFlag.Substring(0, 1) == "1")
                                {
                                    Insert50000Cnt += HelperCommon.NullVal(row.Insert50000Cnt, 0);
                                    Insert10000Cnt += HelperCommon.NullVal(row.Insert10000Cnt, 0);
                                    Insert5000Cnt += HelperCommon.NullVal(row.Insert5000Cnt, 0);
                                    Insert1000Cnt += HelperCommon.NullVal(row.Insert1000Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(1, 1) == "1")
                                {
                                    Change10000Cnt += HelperCommon.NullVal(row.Change10000Cnt, 0);
                                    Change5000Cnt += HelperCommon.NullVal(row.Change5000Cnt, 0);
                                    Change1000Cnt += HelperCommon.NullVal(row.Change1000Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(2, 1) == "1")
                                {
                                    Change500Cnt += HelperCommon.NullVal(row.Change500Cnt, 0);
                                    Change100Cnt += HelperCommon.NullVal(row.Change100Cnt, 0);
                                }
                                break;
                            // Cate 2 rows never add to the Insert counts. Only the second and
                            // third flag characters apply to them.
                            case 2:     //출금
                                if (safeCheckFlag.Substring(1, 1) == "1")
                                {
                                    Change10000Cnt += HelperCommon.NullVal(row.Change10000Cnt, 0);
                                    Change5000Cnt += HelperCommon.NullVal(row.Change5000Cnt, 0);
                                    Change1000Cnt += HelperCommon.NullVal(row.Change1000Cnt, 0);
                                }
                                if (safeCheckFlag.Substring(2, 1) == "1")
                                {
                                    Change500Cnt += HelperCommon.NullVal(row.Change500Cnt, 0);
                                    Change100Cnt += HelperCommon.NullVal(row.Change100Cnt, 0);
                                }
                                break;
                        }

                    }



                };

                // Each total is multiplied by -1 so the new row offsets the summed counts.
                // Example: with flag "110", a Cate 1 row with Insert10000Cnt 3 and a Cate 2 row
                // with Change1000Cnt 2 give totals of 3 and 2. The row is then logged with -3 and
                // -2. DepositSafe, PaperSafe and CoinSafe are stored as passed in.
                KioskSafeLog item = new KioskSafeLog()
                {
                    ShopNo = shopNo,
                    KioskNo = kioskNo,
                    RegDate = regDate,
                    Cate = 3,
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
                    Change100Cnt = Change100Cnt * -1

                };




                string query;

                query = qm.GetQuery(KioskSql.InsertKioskSafeLog, null, null);

                if (query != null)
                {
                    // Dapper maps the KioskSafeLog properties to the insert's parameters by name.
                    dbCon.Execute(query, item);
                }



                // This is also reached when GetQuery returns null for either query, which skips
                // that step.
                retRes = true;
            }
            catch (Exception ex)
            {

            }

            return retRes;

        }

        #endregion
        #endregion

    }
}
