/*
 * Reads member and admin lists for one shop from the database through Dapper. Each method opens
 * its own DbConnection and QueryManager, looks up SQL text by a key, binds ShopNo as a named
 * parameter and maps each dynamic row into a result object. HelperCommon.NullVal is given 0 or an
 * empty string as the fallback for each column. No state is shared between the methods, so they
 * can be called in any order.
 */
using System.Collections.Generic;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class MainService
    {
        // 회원 콤보박스 리스트
        public List<ResultCalcMember> GetCalcMemberList(int shopNo)
        {
            var resultData = new List<ResultCalcMember>();
            DbConnection conn = new DbConnection();
            QueryManager string_sql = new QueryManager();

            var dynamicParameter = new Dapper.DynamicParameters();

            dynamicParameter.Add("ShopNo", shopNo);
            // PayType is always PcPayType.PAYPRE, so callers can filter only by shop.
            dynamicParameter.Add("PayType", PcPayType.PAYPRE);

            string sql = string_sql.GetQuery(MemberSql.SelectCalcMemberList);

            // If the key resolves to no SQL, no query runs and the method returns an empty list,
            // not null.
            if (sql != null)
            {
                var queryResult = conn.Query<dynamic>(sql, dynamicParameter);

                foreach (var row in queryResult)
                {
                    // CalcTime is filled from the EndTime column; the other fields read columns of
                    // the same name.
                    resultData.Add(new ResultCalcMember()
                    {
                        MemNo = HelperCommon.NullVal<int>(row.MemNo, 0),
                        MemName = HelperCommon.NullVal<string>(row.MemName, ""),
                        GradeNo = HelperCommon.NullVal<int>(row.GradeNo, 0),
                        PcNo = HelperCommon.NullVal<int>(row.PcNo, 0),
                        CalcTime = HelperCommon.NullVal<string>(row.EndTime, ""),
                        RemainTime = HelperCommon.NullVal<int>(row.RemainTime, 0)
                    });
                }
            }

            // The list is empty when the query returns no rows or no SQL was found.
            return resultData;
        }


        // 관리자 리스트
        public List<ResultCounterAdmin> GetAdminList(int shopNo)
        {
            var resultData = new List<ResultCounterAdmin>();
            DbConnection conn = new DbConnection();
            QueryManager string_sql = new QueryManager();

            var dynamicParameter = new Dapper.DynamicParameters();

            dynamicParameter.Add("ShopNo", shopNo);

            string sql = string_sql.GetQuery(AdminSql.SelectAdminList);

            if (sql != null)
            {
                var queryResult = conn.Query<dynamic>(sql, dynamicParameter);

                foreach (var row in queryResult)
                {
                    // Only AdminNo and AdminName are read from each row.
                    resultData.Add(new ResultCounterAdmin()
                    {
                        AdminNo = HelperCommon.NullVal<int>(row.AdminNo, 0),
                        AdminName = HelperCommon.NullVal<string>(row.AdminName, "")
                    });
                }
            }

            return resultData;
        }


    }
}
