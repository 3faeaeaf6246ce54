/*
 * Builds one shop's daily sales report for a business day that starts at the shop's configured
 * report base time, and returns it in a ResultParameter under "ResponseData". The method runs one
 * query for the selected day, the same query for the day before and for the month to date, and a
 * use-rate query. All four queries share one DynamicParameters object. Only a failure of the first
 * query propagates. Failures in the other three leave their values at zero. An unparsable date
 * returns early with only a "ResponseError" entry.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using VallaVia.Model;
using System;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        #region WebStoreDailySale
        /// <summary>
        /// 선불PC지점 일매출 조회
        /// </summary>
        public ResultParameter WebStoreDailySale(int shopNo, ReceiveWebStoreDailySale receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            ResultWebStoreDailySale resultModel = new ResultWebStoreDailySale();
            ResultWebStoreError resultErrorModel = new ResultWebStoreError();
            CommonService commonService = new CommonService();
            DbConnection conn = new DbConnection();
            QueryManager manager = new QueryManager();

            string sql;

            #region Parameter
            // ShopNo stays set for every query below. Each later Add of StartDate or EndDate
            // replaces the previous value, because Dapper keys these parameters by name.
            DynamicParameters param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            #endregion

            try
            {
                #region 요청 인자 확인
                string selectDate = receiveData.SelectDate;           // 일자기준 (2024-08-26) 
                string standardTime = receiveData.StandardTime;       // 기준 시간 (xx:xx:xx)

                DateTime sDate, eDate, meDate, syDate;

                ReportConfig rConfig = commonService.GetConfigReport(shopNo);   // 기준 시간 참조

                try
                {
                    // Any exception here falls to the catch below and produces the invalid-date
                    // response. That includes a selectDate or ReportBaseTime that cannot be
                    // parsed, and a failure to read rConfig.
                    DateTime dt = Convert.ToDateTime(selectDate + " " + rConfig.ReportBaseTime);

                    // The window is one full day ending one second before the base time. With base
                    // time 06:00:00 on day D, eDate is D 05:59:59 and sDate is D-1 06:00:00. The
                    // second line restores dt to the base time so that sDate lands exactly on it.
                    eDate = dt.AddSeconds(-1);
                    dt = eDate.AddSeconds(1);
                    sDate = dt.AddDays(-1);

                    // The previous day's window is the same span shifted back one day. It is used
                    // only to compute the difference from the prior day.
                    syDate = sDate.AddDays(-1);
                    meDate = eDate.AddDays(-1);
                }
                catch (Exception)
                {
                    // Returns immediately, so no queries run and the result holds only the error
                    // entry with code 3.
                    resultErrorModel.ResCode = 3;
                    resultErrorModel.ResMsg = "잘못된 날짜 입니다.";
                    resultParameter.AddProperty("ResponseError", resultErrorModel);

                    return resultParameter;
                }
                #endregion

                #region 변수선언
                //일매출
                int prepayPcAmount = 0;         // 선불PC금액
                int prepayGoodsAmount = 0;      // 선불상품금액
                int creditRepayAmount = 0;      // 외상변제
                int credit = 0;                 // 외상
                int discountTicket = 0;         // 할인권금액
                int discountGoods = 0;          // 할인상품할인금액
                int cashInOut = 0;              // 현금입출금
                int refund = 0;                 // 환불
                int total = 0;                  // 합계

                int startCnt = 0;               // 운영건수
                int calcCount = 0;              // 정산건수
                int paidUseTime = 0;            // 유료가용시간
                int freeUseTime = 0;            // 무료가용시간
                int pausedTime = 0;             // 일시정지시간
                int serviceTime = 0;            // 서비스이용시간

                double averageUseRate = 0;          // 가동률 (화면상 출력x)
                int averageDaySaleByMonth = 0;          // 월평균 (화면상 출력x)
                int saleDifference = 0;                 // 전일 차이 (화면상 출력x)
                int monthTotal = 0;                     // 월 합계
                #endregion

                try
                {
                    #region SelectSalesStatus 선불PC지점 일매출 조회
                    sql = manager.GetQuery(WebStoreSql.SelectSalesStatus, null);
                    if (sql != null)
                    {
                        param.Add("StartDate", sDate.ToString("yyyy-MM-dd HH:mm:ss"));
                        param.Add("EndDate", eDate.ToString("yyyy-MM-dd HH:mm:ss"));

                        // Every column is overwritten on each row, so if several rows come back
                        // the last one wins. If no row comes back, every figure stays 0.
                        foreach (var row in conn.Query<dynamic>(sql, param))
                        {
                            prepayPcAmount = HelperCommon.NullVal(row.PcMoney01, 0);
                            prepayGoodsAmount = HelperCommon.NullVal(row.GoodsMoney01, 0);
                            creditRepayAmount = HelperCommon.NullVal(row.ChargeMoney, 0);
                            credit = HelperCommon.NullVal(row.DischargeMoney, 0);
                            discountTicket = HelperCommon.NullVal(row.PcDiscountMoney, 0);
                            discountGoods = HelperCommon.NullVal(row.GoodsDiscountMoney, 0);
                            cashInOut = HelperCommon.NullVal(row.CashInOutMoney, 0);
                            refund = HelperCommon.NullVal(row.RefundPcMoney, 0) + HelperCommon.NullVal(row.RefundGoodsMoney, 0);
                            total = HelperCommon.NullVal(row.TotalMoney, 0);

                            startCnt = HelperCommon.NullVal(row.UseStartCnt, 0);
                            calcCount = HelperCommon.NullVal(row.UseCalcCnt, 0);
                            paidUseTime = HelperCommon.NullVal(row.UseTime, 0);
                            freeUseTime = HelperCommon.NullVal(row.FreeUseTime, 0);
                            pausedTime = HelperCommon.NullVal(row.PauseTime, 0);
                            serviceTime = HelperCommon.NullVal(row.ServiceTime, 0);
                        }
                    }
                    #endregion
                }
                catch
                {
                    // A failure of the main daily query propagates to the caller, unlike the three
                    // auxiliary queries below.
                    throw;
                }

                // Exceptions from this block are swallowed. In that case saleDifference stays 0,
                // and the reported difference then equals today's total.
                try
                {
                    #region SelectSalesStatus 전일 일매출 조회
                    sql = manager.GetQuery(WebStoreSql.SelectSalesStatus, null);
                    if (sql != null)
                    {
                        param.Add("StartDate", syDate.ToString("yyyy-MM-dd HH:mm:ss"));
                        param.Add("EndDate", meDate.ToString("yyyy-MM-dd HH:mm:ss"));

                        foreach (var row in conn.Query<dynamic>(sql, param))
                        {
                            // Only TotalMoney of the first row is read.
                            saleDifference = HelperCommon.NullVal(row.TotalMoney, 0);
                            break;
                        }
                    }
                    #endregion
                }
                catch
                { }

                try
                {
                    #region SelectSalesStatus 월평균 조회
                    sql = manager.GetQuery(WebStoreSql.SelectSalesStatus, null);
                    if (sql != null)
                    {
                        // Covers midnight on the first day of eDate's month through 23:59:59 of
                        // eDate's calendar date. The end of this window is the end of that date,
                        // not eDate itself.
                        param.Add("StartDate", string.Format("{0:yyyy-MM-01 00:00:00}", eDate));
                        param.Add("EndDate", (eDate.ToShortDateString() + " 23:59:59"));

                        foreach (var row in conn.Query<dynamic>(sql, param))
                        {
                            monthTotal = HelperCommon.NullVal(row.TotalMoney, 0);
                            break;
                        }
                    }

                    // Integer division by eDate's day of month, which is at least 1, so the
                    // truncated result never divides by zero. Example: a month total of 2,600,001
                    // with eDate on the 26th gives 100,000. Any failure here leaves the average at
                    // 0.
                    averageDaySaleByMonth = monthTotal / Convert.ToDateTime(eDate.ToShortDateString() + " 23:59:59").Day;
                    #endregion
                }
                catch
                { }

                try
                {
                    #region SelectPcUseRate 가동률 조회
                    sql = manager.GetQuery(WebStoreSql.SelectPcUseRate, null);
                    if (sql != null)
                    {
                        // This query takes hour-resolution bounds (yyyyMMddHH), unlike the
                        // second-resolution strings used by the sales queries.
                        param.Add("StartDate", sDate.ToString("yyyyMMddHH"));
                        param.Add("EndDate", eDate.ToString("yyyyMMddHH"));

                        foreach (var row in conn.Query<dynamic>(sql, param))
                        {
                            int ipcount = HelperCommon.NullVal(row.IpCount, 0);
                            int usecount = HelperCommon.NullVal(row.UseCount, 0);

                            if (ipcount == 0)
                                averageUseRate = 0;
                            else
                                averageUseRate = Math.Round(Convert.ToDouble(usecount * 100d / ipcount), 2);

                            break;
                        }
                    }
                    #endregion
                }
                catch
                { }

                resultModel.PrepayPcAmount = prepayPcAmount;                     // 선불PC금액
                resultModel.PrepayGoodsAmount = prepayGoodsAmount;               // 선불상품금액
                resultModel.CreditRepayAmount = creditRepayAmount;               // 외상변제
                resultModel.Credit = credit;                                     // 외상
                resultModel.DiscountTicket = discountTicket;                     // 할인권금액
                resultModel.DiscountGoods = discountGoods;                       // 할인상품할인금액
                resultModel.CashInOut = cashInOut;                               // 현금입출금
                resultModel.Refund = refund;                                     // 환불
                resultModel.Total = total;                                       // 합계
                resultModel.StartCnt = startCnt;                                 // 운영건수
                resultModel.CalcCount = calcCount;                               // 정산건수
                resultModel.PaidUseTime = paidUseTime;                           // 유료가용시간
                resultModel.FreeUseTime = freeUseTime;                           // 무료가용시간
                resultModel.PausedTime = pausedTime;                             // 일시정지시간
                resultModel.ServiceTime = serviceTime;                           // 서비스이용시간

                resultModel.AverageUseRate = averageUseRate;                         // 가동률 (화면상 출력x)
                resultModel.AverageDaySaleByMonth = averageDaySaleByMonth;               // 월평균 (화면상 출력x)
                // This is today's total minus the previous day's total. Example: 500,000 today
                // against 420,000 yesterday gives 80,000.
                resultModel.SaleDifference = total - saleDifference;                     // 전일 차이 (화면상 출력x)

                // Echoes the config values that defined the window, so the caller can tell which
                // base time and day setting the figures use.
                resultModel.StandardTime = rConfig.ReportBaseTime;   // 기준 시간
                resultModel.DateGubun = rConfig.ReportBaseDay;       // 일자 구분

                resultParameter.AddProperty("ResponseData", resultModel);
            }
            catch
            {
                throw;
            }

            // On success the result carries only the "ResponseData" entry. Exceptions from the
            // main query are rethrown instead of being returned here.
            return resultParameter;
        }
        #endregion
    }
}
