/*
 * Part of CommonService that writes reservation-use records, report logs, goods logs and
 * notifications to the database, and reads a shop's client key. Each method creates its own
 * DbConnection and QueryManager, looks up a named SQL query, and runs it only when that query is
 * not null. Every exception is swallowed by an empty catch, so callers get no sign that a write or
 * read failed. SetReportLog fills in derived time fields before inserting, and adds a second row
 * when the shop's FC setting is 1.
 */
using Dapper;
using System;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using MySql.Data.MySqlClient;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        #region JallaFen 예약사용여부 관리
        /// <summary>
        /// Inserts a reservation-use row that always starts with UseFlag 0, taking member fields
        /// from pcUseInfo. A null pcUseInfo throws inside the try, so nothing is written.
        /// </summary>
        public void SetJallaFenReserveUseInsert(int shopNo, int pcNo, PcInfoDetail pcUseInfo, string mobile)
        {
            try
            {
                DbConnection connDB = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters queryParams = new DynamicParameters();
                queryParams.Add("ShopNo", shopNo);
                queryParams.Add("PcNo", pcNo);
                queryParams.Add("MemNo", pcUseInfo.MemNo);
                queryParams.Add("MemName", pcUseInfo.MemName);
                queryParams.Add("Birth", pcUseInfo.Birth);
                queryParams.Add("Age", pcUseInfo.Age);
                queryParams.Add("Mobile", mobile);
                queryParams.Add("ReserveKey", pcUseInfo.JallaFenAppReserveKey);
                queryParams.Add("UseFlag", 0);

                var query = queryManager.GetQuery(CommonSql.InsertJallaFenReserveUse);
                if (query != null)
                {
                    connDB.Execute(query, queryParams);
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets UseFlag on the stored reservation record. Which rows match shop, member and reserve
        /// key is decided by the SQL text, not here.
        /// </summary>
        public void SetJallaFenReserveUseUpdate(int shopNo, int memNo, string reserveKey, int useFlag)
        {
            try
            {
                DbConnection connDB = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters queryParams = new DynamicParameters();
                queryParams.Add("ShopNo", shopNo);
                queryParams.Add("MemNo", memNo);
                queryParams.Add("ReserveKey", reserveKey);
                queryParams.Add("UseFlag", useFlag);

                var query = queryManager.GetQuery(CommonSql.UpdateJallaFenReserveUse);
                if (query != null)
                {
                    connDB.Execute(query, queryParams);
                }
            }
            catch { }
        }
        #endregion

        #region 리포트정보 저장
        public void SetReportLog(ReportLog reportLog) //리포트정보 저장
        {
            try
            {
                DbConnection connDB = new DbConnection();
                QueryManager queryManager = new QueryManager();

                var query = "";
                // A RegDate that cannot be converted throws here, and the catch then skips both
                // inserts.
                DateTime regDate = Convert.ToDateTime(reportLog.RegDate);

                // RegTime is the hour from 0 to 23, so 14:35 gives 14. It must be set before the
                // insert, because reportLog itself is bound as the query parameters.
                reportLog.RegTime = regDate.Hour;
                // DayOfWeek counts from Sunday as 0 to Saturday as 6, so RegWeek runs 1 to 7 with
                // Sunday as 1. For example, a Wednesday gives 3 + 1 = 4.
                reportLog.RegWeek = (int)regDate.DayOfWeek + 1;

                query = queryManager.GetQuery(ReportLogSql.InsertReportLog);
                if (query != null)
                {
                    connDB.ExecuteScalarQuery<int>(query, reportLog);
                }

                // GetConfigFc runs only after the first insert. If it throws, the main row is
                // already written but the FC row is not.
                if (GetConfigFc(reportLog.ShopNo).FC == 1)
                {
                    query = queryManager.GetQuery(ReportLogSql.InsertReportLogFc);
                    if (query != null)
                    {
                        connDB.ExecuteScalarQuery<int>(query, reportLog);
                    }
                }
            }
            catch { }
        }
        #endregion

        #region 상품 REPORT정보 저장
        /// <summary>
        /// The goodsLog properties are bound directly as the query parameters.
        /// </summary>
        public void SetGoodsLog(GoodsLog goodsLog) //상품 REPORT정보 저장
        {
            try
            {
                DbConnection connDB = new DbConnection();
                QueryManager queryManager = new QueryManager();

                var query = queryManager.GetQuery(ReportLogSql.InsertGoodsLog);

                if (query != null)
                {
                    connDB.Execute(query, goodsLog);
                }
            }
            catch { }
        }
        #endregion

        #region 알람 저장
        public void SetNotificationLog(int shopNo, int cate, string contents, string linkUrl = null)
        {
            try
            {
                DbConnection connDB = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters queryParams = new DynamicParameters();

                queryParams.Add("ShopNo", shopNo);
                queryParams.Add("Cate", cate);
                queryParams.Add("Contents", contents);
                queryParams.Add("LinkUrl", linkUrl);
                // The timestamp is local time at the moment of the call, stored as text in
                // yyyy-MM-dd HH:mm:ss form. linkUrl defaults to null and is passed as a null
                // parameter.
                queryParams.Add("RegDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                var query = queryManager.GetQuery(SystemLogSql.InsertNotificationLog);
                if (query != null)
                {
                    connDB.Execute(query, queryParams);
                }
            }
            catch { }
        }
        #endregion

        #region 기타
        public string GetConfigClientKey(int shopNo)
        {
            string clientKey = "";

            try
            {
                DbConnection connDB = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters queryParams = new DynamicParameters();
                queryParams.Add("ShopNo", shopNo);

                var query = queryManager.GetQuery(PcbangConfigSql.SelectPcbangConfigClientKey);

                if (query != null)
                {
                    var resultList = connDB.Query<dynamic>(query, queryParams);

                    // If several rows come back, the last row's ClientKey is kept. With no rows,
                    // or on any error, the method returns an empty string.
                    foreach(var result in resultList)
                    {
                        clientKey = HelperCommon.NullVal(result.ClientKey, "");
                    }
                }
            }
            catch { }

            return clientKey;
        }
        #endregion
    }
}
