/*
 * Builds one shop's member-usage summary for a month. It turns the requested month into a range
 * running from its first second to its last, then runs a total member count query and a member
 * statistics query with one shared parameter set. The revisit rate comes from the two results. All
 * figures go into a result object under the ResponseData key.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using System;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        public ResultParameter WebStoreMemberUseState(int shopNo, ReceiveWebStoreMemberUseState receiveData)
        {
            var result = new ResultParameter();
            var data = new ResultWebStoreMemberUseState();

            var commonService = new CommonService();
            var dbConnection = new DbConnection();
            var queryManager = new QueryManager();
            var query = "";

            var parameters = new DynamicParameters();

            parameters.Add("ShopNo", shopNo);

            try
            {
                string searchMonth = receiveData.SearchMonth;

                // SearchMonth is expected as year-month text. Appending "-01 00:00:00" gives the
                // month's first second, and DateTime.Parse throws on any other shape.
                var startDate = $"{searchMonth}-01 00:00:00";
                var endDateFormat = "{0:yyyy-MM-dd HH:mm:ss}";
                // Adding one month and then subtracting one second gives the month's last second,
                // so DateTime handles months of 28 to 31 days.
                var endDate = DateTime.Parse(startDate).AddMonths(1);
                var lastEndDate = string.Format(endDateFormat, endDate.AddSeconds(-1));

                parameters.Add("StartDate", startDate);
                parameters.Add("EndDate", lastEndDate);
                parameters.Add("GuestGradeNo", 1);

                var memberCount = 0;            // 회원수
                double returnRate = 0;          // 재방문율
                var averageVisitCount = 0;      // 평균 방문일
                var averageTime = 0;            // 평균 체류시간
                var averageMoney = 0;           // 평균 사용금액
                var birthMemCount = 0;          // 생일 회원수
                var returnMemberCount = 0;      // 재방문 회원수


                // If a query's text is missing, its figures stay zero.
                query = queryManager.GetQuery(WebStoreSql.SelectMemberTotalCount);
                if (query != null)
                {
                    memberCount = dbConnection.ExecuteScalarQuery<int>(query, parameters);
                }

                query = queryManager.GetQuery(WebStoreSql.SelectMemberStat);
                if (query != null)
                {
                    // If the statistics query returns several rows, the last row's values are
                    // kept. If it returns none, the figures stay zero, and null columns become 0.
                    foreach (dynamic row in dbConnection.Query<dynamic>(query, parameters))
                    {
                        returnMemberCount = (int)HelperCommon.NullVal(row.TotalCount, 0);
                        averageVisitCount = (int)HelperCommon.NullVal(row.TotalVisitAvg, 0);
                        averageTime = (int)HelperCommon.NullVal(row.TotalUseTimeAvg, 0);
                        averageMoney = (int)HelperCommon.NullVal(row.TotalUseMoneyAvg, 0);
                    }
                }

                // 재방문율 계산
                if (memberCount == 0)
                {
                    returnRate = 0;
                }
                else
                {
                    // Percentage rounded to one decimal: 37 returning out of 120 members gives
                    // 3700 / 120 = 30.83, stored as 30.8. The zero branch above avoids dividing by
                    // zero.
                    returnRate = Math.Round(Convert.ToDouble(returnMemberCount * 100d / memberCount), 1);
                }

                data.MemberCount = memberCount;
                data.ReturnRate = returnRate;
                data.AverageVisitCount = averageVisitCount;
                data.AverageTime = averageTime;
                data.AverageMoney = averageMoney;
                data.BirthMemCount = birthMemCount;

                result.AddProperty("ResponseData", data);
            }
            catch
            {
            }



            // After an exception, the result is still returned, but without ResponseData.
            return result;
        }
    }
}
