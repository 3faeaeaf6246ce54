/*
 * Looks up one kiosk by shop and kiosk number and copies the first matching row into a KioskInfo,
 * using 0 or empty-string defaults for null columns. The method returns a KioskInfo object rather
 * than null, even when no row matches or an exception is swallowed.
 */
using Dapper;
using Google.Protobuf.Collections;
using MySql.Data.MySqlClient;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Security.AccessControl;
using System.Security.Policy;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        public KioskInfo GetKioskInfo(int shopNo, int kioskNo)
        {
            KioskInfo result = new KioskInfo();
            try
            {
                //catch 시 빈값 리턴

                DbConnection conn = new DbConnection();

                QueryManager qm = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("KioskNo", kioskNo);

                // If no query text is returned, the row mapping is skipped and result keeps its
                // constructed values.
                string mysql = qm.GetQuery(KioskSql.SelectKioskInfo);
                if (mysql != null)
                {
                    foreach (var dr in conn.Query(mysql, parameters))
                    {
                        result.KioskNo = HelperCommon.NullVal(dr.KioskNo, 0);
                        result.KioskType = HelperCommon.NullVal(dr.KioskType, 0);
                        result.KioskName = HelperCommon.NullVal(dr.KioskName, "");
                        result.KioskUniqueCode = HelperCommon.NullVal(dr.KioskUniqueCode, "");
                        result.CashInOutCheck = HelperCommon.NullVal(dr.CashInOutCheck, 0);
                        result.RegDate = HelperCommon.NullVal(dr.RegDate, "");
                        // Only the first row is used; any further rows are ignored.
                        break;
                    }
                }
                // An empty kiosk name gets a fixed fallback name; an exception thrown earlier
                // skips this step.
                if(result.KioskName == "")
                {
                    result.KioskName = "선불기기";
                }
            }
            catch
            {
            }
            return result;
        }
    }
}
