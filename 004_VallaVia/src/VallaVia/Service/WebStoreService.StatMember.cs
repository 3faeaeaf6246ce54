/*
 * Builds a member and visit statistics report for one shop over a date range by running a fixed
 * series of SQL queries and folding their rows into a ResultWebStoreStatMember. Every query shares
 * one DynamicParameters set: the shop number, start and end timestamps widened to whole days, and
 * a grade number fixed at 1. Each query text comes from QueryManager.GetQuery, and a section is
 * skipped when that returns null. The visit-count section must run before the usage-average
 * section, because the averages divide by the counts it sets. Each section after the new-member
 * count has its own catch, so a failing query leaves only its own figures at zero, while a failure
 * outside those sections ends the method without attaching any ResponseData.
 */
using System;
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Interface;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// 웹스토어 통계
        /// </summary>
        /// <param name="shopNo"></param>
        public ResultParameter WebStoreStatMember(int shopNo, ReceiveWebStoreStatMember receiveData)
        {
            // resultBase is returned on every path, but the report object is attached to it only
            // at the very end, so a resultBase with no ResponseData means the outer catch was
            // reached.
            ResultParameter resultBase = new ResultParameter();
            ResultWebStoreStatMember result = new ResultWebStoreStatMember();
            // One connection and one query manager are created per call and shared by every
            // section below.
            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();
            string query;


            // This single parameter set is passed unchanged to every query in the method, so each
            // query receives the same shop, date window and grade number.
            DynamicParameters delfaultParameters = new DynamicParameters();
            delfaultParameters.Add("ShopNo", shopNo);
            try
            {
                // This read sits inside the outer try, so a null receiveData throws into the outer
                // catch and the method returns resultBase without ResponseData.
                string strStartdate = receiveData.FromDate;
                string strEndDate = receiveData.ToDate;
                // The dates are used as plain strings and are not parsed or validated here. A
                // FromDate value X becomes "X 00:00:00" and a ToDate value Y becomes "Y 23:59:59",
                // so both end days are included in full.
                delfaultParameters.Add("StartDate", string.Format("{0} 00:00:00", strStartdate));
                delfaultParameters.Add("EndDate", string.Format("{0} 23:59:59", strEndDate));
                // Fixed at 1 for every query; only the SQL decides how it is used.
                delfaultParameters.Add("GuestGradeNo", 1);

                // 총 방문수
                int TotalVisitCount = 0;
                // 회원 방문수
                int MemberVisitCount = 0;
                // 비회원 방문수
                int NonMemberVisitCount = 0;
                // 신규회원수
                int NewMemberCount = 0;
                // 재방문율
                double GuideVisitsCount = 0;
                // 평균 방문수
                int AverageVisitsCount = 0;
                // 평균 이용 시간
                int AverageTime = 0;
                // 평균 이용 시간
                int AverageTimeMember = 0;
                // 평균 이용 시간
                int AverageTimeNonMember = 0;
                // 평균 인당 요금
                int AverageMoney = 0;
                // 평균 인당 요금
                int AverageMoneyMember = 0;
                // 평균 인당 요금
                int AverageMoneyNonMember = 0;
                // 평균 인당 상품요금
                int AverageGoodsMoney = 0;
                // 평균 인당 상품요금
                int AverageGoodsMoneyMember = 0;
                // 평균 인당 상품요금
                int AverageGoodsMoneyNonMember = 0;
                // 성별 사용 비율 - 남성 비율
                double GenderUsageRatioMale = 0;
                // 성별 사용 비율 - 여성 비율
                double GenderUsageRatioFemale = 0;
                // 성별 사용 비율 - 기타 비율
                double GenderUsageRatioOther = 0;
                // 연령대 비율 - 소아 비율
                double AgeGroupRatioMinor = 0;
                // 연령대 비율 - 성인 비율
                double AgeGroupRatioAdult = 0;
                // 연령대 비율 - 기타 비율
                double AgeGroupRatioOther = 0;

                // 연령대 비율 - 초등
                double AgeGroupRatioElementary = 0;
                // 연령대 비율 - 중등
                double AgeGroupRatioMiddle = 0;
                // 연령대 비율 - 고등
                double AgeGroupRatioHigh = 0;

                // 방문횟수별 통계 - 1회 ~ 3회
                int VisitCountStat_1to3 = 0;
                // 방문횟수별 통계 - 4회 ~ 9회
                int VisitCountStat_4to9 = 0;
                // 방문횟수별 통계 = 10회 ~ 19회
                int VisitCountStat_10to19 = 0;
                // 방문횟수별 통계 = 20회 ~ 29회
                int VisitCountStat_20to29 = 0;
                // 방문횟수별 통계 = 30회 초과
                int VisitCountStat_30 = 0;



                // Unlike the sections below, this query has no inner try, so a failure here skips
                // every remaining section and leaves the response without ResponseData.
                query = qm.GetQuery(WebStoreSql.SelectNewMemberCount, null
                                , null);
                // Every section checks the query text for null in the same way. When it is null,
                // that section's figures stay at their zero defaults.
                if (query != null)
                {
                    NewMemberCount = dbCon.ExecuteScalarQuery<int>(query, delfaultParameters);
                }

                // These three counts must be set before the usage section, whose averages divide
                // by them. If this section fails, all three stay 0, and so every average below
                // also stays 0.
                try
                {
                    query = qm.GetQuery(WebStoreSql.SelectTotalVisitCount, null
                                    , null);
                    if (query != null)
                    {
                        var idrResult = dbCon.Query<dynamic>(query, delfaultParameters);
                        // There is no break here, so if several rows come back the last row's
                        // values win. With no rows, the counts stay 0.
                        foreach (var item in idrResult)
                        {
                            TotalVisitCount = HelperCommon.NullVal(item.TotCount, 0);
                            MemberVisitCount = HelperCommon.NullVal(item.MemVisitCount, 0);
                            NonMemberVisitCount = HelperCommon.NullVal(item.GuestVisitCount, 0);
                        }
                    }
                }catch { }


                // 평균 사용 통계
                try
                {
                    // 비회원 이용시간
                    long sumUseTime = 0;
                    // 회원 이용시간
                    long sumUseTimeMember = 0;
                    // 비회원 요금
                    long sumPcMoney = 0;
                    // 회원 요금
                    long sumPcMoneyMember = 0;
                    // 비회원 상품요금
                    long sumGoodsMoney = 0;
                    // 회원 상품요금
                    long sumGoodsMoneyMember = 0;

                    // Guest and member sums are kept separately so that both the combined average
                    // and each group's average can be derived from the same row.
                    query = qm.GetQuery(WebStoreSql.SelectUsageStatus, null
                                    , null);
                    if (query != null)
                    {
                        var idrResult = dbCon.Query<dynamic>(query, delfaultParameters);
                        foreach (var item in idrResult)
                        {
                            //비회원 요금
                            sumPcMoney = HelperCommon.NullValLong(item.GuestPcMoney, 0);
                            //회원 요금
                            sumPcMoneyMember = HelperCommon.NullValLong(item.MemberPcMoney, 0);
                            // 상품요금
                            sumGoodsMoney = HelperCommon.NullValLong(item.GuestGoodsMoney, 0);
                            sumGoodsMoneyMember = HelperCommon.NullValLong(item.MemberGoodsMoney, 0);
                            //비회원 사용시간
                            sumUseTime = HelperCommon.NullValLong(item.GuestUseTime, 0);
                            //회원 사용시간
                            sumUseTimeMember = HelperCommon.NullValLong(item.MemberUseTime, 0);

                            // Only the first row is read.
                            break;
                        }
                    }

                    // 전체 평균
                    if (TotalVisitCount > 0)
                    {
                        // The long sums are divided by an int count, so integer division truncates
                        // before the int cast. For example, a guest time of 500 plus a member time
                        // of 1000 over 4 visits gives 375, and a total of 1501 over 4 also gives
                        // 375.
                        AverageTime = (int)((sumUseTime + sumUseTimeMember) / TotalVisitCount);
                        AverageMoney = (int)((sumPcMoney + sumPcMoneyMember) / TotalVisitCount);
                        AverageGoodsMoney = (int)((sumGoodsMoney + sumGoodsMoneyMember) / TotalVisitCount);
                    }

                    // 회원
                    if (MemberVisitCount > 0)
                    {
                        // Member averages use only the member sums and MemberVisitCount, and
                        // non-member averages use only the guest sums and NonMemberVisitCount. The
                        // zero guard on each group is needed because integer division by zero
                        // throws DivideByZeroException.
                        AverageTimeMember = (int)(sumUseTimeMember / MemberVisitCount);
                        AverageMoneyMember = (int)(sumPcMoneyMember / MemberVisitCount);
                        AverageGoodsMoneyMember = (int)(sumGoodsMoneyMember / MemberVisitCount);
                    }

                    // 비회원
                    if (NonMemberVisitCount > 0)
                    {
                        AverageTimeNonMember = (int)(sumUseTime / NonMemberVisitCount);
                        AverageMoneyNonMember = (int)(sumPcMoney / NonMemberVisitCount);
                        AverageGoodsMoneyNonMember = (int)(sumGoodsMoney / NonMemberVisitCount);
                    }
                }
                catch { }


                // 재방문율
                try
                {

                    // 회원 전체 수
                    int memberTotalCount = 0;
                    //회원 중 재방문 수
                    int guestVisitCount = 0;

                    //회원 전체 수
                    query = qm.GetQuery(WebStoreSql.SelectMemberTotalCount, null
                                    , null);
                    if (query != null)
                    {
                        // This is the denominator of the return rate.
                        memberTotalCount = dbCon.ExecuteScalarQuery<int>(query, delfaultParameters);
                    }


                    // 재방문 수
                    query = qm.GetQuery(WebStoreSql.SelectMemberStat, null
                                    , null);
                    if (query != null)
                    {
                        // Both values come from the same row. Since the loop has no break, the
                        // last row supplies the returning-member count and AverageVisitsCount.
                        var idrResult = dbCon.Query<dynamic>(query, delfaultParameters);

                        foreach (var item in idrResult)
                        {
                            // 재방문 수
                            guestVisitCount = HelperCommon.NullVal(item.TotalCount, 0);
                            // 평균 방문수
                            AverageVisitsCount = HelperCommon.NullVal(item.TotalVisitAvg, 0);
                        }
                    }



                    // When both counts are zero, the rate is 0. Otherwise it is guestVisitCount *
                    // 100 / memberTotalCount in floating point, rounded to one decimal; for
                    // example, 37 of 120 members gives 30.833, which rounds to 30.8.
                    if (guestVisitCount == 0 && memberTotalCount == 0)
                    {
                        GuideVisitsCount = 0;
                    }
                    else
                    {
                        // 재방문율 = (재방문 회원 수 / 전체 회원 수) * 100
                        GuideVisitsCount = Math.Round(Convert.ToDouble(guestVisitCount * 100d / memberTotalCount), 1);
                    }

                }
                catch { }


                try
                {
                    // 성별 방문수 합계
                    int allVisitCount = 0;
                    // 남성 방문수
                    int manCount = 0;
                    // 여성 방문수
                    int womanCount = 0;
                    // 기타 방문수
                    int etcCount = 0;

                    // 성별 사용률
                    query = qm.GetQuery(WebStoreSql.SelectGenderUsage, null
                                   , null);
                    if (query != null)
                    {
                        var idrResult = dbCon.Query<dynamic>(query, delfaultParameters);

                        // Only the first row is read, and its TotCount is the shared denominator
                        // for all three gender ratios.
                        foreach (var item in idrResult)
                        {
                            allVisitCount = HelperCommon.NullVal(item.TotCount, 0);
                            manCount = HelperCommon.NullVal(item.ManCount, 0);
                            womanCount = HelperCommon.NullVal(item.WomanCount, 0);
                            etcCount = HelperCommon.NullVal(item.EtcCount, 0);

                            break;
                        }
                    }

                    // Each ratio is rounded on its own, so the three need not add up to 100. With
                    // 1 male, 1 female and 1 other out of 3 visits, each is 33.3 and they sum to
                    // 99.9. When allVisitCount is 0, all three stay 0.
                    if (allVisitCount > 0)
                    {
                        GenderUsageRatioMale = Math.Round(Convert.ToDouble(manCount * 100d / allVisitCount), 1);
                        GenderUsageRatioFemale = Math.Round(Convert.ToDouble(womanCount * 100d / allVisitCount), 1);
                        GenderUsageRatioOther = Math.Round(Convert.ToDouble(etcCount * 100d / allVisitCount), 1);
                    }
                }
                catch { }


                try
                {
                    // 연령대 방문수 합계
                    int allVisitCount = 0;
                    // 연령대 1 방문수
                    int agegroup1Count = 0;
                    // 연령대 2 방문수
                    int agegroup2Count = 0;
                    // 연령대 3 방문수
                    int agegroup3Count = 0;
                    // 연령대 4 방문수
                    int agegroup4Count = 0;
                    // 연령대 5 방문수
                    int agegroup5Count = 0;
                    // 연령대 7 방문수
                    int agegroup7Count = 0;


                    // 연령대 사용률
                    query = qm.GetQuery(WebStoreSql.SelectAgeGroupUsage, null
                                   , null);
                    if (query != null)
                    {
                        var idrResult = dbCon.Query<dynamic>(query, delfaultParameters);

                        // Only the first row is read, and only AgeGroup1 to AgeGroup5 and
                        // AgeGroup7 are taken from it.
                        foreach (var item in idrResult)
                        {
                            allVisitCount = HelperCommon.NullVal(item.TotCount, 0);
                            agegroup1Count = HelperCommon.NullVal(item.AgeGroup1, 0);
                            agegroup2Count = HelperCommon.NullVal(item.AgeGroup2, 0);
                            agegroup3Count = HelperCommon.NullVal(item.AgeGroup3, 0);
                            agegroup4Count = HelperCommon.NullVal(item.AgeGroup4, 0);
                            agegroup5Count = HelperCommon.NullVal(item.AgeGroup5, 0);
                            agegroup7Count = HelperCommon.NullVal(item.AgeGroup7, 0);

                            break;
                        }

                    }

                    // Minor is the sum of groups 1 to 3, Adult is group 5 alone, and Other is
                    // groups 4 and 7. The last three ratios split Minor back into groups 1, 2 and
                    // 3. With 200 visits and groups 1, 2 and 3 at 20, 30 and 10, Minor is 30.0,
                    // while Elementary, Middle and High are 10.0, 15.0 and 5.0.
                    if (allVisitCount > 0)
                    {
                        AgeGroupRatioMinor = Math.Round(Convert.ToDouble((agegroup1Count + agegroup2Count + agegroup3Count) * 100d / allVisitCount), 1);
                        AgeGroupRatioAdult = Math.Round(Convert.ToDouble(agegroup5Count * 100d / allVisitCount), 1);
                        AgeGroupRatioOther = Math.Round(Convert.ToDouble((agegroup4Count + agegroup7Count) * 100d / allVisitCount), 1);

                        AgeGroupRatioElementary = Math.Round(Convert.ToDouble(agegroup1Count * 100d / allVisitCount), 1);
                        AgeGroupRatioMiddle = Math.Round(Convert.ToDouble(agegroup2Count * 100d / allVisitCount), 1);
                        AgeGroupRatioHigh = Math.Round(Convert.ToDouble(agegroup3Count * 100d / allVisitCount), 1);
                    }
                }
                catch { }


                try
                {
                    // These are reset per row below, and they only hold the current row's label
                    // and count.
                    string visitRange = "";
                    int visitCount = 0;
                    // 방문 횟수 통계
                    query = qm.GetQuery(WebStoreSql.SelectVisitCountStat, null
                                   , null);
                    if (query != null)
                    {
                        var idrResult = dbCon.Query<dynamic>(query, delfaultParameters);

                        // Unlike the gender and age sections, every row is read here, and each row
                        // carries one bucket label and its visitor count.
                        foreach (var item in idrResult)
                        {
                            visitRange = HelperCommon.NullVal(item.VisitRange, "");
                            visitCount = HelperCommon.NullVal(item.VisitorCount, 0);

                            // Labels are compared with exact, case-sensitive string equality. A
                            // label outside the five known ones is ignored, and if a label appears
                            // more than once, the last row's count is kept.
                            if (visitRange == "One")
                                VisitCountStat_1to3 = visitCount;
                            else if (visitRange == "Four")
                                VisitCountStat_4to9 = visitCount;
                            else if (visitRange == "Ten")
                                VisitCountStat_10to19 = visitCount;
                            else if (visitRange == "Twenty")
                                VisitCountStat_20to29 = visitCount;
                            else if (visitRange == "Thirty")
                                VisitCountStat_30 = visitCount;

                        }
                    }
                }
                catch { }



                // 응답 데이터
                result.TotalVisitCount = TotalVisitCount;                       // 총 방문수
                result.MemberVisitCount = MemberVisitCount;                       // 회원 방문수
                result.NonMemberVisitCount = NonMemberVisitCount;                    // 비회원 방문수
                result.NewMemberCount = NewMemberCount;                           // 신규회원수
                // The int cast truncates the one-decimal rate, so 30.8 is reported as 30. The
                // gender and age ratios below keep their decimal.
                result.ReturnRate = (int)GuideVisitsCount;       // 재방문율
                result.AverageVisitsCount = AverageVisitsCount;   // 평균 방문수
                result.AverageTime = AverageTime;                 // 평균 이용 시간
                result.AverageTimeMember = AverageTimeMember;     // 회원 평균 이용 시간
                result.AverageTimeNonMember = AverageTimeNonMember; // 비회원 평균 이용 시간
                result.AverageMoney = AverageMoney;               // 평균 인당 요금
                result.AverageMoneyMember = AverageMoneyMember;   // 회원 평균 인당 요금
                result.AverageMoneyNonMember = AverageMoneyNonMember;// 비회원 평균 인당 요금
                result.AverageGoodsMoney = AverageGoodsMoney;     // 평균 인당 상품 요금
                result.AverageGoodsMoneyMember = AverageGoodsMoneyMember; // 회원 평균 인당 상품 요금
                result.AverageGoodsMoneyNonMember = AverageGoodsMoneyNonMember; // 비회원 평균 인당 상품 요금
                result.GenderUsageRatioMale = GenderUsageRatioMale;             // 성별 사용 비율 - 남성 비율
                result.GenderUsageRatioFemale = GenderUsageRatioFemale;             // 성별 사용 비율 - 여성 비율
                result.GenderUsageRatioOther = GenderUsageRatioOther;             // 성별 사용 비율 - 기타 비율
                result.AgeGroupRatioMinor = AgeGroupRatioMinor;             // 연령대 비율 - 소아 비율
                result.AgeGroupRatioAdult = AgeGroupRatioAdult;             // 연령대 비율 - 성인 비율
                result.AgeGroupRatioOther = AgeGroupRatioOther;             // 연령대 비율 - 기타 비율
                result.AgeGroupRatioElementary = AgeGroupRatioElementary;             // 연령대 비율 - 초등
                result.AgeGroupRatioMiddle = AgeGroupRatioMiddle;             // 연령대 비율 - 중등
                result.AgeGroupRatioHigh = AgeGroupRatioHigh;             // 연령대 비율 - 고등
                result.VisitCountStat_1to3 = VisitCountStat_1to3;             // 방문횟수별 통계 1회 ~ 3회
                result.VisitCountStat_4to9 = VisitCountStat_4to9;             // 방문횟수별 통계 4회 ~ 9회
                result.VisitCountStat_10to19 = VisitCountStat_10to19;             // 방문횟수별 통계 10회 ~ 19회
                result.VisitCountStat_20to29 = VisitCountStat_20to29;             // 방문횟수별 통계 20회 ~ 29회
                result.VisitCountStat_30 = VisitCountStat_30;             // 방문횟수별 통계 30회 초과

                // This is reached only if nothing threw outside the per-section catches. Any
                // section that failed contributes its zero defaults to the report.
                resultBase.AddProperty("ResponseData", result);

            }
            catch { }

            // When the outer catch fired, this is the same resultBase without the ResponseData
            // property.
            return resultBase;
        }


    }
}
