/*
 * Looks up a shop's member by ID and password through a stored SQL text and maps the result onto a
 * Member model. QueryManager supplies the query text and Dapper runs it with named parameters.
 * Each column passes through a HelperCommon null helper, so database nulls become fixed fallbacks
 * such as 0 or an empty string.
 */
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class MemberService
    {
        /// <summary>
        /// A Member is returned even when nothing matches. If the query text is null or no row
        /// comes back, the caller gets a newly constructed Member holding only its constructor
        /// defaults, so callers must check a field rather than test for null.
        /// </summary>
        public Model.Member GetMemberInfo(int shopNo, string searchMemID, string memPassword)
        {
            Model.Member m = new Model.Member();
            DbConnection conn = new DbConnection();
            QueryManager queryManager = new QueryManager();
            // Dapper binds these by name, so each name must match a placeholder in the
            // SelectMemberCheck query text.
            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("Search_MemID", searchMemID);
            param.Add("MemPassword", memPassword);

            string strQuery = queryManager.GetQuery(MemberSql.SelectMemberCheck, null, null);

            if (strQuery != null)
            {
                // Every returned row overwrites the same Member, so with several matching rows the
                // last row's values win.
                foreach (var data in conn.Query<dynamic>(strQuery, param))
                {
                    m.MemNo = HelperCommon.NullVal(data.MemNo, 0);
                    m.MemID = HelperCommon.GetEncMemberID(HelperCommon.NullVal(data.MemID, ""), false);
                    m.MemName = HelperCommon.NullVal(data.MemName, "");
                    // Not every fallback is zero: a null status becomes 1, and further down a null
                    // age group becomes 5.
                    m.MemStatus = HelperCommon.NullVal(data.MemStatus, 1);
                    m.MemCert = HelperCommon.NullVal(data.MemCert, 0);
                    m.IsTemp = HelperCommon.NullVal(data.IsTemp, 0);
                    m.MemBirth = HelperCommon.MemberInfos(HelperCommon.NullVal(data.MemBirth, ""), false);
                    m.MemSex = HelperCommon.MemberInfos(HelperCommon.NullVal(data.MemSex, ""), false);
                    m.MemAgeGroup = HelperCommon.NullVal(data.MemAgeGroup, 5);
                    m.MemGrade = HelperCommon.NullVal(data.MemGrade, 0);
                    m.MemRegular = HelperCommon.NullVal(data.MemRegular, 0);
                    m.MemMemo = HelperCommon.NullVal(data.MemMemo, "");
                    m.IsBlackList = HelperCommon.NullVal(data.IsBlackList, 0);
                    m.UnionMemNo = HelperCommon.NullVal(data.UnionMemNo, 0);
                    m.MemGradeName = HelperCommon.NullVal(data.MemGradeName, "");
                    m.IsMemPasswordReset = HelperCommon.NullVal(data.IsMemPasswordReset, 0);
                    m.IsPrivacyAgree = HelperCommon.NullVal(data.IsPrivacyAgree, 0);
                    m.IsJallaFenAgree = HelperCommon.NullVal(data.IsJallaFenAgree, 0);
                    // The usage totals and grade amounts use the long variant of the null helper,
                    // with 0 as the fallback.
                    m.TotUseTime = HelperCommon.NullValLong(data.TotUseTime, 0);
                    m.TotUseMoney = HelperCommon.NullValLong(data.TotUseMoney, 0);
                    m.TotGoodsMoney = HelperCommon.NullValLong(data.TotGoodsMoney, 0);
                    m.GradeUseTime = HelperCommon.NullValLong(data.GradeUseTime, 0);
                    m.GradeUseMoney = HelperCommon.NullValLong(data.GradeUseMoney, 0);
                    m.GradeGoodsMoney = HelperCommon.NullValLong(data.GradeGoodsMoney, 0);
                    m.MemRecentVisit = HelperCommon.NullVal(data.MemRecentVisit, "");
                    m.TotVisitCount = HelperCommon.NullVal(data.TotVisitCount, 0);
                }
            }
            return m;
        }
    }
}
