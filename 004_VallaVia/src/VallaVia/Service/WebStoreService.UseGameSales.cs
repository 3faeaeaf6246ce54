/*
 * Serves three web report lookups for one shop: program usage time, total sales over a report
 * period, and sales grouped by day, week or month. Each method seeds Dapper `DynamicParameters`
 * with `ShopNo`, fetches SQL text from `QueryManager` by key, and runs it on a fresh
 * `DbConnection`. Rows are flattened into "!"-separated strings inside a typed response object,
 * which is stored under "ResponseData" in a `ResultParameter`. Exceptions are swallowed, so a
 * failure before `AddProperty` returns a `ResultParameter` without "ResponseData". The two sales
 * methods also read the shop's report settings through `CommonService.GetConfigReport`.
 */
namespace VallaVia.Service
{
    using Core.SQL;
    using Dapper;
    using Interface;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class WebStoreService
    {
        /// <summary>
        /// Web 이용현황 조회
        /// </summary>
        /// <param name="shopNo">지점번호</param>
        /// <param name="receiveData">Request Parameters</param>
        /// <returns>Execution Result</returns>
        public ResultParameter WebStoreStatUseGame(int shopNo, ReceiveWebStoreStatUseGame receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultWebStoreStatUseGame resultData = new ResultWebStoreStatUseGame();

            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string query;

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);

            try
            {
                string fromDate = receiveData.FromDate;
                string toDate = receiveData.ToDate;

                // The request dates are padded to whole days, so a FromDate D becomes "D 00:00:00"
                // and a ToDate E becomes "E 23:59:59". This makes the range include every second
                // of the last day.
                param.Add("StartDate", string.Format("{0} {1}", fromDate, "00:00:00"));
                param.Add("EndDate", string.Format("{0} {1}", toDate, "23:59:59"));

                int totalCount = 0;
                var statUseGameList = new List<ResultWebStoreStatUseGameInfo>();

                // This inner catch keeps whatever was built before a failure, and "ResponseData"
                // is still added. If a row fails mid-loop, TotalCount holds the full row count
                // while the list holds only the rows converted so far.
                try
                {
                    query = queryManager.GetQuery(WebStoreSql.SelectUseGameStat);

                    if (query != null)
                    {
                        var data = dbConnection.Query<dynamic>(query, param);
                        totalCount = data.Count();

                        if (totalCount > 0)
                        {
                            foreach (var item in data)
                            {
                                // Each row becomes "ProgramName!UseTime"; for example, a program P
                                // with use time 120 gives "P!120". Null columns fall back to ""
                                // and 0 through `NullVal`.
                                string programName = HelperCommon.NullVal(item.ProgramName, "");
                                int useTime = HelperCommon.NullVal(item.UseTime, 0);

                                var resultItem = new ResultWebStoreStatUseGameInfo();
                                resultItem.StatUseGame = programName + "!" + useTime.ToString();

                                statUseGameList.Add(resultItem);
                            }
                        }
                        else
                        {
                            // With no rows, one placeholder "-!0" entry is returned while
                            // TotalCount stays 0. The list is empty only when the query text is
                            // missing or the query throws.
                            var resultItem = new ResultWebStoreStatUseGameInfo();
                            resultItem.StatUseGame = "-!0";

                            statUseGameList.Add(resultItem);
                        }
                    }
                }
                catch
                {
                    // ignored
                }

                resultData.TotalCount = totalCount;
                resultData.StatUseGameList = statUseGameList;

                result.AddProperty("ResponseData", resultData);
            }
            catch
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Web 총매출 조회
        /// </summary>
        /// <param name="shopNo">지점번호</param>
        /// <param name="receiveData">Request Parameters</param>
        /// <returns>Execution Result</returns>
        public ResultParameter WebStoreTotalSale(int shopNo, ReceiveWebStoreTotalSale receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultWebStoreTotalSale resultData = new ResultWebStoreTotalSale();

            CommonService commService = new CommonService();

            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string query;

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);

            try
            {
                string fromDate = receiveData.FromDate;
                string toDate = receiveData.ToDate;

                long totalSaleMoney = 0;

                var config = commService.GetConfigReport(shopNo);

                /////
                // 보고서 전체에서 일간 매출 기준과 공통으로 사용하는 시작/종료 시간
                ////
                DateTime reportStartTime = Convert.ToDateTime(fromDate + " " + config.ReportBaseTime);
                // The window starts at the configured base time on FromDate and ends one second
                // before the base time on ToDate. For example, with base time "06:00" and dates
                // D1..D2, it runs from D1 06:00:00 to D2 05:59:59.
                DateTime reportEndTime = Convert.ToDateTime(toDate + " " + config.ReportBaseTime).AddSeconds(-1);

                // `ReportBaseDay` 1 moves the end forward a day, giving D1 06:00:00..D2+1
                // 05:59:59. Any other value moves the start back a day, giving D1-1 06:00:00..D2
                // 05:59:59. In both cases the window spans whole report days.
                if (config.ReportBaseDay == 1)
                {
                    reportStartTime = Convert.ToDateTime(String.Format("{0:yyyy-MM-dd HH:mm:ss}", reportStartTime.AddDays(0)));
                    reportEndTime = Convert.ToDateTime(String.Format("{0:yyyy-MM-dd HH:mm:ss}", reportEndTime.AddDays(1)));
                }
                else
                {
                    reportStartTime = Convert.ToDateTime(String.Format("{0:yyyy-MM-dd HH:mm:ss}", reportStartTime.AddDays(-1)));
                    reportEndTime = Convert.ToDateTime(String.Format("{0:yyyy-MM-dd HH:mm:ss}", reportEndTime.AddDays(0)));
                }

                /////
                // 총 매출
                //  - 메인화면에서 보여주는 매출합계와 동일
                ////
                query = queryManager.GetQuery(WebStoreSql.SelectTotalSaleMoney);

                if (query != null)
                {
                    // The dates are bound at second precision and only when the query text exists.
                    // Without the query, TotalSaleMoney stays 0.
                    param.Add("StartDate", reportStartTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    param.Add("EndDate", reportEndTime.ToString("yyyy-MM-dd HH:mm:ss"));

                    // The scalar is read as `int` and then widened into the `long` total.
                    totalSaleMoney = dbConnection.ExecuteScalarQuery<int>(query, param);
                }

                // DateGubun is 0 when `ReportBaseDay` is 1 and 1 for any other value, and
                // StandardTime echoes the configured base time. Together they let the client see
                // which window rule was applied.
                resultData.DateGubun = config.ReportBaseDay == 1 ? 0 : 1;
                resultData.StandardTime = config.ReportBaseTime;
                resultData.TotalSaleMoney = totalSaleMoney;

                result.AddProperty("ResponseData", resultData);
            }
            catch
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Web 기간별 매출 조회
        /// </summary>
        /// <param name="shopNo">지점번호</param>
        /// <param name="receiveData">Request Parameters</param>
        /// <returns>Execution Result</returns>
        public ResultParameter WebStoreSaleCondition(int shopNo, ReceiveWebStoreSaleCondition receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultWebStoreSaleCondition resultData = new ResultWebStoreSaleCondition();

            CommonService commService = new CommonService();

            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string query = null;

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);

            try
            {
                string fromDate = receiveData.FromDate;
                string toDate = receiveData.ToDate;
                int dayKind = receiveData.DayKind;
                int searchType = HelperCommon.NullVal(receiveData.SearchType, 0);
                string memberType = receiveData.MemberType;
                string standardTime = receiveData.StandardTime;

                var config = commService.GetConfigReport(shopNo);

                string fromWeek;
                string toWeek;

                // The requested dates are passed to the query as given, with no time padding,
                // unlike the other two methods. Time-of-day handling goes through BaseTime and
                // BaseDay instead.
                fromWeek = fromDate;
                toWeek = toDate;

                int totalCount = 0;
                var conditionSalesList = new List<ResultWebStoreSaleConditionInfo>();

                // 일주월 구분
                string fromTime;
                int searchDate;

                // Daily queries use the requested StandardTime and the shop's `ReportBaseDay`. The
                // value "99:00" switches this to midnight with BaseDay 1. Weekly, monthly and any
                // other DayKind always use "00:00" and BaseDay 1.
                if (dayKind == 0)
                {
                    if (standardTime != "99:00")
                    {
                        fromTime = standardTime;
                        searchDate = config.ReportBaseDay;
                    }
                    else
                    {
                        fromTime = "00:00";
                        searchDate = 1;
                    }
                }
                else
                {
                    fromTime = "00:00";
                    searchDate = 1;
                }

                var condition = new List<string>();

                // "0!1" limits rows to GradeNo 1 and "1!0" to grades above 1. Any other MemberType
                // adds no condition, so all grades are counted. The condition strings are handed
                // to `GetQuery` along with the query key.
                if (memberType == "0!1")
                {
                    condition.Add(" GradeNo = @GuestGradeNo ");
                    param.Add("GuestGradeNo", 1);
                }
                else if (memberType == "1!0")
                {
                    condition.Add(" GradeNo > @GuestGradeNo ");
                    param.Add("GuestGradeNo", 1);
                }

                param.Add("StartDate", fromWeek);
                param.Add("EndDate", toWeek);
                param.Add("BaseTime", fromTime);
                param.Add("BaseDay", searchDate);

                // DayKind 0, 1 and 2 choose the daily, weekly and monthly query. Any other value
                // leaves the query null, so the response has TotalCount 0 and an empty list.
                if (dayKind == 0)
                {
                    query = queryManager.GetQuery(WebStoreSql.SelectSalesDaily, condition);
                }
                else if (dayKind == 1)
                {
                    query = queryManager.GetQuery(WebStoreSql.SelectSalesWeekly, condition);
                }
                else if (dayKind == 2)
                {
                    query = queryManager.GetQuery(WebStoreSql.SelectSalesMonthly, condition);
                }


                if (query != null)
                {
                    // A query or row failure is swallowed here, so the response still carries the
                    // count and whatever rows were already converted.
                    try
                    {
                        var data = dbConnection.Query<dynamic>(query, param);
                        totalCount = data.Count();

                        foreach (var item in data)
                        {
                            // Each row becomes "Period!SaleAmount!ChangePercent"; for example,
                            // period P with amount 15000 and change 12 gives "P!15000!12". Null
                            // columns become "" or 0.
                            string day = HelperCommon.NullVal(item.Period, "");
                            int count = HelperCommon.NullVal(item.SaleAmount, 0);

                            int percent = HelperCommon.NullVal(item.ChangePercent, 0);

                            var resultItem = new ResultWebStoreSaleConditionInfo()
                            {
                                ConditionSalesData = day + "!" + count.ToString() + "!" + percent.ToString()
                            };


                            conditionSalesList.Add(resultItem);
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }

                // These fields are filled whether or not the inner query succeeded. A failed or
                // skipped query therefore reports 0 and an empty list instead of omitting
                // "ResponseData".
                resultData.TotalCount = totalCount;
                resultData.ConditionSalesList = conditionSalesList;

                result.AddProperty("ResponseData", resultData);
            }
            catch
            {
                // ignored
            }

            return result;
        }
    }
}
