/*
 * Builds one shop's current PC-usage and sales snapshot. It reads the PC count from client config,
 * then runs several queries in order: counter start and end dates, PCs in use, prepaid and
 * postpaid counts, and money since the most recent handover. All the queries share one
 * DynamicParameters object, so each later query also receives the parameters added earlier. Each
 * query step has its own empty catch, so a failed step keeps its defaults and the remaining steps
 * still run.
 */
using System;
using System.Security.Cryptography;
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    /// <summary>
    /// 웹스토어 서비스 구현
    /// </summary>
    public partial class WebStoreService
    {
        /// <summary>
        /// 웹스토어 이용 현황 조회 처리
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">조회일자</param>
        /// <returns>이용현황 데이터</returns>
        public ResultParameter WebStorePcUseState(int shopNo, Interface.ReceiveWebStorePcUseState receiveData)
        {
            // Stays empty unless every step up to the final AddProperty completes; the outer catch
            // then returns it without ResponseData.
            ResultParameter returnData = new ResultParameter();
            Interface.ResultWebStorePcUseState outRecord = new Interface.ResultWebStorePcUseState();
            CommonService comm = new CommonService();
            DbConnection dbcon = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string strSql;
            // ShopNo is added once and reused by every query below; later Add calls add to this
            // same set.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);

            try
            {
                // Placeholder kept when the date query returns no row; a row with a null RegDate
                // yields an empty string instead.
                string sCounterEndDate = "없슴";
                string sCounterStartDate = "없슴";
                int nTotalPcCount = 0;
                int nNoUsePcCount = 0;
                int nPrePayPcCount = 0;
                int nLastPayPcCount = 0;
                int nInSuMoney = 0;
                int nInSuCalcPcNGoodsMoney = 0;
                int nInInSuOutMoney = 0;
                double fPcUseRate = 0;
                int nTotalCash = 0;
                int nTotalCard = 0;
                int nTotalMoney = 0;

                // Client 설정에서 PC대수 조회
                nTotalPcCount = comm.GetConfigClient(shopNo).PcCount;

                // GetConfigClient runs outside this inner try, so if it throws, control jumps to
                // the outer catch and no ResponseData is returned.
                try
                {
                    #region 영업개시지시일자 조회
                    strSql = queryManager.GetQuery(WebStoreSql.SelectCounterStartEndDate);
                    if (strSql != null)
                    {
                        // The same SQL runs twice with different CategoryNo values; Dapper
                        // replaces a parameter added again under the same name, so the second Add
                        // overrides this one.
                        parameters.Add("CategoryNo", 120070);
                        // Only the first returned row is used; the break skips any others.
                        foreach (var row in dbcon.Query<dynamic>(strSql, parameters))
                        {
                            sCounterStartDate = (string)HelperCommon.NullVal(row.RegDate, "");
                            break;
                        }

                        parameters.Add("CategoryNo", 120090);
                        foreach (var row in dbcon.Query<dynamic>(strSql, parameters))
                        {
                            sCounterEndDate = (string)HelperCommon.NullVal(row.RegDate, "");
                            break;
                        }
                    }
                    #endregion
                }
                catch { }

                try
                {
                    #region 사용PC대수 조회
                    int nPcUseCount = 0;

                    strSql = queryManager.GetQuery(WebStoreSql.SelectPcUseCount);
                    if (strSql != null)
                    {
                        // If the query text is missing, the in-use count stays 0, so every PC is
                        // reported unused and the rate is 0.
                        nPcUseCount = dbcon.ExecuteScalarQuery<int>(strSql, parameters);
                    }

                    // If the scalar query throws, this line is skipped and the unused count stays
                    // 0 rather than the total.
                    nNoUsePcCount = nTotalPcCount - nPcUseCount;    // 미사용 PC대수
                    // Uses integer multiplication, then double division, rounded to two places;
                    // for example, 7 in use out of 20 gives 700 / 20 = 35.00.
                    fPcUseRate = Math.Round((double)(nPcUseCount * 100) / (double)nTotalPcCount, 2);    // PC이용율
                    #endregion
                }
                catch { }

                try
                {
                    #region 결제방식별 건수 조회
                    strSql = queryManager.GetQuery(WebStoreSql.SelectPayTypeCount);
                    if (strSql != null)
                    {
                        foreach (var row in dbcon.Query<dynamic>(strSql, parameters))
                        {
                            // Only the first row supplies both counts; null columns become 0.
                            nPrePayPcCount = (int)HelperCommon.NullVal(row.PrePayCount, 0);      // 선불 사용 건수
                            nLastPayPcCount = (int)HelperCommon.NullVal(row.LastPayCount, 0);    // 후불 사용 건수
                            break;
                        }
                    }
                    #endregion
                }
                catch { }

                try
                {
                    #region 인수금 조회
                    // Start bound used when no handover row is returned.
                    string sRecentHandoverDate = "2025-01-01 00:00:00";    // 기본값

                    // 최근 인계 일시 조회 (AdminHandoverLog 테이블에서)
                    strSql = queryManager.GetQuery(AdminHandoverLogSql.SelectRecentHandoverInfo);
                    if (strSql != null)
                    {
                        // There is no break here, so when several rows come back, the last row's
                        // date and money win.
                        foreach (var row in dbcon.Query<dynamic>(strSql, parameters))
                        {
                            // 인계 일시를 조회 시작일로 사용
                            sRecentHandoverDate = (string)HelperCommon.NullVal(row.RegDate, "");
                            nInSuMoney = (int)HelperCommon.NullVal(row.NextMoney, 0);  // 인계금(NextMoney)을 인수금으로 사용
                        }
                    }

                    // 현재 매출현황 조회 (CashBill/Sales 데이터 기반)
                    strSql = queryManager.GetQuery(WebStoreSql.SelectCurrentSalesStatus);
                    if (strSql != null)
                    {
                        // A null handover date was turned into an empty string above and is passed
                        // as StartDate as is; EndDate is the current local time in the same text
                        // format.
                        parameters.Add("StartDate", sRecentHandoverDate);
                        parameters.Add("EndDate", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

                        foreach (var row in dbcon.Query<dynamic>(strSql, parameters))
                        {
                            nTotalCash = (int)HelperCommon.NullVal(row.Cash, 0);        // 현금결제 금액
                            int nTotalCard_temp = (int)HelperCommon.NullVal(row.Card, 0);        // 카드결제 금액
                            int nAlvafenOrder = (int)HelperCommon.NullVal(row.AlvafenOrder, 0);      // 피카오더 금액
                            int nAlvafenPay = (int)HelperCommon.NullVal(row.AlvafenPay, 0);        // 피카페이 금액
                            int nRenlarenPay = (int)HelperCommon.NullVal(row.RenlarenPay, 0);       // 네이버페이 금액
                            int nKakaoPay = (int)HelperCommon.NullVal(row.KakaoPay, 0);       // 카카오페이 금액
                            // For example, card 10000 plus extra payment columns of 2000, 0, 3000
                            // and 500 gives 15500.
                            nTotalCard = nTotalCard_temp + nAlvafenOrder + nAlvafenPay + nRenlarenPay + nKakaoPay;  // AlvafenOrder+AlvafenPay+RenlarenPay+KakaoPay를 카드결제로 합산

                            int nPcCash = (int)HelperCommon.NullVal(row.PcCash, 0);       // PC이용료 금액
                            int nGoodsCash = (int)HelperCommon.NullVal(row.GoodsCash, 0);     // 상품판매 금액
                            // For example, a PC charge of 30000 plus goods of 8000 gives 38000.
                            nInSuCalcPcNGoodsMoney = nPcCash + nGoodsCash;                    // PC이용료 + 상품판매

                            int nEtc = (int)HelperCommon.NullVal(row.Etc, 0);           // 기타 금액
                            nInInSuOutMoney = nEtc;

                            int nCashInOut = (int)HelperCommon.NullVal(row.CashInOut, 0);     // 입출금 금액
                            // Total is cash plus the combined card figure plus CashInOut; the PC
                            // and goods split above is not added here.
                            nTotalMoney = nTotalCash + nTotalCard + nCashInOut;   // 총매출금
                            break;
                        }
                    }
                    #endregion
                }
                catch { }

                #region Output Record 지정
                outRecord.CounterEndDate = sCounterEndDate;
                outRecord.CounterStartDate = sCounterStartDate;
                outRecord.TotalPcCount = nTotalPcCount;
                outRecord.NoUsePcCount = nNoUsePcCount;
                outRecord.PrePayPcCount = nPrePayPcCount;
                outRecord.LastPayPcCount = nLastPayPcCount;
                outRecord.InSuMoney = nInSuMoney;
                outRecord.InSuCalcPcNGoodsMoney = nInSuCalcPcNGoodsMoney;
                outRecord.InInSuOutMoney = nInInSuOutMoney;
                // For example, handover money 50000, PC and goods 38000 and Etc 1000 give 89000.
                outRecord.InSuTotalMoney = nInSuMoney + nInSuCalcPcNGoodsMoney + nInInSuOutMoney;
                outRecord.PcUseRate = fPcUseRate;
                outRecord.TotalCash = nTotalCash;
                outRecord.TotalCard = nTotalCard;
                outRecord.TotalMoney = nTotalMoney;

                // Steps that failed are still reported, showing their initial defaults.
                returnData.AddProperty("ResponseData", outRecord);
                #endregion
            }
            catch { }

            return returnData;
        }
    }
}
