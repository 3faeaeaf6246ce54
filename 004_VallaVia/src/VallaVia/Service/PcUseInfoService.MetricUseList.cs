/*
 * Reads metric usage rows for one shop and PC and turns each row into a MetricUseInfo. The SQL
 * text comes from QueryManager and runs through DbConnection with Dapper parameters. Each row's
 * GradeNo decides whether its member fields are kept.
 */
using System.Collections.Generic;
using Dapper;
using VallaVia.Core;
using VallaVia.Model;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class PcUseInfoService
    {

        /// <summary>
        /// Returns an empty list when no query text is found or no rows come back.
        /// </summary>
        public List<MetricUseInfo> GetMetricUseList(int shopNo, int pcNo)
        {
            List<MetricUseInfo> returnModel
                = new List<MetricUseInfo>();


            DbConnection helper = new DbConnection();
            QueryManager queryManager = new QueryManager();
            DynamicParameters param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            // GuestGradeNo is always sent as 1, whatever the caller passes.
            param.Add("GuestGradeNo", 1);
            var sql = queryManager.GetQuery(PcUseInfoSql.SelectMetricUseList, null, null);
            if (sql != null)
            {

                var list = helper.Query<dynamic>(sql, param);

                foreach (var row in list)
                {
                    // A null GradeNo becomes 0. GradeNo 2 gives IsMember 1 and keeps UnionMemNo
                    // and MemNo, while 0 or 1 gives IsMember 0, UnionMemNo 0 and an empty MemNo.
                    int union = HelperCommon.NullVal(row.GradeNo, 0);
                    MetricUseInfo rtn;
                    // Null columns fall back to defaults, such as Sex 2 and Age 0, and every row
                    // gets Section "M".
                    var model =
                     new MetricUseInfo()
                     {
                         Uid = HelperCommon.NullVal(row.Uid, ""),
                         Hwnd = HelperCommon.NullValULong(row.Hwnd, 0),
                         GameID = HelperCommon.NullVal(row.MetricID, 0),
                         StartTime = HelperCommon.NullVal(row.StartTime, ""),
                         EndTime = HelperCommon.NullVal(row.EndTime, ""),

                         IsMember = union > 1 ? 1 : 0,
                         UnionMemNo = union > 1 ? HelperCommon.NullVal(row.UnionMemNo, 0) : 0,
                         MemNo = union > 1 ? HelperCommon.NullVal(row.MemNo, "") : "",
                         Sex = HelperCommon.NullVal(row.MemSex, 2),
                         Age = HelperCommon.NullVal(row.MemAge, 0),
                         Section = "M",

                         EndingMinTime = HelperCommon.NullVal(row.EndingMinTime, 0),
                         EndingUrl = HelperCommon.NullVal(row.EndingUrl, ""),

                     };
                    rtn = model;
                    returnModel.Add(rtn);
                }
            }

            return returnModel;
        }
    }
}
