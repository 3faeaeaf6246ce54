/*
 * Checks whether a member may log in at a shop and loads that member's details for the caller. One
 * DynamicParameters set carries the shop and member numbers through every query. First the shop's
 * config row is read for a credit-limit alert flag and a maximum credit. Then the member row fills
 * memberInfo, and its MemNo is added to the parameters. The remaining checks run in order: status
 * block, credit block, ticket lookup, then the two time-limit categories. The first check that
 * fails decides the result.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service {
    public partial class TableStartService
    {
        /// <summary>
        /// memberInfo is set to a new Member before any query, so callers get a non-null object
        /// even when the result is Invalid. isTicketOnSale stays 0 unless the ticket lookup
        /// succeeds.
        /// </summary>
        public MemberLoginCheckType GetMemberInfoForJallaFen(int shopNo, int unionMemNo, out Member memberInfo, out int isTicketOnSale)
        {
            int isShowEnableCreditLimitSetAlart = 0;
            int loginMaxCreditLimit = 0;
            memberInfo = new Model.Member();
            isTicketOnSale = 0;

            CommonService commonService = new CommonService();

            DbConnection _dbConnection = new DbConnection();
            QueryManager _queryManager = new QueryManager();
            string strQuery = "";

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@ShopNo", shopNo, null, null, null);
            parameters.Add("@UnionMemNo", unionMemNo, null, null, null);

            // If no query text is found, or no config row comes back, both limits stay 0. That
            // turns the credit check at the end of the method off.
            strQuery = _queryManager.GetQuery(PcbangConfigSql.SelectPcbangConfigMember);
            if (strQuery != null)
            {
                var datas = _dbConnection.Query<dynamic>(strQuery, parameters);

                foreach (var p in datas)
                {
                    isShowEnableCreditLimitSetAlart = (int)HelperCommon.NullVal(p.LoginCreditMember, 0);
                    loginMaxCreditLimit = (int)HelperCommon.NullVal(p.LoginMaxCredit, 0);
                    int isJallaFenIntegrated = (int)HelperCommon.NullVal(p.IsJallaFenIntegrated, 0);
                    int isCert = (int)HelperCommon.NullVal(p.IsCert, 0);
                    int certType = (int)HelperCommon.NullVal(p.CertType, 0);
                    int certTypeSelect = (int)HelperCommon.NullVal(p.CertTypeSelect, 0);
                }
            }

            // exist becomes true only when the member query returns at least one row. If it
            // returns several, each row overwrites memberInfo, so the last one wins.
            bool exist = false;
            strQuery = _queryManager.GetQuery(MemberSql.SelectMemberInfoJallaFen);
            if (strQuery != null)
            {
                foreach (var m in _dbConnection.Query<dynamic>(strQuery, parameters))
                {
                    exist = true;
                    memberInfo.MemNo = (int)HelperCommon.NullVal(m.MemNo, 1);
                    memberInfo.MemID = (string)HelperCommon.GetEncMemberID(HelperCommon.NullVal(m.MemID, ""), false);
                    memberInfo.MemName = (string)HelperCommon.NullVal(m.MemName, "");
                    memberInfo.MemStatus = (int)HelperCommon.NullVal(m.MemStatus, 1);
                    memberInfo.MemCert = (int)HelperCommon.NullVal(m.MemCert, 0);
                    memberInfo.IsTemp = (int)HelperCommon.NullVal(m.IsTemp, 0);
                    memberInfo.MemBirth = (string)HelperCommon.MemberInfos(HelperCommon.NullVal(m.MemBirth, ""), false);
                    memberInfo.MemSex = (string)HelperCommon.MemberInfos(HelperCommon.NullVal(m.MemSex, ""), false);
                    // A missing age group defaults to 5, which is not below 5, so such a member is
                    // not treated as a minor by the time-limit check.
                    memberInfo.MemAgeGroup = (int)HelperCommon.NullVal(m.MemAgeGroup, 5);
                    memberInfo.MemGrade = (int)HelperCommon.NullVal(m.MemGrade, 0);
                    memberInfo.MemRegular = (int)HelperCommon.NullVal(m.MemRegular, 0);
                    memberInfo.MemMemo = (string)HelperCommon.NullVal(m.MemMemo, "");
                    memberInfo.IsBlackList = (int)HelperCommon.NullVal(m.IsBlackList, 0);
                    memberInfo.UnionMemNo = (int)HelperCommon.NullVal(m.UnionMemNo, 0);
                    memberInfo.MemGradeName = (string)HelperCommon.NullVal(m.MemGradeName, "");
                    memberInfo.MemHP = (string)HelperCommon.MemberInfos(HelperCommon.NullVal(m.MemHP, ""), false);
                    memberInfo.TotUseTime = (long)HelperCommon.NullValLong(m.TotUseTime, 0);
                    memberInfo.TotUseMoney = (long)HelperCommon.NullValLong(m.TotUseMoney, 0);
                    memberInfo.TotGoodsMoney = (long)HelperCommon.NullValLong(m.TotGoodsMoney, 0);
                    memberInfo.GradeUseTime = (long)HelperCommon.NullValLong(m.GradeUseTime, 0);
                    memberInfo.GradeUseMoney = (long)HelperCommon.NullValLong(m.GradeUseMoney, 0);
                    memberInfo.GradeGoodsMoney = (long)HelperCommon.NullValLong(m.GradeGoodsMoney, 0);
                    memberInfo.MemRecentVisit = (string)HelperCommon.NullVal(m.MemRecentVisit, "");
                    memberInfo.TotVisitCount = (int)HelperCommon.NullVal(m.TotVisitCount, 0);
                    // Adds @MemNo so the discharge query below can filter by member. This step
                    // must happen before that query runs.
                    parameters.Add("@MemNo", memberInfo.MemNo);
                }
            }

            if (!exist)
                return MemberLoginCheckType.Invalid;

            // 로그인차단
            if (memberInfo.MemStatus == 9)
                return MemberLoginCheckType.LoginBlock;

            // If the discharge lookup throws, the error is swallowed and login checks continue
            // with whatever DischargeMoney already holds.
            try
            {
                strQuery = _queryManager.GetQuery(MemberSql.SelectMemberDischargeMoney);
                if (strQuery != null)
                {
                    memberInfo.DischargeMoney = _dbConnection.ExecuteScalarQuery<int>(strQuery, parameters);
                }
            }
            catch { }

            // For example, with the flag at 1 and a limit of 10000, a discharge of 10000 blocks
            // the login. A discharge of 0 never blocks, even when the limit is 0.
            if (isShowEnableCreditLimitSetAlart == 1 && memberInfo.DischargeMoney > 0 && memberInfo.DischargeMoney >= loginMaxCreditLimit)
                return MemberLoginCheckType.CreditLoginBlock;

            // A failed ticket lookup is ignored and leaves isTicketOnSale at 0.
            try
            {
                isTicketOnSale = commonService.IsTicketOnSale(shopNo, memberInfo.MemGrade);
            }
            catch { }

            // When limit category 1 is active, an age group below 5 is blocked. An inquiry type of
            // 1 also blocks members whose MemRegular is 0.
            int inquiryType_LoginInquiryType = 0;
            // 1:미성년자
            if (commonService.GetTimeLimit(shopNo, 1, out inquiryType_LoginInquiryType))
            {
                if (memberInfo.MemAgeGroup < 5)
                    return MemberLoginCheckType.MinorLoginLimit;

                if (inquiryType_LoginInquiryType == 1 && memberInfo.MemRegular == 0)
                    return MemberLoginCheckType.NomalLoginLimit;
            }
            // This call overwrites inquiryType_LoginInquiryType with the value for category 2. The
            // check below blocks only when this call returns true, its inquiry type is 1, and the
            // member is not regular.
            bool isCheckLimit = commonService.GetTimeLimit(shopNo, 2, out inquiryType_LoginInquiryType);

            // 2:일반회원
            if (inquiryType_LoginInquiryType== 1 && memberInfo.MemRegular == 0 && isCheckLimit)
                return MemberLoginCheckType.NomalLoginLimit;

            // Reached only after every block check has passed. isTicketOnSale and memberInfo are
            // then fully populated.
            return MemberLoginCheckType.Normal;
        }
    }
}
