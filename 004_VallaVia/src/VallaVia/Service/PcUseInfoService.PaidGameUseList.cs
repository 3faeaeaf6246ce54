/*
 * Reads the paid-game usage records for one PC in one shop. It looks up a stored SQL text by key,
 * runs it through Dapper with the shop and PC numbers, and turns each row into a PaidGameUseInfo.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;


namespace VallaVia.Service
{
    /// <summary>
    /// 사용정보
    /// </summary>
    public partial class PcUseInfoService
    {

        /// <summary>
        /// Returns a new list on every call, never null. The list is empty when the query text is
        /// not found or no rows match.
        /// </summary>
        public List<PaidGameUseInfo> GetPaidGameUseList(int shopNo, int pcNo)
        {
            List<PaidGameUseInfo> resultInfo = new List<PaidGameUseInfo>();

            DbConnection conn = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters param = new DynamicParameters();
            // These names must match the parameter names in the stored SQL text.
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);

            string query = qm.GetQuery(PcUseInfoSql.SelectPaidGameUseList);

            // A null query skips the database call instead of failing.
            if (query != null)
            {
                foreach (dynamic result in conn.Query<dynamic>(query, param))
                {
                    // Each column passes through a HelperCommon helper with its own fallback. Most
                    // fall back to 0 or an empty string, but CalcFlag uses 1 and DeductUnit uses
                    // 100.
                    PaidGameUseInfo info = new PaidGameUseInfo()
                    {
                        IDX = HelperCommon.NullVal(result.IDX, ""),
                        Uid = HelperCommon.NullVal(result.Uid, ""),
                        Hwnd = HelperCommon.NullValULong(result.Hwnd, 0),
                        GameID = HelperCommon.NullVal(result.GameID, 0),
                        ProgramName = HelperCommon.NullVal(result.ProgramName, ""),
                        PaidMoney = HelperCommon.NullVal(result.PaidMoney, 0),
                        StartTime = HelperCommon.NullVal(result.StartTime, ""),
                        EndTime = HelperCommon.NullVal(result.EndTime, ""),
                        UseFlag = HelperCommon.NullVal(result.UseFlag, 0),
                        CalcFlag = HelperCommon.NullVal(result.CalcFlag, 1),
                        DeductInfo = HelperCommon.NullVal(result.DeductInfo, 0),
                        DeductUnit = HelperCommon.NullVal(result.DeductUnit, 100),
                        DeductOnlyOne = HelperCommon.NullVal(result.DeductOnlyOne, 0),
                        GroupNo = HelperCommon.NullVal(result.GroupNo, 0),
                        GroupDeductOnlyOne = HelperCommon.NullVal(result.GroupDeductOnlyOne, 0),
                    };

                    resultInfo.Add(info);
                }
            }

            return resultInfo;
        }
    }
}
