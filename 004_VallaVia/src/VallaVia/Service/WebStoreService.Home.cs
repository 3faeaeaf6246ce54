/*
 * Builds the store home dashboard for one shop by running a fixed series of queries and packing
 * the results into a single ResultWebStoreHome placed under "ResponseData". The steps run in
 * order: PC usage rate, sales for a 24-hour report window, the latest handover record, each
 * kiosk's safe money, today's cash in/out, counter sales since the handover, and bank money. Every
 * query shares one DynamicParameters object, so StartDate and EndDate are set again before the
 * later queries. Most steps swallow their own exceptions and keep default values, but a failure in
 * the sales step returns an error response instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using Dapper;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// Returns a ResultParameter holding either "ResponseData" or, when the sales step fails, a
        /// "ResponseError" with code 3; if anything outside the inner try blocks throws, it returns
        /// with neither property set.
        /// </summary>
        public ResultParameter WebStoreHome(int shopNo, ReceiveWebStoreHome receiveData) //오늘
        {
            ResultParameter resParam = new ResultParameter();
            ResultWebStoreHome resModel = new ResultWebStoreHome();
            ResultWebStoreError errCheck = new ResultWebStoreError();
            CommonService cs = new CommonService();
            DbConnection dbCom = new DbConnection();
            QueryManager _queryManager = new QueryManager();
            string _sqlQuery;

            // ShopNo is the only parameter shared by all queries; later steps add StartDate and
            // EndDate to this same object.
            DynamicParameters _parameters = new DynamicParameters();
            _parameters.Add("ShopNo", shopNo);


            try
            {
                string time = receiveData.StandardTime, dt = receiveData.SelectDate, ht = receiveData.SelectTime; //기준시간, 요청일자, 보고시간
                DateTime dateFr, dateTo; //조회 기간자동계산

                // The report config supplies the PC count used as the usage-rate denominator, the
                // base time for the midnight window, and the base day that sets DateGubun.
                ReportConfig rptCfg = cs.GetConfigReport(shopNo);
                int pcCnt = rptCfg.PcCount; //매장 pc수
                int pcUseCnt = 0, sumPcMoney = 0, sumGoodMoney = 0, sumJungsan = 0, sumMoney = 0, InsuIdx = 0, InsuMoney = 0, TotMoney = 0, NextMoney = 0, LossMoney = 0, CashInOut = 0, KioskTotalMoney = 0, KioskCnt = 0, kioskNo = 0;
                double pcCentUse = 0, SalePcMoney = 0, SaleGoodsMoney = 0, SaltEtc = 0;
                // These defaults are what the response carries when no handover or kiosk row is
                // found, or when those steps throw.
                string InsuAdmin = "사장님!사장님", InsuDate = "0000-00-00 00:00:00", InsuDate2 = "0000-00-00 00:00:00", KioskInfo = "선불기기1";
                List<ResultWebStoreKioskInfo> kioskInfoList = new List<ResultWebStoreKioskInfo>();
                int kioskBankMoney = 0, kioskBillMoney = 0, kioskCoinMoney = 0, counterDeposit = 0, counterCash = 0, counterCard = 0, counterCardSplit = 0, counterPicapay = 0, counterRenlarenPay = 0, counterKakao = 0;
                double counterPcCash = 0, counterPcCard = 0, counterPcRenlarenPay = 0, counterPcKakaoPay = 0, counterPcCardSplit = 0, counterPcPicapay = 0;
                int counterPcMoney = 0, counterGoodMoney = 0, counterEtc = 0, counterCashInOut = 0, counterCharge = 0, counterBankMoney = 0;
                //PC사용률
                try
                {
                    _sqlQuery = _queryManager.GetQuery(WebStoreSql.SelectPcUseCount);
                    if (_sqlQuery != null)
                    {
                        pcUseCnt = dbCom.ExecuteScalarQuery<int>(_sqlQuery, _parameters);
                        if (pcUseCnt > 0)
                        {
                            // Usage is a two-decimal percentage of the configured PC count, e.g.
                            // 12 PCs in use out of 40 gives 30.0; it stays 0 when no PC is in use
                            // or the query is missing.
                            pcCentUse = Math.Round(pcUseCnt * 100d / pcCnt, 2); //소수점 2자리
                        }
                    }
                }
                catch
                {
                }

                #region 매출현황
                try
                {
                    DateTime tempDate;
                    // A "00:00" standard time means the window starts at the configured report
                    // base time on the selected day. With base time 06:00 on day D, dateTo becomes
                    // D+1 05:59:59 and dateFr becomes D 06:00:00.
                    if (time == "00:00")
                    {
                        tempDate = Convert.ToDateTime(dt + " " + rptCfg.ReportBaseTime); //기준시간
                        tempDate = tempDate.AddSeconds(-1);
                        dateTo = tempDate.AddDays(1);
                        tempDate = dateTo.AddSeconds(1);
                        dateFr = tempDate.AddDays(-1);
                    }
                    else
                    {
                        // Any other standard time ends the window one second before that time on
                        // the selected day. With "14:00" on day D, dateTo is D 13:59:59 and dateFr
                        // is D-1 14:00:00. Parsing time + ":00" first normalises it to HH:mm:ss.
                        tempDate = Convert.ToDateTime(time + ":00");
                        tempDate = Convert.ToDateTime(dt + " " + tempDate.ToString("HH:mm:ss"));
                        dateTo = tempDate.AddSeconds(-1);
                        tempDate = dateTo.AddSeconds(1);
                        dateFr = tempDate.AddDays(-1);
                    }

                    _sqlQuery = _queryManager.GetQuery(WebStoreSql.SelectSalesStatus);
                    if (_sqlQuery != null)
                    {
                        // These two values remain in the shared parameters and are also present
                        // when the handover and kiosk queries run, until they are replaced further
                        // down.
                        _parameters.Add("StartDate", (dateFr).ToString("yyyy-MM-dd HH:mm:ss"));
                        _parameters.Add("EndDate", (dateTo).ToString("yyyy-MM-dd HH:mm:ss"));
                        var data = dbCom.Query<dynamic>(_sqlQuery, _parameters);
                        foreach (var item in data)
                        {
                            sumPcMoney = HelperCommon.NullVal(item.PcMoney, 0);
                            sumGoodMoney = HelperCommon.NullVal(item.GoodsMoney, 0);
                            sumJungsan = HelperCommon.NullVal(item.ChargeMoney, 0);
                            // Each row overwrites the totals, so only the last row counts. The
                            // total excludes cash in/out, e.g. 230000 total with 30000 cash in/out
                            // gives 200000.
                            sumMoney = HelperCommon.NullVal(item.TotalMoney, 0) - HelperCommon.NullVal(item.CashInOutMoney, 0);
                        }
                    }

                    //매출비율
                    if (sumMoney == 0)
                    {
                        SalePcMoney = 0;
                        SaleGoodsMoney = 0;
                        SaltEtc = 0;
                    }
                    else
                    {
                        // Shares are whole-number percentages of the net total, e.g. 150000 PC
                        // sales out of 200000 gives 75. The zero branch above avoids dividing by
                        // an empty total.
                        SalePcMoney = Math.Round(sumPcMoney * 100d / sumMoney);
                        SaleGoodsMoney = Math.Round(sumGoodMoney * 100d / sumMoney);
                        SaltEtc = Math.Round(sumJungsan * 100d / sumMoney);
                    }

                }
                catch
                {
                    // Reached mainly when dt or the base time cannot be parsed as a date; the
                    // method stops here, so no dashboard data is returned.
                    errCheck.ResCode = 3; //실패 코드 체크
                    errCheck.ResMsg = "잘못된 날짜 입니다.";
                    resParam.AddProperty("ResponseError", errCheck);
                    return resParam;
                }
                #endregion

                //금고점검보고서 인계점검이력 내역
                try
                {
                    _sqlQuery = _queryManager.GetQuery(AdminHandoverLogSql.SelectRecentHandoverInfo);
                    if (_sqlQuery != null)
                    {
                        var data = dbCom.Query<dynamic>(_sqlQuery, _parameters);
                        foreach (var item in data)
                        {
                            InsuIdx = HelperCommon.NullVal(item.HandoverNo, 0);
                            // The admin field packs the handing-over and receiving admins as
                            // "from!to"; with several rows, the last row wins.
                            InsuAdmin = HelperCommon.NullVal(item.FromAdmin, "") + "!" + HelperCommon.NullVal(item.ToAdmin, "");
                            // RegDate (InsuDate2) later becomes the start of the counter-sales
                            // window.
                            InsuDate = HelperCommon.NullVal(item.StartDate, "0000-00-00 00:00:00");
                            InsuDate2 = HelperCommon.NullVal(item.RegDate, "0000-00-00 00:00:00");
                            InsuMoney = HelperCommon.NullVal(item.InsuMoney, 0);
                            NextMoney = HelperCommon.NullVal(item.NextMoney, 0);
                            LossMoney = HelperCommon.NullVal(item.LossMoney, 0);
                            TotMoney = HelperCommon.NullVal(item.TotMoney, 0);
                        }
                    }

                }
                catch
                {
                }


                //선불기
                try
                {
                    _sqlQuery = _queryManager.GetQuery(AdminHandoverLogSql.SelectKioskInfo);
                    if (_sqlQuery != null)
                    {
                        var data = dbCom.Query<dynamic>(_sqlQuery, _parameters);
                        // KioskCnt is reported as the real count even when the list below receives
                        // a placeholder entry.
                        KioskCnt = data.Count();

                        if (KioskCnt > 0)
                        {
                            foreach (var item in data)
                            {
                                kioskNo = HelperCommon.NullVal(item.KioskNo, 0);
                                KioskInfo = HelperCommon.NullVal(item.KioskName, "");
                                // The three safe amounts come back through out parameters and are
                                // added to a running total across all kiosks, e.g. 10000 + 50000 +
                                // 2500 adds 62500.
                                GetKioskSafeMoeny(shopNo, kioskNo, out kioskBankMoney, out kioskBillMoney, out kioskCoinMoney);
                                KioskTotalMoney = KioskTotalMoney + kioskBankMoney + kioskBillMoney + kioskCoinMoney;

                                ResultWebStoreKioskInfo kioskInfo = new ResultWebStoreKioskInfo
                                {
                                    KioskInfo = kioskNo + "!" + KioskInfo,
                                    KioskDepositMoney = kioskBankMoney,
                                    KioskPaperMoney = kioskBillMoney,
                                    KioskCoinMoney = kioskCoinMoney
                                };
                                kioskInfoList.Add(kioskInfo);
                            }
                        }
                        else
                        {
                            // With no kiosks, one zero-money entry is still added, labelled with
                            // kiosk number 0 and the default kiosk name.
                            ResultWebStoreKioskInfo kioskInfo = new ResultWebStoreKioskInfo
                            {
                                KioskInfo = kioskNo + "!" + KioskInfo,
                                KioskDepositMoney = 0,
                                KioskPaperMoney = 0,
                                KioskCoinMoney = 0
                            };
                            kioskInfoList.Add(kioskInfo);
                        }
                    }

                    //충전 입출금 금액
                    _sqlQuery = _queryManager.GetQuery(WebStoreSql.SelectSalesStatus);
                    if (_sqlQuery != null)
                    {
                        // This cash in/out figure always covers the server's current calendar day,
                        // whatever date was requested. Re-adding StartDate and EndDate replaces
                        // the sales-window values.
                        _parameters.Add("StartDate", DateTime.Today.ToString("yyyy-MM-dd") + " 00:00:00");
                        _parameters.Add("EndDate", DateTime.Today.ToString("yyyy-MM-dd") + " 23:59:59");
                        var data = dbCom.Query<dynamic>(_sqlQuery, _parameters);
                        foreach (var item in data)
                        {
                            // Only the cash in/out column of the last row is kept; the other sales
                            // columns are ignored here.
                            CashInOut = HelperCommon.NullVal(item.CashInOutMoney, 0);
                        }
                    }
                }
                catch
                {
                }

                //시재지폐동전
                string dateTime = $"{Convert.ToDateTime(dt + " " + ht + ":00"):yyyy-MM-dd HH:mm:ss}";
                _parameters.Add("StartDate", InsuDate2);
                _parameters.Add("EndDate", dateTime);


                // Counter sales are read only when a handover record was found; otherwise every
                // counter field keeps its zero default.
                if (InsuIdx > 0)
                {
                    _sqlQuery = _queryManager.GetQuery(WebStoreSql.SelectCurrentSalesStatus);
                    if (_sqlQuery != null)
                    {
                        var data = dbCom.Query<dynamic>(_sqlQuery, _parameters);
                        foreach (var item in data)
                        {
                            counterDeposit = HelperCommon.NullVal(item.TotalMoney, 0);
                            counterCash = HelperCommon.NullVal(item.Cash, 0);
                            counterCard = HelperCommon.NullVal(item.Card, 0);
                            counterCardSplit = HelperCommon.NullVal(item.AlvafenOrder, 0);
                            counterPicapay = HelperCommon.NullVal(item.AlvafenPay, 0);
                            counterRenlarenPay = HelperCommon.NullVal(item.RenlarenPay, 0);
                            counterKakao = HelperCommon.NullVal(item.KakaoPay, 0);
                            // Each payment method's share is a rounded percentage of the counter
                            // total, e.g. 40000 card out of 160000 gives 25. Without a positive
                            // total, all shares stay 0.
                            if (counterDeposit > 0)
                            {
                                counterPcCash = Math.Round(Convert.ToDouble(counterCash * 100d / counterDeposit));
                                counterPcCard = Math.Round(Convert.ToDouble(counterCard * 100d / counterDeposit));
                                counterPcCardSplit = Math.Round(Convert.ToDouble(counterCardSplit * 100d / counterDeposit));
                                counterPcPicapay = Math.Round(Convert.ToDouble(counterPicapay * 100d / counterDeposit));
                                counterPcRenlarenPay = Math.Round(Convert.ToDouble(counterRenlarenPay * 100d / counterDeposit));
                                counterPcKakaoPay = Math.Round(Convert.ToDouble(counterKakao * 100d / counterDeposit));
                            }
                            counterPcMoney = HelperCommon.NullVal(item.PcCash, 0);
                            counterGoodMoney = HelperCommon.NullVal(item.GoodsCash, 0);
                            counterEtc = HelperCommon.NullVal(item.Etc, 0);
                            counterCashInOut = HelperCommon.NullVal(item.CashInOut, 0);
                            counterCharge = HelperCommon.NullVal(item.ChargeMoney, 0);
                            // Only the first row is used.
                            break;
                        }
                    }
                }

                // Bank money is queried whether or not a handover exists, using the same
                // StartDate/EndDate as the counter step, which may still be the default
                // placeholder date.
                _sqlQuery = _queryManager.GetQuery(WebStoreSql.SelectBankMoney);
                if (_sqlQuery != null)
                {
                    counterBankMoney = dbCom.ExecuteScalarQuery<int>(_sqlQuery, _parameters);
                }

                resModel.SearchDate = dt;
                resModel.StandardTime = rptCfg.ReportBaseTime;
                // DateGubun is 0 when the report base day is 1 and 1 for any other value.
                resModel.DateGubun = rptCfg.ReportBaseDay == 1 ? 0 : 1;

                resModel.TotalPc = pcCnt; //pc보유 수
                resModel.UsePc = pcUseCnt; //pc정상 사용 수
                resModel.UseRate = pcCentUse; //사용률

                resModel.TotalSaleMoney = sumMoney;
                // Sales, counter and kiosk amounts are sent as "amount!percent" strings, e.g.
                // "150000!75".
                resModel.SalePcMoney = sumPcMoney + "!" + SalePcMoney;
                resModel.SaleGoodsMoney = sumGoodMoney + "!" + SaleGoodsMoney;
                resModel.SaltEtc = sumJungsan + "!" + SaltEtc;
                resModel.InsuAdmin = InsuAdmin;
                resModel.InsuIdx = InsuIdx.ToString();
                resModel.InsuDatePeriod = InsuDate + "!" + InsuDate2;
                resModel.InsuMoney = InsuMoney;
                resModel.SaleMoney = TotMoney;
                resModel.InsuNextMoney = NextMoney;
                resModel.InsuLossMoney = LossMoney;
                resModel.KioskCount = KioskCnt;
                resModel.KioskInfo = kioskInfoList;
                // The next-handover amount is reported twice, here and as DepositInSu below.
                resModel.CounterInsuMoney = NextMoney; //차기 인수
                resModel.CashInOut = CashInOut;
                resModel.KioskTotalMoney = KioskTotalMoney;
                resModel.CounterTotalMoney = counterDeposit;
                resModel.CounterCash = counterCash + "!" + counterPcCash;
                resModel.CounterCard = counterCard + "!" + counterPcCard;
                resModel.CounterRemoteCard = counterCardSplit + "!" + counterPcCardSplit;
                resModel.CounterAlvafenPay = counterPicapay + "!" + counterPcPicapay;
                resModel.CounterRenlarenPay = counterRenlarenPay + "!" + counterPcRenlarenPay;
                resModel.CounterKakaoPay = counterKakao + "!" + counterPcKakaoPay;
                resModel.CounterDepositPc = counterPcMoney;
                resModel.CounterDepositGoods = counterGoodMoney;
                resModel.CounterDepositEtc = counterEtc;
                resModel.CounterDepositCashInOut = counterCashInOut;
                resModel.CounterDepositCredit = counterCharge;

                resModel.DepositInSu = NextMoney;
                resModel.DepositCounter = counterBankMoney;
                resModel.DepositKiosk = KioskTotalMoney;

                // Reaching this line means every step either succeeded or fell back to its
                // defaults.
                resParam.AddProperty("ResponseData", resModel);
            }
            catch
            {

            }

            // No exception escapes this method; callers must check which property, if any, was
            // added.
            return resParam;
        }
    }
}
