/*
 * Reads and updates per-shop PC-use, guest-slot and member records by fetching stored SQL text by
 * key from QueryManager and running it with Dapper DynamicParameters. Each method builds its own
 * DbConnection, QueryManager and parameter set, and these methods keep no fields, so calls can
 * come in any order. A statement runs only when GetQuery returns a non-null string. Any exception
 * is caught and discarded, so a failure shows up only as a 0 result or as no change. The grade
 * methods run two statements in a fixed order over one growing parameter set: a member update,
 * then a grade-log insert.
 */
using Dapper;
using VallaVia.Core.SQL;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        #region [테이블스타트용]

        /// <summary>
        /// Returns the PcNo found for this shop and member, or 0 when no row comes back, the query
        /// key yields null, or any step throws.
        /// </summary>
        public int IsUsePc(int shopNo, int memNo, int gradeNo)
        {
            int result = 0;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                // GuestGradeNo is bound as the fixed value 1 no matter which of the two queries is
                // chosen below.
                dynamicParameters.Add("GuestGradeNo", 1);

                // A gradeNo above 1 selects the member query, and anything else selects the guest
                // query. For example, gradeNo 0 or 1 uses the guest query, and gradeNo 2 uses the
                // member query.
                string query = queryManager.GetQuery(gradeNo > 1 ? VallaVia.Core.SQL.CommonSql.SelectPcUseInfoMember : VallaVia.Core.SQL.CommonSql.SelectPcUseInfoGuest);

                if (query != null)
                {
                    IEnumerable<dynamic> list = dbConnection.Query<dynamic>(query, dynamicParameters);

                    // There is no break, so when several rows come back the PcNo of the last row
                    // is kept. With zero rows the loop body never runs and result stays 0.
                    foreach (var dyn in list)
                    {
                        // NullVal is given 0 as the fallback for the row's PcNo value.
                        result = HelperCommon.NullVal(dyn.PcNo, 0);
                    }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Looks up a single int for the shop and visit key through a scalar query. It returns 0
        /// when the query key yields null or the call throws.
        /// </summary>
        public int GetPcNoByVisitKey(int shopNo, string visitKey)
        {
            int result = 0;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("VisitKey", visitKey);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.PcUseInfoSql.SelectPcInfoDetailPcNoByVisitKey);
                if (query != null)
                {
                    // The scalar result is requested as int and becomes the method's return value
                    // directly.
                    result = dbConnection.ExecuteScalarQuery<int>(query, dynamicParameters);
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Returns the scalar int from the shop's minimum guest-info query. It returns 0 if the
        /// query key yields null or anything throws.
        /// </summary>
        public int GetGuestInfoMin(int shopNo)
        {
            int result = 0;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.TableStartSql.SelectGuestInfoMin);
                if (query != null)
                {
                    result = dbConnection.ExecuteScalarQuery<int>(query, dynamicParameters);
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Mirrors GetGuestInfoMin but runs the maximum guest-info query. It has the same 0 result
        /// on a missing query or an exception.
        /// </summary>
        public int GetGuestInfoMax(int shopNo)
        {
            int result = 0;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.TableStartSql.SelectGuestInfoMax);
                if (query != null)
                {
                    result = dbConnection.ExecuteScalarQuery<int>(query, dynamicParameters);
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Runs the guest-info update with both IsUse and IsUseNew bound, so the SQL can match on
        /// one value and write the other. It returns whatever Execute reports, or 0 when nothing
        /// ran or it threw.
        /// </summary>
        public int SetGuestInfo(int shopNo, int memNo, int isUse, int isUseNew)
        {
            int result = 0;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                dynamicParameters.Add("IsUse", isUse);
                dynamicParameters.Add("IsUseNew", isUseNew);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.TableStartSql.UpdateGuestInfo);
                if (query != null)
                {
                    result = dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }

            return result;
        }

        #endregion

        #region [NPL 런쳐용]

        /// <summary>
        /// 회원의 총사용금액
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <returns></returns>
        public Int64 GetMemberTotUseMoney(int shopNo, int memNo)
        {
            // The total is kept as Int64 and read through NullValLong, while the setters in this
            // region take int amounts.
            Int64 result = 0;
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.MemberSql.SelectMemberInfo);
                if (query != null)
                {
                    IEnumerable<dynamic> list = dbConnection.Query<dynamic>(query, dynamicParameters);
                    // Only the first row is read; the break below stops after it. With no rows,
                    // result stays 0.
                    foreach (var dyn in list)
                    {
                        // NullValLong is given 0 as the fallback for the row's TotUseMoney value.
                        result = HelperCommon.NullValLong(dyn.TotUseMoney, 0);
                        break;
                    }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// 회원의 사용금액 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="useMoney"></param>
        public void SetMemberUseMoney(int shopNo, int memNo, int useMoney)
        {
            // Nothing is returned, so a missing query key or a thrown exception leaves the caller
            // unaware that no update happened.
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                // The amount is bound under the name UseMoney, which the UpdateMemberUseMoney SQL
                // must reference.
                dynamicParameters.Add("UseMoney", useMoney);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberUseMoney);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// 회원의 물품금액 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="useMoney"></param>
        public void SetMemberGoodsMoney(int shopNo, int memNo, int useMoney)
        {
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                // The goods amount is also bound under the name UseMoney rather than a
                // goods-specific name, so the UpdateMemberGoodsMoney SQL must use that same
                // parameter name.
                dynamicParameters.Add("UseMoney", useMoney);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberGoodsMoney);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// 회원의 시간 사용 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="useTime"></param>
        /// <param name="isCancel">true면 감소로 설정</param>
        public void SetMemberUseTime(int shopNo, int memNo, int useTime, bool isCancel)
        {
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                dynamicParameters.Add("UseTime", useTime);

                // This starts empty but is overwritten in both branches. The null check below
                // therefore only reacts to GetQuery returning null.
                string query = string.Empty;
                // When isCancel is false the add-time query runs, and when true the cancel query
                // runs. The same UseTime value is bound in both cases.
                if (!isCancel)
                    query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberUseTime);
                else
                    query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberUseTimeCancel);

                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// 회원의 방문횟수 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="count"></param>
        /// <param name="now"></param>
        public void SetMemberVisitCount(int shopNo, int memNo, int count, DateTime now)
        {
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                string query = "";
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                dynamicParameters.Add("VisitCount", count);
                // The visit time is passed as text in the form year-month-day then 24-hour
                // hours:minutes:seconds, not as a DateTime value.
                dynamicParameters.Add("MemRecentVisit", (now).ToString("yyyy-MM-dd HH:mm:ss"));

                // A count above 0 selects the visit-count update. A count of 0 or below selects
                // the cancel query, and the count itself is still bound as VisitCount. For
                // example, count 1 uses UpdateMemberVisitCount, and count 0 uses
                // UpdateMemberVisitCountCancel.
                if (count > 0)
                    query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberVisitCount);
                else
                    query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberVisitCountCancel);

                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// 회원의 메모 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="memo"></param>
        public void SetMemberMemo(int shopNo, int memNo, string memo)
        {
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                // The memo text is bound as MemMemo and passed to the update as given.
                dynamicParameters.Add("MemMemo", memo);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberMemo);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// 회원의 등급 감소 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="gradeNo"></param>
        /// <param name="gradeName"></param>
        /// <param name="afterGradeNo"></param>
        /// <param name="afterGradeName"></param>
        /// <param name="levelUpType"></param>
        /// <param name="gradeUseTime"></param>
        /// <param name="gradeUseMoney"></param>
        /// <param name="gradeGoodsMoney"></param>
        /// <param name="regAdmin"></param>
        public void SetMemberGradeDown(int shopNo, int memNo, int gradeNo, string gradeName, int afterGradeNo, string afterGradeName, int levelUpType, long gradeUseTime, long gradeUseMoney, long gradeGoodsMoney, string regAdmin = null)
        {
            // The update and the log insert share one try block. If the update throws, the log
            // insert is skipped; if the update's query key is missing, the log is still inserted.
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                // MemGrade takes the target grade afterGradeNo, which is the value the grade-down
                // update receives.
                dynamicParameters.Add("MemGrade", afterGradeNo);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberGradeDown);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }

                // The log fields are added to the same parameter object after the update has run.
                // The log insert therefore also receives ShopNo, MemNo and MemGrade.
                dynamicParameters.Add("BeforeGradeName", gradeName);
                dynamicParameters.Add("AfterGradeName", afterGradeName);
                dynamicParameters.Add("LevelUpType", levelUpType);
                dynamicParameters.Add("GradeUseTime", gradeUseTime);
                dynamicParameters.Add("GradeUseMoney", gradeUseMoney);
                dynamicParameters.Add("GradeGoodsMoney", gradeGoodsMoney);
                // regAdmin defaults to null when the caller omits it, and is bound as that value.
                dynamicParameters.Add("RegAdmin", regAdmin);

                // The grade-down, grade-up and grade-up-cancel methods all write through this
                // single InsertMemberGradeLog query.
                query = queryManager.GetQuery(VallaVia.Core.SQL.MemberSql.InsertMemberGradeLog);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// 회원의 등급 상승 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="gradeNo"></param>
        /// <param name="gradeName"></param>
        /// <param name="afterGradeNo"></param>
        /// <param name="afterGradeName"></param>
        /// <param name="levelUpType"></param>
        /// <param name="gradeUseTime"></param>
        /// <param name="gradeUseMoney"></param>
        /// <param name="gradeGoodsMoney"></param>
        /// <param name="regAdmin"></param>
        public void SetMemberGradeUp(int shopNo, int memNo, int gradeNo, string gradeName, int afterGradeNo, string afterGradeName, int levelUpType, long gradeUseTime, long gradeUseMoney, long gradeGoodsMoney, string regAdmin = null)
        {
            // Same two-step sequence as SetMemberGradeDown: the grade-up update runs first, then
            // the log insert. An exception in the update also skips the log.
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("MemNo", memNo);
                // As in the grade-down path, MemGrade is the target grade afterGradeNo.
                dynamicParameters.Add("MemGrade", afterGradeNo);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberGradeUp);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }

                // The log fields are appended after the update, so the insert sees the earlier
                // ShopNo, MemNo and MemGrade values as well.
                dynamicParameters.Add("BeforeGradeName", gradeName);
                dynamicParameters.Add("AfterGradeName", afterGradeName);
                dynamicParameters.Add("LevelUpType", levelUpType);
                dynamicParameters.Add("GradeUseTime", gradeUseTime);
                dynamicParameters.Add("GradeUseMoney", gradeUseMoney);
                dynamicParameters.Add("GradeGoodsMoney", gradeGoodsMoney);
                dynamicParameters.Add("RegAdmin", regAdmin);

                query = queryManager.GetQuery(VallaVia.Core.SQL.MemberSql.InsertMemberGradeLog);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// 회원의 등급 상승 되돌리기 설정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="gradeNo"></param>
        /// <param name="gradeName"></param>
        /// <param name="afterGradeNo"></param>
        /// <param name="afterGradeName"></param>
        /// <param name="levelUpType"></param>
        /// <param name="gradeUseTime"></param>
        /// <param name="gradeUseMoney"></param>
        /// <param name="gradeGoodsMoney"></param>
        /// <param name="regAdmin"></param>
        public void SetMemberGradeUpCancel(int shopNo, int memNo, int gradeNo, string gradeName, int afterGradeNo, string afterGradeName, int levelUpType, long gradeUseTime, long gradeUseMoney, long gradeGoodsMoney, string regAdmin = null)
        {
            // Runs the grade-up cancel update and then the shared grade-log insert, both inside
            // one try block.
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                // Only the shop and member numbers are bound before the cancel update runs; no
                // MemGrade value is added here.
                dynamicParameters.Add("MemNo", memNo);

                string query = queryManager.GetQuery(VallaVia.Core.SQL.CommonSql.UpdateMemberGradeUpCancel);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }

                // The log fields are added after the cancel update, so the log insert receives
                // them together with ShopNo and MemNo.
                dynamicParameters.Add("BeforeGradeName", gradeName);
                dynamicParameters.Add("AfterGradeName", afterGradeName);
                dynamicParameters.Add("LevelUpType", levelUpType);
                dynamicParameters.Add("GradeUseTime", gradeUseTime);
                dynamicParameters.Add("GradeUseMoney", gradeUseMoney);
                dynamicParameters.Add("GradeGoodsMoney", gradeGoodsMoney);
                dynamicParameters.Add("RegAdmin", regAdmin);

                // The log row is written with the same query and fields as the grade-up and
                // grade-down paths.
                query = queryManager.GetQuery(VallaVia.Core.SQL.MemberSql.InsertMemberGradeLog);
                if (query != null)
                {
                    dbConnection.Execute(query, dynamicParameters);
                }
            }
            catch { }
        }

        #endregion
    }
}
