/*
 * Runs shop, PC and member checks against the database for the PC-room service. Each query method
 * creates its own DbConnection, QueryManager and Dapper DynamicParameters. It looks up a named SQL
 * text and runs it only when that lookup is non-null. Any exception is swallowed and the method's
 * starting default comes back, so a failed query looks the same as a negative answer.
 * GetMemberLoginLimitCheck is the one method built from others: it calls GetTimeLimit with type 1
 * and then, if still needed, with type 2, and no state is kept between calls.
 */
using Dapper;
using VallaVia.Core.SQL;
using System;

namespace VallaVia.Service
{
    ///<summary>설명:PC방 공통 API 서비스</summary>
    public partial class CommonService
    {
        /// <summary>
        /// 회원 등급에 설치된 PC인지 체크하는 함수
        /// </summary>
        /// <param name="shopNo">Int, 매장번호</param>
        /// <param name="pcNo">Int, PC번호</param>
        /// <param name="gradeNo">Int, 회원등급번호</param>
        /// <returns>Bool</returns>
        public bool IsPcAvailableForMemberGrade(int shopNo, int pcNo, int gradeNo)
        {
            // Stays false when the query text is missing or the query throws, so "not available"
            // and "could not check" cannot be told apart.
            bool result = false;

            try
            {
                DbConnection DBConnection = new DbConnection();
                QueryManager QueryManager = new QueryManager();
                DynamicParameters CommandParameters = new DynamicParameters();

                CommandParameters.Add("ShopNo", shopNo);
                CommandParameters.Add("PcNo", pcNo);
                CommandParameters.Add("GradeNo", gradeNo);

                string Query = QueryManager.GetQuery(CommonSql.SelectPcInfoMemberGrade);

                if (Query != null)
                {
                    // Any positive scalar counts as a match; for example a result of 0 gives false
                    // and 3 gives true.
                    result = DBConnection.ExecuteScalarQuery<Int32>(Query, CommandParameters) > 0;
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// PC예약 상태 설정 함수
        /// </summary>
        /// <param name="shopNo">Int, 매장번호</param>
        /// <param name="pcNo">Int, PC번호</param>
        /// <param name="reserve">Int, 예약상태(0: 해제, 1: 예약)</param>
        public void SetPcInfoReserve(int shopNo, int pcNo, int reserve)
        {
            // Nothing is returned and errors are swallowed, so the caller cannot tell whether the
            // reserve state was actually written.
            try
            {
                DbConnection DBConnection = new DbConnection();
                QueryManager QueryManager = new QueryManager();
                DynamicParameters CommandParameters = new DynamicParameters();

                CommandParameters.Add("ShopNo", shopNo);
                CommandParameters.Add("PcNo", pcNo);
                CommandParameters.Add("Reserve", reserve);

                // The update text comes from TableStartSql, while the other lookups in this class
                // use CommonSql, GoodsSql, PcbangConfigSql or SalesTicketSql.
                string Query = QueryManager.GetQuery(TableStartSql.UpdatePcInfoReserve);

                if (Query != null)
                {
                    DBConnection.Execute(Query, CommandParameters);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 회원일때 제한 시간 체크하는 함수
        /// </summary>
        /// <param name="shopNo">Int, 매장번호</param>
        /// <param name="type">Int, 1: 로그인제한, 2: 로그아웃제한</param>
        /// <param name="regularOnlyLogin">Int</param>
        /// <returns></returns>
        public bool GetTimeLimit(int shopNo, int type, out int regularOnlyLogin)
        {
            bool result = false;
            // The out value is set before the try block, so it is assigned even when a query
            // throws; it stays 0 if no config row is read.
            regularOnlyLogin = 0;

            try
            {
                DbConnection DBConnection = new DbConnection();
                QueryManager QueryManager = new QueryManager();
                Dapper.DynamicParameters CommandParameters = new Dapper.DynamicParameters();
                
                CommandParameters.Add("ShopNo", shopNo);
                CommandParameters.Add("Type", type);

                string Query = QueryManager.GetQuery(CommonSql.SelectTimeLimit);

                // The && short-circuits, so the scalar query never runs when the query text is
                // null.
                if (Query != null && DBConnection.ExecuteScalarQuery<Int32>(Query, CommandParameters) > 0)
                {
                    result = true;
                }

                // This second query reuses the same parameters, Type included, and runs whatever
                // the first query returned.
                Query = QueryManager.GetQuery(PcbangConfigSql.SelectPcbangConfigMember);

                if (Query != null)
                {
                    dynamic DataItemList = DBConnection.Query<Object>(Query, CommandParameters);

                    // With several rows the last row decides regularOnlyLogin; with none it stays
                    // 0.
                    foreach (dynamic DataItem in DataItemList)
                    {
                        int MinorLimitRegularOnlyLogin = HelperCommon.NullVal(DataItem.MinorLimitRegularOnlyLogin, 0);
                        int GuestLimitRegularOnlyLogin = HelperCommon.NullVal(DataItem.GuestLimitRegularOnlyLogin, 0);

                        // Only type 1 reads the minor column; any other type, for example 2, reads
                        // the guest column.
                        regularOnlyLogin = type == 1 ? MinorLimitRegularOnlyLogin : GuestLimitRegularOnlyLogin;
                    }
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// 매장 지정 시간 만료 시 야간 다운에 걸릴 때까지 남은 시간
        /// </summary>
        /// <param name="shopNo">Int, 매장번호</param>
        /// <param name="type">Int, 1: 로그인제한, 2: 로그아웃제한</param>
        /// <returns>Int</returns>
        public int GetTimeUntilLimit(int shopNo, int type)
        {
            // -1 is returned for a missing query text, a NULL scalar or an exception alike.
            int result = -1;

            try
            {
                DbConnection DBConnection = new DbConnection();
                QueryManager QueryManager = new QueryManager();
                Dapper.DynamicParameters CommandParameters = new Dapper.DynamicParameters();

                CommandParameters.Add("ShopNo", shopNo);
                CommandParameters.Add("Type", type);

                string Query = QueryManager.GetQuery(CommonSql.SelectTimeUntilLimit);

                if (Query != null)
                {
                    // Reading the scalar as Int32? lets a database NULL fall back to -1 through ??
                    // instead of becoming 0.
                    result = DBConnection.ExecuteScalarQuery<Int32?>(Query, CommandParameters) ?? -1;
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// 사용자 로그인 제한시간 체크하는 함수
        /// </summary>
        /// <param name="shopNo">Int, 매장번호</param>
        /// <param name="memAgeGroup">Int, 회원 연령그룹</param>
        /// <param name="memRegular">Int, 회원 고정석 여부</param>
        /// <returns></returns>
        public MemberLoginCheckType GetMemberLoginLimitCheck(int shopNo, int memAgeGroup, int memRegular)
        {
            // Stays Normal unless one of the two limit checks below changes it.
            MemberLoginCheckType result = MemberLoginCheckType.Normal;
            int RegularOnlyLogin;

            // Type 1 is the login-limit check; its out value comes from the minor column.
            if (GetTimeLimit(shopNo, 1, out RegularOnlyLogin))
            {
                // An age group below 5 gets MinorLoginLimit whatever the regular-seat flag is; for
                // example group 4 gives MinorLoginLimit, while group 5 goes on to the regular-only
                // test.
                if (memAgeGroup < 5)
                {
                    result = MemberLoginCheckType.MinorLoginLimit;
                }
                else if ((RegularOnlyLogin == 1) && (memRegular == 0))
                {
                    result = MemberLoginCheckType.NomalLoginLimit;
                }
            }

            // The type 2 check runs only when the result is still Normal, so a limit set by the
            // first check is never overwritten.
            if (result == MemberLoginCheckType.Normal)
            {
                // This call overwrites RegularOnlyLogin with the value read for type 2, which
                // comes from the guest column.
                bool timeResult = GetTimeLimit(shopNo, 2, out RegularOnlyLogin);

                // Age plays no part here; for example memRegular 0, RegularOnlyLogin 1 and an
                // active type 2 limit give NomalLoginLimit, while memRegular 1 stays Normal.
                if ((RegularOnlyLogin == 1) && (timeResult == true) && (memRegular == 0))
                {
                    result = MemberLoginCheckType.NomalLoginLimit;
                }
            }

            return result;
        }

        /// <summary>
        /// 매장에 설정된 쉬는 시간인지 체크
        /// </summary>
        /// <param name="shopNo">Int, 매장번호</param>
        /// <param name="startTime">String, 매장 오픈시간</param>
        /// <param name="endTime">String, 매장 마감시간</param>
        /// <returns></returns>
        public bool IsGoodsRestTime(int shopNo, out string startTime, out string endTime)
        {
            bool result = false;
            // Both out strings start empty, so callers get "" when no row is returned or the query
            // fails.
            startTime = "";
            endTime = "";

            try
            {
                DbConnection DBConnection = new DbConnection();
                QueryManager QueryManager = new QueryManager();
                DynamicParameters CommandParameters = new DynamicParameters();

                CommandParameters.Add("ShopNo", shopNo);

                string Query = QueryManager.GetQuery(GoodsSql.SelectGoodsRestTimeCheck);

                if (Query != null)
                {
                    dynamic DataItemList = DBConnection.Query<Object>(Query, CommandParameters);

                    foreach (dynamic DataItem in DataItemList)
                    {
                        // Any returned row counts as rest time; with several rows the times from
                        // the last row are kept.
                        result = true;

                        // Each time value goes through HelperCommon.NullVal with "" as its second
                        // argument.
                        startTime = HelperCommon.NullVal(DataItem.StartTime, "");
                        endTime = HelperCommon.NullVal(DataItem.EndTime, "");
                    }
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// 매장 자영업 운영 시간인지 체크
        /// </summary>
        /// <param name="shopNo">Int, 매장번호</param>
        /// <param name="startTime">String, 매장 자영업 시작시간</param>
        /// <param name="endTime">String, 매장 자영업 마감시간</param>
        /// <returns></returns>
        public bool IsGoodsSelfManage(int shopNo, out string startTime, out string endTime)
        {
            // Same pattern as IsGoodsRestTime, with the self-manage query: false and empty strings
            // unless at least one row comes back.
            bool result = false;
            startTime = "";
            endTime = "";

            try
            {
                DbConnection DBConnection = new DbConnection();
                QueryManager QueryManager = new QueryManager();
                DynamicParameters CommandParameters = new DynamicParameters();

                CommandParameters.Add("ShopNo", shopNo);

                string Query = QueryManager.GetQuery(GoodsSql.SelectGoodsSelfManageCheck);

                if (Query != null)
                {
                    dynamic DataItemList = DBConnection.Query<Object>(Query, CommandParameters);

                    foreach (dynamic DataItem in DataItemList)
                    {
                        // With several rows the times from the last row are kept.
                        result = true;

                        startTime = HelperCommon.NullVal(DataItem.StartTime, "");
                        endTime = HelperCommon.NullVal(DataItem.EndTime, "");
                    }
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// 회원 전체 잔여시간
        /// </summary>
        /// <param name="memNo">회원 고유번호</param>
        /// <returns>회원 전체 잔여시간</returns>
        public int GetMemberTicketTotalRemainTime(int shopNo,int memNo)
        {
            // 0 is returned on a missing query text or an exception, the same as a member with no
            // remaining time.
            int result = 0;

            try
            {
                DbConnection DBConnection = new DbConnection();
                QueryManager QueryManager = new QueryManager();
                DynamicParameters CommandParameters = new DynamicParameters();

                CommandParameters.Add("ShopNo", shopNo);
                CommandParameters.Add("MemNo", memNo);
                // GuestGradeNo is always passed as 1 and cannot be set by the caller.
                CommandParameters.Add("GuestGradeNo", 1);

                string Query = QueryManager.GetQuery(SalesTicketSql.SelectMemberTicketTotalRemainTime);

                if (Query != null)
                {
                    // The scalar is read as a non-nullable int.
                    result = DBConnection.ExecuteScalarQuery<int>(Query, CommandParameters);
                }
            }
            catch
            {

            }

            return result;
        }
    }

}
