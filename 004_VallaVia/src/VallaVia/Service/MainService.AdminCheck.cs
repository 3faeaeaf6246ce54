/*
 * Checks an admin's credentials and loads an admin's details for a shop. Each method builds Dapper
 * parameters, gets SQL text from QueryManager and runs it on a new DbConnection. The check turns
 * any failure into false, while the info lookup lets exceptions propagate.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Service;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class MainService
    {
        public bool GetAdminCheck(int shopNo, string adminName, string adminPassword)
        {
            int result = 0;
            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                DynamicParameters parameter = new DynamicParameters();
                parameter.Add("ShopNo", shopNo);
                parameter.Add("AdminName", adminName);
                parameter.Add("Pwd", adminPassword);
                string query = qm.GetQuery(AdminSql.SelectAdminCheck);
                // If no query text comes back, result stays 0 and the check fails.
                if (query != null)
                {
                    result = dbCon.ExecuteScalarQuery<int>(query, parameter);
                }
            }
            catch { }

            // A scalar of 1 or more means a match; 0, a missing query or any exception caught
            // above gives false.
            return result > 0;
        }

            public VallaVia.Model.AdminInfo GetAdminInfo(int shopNo, string adminName)
        {
            VallaVia.Model.AdminInfo orderInfo = new VallaVia.Model.AdminInfo { };

            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("ShopNo", shopNo);
            parameter.Add("AdminName", adminName);

            // Adds a condition that narrows the admin list query to the given name.
            List<string> arrWhere = new List<string> { " AdminName = @AdminName " };

            string query = qm.GetQuery(AdminSql.SelectAdminList, arrWhere);
            if (query != null)
            {
                // Only the first row is copied; with no rows the empty AdminInfo is returned with
                // default values.
                foreach (var item in dbCon.Query<dynamic>(query, parameter))
                {
                    orderInfo.AdminNo = HelperCommon.NullVal(item.AdminNo, 0);
                    orderInfo.AdminName = HelperCommon.NullVal(item.AdminName, "");
                    orderInfo.AdminGradeNo = HelperCommon.NullVal(item.AdminGradeNo, 0);
                    orderInfo.AdminType = HelperCommon.NullVal(item.AdminType, 0);
                    break;
                }
            }

            return orderInfo;

        }

    }
}
