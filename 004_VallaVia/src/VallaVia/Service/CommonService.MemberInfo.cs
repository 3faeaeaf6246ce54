/*
 * Loads one member's basic profile for a shop and fills a Member passed back through the out
 * parameter. It builds Dapper parameters once, runs the member-info query, and copies each
 * returned column into the Member, using a per-column default when the value is null. Only when a
 * row was found does it run a second query, with the same parameters, for the member's outstanding
 * money. The return code is 1 when a row was found and 0 otherwise.
 */
using VallaVia.Model;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    /// <summary>
    /// 회원정보 조회시 다른 서비스를 참조하여 리턴하기 때문에 공통 서비스로.
    /// </summary>
    public partial class CommonService
    {
        /// <summary>
        /// 회원 기본 정보 리턴하는 함수
        /// </summary>
        public int GetMemberInfo(int shopNo, int memNo, out Member memberInfo)
        {
            // Stays 0 unless the query yields a row; exceptions are swallowed by the empty catch,
            // so any failure before that point also returns 0.
            int iResultCode = 0;
            // Assigned before the try so the out parameter is set even when the query fails; the
            // caller then gets a Member holding only its class defaults.
            memberInfo = new Member();

            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                // 파라메터 설정
                Dapper.DynamicParameters dynamicParameters = new Dapper.DynamicParameters();
                // This same parameter object is reused for the outstanding-money query, so both
                // queries receive ShopNo and MemNo.
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);

                // 회원정보 조회 쿼리 호출
                string sSQL = queryManager.GetQuery(MemberSql.SelectMemberInfo);

                // 쿼리가 정상일경우 진행
                if (sSQL != null)
                {
                    // 회원정보를 리턴시킨다.
                    foreach (var _dr in dbConnection.Query<dynamic>(sSQL, dynamicParameters))
                    {
                        // If several rows come back, each one overwrites the fields, so the last
                        // row's values remain.
                        iResultCode = 1;
                        memberInfo.MemNo = HelperCommon.NullVal(_dr.MemNo, 0);
                        memberInfo.MemID = HelperCommon.GetEncMemberID(HelperCommon.NullVal(_dr.MemID, ""), false);
                        memberInfo.MemName = HelperCommon.NullVal(_dr.MemName, "");
                        // Null defaults differ by column: MemStatus falls back to 1 and
                        // MemAgeGroup to 5, while most others fall back to 0 or an empty string.
                        memberInfo.MemStatus = HelperCommon.NullVal(_dr.MemStatus, 1);
                        memberInfo.MemCert = HelperCommon.NullVal(_dr.MemCert, 0);
                        memberInfo.IsTemp = HelperCommon.NullVal(_dr.IsTemp, 0);
                        memberInfo.MemBirth = HelperCommon.MemberInfos(HelperCommon.NullVal(_dr.MemBirth, ""), false);
                        memberInfo.MemSex = HelperCommon.MemberInfos(HelperCommon.NullVal(_dr.MemSex, ""), false);
                        memberInfo.MemAgeGroup = HelperCommon.NullVal(_dr.MemAgeGroup, 5);
                        memberInfo.MemGrade = HelperCommon.NullVal(_dr.MemGrade, 0);
                        memberInfo.MemRegular = HelperCommon.NullVal(_dr.MemRegular, 0);
                        memberInfo.MemMemo = HelperCommon.NullVal(_dr.MemMemo, "");
                        memberInfo.IsBlackList = HelperCommon.NullVal(_dr.IsBlackList, 0);
                        memberInfo.UnionMemNo = HelperCommon.NullVal(_dr.UnionMemNo, 0);
                        memberInfo.MemGradeName = HelperCommon.NullVal(_dr.MemGradeName, "");
                        // The totals and grade amounts go through NullValLong rather than NullVal.
                        memberInfo.TotUseTime = HelperCommon.NullValLong(_dr.TotUseTime, 0);
                        memberInfo.TotUseMoney = HelperCommon.NullValLong(_dr.TotUseMoney, 0);
                        memberInfo.TotGoodsMoney = HelperCommon.NullValLong(_dr.TotGoodsMoney, 0);
                        memberInfo.GradeUseTime = HelperCommon.NullValLong(_dr.GradeUseTime, 0);
                        memberInfo.GradeUseMoney = HelperCommon.NullValLong(_dr.GradeUseMoney, 0);
                        memberInfo.GradeGoodsMoney = HelperCommon.NullValLong(_dr.GradeGoodsMoney, 0);
                        memberInfo.MemRecentVisit = HelperCommon.NullVal(_dr.MemRecentVisit, "");
                        memberInfo.TotVisitCount = HelperCommon.NullVal(_dr.TotVisitCount, 0);
                    }

                    // 0이 아닐경우 미수금 조회
                    if (iResultCode == 1)
                    {
                        // If this query text is null, DischargeMoney keeps its default and the
                        // code is still 1.
                        sSQL = queryManager.GetQuery(MemberSql.SelectMemberDischargeMoney);
                        if (sSQL != null)
                            memberInfo.DischargeMoney = dbConnection.ExecuteScalarQuery<int>(sSQL, dynamicParameters);
                    }
                }
            }
            catch
            {
            }

            // If the outstanding-money query throws, the code is already 1, so the caller still
            // sees success with DischargeMoney left unset.
            return iResultCode;
        }


    }
}
