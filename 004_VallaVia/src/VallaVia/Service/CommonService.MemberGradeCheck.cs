/*
 * Three member lookups for a shop, each built the same way: it creates a DbConnection, a
 * QueryManager and a set of Dapper parameters, fetches SQL text by a MemberSql key, runs it, and
 * takes only the first row or the scalar result. If the SQL text is null or any step throws, the
 * exception is swallowed and the method returns its starting default: an empty MemberGrade, zero,
 * or an empty string.
 */
namespace VallaVia.Service
{
    using Dapper;
    using VallaVia.Common;
    using VallaVia.Core.SQL;
    using VallaVia.Model;
    using System.Collections.Generic;

    public partial class CommonService
    {
        /// <summary>
        /// Returns the first matching grade row for the shop, copied into a new MemberGrade. If
        /// there are no rows, no SQL text or an exception, the caller gets the freshly constructed
        /// object with its default field values.
        /// </summary>
        public MemberGrade GetMemGradeCheck(int shopNo, int gradeNo)
        {
            // GetMemGradeCheck <<<<<<<<<<<<<<<<
            MemberGrade grade = new MemberGrade();
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager manager = new QueryManager();
                DynamicParameters param = new DynamicParameters();
                // Dapper binds parameters by name, so "ShopNo" and "GradeNo" must match the names
                // used in the query text.
                param.Add("ShopNo", (object)shopNo, null, null, null);
                param.Add("GradeNo", (object)gradeNo, null, null, null);

                // SQL 구문 설정 GetMemGradeCheck <<<<<<<<<<<<<<<<
                string sQuery = manager.GetQuery(MemberSql.SelectMemGradeCheck);
                // A null query skips the database call, and the method falls through to return the
                // untouched default.
                if (sQuery != null)
                {
                    IEnumerable<MemberGrade> item = (IEnumerable<MemberGrade>)dbConnection.Query<MemberGrade>(sQuery, param);
                    foreach (MemberGrade row in item)
                    {
                        // Each column goes through HelperCommon.NullVal, with 0 passed for numeric
                        // fields and an empty string for text fields.
                        grade.GradeNo           = HelperCommon.NullVal(row.GradeNo           ,    0);
                        grade.GradeName         = HelperCommon.NullVal(row.GradeName         ,   "");
                        grade.PromoteTime       = HelperCommon.NullVal(row.PromoteTime       ,    0);
                        grade.PromoteAmount     = HelperCommon.NullVal(row.PromoteAmount     ,    0);
                        grade.PromoteGrade      = HelperCommon.NullVal(row.PromoteGrade      ,    0);
                        grade.PromoteGradeName  = HelperCommon.NullVal(row.PromoteGradeName  ,   "");
                        grade.DemoteDay         = HelperCommon.NullVal(row.DemoteDay         ,    0);
                        grade.DemoteGrade       = HelperCommon.NullVal(row.DemoteGrade       ,    0);
                        grade.DemoteGradeName   = HelperCommon.NullVal(row.DemoteGradeName   ,   "");
                        grade.IsAlertPopup      = HelperCommon.NullVal(row.IsAlertPopup      ,    0);
                        // Only the first row is copied. Any further rows the query returns are
                        // ignored.
                        break;
                    }
                    return grade;
                }
            }
            catch
            {
            }
            return grade;
        }

        // 만료회원 예정금액 조회 GetMemberDischargeMoney <<<<<<<<<<<<<<<<
        public int GetMemberDischargeMoney(int shopNo, int memNo)
        {
            // Stays 0 when the SQL text is null or the query throws, so a 0 result cannot be told
            // apart from a failure.
            int num = 0;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager manager = new QueryManager();
                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", (object)shopNo, null, null, null);
                param.Add("MemNo", (object)memNo, null, null, null);

                // SQL 구문 설정 GetMemberDischargeMoney <<<<<<<<<<<<<<<<
                string sQuery = manager.GetQuery(MemberSql.SelectMemberDischargeMoney);
                if (sQuery != null)
                    num = dbConnection.ExecuteScalarQuery<int>(sQuery, param);
            }
            catch
            {
            }
            return num;
        }

        /// <summary>
        /// Returns the VisitKey of the first row matched for this shop, member and grade, or an
        /// empty string if nothing matched or an error occurred.
        /// </summary>
        public string GetWaitMemberCheck(int shopNo, int memNo, int gradeNo)
        {
            // GetWaitMemberCheck <<<<<<<<<<<<<<<<
            string message = string.Empty;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager manager = new QueryManager();
                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", (object)shopNo, null, null, null);
                param.Add("MemNo", (object)memNo, null, null, null);
                param.Add("GradeNo", (object)gradeNo, null, null, null);
                // GuestGradeNo is always sent as 1, whatever the arguments are.
                param.Add("GuestGradeNo", (object)1, null, null, null);

                // SQL 구문 설정 GetWaitMemberCheck <<<<<<<<<<<<<<<<
                string sQuery = manager.GetQuery(MemberSql.SelectWaitMember);
                if (sQuery != null)
                {
                    // Rows are read as dynamic, so the VisitKey column is looked up by name only
                    // at run time.
                    IEnumerable<dynamic> item = (IEnumerable<dynamic>)dbConnection.Query<dynamic>(sQuery, param);
                    foreach (dynamic row in item)
                    {
                        message = HelperCommon.NullVal(row.VisitKey, "");
                        break;
                    }
                    return message;
                }
            }
            catch
            {
            }
            return message;
        }
    }
}
