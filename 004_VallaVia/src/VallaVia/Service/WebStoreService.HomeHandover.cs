/*
 * Builds a shop's shift-handover status response from stored handover records. The caller either
 * gives a date range, which matches records by RegDate, or leaves both dates as "0000-00-00",
 * which matches the single record whose HandoverNo equals PeriodIdx. Every returned row goes into
 * the work list as its number plus its "start!end" period. Only the row matching PeriodIdx also
 * fills the detail fields: worked minutes, the handing and receiving admins, and the counter and
 * kiosk amounts. The result is stored under the "ResponseData" property of the returned
 * ResultParameter.
 */
using System;
using System.Collections.Generic;
using VallaVia.Interface;
using VallaVia.Core.SQL;
using MySql.Data.MySqlClient;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// 홈키핑 마감현황 조회
        /// --------------------------------------
        /// [요청 파라미터]
        /// ReceiveWebStoreHomeHandover
        /// - StandardTime (기준 일시)
        /// - FromDate (조회 시작일)
        /// - ToDate (조회 종료일)
        /// - PeriodIdx (마감 일수)
        /// - ChangePeriod (조회 일자, yyyy-MM-dd!yyyy-MM-dd)
        /// --------------------------------------
        /// [응답 파라미터]
        /// ResultWebStoreHomeHandover
        /// - PeriodIdx (마감 일수)
        /// - ChangeWorkMinute (근무시간)
        /// - ChangeAdminId (작업자)
        /// - ChangeNextAdminId (인수자)
        /// - CounterInsuAmount (카운터 인수금)
        /// - CounterSalesAmount (카운터 매출)
        /// - CounterNextAmount (인수금)
        /// - CounterLossAmount (카운터 LOSS)
        /// - KioskSalesAmount (키오스크 매출)
        /// - KioskSafeAmount (키오스크 정산)
        /// - TotalSalesAmount (총 매출)
        /// - ChangeWorkList (조회 기간 마감 목록)
        ///     - PeriodIdx (마감 일수)
        ///     - ChangePeriod (근무 일자)
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter WebStoreHomeHandover(int shopNo, ReceiveWebStoreHomeHandover receiveData)
        {
            ResultParameter response = new ResultParameter();
            ResultWebStoreHomeHandover responseData = new ResultWebStoreHomeHandover();

            DbConnection dbConn = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string strQuery;

            Dapper.DynamicParameters parameters = new Dapper.DynamicParameters();
            // ShopNo is always bound; the filter branch below adds either StartDate/EndDate or
            // HandoverNo to the same parameter set.
            parameters.Add("ShopNo", shopNo);

            try
            {
                string standardTime = receiveData.StandardTime;
                string fromDate = receiveData.FromDate;
                string toDate = receiveData.ToDate;
                int periodIdx = receiveData.PeriodIdx;
                string changePeriod = receiveData.ChangePeriod;

                // 변수 초기화
                int DiffMinute = 0;
                // These defaults are returned unchanged when no row matches PeriodIdx, including
                // when PeriodIdx is 0 or the query returns nothing.
                string ChangeAdminId = "사장님";
                string ChangeNextAdminId = "사장님";
                int CounterInsuAmount = 0;
                int CounterSalesAmount = 0;
                int CounterNextAmount = 0;
                int CounterLossAmount = 0;
                int KioskSalesAmount = 0;
                int KioskSafeAmount = 0;
                int TotalSalesAmount = 0;

                // 마감 목록
                List<ResultWebStoreHomeHandoverInfo> workList = new List<ResultWebStoreHomeHandoverInfo>();

                try
                {
                    List<string> whereClause = new List<string>();

                    // Both dates must differ from "0000-00-00" to use the range; if either one
                    // equals it, the lookup falls back to the single HandoverNo.
                    if (fromDate != "0000-00-00" && toDate != "0000-00-00")
                    {
                        whereClause.Add(" RegDate BETWEEN @StartDate AND @EndDate ");

                        // Padding the dates to "F 00:00:00" and "T 23:59:59" makes the range cover
                        // all of the from day through all of the to day.
                        parameters.Add("StartDate", fromDate + " 00:00:00");
                        parameters.Add("EndDate", toDate + " 23:59:59");
                    }
                    else
                    {
                        whereClause.Add(" HandoverNo = @HandoverNo ");
                        parameters.Add("HandoverNo", periodIdx);
                    }

                    // When GetQuery returns null, no query runs, so the response carries the
                    // defaults and an empty work list.
                    strQuery = queryManager.GetQuery(WebStoreSql.SelectHandoverList, whereClause);

                    if (strQuery != null)
                    {
                        // 마감 관리 데이터
                        var infoData = dbConn.Query<dynamic>(strQuery, parameters);

                        // These hold the current row's values and feed both the detail block and
                        // the list item built after it.
                        int HandoverNo = 0;
                        string startDate = "";
                        string regDate = "";

                        foreach (var itemData in infoData)
                        {
                            HandoverNo = HelperCommon.NullVal(itemData.HandoverNo, 0);
                            startDate = HelperCommon.NullVal(itemData.StartDate, "");
                            regDate = HelperCommon.NullVal(itemData.RegDate, "");

                            // 선택한 마감일 경우 상세 데이터 설정
                            if (HandoverNo == periodIdx && periodIdx != 0)
                            {
                                int CcPcMoney = HelperCommon.NullVal(itemData.PcMoney, 0);
                                int CcGoodsMoney = HelperCommon.NullVal(itemData.GoodsMoney, 0);
                                int CcChargeMoney = HelperCommon.NullVal(itemData.ChargeMoney, 0);

                                // 근무시간 계산
                                DiffMinute = HelperCommon.DateDiff("N", DateTime.ParseExact(startDate, "yyyy-MM-dd HH:mm:ss", null), DateTime.ParseExact(regDate, "yyyy-MM-dd HH:mm:ss", null));

                                // 변수 설정
                                ChangeAdminId = HelperCommon.NullVal(itemData.FromAdmin, "");
                                ChangeNextAdminId = HelperCommon.NullVal(itemData.ToAdmin, "");
                                CounterInsuAmount = HelperCommon.NullVal(itemData.InsuMoney, 0);
                                // For example, PcMoney 10000, GoodsMoney 5000 and ChargeMoney 2000
                                // give 17000 here. TotalSalesAmount below is computed the same
                                // way, so it also comes to 17000.
                                CounterSalesAmount = CcPcMoney + CcGoodsMoney + CcChargeMoney;
                                CounterNextAmount = HelperCommon.NullVal(itemData.NextMoney, 0);
                                CounterLossAmount = HelperCommon.NullVal(itemData.LossMoney, 0);
                                KioskSalesAmount = HelperCommon.NullVal(itemData.KioskSaleMoney, 0);
                                KioskSafeAmount = HelperCommon.NullVal(itemData.KioskBankMoney, 0);
                                TotalSalesAmount = CcPcMoney + CcGoodsMoney + CcChargeMoney;
                            }

                            // 마감 목록 데이터 처리
                            ResultWebStoreHomeHandoverInfo items = new ResultWebStoreHomeHandoverInfo
                            {
                                PeriodIdx = HandoverNo,
                                ChangePeriod = startDate + "!" + regDate
                            };

                            // Every row is added, including the selected one, so the list shows
                            // all handovers the filter returned.
                            workList.Add(items);
                        }
                    }
                }
                catch
                {
                    // A bare throw rethrows the exception with its original stack trace, so any
                    // query or parse error reaches the caller unchanged.
                    throw;
                }

                responseData.PeriodIdx = periodIdx;
                responseData.ChangeWorkMinute = DiffMinute;
                responseData.ChangeAdminId = ChangeAdminId;
                responseData.ChangeNextAdminId = ChangeNextAdminId;
                responseData.CounterInsuAmount = CounterInsuAmount;
                responseData.CounterSalesAmount = CounterSalesAmount;
                responseData.CounterNextAmount = CounterNextAmount;
                responseData.CounterLossAmount = CounterLossAmount;
                responseData.KioskSalesAmount = KioskSalesAmount;
                responseData.KioskSafeAmount = KioskSafeAmount;
                responseData.TotalSalesAmount = TotalSalesAmount;
                responseData.ChangeWorkList = workList;

                // Callers read the result through the "ResponseData" key.
                response.AddProperty<ResultWebStoreHomeHandover>("ResponseData", responseData);
            }
            catch
            {
                throw;
            }

            return response;
        }
    }
}
