/*
 * Reads a kiosk's inserted counts per denomination from the first row of one query and returns
 * them through the ref parameters. The coin deposits carried in the withdrawal info are added to
 * the 500 and 100 counts. A RegDate range filter is applied only when that info has a non-empty
 * EndTime.
 */
using VallaVia.Model;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class KioskService
    {

        public void GetKioskDepositSafeInfo_Coin(int shopNo, int kioskNo, string regDate, KioskWithdrawInfo kioskWithdrawInfo
        , ref int deposit50000Cnt, ref int deposit10000Cnt, ref int deposit5000Cnt, ref int deposit1000Cnt, ref int deposit500Cnt, ref int deposit100Cnt)
        {
            // All counts are reset first, so the caller gets zeros when no row comes back,
            // GetQuery returns null, or an exception is caught.
            deposit50000Cnt = 0;
            deposit10000Cnt = 0;
            deposit5000Cnt = 0;
            deposit1000Cnt = 0;
            deposit500Cnt = 0;
            deposit100Cnt = 0;

            try
            {

                DbConnection dbSKiosk = new DbConnection();
                QueryManager qManagerKiosk = new QueryManager();

                Dapper.DynamicParameters dbPramsKiosk = new Dapper.DynamicParameters();
                dbPramsKiosk.Add("ShopNo", shopNo);
                dbPramsKiosk.Add("KioskNo", kioskNo);
                dbPramsKiosk.Add("EndTime", kioskWithdrawInfo.EndTime);
                dbPramsKiosk.Add("RegDate", regDate);
             

                List<string> strWheres = new List<string>();

                // With an empty EndTime no where clause is passed, so the query runs without the
                // RegDate window.
                if (kioskWithdrawInfo.EndTime != "")
                {
                    strWheres.Add("RegDate > @EndTime And RegDate <= @RegDate" );
                }


                string query;

                query = qManagerKiosk.GetQuery(VallaVia.Core.SQL.KioskSql.SelectKioskSafeInfo
                    , strWheres, null);

                if (query != null)
                {
                    // Only the first row is used; the loop breaks after reading it.
                    foreach (dynamic item in dbSKiosk.Query(query, dbPramsKiosk))
                    {

                        // NullVal with 0 turns a null column into zero before the int cast.
                        deposit50000Cnt = (int)(HelperCommon.NullVal(item.Insert50000Cnt,0));
                        deposit10000Cnt = (int)(HelperCommon.NullVal(item.Insert10000Cnt, 0));
                        deposit5000Cnt = (int)(HelperCommon.NullVal(item.Insert5000Cnt, 0));
                        deposit1000Cnt = (int)(HelperCommon.NullVal(item.Insert1000Cnt, 0));
                        deposit500Cnt = (int)(HelperCommon.NullVal(item.Insert500Cnt, 0));
                        deposit100Cnt = (int)(HelperCommon.NullVal(item.Insert100Cnt, 0));


                        // Only the two coin counts get the withdrawal info's deposits added; for
                        // example, 12 from the row plus 3 gives 15.
                        deposit500Cnt = deposit500Cnt + kioskWithdrawInfo.Deposit500Cnt;
                        deposit100Cnt = deposit100Cnt + kioskWithdrawInfo.Deposit100Cnt;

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
