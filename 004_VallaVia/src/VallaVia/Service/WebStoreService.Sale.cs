/*
 * Builds a sales summary for one shop over a date range. It first turns the requested dates and
 * base time into a start and end timestamp window. It then runs a series of queries, each filtered
 * by that window and an optional member-grade condition, to get total sales, a daily average,
 * sales split by item type and by payment method, and sales by counter and kiosk. Every query
 * shares one DynamicParameters set and one condition list. Each amount is packed with its rounded
 * percentage as an "amount!rate" string, and the filled ResultWebStoreSale is returned under the
 * "ResponseData" key of a ResultParameter.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using VallaVia.Interface;
using VallaVia.Core.SQL;
using VallaVia.Service;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        #region <<Method>> WebStore

        /// <summary>
        /// Expects receiveData to be non-null, FromDate and ToDate to be date strings that
        /// Convert.ToDateTime accepts, and SearchType to be at least five characters long, because
        /// characters 0, 2 and 4 are read as flags. A shorter SearchType makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ResultParameter WebStoreSale(int shopNo, ReceiveWebStoreSale receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultWebStoreSale resultWebStoreSale = new ResultWebStoreSale();

            CommonService commonService = new CommonService();
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string query;

            // This single parameter set is reused by every query below, so ShopNo, StartDate,
            // EndDate and, when present, GuestGradeNo reach each statement with the same values.
            Dapper.DynamicParameters dynamicParameters = new Dapper.DynamicParameters();
            dynamicParameters.Add("ShopNo", shopNo);

            try
            {
                #region <<Member Variavles>>

                #region << 입력조건 >>

                var FromDate = receiveData.FromDate; // 검색시작일
                var ToDate = receiveData.ToDate; // 검색종료일
                var SearchType = receiveData.SearchType; // 매출구분 0!0!0!0!0!0
                var MemberType = receiveData.MemberType; // 회원여부 0:전체, 1!0:회원, 0!1:비회원
                // StandardTime is joined with ":00" below, so it is expected in HH:mm form.
                var StandardTime = receiveData.StandardTime; // 기준시간 00:00, 99:00 = 매출일자기준, 그외는 정해진시각
                #endregion

                #region << 리턴 조건 >>

                int totalSalesAmount = 0; // 총매출
                int averageDaySales = 0; // 일평균매출

                // 매출액구분
                int salesAmountPc = 0; // Pc매출액
                int salesAmountGoods = 0; // 상품매출액
                int salesAmountEtc = 0; // 기타매출액

                // 매출금액별상품매출
                double salesAmountPcRate = 0; // Pc매출액(비율)
                double salesAmountGoodsRate = 0; // 상품매출액(비율)
                double salesAmountEtcRate = 0; // 기타매출액(비율)
                
                

                // 카운터매출금액
                int salesAmountCash = 0; // 현금매출액
                int salesAmountCard = 0; // 카드매출액
                int salesAmountRemote = 0; // 원격매출액
                int salesAmountPicapay = 0; // PICA매출액
                int salesAmountNaverpay = 0; // 네이버매출액
                int salesAmountKakaopay = 0; // 카카오매출액

                // 카운터 매출 금액별 (비율)
                double salesAmountCashRate = 0; // 현금매출액(비율)
                double salesAmountCardRate = 0; // 카드매출액(비율)
                double salesAmountRemoteRate = 0; // 원격매출액(비율)
                double salesAmountPicapayRate = 0; // PICA매출액(비율)
                double salesAmountNaverpayRate = 0; // 네이버매출액(비율)
                double salesAmountKakaopayRate = 0; // 카카오매출액(비율)

                #endregion

                // The first entry is always the counter row. Any kiosk rows come after it, which
                // the kiosk count relies on.
                List<ResultWebStoreSalesDevice> resultListDevice = new List<ResultWebStoreSalesDevice>(); // 매출장치 및 키오스크 정보
                int kioskCount = 0; // 키오스크 갯수

                #endregion

                #region <<Method>>

                try
                {
                    // Both values are always overwritten by one of the branches below;
                    // DateTime.Now is only an initial value.
                    DateTime strFromDate = DateTime.Now;
                    DateTime strToDate = DateTime.Now;

                    // << 기준시간='99:00:00'인 경우는 매출일자기준 >>

                    //매장환경설정(기준시간, 기준요일)
                    var configInfo = commonService.GetConfigReport(shopNo);

                    // With a fixed base time such as "06:00", the window starts at that time on
                    // FromDate and is then shifted by the shop's ReportBaseDay setting.
                    if (StandardTime != "99:00")
                    {
                        strFromDate = Convert.ToDateTime(FromDate + " " + StandardTime + ":00");
                        strToDate = Convert.ToDateTime(ToDate + " " + StandardTime + ":00");

                        #region 기준시작시간 환경설정에 따른 시간 세팅

                        // Worked example with base "06:00" and dates D1 to D2. Here the window
                        // runs from D1 06:00:00 to D2+1 05:59:59. In the else branch it runs from
                        // D1-1 06:00:00 to D2 05:59:59. The format-and-parse round trip keeps
                        // whole seconds.
                        if (configInfo.ReportBaseDay == 1) //개점일 기준
                        {

                            strFromDate = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", strFromDate.AddDays(0)));
                            strToDate = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", strToDate.AddDays(1).AddSeconds(-1)));
                        }
                        else //폐점일 기준
                        {
                            strFromDate = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", strFromDate.AddDays(-1)));
                            strToDate = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", strToDate.AddDays(0).AddSeconds(-1)));
                        }
                        #endregion
                    }
                    else
                    {
                        // "99:00" means whole calendar days, from midnight of FromDate to the last
                        // second of ToDate.
                        strFromDate = Convert.ToDateTime(FromDate + " 00:00:00");
                        strToDate = Convert.ToDateTime(ToDate + " 23:59:59");
                    }                 

                    List<string> queryConditions = new List<string>();

                    // "0!1" keeps only grade 1 and "1!0" keeps grades above 1. Any other value
                    // adds no condition and includes all grades, and GuestGradeNo is then never
                    // added to the parameters.
                    if (MemberType == "0!1") //비회원
                    {
                        queryConditions.Add(" GradeNo = @GuestGradeNo ");
                        dynamicParameters.Add("GuestGradeNo", 1);
                    }
                    else if (MemberType == "1!0") //회원
                    {
                        queryConditions.Add(" GradeNo > @GuestGradeNo ");
                        dynamicParameters.Add("GuestGradeNo", 1);
                    }

                    // The window bounds are passed as text in yyyy-MM-dd HH:mm:ss form rather than
                    // as DateTime values.
                    dynamicParameters.Add("StartDate", strFromDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    dynamicParameters.Add("EndDate", strToDate.ToString("yyyy-MM-dd HH:mm:ss"));

                    #region Step01 총매출금액

                    // When GetQuery returns null, the query is skipped and the total stays 0.
                    // Every later rate then stays 0 because of the total > 0 guards.
                    query = queryManager.GetQuery(WebStoreSql.SelectTotalSaleMoney, queryConditions);

                    if (query != null)
                    {
                        totalSalesAmount = dbConnection.ExecuteScalarQuery<int>(query, dynamicParameters);
                    }
                    #endregion

                    #region Step02 평균일매출액

                    // div is the day difference of the window as computed by
                    // HelperCommon.DateDiff. The divisor below depends on which kind of base time
                    // was chosen.
                    int div = HelperCommon.DateDiff("D", strFromDate, strToDate);

                    // For a fixed base time other than "00:00", a zero difference is raised to 1
                    // so that the division further down cannot be by zero.
                    if (div == 0 && StandardTime != "00:00" && StandardTime != "99:00")
                        div = div + 1;

                    // A one-day window with a fixed base time uses the total itself as the
                    // average.
                    if (div == 1 && StandardTime != "00:00" && StandardTime != "99:00")
                    {
                        averageDaySales = totalSalesAmount;
                    }
                    else
                    {
                        // With a zero total the average stays 0. The divisions are integer and
                        // truncate; for example, a total of 1000 over div 2 gives 1000 / 3 = 333
                        // for "00:00" or "99:00", and 1000 / 2 = 500 for other base times.
                        if (totalSalesAmount > 0)
                        {
                            if (StandardTime == "00:00")
                            {
                                averageDaySales = totalSalesAmount / (div + 1);
                            }
                            else if (StandardTime != "99:00")
                            {
                                averageDaySales = totalSalesAmount / div;
                            }
                            else
                            {
                                averageDaySales = totalSalesAmount / (div + 1);
                            }
                        }
                    }
                    #endregion

                    #region Step03 매출액구분

                    // The item-type and payment-method query runs when flag 0 or flag 2 of
                    // SearchType is set. If neither is set, all of those amounts and rates stay 0.
                    if (SearchType.Substring(0, 3) != "0!0")
                    {
                        query = queryManager.GetQuery(WebStoreSql.SelectItemPaymentSales, queryConditions);

                        if (query != null)
                        {
                            var salesData = dbConnection.Query<dynamic>(query, dynamicParameters);

                            // Each row overwrites the same variables, so when several rows come
                            // back, only the last one's values survive.
                            foreach (var item in salesData)
                            {
                                // NullVal substitutes 0 for a null column. The row's TotalMoney,
                                // not totalSalesAmount, is the base for the rates in this step.
                                int total = HelperCommon.NullVal(item.TotalMoney, 0);

                                if (SearchType.Substring(0, 1) == "1")
                                {
                                    salesAmountPc = HelperCommon.NullVal(item.Pc, 0);
                                    salesAmountGoods = HelperCommon.NullVal(item.Goods, 0);
                                    salesAmountEtc = HelperCommon.NullVal(item.Etc, 0);

                                    if (total > 0)
                                    {
                                        // Each rate is a whole percent rounded with Math.Round's
                                        // default midpoint-to-even rule. For example, Pc 2500 of a
                                        // total of 10000 gives 25, and 12.5 rounds to 12, so the
                                        // rates need not sum to 100.
                                        salesAmountPcRate = Math.Round(Convert.ToDouble((salesAmountPc * 100.0) / total));
                                        salesAmountGoodsRate = Math.Round(Convert.ToDouble((salesAmountGoods * 100.0) / total));
                                        salesAmountEtcRate = Math.Round(Convert.ToDouble((salesAmountEtc * 100.0) / total));
                                    }
                                }

                                if (SearchType.Substring(2, 1) == "1")
                                {
                                    salesAmountCash = HelperCommon.NullVal(item.Cash, 0);
                                    salesAmountCard = HelperCommon.NullVal(item.Card, 0);
                                    // Remote, Picapay and Naverpay are filled from the
                                    // AlvafenOrder, AlvafenPay and RenlarenPay columns. These
                                    // names must match the columns the query returns.
                                    salesAmountRemote = HelperCommon.NullVal(item.AlvafenOrder, 0);
                                    salesAmountPicapay = HelperCommon.NullVal(item.AlvafenPay, 0);
                                    salesAmountNaverpay = HelperCommon.NullVal(item.RenlarenPay, 0);
                                    salesAmountKakaopay = HelperCommon.NullVal(item.KakaoPay, 0);

                                    if (total > 0)
                                    {
                                        salesAmountCashRate = Math.Round(Convert.ToDouble((salesAmountCash * 100.0) / total));
                                        salesAmountCardRate = Math.Round(Convert.ToDouble((salesAmountCard * 100.0) / total));
                                        salesAmountRemoteRate = Math.Round(Convert.ToDouble((salesAmountRemote * 100.0) / total));
                                        salesAmountPicapayRate = Math.Round(Convert.ToDouble((salesAmountPicapay * 100.0) / total));
                                        salesAmountNaverpayRate = Math.Round(Convert.ToDouble((salesAmountNaverpay * 100.0) / total));
                                        salesAmountKakaopayRate = Math.Round(Convert.ToDouble((salesAmountKakaopay * 100.0) / total));
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region Step04 매출장치별

                    // Flag 4 of SearchType turns on the per-device breakdown. Without it, only a
                    // zero counter row is returned.
                    if (SearchType.Substring(4, 1) == "1")
                    {
                        int salesAmountCounter = 0;
                        double salesAmountCounterRate = 0;

                        query = queryManager.GetQuery(WebStoreSql.SelectCounterSaleMoney, queryConditions);

                        if (query != null)
                        {
                            salesAmountCounter = dbConnection.ExecuteScalarQuery<int>(query, dynamicParameters);
                        }

                        if (totalSalesAmount > 0)
                        {
                            // Device rates use totalSalesAmount from Step01 as the base, unlike
                            // the per-row TotalMoney used in Step03.
                            salesAmountCounterRate = Math.Round(Convert.ToDouble((salesAmountCounter * 100.0) / totalSalesAmount));
                        }

                        // The device entry packs name, amount and rate into one "!"-separated
                        // string, for example "카운터!3000!30".
                        ResultWebStoreSalesDevice conuterInfo = new ResultWebStoreSalesDevice()
                        {
                            SalesDeviceName = "카운터" + "!" + salesAmountCounter.ToString() + "!" + salesAmountCounterRate.ToString()
                        };

                        resultListDevice.Add(conuterInfo);

                        // 키오스크 매출     
                        query = queryManager.GetQuery(WebStoreSql.SelectKioskSaleMoney, queryConditions);
                        if (query != null)
                        {
                            var kioskSales = dbConnection.Query<dynamic>(query, dynamicParameters);
                            foreach (var kiosk in kioskSales)
                            {
                                // A kiosk with a null name gets an empty name, which still yields
                                // an entry of the form "!amount!rate".
                                string kioskName = HelperCommon.NullVal(kiosk.KioskName, "");
                                int kioskTotal = HelperCommon.NullVal(kiosk.KioskTotalMoney, 0);
                                double kioskRate = 0;

                                if (totalSalesAmount > 0)
                                {
                                    kioskRate = Math.Round(Convert.ToDouble((kioskTotal * 100.0) / totalSalesAmount));
                                }

                                ResultWebStoreSalesDevice kioskInfo = new ResultWebStoreSalesDevice();

                                kioskInfo.SalesDeviceName = kioskName + "!" + kioskTotal.ToString() + "!" + kioskRate.ToString();

                                resultListDevice.Add(kioskInfo);
                            }
                        }
                        // Subtracting 1 removes the counter row, so kioskCount equals the number
                        // of kiosk rows returned, or 0 when there are none.
                        kioskCount = resultListDevice.Count() - 1;
                    }
                    else
                    {
                        // empty data
                        ResultWebStoreSalesDevice conuterInfo = new ResultWebStoreSalesDevice()
                        {
                            SalesDeviceName = "카운터" + "!" + "0" + "!" + "0"
                        };
                        // The placeholder keeps SalesByDevice non-empty, and kioskCount stays 0 in
                        // this case.
                        resultListDevice.Add(conuterInfo);
                    }
                    #endregion
                }
                catch
                {
                    // The exception is rethrown as is, with its stack trace kept; nothing is
                    // logged or wrapped.
                    throw;
                }
                #endregion

                #region <<Set Data>>

                resultWebStoreSale.TotalSalesAmount = totalSalesAmount;
                resultWebStoreSale.AverageDaySales = averageDaySales;

                // Each int and double pair is joined as "amount!rate". Because the rates are
                // already rounded, for example, 2500 and 25 become "2500!25".
                resultWebStoreSale.SalesAmountPc = salesAmountPc + "!" + salesAmountPcRate;
                resultWebStoreSale.SalesAmountGoods = salesAmountGoods + "!" + salesAmountGoodsRate;
                resultWebStoreSale.SalesAmountEtc = salesAmountEtc + "!" + salesAmountEtcRate;

                resultWebStoreSale.SalesAmountCash = salesAmountCash + "!" + salesAmountCashRate;
                resultWebStoreSale.SalesAmountCard = salesAmountCard + "!" + salesAmountCardRate;
                resultWebStoreSale.SalesAmountRemote = salesAmountRemote + "!" + salesAmountRemoteRate;
                resultWebStoreSale.SalesAmountPicapay = salesAmountPicapay + "!" + salesAmountPicapayRate;
                resultWebStoreSale.SalesAmountNaverpay = salesAmountNaverpay + "!" + salesAmountNaverpayRate;
                resultWebStoreSale.SalesAmountKakaopay = salesAmountKakaopay + "!" + salesAmountKakaopayRate;

                // KioskCount and SalesByDevice come from the same list, so they agree whenever
                // Step04 ran.
                resultWebStoreSale.KioskCount = kioskCount;
                resultWebStoreSale.SalesByDevice = resultListDevice;

                // 결과 리턴
                result.AddProperty<ResultWebStoreSale>("ResponseData", resultWebStoreSale);

                #endregion
            }
            catch
            {
                throw;
            }
            // The result is returned only when no exception occurred; every failure above reaches
            // the caller.
            return result;
        }
        #endregion
    }
}
