/*
 * Reads, opens, closes and archives pause periods for one shop PC, running Dapper queries whose
 * SQL text QueryManager looks up by a PauseInfoSql key. A pause starts as a row with PauseFlag 1
 * and equal start and end times. Closing it sets flag 0 and a real end time. GetPauseTime adds up
 * the pause minutes across rows. SetPauseInfoCalcInsert closes leftover pauses, runs the calc
 * insert and then two deletes. Each method builds its own DbConnection and QueryManager, so no
 * state carries over between calls, and a step whose SQL lookup returns null is silently skipped.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public class PauseInfoService
    {
        #region [퍼블릭 정리]
        public PauseInfoService()
        { }
        #endregion

        #region [휴식시간 조회]
        /// <summary>
        /// [휴식시간 조회]
        /// </summary>
        public int GetPauseTime(int shopNo, int pcNo, out List<PauseInfo> pauseList)
        {
            DbConnection conn = new DbConnection();
            QueryManager _QueryManager = new QueryManager();
            int ret = 0;
            pauseList = new List<PauseInfo>();

            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("ShopNo", shopNo, null, null, null);
            dynamicParameters.Add("PcNo", pcNo, null, null, null);

            string sql = _QueryManager.GetQuery(PauseInfoSql.SelectPauseInfoList);
            // If the query text is missing, the method returns 0 with an empty list.
            if (sql != null)
            {
                foreach (dynamic data in conn.Query<dynamic>(sql, dynamicParameters))
                {
                    // A row whose PauseFlag is not 0 is still open, so its EndTime is set to now.
                    // For example, a pause started at 10:00 and read at 10:25 counts up to 10:25.
                    PauseInfo Pause = new PauseInfo()
                    {
                        StartTime = HelperCommon.NullVal(data.StartTime, ""),
                        EndTime = (HelperCommon.NullVal(data.PauseFlag, 0) == 0) ? HelperCommon.NullVal(data.EndTime, "") : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                    };

                    // The DateDiff result with interval "N" is added for each row. A null
                    // StartTime or EndTime becomes "", and DateTime.Parse throws FormatException
                    // on that.
                    ret += HelperCommon.DateDiff("N", DateTime.Parse(Pause.StartTime), DateTime.Parse(Pause.EndTime));
                    pauseList.Add(Pause);
                }
            }
            return ret;
        }
        #endregion

        #region [휴식시간 등록]
        /// <summary>
        /// [휴식시간 등록]
        /// </summary>
        public void SetPauseInfoInsert(int shopNo, int pcNo, string visitKey, string ticketKey, int memNo, int gradeNo, DateTime pauseStartTime, string regAdmin = null)
        {
            DbConnection conn = new DbConnection();
            QueryManager _QueryManager = new QueryManager();

            // Start and end are both set to the pause start with PauseFlag 1, which marks the row
            // as an open pause until SetPauseInfoUpdate closes it.
            PauseInfo data = new PauseInfo()
            {
                ShopNo = shopNo,
                PcNo = pcNo,
                VisitKey = visitKey,
                TicketKey = ticketKey,
                MemNo = memNo,
                GradeNo = gradeNo,
                StartTime = pauseStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = pauseStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                PauseFlag = 1,
                RegAdmin = regAdmin
            };

            string sql = _QueryManager.GetQuery(PauseInfoSql.InsertPauseInfo);

            if (sql != null)
            {
                conn.Execute(sql, data);
            }
        }
        #endregion

        #region [휴식시간 종료]
        /// <summary>
        /// [휴식시간 종료]
        /// </summary>
        public int SetPauseInfoUpdate(int shopNo, int pcNo, string visitKey, DateTime pauseEndTime)
        {
            DbConnection conn = new DbConnection();
            QueryManager _QueryManager = new QueryManager();

            int ret = 0;
            bool pauseChk = false;
            PauseInfo data = new PauseInfo();

            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("ShopNo", shopNo, null, null, null);
            dynamicParameters.Add("PcNo", pcNo, null, null, null);
            dynamicParameters.Add("VisitKey", visitKey, null, null, null);
            // Only rows still flagged 1 (open) are selected for this PC and visit.
            dynamicParameters.Add("PauseFlag", 1, null, null, null);

            string sql = _QueryManager.GetQuery(PauseInfoSql.SelectPauseInfoUse);
            if (sql != null)
            {
                // Every row overwrites the same PauseInfo, so if several open rows come back, the
                // last one read is the one that gets closed.
                foreach (dynamic row in conn.Query<dynamic>(sql, dynamicParameters))
                {
                    pauseChk = true;

                    data.SeqNo = HelperCommon.NullVal(row.SeqNo, 0);
                    data.ShopNo = HelperCommon.NullVal(row.ShopNo, 0);
                    data.PcNo = HelperCommon.NullVal(row.PcNo, 0);
                    data.VisitKey = HelperCommon.NullVal(row.VisitKey, "");
                    data.StartTime = HelperCommon.NullVal(row.StartTime, "");
                    data.EndTime = HelperCommon.NullVal(row.EndTime, "");
                    data.PauseFlag = HelperCommon.NullVal(row.PauseFlag, 0);
                    data.RegDate = HelperCommon.NullVal(row.RegDate, "");
                }
            }

            // When no open pause is found, nothing is updated and 0 is returned.
            if (pauseChk)
            {
                data.PauseFlag = 0;
                data.EndTime = pauseEndTime.ToString("yyyy-MM-dd HH:mm:ss");

                sql = _QueryManager.GetQuery(PauseInfoSql.UpdatePauseInfoEnd);
                if (sql != null)
                {
                    conn.Execute(sql, data);
                }

                // This second update runs after the single-row update, with the same parameters
                // already carrying flag 0 and the new end time.
                sql = _QueryManager.GetQuery(PauseInfoSql.UpdatePauseInfoEndAll);
                if (sql != null)
                {
                    conn.Execute(sql, data);
                }

                // string.Format leaves a string argument unchanged, so this parses the stored
                // StartTime text as is. A start of 10:00:00 and an end of 10:42:50 give 42.83
                // minutes, which the int cast truncates to 42.
                DateTime startTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", data.StartTime));
                ret = (int)(pauseEndTime.Subtract(startTime).TotalMinutes);
            }
            return ret;
        }
        #endregion

        #region [휴식시간 정리]
        /// <summary>
        /// [휴식시간 정리]
        /// </summary>
        public void SetPauseInfoCalcInsert(int shopNo, int pcNo, string visitKey, DateTime endTime)
        {
            DbConnection conn = new DbConnection();
            QueryManager _QueryManager = new QueryManager();
            string sql;

            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("ShopNo", shopNo, null, null, null);
            dynamicParameters.Add("PcNo", pcNo, null, null, null);
            dynamicParameters.Add("VisitKey", visitKey, null, null, null);
            // The end time is passed as text in the same format used everywhere else in this
            // class. All four statements below share this one parameter set, including PauseFlag
            // 0.
            dynamicParameters.Add("EndTime", endTime.ToString("yyyy-MM-dd HH:mm:ss"), null, null, null);
            dynamicParameters.Add("PauseFlag", 0, null, null, null);

            // The four statements run in this fixed order: end-time update, calc insert, delete by
            // PC, then delete by visit key. Each one is skipped on its own if its SQL is null.
            sql = _QueryManager.GetQuery(PauseInfoSql.UpdatePauseInfoEndAll_EndTime);
            if (sql != null)
            {
                conn.Execute(sql, dynamicParameters);
            }

            sql = _QueryManager.GetQuery(PauseInfoSql.InsertPauseInfoCalc);
            if (sql != null)
            {
                conn.Execute(sql, dynamicParameters);
            }

            sql = _QueryManager.GetQuery(PauseInfoSql.DeletePauseInfoPcNo);
            if (sql != null)
            {
                conn.Execute(sql, dynamicParameters);
            }

            sql = _QueryManager.GetQuery(PauseInfoSql.DeletePauseInfoVisitKey);
            if (sql != null)
            {
                conn.Execute(sql, dynamicParameters);
            }
        }
        #endregion
    }
}
