/*
 * Builds a statistics summary for one shop over a date range by running several independent SQL
 * queries through Dapper and packing the results into a ResultWebStoreStat. One DynamicParameters
 * object carries the shop number, the day-bounded date range and a fixed grade number into every
 * query. Each query sits in its own try block with an empty catch, so a failing query leaves its
 * preset defaults and the remaining queries still run. Ranked results are flattened into strings
 * whose fields are joined with "!", and the finished object is attached to the returned
 * ResultParameter under "ResponseData".
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// Returns a ResultParameter that holds "ResponseData" only when the outer block finishes;
        /// an exception outside the inner try blocks, such as from reading a null receiveData,
        /// leaves an empty ResultParameter.
        /// </summary>
        public ResultParameter WebStoreStat(int shopNo, ReceiveWebStoreStat receiveData)
        {
            ResultParameter returnValue = new ResultParameter();
            ResultWebStoreStat resultValue = new ResultWebStoreStat();
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string query;
            DynamicParameters queryParameter = new DynamicParameters();
            // The same parameter set is reused by every query below, so each SQL text can refer to
            // ShopNo, StartDate, EndDate and GuestGradeNo.
            queryParameter.Add("ShopNo", shopNo);

            try
            {
                string startDate = receiveData.FromDate;
                string endDate = receiveData.ToDate;
                // The dates are expected as day strings, and appending the times makes the range
                // cover both end days fully; a FromDate and ToDate of the same day span that day
                // from its first second to its last.
                queryParameter.Add("StartDate", $"{startDate} 00:00:00");
                queryParameter.Add("EndDate", $"{endDate} 23:59:59");
                queryParameter.Add("GuestGradeNo", 1);

                int memberTotalCount = 0;
                int memberCount = 0;
                int avgVisitCount = 0;
                int avgUseTime = 0;
                int avgUseMoney = 0;
                double revisitRate = 0;

                // Default slot values follow the "name!count!money" layout with "-" as the name
                // and zeros, so a rank that no row fills still has a well-formed three-field
                // string.
                string saleTicketStat1 = "-!0!0";
                string saleTicketStat2 = "-!0!0";
                string saleTicketStat3 = "-!0!0";

                string saleGoodsStat1 = "-!0!0";
                string saleGoodsStat2 = "-!0!0";
                string saleGoodsStat3 = "-!0!0";

                // Program slots carry only two fields, "name!useTime", so their default has one
                // fewer part.
                string useGameStat1 = "-!0";
                string useGameStat2 = "-!0";
                string useGameStat3 = "-!0";

                // Stays zero, and the list stays empty, if the age query fails, is not found or
                // returns no rows.
                int statAgeLevelCount = 0;
                List<ResultWebStoreStatAgeLevel> statAgeLevelList = new List<ResultWebStoreStatAgeLevel>();


                // 전체 회원수 조회
                try
                {
                    // If GetQuery returns null the query is skipped and the total stays 0.
                    query = queryManager.GetQuery(WebStoreSql.SelectMemberTotalCount);
                    if (query != null)
                    {
                        // memberTotalCount is used only as the divisor of the revisit ratio and is
                        // not copied into the result.
                        memberTotalCount = dbConnection.ExecuteScalarQuery<int>(query, queryParameter);
                    }

                    // 통계 회원수 조회, 평균 방문수, 평균 방문 시간, 평균 사용 금액 조회
                    query = queryManager.GetQuery(WebStoreSql.SelectMemberStat);
                    if (query != null)
                    {
                        var queryResult = dbConnection.Query<dynamic>(query, queryParameter);
                        // Each row overwrites all four values, so if the query returns more than
                        // one row the last one wins; with no rows they all stay zero.
                        foreach (var item in queryResult)
                        {
                            memberCount = (int)HelperCommon.NullVal(item.TotalCount, 0);
                            avgVisitCount = (int)HelperCommon.NullVal(item.TotalVisitAvg, 0);
                            avgUseTime = (int)HelperCommon.NullVal(item.TotalUseTimeAvg, 0);
                            avgUseMoney = (int)HelperCommon.NullVal(item.TotalUseMoneyAvg, 0);
                        }
                    }
                }
                catch { }

                // 재방문 비율
                try
                {
                    // Both counts being zero short-circuits to a zero rate instead of dividing 0
                    // by 0.
                    if (memberCount == 0 && memberTotalCount == 0)
                    {
                        revisitRate = 0;
                    }
                    else
                    {
                        // Multiplying by 100d forces floating-point division before rounding to
                        // one decimal; for example 37 of 120 members gives 30.833..., rounded to
                        // 30.8.
                        revisitRate = Math.Round(Convert.ToDouble(memberCount * 100d / memberTotalCount), 1);
                    }
                }
                catch { }

                // 매출 TOP3 티켓 조회
                try
                {
                    int index = 0;
                    // The text passed to GetQuery has "LIMIT 3" appended on a new line, so at most
                    // three rows are expected; the switch below also ignores any row past the
                    // third.
                    query = queryManager.GetQuery(WebStoreSql.SelectSaleTicketStat + "\n" + "LIMIT 3");
                    if (query != null)
                    {
                        var queryResult = dbConnection.Query<dynamic>(query, queryParameter);
                        foreach (var item in queryResult)
                        {
                            // index starts counting at 1, so the first row returned becomes rank
                            // 1; the ranking order itself comes from the query's own ordering.
                            index++;
                            string ticketName = (string)HelperCommon.NullVal(item.TicketName, "");
                            int saleCount = (int)HelperCommon.NullVal(item.SaleCount, 0);
                            int saleMoney = (int)HelperCommon.NullVal(item.SaleMoney, 0);
                            // A missing name becomes an empty string and missing numbers become
                            // zero; a row named X with 4 sales and 12000 money yields "X!4!12000".
                            string ticketStat = $"{ticketName}!{saleCount.ToString()}!{saleMoney.ToString()}";
                            switch (index)
                            {
                                case 1:
                                    saleTicketStat1 = ticketStat;
                                    break;
                                case 2:
                                    saleTicketStat2 = ticketStat;
                                    break;
                                case 3:
                                    saleTicketStat3 = ticketStat;
                                    break;
                            }
                        }
                    }
                }
                catch { }

                // 매출 TOP3 상품 조회
                try
                {
                    int index = 0;
                    // Same top-three pattern as the ticket block, reading GoodsName instead of
                    // TicketName and filling the goods slots.
                    query = queryManager.GetQuery(WebStoreSql.SelectSaleGoodsStat + "\n" + "LIMIT 3");
                    if (query != null)
                    {
                        var queryResult = dbConnection.Query<dynamic>(query, queryParameter);
                        foreach (var item in queryResult)
                        {
                            index++;
                            string goodsName = (string)HelperCommon.NullVal(item.GoodsName, "");
                            int saleCount = (int)HelperCommon.NullVal(item.SaleCount, 0);
                            int saleMoney = (int)HelperCommon.NullVal(item.SaleMoney, 0);
                            string goodsStat = $"{goodsName}!{saleCount.ToString()}!{saleMoney.ToString()}";
                            switch (index)
                            {
                                case 1:
                                    saleGoodsStat1 = goodsStat;
                                    break;
                                case 2:
                                    saleGoodsStat2 = goodsStat;
                                    break;
                                case 3:
                                    saleGoodsStat3 = goodsStat;
                                    break;
                            }
                        }
                    }
                }
                catch { }

                // 이용 TOP3 프로그램 조회
                try
                {
                    int index = 0;
                    // Same top-three pattern again, but each slot holds only the program name and
                    // its use time.
                    query = queryManager.GetQuery(WebStoreSql.SelectUseGameStat + "\n" + "LIMIT 3");
                    if (query != null)
                    {
                        var queryResult = dbConnection.Query<dynamic>(query, queryParameter);
                        foreach (var item in queryResult)
                        {
                            index++;
                            string programName = (string)HelperCommon.NullVal(item.ProgramName, "");
                            int useTime = (int)HelperCommon.NullVal(item.UseTime, 0);

                            string useGameStat = $"{programName}!{useTime.ToString()}";
                            switch (index)
                            {
                                case 1:
                                    useGameStat1 = useGameStat;
                                    break;
                                case 2:
                                    useGameStat2 = useGameStat;
                                    break;
                                case 3:
                                    useGameStat3 = useGameStat;
                                    break;
                            }
                        }
                    }
                }
                catch { }

                // 통계 회원 연령별 집계
                try
                {
                    query = queryManager.GetQuery(WebStoreSql.SelectMemberAgeGroupStat);
                    if (query != null)
                    {
                        var queryResult = dbConnection.Query<dynamic>(query, queryParameter);
                        // The count is the number of rows returned, which matches the number of
                        // entries the loop adds to the list.
                        statAgeLevelCount = queryResult.Count();
                        foreach (var item in queryResult)
                        {
                            // The numeric age group code, 0 when null, is turned into a display
                            // name by HelperCommon.GetAgeGroupName before being joined with the
                            // sale money as "name!money".
                            string memAgeGroupName = HelperCommon.GetAgeGroupName((int)HelperCommon.NullVal(item.MemAgeGroup, 0));
                            int saleMoney = (int)HelperCommon.NullVal(item.SaleMoney, 0);

                            ResultWebStoreStatAgeLevel itemStatAgeLevel = new ResultWebStoreStatAgeLevel
                            {
                                StatAgeLevelInfo = $"{memAgeGroupName}!{saleMoney.ToString()}"
                            };
                            statAgeLevelList.Add(itemStatAgeLevel);
                        }
                    }
                }
                catch { }

                // The int cast drops the decimal kept by Math.Round, so a rate of 30.8 is stored
                // as 30.
                resultValue.StatsRevisit = (int)revisitRate;
                resultValue.AverageVisitsCount = avgVisitCount;
                resultValue.AverageUseTime = avgUseTime;
                resultValue.AverageUseMoney = avgUseMoney;

                // Ticket, goods and program slots are copied in rank order, whether filled by a
                // row or still holding their defaults.
                resultValue.StatsSaleTicket1 = saleTicketStat1;
                resultValue.StatsSaleTicket2 = saleTicketStat2;
                resultValue.StatsSaleTicket3 = saleTicketStat3;

                resultValue.StatsSaleGoods1 = saleGoodsStat1;
                resultValue.StatsSaleGoods2 = saleGoodsStat2;
                resultValue.StatsSaleGoods3 = saleGoodsStat3;

                resultValue.StatsUseGame1 = useGameStat1;
                resultValue.StatsUseGame2 = useGameStat2;
                resultValue.StatsUseGame3 = useGameStat3;

                resultValue.StatsAgeLevelCount = statAgeLevelCount;
                resultValue.StatAgeLevelList = statAgeLevelList;

                // Reached only if nothing above threw outside an inner try; the whole stat object
                // travels under the "ResponseData" key.
                returnValue.AddProperty("ResponseData", resultValue);
            }
            catch { }

            return returnValue;
        }
    }
}
