/*
 * Builds a one-day sales summary for a shop and returns it inside a ResultParameter under the key
 * "ResponseData". A time window comes from the shop's report configuration and an optional
 * member-grade filter from MemberType. These feed one shared DynamicParameters set and one shared
 * condition list, which every query uses. Flags in SearchType decide whether the item/payment
 * breakdown and the per-device breakdown are queried. Every figure is returned as a '!'-joined
 * string of amount and rounded percentage.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using VallaVia.Model;
using VallaVia.Service;
using System;
using System.Collections.Generic;
using System.Linq;


namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// Reads SearchDate, SearchType, MemberType and StandardTime from receiveData. Each section
        /// that is not requested or not queried keeps its zero defaults, so the response always has
        /// every field filled.
        /// </summary>
        public ResultParameter WebStoreSaleDay(int shopNo, ReceiveWebStoreSaleDay receiveData)
        {
            ResultParameter resultValue = new ResultParameter();
            ResultWebStoreSaleDay responseData = new ResultWebStoreSaleDay();
            CommonService commonService = new CommonService();
            DbConnection conn = new DbConnection();
            QueryManager qm = new QueryManager();

            // Reused for every query; when GetQuery returns null that query is skipped and the
            // related values stay at zero.
            var sqlText = "";
            //dapper 동적파라메타 형식으로 파라메타 추가
            DynamicParameters parameters = new DynamicParameters();
            //파라메타에 타점포코드를 추가
            parameters.Add("ShopNo", shopNo);

            try
            {
                string searchDate = receiveData.SearchDate;
                string searchType = receiveData.SearchType;
                string memberType = receiveData.MemberType;
                string standardTime = receiveData.StandardTime;
                int salePc = 0;
                int saleGoods = 0;
                int saleEtc = 0;
                double salePcPercent = 0.0;
                double saleGoodsPercent = 0.0;
                double saleEtcPercent = 0.0;
                int saleCash = 0;
                int saleCard = 0;
                int saleRemote = 0;
                int salePicapay = 0;
                int saleNaverpay = 0;
                int saleKakaopay = 0;
                double saleCashPercent = 0.0;
                double saleCardPercent = 0.0;
                double saleRemotePercent = 0.0;
                double salePicapayPercent = 0.0;
                double saleNaverpayPercent = 0.0;
                double saleKakaopayPercent = 0.0;
                int kioskCount = 0;
                List<ResultWebStoreSalesDevice> deviceList = new List<ResultWebStoreSalesDevice>();

                // Both initial values are overwritten in every branch below; DateTime.Now only
                // satisfies definite assignment.
                DateTime startDate = DateTime.Now;
                DateTime endDate = DateTime.Now;
                ReportConfig reportConfig = commonService.GetConfigReport(shopNo);
                // StandardTime "99:00" selects a plain calendar day from 00:00:00 to 23:59:59. Any
                // other value uses the shop's ReportBaseTime instead, and the StandardTime value
                // itself is not read further. Appending ":00" assumes ReportBaseTime supplies
                // hours and minutes.
                if (standardTime != "99:00")
                {
                    startDate = Convert.ToDateTime(searchDate + " " + reportConfig.ReportBaseTime + ":00");
                    endDate = Convert.ToDateTime(searchDate + " " + reportConfig.ReportBaseTime + ":00");
                    //신버전 : 전일기준, 구버전 : 당일기준 이후 기준시간 종료시간
                    if (reportConfig.ReportBaseDay == 1)
                    {
                        // Example with base time 06:00 on date D: ReportBaseDay 1 gives D 06:00:00
                        // to D+1 05:59:59. Any other ReportBaseDay shifts the window back a day,
                        // giving D-1 06:00:00 to D 05:59:59.
                        startDate = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", startDate.AddDays(0)));
                        endDate = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", endDate.AddDays(1).AddSeconds(-1)));
                    }
                    else
                    {
                        startDate = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", startDate.AddDays(-1)));
                        endDate = Convert.ToDateTime(string.Format("{0:yyyy-MM-dd HH:mm:ss}", endDate.AddDays(0).AddSeconds(-1)));
                    }
                }
                else
                {
                    startDate = Convert.ToDateTime(searchDate + " 00:00:00");
                    endDate = Convert.ToDateTime(searchDate + " 23:59:59");
                }

                List<string> conditionWhere = new List<string>();

                // "0!1" keeps only GradeNo 1 and "1!0" keeps grades above 1. Any other value adds
                // no condition, so no grade filter applies. GuestGradeNo is only added when its
                // condition is, so the parameter set always matches the conditions.
                if (memberType == "0!1")
                {
                    conditionWhere.Add(" GradeNo = @GuestGradeNo ");
                    parameters.Add("GuestGradeNo", 1);
                }
                else if (memberType == "1!0")
                {
                    conditionWhere.Add(" GradeNo > @GuestGradeNo ");
                    parameters.Add("GuestGradeNo", 1);
                }

                // Passed as "yyyy-MM-dd HH:mm:ss" strings, so the bounds include the final second
                // of the window.
                parameters.Add("StartDate", startDate.ToString("yyyy-MM-dd HH:mm:ss"));
                parameters.Add("EndDate", endDate.ToString("yyyy-MM-dd HH:mm:ss"));

                // SearchType is read as flags at positions 0, 2 and 4, as in "1!0!1". It must be
                // at least five characters long or Substring throws here or below. "0!0" in the
                // first three characters skips this query entirely.
                if (searchType.Substring(0, 3) != "0!0")
                {
                    sqlText = qm.GetQuery(WebStoreSql.SelectItemPaymentSales, conditionWhere, null);

                    if (sqlText != null)
                    {
                        // conn.Query로부터 결과 리스트를 가져옵니다.

                        var results = conn.Query<dynamic>(sqlText, parameters);

                        // Each row overwrites the totals, so with several rows only the last one's
                        // values remain.
                        foreach (dynamic item in results)
                        {
                            // TotalMoney is the denominator for every percentage in this row, for
                            // both the item and the payment breakdown.
                            int summaryValue = HelperCommon.NullVal(item.TotalMoney, 0);

                            if (searchType.Substring(0, 1) == "1")
                            {
                                salePc = HelperCommon.NullVal(item.Pc, 0);
                                saleGoods = HelperCommon.NullVal(item.Goods, 0);
                                saleEtc = HelperCommon.NullVal(item.Etc, 0);

                                if (summaryValue > 0)
                                {
                                    // Multiplying by 100.0 forces floating division, e.g. 3000 of
                                    // 10000 gives 30. Math.Round rounds halves to the even number,
                                    // so 2.5 becomes 2, and the rounded shares need not add up to
                                    // 100.
                                    salePcPercent = Math.Round(Convert.ToDouble(salePc * 100.0 / summaryValue));
                                    saleGoodsPercent = Math.Round(Convert.ToDouble(saleGoods * 100.0 / summaryValue));
                                    saleEtcPercent = Math.Round(Convert.ToDouble(saleEtc * 100.0 / summaryValue));
                                }
                            }

                            if (searchType.Substring(2, 1) == "1")
                            {
                                saleCash = HelperCommon.NullVal(item.Cash, 0);
                                saleCard = HelperCommon.NullVal(item.Card, 0);
                                // Column and variable names differ: AlvafenOrder fills saleRemote,
                                // AlvafenPay fills salePicapay and RenlarenPay fills saleNaverpay.
                                // The percentages below follow the same pairing.
                                saleRemote = HelperCommon.NullVal(item.AlvafenOrder, 0);
                                salePicapay = HelperCommon.NullVal(item.AlvafenPay, 0);
                                saleNaverpay = HelperCommon.NullVal(item.RenlarenPay, 0);
                                saleKakaopay = HelperCommon.NullVal(item.KakaoPay, 0);

                                if (summaryValue > 0)
                                {
                                    saleCashPercent = Math.Round(Convert.ToDouble(saleCash * 100.0 / summaryValue));
                                    saleCardPercent = Math.Round(Convert.ToDouble(saleCard * 100.0 / summaryValue));
                                    salePicapayPercent = Math.Round(Convert.ToDouble(salePicapay * 100.0 / summaryValue));
                                    saleRemotePercent = Math.Round(Convert.ToDouble(saleRemote * 100.0 / summaryValue));
                                    saleNaverpayPercent = Math.Round(Convert.ToDouble(saleNaverpay * 100.0 / summaryValue));
                                    saleKakaopayPercent = Math.Round(Convert.ToDouble(saleKakaopay * 100.0 / summaryValue));
                                }
                            }

                        }

                    }
                }

                // The device breakdown declares its own summaryValue, separate from the per-row
                // value above. Its total is queried separately with the same date and grade
                // conditions.
                if (searchType.Substring(4, 1) == "1")
                {
                    int summaryValue = 0;
                    int summaryCounter = 0;
                    double summaryCounterPercent = 0.0;

                    //조건에 의해 쿼리 생성 반환
                    sqlText = qm.GetQuery(WebStoreSql.SelectTotalSaleMoney, conditionWhere, null);
                    if (sqlText != null)
                    {
                        // This total is the denominator for the counter share and for every kiosk
                        // share. If it is zero, every device share stays 0.
                        summaryValue = conn.ExecuteScalarQuery<int>(sqlText, parameters);
                    }

                    sqlText = qm.GetQuery(WebStoreSql.SelectCounterSaleMoney, conditionWhere, null);
                    if (sqlText != null)
                    {
                        summaryCounter = conn.ExecuteScalarQuery<int>(sqlText, parameters);
                    }

                    if (summaryValue > 0)
                    {
                        summaryCounterPercent = Math.Round(Convert.ToDouble(summaryCounter * 100.0 / summaryValue));
                    }

                    // The counter entry is always added first in this branch. It uses the same
                    // "name!amount!percent" layout as the kiosk entries that follow.
                    ResultWebStoreSalesDevice resultObject = new ResultWebStoreSalesDevice
                    {
                        SalesDeviceName = "카운터!" + summaryCounter.ToString() + "!" + summaryCounterPercent.ToString()
                    };
                    deviceList.Add(resultObject);

                    sqlText = qm.GetQuery(WebStoreSql.SelectKioskSaleMoney, conditionWhere, null);
                    if (sqlText != null)
                    {
                        var results = conn.Query<dynamic>(sqlText, parameters);
                        foreach (dynamic item in results)
                        {
                            String kioskName = HelperCommon.NullVal(item.KioskName, "");
                            int kioskTotalMoney = HelperCommon.NullVal(item.KioskTotalMoney, 0);

                            double kioskPercent = 0.0;
                            if (summaryValue > 0)
                            {
                                // Example: a kiosk with 2500 against a total of 10000 gives
                                // "name!2500!25".
                                kioskPercent = Math.Round(Convert.ToDouble(kioskTotalMoney * 100.0 / summaryValue));
                            }

                            ResultWebStoreSalesDevice resultObjectKiosk = new ResultWebStoreSalesDevice
                            {
                                SalesDeviceName = kioskName + "!" + kioskTotalMoney.ToString() + "!" + kioskPercent.ToString()
                            };
                            deviceList.Add(resultObjectKiosk);

                        }
                    }
                    // Subtracting the counter entry leaves the number of kiosk rows, e.g. 3 kiosk
                    // rows make a list of 4 and a count of 3. When no kiosk query runs, the count
                    // is 0.
                    kioskCount = deviceList.Count() - 1;
                }
                else
                {
                    // Without the device breakdown, the list still carries one zeroed counter
                    // entry and kioskCount stays 0.
                    ResultWebStoreSalesDevice resultObjectCounter = new ResultWebStoreSalesDevice
                    {
                        SalesDeviceName = "카운터!0!0"
                    };
                    deviceList.Add(resultObjectCounter);
                }

                responseData.SearchDate = searchDate;
                // Each field has the form "amount!percent", e.g. "3000!30". Unrequested sections
                // read "0!0".
                responseData.SalesAmountPc = salePc.ToString() + "!" + salePcPercent.ToString();
                responseData.SalesAmountGoods = saleGoods.ToString() + "!" + saleGoodsPercent.ToString();
                responseData.SalesAmountEtc = saleEtc.ToString() + "!" + saleEtcPercent.ToString();
                responseData.SalesAmountCash = saleCash.ToString() + "!" + saleCashPercent.ToString();
                responseData.SalesAmountCard = saleCard.ToString() + "!" + saleCardPercent.ToString();
                responseData.SalesAmountRemote = saleRemote.ToString() + "!" + saleRemotePercent.ToString();
                responseData.SalesAmountPicapay = salePicapay.ToString() + "!" + salePicapayPercent.ToString();
                responseData.SalesAmountNaverpay = saleNaverpay.ToString() + "!" + saleNaverpayPercent.ToString();
                responseData.SalesAmountKakaopay = saleKakaopay.ToString() + "!" + saleKakaopayPercent.ToString();
                responseData.KioskCount = kioskCount;
                responseData.SalesByDevice = deviceList;

                resultValue.AddProperty<ResultWebStoreSaleDay>("ResponseData", responseData);
            }
            catch
            {
                // Rethrows with the original stack trace, so callers get either a full result or
                // the exception and never a partial result.
                throw;
            }

            return resultValue;
        }

    }
}
