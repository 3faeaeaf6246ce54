/*
 * Builds a PC use-rate report for one shop over a date range: it runs the daily use-rate query
 * through Dapper, turns each row into "period!rate" text and averages the rates. The result goes
 * into a ResultParameter under "ResponseData". A failing query still yields an empty report, but
 * an error before or after it, such as a null date, leaves the result without ResponseData.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        public ResultParameter WebStoreStatPcRate(int shopNo, ReceiveWebStoreStatPcRate receiveData)
        {
            ResultParameter rResult = new ResultParameter();
            ResultWebStoreStatPcRate rData = new ResultWebStoreStatPcRate();

            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();
            string mQuery;

            DynamicParameters mParam = new DynamicParameters();
            mParam.Add("ShopNo", shopNo);

            try
            {
                string startDt = receiveData.FromDate;
                string endDt = receiveData.ToDate;
                // Dashes are stripped so the query gets digits only, e.g. yyyy-MM-dd becomes
                // yyyyMMdd.
                mParam.Add("StartDate", string.Format("{0}", startDt.Replace("-", "")));
                mParam.Add("EndDate", string.Format("{0}", endDt.Replace("-", "")));


                int totCnt = 0;
                double tAverageRate = 0;
                int totalPcUseRate = 0;

                List<ResultWebStoreStatPcDayRate> rDayData = new List<ResultWebStoreStatPcDayRate>();
                ResultWebStoreStatPcDayRate mData;

                try
                {
                    mQuery = qm.GetQuery(WebStoreSql.SelectPcUseRateDaily);
                    if (mQuery != null)
                    {
                        var sData = dbCon.Query<dynamic>(mQuery, mParam);
                        // The row count is the divisor for the average, so it counts every
                        // returned row, including ones whose rate was null and read as 0.
                        totCnt = sData.Count();
                        foreach (var data in sData)
                        {
                            string strDate = HelperCommon.NullVal(data.Period, "");
                            int iRate = HelperCommon.NullVal(data.PcUseRate, 0);
                            totalPcUseRate += iRate;

                            // Period and rate are joined with "!" into one string per day.
                            mData = new ResultWebStoreStatPcDayRate()
                            {
                                DayRateData = strDate + "!" + iRate.ToString()
                            };
                            rDayData.Add(mData);

                        }

                    }
                }
                catch
                {
                    //이력이 없어도 exception
                }

                try
                {
                    // With no rows the average stays 0, which avoids dividing by zero.
                    if (totCnt > 0)
                    {
                        if (totalPcUseRate == 0)
                        {
                            tAverageRate = 0;
                        }
                        else
                        {
                            // Rates 50, 75 and 80 sum to 205, and 205 / 3 = 68.33 rounds to 68; a
                            // midpoint rounds to even, so 5 / 2 = 2.5 gives 2.
                            tAverageRate = Math.Round(Convert.ToDouble(totalPcUseRate) / totCnt, 0);
                        }
                    }

                }
                catch { }

                rData.TotalCount = totCnt;
                rData.AverageRate = Convert.ToInt32(tAverageRate);
                rData.DayRateList = rDayData;


                rResult.AddProperty("ResponseData", rData);
            }
            catch { }

            return rResult;
        }
    }
}
