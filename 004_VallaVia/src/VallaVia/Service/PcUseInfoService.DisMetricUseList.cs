/*
 * Reads program-use records for one shop and PC from the database and turns each row into a
 * DisMetricUseInfo. The SQL text comes from QueryManager, Dapper binds the parameters, and each
 * row's null columns are replaced with defaults before the row is added to the returned list.
 */
using System.Collections.Generic;
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PcUseInfoService
    {
        public List<DisMetricUseInfo> GetDisMetricUseList(int shopNo, int pcNo)
        {
            var result = new List<DisMetricUseInfo>();
            var dbconnection = new DbConnection();

            QueryManager sql = new QueryManager();
            var queryPara = new DynamicParameters();
            queryPara.Add("ShopNo", shopNo);
            queryPara.Add("PcNo", pcNo);
            // GuestGradeNo is always sent as 1, whatever the caller passes.
            queryPara.Add("GuestGradeNo", (int)1);

            string query = sql.GetQuery(PcUseInfoSql.SelectProgramUseList);
            // If no SQL text is found for the key, no query runs and an empty list is returned.
            if (query != null)
            {
                var captions = dbconnection.Query<dynamic>(query, queryPara);
                foreach (var caption in captions)
                {
                    // A null grade becomes 0, and only grades above 1 count as members, so grade 0
                    // or 1 gives IsMember 0, UnionMemNo 0 and an empty MemNo even when the row
                    // holds member data.
                    int gradeNo = HelperCommon.NullVal(caption.GradeNo, 0);
                    DisMetricUseInfo useInfo = new DisMetricUseInfo()
                    {
                        Uid = HelperCommon.NullVal(caption.Uid, ""),
                        Hwnd = HelperCommon.NullValULong(caption.Hwnd, 0),
                        StartTime = HelperCommon.NullVal(caption.StartTime, ""),
                        EndTime = HelperCommon.NullVal(caption.EndTime, ""),
                        ProcessName = HelperCommon.NullVal(caption.ProcessName, ""),
                        Dir = HelperCommon.NullVal(caption.Dir, ""),
                        Caption = HelperCommon.NullVal(caption.Caption, ""),
                        ClassName = HelperCommon.NullVal(caption.ClassName, ""),
                        IsMember = gradeNo > 1 ? (int)1 : (int)0,
                        UnionMemNo = gradeNo > 1 ? HelperCommon.NullVal(caption.UnionMemNo, 0) : 0,
                        MemNo = gradeNo > 1 ? HelperCommon.NullVal(caption.MemNo, "") : "",
                        Sex = HelperCommon.NullVal(caption.MemSex, 2),
                        Age = HelperCommon.NullVal(caption.MemAge, 0),
                        Birth = ""
                    };
                    result.Add(useInfo);
                }
            }
            return result;
        }
    }
}
