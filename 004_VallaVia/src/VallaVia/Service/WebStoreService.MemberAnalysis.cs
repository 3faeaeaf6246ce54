/*
 * Builds the web store member-analysis statistics for one shop and date range. One parameter set
 * spans FromDate 00:00:00 to ToDate 23:59:59 and carries the guest grade and gender codes, and it
 * feeds two queries. The first returns a summary row whose averages, top-spender shares,
 * goods-purchase bands, use-time bands and age/gender shares are formatted into strings. The
 * second returns per-period member counts, from which the never-connected total and seven monthly
 * figures are derived. Rate, CountRate and ToHourMinute do the number formatting, and the result
 * goes back under HelperCommon.ResponseData.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using VallaVia.Core.SQL;
using VallaVia.Interface;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// 웹스토어 회원 분석: 이용금액 순위(상위 10/30/100명, VIP=상위 100명), 미접속 회원, 상품구매, 이용시간, 연령/성별 비율
        /// </summary>
        public ResultParameter WebStoreStatMemberAnalysis(int shopNo, ReceiveWebStoreStatMemberAnalysis receiveData)
        {
            ResultParameter resultBase = new ResultParameter();
            ResultWebStoreStatMemberAnalysis result = new ResultWebStoreStatMemberAnalysis();
            DbConnection dbCon = new DbConnection();

            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            // FromDate and ToDate are taken as date-only text and widened to cover the whole first
            // and last day.
            param.Add("StartDate", string.Format("{0} 00:00:00", receiveData.FromDate));
            param.Add("EndDate", string.Format("{0} 23:59:59", receiveData.ToDate));
            // Male is 0 and Female 1 here, and this same parameter set is reused unchanged for the
            // ghost-member query below.
            param.Add("GuestGradeNo", (int)MemberGradeEnum.Guest);
            param.Add("Male", 0);
            param.Add("Female", 1);

            // Only the first row is read because of the break at the end; if the query returns no
            // rows, every field of result keeps its default.
            foreach (var row in dbCon.Query<dynamic>(WebStoreSql.SelectStatMemberAnalysis, param))
            {
                // totalCount and totalUseMoney are the denominators for the rates below; when
                // either is zero, Rate and CountRate print 0 instead of dividing.
                int totalCount = HelperCommon.NullVal(row.TotalCount, 0);
                long totalUseMoney = HelperCommon.NullValLong(row.TotalUseMoney, 0);

                // The object cast keeps the NullVal call statically bound, since an extension
                // method such as AddComma cannot be resolved on a dynamic result.
                result.VipUseMoneyAverage = HelperCommon.NullVal((object)row.VIP_UseMoney_Avg, 0).AddComma();
                result.NormalUseMoneyAverage = HelperCommon.NullVal((object)row.Etc_UseMoney_Avg, 0).AddComma();
                result.VipUseMoney1TimeAverage = HelperCommon.NullVal((object)row.Visit_UseMoney_Avg, 0).AddComma();
                result.VipUseVisitCountAverage = HelperCommon.NullVal((object)row.VIP_Visit_Avg, 0).AddComma();
                result.NormalUseVisitCountAverage = HelperCommon.NullVal((object)row.Etc_Visit_Avg, 0).AddComma();
                // ToHourMinute turns minutes into HH:mm, for example 135 becomes 02:15.
                result.VipUseTime1TimeAverage = ToHourMinute(HelperCommon.NullVal(row.Visit_UseTime_Avg, 0));

                result.Top10AverageUseMoney = HelperCommon.NullVal((object)row.Top10_UseMoney_Avg, 0).AddComma();
                // Each band's share is its money over the total use money; for example, 250000 of
                // 1000000 gives 25.
                result.Top10AverageUseMoneyRate = Rate(HelperCommon.NullValLong(row.Top10_UseMoney, 0), totalUseMoney);
                result.Top30AverageUseMoney = HelperCommon.NullVal((object)row.Top30_UseMoney_Avg, 0).AddComma();
                result.Top30AverageUseMoneyRate = Rate(HelperCommon.NullValLong(row.Top30_UseMoney, 0), totalUseMoney);
                result.Top100AverageUseMoney = HelperCommon.NullVal((object)row.Top100_UseMoney_Avg, 0).AddComma();
                result.Top100AverageUseMoneyRate = Rate(HelperCommon.NullValLong(row.Top100_UseMoney, 0), totalUseMoney);
                result.NormalAverageUseMoney = HelperCommon.NullVal((object)row.Etc_UseMoney_Avg, 0).AddComma();
                result.NormalAverageUseMoneyRate = Rate(HelperCommon.NullValLong(row.Etc_UseMoney, 0), totalUseMoney);

                result.GoodsSales1ManAverage = HelperCommon.NullVal((object)row.GoodsUseMoney_Avg, 0).AddComma();
                result.GoodsSalesZero = HelperCommon.NullVal((object)row.GoodsSale_Lv1, 0).AddComma();
                result.GoodsSaleUnderAvarge = HelperCommon.NullVal((object)row.GoodsSale_Lv2, 0).AddComma();
                result.GoodsSaleOverAvarge = HelperCommon.NullVal((object)row.GoodsSale_Lv3, 0).AddComma();

                result.UseTimeOnesAvarge = ToHourMinute(HelperCommon.NullVal(row.TotalUseTime_Avg, 0));
                // CountRate prints the count and its share, for example 3 of 40 gives 03명(7.5%).
                result.UseTime2HourUnder = CountRate(HelperCommon.NullVal(row.UseTime_Lv1, 0), totalCount);
                result.UseTime5HourUnder = CountRate(HelperCommon.NullVal(row.UseTime_Lv2, 0), totalCount);
                result.UseTime5HourOver = CountRate(HelperCommon.NullVal(row.UseTime_Lv3, 0), totalCount);

                // The label is prefixed to Rate's output; for example, 37 adults of 40 members
                // gives 성인 92.5%.
                result.AdultMemberRate = "성인 " + Rate(HelperCommon.NullVal(row.AgeLevel_Adult, 0), totalCount) + "%";
                result.MinorityMemberRate = "미성년 " + Rate(HelperCommon.NullVal(row.AgeLevel_Minor, 0), totalCount) + "%";
                result.ManMemberRate = "남자 " + Rate(HelperCommon.NullVal(row.Male, 0), totalCount) + "%";
                result.WomenMemberRate = "여자 " + Rate(HelperCommon.NullVal(row.Female, 0), totalCount) + "%";
                result.ManMemberRate10 = "남자 " + Rate(HelperCommon.NullVal(row.Age10_Male, 0), totalCount) + "%";
                result.WomenMemberRate10 = "여자 " + Rate(HelperCommon.NullVal(row.Age10_FeMale, 0), totalCount) + "%";
                result.ManMemberRate20 = "남자 " + Rate(HelperCommon.NullVal(row.Age20_Male, 0), totalCount) + "%";
                result.WomenMemberRate20 = "여자 " + Rate(HelperCommon.NullVal(row.Age20_FeMale, 0), totalCount) + "%";
                result.ManMemberRate30 = "남자 " + Rate(HelperCommon.NullVal(row.Age30_Male, 0), totalCount) + "%";
                result.WomenMemberRate30 = "여자 " + Rate(HelperCommon.NullVal(row.Age30_FeMale, 0), totalCount) + "%";
                result.ManMemberRate40 = "남자 " + Rate(HelperCommon.NullVal(row.Age40_Male, 0), totalCount) + "%";
                result.WomenMemberRate40 = "여자 " + Rate(HelperCommon.NullVal(row.Age40_FeMale, 0), totalCount) + "%";
                result.ManMemberRate50 = "남자 " + Rate(HelperCommon.NullVal(row.Age50_Male, 0), totalCount) + "%";
                result.WomenMemberRate50 = "여자 " + Rate(HelperCommon.NullVal(row.Age50_FeMale, 0), totalCount) + "%";
                break;
            }

            // 미접속 회원: 기간 중 월별 최근방문 회원 수("00" = 전체 회원 수)
            // 쿼리의 월 순서대로: 1년 이상 기간이면 같은 월이 두 번 나온다
            List<KeyValuePair<string, int>> ghost = dbCon.Query<dynamic>(WebStoreSql.SelectGhostMember, param)
                .Select(row => new KeyValuePair<string, int>((string)HelperCommon.NullVal(row.Period, ""), (int)HelperCommon.NullVal(row.MemCount, 0))).ToList();
            // Summing handles duplicate keys: every "00" row adds to the total, and every other
            // row adds to the visited count.
            int totalMember = ghost.Where(pair => pair.Key == "00").Sum(pair => pair.Value);
            int visitMember = ghost.Where(pair => pair.Key != "00").Sum(pair => pair.Value);
            // The value is clamped at zero so it never goes negative. For example, 500 members
            // with 420 visited gives 80, which is a rate of 16.
            int noConnect = Math.Max(totalMember - visitMember, 0);
            result.NoConnectCount = noConnect.AddComma();
            result.NoConnectRate = Rate(noConnect, totalMember) + "%";
            // Monthly counts follow the query's row order, not any key value.
            var months = ghost.Where(pair => pair.Key != "00").Select(pair => pair.Value).ToList();
            // There are always seven slots: missing months are filled with 0, and rows past the
            // seventh are dropped.
            string[] monthCounts = new string[7];
            for (int i = 0; i < monthCounts.Length; i++)
                monthCounts[i] = (i < months.Count ? months[i] : 0).AddComma();
            result.NoConnectCountMonth1 = monthCounts[0];
            result.NoConnectCountMonth2 = monthCounts[1];
            result.NoConnectCountMonth3 = monthCounts[2];
            result.NoConnectCountMonth4 = monthCounts[3];
            result.NoConnectCountMonth5 = monthCounts[4];
            result.NoConnectCountMonth6 = monthCounts[5];
            result.NoConnectCountMonth7 = monthCounts[6];

            resultBase.AddProperty(HelperCommon.ResponseData, result);
            return resultBase;
        }

        /// <summary>
        /// Returns the percentage of part in total, rounded to one decimal and printed without a
        /// trailing .0. For example, 1 of 3 gives 33.3, and 1 of 4 gives 25. A total of 0 or less
        /// gives "0".
        /// </summary>
        private static string Rate(long part, long total)
        {
            return total <= 0 ? "0" : Math.Round(part * 100.0 / total, 1).ToString("0.#");
        }

        /// <summary>
        /// Unlike Rate, this always shows one decimal, and it pads part to at least two digits, so
        /// 5 prints as 05 while 123 stays 123.
        /// </summary>
        private static string CountRate(int part, int total)
        {
            return string.Format("{0:00}명({1}%)", part, total <= 0 ? "0.0" : (part * 100.0 / total).ToString("0.0"));
        }

        /// <summary>
        /// Hours are not capped at 24, so 1500 minutes gives 25:00.
        /// </summary>
        private static string ToHourMinute(int minute)
        {
            return string.Format("{0:00}:{1:00}", minute / 60, minute % 60);
        }
    }
}
